/*
 * Flow tests for ending a battle and moving between scenes. WinBattle clears every wave, and then
 * the tests check the result or congratulations view, progress, rank, gold and saved prefs. A loss
 * is checked by killing the player. The tests also cover loading the next level and restarting,
 * pausing, the quit dialog, the Session driver, combo expiry, and how the skill shout is sized and
 * coloured. Scene changes go through LoadingLevel, and World.Until waits until the Stage scene
 * reports ready.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FlowTests
	{
		/// <summary>
		/// The damage is far above any health in these battles, so one call always kills.
		/// </summary>
		static void Kill(GameCharacter target) { World.Hit(target, 1000000); }

		static void WinBattle()
		{
			StageManager stage = World.Find<StageManager>();
			// Enemies still alive or waves still to come keep the loop going. It kills everything
			// present, then steps one frame so the next wave can spawn.
			while (!stage.wavesEnded || World.Enemies().Count > 0)
			{
				World.Enemies().ForEach(Kill);
				UnityHost.Step();
			}
			// The last stage shows the congratulations view instead of the result view, so either
			// one ends the wait.
			Assert.True(World.Until(() => BattleUIManager.Instance.resultView.gameObject.activeSelf || BattleUIManager.Instance.congView.gameObject.activeSelf, 5));
		}

		[Fact]
		public void AWonBattleShowsItsResultAndSavesProgressRankAndGold()
		{
			World.Battle(1);
			WinBattle();
			StageResultView result = BattleUIManager.Instance.resultView;
			Assert.True(BattleManager.Instance.levelCompleted);
			Assert.Equal("LEVEL COMPLETE", result.title.text);
			Assert.Equal("Reward: 100", result.reward.text);
			int seconds = (int)BattleManager.Instance.playingTime;
			// The time bonus is 300 minus the whole seconds played; for example 42 s gives 258.
			Assert.Equal("Time Bonus: " + (300 - seconds), result.timeReward.text);
			// Time is shown as minutes and seconds with two digits each; for example 75 s gives
			// "01:15".
			Assert.Equal(string.Format("Time: {0:00}:{1:00}", seconds / 60, seconds % 60), result.time.text);
			Assert.Equal(3, result.stars.Count(s => s.gameObject.activeSelf));
			Assert.True(result.nextLevelButton.gameObject.activeSelf);

			PlayerInfoManager info = PlayerInfoManager.Instance;
			Assert.Equal(2, info.progressLevel);
			Assert.Equal(3, info.GetClearRank(1));
			// Gold adds up the three kills (10, 10 and 20), the 100 reward, and the time bonus of
			// 300 minus the seconds played.
			Assert.Equal(10 + 10 + 20 + 100 + 300 - seconds, info.gold);
			Assert.Equal(info.gold.ToString(), BattleUIManager.Instance.goldLabel.text);
			Assert.Equal(2, PlayerPrefs.GetInt("ProgressLevel0"));
			// Progress is saved both through PlayerPrefs and in the prefs file as a tab separated
			// line.
			Assert.Contains("ProgressLevel0\t2", System.IO.File.ReadAllText(World.Prefs));
			Assert.True(SoundManager.Instance.missionSucc.isPlaying);
		}

		[Fact]
		public void ALostBattleShowsFailureWithNoStarsNoNextAndNoProgress()
		{
			World.Battle(1);
			Kill(CharacterManager.Instance.player);
			Assert.True(World.Until(() => BattleUIManager.Instance.resultView.gameObject.activeSelf, 5));
			StageResultView result = BattleUIManager.Instance.resultView;
			Assert.Equal("LEVEL FAILED", result.title.text);
			Assert.Equal("Reward: 0", result.reward.text);
			Assert.Equal(0, result.stars.Count(s => s.gameObject.activeSelf));
			Assert.False(result.nextLevelButton.gameObject.activeSelf);
			// A loss leaves progress at level 1.
			Assert.Equal(1, PlayerInfoManager.Instance.progressLevel);
			Assert.True(SoundManager.Instance.missionFail.isPlaying);
			Assert.Equal(0f, CharacterManager.Instance.knight.stats.maxMana);
		}

		[Fact]
		public void TheStarsShownFollowTheGrade()
		{
			World.Battle(1);
			StageResultView result = BattleUIManager.Instance.resultView;
			int[] shown = new int[4];
			// Each grade from 3 down to 0 goes through SetResult in turn, and the number of active
			// stars must match the grade.
			for (int grade = 3; grade >= 0; grade--)
			{
				BattleManager.Instance.playGrade = grade;
				result.SetResult(true);
				shown[grade] = result.stars.Count(s => s.gameObject.activeSelf);
			}
			Assert.Equal(new[] { 0, 1, 2, 3 }, shown);
		}

		[Fact]
		public void TheLastStageEndsWithCongratulationsAndUnlocksVeryHard()
		{
			World.Battle(10);
			Assert.Equal("Cave Boss", BattleUIManager.Instance.levelLabel.text);
			Assert.True(PlayerInfoManager.Instance.IsHardLocked());
			WinBattle();
			Assert.True(BattleUIManager.Instance.congView.gameObject.activeSelf);
			Assert.False(BattleUIManager.Instance.resultView.gameObject.activeSelf);
			Assert.False(PlayerInfoManager.Instance.IsHardLocked());
			// Winning level 10 removes the hard lock and writes ProgressLevel2 as 1 to the prefs
			// file.
			Assert.Contains("ProgressLevel2\t1", System.IO.File.ReadAllText(World.Prefs));
		}

		[Fact]
		public void NextStartsTheFollowingLevelAndRestartTheSameOne()
		{
			World.Battle(1);
			WinBattle();
			Session.Click(BattleUIManager.Instance.resultView.nextLevelButton);
			Assert.True(World.Until(() => Application.loadedLevelName == "Stage" && BattleManager.Instance.ready, 20));
			Assert.Equal("Forest 2", BattleUIManager.Instance.levelLabel.text);

			Kill(CharacterManager.Instance.player);
			Assert.True(World.Until(() => BattleUIManager.Instance.resultView.gameObject.activeSelf, 5));
			Session.Click(BattleUIManager.Instance.resultView.restartButton);
			// Restart goes through LoadingLevel before Stage comes back on the same level.
			Assert.Equal("LoadingLevel", Application.loadedLevelName);
			Assert.True(World.Until(() => Application.loadedLevelName == "Stage" && BattleManager.Instance.ready, 20));
			Assert.Equal("Forest 2", BattleUIManager.Instance.levelLabel.text);
			Assert.False(CharacterManager.Instance.player.IsDead());
			World.NoExceptions();
		}

		[Fact]
		public void PauseStopsTimeAndTheBoardResumeRestartsAndEscapeAsksToQuitHome()
		{
			World.Battle(1);
			Session.Click(BattleUIManager.Instance.pauseButton.GetComponent<UIButton>());
			Assert.Equal(0f, Time.timeScale);
			Assert.True(BattleUIManager.Instance.pauseView.gameObject.activeSelf);
			float t = Time.time;
			Ball[] chain = World.Place(Ball.Type.Dark, Ball.Type.Dark, Ball.Type.Dark);
			World.Drag(chain);
			// With timeScale at 0 the clock stands still, and a dragged chain neither casts nor
			// pops, so the board keeps 40 balls.
			Assert.Equal(t, Time.time);
			Assert.Equal(40, World.Balls().Length);

			Session.Click(BattleUIManager.Instance.pauseView.transform.Find("Resume").GetComponent<UIButton>());
			Assert.Equal(1f, Time.timeScale);
			Assert.False(BattleUIManager.Instance.pauseView.gameObject.activeSelf);

			Session.Key(KeyCode.Escape);
			Assert.True(BattleUIManager.Instance.quitView.gameObject.activeSelf);
			Session.Click(BattleUIManager.Instance.quitView.transform.Find("No").GetComponent<UIButton>());
			Assert.False(BattleUIManager.Instance.quitView.gameObject.activeSelf);
			Session.Key(KeyCode.Escape);
			Session.Click(BattleUIManager.Instance.quitView.transform.Find("Yes").GetComponent<UIButton>());
			Assert.Equal("Home", Application.loadedLevelName);
			// Quitting to Home stops the battle music.
			Assert.False(SoundManager.Instance.bgLevel.isPlaying);
			Assert.True(World.Until(() => World.Find<HomeSceneManager>().titlePanel.gameObject.activeSelf));
			World.NoExceptions();
		}

		[Fact]
		public void TheSessionQuitsACappedBattleThroughItsQuitViewAndThenTheGame()
		{
			World.Fresh();
			// Session.Play runs a Hard battle on level 1 capped at 5 seconds and leaves through
			// the quit view. It returns true when the whole run completes.
			Assert.True(new Session().Play(DifficultyMode.Hard, 1, 5f));
			Assert.Equal(DifficultyMode.Hard, PlayerInfoManager.Instance.difficultyMode);
			World.NoExceptions();
		}

		[Fact]
		public void CombosCountExpireAfterThreeSecondsAndShowTheCriticalBonus()
		{
			World.Battle(1);
			ComboManager combo = World.Find<ComboManager>();
			combo.OnCombo();
			Assert.Equal("Combo 1", GameObject.Find("ComboLabel").GetComponent<UILabel>().text);
			// The critical label is hidden until combos add a bonus.
			Assert.False(GameObject.Find("ComboDisplay").transform.Find("CriticalLabel").gameObject.activeSelf);
			World.Wait(1f);
			combo.OnCombo();
			combo.OnCombo();
			Assert.Equal("(Critical +2%)", GameObject.Find("CriticalLabel").GetComponent<UILabel>().text);
			// After three combos the label shows +2% and the controller's critical rate reads 12.
			Assert.Equal(12, World.BallController().criticalRate);
			World.Wait(2.5f);
			Assert.Equal(3, combo.comboInfo.count);
			// The last combo came at 1 s. At 3.5 s, 2.5 s after it, the count is still 3. At 4.1
			// s, more than 3 s after it, the count is back to 0.
			World.Wait(0.6f);
			Assert.Equal(0, combo.comboInfo.count);
		}

		[Fact]
		public void TheShoutSizesItsLabelByDamageAndColoursItByType()
		{
			World.Battle(1);
			Skill skill = Skill.Spawn(20100);
			skill.caster = CharacterManager.Instance.player;
			skill.SetData(200, 0, false, DamageType.Fire);
			BattleUIManager.Instance.BroadcastMessage("OnSkillShouting", skill);
			UILabel label = GameObject.Find("ShoutingLabel").GetComponent<UILabel>();
			Assert.Equal("Fire Bolt", label.text);
			// The font size is 38 plus a scaled share of 34: 34 * 319 / 599 is about 18.1, which
			// truncates to 18, so 56.
			Assert.Equal(38 + (int)(34 * (320 - 1) / 599f), label.fontSize);
			Assert.Equal(0.854f, label.color.r, 3);
			Assert.Equal(0.313f, label.color.g, 3);
		}
	}
}
