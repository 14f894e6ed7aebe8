/*
 * Defines codes for store packages, shop currencies, item groups, use and value types, purchase
 * results and step-up actions. Several members are aliases that share another member's value.
 */
using UnityEngine;

public enum PACKAGE_TYPE
{
    Bronze = 0,
    Silver,
    Gold,
    SupremePlane,
}

public enum SHOP_KIND
{
    Core = 0,
    Crystal,
    Star,
}

public enum STOREITEM_ITEMGROUP
{
    ScoreBonus = 0,
    MagneticRange,
    SaveShield,
    RiskSensor,
    HyperBooster,
    BossStunner,
    BombOn,
    GigaBooster,
    SlowTime,
    CoreBuy,
    StarBuy,
}

public enum STOREITEM_USETYPE
{
    Auto = 0,
    Use,
}

/// <summary>
/// Mirrors the first nine item groups with the same numbers, ScoreBonus 0 through SlowTime 8.
/// </summary>
public enum STOREITEM_VALUETYPE
{
    ScoreBonus = 0,
    MagneticRange,
    SaveShield,
    RiskSensor,
    HyperBooster,
    BossStunner,
    BombOn,
    GigaBooster,
    SlowTime,
    /// <summary>
    /// At -1 it lies outside 0 to 8 and can't clash with a real item.
    /// </summary>
    INVALIDVALUE = -1,  // no item type
}

public enum STORE_RETURN_TYPE
{
    StorageItem = 0,
    PeriodItem,
    Core,
    Star,
}

public enum STORE_UITYPE
{
    StoreItem = 0,
    CoreBuy,
    StarBuy,
    CrystalBuy,
    /// <summary>
    /// Store and StoreItem share 0, so a switch may list only one of them as a case.
    /// </summary>
    Store = StoreItem,  // the name ItemShopBtn uses for a store-item slot
}

public enum STEPUP_RESULT_TYPE
{
    None = 0,
    Lock,
    Remove,
    Reset,
}

public enum STEPUP_TYPE
{
    None = 0,
    PowerUp,
    Transform,
    /// <summary>
    /// none, NONE and None are all 0 and interchangeable in comparisons.
    /// </summary>
    none = None,    // spellings used by QUseNetworkHelper and ClassUpgradePanel
    NONE = None,
}
