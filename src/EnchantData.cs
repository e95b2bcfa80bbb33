/*
 * Serializable data that describes enchantment rolls for one item category. An EnchantData holds
 * groups, each with a selection weight, and each group holds up to three stat entries with their
 * own weight, maximum count and modifier kind.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnchantStatData {
	public RPGStat.Type type;
	public int maxCount = 0;
	public int selectionRate = 0;
	public RPGStat.Modifier modifier = RPGStat.Modifier.Added;
}

[System.Serializable]
public class EnchantGroupData {
	// 그룹 선택 비율
	public int selectionRate = 0;

	// 최대 3
	public static readonly int MAX_STATS_COUNT = 3;
	/// <summary>
	/// The array starts with three null slots until it is filled or deserialized.
	/// </summary>
	public EnchantStatData[] stats = new EnchantStatData[MAX_STATS_COUNT];
}

[System.Serializable]
public class EnchantData : BaseData
{
	// 최대 갯수 10
	public static readonly int MAX_GROUPS_COUNT = 10;

	public EnchantData(int id) : base(id) {
		// This replaces the list made by the field initializer with an empty one.
		groups = new List<EnchantGroupData>();
	}

	public ItemMainCategory mainCategory;
	public ItemSubCategory subCategory;
	public List<EnchantGroupData> groups = new List<EnchantGroupData>();
}
