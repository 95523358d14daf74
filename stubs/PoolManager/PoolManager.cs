// Stand-in for PathologicalGames' PoolManager: named SpawnPools (made on first use) that spawn
// prefab instances, reusing despawned ones, and send OnSpawned / OnDespawned to them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				// A name with no pool makes a new, empty pool here, while PoolManager's Pools
				// dictionary throws a KeyNotFoundException for an unknown name.
				if (!pools.TryGetValue(poolName, out pool) || pool == null)
				{
					pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
					pool.poolName = poolName;
					pools[poolName] = pool;
				}
				return pool;
			}
		}

		public bool ContainsKey(string poolName)
		{
			SpawnPool pool;
			return pools.TryGetValue(poolName, out pool) && pool != null;
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		readonly List<Transform> spawned = new List<Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform inst = null;
			foreach (KeyValuePair<Transform, Transform> p in prefabOf)
				if (p.Value == prefab && p.Key != null && !spawned.Contains(p.Key))
				{
					inst = p.Key;
					break;
				}
			if (inst == null)
			{
				inst = (Transform)Instantiate(prefab, pos, rot);
				inst.name = prefab.name;
				prefabOf[inst] = prefab;
			}
			inst.parent = transform;
			inst.position = pos;
			inst.rotation = rot;
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.BroadcastMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
		}

		public bool IsSpawned(Transform instance)
		{
			return spawned.Contains(instance);
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
				return;
			instance.BroadcastMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
			instance.parent = transform;
			instance.gameObject.SetActive(false);
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnLater(instance, seconds));
		}

		System.Collections.IEnumerator DespawnLater(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Despawn(instance);
		}
	}
}
