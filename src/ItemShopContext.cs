/*
 * Detail frame for a chosen store item. SetItem receives a store item ID from a slot, maps it to a
 * store row ID through GetInGameStoreID, and fills the name, description and count from both
 * tables. It passes the store row ID to the ItemeInGameBuyBtn on its BuyButton child, which shows
 * that row's price and later buys it. When the player has a store sale for that row, the base
 * count is shown beside a sale arrow and the main count is replaced by the sale count.
 */
using UnityEngine;

public class ItemShopContext : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
    }

	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// The first row with a matching StoreItemID and a TotalCount of 1, 3 or 5 gives the StoreID;
    /// the result is 0 when none matches.
    /// </summary>
    int GetInGameStoreID(int StoreID)
    {
        DataTableType table = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        foreach (QDataStore value in table.Values)
        {
            if (value.StoreItemID == StoreID)
            {
                if (value.TotalCount == 1
                    || value.TotalCount == 3
                    || value.TotalCount == 5)
                {

                    // 1, 3, 5개 구매 상품에 해당하는 스토어 ID를 찾는다.
                    return value.StoreID;
                }
            }
        }

        return 0;
    }

    public void SetItem(int store_item_id)
    {
        int store_id = GetInGameStoreID(store_item_id);
        QDataStore storeData = QGameDataMgr.Get.FindStoreData(store_id);
        QDataStoreItem storeItemData = QGameDataMgr.Get.FindStoreItemData(store_item_id);
        // Both rows must exist; otherwise nothing on the frame changes and the buy button keeps
        // its previous ID.
        if( null != storeData && null != storeItemData)
        {
            Transform itemName = this.transform.FindChild("ItemName");
            if (null != itemName)
            {
                UILabel label = itemName.gameObject.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text = storeItemData.ItemName;
                }
            }

            Transform itemContext = this.transform.FindChild("ItemContext");
            if (null != itemContext)
            {
                UILabel label = itemContext.gameObject.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text = storeItemData.ScriptDetail;
                }
            }

            Transform buybutton = this.transform.FindChild("BuyButton");
            if (null != buybutton)
            {
                ItemeInGameBuyBtn itembtn = buybutton.gameObject.GetComponent<ItemeInGameBuyBtn>();
                if (null != itembtn)
                {
                    itembtn.SetItemID(store_id);
                }
            }


            // 수량과 할인 화살표를 표시
            GameObject preLabel = Global.UtilFunction.GetChild(gameObject, "PreCountLabel");
            GameObject sale = Global.UtilFunction.GetChild(gameObject, "SaleArrow");
            // Starts as the row's base count and is overwritten only when a sale applies.
            int cCount = storeData.TotalCount;
            SaleInfo info = Global.PlayerInfo.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.Store, store_id);
            // With sale info, SaleRule is used as an index into sale_count. For example, a base
            // TotalCount of 3 and sale_count[rule] of 5 give PreCountLabel 3 and ItemCount 5, each
            // followed by the MSG_ItemBuyCount text.
            if (info != null)
            {
                if (null != sale)
                {
                    sale.active = true;
                }
                if (null != preLabel)
                {
                    preLabel.active = true;
                    UILabel label = preLabel.GetComponent<UILabel>();
                    if (null != label)
                    {
                        QDataUIText pdata = QGameDataMgr.Get.FindUIText(eUIText.MSG_ItemBuyCount);
                        if (pdata != null)
                        {
                            label.text = storeData.TotalCount.ToString() + pdata.Context;
                        }
                    }
                }
                

                // 할인율 적용
                cCount = storeData.sale_count[(int)info.SaleRule];
            }
            else
            {
                // Without a sale both markers are hidden, so moving from a sale item to a plain
                // one clears them.
                if (null != sale)
                {
                    sale.active = false;
                }
                if (null != preLabel)
                {
                    preLabel.active = false;
                }
            }

            Transform itemCount = this.transform.FindChild("ItemCount");
            if (null != itemCount)
            {
                UILabel label = itemCount.gameObject.GetComponent<UILabel>();
                if (null != label)
                {
                    QDataUIText pdata = QGameDataMgr.Get.FindUIText(eUIText.MSG_ItemBuyCount);
                    if (pdata != null)
                    {
                        // The label is left unchanged when the suffix text row is missing.
                        label.text = cCount.ToString() + pdata.Context;
                    }
                }
            }
        }
    }
}
