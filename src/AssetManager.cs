using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads prefabs once the asset download step is done and remembers each one it loaded.
/// </summary>
public class AssetManager : UnitySingletonPersistent<AssetManager>
{
	private List<AssetLoadInfo> assets = new List<AssetLoadInfo>();

	public bool ready
	{
		get { return AssetDownloading.ready; }
	}

	/// <summary>
	/// An empty name or a missing asset gives null.
	/// </summary>
	public GameObject LoadPrefab(string name, string url)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		GameObject prefab = FindPrefab(name, url);
		if (prefab != null)
			return prefab;
		prefab = AssetDownloadManager.Instance.Load(name, url) as GameObject;
		if (prefab == null)
		{
			CDebug.LogWarning("AssetManager: Can't load '{0}' at '{1}'", name, url);
			return null;
		}
		AssetLoadInfo info = new AssetLoadInfo();
		info.name = name;
		info.url = url;
		info.prefab = prefab;
		assets.Add(info);
		return prefab;
	}

	public GameObject FindPrefab(string name, string url)
	{
		foreach (AssetLoadInfo info in assets)
		{
			if (info.name == name && info.url == url)
				return info.prefab;
		}
		return null;
	}

	public AssetLoadInfo[] GetAssetsList()
	{
		return assets.ToArray();
	}
}
