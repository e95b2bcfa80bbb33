/*
 * Declares damage, item category and combat enums at global scope, plus a damage category enum in
 * its own namespace; none carries behavior.
 */
using UnityEngine;
using PELVEDEX;

#region Enums
public enum DamageType
{
    None = 0,
    Physical = 1,
    Fire = 2,
    Cold = 3,
    Poison = 4,
    Lightning = 5,
    Dark = 6,
    
    /// <summary>
    /// Chaos is fixed at 10, so values 7 through 9 are unassigned.
    /// </summary>
    Chaos = 10,
}

public enum ItemMainCategory
{
    None = 0,
    Cash = 1,
    Gold = 2,
    Weapon = 3,
    Armor = 4,
    MonsterCard = 5,
    Vehicle = 6,
    Costume = 7,
    Food = 8,
    Arrow = 9,
    Gem = 10,
    Buff = 11,
    Honor = 12,
}

/// <summary>
/// Numbered in bands: bows 1–7, costume parts 21–29, then arrow 30 and accessory 31; values 8–20
/// are unassigned.
/// </summary>
public enum ItemSubCategory
{
    None = 0,
    
    // Weapon (Bow)
    Basicbow = 1,
    SmallBow = 2,
    BoneBow = 3,
    LargeBow = 4,
    MultipleBow = 5,
    IronBow = 6,
    ChainBow = 7,
    
    // Costume
    Hair = 21,
    Helmet = 22,
    Chest = 23,
    Arms = 24,
    Boots = 25,
    Hat = 26,
    Epaulet = 27,
    Skeleton = 28,
    Face = 29,
    
    // Arrow
    Arrow = 30,
    
    // Accessory
    Accessory = 31,
}

public enum CombatType
{
    Normal = 0,
    Magic = 1,
    Explosion = 2,
}

namespace PELVEDEX
{
    /// <summary>
    /// Only this enum sits in the PELVEDEX namespace; the others here are global.
    /// </summary>
    public enum DamageCategory
    {
        None,
        Elemental,
        Spell,
        Melee,
        Projectile,
        Converted,
        Reflected
    }
}
#endregion Enums
