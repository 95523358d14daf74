/*
 * Describes one enemy wave with an ID, a duration and a text description, kept in Unity-serialized
 * private fields and exposed through properties. Waves sort by wave ID alone, and comparing
 * against null or any other type throws ArgumentException.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemyWaveModel : IComparable {
	[SerializeField]
	private int waveID;
	[SerializeField]
	private float duration;


	[SerializeField]
	private string waveDescription;
	

		public EnemyWaveModel(){

		}

		public int WaveID {
				get {
						return waveID;
				}
				set {
						waveID = value;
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

	public string WaveDescription {
		get {
			return waveDescription;
		}
		set {
			waveDescription = value;
		}
	}

		public int CompareTo (object obj)
		{
				
				EnemyWaveModel model = obj as EnemyWaveModel;
				if (model == null)
						throw new ArgumentException ("Object is not an EnemyWaveModel.", "obj");
				return WaveID.CompareTo (model.WaveID);
		}


}
