/*
 * Defines one skill row. It holds targeting, timing, damage and heal figures, the int lists magics
 * and dataList, and url, name and attach-point strings for the caster, self-caster, target,
 * self-target, bullet and icon assets. It extends GameTriggerData and reports its bullet asset as
 * its main asset.
 */
using System.Collections.Generic;

[System.Serializable]
public class GameSkillData : GameTriggerData
{
    /// <summary>
    /// These are limits for magics and dataList. The lists are created empty, and nothing in this
    /// class caps their length.
    /// </summary>
    public static readonly int MAX_MAGICS_COUNT = 5;
    public static readonly int MAX_DATA_COUNT = 4;

    public float castingAniPoint;
    public float duration = 0;
    public TargetType validTargets;
    public int maxUnits;
    public float speed = 0.0f;
    public int force = 0; // 누적 강도.
    public DamageType damageType;
    public float range = 0.0f;
    public int damageAmount = 0; // 백분율 (0~100)
    public int healAmount = 0; // 백분율 (0~100)
    public float repeatTime = 0.0f;
    public int repeatDamagePercent = 0; // 백분율 (0~100)
    public int repeatHealPercent = 0; // 백분율 (0~100)
    public List<int> magics;
    public List<int> dataList;
    public int manaCost;
    public bool guidable;
    public string desc;
    public float castingTime;

    public WeaponType weaponType = WeaponType.Missile;
    public string needAnimations = string.Empty;
    public float aniCastingPoint;
    public float aniDamagePoint;
    public string casterAssetUrl;
    public string casterAssetName;
    public string casterAPoints;
    public string selfCasterAssetUrl;
    public string selfCasterAssetName;
    public string selfCasterAPoints;
    public string targetAssetUrl;
    public string targetAssetName;
    public string targetAPoints;
    public string selfTargetAssetUrl;
    public string selfTargetAssetName;
    public string selfTargetAPoints;
    public string bulletAssetUrl;
    public string bulletAssetName;
    public string bulletAPoints;
    public string iconAssetUrl;
    public string iconAssetName;

    public GameSkillData(int id) : base(id)
    {
        magics = new List<int>();
        dataList = new List<int>();
    }

    /// <summary>
    /// The bullet asset stands for the whole skill when code asks a BaseData for its main asset. A
    /// skill without a bullet asset therefore reports none, even if its other asset fields are
    /// filled.
    /// </summary>
    public override string GetMainAssetName()
    {
        return bulletAssetName;
    }

    public override string GetMainAssetUrl()
    {
        return bulletAssetUrl;
    }
}
