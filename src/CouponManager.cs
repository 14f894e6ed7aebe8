/*
 * Grants coupon rewards after the redeem SDK reports a successful redemption, then shows a result
 * popup. OnCouponClick subscribes OnCouponSuccess and OnCouponFail to SkyNetSDKController events
 * and opens the redeem view. Whichever handler runs first removes both subscriptions again.
 * OnCouponSuccess matches the returned featureID against ProductsEnum names and sends each match
 * to one grant path: GetFastBomb, GetGift for Bronze, Silver or Gold, or GetDiamonds. Each grant
 * path changes Global.PlayerInfo directly, builds a greeting text and passes it to SetSuccessInfo.
 * SetSuccessInfo refreshes the bottom UI and opens VerifyPanel only when that text grew past its
 * greeting prefix.
 */
using UnityEngine;

public class CouponManager : MonoBehaviour
{
    /// <summary>
    /// Parent object whose children are named after CouponItemInfo.CouponType values; each coupon
    /// lookup finds a child by that name and reads its CouponItemInfo for counts, item lists,
    /// replacement coins or billing index.
    /// </summary>
    public GameObject ItemsInfo;
    /// <summary>
    /// Supplies PackageDic, which maps a PACKAGE_TYPE to the object carrying that package's
    /// PayPackageItem contents; a type missing from it makes GetGift do nothing.
    /// </summary>
    public PayPackageUIManager m_PayPackageUIManager;
    /// <summary>
    /// Result popup, hidden at Start and shown by SetSuccessInfo after m_TextLabel is filled.
    /// </summary>
    public GameObject VerifyPanel;
    public UILabel m_TextLabel;
    private int i = 1;

    void Start()
    {
        // Hides the popup at startup so it only appears once a reward has been granted.
        OnCloseVerifyPanel();
    }

    void Update()
    {
    }

    /// <summary>
    /// Adds a package's store items to the inventory and appends "+count name" for each one to the
    /// text it was given. For each id in ItemIndexList it scans the store table for the matching
    /// row. It writes the configured count plus the quantity already owned. textContent starts as
    /// tweenMessge, so the result extends what GetGift built. Without PlayerInfo or the store
    /// table, the text comes back unchanged.
    /// </summary>
    private void GetGiftItem(PayPackageItem ppitem,out string textContent,string tweenMessge)
    {
        textContent = tweenMessge;

        PlayerInfo playInfo = Global.PlayerInfo;

        if (playInfo != null)
        {
            int itemNum = ppitem.ItemIndexList.Length;


            DataTableType gddStore = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
            if (gddStore != null)
            {
                for (int itemIndex = 0; itemIndex < itemNum; itemIndex++)
				{
                    int storeItemId = ppitem.ItemIndexList[itemIndex];

                    foreach (QDataStore qdPlaneAbility in gddStore.Values)
                    {
                        // Only the first store row with a matching StoreItemID is used; the break
                        // below ends the scan for this id.
                        if (qdPlaneAbility.StoreItemID == storeItemId)
                        {
                            // Counts pair with ids by position. An id with no count at its index
                            // adds nothing to the text and only re-sets the quantity already
                            // owned.
                            int res = 0;
                            //使用在reward表里配置好的  因为配置让下载不显示

                            if (itemIndex < ppitem.ItemIndexCount.Length)
                            {
                                res = ppitem.ItemIndexCount[itemIndex];
                                
								textContent += "+" + res.ToString() + qdPlaneAbility.GoodsName;
                            }

                            ItemInfo itemInfo = playInfo.Inventory.FindStoreItem(storeItemId);
                            if (null != itemInfo)
                            {
                                // SetStoreItem receives a total, not a delta: 3 granted on top of
                                // 2 owned writes 5.
                                res = res + itemInfo.Quantity;
                            }
                            
                            // A zero total skips the write, so an unowned item with no configured
                            // count leaves the inventory untouched.
                            if (res != 0)
                            {
                                // The row's ItemGroup, cast to STOREITEM_VALUETYPE, selects the
                                // inventory slot that receives the total.
                                playInfo.Inventory.SetStoreItem((STOREITEM_VALUETYPE)qdPlaneAbility.ItemGroup, res);
                            }

                            break;
                        }
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Grants one pay package. Bronze and Silver unlock a plane, or pay replacement coins when the
    /// player already has an equivalent. Gold adds coins and crystals. For every type, GetGiftItem
    /// then adds the package's store items, and SetSuccessInfo shows the combined text. A missing
    /// PlayerInfo, package entry or PayPackageItem returns without granting or showing anything.
    /// </summary>
    private void GetGift(PACKAGE_TYPE type)
    {
        PlayerInfo playInfo = Global.PlayerInfo;
        if (playInfo == null)
            return;

        // Once set, the plane unlock is replaced by the ReplaceCore coin payout from the matching
        // CouponItemInfo child.
        bool repleaceCore = false;

        // The greeting is 6 characters long. If a branch appends nothing, SetSuccessInfo leaves
        // the popup closed.
        string textContent = "恭喜您获得 ";

        if (m_PayPackageUIManager.PackageDic.ContainsKey(type))
        {
            GameObject go = m_PayPackageUIManager.PackageDic[type];

            PayPackageItem ppitem = go.GetComponent<PayPackageItem>();

            if (null != ppitem)
            {

                switch (type)
                {
                    case PACKAGE_TYPE.Bronze:
                        {
                            // Owning the Bronze package already turns this grant into coins.
                            if (playInfo.IsHaveBronze)
                                repleaceCore = true;

                            //检测是否重复     
                            DataTableType dt = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);
                            QDataPlaneAbility qdPlaneAbilityId = QGameDataMgr.Get.FindPlaneAbilityData(ppitem.PlaneId);
                            if (dt != null && qdPlaneAbilityId != null)
                            {
                                // Scans every plane-ability row for an owned, unlocked main ship
                                // in the same BaseGroup as the package plane. Finding one also
                                // switches to the coin payout.
                                foreach (QDataPlaneAbility qdPlaneAbility in dt.Values)
                                {
                                    MainShipInfo main = playInfo.Inventory.FindMainShipByDataId(qdPlaneAbility.PlaneID);

                                    if (null != main)
                                    {
                                        if (!main.IsLocked)
                                        {
                                            if (qdPlaneAbilityId.BaseGroup == main.Detail.BaseGroup)
                                            {
                                                repleaceCore = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // The unlock needs the package plane to exist in the inventory as a
                            // main ship. If it is absent, no plane is unlocked, no flag is set and
                            // no name is appended.
                            if (!repleaceCore)
                            {
                               
                                MainShipInfo mainship = playInfo.Inventory.FindMainShipByDataId(ppitem.PlaneId);

                                if (mainship != null)
                                {
                                    mainship.IsLocked = false;
                                    mainship.IsBuy = true;
                                    //修复立刻显示改变飞机，但是跳转至其他面板，再回来显示撸撸飞机
                                    if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                    { 
                                           // Resetting the view type while the hangar tab is open
                                           // makes the hangar list include the newly unlocked
                                           // plane.
                                           HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL; 
                                    }
                                    // The flag makes any later Bronze redemption pay coins
                                    // instead.
                                    playInfo.IsHaveBronze = true;   
                                    Global.FavorDataMng.SaveData();//历史遗留

                                    textContent += mainship.Detail.PlaneName;
                                }
                            }
                            else
                            {
                                //修数据      
                                CouponItemInfo replaceCpInfo = ItemsInfo.transform.FindChild(CouponItemInfo.CouponType.CouponBronzeGift.ToString()).gameObject.GetComponent<CouponItemInfo>();
                                // The coin amount comes from the CouponBronzeGift child's
                                // ReplaceCore. It is added to Core and appended to the text.
                                if (null != replaceCpInfo)
                                {
                                    playInfo.Core += replaceCpInfo.ReplaceCore;
                                    textContent = textContent + replaceCpInfo.ReplaceCore.ToString() + " 金币";
                                }
                            }
                        }
                        break;

                    case PACKAGE_TYPE.Silver:
                        {
                            // Owning the Silver package already turns this grant into coins.
                            if (playInfo.IsHaveSilver)
                                repleaceCore = true;

                            DataTableType dt = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);
                            QDataSubAbility qdSubAbility = QGameDataMgr.Get.FindSubAbilityData(ppitem.PlaneId);
                            if (dt != null && qdSubAbility != null)
                            {
                                // Same duplicate check as Bronze, but over sub-ability rows and
                                // owned, unlocked sub ships that share BaseSubID with the package
                                // sub.
                                foreach (QDataSubAbility qd in dt.Values)
                                {
                                    SubShipInfo sub = playInfo.Inventory.FindSubShipByDataId(qd.SubID);

                                    if (null != sub)
                                    {
                                        if (!sub.IsLocked) //未锁定
                                        {
                                            if (qdSubAbility.BaseSubID == sub.Detail.BaseSubID)
                                            {
                                                repleaceCore = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (!repleaceCore)
                            {                                
                                // An existing entry for the package sub is simply unlocked.
                                // Otherwise the else branch below creates one.
                                SubShipInfo sub = playInfo.Inventory.FindSubShipByDataId(ppitem.PlaneId);
                                
                                if (sub != null)
                                {
                                    sub.IsLocked = false;
                                    //修复立刻显示改变飞机，但是跳转至其他面板，再回来显示撸撸飞机
                                    if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                    {
                                        HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
                                    }
                                    playInfo.IsHaveSilver = true;   

                                    textContent += sub.Detail.SubName;
                                }
                                else
                                {
                                    // Before the package sub is added, every owned sub with the
                                    // same BaseSubID is adjusted by its StepUpResult. Those subs
                                    // are all locked at this point, since an unlocked one would
                                    // have triggered the coin payout.
                                    dt = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);
                                    qdSubAbility = QGameDataMgr.Get.FindSubAbilityData(ppitem.PlaneId);

                                    if (dt != null && qdSubAbility != null)
                                    {
                                        foreach (QDataSubAbility qdSub in dt.Values)
                                        {
                                            SubShipInfo newsub = playInfo.Inventory.FindSubShipByDataId(qdSub.SubID);
                                            if (null != newsub)
                                            {
                                                if (qdSubAbility.BaseSubID == newsub.Detail.BaseSubID)
                                                {
                                                    // Lock relocks the sub and resets LevelId to
                                                    // UpgradeBase. Remove deletes it from the inventory
                                                    // by Idx. Reset only resets LevelId. Any other
                                                    // result leaves the sub as it is.
                                                    switch (newsub.Detail.StepUpResult)
                                                    {
                                                        case STEPUP_RESULT_TYPE.Lock:
                                                            {
                                                                newsub.IsLocked = true;
                                                                newsub.LevelId = newsub.Detail.UpgradeBase;
                                                            }
                                                            break;
                                                        case STEPUP_RESULT_TYPE.Remove:
                                                            playInfo.Inventory.RemoveSubShip(newsub.Idx);
                                                            break;
                                                        case STEPUP_RESULT_TYPE.Reset:
                                                            newsub.LevelId = newsub.Detail.UpgradeBase;
                                                            break;
                                                    }
                                                }
                                            }
                                        }

                                        // The new sub takes the next free index from the
                                        // inventory, starts unlocked and sits at the row's
                                        // UpgradeBase level.
                                        SubShipInfo settlesub = new SubShipInfo()
                                        {
                                            Idx = playInfo.Inventory.GetNextIDX(),
                                            Id = qdSubAbility.SubID,
                                            IsLocked = false,
                                            LevelId = qdSubAbility.UpgradeBase,
                                        };

                                        playInfo.Inventory.Add(settlesub);

                                        textContent += qdSubAbility.SubName;

                                        if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                        {
                                            HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
                                        }
                                        playInfo.IsHaveSilver = true;   
                                    }
                                }
                            }
                            else
                            {
                                //修数据    
                                CouponItemInfo replaceCpInfo = ItemsInfo.transform.FindChild(CouponItemInfo.CouponType.CouponSliverGift.ToString()).gameObject.GetComponent<CouponItemInfo>();
                                
                                if (null != replaceCpInfo)
                                {
                                    playInfo.Core += replaceCpInfo.ReplaceCore;
                                    textContent = textContent + replaceCpInfo.ReplaceCore.ToString() + " 金币";
                                }
                            }
                        }
                        break;

                    case PACKAGE_TYPE.Gold:
                        {
                            // Gold has no duplicate check; the package's Core and Crystal amounts
                            // are always added.
                            playInfo.Core += ppitem.Core;
                            playInfo.Crystal += ppitem.Crystal;

                            string str = textContent;
                            textContent = str + ppitem.Core.ToString() + " 金币" + ppitem.Crystal.ToString() + " 钻石";
                        }
                        break;
                }

                string giftItemText = string.Empty;

                // Runs for all three package types after the type-specific grant, so store items
                // are added even when Bronze or Silver paid coins instead of a plane.
                GetGiftItem(ppitem, out giftItemText, textContent);

                SetSuccessInfo(giftItemText);
            }
        }  
    }

    /// <summary>
    /// Grants the CouponFastBomb child's store items, with the same count-plus-owned logic as
    /// GetGiftItem. Its greeting is 5 characters, so a single "+count" entry pushes the text past
    /// SetSuccessInfo's threshold.
    /// </summary>
    private void GetFastBomb()
    {       
        CouponItemInfo cpInfo = ItemsInfo.transform.FindChild(CouponItemInfo.CouponType.CouponFastBomb.ToString()).gameObject.GetComponent<CouponItemInfo>();
        
        if (null != cpInfo)
        {
            
            string textContent = "恭喜您获得";

            PlayerInfo playInfo = Global.PlayerInfo;

            if (playInfo != null)
            {
                int itemNum = cpInfo.ItemIndexList.Length;

                DataTableType gddStore = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
                if (gddStore != null)
                {
                    for (int itemIndex = 0; itemIndex < itemNum; itemIndex++)
                    {
                        int storeItemId = cpInfo.ItemIndexList[itemIndex];

                        foreach (QDataStore qdPlaneAbility in gddStore.Values)
                        {
                            if (qdPlaneAbility.StoreItemID == storeItemId)
                            {
                                int res = 0;
                                //使用在reward表里配置好的  因为配置让下载不显示

                                if (itemIndex < cpInfo.ItemIndexCount.Length)
                                {
                                    res = cpInfo.ItemIndexCount[itemIndex];

                                    textContent += "+" + res.ToString() + qdPlaneAbility.GoodsName;
                                }


                                ItemInfo itemInfo = playInfo.Inventory.FindStoreItem(storeItemId);
                                if (null != itemInfo)
                                {
                                    res = res + itemInfo.Quantity;
                                }

                                if (res != 0)
                                {
                                    playInfo.Inventory.SetStoreItem((STOREITEM_VALUETYPE)qdPlaneAbility.ItemGroup, res);
                                }                  

                                break;
                            }
                        }
                    }
                }
            }


            // Also reached when PlayerInfo or the store table is missing; the bare greeting is
            // then too short to open the popup.
            SetSuccessInfo(textContent);
        }
    }

    /// <summary>
    /// Looks up the billing row for item_index and adds its Cash to Crystal. An unknown index
    /// grants nothing and shows nothing.
    /// </summary>
    private void GetDiamonds(int item_index)
    {
        QDataBilling Result = QGameDataMgr.Get.FindBilling(item_index);
        if(Result != null)
        {
            Global.PlayerInfo.Crystal += Result.Cash;
            string textContent = "恭喜您获得";
            // The text is at least 9 characters (5-character greeting, at least one digit,
            // 3-character suffix), so a diamond grant always opens the popup.
            textContent += Result.Cash + " 钻石";
            SetSuccessInfo(textContent);
        }
    }


    /// <summary>
    /// Refreshes the bottom UI on every call, then fills the label and opens VerifyPanel when the
    /// text is longer than 6 characters.
    /// </summary>
    private void SetSuccessInfo(string textContent)
    {
        QUseNetworkHelper.Get.BottomUIUpdate();

        // Example: a Bronze grant that found no plane and no store items leaves the 6-character
        // greeting unchanged, so the popup stays closed. A plane name appended to it opens the
        // popup.
        if (textContent.Length > 6)
        {
            m_TextLabel.text = textContent;
            VerifyPanel.SetActive(true);
        }
    }

    void OnCloseVerifyPanel()
    {
        VerifyPanel.SetActive(false);
    }

    public void OnCouponSuccess(string featureID)
    {
        // Removing both handlers first limits each OnCouponClick subscription to one grant.
        // Otherwise the delegates would pile up across clicks and one later success would grant
        // several times.
        SkyNetSDKController.RedeemSuccessEvent -= OnCouponSuccess;
        SkyNetSDKController.RedeemFailedEvent -= OnCouponFail;

        // featureID is compared with the names of SkyNet.ProductsEnum values cast from integers.
        // Each matching name runs its own reward branch.
        if (featureID.Equals( ((SkyNet.ProductsEnum)4).ToString()))
        {
            GetFastBomb();
        }

        if (featureID.Equals(((SkyNet.ProductsEnum)5).ToString()))
        {
            GetGift(PACKAGE_TYPE.Bronze );
        }

        if (featureID.Equals(((SkyNet.ProductsEnum)6).ToString()))
        {
            GetGift(PACKAGE_TYPE.Silver );
        }

        if (featureID.Equals(((SkyNet.ProductsEnum)7).ToString()))
        {
            GetGift(PACKAGE_TYPE.Gold );
        }

        if (featureID.Equals(((SkyNet.ProductsEnum)8).ToString()))
        {
            // The three diamond branches differ only in which CouponItemInfo child supplies the
            // billing index passed to GetDiamonds.
            CouponItemInfo cpInfo = ItemsInfo.transform.FindChild(CouponItemInfo.CouponType.CouponFDiamonds.ToString()).gameObject.GetComponent<CouponItemInfo>();
            if (null != cpInfo)
            {
               GetDiamonds(cpInfo.CrystalItemIndex);
            }
        }

        if (featureID.Equals(((SkyNet.ProductsEnum)9).ToString()))
        {
            CouponItemInfo cpInfo = ItemsInfo.transform.FindChild(CouponItemInfo.CouponType.CouponSDiamonds.ToString()).gameObject.GetComponent<CouponItemInfo>();
            if (null != cpInfo)
            {
                GetDiamonds(cpInfo.CrystalItemIndex);
            }
        }

        if (featureID.Equals(((SkyNet.ProductsEnum)10).ToString()))
        {
            CouponItemInfo cpInfo = ItemsInfo.transform.FindChild(CouponItemInfo.CouponType.CouponLDiamonds.ToString()).gameObject.GetComponent<CouponItemInfo>();
            if (null != cpInfo)
            {
                GetDiamonds(cpInfo.CrystalItemIndex);
            }
        }
    }

    public void OnCouponFail(string featureID)
    {
        //reset
        SkyNetSDKController.RedeemSuccessEvent -= OnCouponSuccess;
        // A failure grants nothing and shows no popup; it only removes the subscriptions so the
        // next click starts clean.
        SkyNetSDKController.RedeemFailedEvent -= OnCouponFail;
    }

    public void OnCouponClick()
    {
        //注册回调函数
        SkyNetSDKController.RedeemSuccessEvent += OnCouponSuccess;
        // Subscriptions are made before the view opens, since the result arrives through these
        // events.
        SkyNetSDKController.RedeemFailedEvent += OnCouponFail;

        SkyNet.ShowSkyNetRedeemView();
    }


    /// <summary>
    /// only for debug use
    /// </summary>
    void OnCouponClickTest()
    {
        // Subscribes like OnCouponClick, then sends OnRedeemSuccess to the SDK controller with the
        // name of ProductsEnum value 8, without opening the redeem view.
        SkyNetSDKController.RedeemSuccessEvent += OnCouponSuccess;
        SkyNetSDKController.RedeemFailedEvent += OnCouponFail;

        //任意选择一个领取成功的功能       
        SkyNetSDKController.SharedInstance().SendMessage("OnRedeemSuccess", ((SkyNet.ProductsEnum)8).ToString());
    }

}
