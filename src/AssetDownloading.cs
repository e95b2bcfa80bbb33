/*
 * Points the download manager at the Android asset-bundle folder inside the package at
 * Application.dataPath, then downloads and caches each listed bundle in turn. Progress goes out
 * through SendMessage to the components on this GameObject. The static ready flag is shared by
 * every instance, so once it is set, later instances skip all of the work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class AssetDownloading : MonoBehaviour {
	public static bool ready = false;
	static readonly int SERVER_ASSET_VERSION = 35;
	private class AssetDescInfo{
		public string url;
		public int version;
		public AssetDescInfo(string url, int version){
			this.url = url;
			this.version = version;
		}
	}
	
	IEnumerator Start () 
	{
		yield return null;
		
		if(!ready){ 		
			AssetDownloadManager.DownloadStatus status = new AssetDownloadManager.DownloadStatus();
			float progress = 0f;
			
			Pools.Instance.gameObject.hideFlags = HideFlags.None;
			
			AssetDownloadManager am = AssetDownloadManager.Instance;
			am.DownloadBaseUrl = GetDownloadUrl();
			Debug.Log(am.DownloadBaseUrl);
			
			int version = UnitySingletonPersistent<PlayerInfoManager>.Instance.assetVersion;
			List<AssetDescInfo>assetInfoList = new List<AssetDescInfo>();
			
			float count = 0;
			foreach(AssetDescInfo assetInfo in assetInfoList) {
				// Downloads share 90% of the bar and the last 10% is left for the final report;
				// for example, with 4 entries the third one reports 0.9 * 2 / 4 = 0.45.
				status.progress = 0.9f * (count/assetInfoList.Count);
				status.fileName = assetInfo.url;
				SendMessage(GameMonoMessage.OnDownloadProgress.ToString(), status, SendMessageOptions.DontRequireReceiver);
				
				// Waits for each bundle to finish before starting the next, so progress moves up
				// in order.
				yield return StartCoroutine(am.DownloadAndCache(assetInfo.url, assetInfo.version));
				count ++;
			}

			// A progress of 1.0 with an empty file name marks the end for receivers.
			status.progress = 1.0f;
			status.fileName = string.Empty;
			SendMessage(GameMonoMessage.OnDownloadProgress.ToString(), status, SendMessageOptions.DontRequireReceiver);
			
			Debug.Log("Asset Downloaded");
			
			ready = true;
		}
	}
	
	private string GetDownloadUrl(){
		string baseUrl = GetDownloadBaseUrl();
		return Path.Combine(baseUrl, "Android/");
	}
	
	private string GetDownloadBaseUrl() {
		// Builds a jar:file URL into the assets/AssetBundles folder of the archive at
		// Application.dataPath; the trailing slash lets Path.Combine append the platform folder
		// directly.
		return "jar:file://"+Application.dataPath+"!/assets/AssetBundles/";
	}
}
