using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Finds assets by name and url: a url that starts with ResProtocolName names a folder under
/// Resources, any other url a bundle that DownloadAndCache fetched from DownloadBaseUrl.
/// </summary>
public class AssetDownloadManager
{
	public static readonly string ResProtocolName = "[local]";

	private static AssetDownloadManager instance;

	public static AssetDownloadManager Instance
	{
		get
		{
			if (instance == null)
				instance = new AssetDownloadManager();
			return instance;
		}
	}

	public class DownloadStatus
	{
		public float progress;
		public string fileName;
	}

	public string DownloadBaseUrl = string.Empty;

	private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	public static string GetResouresUrl(string path)
	{
		return ResProtocolName + path;
	}

	public Object Load(string name, string url)
	{
		if (url.StartsWith(ResProtocolName))
			return Resources.Load(url.Substring(ResProtocolName.Length) + "/" + name);
		AssetBundle bundle;
		if (bundles.TryGetValue(url, out bundle))
			return bundle.Load(name);
		CDebug.LogError("AssetDownloadManager: bundle '{0}' is not downloaded", url);
		return null;
	}

	public Object[] LoadAllPrefabsAtAssetBundle(string url)
	{
		AssetBundle bundle;
		return bundles.TryGetValue(url, out bundle) ? bundle.LoadAll() : null;
	}

	/// <summary>
	/// Fetches the bundle at DownloadBaseUrl + url; the version is the one the caller holds.
	/// </summary>
	public IEnumerator DownloadAndCache(string url, int version)
	{
		WWW www = new WWW(DownloadBaseUrl + url);
		yield return www;
		if (www.error != null)
		{
			CDebug.LogError("AssetDownloadManager: can't download '{0}' (version {1}): {2}", url, version, www.error);
			yield break;
		}
		bundles[url] = www.assetBundle;
	}
}
