/*
 * Waits until the scene's LevelAssetLoader reports ready, then loads the Stage scene.
 */
using UnityEngine;
using System.Collections;

public class LevelStarter : MonoBehaviour {

	public bool bannerLoaded = false;
	
	IEnumerator Start () {
		
		bannerLoaded = false;
		// Expects a LevelAssetLoader in the scene; the loop reads its flag every frame.
		LevelAssetLoader assetLoader = FindObjectOfType<LevelAssetLoader>();
		while(!assetLoader.ready) {
			yield return null;
		}
		Application.LoadLevel("Stage");
	}
}
