/// <summary>
/// Plain data classes for battle and item messages: character info, each player's battle status,
/// shot results, arguments for item use, heal, bullet change and buff begin and end, equipment and
/// look layouts, and hit targets. Equipment info grows by inheritance, from slot and itemid, to
/// itemuiid, then to count. NetItemInfo.GetSlotType maps an item's main and sub category to the
/// equipment slot it fills, and returns None for any pair it does not list.
/// </summary>
public class NetCharacterInfo
{
    public int charid;
    public long playeridx;
    public string nickname;
    public int level;
}

public class NetBattleUserData
{
    public long playeridx;
    public int userIndex;
    /// <summary>
    /// A byte, so team indexes run from 0 to 255.
    /// </summary>
    public byte teamIndex;
    public NetCharacterStatus status;
    public int seed;
}

public class NetCharacterStatus
{
    /// <summary>
    /// These timings are floats here, while ItemData keeps fields of the same names as ints. The
    /// rate fields are bytes (0 to 255) and the critical damage fields are shorts (up to 32767).
    /// </summary>
    public float maxAimFOV;
    public float reloadTime;
    public float pullingTime;
    public float maxAimDuration;
    public float maxUnstableAimDuration;
    public int attack;
    public byte criticalHitRate;
    public short criticalHitDmgP;
    public short criticalHitDmgSubP;
    public byte criticalHeartRate;
    public int maxHealth;
    public int maxShield;
    public byte minAttWeight;
    public byte maxAttWeight;
}

public class BattleShootInfo
{
    public int targetUserIndex;
    public DamageType damageType;
    public CharacterPartsType hitType;
    public bool isCritical;
    public int damageAmount;
    public int subDamageShield;
    public ShakeStyle shakeStyle;

    public override string ToString()
    {
        // Prints only the target, damage, hit type and critical flag. The damage type, shield
        // damage and shake style are left out.
        return string.Format("[GamePlayerInfo: target={0}, damage={1}, hitType={2}, isCritical={3}]", targetUserIndex, damageAmount, hitType, isCritical);
    }
}

public class BattleUseItemArg
{
    public int itemid;
    public int itemcount;
    public float coolTime;
    public float maxTime;
    public override string ToString()
    {
        return string.Format("[BattleUseItemArg: itemid={0}, itemcount={1}, coolTime={2}, maxTime={3}]", itemid, itemcount, coolTime, maxTime);
    }

}

public class BattleHealArg
{
    public int healthAmount;
    public int shieldAmount;
    public override string ToString()
    {
        return string.Format("[BattleHealArg: healthAmount={0}, shieldAmount={1}]", healthAmount, shieldAmount);
    }
}

public class BattleChangeBulletArg
{
    public int itemid;
    public override string ToString()
    {
        return string.Format("[BattleChangeBulletArg: itemid={0}]", itemid);
    }
}

/// <summary>
/// Has no ToString override, so logging it prints only the type name, unlike the other argument
/// classes.
/// </summary>
public class BattleBuffBeginArg
{
    public int magicUiid;
    public int magicid;
}

public class BattleBuffEndArg
{
    public int magicUiid;
    public override string ToString()
    {
        return string.Format("[BattleBuffEndArg: magicUiid={0}]", magicUiid);
    }
}

public class NetEquipItem
{
    public EquipSlotType slotType;
    public int itemid;
}

/// <summary>
/// Adds itemuiid to the slot and item id of NetEquipItem. NetBattleEquipItemInfo then adds count on
/// top of this.
/// </summary>
public class NetEquipItemInfo : NetEquipItem
{
    public long itemuiid;
}

public class NetBattleEquipItemInfo : NetEquipItemInfo
{
    public int count;
}

public class NetLookInfo
{
    public BodyType bodyType;
    public int face;
    public int helmet;
    public int chest;
    public int arms;
    public int boots;
    public int weapon;
    public int vehicle;
    public int saddle;
    public int flag;
    public int hat;
    public int epaulet;
}

public class NetItemInfo
{
    public long itemuiid;
    public int itemid;
    public int count;

    public static EquipSlotType GetSlotType(ItemMainCategory mainCategory, ItemSubCategory subCategory)
    {
        // Chooses on the main category first. Weapon, Food and MonsterCard ignore the sub
        // category, and the other categories switch on it. Example: Chest gives Chest under Armor,
        // Saddle under Vehicle and CostumeChest under Costume.
        switch (mainCategory)
        {
        case ItemMainCategory.Weapon:
            return EquipSlotType.Weapon;
        case ItemMainCategory.Food:
            return EquipSlotType.ActionItem;
        case ItemMainCategory.MonsterCard:
            return EquipSlotType.MonsterCard;
        case ItemMainCategory.Costume:
            switch (subCategory)
            {
            // Hair and Helmet share one slot, both here and under Armor.
            case ItemSubCategory.Hair:
            case ItemSubCategory.Helmet:
                return EquipSlotType.CostumeHelmet;
            case ItemSubCategory.Chest:
                return EquipSlotType.CostumeChest;
            case ItemSubCategory.Arms:
                return EquipSlotType.CostumeArms;
            case ItemSubCategory.Boots:
                return EquipSlotType.CostumeBoots;
            case ItemSubCategory.Hat:
                return EquipSlotType.CostumeHat;
            case ItemSubCategory.Epaulet:
                return EquipSlotType.CostumeEpaulet;
            }
            // A sub category not listed above breaks out of the switch and the method returns
            // None; Costume with Accessory is one such case.
            break;
        case ItemMainCategory.Vehicle:
            switch (subCategory)
            {
            case ItemSubCategory.Skeleton:
                return EquipSlotType.Vehicle;
            case ItemSubCategory.Chest:
                return EquipSlotType.Saddle;
            case ItemSubCategory.Accessory:
                return EquipSlotType.Flag;
            // Under Vehicle, Boots maps to Hoof rather than to a boots slot.
            case ItemSubCategory.Boots:
                return EquipSlotType.Hoof;
            }
            break;

        case ItemMainCategory.Armor:
            switch (subCategory)
            {
            case ItemSubCategory.Hair:
            case ItemSubCategory.Helmet:
                return EquipSlotType.Helmet;
            case ItemSubCategory.Arms:
                return EquipSlotType.Arms;
            case ItemSubCategory.Chest:
                return EquipSlotType.Chest;
            case ItemSubCategory.Boots:
                return EquipSlotType.Boots;
            case ItemSubCategory.Accessory:
                return EquipSlotType.Accessory;
            }
            break;
        }

        // Reached for any main category not listed above and for any unlisted sub category.
        return EquipSlotType.None;
    }
}

public class NetHitTargetInfo
{
    public int userIndex;
    public CharacterPartsType hitPart;
}
