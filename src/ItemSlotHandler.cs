/*
 * Keeps the in-game item slots in step with which store items are active. Start looks up each slot
 * widget once by child name. Every frame, Update resets any slot whose item is not active to the
 * empty slot sprite. If the boss stunner is active at start, the handler also listens for each
 * boss stun ending and turns the stunner off once the player's stock is used up. The next Update
 * then shows that slot as empty.
 */
using System.Collections.Generic;
using System;



public class ItemSlotHandler : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Filled once in Start. Update indexes it by every enum value except INVALIDVALUE and
    /// RiskSensor, so each other value needs an entry here.
    /// </summary>
    Dictionary<STOREITEM_VALUETYPE, UnityEngine.GameObject> ItemSlots =
        new Dictionary<STOREITEM_VALUETYPE, UnityEngine.GameObject>();


	// Use this for initialization
	void Start () {
        ItemSlots[STOREITEM_VALUETYPE.BossStunner] = this.transform.FindChild("Slot BossStunner").gameObject;
        ItemSlots[STOREITEM_VALUETYPE.HyperBooster] = this.transform.FindChild("Slot HyperBooster").gameObject;
        ItemSlots[STOREITEM_VALUETYPE.MagneticRange] = this.transform.FindChild("Slot Magnetic").gameObject;
        ItemSlots[STOREITEM_VALUETYPE.SaveShield] = this.transform.FindChild("Slot SaveShield").gameObject;
        ItemSlots[STOREITEM_VALUETYPE.BombOn] = this.transform.FindChild("Slot Bomb").gameObject;
        ItemSlots[STOREITEM_VALUETYPE.GigaBooster] = this.transform.FindChild("Slot GigaBooster").gameObject;
        ItemSlots[STOREITEM_VALUETYPE.SlowTime] = this.transform.FindChild("Slot SlowTime").gameObject;

        // The end-of-stun handler is only hooked up when the stunner starts active, so a stunner
        // activated later is never switched off here.
        if(Global.PlayerInfo.GameInfo.IsActive(STOREITEM_VALUETYPE.BossStunner))
        {
            Global.PlayerInfo.GameInfo.OnEndBossStun += this.OnEndBossStun;
        }
	}

    void Update()
    {
        foreach(STOREITEM_VALUETYPE stoitem in Enum.GetValues(typeof(STOREITEM_VALUETYPE)))
        {
            if (stoitem == STOREITEM_VALUETYPE.INVALIDVALUE)
                continue;

            if (stoitem == STOREITEM_VALUETYPE.RiskSensor)
                continue;

            if(!Global.PlayerInfo.GameInfo.IsActive(stoitem))
            {
                ItemSlots[stoitem].GetComponent<UISprite>().spriteName = "INGAME_ITEM_SLOT";
            }
                
        }
    }

    void OnEndBossStun()
    {
        QDataStoreItem storeitem =
            QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner);
        ItemInfo iteminfo = Global.PlayerInfo.Inventory.FindStoreItem(storeitem.ItemID);
        // This compares the stock with the number used this game. With 2 in stock and
        // UseBossStunner at 2, the stunner is deactivated.
        if (iteminfo.Quantity <= Global.PlayerInfo.GameInfo.UseBossStunner)
        {
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BossStunner, false);
        }
    }
}
