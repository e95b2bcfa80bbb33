/*
 * Covers persistence, data tables, pooling, effects and the boot download and account steps by
 * driving the game's managers from a fresh world, a home scene or a started battle, set up by
 * World. The persistence test saves, then reloads the host from the same prefs file to show which
 * values are kept for each difficulty. The table test writes JSON to a folder that Resources.Load
 * reads back. Two small probe components listen for download progress and wait for the account
 * coroutine. After three frames of the boot scene, the test reads what they recorded.
 */
using System.Collections;
using System.IO;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SystemTests
	{
		[Fact]
		public void SavedGoldProgressRanksAndSwitchesSurviveAReloadPerDifficulty()
		{
			World.Fresh();
			PlayerInfoManager info = PlayerInfoManager.Instance;
			// A fresh save starts with hard mode locked.
			Assert.True(info.IsHardLocked());
			info.difficultyMode = DifficultyMode.Hard;
			info.gold = 70;
			info.progressLevel = 4;
			// Stores rank 2 for stage 3 under the Hard difficulty set just above.
			info.SetClearRank(3, 2);
			info.UnlockHardMode();
			info.musicOn = false;
			info.SaveData();
			PlayerPrefs.Save();

			string prefs = World.Prefs;
			// Restarting the host on the same prefs file shows what SaveData and PlayerPrefs.Save
			// wrote to disk.
			UnityHost.Reset(prefs);
			info = PlayerInfoManager.Instance;
			Assert.Equal(DifficultyMode.Hard, info.difficultyMode);
			Assert.Equal(70, info.gold);
			Assert.Equal(4, info.progressLevel);
			Assert.Equal(2, info.GetClearRank(3));
			// A stage with no recorded clear reports -1.
			Assert.Equal(-1, info.GetClearRank(4));
			Assert.False(info.IsHardLocked());
			Assert.False(info.musicOn);
			// Gold, progress and ranks are stored per difficulty. Switching to Normal shows
			// Normal's own defaults: gold 0, progress 1 and no rank. The hard unlock and the music
			// switch are read back without any difficulty switch.
			info.difficultyMode = DifficultyMode.Normal;
			Assert.Equal(0, info.gold);
			Assert.Equal(1, info.progressLevel);
			Assert.Equal(-1, info.GetClearRank(3));
			info.difficultyMode = DifficultyMode.VeryHard;
			Assert.Equal(1, info.progressLevel);
			// Fresh made a new temp prefs file for this test, and it is removed here.
			File.Delete(prefs);
		}

		[Fact]
		public void TheDatabaseIndexesEveryTableAndLooksUpByTypeAndLanguage()
		{
			World.Home();
			GameDatabase db = GameDatabase.Instance;
			Assert.Equal("Magician", db.GetData<CharacterBaseData>(10001).Name);
			Assert.Equal(WeaponType.Missile, db.GetData<GameSkillData>(20100).weaponType);
			Assert.Equal("Frenzy", db.GetData<MagicData>(30002).Name);
			Assert.Equal(new[] { 10104, 10103, 10101 }, db.GetData<StageBaseData>(5).monsters);
			Assert.Equal("Wooden Bow", db.GetData<ItemData>(128).Name);
			// Asking for id 10001 as stage data returns null, and the next line checks that this
			// logs no error.
			Assert.Null(db.GetData<StageBaseData>(10001));
			Assert.DoesNotContain(World.Log, l => l.StartsWith("Error"));
			Assert.Null(db.GetData<CharacterBaseData>(99));
			// An id missing from the character table returns null and logs an error naming the id.
			Assert.Contains(World.Log, l => l == "Error: GameDatabase: Can not find a item data(Id:99).");

			Assert.Equal("숲", db.GetText("Forest", SystemLanguage.Korean));
			// With an Unknown language, the key itself is returned.
			Assert.Equal("Forest", db.GetText("Forest", SystemLanguage.Unknown));
			// A key with no text entry gives an empty string, not the key.
			Assert.Equal(string.Empty, db.GetText("No such key"));
			UnityHost.SetLanguage(SystemLanguage.Korean);
			// Without a language argument, the text follows the language set on the host.
			Assert.Equal("레벨 선택", db.GetText("Level Selection"));
			UnityHost.SetLanguage(SystemLanguage.English);
		}

		[Fact]
		public void ATableWrittenByItsToJsonLoadsBackEqual()
		{
			World.Fresh();
			SkillDataTable skills = Resources.Load<SkillDataTable>("SkillDataTable");
			ItemDataTable items = Resources.Load<ItemDataTable>("ItemDataTable");
			// Files are written under Resources/Written beside the test binaries, so
			// Resources.Load can find them by the "Written/..." paths below.
			string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Written");
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "SkillDataTable.json"), skills.ToJson());
			File.WriteAllText(Path.Combine(dir, "ItemDataTable.json"), items.ToJson());
			SkillDataTable skillsBack = Resources.Load<SkillDataTable>("Written/SkillDataTable");
			ItemDataTable itemsBack = Resources.Load<ItemDataTable>("Written/ItemDataTable");
			Assert.Equal(skills.Entries.Count, skillsBack.Entries.Count);
			// Comparing the serialized text of both tables checks that every field survives the
			// round trip, beyond the entry count.
			Assert.Equal(skills.ToJson(), skillsBack.ToJson());
			Assert.Equal(items.ToJson(), itemsBack.ToJson());
			Assert.Equal(0.5f, skillsBack.Entries.First(s => s.Id == 20003).aniCastingPoint);
			Assert.Empty(skillsBack.Entries[0].conditions);
		}

		[Fact]
		public void PoolsSpawnDespawnLaterAndAllByUrl()
		{
			World.Battle(1);
			Pools pools = Pools.Instance;
			string url = "[local]Prefabs/BattleFXs/Skills";
			Transform a = pools.Spawn("CastEffect", url);
			pools.Despawn(a);
			Assert.False(a.gameObject.activeSelf);
			Transform b = pools.Spawn("CastEffect", url);
			// A despawned instance is handed out again, not cloned anew.
			Assert.Same(a, b);
			pools.Despawn(b, 0.5f);
			World.Wait(0.3f);
			Assert.True(b.gameObject.activeSelf);
			World.Wait(0.3f);
			// A delayed despawn of 0.5 seconds leaves the instance active at 0.3 seconds and
			// inactive by 0.6.
			Assert.False(b.gameObject.activeSelf);

			Transform c = pools.Spawn("HitEffect", url), d = pools.Spawn("BuffEffect", "[local]Prefabs/BattleFXs/Magics");
			// DespawnAll affects only the pool keyed by this URL, so the effect from the Magics
			// URL stays active.
			Pools.DespawnAll(url);
			Assert.False(c.gameObject.activeSelf);
			Assert.True(d.gameObject.activeSelf);
			// Pools are registered under their asset URL. Spawning a name with no prefab gives
			// null and an error that names it.
			Assert.Null(PoolManager.Pools[url].Spawn("Nothing"));
			Assert.Contains(World.Log, l => l.StartsWith("Error") && l.Contains("'Nothing'"));

			UnityHost.RegisterAsset("Prefabs/Icons/Bow", () => { GameObject icon = new GameObject("Bow"); icon.AddComponent<UISprite>(); return icon; });
			ItemData bow = new ItemData(900);
			bow.iconAssetName = "Bow";
			bow.iconAssetUrl = "[local]Prefabs/Icons";
			AssetManager.Instance.LoadPrefab("Bow", bow.iconAssetUrl);
			// The icon prefab is loaded through the asset manager and then made poolable, so that
			// SpawnIcon can spawn it. The spawned name only has to start with "Bow".
			pools.SetPrefab("Bow", bow.iconAssetUrl);
			Assert.StartsWith("Bow", GameItem.Create(bow).SpawnIcon().name);
		}

		[Fact]
		public void EffectsAttachAtPointsDetachByCasterAndEndByParticlesDurationOrMotion()
		{
			World.Battle(1);
			GameCharacter knight = CharacterManager.Instance.knight;
			// The points string lists several attach points separated by semicolons. The last
			// argument is the caster id that DetachEffect matches later.
			Effect.AttachEffect("BuffEffect", "[local]Prefabs/BattleFXs/Magics", knight.transform, "chest;head", 7);
			Effect.AttachEffect("BuffEffect", "[local]Prefabs/BattleFXs/Magics", knight.transform, "chest", 8);
			Transform chest = knight.attachedPoints.GetPoint(AttachPoint.chest);
			Assert.Equal(2, chest.GetComponentsInChildren<Effect>().Length);
			Assert.Single(knight.attachedPoints.GetPoint(AttachPoint.head).GetComponentsInChildren<Effect>());
			// Detaching caster 7 removes both of its instances, chest and head, and leaves caster
			// 8's chest effect.
			Effect.DetachEffect(knight.transform, 7);
			Assert.Equal(8, chest.GetComponentInChildren<Effect>().casterId);
			Assert.Empty(knight.attachedPoints.GetPoint(AttachPoint.head).GetComponentsInChildren<Effect>());
			Effect.AttachEffect("HitEffect", "[local]Prefabs/BattleFXs/Skills", knight.transform, AttachPoint.hud, 0);
			// The hud point places the effect under the HUD manager's transform, not under the
			// knight.
			Assert.Single(HUDManager.Instance.hudTransform.GetComponentsInChildren<Effect>());

			Effect particles = Effect.Spawn("HitEffect", "[local]Prefabs/BattleFXs/Skills", Vector3.zero, Quaternion.identity, null, 0);
			Effect timed = Effect.Spawn("CastEffect", "[local]Prefabs/BattleFXs/Skills", Vector3.zero, Quaternion.identity, null, 0);
			Effect motions = Effect.Spawn("ExplosionBall", "[local]Prefabs/BattleFXs/Physics", Vector3.zero, Quaternion.identity, null, 0);
			// The three effects end in different ways. The cast effect and the motion effect are
			// inactive by 0.55 seconds, with the motion already on its "Fade" step at 0.3, while
			// the particle effect lasts until 0.65.
			World.Wait(0.3f);
			Assert.Equal("Fade", motions.CurMotion.name);
			Assert.True(particles.gameObject.activeSelf);
			Assert.True(timed.gameObject.activeSelf);
			Assert.True(motions.gameObject.activeSelf);
			World.Wait(0.25f);
			Assert.False(timed.gameObject.activeSelf);
			Assert.False(motions.gameObject.activeSelf);
			Assert.True(particles.gameObject.activeSelf);
			World.Wait(0.1f);
			Assert.False(particles.gameObject.activeSelf);

			Effect bare = new GameObject("Bare").AddComponent<Effect>();
			EffectMotion spin = new GameObject("Spin").AddComponent<EffectMotion>();
			spin.transform.parent = bare.transform;
			bare.Init(0);
			// The lookup is asked for "spin" while the child object is named "Spin". The test
			// expects the lookup to find that child anyway.
			bare.PlayMotion("spin");
			Assert.Same(spin, bare.CurMotion);
			Assert.True(spin.IsAlive());
		}

		class ProgressProbe : MonoBehaviour
		{
			public float progress = -1;
			/// <summary>
			/// Receives the download component's progress message and keeps the last reported
			/// fraction.
			/// </summary>
			void OnDownloadProgress(AssetDownloadManager.DownloadStatus status) { progress = status.progress; }
		}

		class AccountProbe : MonoBehaviour
		{
			public AccountLoader loader;
			public bool done;
			/// <summary>
			/// Waits for the loader's Load coroutine to finish before setting done, so done shows
			/// that loading ended whether or not it succeeded.
			/// </summary>
			IEnumerator Start()
			{
				yield return StartCoroutine(loader.Load());
				done = true;
			}
		}

		[Fact]
		public void TheDownloadStepReportsProgressAndTheAccountFileIsRead()
		{
			World.Fresh();
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-data");
			Directory.CreateDirectory(dir);
			// The usn value, 9000000001, is beyond the int range, so the loader has to parse it as
			// a long.
			File.WriteAllText(Path.Combine(dir, "account.xml"), "<accounts><account id=\"kim\" pw=\"secret\" usn=\"9000000001\"/></accounts>");
			UnityHost.SetDataPath(dir);
			UnityHost.RegisterScene("Boot", () =>
			{
				GameObject go = new GameObject("Boot");
				go.AddComponent<AssetDownloading>();
				go.AddComponent<ProgressProbe>();
				AccountProbe probe = go.AddComponent<AccountProbe>();
				probe.loader = go.AddComponent<AccountLoader>();
			});
			UnityHost.LoadScene("Boot");
			// Three frames are enough for both the download step and the account coroutine to
			// finish.
			UnityHost.Step(3);
			Assert.True(AssetDownloading.ready);
			Assert.Equal(1f, World.Find<ProgressProbe>().progress);
			Assert.True(World.Find<AccountProbe>().done);
			AccountLoader loader = World.Find<AccountLoader>();
			Assert.True(loader.ready);
			Assert.Equal("kim", loader.accountInfo.id);
			Assert.Equal("secret", loader.accountInfo.pw);
			Assert.Equal(9000000001L, loader.accountInfo.usn);

			// This account entry has only an id. The loader still finishes but does not report
			// ready, and no exception is logged.
			File.WriteAllText(Path.Combine(dir, "account.xml"), "<accounts><account id=\"kim\"/></accounts>");
			UnityHost.LoadScene("Boot");
			UnityHost.Step(3);
			Assert.True(World.Find<AccountProbe>().done);
			Assert.False(World.Find<AccountLoader>().ready);
			World.NoExceptions();
		}
	}
}
