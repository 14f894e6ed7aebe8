/// <summary>
/// A main ship's weapon: the id of its row in the weapon upgrade table (the same pattern as
/// AbilityInfo and BombInfo).
/// </summary>
public class WeaponInfo
{
    public WeaponInfo() { }
    public WeaponInfo(WeaponInfo lWeaponInfo) { Id = lWeaponInfo.Id; }

    public int Id { get; set; }

    public QDataUpGradeWeapon Detail
    {
        get { return QGameDataMgr.Get.FindUpgradeWeaponData(Id); }
    }

    /// <summary>The add-shot row of this weapon's plane at this weapon's level.</summary>
    public QDataWeaponAddShot AddShotData
    {
        get { return QGameDataMgr.Get.FindWeaponAddShotData(Detail.PlaneID, Detail.PartsLevel); }
    }

    public bool IsMaxLevel
    {
        // A NextUpgrade of zero marks the last level in the upgrade chain.
        get { return 0 == Detail.NextUpgrade; }
    }

    public bool IsUpgradeParts
    {
        get { return Detail.PartsLevel != 1; }
    }
}
