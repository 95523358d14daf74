/*
 * Holds one serializable enemy spawn entry: its wave, its position within that wave, a duration,
 * an enemy name and a count. Entries sort by wave ID and then by index. The enemy prefab is loaded
 * by name from the Human/ folder on first use.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemySpawnModel : IComparable {
	public int waveID;	
	public int index;
	public float duration;
	public string enemyName;
	public int enemyCount;
	private Transform enemy;

	public EnemySpawnModel(){

	}

	public int WaveID {
		get {
			return waveID;
		}
		set {
			waveID = value;
		}
	}

	public string EnemyName {
		get {
			return enemyName;
		}
		set {
			enemyName = value;
		}
	}

	public int EnemyCount {
		get {
			return enemyCount;
		}
		set {
			enemyCount = value;
		}
	}
	

	public int Index {
		get {
			return index;
		}
		set {
			index = value;
		}
	}

	
	public float Duration {
		get {
			return duration;
		}
		set {
			duration = value;
		}
	}


	/// <summary>
	/// Throws ArgumentException for null or for any other type. For example, wave 2 index 5 sorts
	/// before wave 3 index 0, and entries in the same wave fall back to comparing index.
	/// </summary>
	public int CompareTo (object obj)
	{

		EnemySpawnModel model = obj as EnemySpawnModel;
		if (model == null)
			throw new ArgumentException ("Object is not an EnemySpawnModel.", "obj");
		int compare = WaveID.CompareTo (model.WaveID);
		return compare != 0 ? compare : Index.CompareTo (model.Index);
	}

	public Transform Enemy {
		get {
			// The loaded prefab is cached. If the load yields null, the next access tries again.
			if(enemy==null){
			enemy=GamingResourceManager.Load<Transform>(string.Format("Human/{0}",EnemyName));
			}
			return enemy;
		}
	}

	public override string ToString ()
	{
		return string.Format ("[EnemySpawnModel: WaveID={0}, EnemyName={1}, EnemyCount={2}, Index={3}, Duration={4}]", WaveID, EnemyName, EnemyCount, Index, Duration);
	}
}
