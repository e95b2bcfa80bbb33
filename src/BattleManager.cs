/*
 * Drives one battle scene. Start waits frame by frame until the level asset loader,
 * BattleUIManager and CharacterManager are ready. It then spawns the magician as player and the
 * knight, both on team 0, announces them to the battle UI, starts the level music, sets ready and
 * posts OnBattleStarted. Update counts playing time and calls EndBattle once, on the player's
 * death or when the waves are over and no enemy remains. OnDie notifications add kill gold,
 * EndBattle settles rewards and saves progress, and the button handlers save and then load another
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a battle: creates the heroes, counts time and kill gold, and ends the battle once.
/// Results: a lost battle gives no reward and grade 0. A won one gives a clear reward of 100 gold
/// per level number, a time bonus of 300 less one per second played (never below 0), and a grade
/// by the player's health left: 3 stars from two thirds, 2 from one third, else 1.
/// </summary>
public class BattleManager : UnitySingletonPersistent<BattleManager>
{
	public Transform monsterSpawnPoint;
	public Transform playerSpawnPoint;
	public Transform knightSpawnPoint;
	public Transform screenFXPoint;
	public int playerCharacterId = 10001;
	public int knightCharacterId = 10002;

	[HideInInspector]
	public bool ready = false;
	[HideInInspector]
	public bool levelCompleted;
	[HideInInspector]
	public int clearReward;
	[HideInInspector]
	public int timeReward;
	[HideInInspector]
	public float playingTime;
	[HideInInspector]
	public int playGrade;

	/// <summary>
	/// Set first thing in EndBattle; Update returns while it is set, so the battle ends only once.
	/// </summary>
	private bool battleEnded = false;
	private StageManager stageManager;
	// Characters whose death has paid its kill gold; a character spawned again is taken out.
	private HashSet<GameCharacter> rewardedDeaths = new HashSet<GameCharacter>();

	public static GameCharacter CreateCharacter(string containerName, string containerUrl, int characterId, NetBattleUserData userData)
	{
		GameCharacter character = GameCharacter.Spawn(containerName, containerUrl);
		UnitySingletonPersistent<BattleManager>.Instance.rewardedDeaths.Remove(character);
		CharacterBaseData data = UnitySingletonPersistent<GameDatabase>.Instance.GetData<CharacterBaseData>(characterId);
		character.baseData = data;
		character.Shape = UnitySingletonPersistent<Pools>.Instance.Spawn(data.assetName, data.assetUrl);

		CharacterStats stats = character.stats;
		// Health starts full: current and maximum both take the table's maxHealth.
		stats.maxHealth = stats.curHealth = data.maxHealth;
		stats.attack.BaseValue = data.attack;
		stats.criticalHitRate.BaseValue = data.criticalHitRate;
		// A percent: 100 is normal speed.
		stats.speedFactor.BaseValue = 100;
		stats.userIndex = userData.userIndex;
		stats.playerIdx = userData.playeridx;
		stats.nickName = data.Name;
		character.SetTeamFlag(userData.teamIndex);

		character.skills.AddSkills(data.skills.ToArray());
		return character;
	}

	IEnumerator Start()
	{
		LevelAssetLoader assetLoader = FindObjectOfType<LevelAssetLoader>();
		// Yields one frame per check until the level loader, the battle UI and the character
		// manager all report ready.
		while (!(assetLoader.ready &&
			UnitySingletonPersistent<BattleUIManager>.Instance.ready &&
			UnitySingletonPersistent<CharacterManager>.Instance.ready))
			yield return null;

		stageManager = FindObjectOfType<StageManager>();
		// Subscribes to OnDie before any hero is created, so no death after this point goes
		// unheard.
		NotificationCenter.DefaultCenter().AddObserver(gameObject, GameMonoMessage.OnDie.ToString());

		CharacterManager characterManager = UnitySingletonPersistent<CharacterManager>.Instance;
		characterManager.player = CreateHero("MagicianContainer", playerCharacterId, 1, playerSpawnPoint);
		characterManager.player.tag = Tags.Player;
		characterManager.knight = CreateHero("KnightContainer", knightCharacterId, 2, knightSpawnPoint);

		UnitySingletonPersistent<BattleUIManager>.Instance.BroadcastMessage(GameMonoMessage.OnCharacterSpawned.ToString(), characterManager.player);
		UnitySingletonPersistent<BattleUIManager>.Instance.BroadcastMessage(GameMonoMessage.OnCharacterSpawned.ToString(), characterManager.knight);

		UnitySingletonPersistent<SoundManager>.Instance.bgLevel.Play();
		ready = true;
		NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnBattleStarted.ToString());
	}

	GameCharacter CreateHero(string containerName, int characterId, int userIndex, Transform spawnPoint)
	{
		NetBattleUserData userData = new NetBattleUserData();
		userData.teamIndex = 0;
		userData.playeridx = 1;
		userData.userIndex = userIndex;
		// Containers load from Prefabs/Containers. The player gets userIndex 1 and the knight 2,
		// both on team 0.
		GameCharacter hero = CreateCharacter(containerName, AssetDownloadManager.GetResouresUrl("Prefabs/Containers"), characterId, userData);
		// Both heroes are on the player's side.
		hero.isPlayer = true;
		hero.transform.position = spawnPoint.position;
		hero.transform.rotation = spawnPoint.rotation;
		return hero;
	}

	void Update()
	{
		if (!ready || battleEnded)
			return;
		// Time.deltaTime follows Time.timeScale, so seconds spent paused at scale 0 add nothing to
		// playingTime.
		playingTime += Time.deltaTime;

		CharacterManager characterManager = UnitySingletonPersistent<CharacterManager>.Instance;
		// Death is checked first, so a frame in which the player dies and the last enemy falls
		// counts as a loss.
		if (characterManager.player.IsDead())
			EndBattle(false);
		else if (stageManager.wavesEnded && characterManager.FindCharacters(characterManager.player, TargetType.Enemy).Count == 0)
			EndBattle(true);
	}

	void OnDie(Notification notification)
	{
		GameCharacter character = notification.sender.GetComponent<GameCharacter>();
		GameCharacter player = UnitySingletonPersistent<CharacterManager>.Instance.player;
		// Skips deaths on the player's own team, so the knight pays nothing. Also skips a second
		// OnDie for the same spawn, which HashSet.Add reports by returning false.
		if (character == null || player == null || character.GetTeamFlag() == player.GetTeamFlag() || !rewardedDeaths.Add(character))
			return;
		UnitySingletonPersistent<PlayerInfoManager>.Instance.gold += character.baseData.killReward;
		NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnGoldChanged.ToString());
	}

	void EndBattle(bool won)
	{
		battleEnded = true;
		levelCompleted = won;
		PlayerInfoManager info = UnitySingletonPersistent<PlayerInfoManager>.Instance;
		if (won)
		{
			CharacterStats stats = UnitySingletonPersistent<CharacterManager>.Instance.player.stats;
			// Example: level 3 won after 125.7 s with 45 of 60 health left gives a clear reward of
			// 300 and a time reward of 300 - 125 = 175. Health 0.75 gives 3 stars, and 475 gold is
			// added. At 300 s or more the time reward is 0.
			clearReward = 100 * info.selectedLevel;
			timeReward = Mathf.Max(0, 300 - (int)playingTime);
			float health = (float)stats.curHealth / stats.maxHealth;
			playGrade = health >= 2f / 3f ? 3 : health >= 1f / 3f ? 2 : 1;

			info.gold += clearReward + timeReward;
			NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnGoldChanged.ToString());
			// Keeps the best grade ever earned for the level.
			info.SetClearRank(info.selectedLevel, Mathf.Max(playGrade, info.GetClearRank(info.selectedLevel)));
			// Progress moves only when this level is the furthest reached: progress 3 on level 3
			// becomes 4, while replaying level 1 leaves it at 3.
			if (info.progressLevel <= info.selectedLevel)
				info.progressLevel = info.selectedLevel + 1;
			info.SaveData();
			PlayerPrefs.Save();
			UnitySingletonPersistent<SoundManager>.Instance.missionSucc.Play();
		}
		else
		{
			clearReward = 0;
			timeReward = 0;
			playGrade = 0;
			UnitySingletonPersistent<SoundManager>.Instance.missionFail.Play();
		}
		// Posted for a loss and a win alike.
		NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnBattleEnded.ToString());
	}

	public void PauseGame()
	{
		Time.timeScale = 0;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
	}

	public void QuitGame()
	{
		LeaveBattle("Home");
	}

	public void NextLevel()
	{
		// selectedLevel is raised before LoadingLevel is loaded.
		UnitySingletonPersistent<PlayerInfoManager>.Instance.selectedLevel++;
		LeaveBattle("LoadingLevel");
	}

	public void RestartLevel()
	{
		LeaveBattle("LoadingLevel");
	}

	// Saves, stops the level music and leaves the battle for the named scene.
	void LeaveBattle(string sceneName)
	{
		UnitySingletonPersistent<PlayerInfoManager>.Instance.SaveData();
		PlayerPrefs.Save();
		UnitySingletonPersistent<SoundManager>.Instance.bgLevel.Stop();
		// Time scale goes back to 1, so leaving from a paused battle does not carry the pause into
		// the next scene.
		Time.timeScale = 1;
		Application.LoadLevel(sceneName);
	}
}
