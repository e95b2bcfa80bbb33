/*
 * Declares game-wide enums for skills, camera shake, body and equipment slots, actions, battles,
 * conditions, events, messages, magic, scenes, targets and tokens; only some fix their numbers
 * explicitly.
 */
using UnityEngine;

/// <summary>
/// Members without explicit values count up from zero in declaration order, so inserting one
/// renumbers every later member.
/// </summary>
public enum SkillType
{
    None,
    Recovery,
    Damage,
    ShieldDamage,
    DamageReduce,
    Reload,
    Aim,
    ArrowShot,
}

public enum ShakeStyle
{
    None,
    Hit,
    CriticalHit,
    Knock,
    HorseKnock,
    UnstableAim,
}

/// <summary>
/// Non-zero values are distinct powers of two, so several body types can share one int through
/// bitwise OR.
/// </summary>
public enum BodyType
{
    None = 0,
    Standard = 1,
    Heavy = 2,
    Slim = 4,
}

/// <summary>
/// Stored as a byte; values 5 through 9 are unassigned, between the arrow and item slots (1–4) and
/// the equipment slots (10–26).
/// </summary>
public enum EquipSlotType : byte
{
    None = 0,
    DefaultArrow = 1,
    SpecialArrow1 = 2,
    SpecialArrow2 = 3,
    ActionItem = 4,
    MonsterCard = 10,
    Helmet = 11,
    Chest = 12,
    Arms = 13,
    Boots = 14,
    Weapon = 15,
    Accessory = 16,
    Vehicle = 17,
    Saddle = 18,
    Flag = 19,
    Hoof = 20,
    CostumeHelmet = 21,
    CostumeChest = 22,
    CostumeArms = 23,
    CostumeBoots = 24,
    CostumeHat = 25,
    CostumeEpaulet = 26,
}

public enum GameActionType
{
    None,
    CastAbility,
    ChangeBullet,
    CastBuff,
}

public enum GameBattleType
{
    Pvp,
    Hunting,
}

public enum GameConditionType
{
    None,
    HealthLow,
    Dice,
    ShieldLow,
}

public enum GameEventType
{
    None,
    BattleStart,
    TakeDamage,
    Hit,
    PullTrigger,
    ReleaseTrigger,
    OnFire,
    OnReloadCoolTimeCompleted,
    OnAimDurationExpired,
    UseItem,
}

/// <summary>
/// Numbers are explicit and skip 7, 8, 12–15 and 23, so reordering members leaves each value
/// unchanged.
/// </summary>
public enum GameMonoMessage
{
    OnItemEquipped = 0,
    ChangeViewMode = 1,
    PullTrigger = 2,
    ReleaseTrigger = 3,
    Fire = 4,
    TakeDamage = 5,
    AddHealth = 6,
    CastSkill = 9,
    AddMagic = 10,
    ReloadBullet = 11,
    OnBulletMovingFinished = 16,
    OnDie = 17,
    OnTakeDamage = 18,
    OnHealthChanged = 19,
    OnArrowLoaded = 20,
    OnReloadCoolTimeCompleted = 21,
    OnAimDurationExpired = 22,
    OnDownloadProgress = 24,
    OnFire = 25,
    OnSpecialArrowLoaded = 26,
    OnSpecialArrowSlidingCompleted = 27,
    OnSpecialArrowSlidingCanceled = 28,
    UseItem = 29,
    AddSkills = 30,
    AddSkill = 31,
    AddHealthPercent = 32,
    DoNextBattle = 33,
    OnSpecialArrowChanged = 34,
    OnBulletLoaded = 35,
    SlowVehicle = 36,
    OnBattleStarted = 37,
    OnBattleEnded = 38,
    OnClickActionSlot = 39,
    UseSkill = 40,
    OnTriggerReleased = 41,
    OnMagicAdded = 42,
    OnMagicRemoved = 43,
    OnItemUsed = 44,
    OnHealthRecovered = 45,
    OnCharacterSpawned = 46,
    OnMagicStarted = 47,
    OnMagicEnded = 48,
    OnCombo = 49,
    OnComboChanged = 50,
    OnBallSelected = 51,
    OnPlayerTargetChanged = 52,
    OnSkillShouting = 53,
    OnGoldChanged = 54,
}

public enum MagicType
{
    Buff,
    Debuff,
}

public enum SceneType
{
    LoginNetTest,
    Lobby,
    Downloading,
    CharacterSelectionNetTest,
    CharacterCreationNetTest,
    BattleMatchRoom,
    Battle,
    InventoryNetTest,
}

/// <summary>
/// Each value is a distinct power of two up to 64, so any set of target kinds fits in one int mask.
/// </summary>
public enum TargetType
{
    Enemy = 1,
    Alliance = 2,
    Neutrality = 4,
    Player = 8,
    Item = 16,
    Self = 32,
    Ground = 64,
}

public enum TokenType
{
    Comma,
    Quote,
    Value,
}
