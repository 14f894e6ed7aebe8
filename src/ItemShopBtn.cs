/*
 * Fills one store slot in an item list. Start reads the item name from the store item table and
 * the icon from the store table, writes the labels, then calls OnEnable, which refreshes the
 * ownership, sale and time-limit markers through UpdateItemSlot. The slot's UICheckbox drives
 * selection: a slot that starts checked runs OnClick when enabled, and OnClick hands Index to the
 * ContextFrame under ParentObject. OnDisable restores the checkbox to its starting state, so the
 * next enable selects the same default slot again.
 */
using UnityEngine;
using System;

public class ItemShopBtn : MonoBehaviour
{
    /// <summary>
    /// Store item ID shared by every lookup here; the store table is matched by its StoreItemID
    /// column, not by StoreID.
    /// </summary>
    public int						Index;
    public STORE_UITYPE				ItemType;
    public GameObject				ParentObject;
    /// <summary>
    /// Chooses the sale check in UpdateItemSlot: true looks up the sale by a store row ID from
    /// GetInGameStoreID, false looks it up by Index directly.
    /// </summary>
    public bool		bIngame = false;


    // Use this for initialization
    void Start()
    {
        float price = 0;
        int count = 0;
        string text = string.Empty;


        // 스토어 정보를 띄운다.
        if (ItemType == STORE_UITYPE.Store)
        {
            // Only Store slots get a name; for other types the name label is set to the empty
            // string and the icon is still looked up. A missing row returns before any label or
            // icon is written, and it also skips the explicit OnEnable call at the end.
            QDataStoreItem item_data = QGameDataMgr.Get.FindStoreItemData(Index);
            if (item_data == null)
            {
                Debug.Log("상점 아이템 테이블을 찾을수 없습니다.");
                return;
            }

            text = item_data.ItemName;
        }

        // 개수
        Transform countLabel = this.transform.FindChild("CountLabel");
        if (null != countLabel)
        {
            UILabel label = countLabel.gameObject.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = Global.UtilFunction.AddComaString(count);
            }
        }

        // 가격
        Transform moneyLabel = this.transform.FindChild("MoneyLabel");
        if (null != moneyLabel)
        {
            UILabel label = moneyLabel.gameObject.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = Global.UtilFunction.AddComaString(price);
            }
        }

        // 이름
        Transform itenNameLabel = this.transform.FindChild("ItemName");
        if (null != itenNameLabel)
        {
            UILabel label = itenNameLabel.gameObject.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = text;
            }
        }

        // icon
        GameObject itemSprite = Global.UtilFunction.GetChild(gameObject, "ItemSprite");
        if (null != itemSprite)
        {
            UISlicedSprite sprite = itemSprite.GetComponent<UISlicedSprite>();
            if (null != sprite)
            {
                // GetIcon returns the icon name of the first matching store row, or an empty
                // string when no row matches.
                sprite.spriteName = GetIcon();
            }
        }

        // Unity runs OnEnable before Start on first activation, so this call refreshes the slot a
        // second time after the labels above are set; when the checkbox starts checked, OnClick
        // also runs again.
        OnEnable();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        UpdateItemSlot();

        UICheckbox checkBox = this.gameObject.GetComponent< UICheckbox >();
        if( null != checkBox )
        {
            // Selecting the default slot on enable pushes its details into the context frame
            // without a user click.
            if( true == checkBox.startsChecked )
            {
                OnClick();
            }
        }
    }

    void OnDisable()
    {
        UICheckbox checkBox = this.gameObject.GetComponent< UICheckbox >();
        if( null != checkBox )
        {
            // Resetting to the starting state unchecks a slot the user picked once the slot is
            // disabled, and it rechecks the default slot for the next OnEnable.
            checkBox.isChecked = checkBox.startsChecked;
        }
    }


    /// <summary>
    /// 상점 아이템 슬롯을 업데이트 한다.
    /// </summary>
    public void UpdateItemSlot()
    {
        PlayerInfo myInfo = Global.PlayerInfo;

        bool bOwnItem = false;
        ItemInfo item_info = null;
        // Ownership is decided by an inventory lookup on Index; a null result hides the count and
        // skips the time-limit display.
        item_info = myInfo.Inventory.FindStoreItem(Index);
        if (item_info != null)
        {
            bOwnItem = true;
        }



        // 아이템 개수 보여주기
        GameObject itemCount = Global.UtilFunction.GetChild(gameObject, "ItemCountLabel");
        if (null != itemCount)
        {
            // Activates or hides the label together with its children, so an unowned item shows no
            // count at all.
            itemCount.SetActiveRecursively(bOwnItem);
            if (bOwnItem)
            {
                UILabel label = itemCount.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text = item_info.Quantity.ToString();
                }
            }
        }


        // 플러스 이펙트
        GameObject PlusSale = Global.UtilFunction.GetChild(gameObject, "PlusSprite");
        if (null != PlusSale)
        {
            bool bSale = false;
            if (bIngame == true)
            {
                // GetInGameStoreID returns 0 when no row with a count of 1, 3 or 5 matches, and
                // that 0 is passed on as the store ID.
                bSale = Global.PlayerInfo.Inventory.IsItemSale(GetInGameStoreID(Index), Inventory.SALE_CATEGORY.Store);
            }
            else
            {
                bSale = Global.PlayerInfo.Inventory.IsStoreItemSale(Index, Inventory.SALE_CATEGORY.Store);
            }

            PlusSale.active = bSale;
        }


        // 기간제 버튼
        Transform renwalBG = transform.Find("TimeBGSprite");
        // Both time-limit objects are hidden first, so a slot that is no longer an owned period
        // item loses them on the next refresh.
        if (null != renwalBG)
        {
            renwalBG.gameObject.active = false;
        }
        Transform reNewal = transform.Find("TimeLimitLabel");
        if (null != reNewal)
        {
            reNewal.gameObject.active = false;
        }

        if (bOwnItem == true &&
            item_info.Detail.ReturnType == STORE_RETURN_TYPE.PeriodItem &&
            null != reNewal)
        {
            renwalBG.gameObject.active = true;
            reNewal.gameObject.active = true;
            UILabel label = reNewal.GetComponent<UILabel>();
            if (null != label)
            {
                DateTime nowTime = System.DateTime.Now;
                TimeSpan timeSpan = item_info.expiredDate - nowTime;
                QDataUIText pdata = QGameDataMgr.Get.FindUIText(eUIText.MSG_RemainTimeItemSlot);
                string value = string.Empty;
                // Days truncates toward zero, so anything under a full day shows 1. For example, 5
                // hours left gives Days 0 and the label shows 1 instead of 0, while 3 days and 20
                // hours gives 3.
                if (timeSpan.Days == 0)
                {
                    value = string.Format(pdata.Context, "1");
                }
                else
                {
                    value = string.Format(pdata.Context, timeSpan.Days.ToString());
                }

                label.text = value;
            }
        }
    }


    /// <summary>
    /// 아이템을 선택하면 내용을 보여준다.
    /// </summary>
    void OnClick()
    {
        // Only Store slots react. The frame may carry ItemContext, ItemShopContext or both, and
        // each one present receives the same Index.
        if (ItemType == STORE_UITYPE.Store)
        {
            if (null != ParentObject)
            {
                Transform context = ParentObject.transform.FindChild("ContextFrame");
                if (null != context)
                {
                    ItemContext ctx = context.gameObject.GetComponent<ItemContext>();
                    if (null != ctx)
                    {
                        ctx.SetItem(Index);
                    }

                    ItemShopContext shopCtx = context.gameObject.GetComponent<ItemShopContext>();
                    if (null != shopCtx)
                    {
                        shopCtx.SetItem(Index);
                    }
                }
            }
        }
    }

    string GetIcon()
    {
        DataTableType table = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        foreach (QDataStore value in table.Values)
        {
            if (value.StoreItemID == Index)
            {
                return value.Icon_Resource;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Scans the store table for the first row whose StoreItemID equals StoreID and whose
    /// TotalCount is 1, 3 or 5, and returns that row's StoreID. Rows with other counts are passed
    /// over, the order follows the table's own enumeration, and 0 means no match.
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
}
