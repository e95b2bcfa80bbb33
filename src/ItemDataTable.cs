/*
 * Defines StatUpgradeData rows with a fixed array of grade steps and ItemData rows holding an
 * item's category, flags, prices, timings, stat lists, skills and assets. It also defines a
 * ScriptableObject table of items that creates rows and exports itself to JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[System.Serializable]
public class StatUpgradeData : BaseData
{
    public static readonly int MAX_GRADE_STEP = 10;

    public RPGStat.Type type;
    public int maxLv;
    public int[] gradeSteps;

    public StatUpgradeData(int id) : base(id)
    {
        // The array always has MAX_GRADE_STEP (10) slots, all starting at 0.
        gradeSteps = new int[MAX_GRADE_STEP];
    }
}

[System.Serializable]
public class ItemData : BaseData
{
    /// <summary>
    /// These are limits for stats, rankStats and skills. The lists themselves accept any count.
    /// </summary>
    public static readonly int MAX_STATS_COUNT = 2;
    public static readonly int MAX_RANK_STATS_COUNT = 10;
    public static readonly int MAX_SKILLS_COUNT = 3;

    public bool active; // 활성화.
    public ItemMainCategory mainCategory;
    public ItemSubCategory subCategory;
    public BodyType bodyType;
    public DamageType damageType;
    public bool stackable = false;
    public bool useable = false;
    public bool wearable = false;
    public bool canBeSoldByMerchant = false;
    public bool canBeSoldToMerchant = false;
    public int headDmgIncPercent = 0;
    public int bodyDmgIncPercent = 0;
    public int heartDmgIncPercent = 0;
    public int horseHeadDmgIncPercent;
    public int horseBodyDmgIncPercent = 0;
    public int rank = 1; // 아이템 등급.
    public int reqLevel = 1;
    public int maxQuantity;
    public int maxEnchant;
    public int enchantId;
    public bool carryable = true; // 휴대 가능.
    public List<RPGStat> stats;
    public int setItemId;
    public float gyroSensorFactor = 1.0f;
    public int expireTime = 0;
    public int maxDamageRate = 0;
    public int buyGold = 0;
    public int buySilver = 0;
    public int buyCash = 0;
    public int sellGold = 0;
    public int maxAimFOV = 0;
    public int reloadTime = 0;
    public int pullingTime = 0;
    public int maxAimDuration = 0;
    public int maxUnstableAimDuration = 0;
    public string description = string.Empty;
    public int rankCreationMethod = 0;
    public List<RPGStat> rankStats;
    public List<int> skills;
    public string assetUrl;
    public string assetName;
    public string iconAssetUrl;
    public string iconAssetName;

    public ItemData(int id) : base(id)
    {
        // Each list is created empty here, so a new row can be filled before any deserialization.
        if (stats == null)
        {
            stats = new List<RPGStat>();
        }

        if (rankStats == null)
        {
            rankStats = new List<RPGStat>();
        }

        if (skills == null)
        {
            skills = new List<int>();
        }
    }

    public ItemData(ItemData srcData) : base(srcData.Id)
    {

    }

    public int MainSkillDataId
    {
        get
        {
            // The first entry in skills counts as the main skill. An empty list gives 0, which
            // stands for no skill.
            return skills.Count > 0 ? skills[0] : 0;
        }
    }

    /// <summary>
    /// An item reports its own asset as its main asset, unlike skills, which report their bullet
    /// asset.
    /// </summary>
    public override string GetMainAssetName()
    {
        return assetName;
    }

    public override string GetMainAssetUrl()
    {
        return assetUrl;
    }
}

[System.Serializable]
public class ItemDataTableBody : GameDataTableBody<ItemData>
{
}

[System.Serializable]
public class ItemDataTable : GameDataTable
{
    [SerializeField] public ItemDataTableBody body;

    public List<ItemData> Entries
    {
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new ItemDataTableBody();
        }
    }

    /// <summary>
    /// Builds a row with empty lists, but does not add it to Entries or check the id.
    /// </summary>
    public ItemData CreateItem(int id)
    {
        ItemData newItem = new ItemData(id);
        return newItem;
    }

    public string ToJson()
    {
        // Serializes the whole table object rather than only body. Float values go through the
        // registered float exporter.
        JsonMapper.RegisterExporter<float>(JsonExtend.float2double);
        string jsonString = JsonMapper.ToJson(this);
        return jsonString;
    }
}
