/*
 * Tests for the home scene. After boot they check the database, the GUI pool, the music and the
 * logged banner and sign-in. They cover menu moves and the quit dialog, the level selection grid,
 * the settings switches, and starting a level. World.Home loads the scene, and Session.Click and
 * Session.Key act on its buttons and keys. Some panel changes take effect only after
 * UnityHost.Step advances a frame.
 */
using System.Linq;
using Example;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HomeTests
	{
		[Fact]
		public void BootShowsTitleWithDatabasePoolsMusicBannerAndSignIn()
		{
			World.Fresh();
			// The music preference is set off before boot, so the home music plays but muted.
			PlayerPrefs.SetInt("musicOn", 0);
			World.Home(false);
			Assert.NotNull(World.Find<GameDatabase>());
			Assert.True(PoolManager.Pools["[local]Prefabs/GUI"].prefabs.ContainsKey("Level Item"));
			Assert.True(SoundManager.Instance.bgHome.isPlaying);
			Assert.True(SoundManager.Instance.bgHome.mute);
			// The banner and sign-in results are read from the captured log.
			Assert.Contains(World.Log, l => l.Contains("banner home-bottom-banner shown"));
			Assert.Contains(World.Log, l => l.Contains("signed in = False"));
			World.NoExceptions();
		}

		[Fact]
		public void MenusMoveBetweenScreensAndEscapeAsksToQuit()
		{
			HomeSceneManager home = World.Home();
			Session.Click(Session.Button("TitlePanel/Settings"));
			Assert.True(home.settingsView.gameObject.activeSelf);
			Assert.False(home.titlePanel.gameObject.activeSelf);
			// OnBack needs a frame step before the title panel shows again.
			home.OnBack();
			UnityHost.Step();
			Assert.True(home.titlePanel.gameObject.activeSelf);

			Session.Key(KeyCode.Escape);
			Assert.True(home.quitView.gameObject.activeSelf);
			Session.Click(Session.Button("QuitView/No"));
			Assert.False(home.quitView.gameObject.activeSelf);
			// Answering No closes the dialog without asking the host to quit.
			Assert.False(UnityHost.QuitRequested);

			Session.Click(Session.Button("TitlePanel/Achievements"));
			Assert.Contains(World.Log, l => l.Contains("achievements asked for"));

			Session.Click(Session.Button("TitlePanel/Start"));
			Assert.True(home.difficultySelectionPanel.gameObject.activeSelf);
			Session.Click(Session.Button("DifficultySelectionPanel/Hard"));
			Assert.True(home.levelSelectionPanel.gameObject.activeSelf);
			// Picking Hard sets the difficulty before the level selection panel opens.
			Assert.Equal(DifficultyMode.Hard, PlayerInfoManager.Instance.difficultyMode);
			home.OnBack();
			UnityHost.Step();
			Assert.True(home.difficultySelectionPanel.gameObject.activeSelf);

			Session.Key(KeyCode.Escape);
			Session.Click(Session.Button("QuitView/Yes"));
			Assert.True(UnityHost.QuitRequested);
		}

		[Fact]
		public void LevelSelectionShowsChaptersOfFiveClearedCurrentAndLockedWithStars()
		{
			World.Home();
			PlayerInfoManager.Instance.difficultyMode = DifficultyMode.Normal;
			// Progress 3 with rank 2 on level 1 gives a cleared, a current and a locked item for
			// the asserts below.
			PlayerInfoManager.Instance.progressLevel = 3;
			PlayerInfoManager.Instance.SetClearRank(1, 2);
			World.Difficulty(DifficultyMode.Normal);

			ChapterItem[] chapters = World.All<ChapterItem>();
			Assert.Equal(new[] { "Forest", "Cave" }, chapters.Select(c => c.titleLabel.text));
			Assert.Equal(5, chapters[0].container.transform.childCount);
			Assert.StartsWith("Level Item0", World.Item(1).name);
			Assert.StartsWith("Level Item(Here)", World.Item(3).name);
			Assert.StartsWith("Level Item(Locked)", World.Item(4).name);
			// Levels are grouped in chapters of five, and numbering restarts, so the sixth item is
			// labelled 1.
			Assert.Equal("1", World.Item(6).GetComponentInChildren<UILabel>().text);
			Assert.Equal(2, World.Item(1).stars.Count(s => s.activeSelf));

			// Calling SetData again must not add listeners: every button keeps exactly one
			// onClick.
			chapters[0].SetData(World.Find<Chapters>().GetData()[0], 3);
			Assert.All(chapters[0].container.GetComponentsInChildren<UIButton>(), b => Assert.Single(b.onClick));
		}

		[Fact]
		public void SettingsSwitchesSaveMusicAndSound()
		{
			HomeSceneManager home = World.Home();
			home.OnSettingsClick();
			UnityHost.Step();
			Session.Click(home.settingsView.transform.Find("Music").GetComponent<UIButton>());
			Session.Click(home.settingsView.transform.Find("Sound").GetComponent<UIButton>());
			Assert.False(PlayerInfoManager.Instance.musicOn);
			Assert.False(PlayerInfoManager.Instance.soundOn);
			Assert.True(SoundManager.Instance.bgHome.mute);
			Assert.True(SoundManager.Instance.heal.mute);
		}

		[Fact]
		public void AnUnlockedLevelLoadsThroughLoadingLevelAndALockedOneIsIgnored()
		{
			World.Home();
			World.Difficulty(DifficultyMode.Normal);
			Session.Click(World.Item(2).GetComponent<UIButton>());
			UnityHost.Step();
			// Level 2 is still locked, so clicking it leaves the scene at Home.
			Assert.Equal("Home", Application.loadedLevelName);

			Session.Click(World.Item(1).GetComponent<UIButton>());
			UnityHost.Step();
			Assert.Equal("LoadingLevel", Application.loadedLevelName);
			// An unlocked level records the selection and loads LoadingLevel, then Stage.
			Assert.Equal(1, PlayerInfoManager.Instance.selectedLevel);
			Assert.True(World.Until(() => Application.loadedLevelName == "Stage"));
			World.NoExceptions();
		}
	}
}
