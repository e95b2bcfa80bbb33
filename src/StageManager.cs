/*
 * Runs a stage. It waits until the asset loader, battle UI and character manager all report ready,
 * then builds a three-entry spawn list for the selected level and loads the Forest scene
 * additively. After that, a polling coroutine spawns enemies one entry at a time. spawnIndex
 * persists across polls, so the wave resumes where it left off, and wavesEnded turns true after
 * the last entry has spawned.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class StageManager : MonoBehaviour {
	
	XmlDocument xmlDocument;
	
	[HideInInspector]
	public bool wavesEnded;
	int spawnIndex;
	float spawnTime;
	
	StageInfo curLevelInfo;
	
	/// <summary>
	/// Looked up again on every read from the player's selected level, so it follows any change to
	/// that selection.
	/// </summary>
	public StageBaseData curStageData{
		get {
			return UnitySingletonPersistent<GameDatabase>.Instance.GetData<StageBaseData>(UnitySingletonPersistent<PlayerInfoManager>.Instance.selectedLevel);
		}
	}
	
	public int stageCount {
		get {
			return UnitySingletonPersistent<GameDatabase>.Instance.stages.Entries.Count;
		}
	}
	
	IEnumerator Start() {
		LevelAssetLoader assetLoader = FindObjectOfType<LevelAssetLoader>();
		
		// Checked once per frame; the level is built only after all three report ready, because
		// spawning uses the character manager and the battle UI.
		while(!(assetLoader.ready && 
			UnitySingletonPersistent<BattleUIManager>.Instance.ready && 
			UnitySingletonPersistent<CharacterManager>.Instance.ready))
			yield return null;
		
		Debug.Log ("Level loading...");
		
		curLevelInfo = CreateLevel(UnitySingletonPersistent<PlayerInfoManager>.Instance.selectedLevel);
		
		Application.LoadLevelAdditive("Forest");
		
		yield return new WaitForSeconds(2f);
		
		// Start does not finish until the whole wave has spawned, because it yields on the wave
		// coroutine.
		yield return StartCoroutine( MonstersWave(curLevelInfo.spawnList) );
		
	}
	
	IEnumerator MonstersWave(SpawnInfo[] spawnList) {
		
		yield return new WaitForSeconds(1f);
		
		// Taken only once, so each entry's time counts from the start of the wave, not from the
		// previous spawn.
		spawnTime = Time.time;
		Transform spawnPoint = UnitySingletonPersistent<BattleManager>.Instance.monsterSpawnPoint;
		
		while(spawnIndex < spawnList.Length) {
			
			SpawnInfo spawnInfo = spawnList[spawnIndex];
			
			GameCharacter[] enemeis = UnitySingletonPersistent<CharacterManager>.Instance.FindCharacters(UnitySingletonPersistent<CharacterManager>.Instance.player, TargetType.Enemy).ToArray();
			
			// An entry spawns when its time has passed or when the player has no enemies left.
			// Example: entry 0 has time 0, but on the first pass Time.time hasn't changed, so 0 >
			// 0 fails; it spawns half a second later, or at once if no enemies exist.
			if( Time.time - spawnTime > spawnInfo.time || enemeis.Length == 0) {
				
				NetBattleUserData netOtherDataDetail=new NetBattleUserData();
				netOtherDataDetail.teamIndex=1;
				netOtherDataDetail.playeridx=2;
				netOtherDataDetail.userIndex=3;
				
				GameCharacter character = BattleManager.CreateCharacter("OtherPlayerContainer",AssetDownloadManager.GetResouresUrl("Prefabs/Containers"),spawnInfo.id,netOtherDataDetail);
				character.isPlayer = false;
				character.transform.position = new Vector3(spawnPoint.position.x, spawnPoint.position.y, spawnPoint.position.z);
				character.transform.rotation = spawnPoint.rotation;
				character.tag = Tags.Enemy;
				
				if(UnitySingletonPersistent<PlayerInfoManager>.Instance.difficultyMode == DifficultyMode.Hard) {
					// Hard mode adds 1000 to current health and makes that the maximum as well,
					// e.g. 500 becomes 1500 for both.
					character.stats.maxHealth = character.stats.curHealth = character.stats.curHealth + 1000;
				}
				
				UnitySingletonPersistent<BattleUIManager>.Instance.BroadcastMessage(GameMonoMessage.OnCharacterSpawned.ToString(), character);
				
				// Advanced only on a spawn, so an entry that isn't due yet is checked again on the
				// next half-second poll.
				spawnIndex++;
				
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		
		wavesEnded = true;
		
		yield return null;
		
	}
	
	/// <summary>
	/// The stage data must hold at least three monster ids; the entries spawn at 0, 30 and 60
	/// seconds, one monster each.
	/// </summary>
	private StageInfo CreateLevel(int levelId) {
		StageBaseData stageBaseData = UnitySingletonPersistent<GameDatabase>.Instance.GetData<StageBaseData>(levelId);
		
		StageInfo stageInfo = new StageInfo();
	
		stageInfo.spawnList = new SpawnInfo[3];
		
		for(int i=0;i<3;i++) {
			SpawnInfo spawnInfo = new SpawnInfo();
			
			spawnInfo.time = i * 30;
			spawnInfo.id = stageBaseData.monsters[i];
			spawnInfo.count = 1;
			stageInfo.spawnList[i] = spawnInfo; 
		}
		
		return stageInfo;
	}
	
	string GetLevelFileName(int level) {
		// Builds a jar:file URL into the assets/Level folder of the application archive, e.g.
		// level 4 ends in !/assets/Level/4.txt.
		return "jar:file://" + Application.dataPath + "!/assets/Level/" + level.ToString() + ".txt";
	}
	
	string GetLevelFileName() {
		return "jar:file://" + Application.dataPath + "!/assets/Level/Levels.txt";
	}

}
