/*
 * Persistent singleton for the home screen. It waits until AssetManager is ready, instantiates the
 * GameDatabase, and loads the background, chapter and level-item prefabs. It then gives
 * AssetManager's asset list to Pools and sets ready. The two helper coroutines load prefabs named
 * by database entries and yield one frame afterwards.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MainAssetLoader : UnitySingletonPersistent<MainAssetLoader>{
	[HideInInspector]
	public bool ready = false;
	
	// Use this for initialization
	IEnumerator Start () {
		// Polls once per frame until the base asset manager is ready.
		while(!UnitySingletonPersistent<AssetManager>.Instance.ready) {
			yield return null;
		}
		AssetManager assetManager = UnitySingletonPersistent<AssetManager>.Instance;
		// Instantiates a new database each time, unlike the level loader, which checks for an
		// existing one first.
		GameObject db = assetManager.LoadPrefab("GameDatabase", "[local]Prefabs");
		Instantiate(db);

		assetManager.LoadPrefab("Home Background", "[local]Prefabs");

		assetManager.LoadPrefab("Chapter Item", "[local]Prefabs/GUI");
		assetManager.LoadPrefab("Level Item", "[local]Prefabs/GUI");
		// Separate prefabs for locked levels and for the current level.
		assetManager.LoadPrefab("Level Item(Locked)", "[local]Prefabs/GUI");
		assetManager.LoadPrefab("Level Item(Here)", "[local]Prefabs/GUI");
		
		// Runs after the loads above and before ready is set.
		Pools.Instance.SetPrefab(AssetManager.Instance.GetAssetsList());
		ready = true;
		
	}
	
	private IEnumerator LoadCommonEffects(){

		yield return null;
	}
	
	/// <summary>
	/// Loads five prefabs per skill entry: caster, self-caster, target, self-target and bullet.
	/// </summary>
	private IEnumerator LoadAllSkillPrefabs(){

		AssetManager am = UnitySingletonPersistent<AssetManager>.Instance;
		
		foreach(GameSkillData skillData in UnitySingletonPersistent<GameDatabase>.Instance.skills.Entries){

			am.LoadPrefab(skillData.casterAssetName, skillData.casterAssetUrl);
			am.LoadPrefab(skillData.selfCasterAssetName, skillData.selfCasterAssetUrl);
			am.LoadPrefab(skillData.targetAssetName, skillData.targetAssetUrl);
			am.LoadPrefab(skillData.selfTargetAssetName, skillData.selfTargetAssetUrl);
			am.LoadPrefab(skillData.bulletAssetName, skillData.bulletAssetUrl);
			
		}
		yield return null;
	}
	
	/// <summary>
	/// Loads each magic's prefab and its effect prefab.
	/// </summary>
	private IEnumerator LoadAllMagicPrefabs(){
		
		AssetManager am = UnitySingletonPersistent<AssetManager>.Instance;
		
		foreach(MagicData magicData in UnitySingletonPersistent<GameDatabase>.Instance.magics.Entries){
			
			am.LoadPrefab(magicData.assetName, magicData.assetUrl);
			am.LoadPrefab(magicData.fxAssetName, magicData.fxAssetUrl);
		}
		yield return null;
	}
}
