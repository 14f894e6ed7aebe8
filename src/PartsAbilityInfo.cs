/// <summary>
/// Holds a parts ability id and quantity. The id constructor sets quantity to 1 and sets
/// Unsupported when QGameDataMgr finds no item for that id. Detail repeats the lookup on every
/// read.
/// </summary>
public class PartsAbilityInfo
{
    public PartsAbilityInfo()
    {
        Id = 0;
        Quantity = 0;
        Unsupported = false;
    }

    public PartsAbilityInfo(int partsID)
    {
        this.Id = partsID;
        this.Quantity = 1;
        Unsupported = QGameDataMgr.Get.FindPartsAbilityItem(partsID) == null? true : false;
    }

    public int Id { get; set; }
    public int Quantity { get; set; }
    public bool Unsupported { get; set; }

    public QDataPartsAbility Detail
    {
        get
        {
            return QGameDataMgr.Get.FindPartsAbilityItem(Id);
        }
    }
}
