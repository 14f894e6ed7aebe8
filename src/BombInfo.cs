/// <summary>
/// A main ship's bomb: the id of its row in the bomb upgrade table (the same pattern as
/// AbilityInfo and WeaponInfo).
/// </summary>
public class BombInfo
{
    public BombInfo() { }
    public BombInfo(BombInfo lBombInfo) { Id = lBombInfo.Id; }

    public int Id { get; set; }

    public QDataUpGradeBomb Detail
    {
        get { return QGameDataMgr.Get.FindUpgradeBombData(Id); }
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
