/*
 * Holds one ship's state: its weapon, ability and bomb upgrade pieces, its Idx, Id, lock and buy
 * flags, and an ArrayList of installed parts. Static ship data is fetched from QGameDataMgr by Id
 * whenever Detail is read. The level checks combine the three pieces. Each parts query scans
 * installedParts in order and answers from the first match. SetInstalledParts keeps the slot
 * positions that the left/right effect accessors read.
 */
using System.Collections;
using System;

public class MainShipInfo
{
    // 메인샷
    public WeaponInfo Weapon;
    // 어빌리티 ( 특정기능 )
    public AbilityInfo Ability;
    // 폭탄
    public BombInfo Bomb;

   

    /// <summary>
    /// Holds PartsAbilityInfo entries; position 0 is read as the left slot and position 1 as the
    /// right slot.
    /// </summary>
    public ArrayList installedParts;
    public int FavorCount=-1;
    /// <summary>
    /// Which order slot the ship was put in (0, 1, 2), read by MainBuyAndLevelPanel.OnOrderSetting.
    /// </summary>
    public int OrderSetting;

    public MainShipInfo()
    {
        installedParts = new ArrayList();
    }

    /// <summary>
    /// Builds new weapon, ability and bomb objects from the source's. The new ArrayList holds the
    /// same PartsAbilityInfo references, so the parts themselves are shared between the two ships.
    /// </summary>
    public MainShipInfo(MainShipInfo lMainShipInfo)
    {
        Id = lMainShipInfo.Id;
        Idx = lMainShipInfo.Idx;
        IsLocked = lMainShipInfo.IsLocked;
        Weapon = new WeaponInfo(lMainShipInfo.Weapon);
        Ability = new AbilityInfo(lMainShipInfo.Ability);
        Bomb = new BombInfo(lMainShipInfo.Bomb);
        installedParts = new ArrayList(lMainShipInfo.installedParts);
    }

    public int Idx { get; set; }
    public int Id { get; set; }
    public bool IsLocked { get; set; }
    public bool IsBuy { get; set; }

    // 전투차 데이터 읽기
    public QDataPlaneAbility Detail
    {
        // Looked up by Id on every read, so changing Id changes the data returned.
        get { return QGameDataMgr.Get.FindPlaneAbilityData(Id); }
    }
    
    // 최대강화 확인
    public bool IsMaxLevel
    {
        // True only when all three pieces report max level, while IsPartsUpgrade is true when any
        // one of them reports it.
        get { return (Weapon.IsMaxLevel && Ability.IsMaxLevel && Bomb.IsMaxLevel); } 
    }

    public bool IsPartsUpgrade
    {
        get
        {
            return (Weapon.IsUpgradeParts || Ability.IsUpgradeParts || Bomb.IsUpgradeParts);
        }
    }
    /// <summary>
    /// 파츠 장착 유무판별
    /// </summary>
    public bool ContainParts(int partsID)
    {
        foreach (PartsAbilityInfo info in installedParts)
        {
            if (info.Id == partsID)
                return true;
        }

        return false;
    }

    /// <summary>
    /// A part flagged Unsupported gives None without reading its Detail; the callers check Count
    /// before passing an index.
    /// </summary>
    private PARTS_EFFECT_RESOURCE PartsEffectResource(int index)
    {

        PartsAbilityInfo parts = (PartsAbilityInfo)installedParts[index];
        if (parts.Unsupported)
        {
            return PARTS_EFFECT_RESOURCE.None;
        }
        PARTS_EFFECT_RESOURCE resource = parts.Detail.EffectResource;

        return resource;
    }


    public PARTS_EFFECT_RESOURCE LeftPartsEffectResource()
    {
        if (installedParts.Count == 0)
        {
            return PARTS_EFFECT_RESOURCE.None;
        }
        return PartsEffectResource(0);
    }

    public PARTS_EFFECT_RESOURCE RightPartsEffectResource()
    {
        if (installedParts.Count < 2)
        {
            return PARTS_EFFECT_RESOURCE.None;
        }
        return PartsEffectResource(1);
    }

    public bool HasInstalledDarkSoulMainShotParts()
    {
        foreach (PartsAbilityInfo info in installedParts)
        {
            if (info.Detail.PartsEffect == PARTS_EFFECT.MainShotChangeTo_DarkSoul)
            {
                return true;
            }
        }

        return false;
    }

    public bool HasInstalledSuperShotParts()
    {
        foreach (PartsAbilityInfo info in installedParts)
        {
            if (info.Detail.PartsEffect == PARTS_EFFECT.MainShotChangeTo_SuperShot)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns PartsEffectValue1 of the first installed Huntress part, or 0 when none is installed;
    /// DarkSoulMainShotPartsDebuffValue does the same with PartsEffectValue2.
    /// </summary>
    public int HasInstalledAddShotChangeTo_HuntressParts()
    {
        foreach (PartsAbilityInfo info in installedParts)
        {
            if (info.Detail.PartsEffect == PARTS_EFFECT.AddShotChangeTo_Huntress)
            {
                return info.Detail.PartsEffectValue1;
            }
        }

        return 0;
    }

    public int DarkSoulMainShotPartsDebuffValue()
    {
        foreach (PartsAbilityInfo info in installedParts)
        {
            if (info.Detail.PartsEffect == PARTS_EFFECT.MainShotChangeTo_DarkSoul)
            {
                return info.Detail.PartsEffectValue2;
            }
        }

        return 0;
    }

    public int InstalledPartsCount()
    {
        return installedParts.Count;
    }

    public void SetInstalledParts(int index, PartsAbilityInfo aParts)
    {
        // An index at or past the end appends instead of placing the part at that index: with an
        // empty list, index 1 puts the part at position 0. Any other index replaces the entry in
        // place.
        if (installedParts.Count <= index)
        {
            installedParts.Add(aParts);
        }
        else
        {
            installedParts.RemoveAt(index);
            installedParts.Insert(index, aParts);
        }
    }




}
