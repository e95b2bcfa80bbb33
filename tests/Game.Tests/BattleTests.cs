/*
 * Tests for the battle scene that drive a real stage through the World helpers. World.Battle
 * starts a level, and the asserts then read the live managers, characters and UI. The tests cover
 * the hero setup, the three enemy waves, health bar wiring, hard mode health, and the ball board:
 * linking a dragged chain, casting, popping and refilling. Each test starts its own battle, so no
 * state carries over between them. Enemies, balls and bullets are found in the running scene, not
 * created by the tests.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests
	{
		/// <summary>
		/// Short access to the knight and player that CharacterManager holds for the current
		/// battle; read again on every use, so each test sees its own battle's heroes.
		/// </summary>
		static GameCharacter Knight { get { return CharacterManager.Instance.knight; } }
		static GameCharacter Player { get { return CharacterManager.Instance.player; } }

		[Fact]
		public void SetupCreatesHeroesThreeWavesHealthBarsAndLabels()
		{
			World.Battle(1);
			Assert.Equal(10001, Player.baseData.Id);
			Assert.True(Player.isPlayer && Player.CompareTag(Tags.Player));
			Assert.Equal(1500, Player.stats.maxHealth);
			Assert.Equal(100, Player.stats.attack.BaseValue);
			Assert.Equal(10002, Knight.baseData.Id);
			// The knight fights on the player's side, so both report the same team flag.
			Assert.Equal(Player.GetTeamFlag(), Knight.GetTeamFlag());
			Assert.Equal("Forest 1", BattleUIManager.Instance.levelLabel.text);
			Assert.Equal("0", BattleUIManager.Instance.goldLabel.text);

			StageManager stage = World.Find<StageManager>();
			System.Collections.Generic.List<int> spawned = new System.Collections.Generic.List<int>();
			for (int wave = 0; wave < 3; wave++)
			{
				// A wave may take a while to appear, so the test allows a longer wait before
				// looking for it.
				Assert.True(World.Until(() => World.Enemies().Count > 0, 40));
				GameCharacter monster = World.Enemies()[0];
				spawned.Add(monster.baseData.Id);
				Assert.True(monster.CompareTag(Tags.Enemy));
				// Three health bars follow a target here: one each for the player, the knight and
				// the monster.
				Assert.Equal(3, World.All<UIBattleHealthBar>().Count(f => f.GetComponent<UIFollowTarget>()));
				World.Hit(monster, 100000);
				// The hit is large enough to kill, so the wave is counted as cleared once no
				// enemies remain.
				Assert.True(World.Until(() => World.Enemies().Count == 0));
			}
			// Waves spawn in a fixed order: the first two use monster 10101 and the last one uses
			// 10102.
			Assert.Equal(new[] { 10101, 10101, 10102 }, spawned);
			Assert.True(World.Until(() => stage.wavesEnded));
			World.NoExceptions();
		}

		[Fact]
		public void TheKnightMovesThePlayersPanelAndStaysOnTheFieldWhenDead()
		{
			World.Battle(1);
			Transform ui = BattleUIManager.Instance.transform;
			World.Hit(Knight, 40);
			// The knight's health drives the player panel: 40 damage out of the knight's 2000
			// maximum gives 1 - 40/2000 = 0.98. The monster panel stays full.
			Assert.Equal(0.98f, ui.Find("PlayerHealthPanel/HealthBar").GetComponent<UIHealthBar>().healthSlider.value, 3);
			Assert.Equal(1f, ui.Find("MonsterHealthPanel/HealthBar").GetComponent<UIHealthBar>().healthSlider.value, 3);
			World.Hit(Knight, 5000);
			// The wait passes the time in which a dead monster would be removed, but the knight
			// stays active and registered.
			World.Wait(4f);
			Assert.True(Knight.gameObject.activeSelf);
			Assert.Contains(Knight, CharacterManager.Instance.characters);
		}

		[Fact]
		public void HardModeAddsHealthToMonsters()
		{
			World.Battle(1, DifficultyMode.Hard);
			Assert.True(World.Until(() => World.Enemies().Count > 0));
			// On Hard the first monster has 5000 maximum health, against 4000 on Normal.
			Assert.Equal(5000, World.Enemies()[0].stats.maxHealth);
		}

		[Fact]
		public void ADraggedChainCastsPopsRefillsAndCountsACombo()
		{
			World.Battle(1);
			Assert.True(World.Until(() => World.Enemies().Count > 0));
			Assert.Equal(40, World.Balls().Length);
			// Place puts balls of the given types on the board and returns them in the same order,
			// so the chain can be dragged through them.
			Ball[] chain = World.Place(Ball.Type.Fire, Ball.Type.Fire, Ball.Type.Fire);
			World.Press(true, chain[0].transform.position);
			World.Press(true, chain[1].transform.position);
			// While two balls are linked, the connection panel is fully visible and counts them.
			Assert.Equal("2", BattleUIManager.Instance.connectionDispayPanel.GetComponentInChildren<UILabel>().text);
			Assert.Equal(1f, BattleUIManager.Instance.connectionDispayPanel.alpha);
			World.Press(true, chain[2].transform.position);
			World.Press(false, chain[2].transform.position);

			Assert.Equal(1, World.BallController().GetComponent<ComboManager>().comboInfo.count);
			Assert.Equal("Fire Bolt", GameObject.Find("ShoutingLabel").GetComponent<UILabel>().text);
			// Releasing a chain of three pops all three. Straight after, the refill has added back
			// one ball, so the stack holds 40 - 3 + 1 = 38.
			Assert.Equal(40 - 3 + 1, World.BallController().ballStack.childCount);
			Assert.True(World.Find<Bullet>() != null);
			UnityHost.Step(5);
			// After a few more frames the refill is complete and the board is back to 40 balls.
			Assert.Equal(40, World.Balls().Length);
			World.NoExceptions();
		}

		[Fact]
		public void AChainOfTwoCastsNothingAndDifferentTypesDoNotLink()
		{
			World.Battle(1);
			Ball[] balls = World.Place(Ball.Type.Ice, Ball.Type.Ice, Ball.Type.Dark);
			World.Drag(balls[0], balls[1]);
			// Two linked balls are not enough to cast: no combo is counted and the balls stay on
			// the board.
			Assert.Equal(0, World.BallController().GetComponent<ComboManager>().comboInfo.count);
			Assert.True(balls[0].gameObject.activeSelf);

			// A Dark ball does not link to an Ice ball, so the selection stays empty and the
			// connection panel stays hidden.
			World.Drag(balls[0], balls[2]);
			Assert.Equal(0, World.Find<BallSelection>().balls.Count);
			Assert.True(balls[2].gameObject.activeSelf);
			Assert.Equal(0f, BattleUIManager.Instance.connectionDispayPanel.alpha);
		}

		[Fact]
		public void ATappedSpecialBallPopsItsRelatedBallsAndCasts()
		{
			World.Battle(1);
			Assert.True(World.Until(() => World.Enemies().Count > 0));
			Ball tap = World.Place(Ball.Type.MortalStrike)[0];
			int poison = World.Balls().Count(b => b.type == Ball.Type.Poison);
			Assert.True(poison > 0);
			// Dragging a single ball is a tap.
			World.Drag(tap);
			// The tapped ball and every poison ball pop; the refill has put back its first ball.
			Assert.Equal(40 - 1 - poison + 1, World.BallController().ballStack.childCount);
			Assert.Equal(1, World.BallController().GetComponent<ComboManager>().comboInfo.count);
			Assert.Equal("Mortal Strike", GameObject.Find("ShoutingLabel").GetComponent<UILabel>().text);
		}
	}
}
