/*
 * Keeps one PathologicalGames SpawnPool per asset url, with an empty url falling back to
 * AssetDownloadManager.ResProtocolName. Prefabs are registered in their url's pool with
 * preloadAmount 0, so no instances are made up front. Spawn records each instance's url in
 * spawnListCached, so Despawn can send it back to the right pool without the caller passing the
 * url.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Pools
/// </summary>
public sealed class Pools : UnitySingletonPersistent<Pools>
{
	/// <summary>
	/// Maps each instance spawned through this class to the pool key it came from. Despawn removes
	/// the entry.
	/// </summary>
	private System.Collections.Generic.Dictionary<Transform, string> spawnListCached = new System.Collections.Generic.Dictionary<Transform, string>();
	
	public override void Awake()
	{
		base.Awake();
	}
	/// <summary>
	/// Returns the pool for url_, or creates it under this object's GameObject when PoolManager has
	/// none by that key.
	/// </summary>
	public SpawnPool GetPool(string url_)
	{
		if(string.IsNullOrEmpty(url_))
		{
			url_ = AssetDownloadManager.ResProtocolName;
		}
		if(!PoolManager.Pools.ContainsKey(url_))
		{
			return PoolManager.Pools.Create(url_,this.gameObject);
		}
		return PoolManager.Pools[url_];
	}
	public void DestroyPool(string url_)
	{
		if(string.IsNullOrEmpty(url_))
		{
			url_ = AssetDownloadManager.ResProtocolName;
		}
		PoolManager.Pools.Destroy(url_);
	}
	
	/// <summary>
	/// Registers every loaded object of the bundle in the url's pool. An object is skipped when the
	/// pool already has a prefab pool for it or a prefab of the same name.
	/// </summary>
	public void __LoadAllPrefabsAtAssetBundle(string url_)
	{
		if(string.IsNullOrEmpty(url_)) { return; }
		Object[] loadObjs = AssetDownloadManager.Instance.LoadAllPrefabsAtAssetBundle(url_);
		if(loadObjs == null) {
			CDebug.LogError(string.Format("Pools:Can't load a asset: {0}",url_));
			return;
		}
		for (int i = 0; i < loadObjs.Length; ++i) {
			GameObject go = loadObjs[i] as GameObject;
			SpawnPool spawn = GetPool(url_);
			// ap is true when a prefab pool for go already exists.
			bool ap = (spawn.GetPrefabPool(go) == null) ? false : true;
			if(!ap)
			{
				if(!spawn.prefabs.ContainsKey ( go.name ))
				{
					PrefabPool pref = new PrefabPool(go.transform);
					pref.preloadAmount = 0;
					spawn.CreatePrefabPool(pref);
				}
			}
		}
	}
	/// <summary>
	/// Registers each entry by its name and url. The returned prefabs are discarded.
	/// </summary>
	public void SetPrefab(AssetLoadInfo[] assetsList)
	{
		foreach(AssetLoadInfo info in assetsList) {
			SetPrefab(info.name,info.url);
		}
	}
	/// <summary>
	/// Looks the prefab up through AssetManager and adds it to the url's pool if that pool does not
	/// hold it yet. It returns the prefab, or null with a warning.
	/// </summary>
	public GameObject SetPrefab(string prefabName_, string url_)
	{
		if(string.IsNullOrEmpty(prefabName_)) { return null; }
		if(string.IsNullOrEmpty(url_))
		{
			url_ = AssetDownloadManager.ResProtocolName;
		}
		GameObject go = AssetManager.Instance.FindPrefab(prefabName_, url_);
		if(go)
		{
			SpawnPool s = GetPool(url_);
			bool ap = (s.GetPrefab(go) == null) ? false : true;
			if(!ap)
			{
				PrefabPool pref = new PrefabPool(go.transform);
				pref.preloadAmount = 0;
				s.CreatePrefabPool(pref);
			}
		}
		if(go == null)
		{
			CDebug.LogWarning( "Pools:Can't load a asset: {0}(at '{1}')" ,prefabName_, url_ );
		}
		return go;
	}
	
	/// <summary>
	/// Same registration as SetPrefab, but the prefab is loaded through AssetDownloadManager.Load.
	/// </summary>
	public GameObject __LoadPrefab(string prefabName_, string url_)
	{
		if(string.IsNullOrEmpty(prefabName_)) { return null; }
		if(string.IsNullOrEmpty(url_))
		{
			url_ = AssetDownloadManager.ResProtocolName;
		}
		GameObject go = AssetDownloadManager.Instance.Load(prefabName_, url_) as GameObject;
		if(go)
		{
			SpawnPool s = GetPool(url_);
			bool ap = (s.GetPrefab(go) == null) ? false : true;
			if(!ap)
			{
				PrefabPool pref = new PrefabPool(go.transform);
				pref.preloadAmount = 0;
				s.CreatePrefabPool(pref);
			}
		}
		if(go == null)
		{
			CDebug.LogWarning( "Pools:Can't load a asset: {0}(at '{1}')" ,prefabName_, url_ );
		}
		return go;
	}
	public Transform Spawn( string assetName_ )
	{
		return Spawn( assetName_ , AssetDownloadManager.ResProtocolName, Vector3.zero,Quaternion.identity, null);
	}
	public Transform Spawn(string assetName_ , string url_)
	{
		return Spawn(assetName_, url_,Vector3.zero,Quaternion.identity, null);
	}
	public Transform Spawn(string assetName_ , string url_,Transform parent_)
	{
		// The parent's position becomes the spawn position. A null parent gives the world origin.
		return Spawn(assetName_, url_, (parent_ ? parent_.position : Vector3.zero),Quaternion.identity, parent_);
	}
	public Transform Spawn(string assetName_ , string url_,Vector3 pos_,Quaternion rot_, Transform parent_)
	{
		if(string.IsNullOrEmpty(url_))
		{
			url_ = AssetDownloadManager.ResProtocolName;
		}
		// Indexes PoolManager directly, so the pool for url_ must already exist, for example from
		// SetPrefab.
		Transform trans = PoolManager.Pools[url_].Spawn(assetName_, pos_, rot_, parent_);
		// An instance reused from the pool has its entry overwritten with the current url.
		spawnListCached[trans] = url_;
		return trans;
	}
	public Transform Spawn(Transform prefab_)
	{
		return Spawn(prefab_ , AssetDownloadManager.ResProtocolName, Vector3.zero, Quaternion.identity, null);
	}
	public Transform Spawn(Transform prefab_, Transform parent_)
	{
		return Spawn(prefab_ , AssetDownloadManager.ResProtocolName, (parent_ ? parent_.position : Vector3.zero), Quaternion.identity, parent_);
	}
	public Transform Spawn(Transform prefab_, Vector3 pos_, Quaternion rot_, Transform parent_)
	{
		return Spawn(prefab_ , AssetDownloadManager.ResProtocolName, pos_, rot_, parent_);
	}
	public Transform Spawn(Transform prefab_ , string url_, Vector3 pos_,Quaternion rot_, Transform parent_)
	{
		// Unlike spawning by name, a missing pool is created here first.
		if(!PoolManager.Pools.ContainsKey(url_)) {
			GetPool(url_);
		}
		Transform trans = PoolManager.Pools[url_].Spawn(prefab_, pos_, rot_, parent_);
		spawnListCached[trans] = url_;
		return trans;
	}
	public void Despawn(Transform inst)
	{
		// Instances not spawned through this class are ignored.
		if(spawnListCached.ContainsKey(inst))
		{
			string key = spawnListCached[inst];
			// The entry is removed before despawning, so a second call for the same instance does
			// nothing.
			spawnListCached.Remove(inst);
			if(PoolManager.Pools.ContainsKey(key)) {
				PoolManager.Pools[key].Despawn(inst);
			}
		}
	}
	public void Despawn(Transform inst,float seconds)
	{
		if(spawnListCached.ContainsKey(inst))
		{
			string key = spawnListCached[inst];
			spawnListCached.Remove(inst);
			if(PoolManager.Pools.ContainsKey(key)) {
				// Despawns after the given delay in seconds. The instance's entry is already gone
				// at this point.
				PoolManager.Pools[key].Despawn(inst,seconds);
			}
		}
	}
	public static void DespawnAll(string url_)
	{
		if(string.IsNullOrEmpty(url_))
		{
			url_ = AssetDownloadManager.ResProtocolName;
		}
		SpawnPool pool = PoolManager.Pools[url_];
		pool.DespawnAll();
	}
}
