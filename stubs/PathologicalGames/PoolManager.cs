// Stand-in for PoolManager (PathologicalGames): named pools of reusable instances. Written from the
// game's calls; not the library itself. See README.
using System.Collections;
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

		public bool ContainsKey(string poolName) { return pools.ContainsKey(poolName) && pools[poolName]; }
		public SpawnPool this[string poolName] { get { return pools[poolName]; } }

		// The pool is a component of owner, so it ends with owner's scene.
		public SpawnPool Create(string poolName, GameObject owner)
		{
			SpawnPool pool = owner.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		public bool Destroy(string poolName)
		{
			if (!pools.TryGetValue(poolName, out SpawnPool pool)) return false;
			pools.Remove(poolName);
			Object.Destroy(pool);
			return true;
		}

		internal void Remove(SpawnPool pool)
		{
			if (pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();
		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = string.Empty;
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		public Transform group { get { return transform; } }

		public PrefabPool GetPrefabPool(GameObject prefab)
		{
			return prefabPools.Find(p => p.prefab != null && p.prefab.gameObject == prefab);
		}

		public Transform GetPrefab(GameObject prefab)
		{
			PrefabPool pool = GetPrefabPool(prefab);
			return pool == null ? null : pool.prefab;
		}

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			prefabPools.Add(prefabPool);
			prefabs[prefabPool.prefab.name] = prefabPool.prefab;
			for (int i = 0; i < prefabPool.preloadAmount; i++) Despawn(Spawn(prefabPool.prefab));
		}

		public Transform Spawn(string prefabName) { return Spawn(prefabName, Vector3.zero, Quaternion.identity, null); }
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
		{
			if (!prefabs.TryGetValue(prefabName ?? string.Empty, out Transform prefab))
			{
				Debug.LogError(string.Format("SpawnPool {0}: prefab '{1}' is not in this pool", poolName, prefabName));
				return null;
			}
			return Spawn(prefab, pos, rot, parent);
		}

		public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity, null); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			PrefabPool pool = GetPrefabPool(prefab.gameObject);
			if (pool == null)
			{
				pool = new PrefabPool(prefab) { preloadAmount = 0 };
				CreatePrefabPool(pool);
			}
			Transform inst;
			if (pool.despawned.Count > 0)
			{
				inst = pool.despawned[pool.despawned.Count - 1];
				pool.despawned.RemoveAt(pool.despawned.Count - 1);
			}
			else
			{
				inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
				inst.name = prefab.name + (pool.spawned.Count + 1).ToString("000");
			}
			pool.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.parent = parent != null ? parent : group;
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			PrefabPool pool = prefabPools.Find(p => p.spawned.Contains(instance));
			if (pool == null)
			{
				Debug.LogWarning(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance.name));
				return;
			}
			pool.spawned.Remove(instance);
			pool.despawned.Add(instance);
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.parent = group;
		}

		public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds)); }

		IEnumerator DespawnLater(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (prefabPools.Exists(p => p.spawned.Contains(instance))) Despawn(instance);
		}

		public void DespawnAll()
		{
			foreach (PrefabPool pool in prefabPools)
				foreach (Transform inst in pool.spawned.ToArray()) Despawn(inst);
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }
	}
}
