/// <summary>
/// Refreshes the shield count label and the shield and magnetic icons from the player's inventory,
/// each icon shown only when its quantity is above zero. It runs on Start and again whenever
/// OnUseItemShield is received.
/// </summary>
public class PlayerItemInfoHandler : UnityEngine.MonoBehaviour {

    public UILabel mShieldCountLab;

    public UnityEngine.GameObject mShieldObj;
    public UnityEngine.GameObject mMagneticObj;
    

    void Start()
    {
        UpdateItemInfoPanel();
    }

    public void UpdateItemInfoPanel()
    {
        QDataStoreItem storeItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
        // An early return here or below also skips the magnetic icon, so that icon keeps its
        // previous state.
        if (storeItem == null) return;
        ItemInfo curItem = Global.PlayerInfo.Inventory.FindStoreItem(storeItem.ItemID);
        if (curItem == null) return;

        mShieldCountLab.text = curItem.Quantity.ToString(); ;
        if (curItem.Quantity > 0)
        {
            mShieldObj.SetActive(true);
        }
        else
        {
            mShieldObj.SetActive(false);
        }

        // The same lookup is repeated for the magnetic item, but only its icon is updated; it has
        // no count label.
        storeItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
        if (storeItem == null) return;
        ItemInfo curMagItem = Global.PlayerInfo.Inventory.FindStoreItem(storeItem.ItemID);
        if (curMagItem == null) return;
        if (curMagItem.Quantity > 0)
        {
            mMagneticObj.SetActive(true);
        }
        else
        {
            mMagneticObj.SetActive(false);
        }

    }

    void OnUseItemShield()
    {
        UpdateItemInfoPanel();
    }
}
