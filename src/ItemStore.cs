/*
 * Standalone store card for one store item ID. Start writes the name, intro text and icon, then
 * calls OnEnable, which refreshes the ownership and sale markers, rebuilds the list of store rows
 * for Index and shows the price of the first row. The order inside OnEnable matters, because
 * InitStore sets goods_storeID before SetBtnInfo reads it. OnBuy sends a plain purchase for
 * goods_storeID and does nothing when InitStore found no row. A card named Item1 switches to a VIP
 * state for players with vipLevel 2 or more.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemStore : MonoBehaviour
{
    public	int			Index;
    /// <summary>
    /// Store row ID used for the price and the purchase. It is -1 when no row matches Index, and 0
    /// until InitStore first runs.
    /// </summary>
    private int         goods_storeID;
    public ParticleSystem m_effect;
    /// <summary>
    /// Every StoreID whose StoreItemID equals Index, in table order; only the first entry is used.
    /// </summary>
    private List<int>   m_storeList = new List<int>();


    // Use this for initialization
    void Start()
    {
        float price = 0;
        int count = 0;
        string text = string.Empty;

        // A missing item row returns before any label is written, which also skips the explicit
        // OnEnable call below.
        QDataStoreItem item_data = QGameDataMgr.Get.FindStoreItemData(Index);
        if (item_data == null)
        {
            Debug.Log("유저 아이템 테이블을 찾을수 없습니다.");
            return;
        }

        text = item_data.ItemName;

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

        // 소개
        Transform itemIntroLabel = this.transform.FindChild("ItemIntro");
        if (null != itemIntroLabel)
        {
            UILabel label = itemIntroLabel.gameObject.GetComponent<UILabel>();
            if (null != label)
            {
                label.text = item_data.OutStoreScript;
            }
        }

        // icon
        GameObject itemSprite = Global.UtilFunction.GetChild(gameObject, "ItemSprite");
        if (null != itemSprite)
        {
            UISlicedSprite sprite = itemSprite.GetComponent<UISlicedSprite>();
            if (null != sprite)
            {
                sprite.spriteName = GetIcon();
            }
        }

        // Unity has already run OnEnable before Start, so this call repeats the refresh after the
        // static labels are set.
        OnEnable();
    }

    public void PlayEffect()
    {
        if(null != m_effect)
        {
            // Passing true also plays the particle systems on child objects.
            m_effect.Play(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        UpdateItemSlot();
        // InitStore must come before SetBtnInfo, which looks up the price by the goods_storeID
        // that InitStore sets.
        InitStore();
        SetBtnInfo();
        SetTitleInfo();
    }

    public void SetTitleInfo()
    {
        GameObject title = Global.UtilFunction.GetChild(gameObject, "Title");
        if (null != title)
        {
            UILabel label = title.GetComponent<UILabel>();
            if (null != label)
            {
            }
        }
    }

    public void SetBtnInfo()
    {
        // When goods_storeID is -1 or matches no row, the lookup fails and the price, icon, VIP
        // label and button are left as they were.
        QDataStore storeData = QGameDataMgr.Get.FindStoreData(goods_storeID);
        if (null != storeData)
        {
            GameObject pricelabel = Global.UtilFunction.GetChild(gameObject, "PriceLabel");
            if (null != pricelabel)
            {
                UILabel label = pricelabel.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text = Global.UtilFunction.AddComaString(storeData.Price);
                }
            }

            GameObject pirceIcon = Global.UtilFunction.GetChild(gameObject, "PriceIcon");
            if (null != pirceIcon)
            {
                UISlicedSprite sprite = pirceIcon.GetComponent<UISlicedSprite>();
                if (null != sprite)
                {
                    // Only Core and Crystal set an icon; any other price type keeps the sprite's
                    // current name.
                    if (storeData.PriceType == BUY_TYPE.Core)
                    {
                        sprite.spriteName = "COM_ICO_GOLD";
                    }
                    else if (storeData.PriceType == BUY_TYPE.Crystal)
                    {
                        sprite.spriteName = "COM_ICO_SOOJUNG";
                    }
                }
            }


            GameObject vipGO = Global.UtilFunction.GetChild(gameObject, "VipLabel");
            if (null != vipGO)
            {
                // Hidden first, so the VIP label appears only when the check below passes.
                vipGO.SetActive(false);
            }
            

            // Applies only to the card whose GameObject is named Item1. The price label and icon
            // are hidden, VipLabel is shown, the buy button is disabled and its label gets a fixed
            // text.
            if (Global.PlayerInfo.vipLevel >= 2 && gameObject.name == "Item1")
            {
                if(null != pricelabel)
                {
                    pricelabel.SetActive(false);
                }
                if (null != pirceIcon)
                {
                    pirceIcon.SetActive(false);
                }
                if (null != vipGO)
                {
                    vipGO.SetActive(true);
                }

                GameObject buyBtn = Global.UtilFunction.GetChild(gameObject, "BuyButton");
                if (null != buyBtn)
                {
                    UIButton btn = buyBtn.GetComponent<UIButton>();
                    if (null != btn)
                    {
                        btn.isEnabled = false;
                    }
                    GameObject btnLabel = Global.UtilFunction.GetChild(buyBtn, "Label");
                    if (null != btnLabel)
                    {
                        UILabel label = btnLabel.GetComponent<UILabel>();
                        if (null != label)
                        {
                            label.text = "永久";
                        }
                    }
                }
            }
        }
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 상점 아이템 슬롯을 업데이트 한다.
    /// </summary>
    public void UpdateItemSlot()
    {
        PlayerInfo myInfo = Global.PlayerInfo;

        bool bOwnItem = false;
        ItemInfo item_info = null;
        // A non-null inventory entry for Index means the item is owned, and its Quantity fills the
        // count label.
        item_info = myInfo.Inventory.FindStoreItem(Index);
        if (item_info != null) 
        {
            bOwnItem = true;
        }
        else
        {
            // Not owning the item hides the count label below; the sale marker is still refreshed.
            bOwnItem = false;
        }



        // 아이템 개수 보여주기
        GameObject itemCount = Global.UtilFunction.GetChild(gameObject, "ItemCountLabel");
        if (null != itemCount)
        {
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
            // The sale state is checked by store item ID, as in the non-ingame path of
            // ItemShopBtn.
            bSale = Global.PlayerInfo.Inventory.IsStoreItemSale(Index, Inventory.SALE_CATEGORY.Store);
            PlusSale.active = bSale;
        }
    }


    void InitStore()
    {
        // Cleared each time, so repeated enables add no duplicates.
        m_storeList.Clear();

        DataTableType table = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        foreach (QDataStore value in table.Values)
        {
            if (value.StoreItemID == Index)
            {
                m_storeList.Add(value.StoreID);
            }
            
        }
        
        // For example, rows with StoreID 11 and 12 that both point at Index give goods_storeID 11,
        // and no matching rows give -1.
        if(m_storeList.Count > 0 )
        {
            goods_storeID = m_storeList[0];
        }
        else
        {
            goods_storeID = -1;
        }
    }

    /// <summary>
    /// 구매 버튼눌림
    /// </summary>
    void OnBuy()
    {
        // With no matching store row, no request is sent. Unlike the other buy buttons, this one
        // shows no wait overlay.
        if (goods_storeID == -1)
        {
            return;
        }
        // 구매 요청을 한다.
        PlayerInfo playerInfo = Global.PlayerInfo;
        REQ_BUY_ITEM req = new REQ_BUY_ITEM();
        req.accesstoken = Global.AccountInfo.AccessToken;
        req.userid = playerInfo.UserID;
        req.store_item = goods_storeID.ToString();

        QUseNetworkHelper.Get.SendBuyStoreItem(req);
    }

    /// <summary>
    /// The icon comes from the first store row for Index, and it is empty when no row matches.
    /// </summary>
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
}
