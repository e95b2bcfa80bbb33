/*
 * Preloads the prefabs a battle level needs once the AssetManager reports ready. It first makes
 * sure a GameDatabase exists, then loads fixed UI, FX and ball prefabs, then the prefabs named by
 * the database's character, skill and magic entries. Finally it gives AssetManager's asset list to
 * Pools and sets ready, which LevelStarter polls before switching scenes.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using PathologicalGames;

public class LevelAssetLoader : MonoBehaviour {

	[HideInInspector]
	public bool ready = false;

	private IEnumerator Start () {

		// firstly, make sure that It's done for loading basic assets
		while(!UnitySingletonPersistent<AssetManager>.Instance.ready) {
			yield return null;
		}
		AssetManager assetManager = UnitySingletonPersistent<AssetManager>.Instance;
		// The database must exist before the loaders below read its entries; an existing instance
		// is reused rather than duplicated.
		if(FindObjectOfType<GameDatabase>() == null){
			GameObject db = assetManager.LoadPrefab("GameDatabase", "[local]Prefabs");
			Instantiate(db);
		}		

		#region Loading UI assets
		// The returned prefabs are not kept here; Pools receives AssetManager's asset list at the
		// end.
		assetManager.LoadPrefab("Skill", "[local]Prefabs/Containers");
		assetManager.LoadPrefab("MagicianContainer", "[local]Prefabs/Containers");
		assetManager.LoadPrefab("KnightContainer", "[local]Prefabs/Containers");
		assetManager.LoadPrefab("OtherPlayerContainer", "[local]Prefabs/Containers");

		assetManager.LoadPrefab("ExplosionBall", "[local]Prefabs/BattleFXs/Physics");
		
		assetManager.LoadPrefab("DamageDisplay", "[local]Prefabs/BattleUIs");
		assetManager.LoadPrefab("HealDisplay", "[local]Prefabs/BattleUIs");
		assetManager.LoadPrefab("FieldHealthBar", "[local]Prefabs/BattleUIs");
		
		assetManager.LoadPrefab("FrenzyScreenFX", "[local]Prefabs/BattleFXs/Physics");
		
		assetManager.LoadPrefab("Fire Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("Ice Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("Lightning Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("Poison Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("Dark Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("Frenzy Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("MortalStrike Ball", "[local]Prefabs/Balls");
		assetManager.LoadPrefab("Healing Ball", "[local]Prefabs/Balls");
		//character/effects/assets
		yield return StartCoroutine(LoadAllCharacterPrefabs());
		yield return StartCoroutine(LoadCommonEffects());
		yield return StartCoroutine(LoadAllSkillPrefabs());
		yield return StartCoroutine(LoadAllMagicPrefabs());
		#endregion

		// Placed after every load and before ready is set, so anything polling ready only proceeds
		// once the pools are configured.
		Pools.Instance.SetPrefab(AssetManager.Instance.GetAssetsList());
		ready = true;
	}

	/// <summary>
	/// Loads one prefab per character entry within a single frame.
	/// </summary>
	private IEnumerator LoadAllCharacterPrefabs(){

		AssetManager am = UnitySingletonPersistent<AssetManager>.Instance;
		
		foreach(CharacterBaseData playerData in UnitySingletonPersistent<GameDatabase>.Instance.characters.Entries){

			am.LoadPrefab(playerData.assetName, playerData.assetUrl);

		}
		yield return null;
	}

	/// <summary>
	/// Loads nothing; it only yields one frame.
	/// </summary>
	private IEnumerator LoadCommonEffects(){

		yield return null;
	}

	/// <summary>
	/// Loads five prefabs per skill: caster, self-caster, target, self-target and bullet.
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
	/// Loads two prefabs per magic entry: the magic itself and its effect.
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
