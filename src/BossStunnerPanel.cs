/*
 * Shows the boss stunner gauge when a boss appears, but only if the BossStunner store item is
 * active at Start. Each frame it compares the owned quantity with the number already used and
 * drops the subscription once they are used up. OnDestroy also removes the handler.
 */
using UnityEngine;

public class BossStunnerPanel : MonoBehaviour
{
    private bool activeStunner;

    private GameObject stunnerButton;
    private GameObject stunnerGauge;

    // Use this for initialization
    void Start()
    {
        stunnerButton = transform.FindChild("BossStunnerButton").gameObject;
        stunnerGauge = transform.FindChild("BossStunnerGauge").gameObject;

        activeStunner = Global.PlayerInfo.GameInfo.IsActive(STOREITEM_VALUETYPE.BossStunner);
        if (activeStunner)
        {
            Global.PlayerInfo.GameInfo.OnBossAppeared += OnBossAppeared;
        }
    }
    void OnDestroy()
    {
        if (Global.PlayerInfo.GameInfo != null)
            Global.PlayerInfo.GameInfo.OnBossAppeared -= OnBossAppeared;
    }
    void Update()
    {
        // The stored item is looked up every frame. A null result means the item is not owned, and
        // the subscription is left as is.
        ItemInfo ownerShip = Global.PlayerInfo.Inventory.FindStoreItem(
                                        QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem,
                                        STOREITEM_VALUETYPE.BossStunner).ItemID);

        if (ownerShip == null)
            return;

        // For example, owning 2 and having used 2 unsubscribes. Removing a handler that is no
        // longer attached leaves the event unchanged, so repeating this each frame does no harm.
        if (ownerShip.Quantity <= Global.PlayerInfo.GameInfo.UseBossStunner)
        {
            Global.PlayerInfo.GameInfo.OnBossAppeared -= OnBossAppeared;
        }
    }

    private void OnBossAppeared(int bossID)
    {
        stunnerGauge.SetActiveRecursively(true);

        // After the gauge is shown, the active-item UI is asked to refresh if anything listens to
        // that callback.
        if (Global.PlayerInfo.GameInfo != null)   // 아템 UI 업데이트
        {
            if (Global.PlayerInfo.GameInfo.UpdateActiveItem != null)
                Global.PlayerInfo.GameInfo.UpdateActiveItem();
        }
    }
}
