/*
 * Combat tests that cast skills and apply damage and healing in a running level 1 battle.
 * Monster() starts a battle and returns a monster with 4000 health, which is the baseline for most
 * of the numbers. The tests cover when damage lands (on a bullet's arrival or at a casting point),
 * area targeting, health clamping, damage numbers and health bars, gold paid for kills, and pooled
 * reuse. They also cover monster movement and range, mana regeneration, and buffs such as damage
 * over time, frenzy, slows, plague and healing. Durations are checked by advancing the game clock
 * with World.Wait and World.Until.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CombatTests
	{
		static GameCharacter Knight { get { return CharacterManager.Instance.knight; } }
		static GameCharacter Player { get { return CharacterManager.Instance.player; } }

		/// <summary>
		/// Heals by sending the AddHealth message with the amount in damageAmount, the same info
		/// object that carries damage.
		/// </summary>
		static void Heal(GameCharacter target, int amount)
		{
			BattleShootInfo info = new BattleShootInfo();
			info.damageAmount = amount;
			target.SendMessage(GameMonoMessage.AddHealth.ToString(), info);
		}

		/// <summary>
		/// Starts a fresh level 1 battle, so it must be called before any extra World.Monster calls
		/// in the same test.
		/// </summary>
		static GameCharacter Monster()
		{
			World.Battle(1);
			GameCharacter monster = World.Monster();
			return monster;
		}

		[Fact]
		public void AMissileFliesAsABulletAndAppliesOnArrival()
		{
			GameCharacter monster = Monster();
			World.Cast(20100, Player, monster);
			Bullet bullet = World.Find<Bullet>();
			Assert.NotNull(bullet);
			Assert.True(bullet.IsFlying());
			Assert.Equal(monster.transform.position, bullet.motor.TargetPos);
			// Nothing lands while the bullet is in the air; health is still 4000 until it arrives.
			Assert.Equal(4000, monster.stats.curHealth);
			Assert.True(World.Until(() => !bullet.gameObject.activeSelf, 2));
			// On arrival skill 20100 deals 120, leaving 3880.
			Assert.Equal(4000 - 120, monster.stats.curHealth);
		}

		[Fact]
		public void AnAreaSkillHitsEveryEnemyInRangeUpToItsCount()
		{
			GameCharacter a = Monster(), b = World.Monster(), far = World.Monster();
			// Moving the third monster to x = 100 puts it out of the area, so only the first two
			// take the 110 damage.
			far.transform.position = new Vector3(100, 0, 0);
			World.Cast(20500, Player, a);
			Assert.Equal(4000 - 110, a.stats.curHealth);
			Assert.Equal(4000 - 110, b.stats.curHealth);
			Assert.Equal(4000, far.stats.curHealth);
		}

		[Fact]
		public void AnAnimatedCastWaitsForItsCastingPoint()
		{
			GameCharacter monster = Monster();
			World.Cast(20003, Knight, monster);
			Assert.Equal(GameCharacter.State.Cast, (GameCharacter.State)Knight.currentState);
			// At 0.3 s the casting point has not been reached and no damage has landed; by 0.7 s
			// the 130 damage has landed.
			World.Wait(0.3f);
			Assert.Equal(4000, monster.stats.curHealth);
			World.Wait(0.4f);
			Assert.Equal(4000 - 130, monster.stats.curHealth);
			// After the cast animation the knight goes back to Idle.
			Assert.True(World.Until(() => (GameCharacter.State)Knight.currentState == GameCharacter.State.Idle, 2));
		}

		[Fact]
		public void HealthClampsAtZeroAndADeadCharacterTakesNoHeal()
		{
			GameCharacter monster = Monster();
			World.Hit(monster, 100);
			Heal(monster, 5000);
			// A heal after 100 damage is clamped at the 4000 maximum, not raised to 8900.
			Assert.Equal(4000, monster.stats.curHealth);
			World.Hit(monster, 999999);
			Assert.Equal(0, monster.stats.curHealth);
			Heal(monster, 500);
			// At zero health the character is dead, and a heal does not bring it back.
			Assert.Equal(0, monster.stats.curHealth);
			Assert.True(monster.IsDead());
		}

		[Fact]
		public void DamageShowsNumbersMovesBarsShakesOnCriticalsAndAKillPaysGoldOnce()
		{
			GameCharacter monster = Monster();
			// Registers the monster with the battle UI so its health panel tracks it.
			BattleUIManager.Instance.OnCharacterSpawned(monster);
			UIHealthBar bar = BattleUIManager.Instance.transform.Find("MonsterHealthPanel/HealthBar").GetComponent<UIHealthBar>();
			World.Hit(monster, 1000, true);
			// 1000 of 4000 health leaves the bar at 0.75. A critical hit also shows its number in
			// the critical text and plays the camera's Hit state.
			Assert.Equal(0.75f, bar.healthSlider.value, 3);
			Assert.Contains(World.All<DamageDisplay>(), d => d.criticalDamage.text == "1000");
			Assert.True(World.Find<CameraController>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hit"));
			World.Wait(0.1f);
			// The animation slider lags behind the health slider. After 0.1 s it is still between
			// them, and by 1.1 s it has reached 0.75.
			Assert.InRange(bar.animationSlider.value, 0.76f, 0.99f);
			World.Wait(1f);
			Assert.Equal(0.75f, bar.animationSlider.value, 3);

			World.Hit(monster, 5000);
			Assert.Equal(GameCharacter.State.Dead, (GameCharacter.State)monster.currentState);
			// A hit on an already dead monster pays nothing more, so gold stays at 10 from the
			// single kill.
			World.Hit(monster, 100);
			Assert.Equal(10, PlayerInfoManager.Instance.gold);
			Assert.Equal("10", BattleUIManager.Instance.goldLabel.text);
			Assert.True(World.Until(() => !monster.gameObject.activeSelf, 4));
			Assert.DoesNotContain(monster, CharacterManager.Instance.characters);

			// The container and its field bar come back for new monsters, with no listener of the last life.
			GameCharacter again = World.Monster(), other = World.Monster();
			// The new monster is the same pooled object as the one that died.
			Assert.Same(monster, again);
			BattleUIManager.Instance.OnCharacterSpawned(other);
			BattleUIManager.Instance.OnCharacterSpawned(again);
			World.Hit(again, 1000);
			// Only the bar of the monster just hit shows damage, so the reused container kept no
			// listener from its last life.
			Assert.Single(World.All<UIBattleHealthBar>(), f => f.GetComponent<UIFollowTarget>() && f.healthBar.healthSlider.value < 1f);
			World.Hit(again, 3000);
			// 1000 + 3000 = 4000 kills the reused monster, which pays a second 10 gold for 20 in
			// total.
			Assert.Equal(20, PlayerInfoManager.Instance.gold);
		}

		[Fact]
		public void AMonsterWalksToTheNearestEnemyAndCastsItsDifficultysSkill()
		{
			World.Battle(1);
			Assert.True(World.Until(() => World.Enemies().Count > 0));
			GameCharacter monster = World.Enemies()[0];
			float startX = monster.transform.position.x;
			World.Wait(2f);
			// Monsters spawn to the right and walk toward lower x, moving more than one unit in
			// two seconds.
			Assert.True(monster.transform.position.x < startX - 1f);
			Assert.Equal(GameCharacter.State.Walk, (GameCharacter.State)monster.currentState);
			Assert.True(World.Until(() => Knight.stats.curHealth < 2000, 15));
			// The knight is the nearest enemy and takes the 40 damage from 2000, while the player
			// is untouched.
			Assert.Equal(2000 - 40, Knight.stats.curHealth);
			Assert.True(Player.stats.curHealth == 1500);
		}

		[Fact]
		public void ManaRegeneratesWithTheSpeedFactor()
		{
			World.Battle(1);
			Player.stats.curMana = 0;
			World.Wait(1f);
			// Mana regenerates at about 100 per second.
			Assert.InRange(Player.stats.curMana, 95f, 105f);
			Player.stats.curMana = 0;
			// A speed buff of -50 halves the rate to about 50 per second.
			Player.stats.speedFactor.BuffValue = -50;
			World.Wait(1f);
			Assert.InRange(Player.stats.curMana, 45f, 55f);
		}

		[Fact]
		public void DamageOverTimeTicksUntilItsDurationEnds()
		{
			GameCharacter monster = Monster();
			World.Cast(20400, Player, monster);
			// The skill both hits for 110 and attaches one damage over time magic.
			Assert.Single(monster.magics.Components);
			int afterHit = 4000 - 110;
			World.Wait(1.1f);
			Assert.True(monster.stats.curHealth < afterHit);
			Assert.True(World.Until(() => monster.magics.Components.Length == 0, 3));
			int ended = monster.stats.curHealth;
			// The ticks take 10 each, and 6 to 7 of them fit in the duration: from 3890 this gives
			// 3820 to 3830.
			Assert.InRange(ended, afterHit - 7 * 10, afterHit - 6 * 10);
			World.Wait(1f);
			Assert.Equal(ended, monster.stats.curHealth);
		}

		[Fact]
		public void FrenzyDoesNotStackShowsItsScreenEffectAndEnds()
		{
			World.Battle(1);
			World.Cast(20002, Player, Player);
			World.Cast(20002, Player, Player);
			// The second cast does not stack: the attack rate is 1.5 rather than 2. Music pitch
			// rises to 1.3, and only one screen effect is shown.
			Assert.Equal(1.5f, Player.stats.attack.IncRate, 3);
			Assert.Equal(1.3f, SoundManager.Instance.bgLevel.pitch, 3);
			Assert.Single(BattleManager.Instance.screenFXPoint.GetComponentsInChildren<Effect>());
			Assert.True(World.Until(() => Player.magics.Components.Length == 0, 6));
			Assert.Equal(1f, Player.stats.attack.IncRate, 3);
			Assert.Equal(1f, SoundManager.Instance.bgLevel.pitch, 3);
			Assert.Empty(BattleManager.Instance.screenFXPoint.GetComponentsInChildren<Effect>());
		}

		[Fact]
		public void TheStrongestSlowStaysUntilTheSlowsEnd()
		{
			GameCharacter monster = Monster();
			World.Cast(20306, Player, monster);
			World.Wait(0.5f);
			World.Cast(20300, Player, monster);
			World.Wait(0.5f);
			// With two slows active the stronger one wins: BuffValue is -70, which gives a speed
			// factor of 1 - 0.7 = 0.3.
			Assert.Equal(-70, monster.stats.speedFactor.BuffValue);
			Assert.Equal(0.3f, monster.stats.speedFactorFloat, 3);
			Assert.True(World.Until(() => monster.magics.Components.Length == 0, 5));
			// The speed buff returns to 0 only once every slow has ended.
			Assert.Equal(0, monster.stats.speedFactor.BuffValue);
		}

		[Fact]
		public void PlaguePassesTheNextDamageOnAsHealingAndEnds()
		{
			GameCharacter monster = Monster();
			// Takes the knight from 2000 down to 1500, so the heal has room to show.
			World.Hit(Knight, 500);
			// The cast's own hit is the first damage: the plague heals the monster's nearest enemy
			// by it (115, plus the drain skill's 1) and ends.
			World.Cast(20200, Player, monster);
			Assert.Equal(4000 - 115, monster.stats.curHealth);
			Assert.Equal(1500 + 116, Knight.stats.curHealth);
			Assert.Empty(monster.magics.GetMagics<PlagueBuff>());
			// The plague has already ended, so this later damage heals no one.
			World.Hit(monster, 200);
			Assert.Equal(1500 + 116, Knight.stats.curHealth);
		}

		[Fact]
		public void HealingRestoresTheFocusHeroAndItsBuffEnds()
		{
			World.Battle(1);
			World.Hit(Knight, 500);
			World.Cast(20601, Player, Knight);
			// The heal restores 30 at once and leaves a HealingBuff that ends on its own.
			Assert.Equal(1500 + 30, Knight.stats.curHealth);
			Assert.Single(Knight.magics.GetMagics<HealingBuff>());
			Assert.True(World.Until(() => Knight.magics.Components.Length == 0, 3));
		}

		[Fact]
		public void TargetsAreChosenBySideAndAMonsterStopsAtItsRange()
		{
			GameCharacter monster = Monster();
			monster.motor.range = 3;
			// Placed 12 units away with range 3, the monster must walk before it can stop.
			monster.transform.position = new Vector3(12, 0, 0);
			Assert.NotEqual(Player.GetTeamFlag(), Player.GetMainTarget().GetTeamFlag());
			Assert.Equal(Player.GetTeamFlag(), Player.GetAllianceTarget().GetTeamFlag());
			Assert.NotEqual(Player.GetTeamFlag(), Player.GetMainTarget().GetTeamFlag());
			// TargetType.Self returns only the caster.
			Assert.Equal(new[] { Player }, CharacterManager.Instance.FindCharacters(Player, TargetType.Self));
			World.Wait(6);
			// After walking, the monster stops about its range of 3 from its target.
			Assert.InRange((monster.motor.target.position - monster.transform.position).magnitude, 2.9f, 3.1f);
		}
	}
}
