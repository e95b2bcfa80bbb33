/*
 * Unit tests for plain rules that need no scene. They cover stat adjustment and level ups, unit
 * conversions, sequential ids, the signed angle around an axis, equip slot mapping, hit part and
 * attach point names, and the shared animator hash ids. Each test calls static helpers or fresh
 * objects directly.
 */
using UnityEngine;
using Xunit;
using ZalroRio;

namespace Game.Tests
{
	public class RulesTests
	{
		[Fact]
		public void StatsAdjustAndLevelUp()
		{
			BaseStat stat = new BaseStat();
			stat.BaseValue = 10;
			stat.BuffValue = 3;
			stat.IncRate = 1.5f;
			// (10 + 3) * 1.5 = 19.5, which is returned as 19.
			Assert.Equal(19, stat.AdjustedValue());
			// With the rate back at 1, only the call's arguments change the next result.
			stat.IncRate = 1;
			Assert.Equal(36, stat.AdjustedValue(5, 2));
			stat.LevelUp();
			stat.LevelUp();
			// Two level ups raise the base value from 10 to 12 and the experience needed to 121.
			Assert.Equal(12, stat.BaseValue);
			Assert.Equal(121, stat.ExpToLevel);
			Attribute attribute = new Attribute();
			attribute.LevelUp();
			attribute.LevelUp();
			Assert.Equal(54, attribute.ExpToLevel);
		}

		[Fact]
		public void UnitsConvert()
		{
			// Percent divides by 100 and TP by 10000, so 25 and 2500 both give 0.25.
			Assert.Equal(0.25f, UnitConvert.Percent2Scale(25));
			Assert.Equal(0.25f, UnitConvert.TP2Scale(2500));
			Assert.Equal(1.5f, UnitConvert.CMetersToMeters(150));
			Assert.Equal(0.5f, UnitConvert.MMetersToMeters(500));
			Assert.Equal(2f, UnitConvert.MSecToSec(2000));
			// 1.2345 s becomes 1234 ms; the fraction is dropped, not rounded.
			Assert.Equal(1234, UnitConvert.SecToMSec(1.2345f));
		}

		[Fact]
		public void IdsAreNewEachTime()
		{
			int a = GameIdGenerator.GetIntNew();
			long b = GameIdGenerator.GetInt64New();
			// Each call returns one more than the previous one.
			Assert.Equal(a + 1, GameIdGenerator.GetIntNew());
			Assert.Equal(b + 1, GameIdGenerator.GetInt64New());
		}

		[Fact]
		public void AngleAroundAnAxisIsSigned()
		{
			Assert.Equal(90f, MathUtil.AngleAroundAxis(Vector3.forward, Vector3.right, Vector3.up), 3);
			Assert.Equal(-90f, MathUtil.AngleAroundAxis(Vector3.forward, Vector3.left, Vector3.up), 3);
			// The part along the axis is ignored, so a vector tilted upward from forward measures
			// 0.
			Assert.Equal(0f, MathUtil.AngleAroundAxis(Vector3.forward, new Vector3(0, 5, 1), Vector3.up), 3);
		}

		[Fact]
		public void EquipSlotsFollowCategories()
		{
			Assert.Equal(EquipSlotType.Weapon, NetItemInfo.GetSlotType(ItemMainCategory.Weapon, ItemSubCategory.Basicbow));
			Assert.Equal(EquipSlotType.CostumeHelmet, NetItemInfo.GetSlotType(ItemMainCategory.Costume, ItemSubCategory.Hair));
			Assert.Equal(EquipSlotType.Saddle, NetItemInfo.GetSlotType(ItemMainCategory.Vehicle, ItemSubCategory.Chest));
			Assert.Equal(EquipSlotType.Chest, NetItemInfo.GetSlotType(ItemMainCategory.Armor, ItemSubCategory.Chest));
			// A category and part pair with no slot, such as Vehicle with Hat, maps to None.
			Assert.Equal(EquipSlotType.None, NetItemInfo.GetSlotType(ItemMainCategory.Vehicle, ItemSubCategory.Hat));
			Assert.Equal(EquipSlotType.None, NetItemInfo.GetSlotType(ItemMainCategory.Gem, ItemSubCategory.None));
		}

		[Fact]
		public void HitPartsAndAttachPointsFollowColliderAndPartNames()
		{
			Assert.Equal(CharacterPartsType.Head, Bullet.GetPartTypeWithColliderName("Head_Collider"));
			Assert.Equal(CharacterPartsType.HorseBody, Bullet.GetPartTypeWithColliderName("HorseBody_Collider"));
			// A collider name that is not recognised counts as Body.
			Assert.Equal(CharacterPartsType.Body, Bullet.GetPartTypeWithColliderName("Tail"));
			Assert.Equal("chest", AttachPoint.GetAttachNameWithPartType(CharacterPartsType.Body));
			Assert.Equal("horse_head", AttachPoint.GetAttachNameWithPartType(CharacterPartsType.HorseHead));
			// A part of None has no attach point and gives an empty string.
			Assert.Equal(string.Empty, AttachPoint.GetAttachNameWithPartType(CharacterPartsType.None));
		}

		[Fact]
		public void AnimatorHashesAreStableAndDistinct()
		{
			HashIDs ids = Singleton<HashIDs>.Instance;
			// The singleton returns the same instance every time.
			Assert.Same(ids, Singleton<HashIDs>.Instance);
			Assert.Equal(Animator.StringToHash("Base Layer.Idle"), ids.idleState);
			// A new HashIDs computes the same hashes, since they come from fixed state names.
			Assert.Equal(ids.hitState, new HashIDs().hitState);
			Assert.NotEqual(ids.idleState, ids.deathState);
			Assert.NotEqual(ids.hitBool, ids.hitState);
		}
	}
}
