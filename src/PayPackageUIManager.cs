/*
 * Drives the paid-package popup. SetPackage checks whether the player may still buy a package type
 * and shows its panel, OnPackageBuy starts the store purchase for that type, and the store's
 * success event grants the contents through GetPackage and closes the popup. The package_type
 * field set by SetPackage is what OnPackageBuy and GetPackage later act on, so a panel must be
 * opened through SetPackage before buying. GetItem and GetPackage collect granted rewards into
 * REW_List, which the RewardPopMgr callbacks read after the plane reveal. RewardItemInfo only
 * carries reward settings as inspector data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardItemInfo : MonoBehaviour
{
    /// <summary>
    /// Reward kinds, with fixed int values 0 to 3.
    /// </summary>
    public enum REWARD_TYPE : int
    {
        RewardCore = 0, 
        RewardItemOne = 1, 
        RewardItemRandom = 2,
        RewardPlaneOrItemOne = 3
    };

    public int item_index;
    public int item_count;
    public int[] RandomItemIndex;
    
    public REWARD_TYPE Reward_Type;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
};
public class PayPackageUIManager : MonoBehaviour
{
    public GameObject BronzePanel;
    public GameObject SliverPanel;
    public GameObject GoldPanel;
    public GameObject SupremePlanePanel;

    /// <summary>
    /// Package type of the panel last opened by SetPackage. OnPackageBuy picks the product from it
    /// and GetPackage grants from its panel. It stays Bronze until a panel is shown.
    /// </summary>
    private PACKAGE_TYPE package_type = PACKAGE_TYPE.Bronze;
    /// <summary>
    /// Filled in Awake with one panel per package type. ResetInfo hides every value, and SetPackage
    /// and GetPackage look panels up here.
    /// </summary>
    public Dictionary<PACKAGE_TYPE, GameObject> PackageDic = new Dictionary<PACKAGE_TYPE, GameObject>();

    public GameObject BGPanel;
    /// <summary>
    /// Local position of PayPacakgePanel, captured once in Awake.
    /// </summary>
    private Vector3 StartPosition;

    public GameObject PayPacakgePanel;
    public TopMenuEvent topMenu;
    public GameObject Panel_BronzeBuySuccess;    

    /// <summary>
    /// Callback handed to SetPackage, run when the popup is closed through OnBtnClose.
    /// </summary>
    private System.Action ReceiveFun = null;

    /// <summary>
    /// Looked up by name on the first GetPackage call and reused after that.
    /// </summary>
    private RewardPopMgr m_RewardPopMgr = null;
    /// <summary>
    /// Reward entries for the latest grant. They are cleared at the start of GetPackage and read
    /// later by the reward popup callbacks, so they must stay intact until those callbacks run.
    /// </summary>
    private List<RewardPop_ItemPostionMgr.ItemInfo> REW_List = new List<RewardPop_ItemPostionMgr.ItemInfo>(); 

    /// <summary>
    /// Sub-ship id handed to the reward popup together with the Silver callback.
    /// </summary>
    private int OpenRewardPopMgr_BySliver_ID;
    /// <summary>
    /// Main-ship id handed to the reward popup together with the Bronze callback.
    /// </summary>
    private int OpenRewardPopMgr_ByBronze_ID;

    public static PayPackageUIManager instance = null;
    /// <summary>
    /// Returns the cached instance; otherwise the first PayPackageUIManager found in the scene;
    /// otherwise a new GameObject with one added, which has no inspector references set.
    /// </summary>
    public static PayPackageUIManager Get
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(PayPackageUIManager)) as PayPackageUIManager;  //이것은 UNITY3D 1.5이상 버젼

                if (null == instance)
                {
                    GameObject container = new GameObject("PayPackageUIManager");
                    instance = container.AddComponent(typeof(PayPackageUIManager)) as PayPackageUIManager;
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Builds the type-to-panel map and caches the start position and the top menu. Dictionary.Add
    /// throws on a duplicate key, so each PACKAGE_TYPE is added exactly once.
    /// </summary>
    void Awake()
    {
        PackageDic.Add(PACKAGE_TYPE.Bronze, BronzePanel);

        PackageDic.Add(PACKAGE_TYPE.Silver, SliverPanel);

        PackageDic.Add(PACKAGE_TYPE.Gold, GoldPanel);

        PackageDic.Add(PACKAGE_TYPE.SupremePlane, SupremePlanePanel);

        StartPosition = PayPacakgePanel.transform.localPosition;

        // topMenu is looked up in the lobby hierarchy, which replaces any value set in the
        // inspector.
        topMenu = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab").gameObject.GetComponent<TopMenuEvent>();
    }

    // Use this for initialization
    void Start ()
    {
  
    }

    // Update is called once per frame
    void Update ()
    {  
    }

    /// <summary>
    /// Refreshes the crystal package content, but only when the total shop panel is open and its
    /// checked top tab is the crystal shop. A missing bottom menu or CommonBottomMenu component
    /// ends the method early.
    /// </summary>
    public void OnUpdateTotalShop()
    {
        //현재 상점의 패키지 라인에 있다면 패키지 아이템을 업데이트 해준다.
        GameObject btmMenu = GameObject.FindWithTag("UI_CommonBottomMenu");
        if (btmMenu != null)
        {
            CommonBottomMenu cbm = btmMenu.GetComponent<CommonBottomMenu>();
            if (cbm != null)
            {
                if (cbm.TotalShopPanel.activeSelf)
                {
                    //크리스탈 패키지(핫딜) 업데이트
                    GameObject top_grid = cbm.TotalShopPanel.transform.FindChild("TopGrid").gameObject;
                    if (top_grid != null)
                    {
                        ShopTopMenu[] tops = top_grid.gameObject.GetComponentsInChildren<ShopTopMenu>();
                        // Every checked tab is visited, and only those of kind Crystal are
                        // refreshed.
                        foreach (ShopTopMenu topmenu_item in tops)
                        {
                            UICheckbox item_check = topmenu_item.GetComponent<UICheckbox>();
                            if (item_check != null)
                            {
                                if (item_check.isChecked)
                                {
                                    if (topmenu_item.shop_kind == SHOP_KIND.Crystal) //크리스탈 상점인경우
                                    {
                                        topmenu_item.CS_LiBaoMgr.SetLiBao_Content(true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the store's success event. Each of the four package products runs the same sequence:
    /// hide the wait overlay, remove both event handlers, grant through GetPackage, hide the
    /// panels, and refresh the top-menu package button. An ID matching none of the four leaves the
    /// handlers subscribed.
    /// </summary>
    public void OnSkyNetPurchaseSuccess(string featureID)
    {
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_Coins30K.ToString()))
        {
            WaitNetworkMgr.Get.HideForce();
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
            // The grant runs before OnClose. OnClose only hides panels, so package_type still
            // names the bought package.
            GetPackage();
            OnClose();
            if(topMenu)
                topMenu.SetPackageButton();
            return;
        }
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_Coins65K.ToString()))
        {
            WaitNetworkMgr.Get.HideForce();
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
            GetPackage();
            OnClose();
            if (topMenu)
                topMenu.SetPackageButton();
            return;
        }
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_Coins12K.ToString()))
        {
            WaitNetworkMgr.Get.HideForce();
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
            GetPackage();
            OnClose();
            if (topMenu)
                topMenu.SetPackageButton();
            return;
        }
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_SupremePlane.ToString()))
        {
            WaitNetworkMgr.Get.HideForce();
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
            GetPackage();
            OnClose();
            if (topMenu)
                topMenu.SetPackageButton();
            return;
        }
    }

    /// <summary>
    /// Any failure, for any product, removes both handlers and shows the buy-fail message.
    /// </summary>
    public void OnSkyNetPurchaseFailed(string sItemID)
    {
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
        QUseNetworkHelper.Get.ShowBuyFail();
    }

    public void OnPackageBuy()
    {
        // Removing before adding leaves exactly one registration of each handler, even when the
        // buy button is pressed again before a result arrives.
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseSuccess;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;

        // The overlay stays up while the store works; the success path removes it with HideForce.
        WaitNetworkMgr.Get.Show("Payment", false);
        // Product per package type: Bronze→Coins30K, Silver→Coins65K, Gold→Coins12K,
        // SupremePlane→SupremePlane. The success handler matches these same four IDs.
        switch (package_type)
        {
            case PACKAGE_TYPE.Bronze:
                {
                    SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_Coins30K.ToString());
                    Debug.LogError("__buy DAirHunter_BronzeGift");
                }
                break;
            case PACKAGE_TYPE.Silver:
                {
                    SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_Coins65K.ToString());
                    Debug.LogError("__buy AirHunter_SliverGift");
                }
                break;
            case PACKAGE_TYPE.Gold:
                {
                    SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_Coins12K.ToString());
                    Debug.LogError("__buy AirHunter_GoldGift");
                }
                break;
            case PACKAGE_TYPE.SupremePlane:
                {
                    SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_SupremePlane.ToString());
                    Debug.LogError("__buy SupremePlane AirHunter_LDiamonds");
                }
                break;
        }
    }

    public void OnClose()
    {
        ResetInfo();
        
    }

    /// <summary>
    /// Close-button path. It hides the panels; then, if the queue tutorial is unfinished, it marks
    /// that tutorial cancelled and calls the top menu's StartTiroTutorial.
    /// </summary>
    public void OnBtnClose()
    {
        OnClose();

        ///튜토리얼 완료 하지 못햇을경우
        {
            if (!Global.PlayerInfo.isCompQueueTut)
            {
                Global.PlayerInfo.isCancelQueueTut = true;
                topMenu.StartTiroTutorial();
            }
        }

        // When this flag is set, closing offers the Bronze panel and clears the flag. If that
        // panel opens, SetPackage resets ReceiveFun to null, so the stored callback below does not
        // run.
        if(Global.PlayerInfo.isCanClosePackageGold)
        {
            SetPackage(PACKAGE_TYPE.Bronze);
            Global.PlayerInfo.isCanClosePackageGold = false;
        }
        
        if (ReceiveFun != null)
            ReceiveFun();
    }

    /// <summary>
    /// Hides every package panel and the background. It runs before a panel is shown and on every
    /// close.
    /// </summary>
    void ResetInfo()
    {
        foreach(PACKAGE_TYPE type in PackageDic.Keys)
        {
            NGUITools.SetActive(PackageDic[type], false);
        }
        BGPanel.SetActive(false);
    }

    /// <summary>
    /// Returns true when the player may buy this package type. With ishaveJudge false it also shows
    /// the panel, records package_type and stores _ReceiveFun; with ishaveJudge true it only
    /// answers the question. It returns false when there is no player, no panel for the type, no
    /// PayPackageItem on the panel, or the package is already owned. ResetInfo runs first in every
    /// case, so a check-only call still hides the open panel.
    /// </summary>
    public bool SetPackage(PACKAGE_TYPE type, bool ishaveJudge = false ,bool isStoryUI = false ,System.Action _ReceiveFun = null)
    {      
        ResetInfo();

        PlayerInfo Userinfo = Global.PlayerInfo;
        if (Userinfo == null)
            return false;
        bool HaveWard = false;

        if (PackageDic.ContainsKey(type))
        {
            PayPackageItem item = PackageDic[type].GetComponent<PayPackageItem>();
            if (null != item)
            {
		        switch (type)
                {
                    case PACKAGE_TYPE.Bronze:
                        // Bronze is refused if the player owns an unlocked main ship in the same
                        // BaseGroup as the package plane, or, outside the story UI, an unlocked
                        // main ship with a higher Step. Example: package Step 3 and an owned
                        // unlocked ship at Step 4 gives HaveWard true, so the result is false.
                        // With isStoryUI true, only the BaseGroup match counts.
                        if (Userinfo.IsHaveBronze)
                            return false;
                        //전쟁기계, 신속기계 보유 유무
                        DataTableType PlaneData_Type = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);
                        QDataPlaneAbility Item_AbilityData = QGameDataMgr.Get.FindPlaneAbilityData(item.PlaneId);
                        if (PlaneData_Type != null && Item_AbilityData != null)
                        {
                            foreach (QDataPlaneAbility Data in PlaneData_Type.Values)
                            {
                                MainShipInfo mainShipInfo = Userinfo.Inventory.FindMainShipByDataId(Data.PlaneID);
                                // Reset for each ship so that one ship's result never carries over
                                // to the next.
                                HaveWard = false;
                                if (mainShipInfo != null && isStoryUI == false)
                                {
                                    if (mainShipInfo.Detail.Step > Item_AbilityData.Step)
                                        HaveWard = true;
                                    else
                                        HaveWard = false;
                                }
                                if (mainShipInfo != null)
                                {                                  
                                    if (mainShipInfo.IsLocked == false)
                                    {
                                        if (Item_AbilityData.BaseGroup == mainShipInfo.Detail.BaseGroup || HaveWard == true)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case PACKAGE_TYPE.Silver:
                        // Silver applies the same rule to sub ships but compares Step with >=, so
                        // an owned unlocked sub ship of equal Step already blocks it. Example:
                        // package Step 2 and an owned ship at Step 2 gives false.
                        if (Userinfo.IsHaveSilver)
                            return false;
                        //전쟁기계, 신속기계 보유 유무
                        DataTableType SubShipData_Type = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);
                        QDataSubAbility Sub_AbilityData = QGameDataMgr.Get.FindSubAbilityData(item.PlaneId);
                        if (SubShipData_Type != null && Sub_AbilityData != null)
                        {
                            foreach (QDataSubAbility Data in SubShipData_Type.Values)
                            {
                                SubShipInfo subShipInfo = Userinfo.Inventory.FindSubShipByDataId(Data.SubID);
                                HaveWard = false;
                                if (subShipInfo != null && isStoryUI == false)
                                {
                                    if (subShipInfo.Detail.Step >= Sub_AbilityData.Step)
                                        HaveWard = true;
                                    else
                                        HaveWard = false;
                                }
                                if (subShipInfo != null)
                                {
                                    if (subShipInfo.IsLocked == false)
                                    {
                                        if (Sub_AbilityData.BaseSubID == subShipInfo.Detail.BaseSubID || HaveWard == true)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case PACKAGE_TYPE.Gold:
                        // Gold is refused only by the owned flag; no ship check applies.
                        if (Userinfo.IsHaveGold)
                            return false;
                        break;
                    case PACKAGE_TYPE.SupremePlane:
                        // SupremePlane uses the same main-ship rule as Bronze, with its own owned
                        // flag.
                        if(Userinfo.IsHaveSupremePlane)
                            return false;
                        //전쟁기계, 신속기계 보유 유무
                        DataTableType PlaneData_Type1 = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);
                        QDataPlaneAbility Item_AbilityData1 = QGameDataMgr.Get.FindPlaneAbilityData(item.PlaneId);
                        if (PlaneData_Type1 != null && Item_AbilityData1 != null)
                        {
                            foreach (QDataPlaneAbility Data in PlaneData_Type1.Values)
                            {
                                MainShipInfo mainShipInfo = Userinfo.Inventory.FindMainShipByDataId(Data.PlaneID);
                                HaveWard = false;
                                if (mainShipInfo != null && isStoryUI == false)
                                {
                                    if (mainShipInfo.Detail.Step > Item_AbilityData1.Step)
                                        HaveWard = true;
                                    else
                                        HaveWard = false;
                                }
                                if (mainShipInfo != null)
                                {                                  
                                    if (mainShipInfo.IsLocked == false)
                                    {
                                        if (Item_AbilityData1.BaseGroup == mainShipInfo.Detail.BaseGroup || HaveWard == true)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                if(!ishaveJudge)
                {
                    NGUITools.SetActive(PackageDic[type], true);
                    package_type = type;
                    BGPanel.SetActive(true);
                    Vector3 Make_Position = StartPosition;
                    Make_Position.x = 0.0f;

                    // Cleared first so that a callback from an earlier opening never runs for this
                    // one.
                    ReceiveFun = null;

                    if (_ReceiveFun != null )
                        ReceiveFun = _ReceiveFun;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds each listed store item to the inventory. For each index it finds the store-table row
    /// with a matching StoreItemID and takes the count at the same position in ItemIndexCount, or 0
    /// if that array is shorter. It then adds the quantity already owned and writes the total under
    /// the row's ItemGroup. Example: a count of 5 with 10 owned sets 15, while the reward entry
    /// records 5. A total of 0 writes nothing, and an index with no matching row is skipped.
    /// </summary>
    public void GetItem(PayPackageItem ppitem)
    {
        PlayerInfo Userinfo = Global.PlayerInfo;
        if (Userinfo != null)
        {           
            int ItemCount = ppitem.ItemIndexList.Length;

            DataTableType Data_Type = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
            if (Data_Type != null)
            {
                for (int i = 0; i < ItemCount; ++i)
                {
                    int itemindex = ppitem.ItemIndexList[i];

                    foreach (QDataStore Item_data in Data_Type.Values)
                    {
                        if (Item_data.StoreItemID == itemindex)
                        {
                            int item_count = 0;
                            if (i < ppitem.ItemIndexCount.Length)
                            {
                                item_count = ppitem.ItemIndexCount[i];
                            }
                            ItemInfo stInfo = Userinfo.Inventory.FindStoreItem(itemindex);
                            if (stInfo != null)
                            {
                                item_count += stInfo.Quantity;
                            }

                            if (item_count != 0)
                            {
                                Userinfo.Inventory.SetStoreItem((STOREITEM_VALUETYPE)Item_data.ItemGroup, item_count);

                                REW_List.Add(m_RewardPopMgr.SetItemInfo(itemindex, (ppitem.ItemIndexCount[i])));
                            }
                            // Only the first matching store row is used for each index.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants the package named by package_type: store items through GetItem, then ship unlocks for
    /// that type, then Core and Crystal, then UI refreshes. Bronze and SupremePlane act only when
    /// their main ship already exists in the inventory. Core and Crystal are still added at the end
    /// either way.
    /// </summary>
    public void GetPackage()
    {
#region REWARD_POP_MGR_FIND

      if (m_RewardPopMgr == null)
      {
            GameObject RewardPopMgr_P = GameObject.Find("RewardPopMgr");
            if (RewardPopMgr_P != null)
            {
                m_RewardPopMgr = RewardPopMgr_P.GetComponent<RewardPopMgr>();
            }
      }
#endregion

        // Cleared before GetItem adds to it, so each grant shows only its own rewards.
        REW_List.Clear();

        GameObject package = PackageDic[package_type];
        PayPackageItem item = package.GetComponent<PayPackageItem>();
        if (null != item)
        {
            GetItem(item);
            PlayerInfo Userinfo = Global.PlayerInfo;
            if (Userinfo != null)
            {
                switch (item.PackageType)
                {
                    case PACKAGE_TYPE.Bronze:
                        {
                            var plane = Userinfo.Inventory.FindMainShipByDataId(item.PlaneId);
                            if (plane != null)
                            {
                                plane.IsLocked = false;
                                plane.IsBuy = true;
                                Userinfo.IsHaveBronze = true;

                                if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                    HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;

                                // Buying Bronze raises the VIP level to at least 1; a higher level
                                // is kept.
                                if (Userinfo.vipLevel < 1)
                                {
                                    Userinfo.vipLevel = 1;
                                    if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                        HangarUIManager.Get.SetVipInfo();
                                }

                                //페이버 팝업
                                bool[] Favorstate = Global.FavorDataMng.GetStateDataArr();
                                // Only index 1 is examined; it is set to true if it was false.
                                for (int i = 0; i < Favorstate.Length; ++i)
                                {
                                    if (i == 1)
                                    {
                                        if (false == Favorstate[i])
                                        {
                                            Favorstate[i] = true;
                                            break;
                                        }
                                    }
                                }

                                //Queue tutorial플레그
                                Global.PlayerInfo.isBuyBronzeForQueueTut = true;

                                // Reward entries use 0 for core and 1 for crystal as the first
                                // argument to SetItemInfo.
                                if (item.Core > 0)
                                {
                                    REW_List.Add(m_RewardPopMgr.SetItemInfo(0, (item.Core)));
                                }

                                if (item.Crystal > 0)
                                {
                                    REW_List.Add(m_RewardPopMgr.SetItemInfo(1, (item.Crystal)));
                                }

                                OpenRewardPopMgr_ByBronze_ID = item.PlaneId;

                                // The plane reveal opens first. Its callback,
                                // OpenRewardPopMgr_ByBronze, then lists REW_List.
                                m_RewardPopMgr.Open_Plane(RewardPopMgr.EM_RewardPlaneOrSub.Reward_plane , OpenRewardPopMgr_ByBronze_ID , OpenRewardPopMgr_ByBronze);
                            }
                        }
                        break;
                    case PACKAGE_TYPE.Silver:

                        // If the sub ship already exists, it is unlocked and the reveal is
                        // followed by the item list. Otherwise, sub ships with the same base are
                        // resolved by their StepUpResult and a new sub ship is added, with no
                        // reward popup.
                        SubShipInfo findShip = Userinfo.Inventory.FindSubShipByDataId(item.PlaneId);
                        if (findShip != null)
                        {
                            findShip.IsLocked = false;
                            if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
                            Userinfo.IsHaveSilver = true;

                            if (item.Core > 0)
                            {
                                REW_List.Add(m_RewardPopMgr.SetItemInfo(0, (item.Core)));
                            }

                            if (item.Crystal > 0)
                            {
                                REW_List.Add(m_RewardPopMgr.SetItemInfo(1, (item.Crystal)));
                            }

                            OpenRewardPopMgr_BySliver_ID = item.PlaneId;
                            m_RewardPopMgr.Open_Plane(RewardPopMgr.EM_RewardPlaneOrSub.Reward_Sub ,  OpenRewardPopMgr_BySliver_ID ,OpenRewardPopMgr_BySliver);                       

                        }
                        else
                        {
                            //신속기계들 보유 유무를 확인
                            DataTableType SubShipData_Type = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);

                            QDataSubAbility AblityData = QGameDataMgr.Get.FindSubAbilityData(item.PlaneId);
                            if (SubShipData_Type != null && AblityData != null)
                            {
                                foreach (QDataSubAbility Data in SubShipData_Type.Values)
                                {
                                    SubShipInfo SubShipInfo = Userinfo.Inventory.FindSubShipByDataId(Data.SubID);
                                    if (SubShipInfo != null)
                                    {
                                        if (AblityData.BaseSubID == SubShipInfo.Detail.BaseSubID)
                                        {
                                            // Lock locks the ship and resets its level to
                                            // UpgradeBase; Remove drops it from the inventory;
                                            // Reset keeps it but resets its level. Other results
                                            // leave the ship unchanged.
                                            switch (SubShipInfo.Detail.StepUpResult)
                                            {
                                                case STEPUP_RESULT_TYPE.Lock:
                                                    SubShipInfo.IsLocked = true;
                                                    SubShipInfo.LevelId = SubShipInfo.Detail.UpgradeBase;
                                                    break;
                                                case STEPUP_RESULT_TYPE.Remove:
                                                    Userinfo.Inventory.RemoveSubShip(SubShipInfo.Idx);
                                                    break;
                                                case STEPUP_RESULT_TYPE.Reset:
                                                    SubShipInfo.LevelId = SubShipInfo.Detail.UpgradeBase;
                                                    break;                                               
                                            }
                                        }
                                    }
                                }

                                //신속 기계 획득
                                SubShipInfo findInfo = new SubShipInfo();
                                // GetNextIDX supplies the inventory index for the new entry. Id is
                                // the package's SubID, and the level starts at UpgradeBase.
                                findInfo.Idx = Userinfo.Inventory.GetNextIDX();
                                findInfo.Id = AblityData.SubID;
                                findInfo.IsLocked = false;
                                findInfo.LevelId = AblityData.UpgradeBase;
                                Userinfo.Inventory.Add(findInfo);

                                if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                    HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
                                Userinfo.IsHaveSilver = true;
                            }
                        }
                        break;
                    case PACKAGE_TYPE.Gold:
                        Userinfo.IsHaveGold = true;

                        #region Dirty Coding~ ( 상점 갱신 )
                        GameObject btmMenu = GameObject.FindWithTag("UI_CommonBottomMenu");
                        if (btmMenu != null)
                        {
                            CommonBottomMenu cbm = btmMenu.GetComponent<CommonBottomMenu>();
                            if (cbm != null)
                            {
                            }
                        }
                        #endregion

                        if (item.Core > 0)
                        {
                            REW_List.Add(m_RewardPopMgr.SetItemInfo(0 , item.Core));
                        }


                        if (item.Crystal > 0)
                        {
                            REW_List.Add(m_RewardPopMgr.SetItemInfo(1 , item.Crystal));
                         }


                        // Gold has no ship, so the item list opens directly.
                        m_RewardPopMgr.Open_Prop(REW_List);                        

                        break;
                    case PACKAGE_TYPE.SupremePlane:
                        {
                            var plane = Userinfo.Inventory.FindMainShipByDataId(item.PlaneId);
                            if (plane != null)
                            {
                                plane.IsLocked = false;
                                plane.IsBuy = true;
                                Userinfo.IsHaveSupremePlane = true;
                                if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                                    HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;

                                // SupremePlane shows only the plane reveal. Its callback,
                                // CallBack_MsgBox, has an empty body, so REW_List is not listed
                                // for this package.
                                m_RewardPopMgr.Open_Plane(RewardPopMgr.EM_RewardPlaneOrSub.Reward_plane , item.PlaneId, CallBack_MsgBox);
                            }
                        }
                        break;
                }

                // Core and Crystal are added here for every package type; the popups above only
                // received display entries for them.
                Userinfo.Core += item.Core;
                Userinfo.Crystal += item.Crystal;

                QUseNetworkHelper.Get.BottomUIUpdate();
                OnUpdateTotalShop();                

                // While the queue tutorial is unfinished, a Bronze purchase also shows the success
                // panel.
                if (!Global.PlayerInfo.isCompQueueTut)
                {
                    switch (item.PackageType)
                    {
                        case PACKAGE_TYPE.Bronze:
                            Panel_BronzeBuySuccess.SetActive(true);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the queue tutorial from the top menu and hides the Bronze success panel.
    /// </summary>
    private void OnGetBronzeContinue()
    {
        topMenu.StartQueueTutorial();
        Panel_BronzeBuySuccess.SetActive(false);
    }

    private void OnGetFavorPanel(bool isOK)
    {
        if (isOK)
            FavorManager.Get.OnFavorPanelActive(true);
    }

    /// <summary>
    /// Package button handler. It opens the panel for the type set on the button's
    /// PayPackageBtnInfo and ignores SetPackage's result. A null object or a missing component does
    /// nothing.
    /// </summary>
    public void OnPackageBtnReq(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }
        PayPackageBtnInfo item = obj.GetComponent<PayPackageBtnInfo>();
        if (null != item)
        {
            SetPackage(item.package_type);
        }
    }

    /// <summary>
    /// Callback for when the Silver plane reveal ends; it lists the rewards collected in REW_List.
    /// </summary>
    private void OpenRewardPopMgr_BySliver()
    {
              m_RewardPopMgr.Open_Prop(REW_List);
    }

    /// <summary>
    /// Bronze version of the same step, which also passes CallBack_MsgBox.
    /// </summary>
    private void OpenRewardPopMgr_ByBronze()
    {
              m_RewardPopMgr.Open_Prop(REW_List ,CallBack_MsgBox);
    }

    private void CallBack_MsgBox()
    {
    }

}
