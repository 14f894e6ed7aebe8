using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;

// 서버에서 받은 데이터를 처리하는 Singleton 클래스.
// res_ 로 시작하는 함수는 서버에서 Request했을 때 데이터를 받도록 미리 정의된 함수입니다.

public class QUseNetworkHelper : MonoBehaviour
{
    /// <summary>
    /// Text of the most recent group comment request. SendGroupComment writes it just before the
    /// request goes out. Being static, it is shared by every instance and survives the instance
    /// reference being cleared on quit.
    /// </summary>
    public static string lastSendComment;

    /// <summary>
    /// Raised by SendGroupCreate when a group-create request is sent.
    /// </summary>
    public bool sendGroupCreate = false;
    /// <summary>
    /// Copies the accept flag of the last accept-message request, so the choice is still known when
    /// the response arrives.
    /// </summary>
    public bool sendGroupInviteAccept = false;

    /// <summary>
    /// Object that carries the CommonMessageBox used by most handlers. Start overwrites any
    /// inspector value with the object tagged "CommonMessageBox". Handlers call GetComponent on it
    /// each time they need it, so it must be set before the first response handler runs.
    /// </summary>
    public GameObject m_objSystemMassage = null;
    public GameObject m_objNoticeHelper = null;
    public GameObject m_objWebNotice = null;

    /// <summary>
    /// Selects the path taken by the unlock, upgrade, change, store-buy, core-buy and gacha Send
    /// methods: true forwards the request to NetPlayManager; false runs the local branch, which
    /// checks prices, charges Global.PlayerInfo and calls the handler itself.
    /// </summary>
    public bool IsNetWorking = false;	// false = 오프라인 플레이 상태

    /// <summary>
    /// Cached RewardPopMgr. The unlock handlers look it up by the object name "RewardPopMgr" the
    /// first time they need it and reuse it after that.
    /// </summary>
    private RewardPopMgr m_RewardPopMgr;

    /// <summary>
    /// Must carry a PanelPartsManage component; res_equipparts_success passes the equip response to
    /// its ResponseInstallParts.
    /// </summary>
    public GameObject panelPartsManager;
    /// <summary>
    /// Must carry a PanelPartsCombine component; res_combineparts_success passes the combine
    /// response to its ResponseCombine.
    /// </summary>
    public GameObject panelPartsCombine;
    /// <summary>
    /// Gacha result panel. Its GachaResultBefor component holds the ticket flag, the restart flag
    /// and the restart count. SendGachaRandomCapsule and res_gacharesult_success read these to
    /// decide whether to show the wait indicator, whether to send, and how to replay the result.
    /// </summary>
    public GameObject GachaResult;
    public GameObject _wakeUpPopup;

    private bool _didShowWakeUpWelcomePopup;
    private bool _didShowWakeUpReceiverPopup;

    /// <summary>
    /// Text of message 190 formatted with the name of the plane just unlocked.
    /// res_unlock_main_success stores it right before it opens the reward popup.
    /// </summary>
    private string callBack_mainShip_Detail_PlaneName = string.Empty;

    /// <summary>
    /// Backing field for Get. OnApplicationQuit resets it to null.
    /// </summary>
    static QUseNetworkHelper m_instance = null;
    
	/// <summary>
	/// Returns the shared helper. On first use it looks for an existing component in the scene with
	/// FindObjectOfType. If none is found it creates a GameObject named "UseNetworkHelper" and adds
	/// the component, so the getter never returns null while the engine is running.
	/// </summary>
	public static QUseNetworkHelper Get
	{
		get
		{
			if( null == m_instance )
			{
				// Searching first lets an instance placed in a scene, with its inspector
				// references (panels, popups), win over a bare new object.
				m_instance = FindObjectOfType( typeof(QUseNetworkHelper) ) as QUseNetworkHelper;
			
				if( null == m_instance )
				{
					GameObject go = new GameObject( "UseNetworkHelper" );
					m_instance = go.AddComponent( typeof(QUseNetworkHelper) ) as QUseNetworkHelper;
				}
			}
			
			return m_instance;
		}
	}

    /// <summary>
    /// Tells the player how many crystals were added. It force-hides the wait indicator, refreshes
    /// the bottom bar's crystal count from Global.PlayerInfo.Crystal, and formats message 41 with
    /// the added amount. If message 41 is missing, no box is shown.
    /// </summary>
    public void ShowGotCrytalNum(int nChargeCrystal, int nAddCrystal)
    {
        WaitNetworkMgr.Get.HideForce();

        GameObject commonBottomMenu = GameObject.FindWithTag("UI_CommonBottomMenu");
        if (commonBottomMenu != null)
        {
            CommonBottomMenu bottomMenu = commonBottomMenu.GetComponent<CommonBottomMenu>();
            if (bottomMenu != null)
            {
                bottomMenu.UpdateCrystal(Global.PlayerInfo.Crystal);
            }
        }
        
		CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
        
		if( null != sc )
		{
			string strMsg;

			QDataMessage try_Check_Message = null;
			try_Check_Message = QGameDataMgr.Get.FindMessage( 41 );
			if (try_Check_Message != null)
			{
				// The amount gets a prefix of three spaces before formatting; with nAddCrystal 50
				// the placeholder receives "   50".
				strMsg = string.Format( try_Check_Message.Context   , "   " + nAddCrystal);

				sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
			}
		}
    }


    /// <summary>
    /// Force-hides the wait indicator and shows message 18 with three spaces as its format
    /// argument. If message 18 is missing, nothing is shown.
    /// </summary>
    public void ShowBuyOK()
    {
	    WaitNetworkMgr.Get.HideForce();

		CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
		if( null != sc )
		{
            string strMsg;
			QDataMessage try_Check_Message = null;
			try_Check_Message = QGameDataMgr.Get.FindMessage( 18 );
			if (try_Check_Message != null)
			{
				strMsg = string.Format( try_Check_Message.Context   , "   " );
				sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
			}
		}
    }

    /// <summary>
    /// Same pattern as ShowBuyOK, using message 19 for the failure text.
    /// </summary>
    public void ShowBuyFail()
    {
	    WaitNetworkMgr.Get.HideForce();

		CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
		if( null != sc )
		{
            string strMsg;
			QDataMessage try_Check_Message = null;
			try_Check_Message = QGameDataMgr.Get.FindMessage( 19 );
			if (try_Check_Message != null)
			{
				strMsg = string.Format( try_Check_Message.Context   , "   " );
				sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
			}
		}
    }

    /// <summary>
    /// Resolves the message box by tag when the component starts. Inspector assignments to
    /// m_objSystemMassage are therefore replaced, and with null if no object carries the tag.
    /// </summary>
    void Start()
    {
        m_objSystemMassage = GameObject.FindWithTag("CommonMessageBox");
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Clearing the static reference stops Get from handing out a component whose scene is being
    /// torn down; a later Get searches or creates again.
    /// </summary>
    void OnApplicationQuit()
    {
        m_instance = null;
    }
	


	void Init()
	{

	}

   
#region Request

    /// <summary>
    /// Starts login without a network call. It ignores the request, fills RES_AUTH with fixed
    /// strings and flags, and calls res_auth_success at once, so the whole login chain runs inside
    /// this call.
    /// </summary>
    public void SendAuth( REQ_AUTH data )
    {
        RES_AUTH res_auth = new RES_AUTH();

        res_auth.AccessToken = "AccessToken";
        res_auth.GameServer = string.Empty;
        res_auth.Version = "Version";
        res_auth.Coupon = false;
        res_auth.WMGuid = "WMGuid";
        res_auth.WMAuth = "WMAuth";
        res_auth.Notice = null;

        res_auth_success(res_auth);
    }
    
    /// <summary>
    /// Builds the account snapshot from local save data instead of a server reply. Currency,
    /// selected ship indices and item counts come from Global.PlayerInfo, flight lists come from
    /// GetLocalData, most statistics are zero, and the result goes straight to res_init_success.
    /// </summary>
    public void SendInit ( REQ_INIT_V31 data )
	{
        RES_INIT res_init = new RES_INIT();

        res_init.UserID = "sample_user";
        res_init.StarNextSecond = 100;
        res_init.JoinDate = System.DateTime.Today;
        res_init.LastLogin = System.DateTime.Today;
        res_init.HighScoreDate = System.DateTime.Today;
        res_init.Star = 1000;

        // Core, crystal and ship indices are passed back unchanged, so PlayerInfo.OnInit gets the
        // values it already holds.
        res_init.Core = Global.PlayerInfo.Core;
        res_init.Crystal = Global.PlayerInfo.Crystal;
        res_init.MainFlightIDX = Global.PlayerInfo.MainShipIdx;
        res_init.SubFlightIDX = Global.PlayerInfo.SubShipIdx;

        res_init.FriendlyPoint = 0;
        res_init.GroupID = string.Empty;
        res_init.GroupPenalty = System.DateTime.Today;
        res_init.ItemScoreBonus = 0;
        res_init.ItemMagneticShield = Global.PlayerInfo.MagneticRange;
        res_init.ItemRiskControl = Global.PlayerInfo.SaveShield;
        res_init.ItemBossBomb = 0;
        res_init.ItemHyperBooster = 0;
        res_init.ItemBomb = Global.PlayerInfo.BombOn;
        res_init.ItemGigaBooster = 0;
        res_init.ItemSlowTime = Global.PlayerInfo.SlowTime;
        res_init.ItemScoreBonusExpire = 0;
        res_init.ItemMagneticShieldExpire = 0;
        res_init.ItemRiskControlExpire = 0;
        res_init.ItemHyperBoosterExpire = 0;

        res_init.TotalPlayTime = 0;
        res_init.TotalPlayCount = 0;
        res_init.TotalCore = 0;
        res_init.TotalBossKill = 0;
        res_init.TotalKill = 0;
        res_init.TotalInviteCount = 0;
        res_init.HighScore = 0;
        res_init.HighScoreFlight = 0;
        res_init.HighBossKill = 0;
        res_init.HighKill = 0;
        res_init.CoreKing = 0;
        res_init.InviteKing = 0;
        res_init.ProudKing = 0;
        res_init.GoldCardKing = 0;
        res_init.GroupKing = 0;
        res_init.RecentScore = 0;
        res_init.RecentDate = System.DateTime.Today;
        
        // Converts each stored main-flight entry into a MainFlightInfo, field by field.
        List<MainFlightInfo> flights = new List<MainFlightInfo>();

        // The loop bound is the count of MAIN_PLANE_TYPE values, so m_MainFlightInfo must be at
        // least that long. Null slots are skipped, so the list can be shorter: with five enum
        // values and slots 2 and 4 empty, three entries result.
        for (int i = 0; i < Enum.GetValues(typeof(MAIN_PLANE_TYPE)).Length; i++)
        {
            if(Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i] != null)
            {
                MainFlightInfo oneFlight = new MainFlightInfo();
                oneFlight.IDX = Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i].IDX;
                oneFlight.FlightID = Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i].FlightID;
                oneFlight.IsLocked = Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i].IsLocked;
                oneFlight.WeaponLevelID = Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i].WeaponLevelID;
                oneFlight.AbilityLevelID = Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i].AbilityLevelID;
                oneFlight.BombLevelID = Global.PlayerInfo.GetLocalData().m_MainFlightInfo[i].BombLevelID;
                flights.Add(oneFlight);
            }
        }

        res_init.MainFlightInfoList = flights;

        // Same conversion for sub flights, bounded by the count of SUB_TYPE values.
        List<SubFlightInfo> subFlights = new List<SubFlightInfo>();

        for (int i = 0; i < Enum.GetValues(typeof(SUB_TYPE)).Length; i++)
        {
            SubFlightInfo oneSub = new SubFlightInfo();
            // A SubFlightInfo is created on every pass, but only one built from a non-null slot is
            // added to the list.
            if (Global.PlayerInfo.GetLocalData().m_SubFlightInfo[i] != null)
            {
                oneSub.FlightID = Global.PlayerInfo.GetLocalData().m_SubFlightInfo[i].FlightID;
                oneSub.IsLocked = Global.PlayerInfo.GetLocalData().m_SubFlightInfo[i].IsLocked;
                oneSub.IDX = Global.PlayerInfo.GetLocalData().m_SubFlightInfo[i].IDX;
                oneSub.LevelID = Global.PlayerInfo.GetLocalData().m_SubFlightInfo[i].LevelID;
                subFlights.Add(oneSub);
            }
        }

        res_init.SubFlightInfoList = subFlights;

        res_init.MsgCount = 0;
        res_init.ResetDate = System.DateTime.Today;
        res_init.FirstLoginInWeek = false;
        res_init.GradeReward = false;
        res_init.LastRecentScore = 0;

        res_init.GameOption = "1";
        res_init.CheckInCount = 1;
        res_init.CheckInReward = false;

        res_init.AcceptableMsg = false;
        res_init.AcceptableGroup = false;

        res_init.Mission = false;
        res_init.Review = false;

        res_init.LastWeekHighScoreFlight = 0;
        res_init.WeekHighScoreFlight = 0;

        // Boss and enemy ids come from the story stage currently selected, so SendInit depends on
        // nCurrentSelectStoryStageID already being set.
        res_init.BossID = Global.PlayerInfo.GetSpecialStageBossID(Global.PlayerInfo.nCurrentSelectStoryStageID);
        res_init.EnemyID = Global.PlayerInfo.GetSpecialStageEnemyID(Global.PlayerInfo.nCurrentSelectStoryStageID);
        res_init.GetScore = 0;
        res_init.GetCombo = 0;
        res_init.DestroyBossCount = 0;
        res_init.StageLevel = Global.PlayerInfo.stageLevel;

        res_init.Easy_BossID = 0;
        res_init.Easy_EnemyID = 0;
        res_init.Easy_GetScore = 0;
        res_init.Easy_GetCombo = 0;
        res_init.Easy_DestroyBossCount = 0;
        res_init.Easy_StageLevel = 1;

        res_init.WindRunnerReward = -1;
        res_init.GiveFlightReward = -1;

        res_init.IsTutorialReward = true;
        res_init.EasyModeClear = true;
        res_init.NormalModeClear = true;

        res_init.IsEasyModeReward = true;

        res_init.InProgressEvent = null;
        res_init.CompleteEvent = null;

        res_init.MissionList = null;

        res_init.TodayBoss = string.Empty;
        res_init.SeasonBoss = string.Empty;
        res_init.HellModeLevel = 1;

        res_init.Code = string.Empty;

        // The handler runs synchronously, so PlayerInfo is fully initialised when SendInit
        // returns.
        res_init_success(res_init);
    }

    /// <summary>
    /// Shows the indicator under the key "REQ_START"; res_start_success hides the same key once the
    /// scene change has been started.
    /// </summary>
    public void SendStart ( REQ_START_V31 data )
	{
        WaitNetworkMgr.Get.Show("REQ_START", false);
        NetPlayManager.Get.RequestStart( data, res_start_success, res_fail );
	}
    /// <summary>
    /// Builds a warp-start response locally. It sets the item counts from the storage inventory,
    /// the boss and enemy from data.warpstage, and the continue data from the best record for the
    /// current mode level. It sets Warp to 1 and hands the result to res_warp_check_success_local,
    /// which sets the UI and state for the warp run.
    /// </summary>
    public void SendWarpCheckStart(REQ_START_V31 data)
    {
        WaitNetworkMgr.Get.Show("REQ_START", false);
        
        RES_START res_start = new RES_START();

        res_start.Main = data.main;
        res_start.Sub = data.sub;
        res_start.Star = 100;
        res_start.NextStarSec = 120;
        res_start.HashCode = data.GetHashCode().ToString();

        res_start.Crystal = Global.PlayerInfo.Crystal;
        res_start.Core = Global.PlayerInfo.Core;
        res_start.Star = 0;
        res_start.NextStarSec = 120;
        res_start.Main = data.main;
        res_start.Sub = data.sub;
        // FindStoreItemDataQuality returns the stored quantity for each storage item.
        // res_start_success_local then sets the inventory to these same numbers.
        res_start.ItemScoreBonus = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus);
        res_start.ItemMagneticShield = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
        res_start.ItemRiskControl = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
        res_start.ItemHyperBooster = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster);
        res_start.ItemBomb = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);

        res_start.ItemGigaBooster = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster);
        res_start.ItemSlowTime = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);

        res_start.ActiveScoreBonus = false;
        res_start.ActiveMagneticShield = false;
        res_start.ActiveRiskControl = false;
        res_start.ActiveHyperBooster = false;
        res_start.ActiveRiskSensor = false;
        res_start.RandNum = 100;
        // A Warp value of 1 makes the start handler set PlayerInfo.warpMode to true.
        res_start.Warp = 1;

        // ModeLevel indexes PlayerBestContinueInfoForMode, so it must be a valid index into that
        // collection.
        int nMode = SetupDataInfo.Get.ModeLevel;
        
        res_start.BossID = Global.PlayerInfo.GetSpecialStageBossID(data.warpstage);
        res_start.EnemyID = Global.PlayerInfo.GetSpecialStageEnemyID(data.warpstage);
        res_start.GetScore = 0;
        res_start.GetCombo = 0;
        // GetSafty reads the protected value; the best boss-kill count and stage level for the
        // mode become the starting point of the warp run.
        res_start.DestroyBossCount = Global.PlayerInfo.PlayerBestContinueInfoForMode[nMode].bossDestroyCount.GetSafty();
        res_start.StageLevel = Global.PlayerInfo.PlayerBestContinueInfoForMode[nMode].stageLevel.GetSafty();
        res_start.HashCode = Global.PlayerInfo.GetHashCode().ToString();
        res_start.PartsDropList = null;
        res_start.GunnerDropList = null;
        res_start.TodayBoss = "";
        res_start.SeasonBoss = "";

        res_warp_check_success_local(res_start);
    }

    /// <summary>
    /// Forwards the check-in request; the success handler res_checkIn_success has an empty body.
    /// </summary>
    public void SendCheckIn( REQ_CHECKIN data )
	{
        WaitNetworkMgr.Get.Show("RES_CHECKIN", false);
        NetPlayManager.Get.RequestCheckIn( data, res_checkIn_success, res_fail );
	}


	/// <summary>
	/// Unlocks a main ship for currency. Online, NetPlayManager does the work. Offline, it takes
	/// PlayerInfo.CurrentMainShip (not data.flight_idx), fails with 5500 if there is none and 5501
	/// if it is already unlocked, prices it through FindSaleMoney(MainBuy), and charges core or
	/// crystal according to the ship's BuyType. data.flight_idx is only copied into the response,
	/// which tells res_unlock_main_success which inventory ship to unlock.
	/// </summary>
	public void SendUnlockMain( REQ_UNLOCK_MAIN data )
	{
        WaitNetworkMgr.Get.Show("REQ_UNLOCK_MAIN", false);

        // Failures on both paths go to res_fail_Money, which turns codes 723 and 724 into a prompt
        // that opens the core or crystal shop.
        if (true == IsNetWorking)
        {
            NetPlayManager.Get.RequestUnlockMain(data, res_unlock_main_success, res_fail_Money);
        }
        else
		{
			// With no PlayerInfo the offline path does nothing at all: no callback runs and the
			// indicator shown above stays up.
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
                MainShipInfo main = player.CurrentMainShip;
				if( null == main )
				{
					const int error_code = 5500;	
                    res_fail_Money( error_code.ToString(), string.Format( "UnlockMainFlight not exist flight ({0},{1})", 
                                                    player.UserID, data.flight_idx ) );
					return;
				}
				
				if( false == main.IsLocked )
				{
					const int error_code = 5501;	
                    res_fail_Money( error_code.ToString(), string.Format( "UnlockMainFlight already unlocked({0},{1})", 
                                                    player.UserID, data.flight_idx ) );
					return;
				}
				
				// The price comes from the sale table keyed by category and ship id, not from the
				// ship's detail row.
				int price = 0;
                price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, main.Id);

				RES_UNLOCK_MAIN res_unlock_main;
                // Only Core and Crystal are accepted buy types; any other value fails with 5503
                // before any currency is taken.
                switch( main.Detail.BuyType )
				{
				case BUY_TYPE.Core:
					// The check allows an exact balance: with Core 500 and price 500 the purchase
					// goes through and Core becomes 0. Below the price it fails with 723 and
					// nothing is deducted.
					if( player.Core < price )
					{
						const int error_code = 723;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
														player.Core, price ) );
						return;
					}

                    // The deduction comes before the analytics calls and before the response is
                    // built, so the response carries the balance after the purchase. The handler
                    // then writes that same balance back to the player.
                    player.Core -= price;
                    SkyNet.Track_Buy_InGold_Event("Buy " + main.Detail.PlaneName, 1, price);
                    SkyNet.Track360_PurchaseItem_InCore("Buy " + main.Detail.PlaneName, 1, price);

					break;

				case BUY_TYPE.Crystal:
					if( player.Crystal < price )
					{
						const int error_code = 724;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ",
														player.Crystal, price ) );
						return;
					}

                    player.Crystal -= price;
                    SkyNet.Track_Buy_InCrytal_Event("Buy " + main.Detail.PlaneName, 1, price);

					break;

				default:
					{
						const int error_code = 5503;
                        res_fail_Money(error_code.ToString(), string.Format("UnlockMainFlight BuyType Error:({0},{1},{2})", 
                                player.UserID, data.flight_idx, main.Detail.BuyType.ToString()) );
						return;
					}
				}

				// Only balances and the flight index travel in the response. Unlocking, marking
				// the ship bought and selecting it all happen in res_unlock_main_success.
				res_unlock_main 			= new RES_UNLOCK_MAIN();
				res_unlock_main.Core		= player.Core;	
				res_unlock_main.Crystal		= player.Crystal;
				res_unlock_main.FlightIDX	= data.flight_idx;
				res_unlock_main_success( res_unlock_main );
			}
		}
	}
	
	/// <summary>
	/// Sub-ship counterpart of SendUnlockMain. It uses PlayerInfo.CurrentSub and prices from the
	/// SubBuy category. It returns without a callback when no sub is selected, fails with 5551 when
	/// the sub is already unlocked and with 5553 on an unknown buy type, and uses 723 or 724 for
	/// short currency.
	/// </summary>
	public void SendUnlockSub(REQ_UNLOCK_SUB data)
	{
        WaitNetworkMgr.Get.Show("REQ_UNLOCK_SUB", false);

		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestUnlockSub(data, res_unlock_sub_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// find sub info
                SubShipInfo sub = player.CurrentSub;
                // This early return sends no failure callback, so the caller gets no response for
                // this request.
                if (null == sub)
                {
                    return;
                }

                if (false == sub.IsLocked)
                {
					const int error_code = 5551;	
                    res_fail_Money(error_code.ToString(), string.Format( "UnlockMainFlight already unlocked({0},{1})", 
                                                    player.UserID, data.flight_idx ) );
					return;
                }

				// FindSaleMoney looks up the price by category SubBuy and the sub's data id.
				int price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubBuy, sub.Id);
				RES_UNLOCK_SUB res_unlock_sub;
                switch (sub.Detail.BuyType)
				{
				case BUY_TYPE.Core:
					if( player.Core < price )
					{
						const int error_code = 723;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
														player.Core, price ) );
						return;
					}
					
                    player.Core -= price;
                    SkyNet.Track_Buy_InGold_Event("Buy " + sub.Detail.SubName, 1, price);
                    SkyNet.Track360_PurchaseItem_InCore("Buy " + sub.Detail.SubName, 1, price);

					break;
					
				case BUY_TYPE.Crystal:
					if( player.Crystal < price )
					{
						const int error_code = 724;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ",
														player.Crystal, price ) );
						return;
					}

                    player.Crystal -= price;
                    SkyNet.Track_Buy_InCrytal_Event("Buy " + sub.Detail.SubName, 1, price);

					break;
					
				default:
					{
						const int error_code = 5553;
                        res_fail_Money(error_code.ToString(), string.Format("UnlockSubFlight BuyType Error:({0},{1},{2})", 
                                player.UserID, data.flight_idx, sub.Detail.BuyType.ToString()) );
						return;
					}
				}

                res_unlock_sub 				= new RES_UNLOCK_SUB();
				res_unlock_sub.Core			= player.Core;	
				res_unlock_sub.Crystal		= player.Crystal;
				res_unlock_sub.FlightIDX	= data.flight_idx;
				res_unlock_sub_success( res_unlock_sub );
			}
		}
	}
	
	/// <summary>
	/// Upgrades one part of the current main ship for core. Offline, it turns data.upgrade_type
	/// into a UI_UPGRADE_PARTS value. For weapon, bomb or ability it requires the upgrade row for
	/// data.upgrade_id (else 5302) and prices that id in the matching sale category. Only core is
	/// ever charged on this path.
	/// </summary>
	public void SendUpgradeMain( REQ_UPGRADE_MAIN data )
	{
        WaitNetworkMgr.Get.Show("REQ_UPGRADE_MAIN", false);
		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestUpgradeMain(data, res_upgrade_main_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// find main flight.
                MainShipInfo main = player.CurrentMainShip;
                if (null == main)
                {
                    return;
                }

				// check upgrade kind.
				ListItem_Upgrade.UI_UPGRADE_PARTS kind = (ListItem_Upgrade.UI_UPGRADE_PARTS)data.upgrade_type;
				// Any part kind other than the three handled leaves upgrade_result false, so no
				// charge is made and no callback is sent.
				int price = 0;
				bool upgrade_result = false;

				string descPart = string.Empty;
				
				// descPart names the part in the analytics text, for example "Upgrade <plane>
				// eMain_Bomb".
				switch( kind )
				{
				case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Weapon:
                    QDataUpGradeWeapon weapon_row = QGameDataMgr.Get.FindUpgradeWeaponData(data.upgrade_id);
					if( null == weapon_row )
					{
						const int error_code = 5302;	
                        res_fail_Money(error_code.ToString(), string.Format("UpgradeMainFlight UPGRADE_MAIN_ROW. ({0},{1})",
													player.UserID, data.flight_idx ) );
						return;
					}

                    price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainWeapon, data.upgrade_id);
					upgrade_result = true;
					descPart = "eMain_Weapon";
					break;

				case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Bomb:
                    QDataUpGradeBomb bomb_row = QGameDataMgr.Get.FindUpgradeBombData(data.upgrade_id);
					if( null == bomb_row )
					{
						const int error_code = 5302;	
                        res_fail_Money(error_code.ToString(), string.Format("UpgradeMainFlight UPGRADE_MAIN_ROW. ({0},{1})",
													player.UserID, data.flight_idx ) );
						return;
					}
					
                    price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBomb, data.upgrade_id);
					upgrade_result = true;
					descPart = "eMain_Bomb";
					break;

				case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Ability:
                    QDataUpGradeAbility ability_row = QGameDataMgr.Get.FindUpgradeAbilityData(data.upgrade_id);
					if( null == ability_row )
					{
						const int error_code = 5302;	
                        res_fail_Money(error_code.ToString(), string.Format("UpgradeMainFlight UPGRADE_MAIN_ROW. ({0},{1})",
													player.UserID, data.flight_idx ) );
						return;
					}
					
                    price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainAbility, data.upgrade_id);
					upgrade_result = true;
					descPart = "eMain_Ability";
					break;
				}
				

				// Set only when a known part kind matched and its row exists; this is the one
				// point where currency is checked and taken.
				if( true == upgrade_result )
				{
					// With Core 300 and price 350 this fails with 723; the required and current
					// amounts go into the error text, and res_fail_Money shows the shop prompt.
					if( player.Core < price )
					{
						const int error_code = 723;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
														player.Core, price ) );
						return;
					}

                    SkyNet.Track_Buy_InGold_Event("Upgrade " + main.Detail.PlaneName + " " + descPart, 1, price);
                    SkyNet.Track360_PurchaseItem_InCore("Upgrade " + main.Detail.PlaneName + " " + descPart, 1, price);


                    // The deduction comes after the analytics calls and before the response, so
                    // res_upgrade_main_success receives the balance after the purchase and the new
                    // upgrade id.
                    player.Core -= price;


					RES_UPGRADE_MAIN res_upgrade_main 	= new RES_UPGRADE_MAIN();
					res_upgrade_main.Core				= player.Core;	
					res_upgrade_main.FlightIDX 			= data.flight_idx;
					res_upgrade_main.UpgradeID 			= data.upgrade_id;
					res_upgrade_main.UpgradeType 		= data.upgrade_type;
					res_upgrade_main_success( res_upgrade_main );
				}
			}
		}
	}

    /// <summary>
    /// Raises the current main ship to its ManJi state in one purchase. Offline,
    /// HangarUIManager.GetCurrentMainShipManJiInfo supplies the total price and the target weapon,
    /// bomb and ability ids through out parameters. When it returns false the call fails with 5302;
    /// otherwise core is checked and charged, and the three ids are sent to the handler.
    /// </summary>
    public void SendUpgradeMainMax(REQ_UPGRADE_MAIN_MAX data)
    {
        WaitNetworkMgr.Get.Show("REQ_UPGRADE_MAIN_MAX", false);
        if (true == IsNetWorking)
        {
            NetPlayManager.Get.RequestUpgradeMainMax(data, res_upgrade_main_max_success, res_fail_Money);
        }
        else
        {
            PlayerInfo player = Global.PlayerInfo;
            if (null != player)
            {
                // find main flight.
                MainShipInfo main = player.CurrentMainShip;
                if (null == main)
                {
                    return;
                }

                int price = 0;
                int maxUpgradeCnt = 0;
                int weaponId = 0;
                int bombId = 0;
                int abilityId = 0;

                // maxUpgradeCnt is filled by the call but is not used here; only price and the
                // three ids matter on this path.
                if (HangarUIManager.Get.GetCurrentMainShipManJiInfo(out maxUpgradeCnt, out price, out weaponId, out bombId, out abilityId))
                {

                    if (player.Core < price)
                    {
                        const int error_code = 723;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
                                                        player.Core, price));
                        return;
                    }

                    // Core is taken before the response is built, so res.Core is the balance after
                    // payment.
                    player.Core -= price;

                    SkyNet.Track_Buy_InGold_Event("ManJi " + main.Detail.PlaneName, 1, price);
                    SkyNet.Track360_PurchaseItem_InCore("ManJi " + main.Detail.PlaneName, 1, price);


                    RES_UPGRADE_MAIN_MAX res = new RES_UPGRADE_MAIN_MAX();
                    res.Core = player.Core;
                    res.FlightIDX = data.flight_idx;
                    res.AbilityLevelID = abilityId;
                    res.BombLevelID = bombId;
                    res.WeaponLevelID = weaponId;
                    res_upgrade_main_max_success(res);
                }
                else
                {
                    const int error_code = 5302;
                    res_fail_Money(error_code.ToString(), string.Format("UpgradeMainFlight UPGRADE_MAIN_ROW ManJi Failure"));
                    return;
                }
            }
        }
    }
	
	/// <summary>
	/// Upgrades the current sub ship one level. Offline, it requires the QDataUpGradeSub row for
	/// data.upgrade_id (else 5401), prices that id in category SubAbility, and charges core only.
	/// The response returns the new upgrade id, which the handler stores as the sub's LevelId.
	/// </summary>
	public void SendUpgradeSub( REQ_UPGRADE_SUB data )
	{
        WaitNetworkMgr.Get.Show("REQ_UPGRADE_SUB", false);
		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestUpgradeSub(data, res_upgrade_sub_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// find sub flight.
                SubShipInfo sub = player.CurrentSub;
                if (null == sub)
                {
                    return;
                }
				
				// find upgrade data
                QDataUpGradeSub upgrade_row = QGameDataMgr.Get.FindUpgradeSubData(data.upgrade_id);
				// The row is only checked for existence; the price itself comes from the sale
				// table.
				if( null == upgrade_row )
				{
					const int error_code = 5401;	
                    res_fail_Money(error_code.ToString(), string.Format("UpgradeSubFlight UPGRADE_SUB_ROW. ({0},{1})",
													player.UserID, data.flight_idx ) );
					return;
				}
				
				int price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubAbility, data.upgrade_id);
				if( player.Core < price )
				{
					const int error_code = 723;
                    res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
													player.Core, price ) );
					return;
				}

                player.Core -= price;

                SkyNet.Track_Buy_InGold_Event("Upgrade " + sub.Detail.SubName + " eSub_Weapon", 1, price);
                SkyNet.Track360_PurchaseItem_InCore("Upgrade " + sub.Detail.SubName + " eSub_Weapon", 1, price);


				RES_UPGRADE_SUB res_upgrade_sub		= new RES_UPGRADE_SUB();
				res_upgrade_sub.Core				= player.Core;	
				res_upgrade_sub.FlightIDX			= data.flight_idx;
				res_upgrade_sub.UpgradeID			= data.upgrade_id;
				res_upgrade_sub_success( res_upgrade_sub );
				
			}
		}
	}

    /// <summary>
    /// ManJi counterpart for the sub ship. GetCurrentSubShipManJiInfo supplies the price and the
    /// target upgrade id. A false result fails with 5401; otherwise core is charged and the id is
    /// sent to res_upgrade_sub_max_success.
    /// </summary>
    public void SendUpgradeSubMax(REQ_UPGRADE_SUB_MAX data)
    {
        WaitNetworkMgr.Get.Show("REQ_UPGRADE_SUB_MAX", false);
		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestUpgradeSubMax(data, res_upgrade_sub_max_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// find sub flight.
                SubShipInfo sub = player.CurrentSub;
                if (null == sub)
                {
                    return;
                }

				int price = 0;
                int levelId = 0;
                int upgradeId = 0;
                // levelId is filled by the call but not sent; the response carries only upgradeId.
                if (HangarUIManager.Get.GetCurrentSubShipManJiInfo(out levelId, out price, out upgradeId))
                {
                    if (player.Core < price)
                    {
                        const int error_code = 723;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
                                                        player.Core, price));
                        return;
                    }

                    player.Core -= price;

                    SkyNet.Track_Buy_InGold_Event("ManJi " + sub.Detail.SubName, 1, price);
                    SkyNet.Track360_PurchaseItem_InCore("ManJi " + sub.Detail.SubName, 1, price);

                    RES_UPGRADE_SUB_MAX res = new RES_UPGRADE_SUB_MAX();
                    res.Core = player.Core;
                    res.FlightIDX = data.flight_idx;
                    res.UpgradeID = upgradeId;
                    res_upgrade_sub_max_success(res);
                }
                else
                {
                    const int error_code = 5401;
                    res_fail_Money(error_code.ToString(), string.Format("UpgradeSubFlight ManJi Error"));
                    return;
                }
			}
		}
	}

	/// <summary>
	/// Changes the current main ship into one of its step-up planes. Offline, the current ship must
	/// be at max level (5205), and data.change_id must equal StepUpPlane[0] or [1], priced by
	/// MainUp1 or MainUp2 (5206 if neither matches or the price is below 1). The target needs both
	/// a plane ability row and an inventory ship of that data id (5202), and crystal must cover the
	/// price (724). The response names the old ship's fate and describes the new flight.
	/// </summary>
	public void SendChangeMain( REQ_CHANGE_MAIN data )
	{
        WaitNetworkMgr.Get.Show("REQ_CHANGE_MAIN", false);
		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestChangeMain(data, res_change_main_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// find main flight.
                MainShipInfo main = player.CurrentMainShip;
				if( null == main )
				{
					return;
				}
				
                // check max level.
                if (false == main.IsMaxLevel)
                {
                    const int error_code = 5205;
                    res_fail_Money(error_code.ToString(), string.Format("ChangeMainFlight IsMaxLevel. ({0},{1})",
                                                        player.UserID, data.flight_idx ) );
                    return;
                }
				

				// check step up type
                STEPUP_TYPE stepup_1 = main.Detail.StepUPType[0];
                STEPUP_TYPE stepup_2 = main.Detail.StepUPType[1];
				bool isStepUpCost = false;
				int price = 0;
				
				
				// Both step-up slots are read, so StepUpPlane must hold at least two entries. When
				// change_id matches both, the MainUp2 price from the second test replaces the
				// first.
				if (Equals(data.change_id, main.Detail.StepUpPlane[0]))
				{
					isStepUpCost = true;
					price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp1, main.Id);
				}
				
				if (Equals(data.change_id, main.Detail.StepUpPlane[1]))
				{
					isStepUpCost = true;
					price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp2, main.Id);
				}
				
				// The price floor of 1 treats a missing or zero sale entry the same as an invalid
				// target, so a free step-up never passes.
				if (false == isStepUpCost || price < 1)
				{
					const int error_code = 5206;	
                    res_fail_Money(error_code.ToString(), string.Format("ChangeMainFlight UPGRADE_MAIN_UPGRADEIDX. ({0},{1},{2})",
													player.UserID, data.flight_idx, data.change_id ) );
					return;
				}
				
				
				// Unlike the sub change, the target plane must already exist in the inventory; its
				// Idx becomes the new flight's IDX.
				QDataPlaneAbility upgrade_main_row = QGameDataMgr.Get.FindPlaneAbilityData( data.change_id );
				MainShipInfo change_main_temp = player.Inventory.FindMainShipByDataId( data.change_id );
				if( null == upgrade_main_row || null == change_main_temp )
				{
					const int error_code = 5202;	
                    res_fail_Money(error_code.ToString(), string.Format("ChangeMainFlight UPGRADE_MAIN_ROW, Upgrade Not exist.({0},{1},{2})",
													player.UserID, data.flight_idx, data.change_id ) );
					return;
				}
				
				
				// The crystal check comes after every data check, so a shortage is only reported
				// for a target that is otherwise valid.
				if( player.Crystal < price )
				{
					const int error_code = 724;
                    res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ",
													player.Crystal, price ) );
					return;
				}


                SkyNet.Track_Buy_InCrytal_Event(main.Detail.PlaneName + " -> " + change_main_temp.Detail.PlaneName, 1, price);

				

				// step_up_result_type
				bool is_stepup_del_main  = false;
				bool is_stepup_lock_main = false;
				bool is_stepup_reset_main = false;
			    int newLeftIDX = 0;
			    int newRightIDX = 0;

			    // Carries the installed parts over to the new plane: index 0 becomes the left part
			    // and index 1 the right part, later slots are ignored, and an absent slot stays 0.
			    // The handler installs only ids above 0.
			    for (int i = 0; i < main.InstalledPartsCount(); i++)
			    {
			        if (i == 0)
			        {
			            newLeftIDX = ((PartsAbilityInfo)main.installedParts[i]).Id;
			        }
			        if (i == 1)
			        {
			            newRightIDX = ((PartsAbilityInfo)main.installedParts[i]).Id;
			        }
			    }

			    // StepUpResult decides what happens to the old ship: Lock, Remove or Reset. Any
			    // other value leaves the three index fields at 0.
			    switch( main.Detail.StepUpResult )
				{
				case STEPUP_RESULT_TYPE.Lock:
					is_stepup_lock_main = true;
					break;
					
				case STEPUP_RESULT_TYPE.Remove:
					is_stepup_del_main = true;
					break;
					
				case STEPUP_RESULT_TYPE.Reset:
					is_stepup_reset_main = true;
					break;
				}
				
				// Exactly one of DelFIDX, LockIDX and ResetIDX carries data.flight_idx; the other
				// two stay 0 so the handler finds only one old ship to process.
				RES_CHANGE_MAIN res_change_main = new RES_CHANGE_MAIN();
                res_change_main.DelFIDX = 0;
                res_change_main.LockIDX = 0;
			    res_change_main.ResetIDX = 0;

                if ( is_stepup_lock_main )
                {
                    res_change_main.LockIDX = data.flight_idx;
                }
			    if (is_stepup_del_main)
			    {
                    res_change_main.DelFIDX = data.flight_idx;
			    }
                if (is_stepup_reset_main)
                {
                    res_change_main.ResetIDX = data.flight_idx;
                }

				// Crystal is taken after the result flags are set and before the balances are
				// copied, so the response holds the amount after payment.
				player.Crystal -= price;

				res_change_main.Core		= player.Core;
				res_change_main.Crystal		= player.Crystal;
				
                // The new flight starts with weapon, bomb and ability all at the plane's
                // UpgradeBase level, unlocked, and holding the carried parts.
                var NewFlight = new MainFlightInfo();
                NewFlight.IsLocked = false;
                NewFlight.AbilityLevelID = upgrade_main_row.UpgradeBase;
                NewFlight.BombLevelID = upgrade_main_row.UpgradeBase;
                NewFlight.WeaponLevelID = upgrade_main_row.UpgradeBase;
                NewFlight.FlightID = upgrade_main_row.PlaneID;
                NewFlight.IDX = change_main_temp.Idx;
                NewFlight.leftparts = newLeftIDX;
                NewFlight.rightparts = newRightIDX;

                NewFlight.CreateTime = DateTime.Now;

                res_change_main.NewFlight = NewFlight;
				
				res_change_main_success( res_change_main );
			}
		}
	}
	
	/// <summary>
	/// Changes the current sub into its single step-up sub. Offline, the checks run in this order:
	/// target row exists (5252), target sub not already owned (5251), current sub at max level
	/// (5256), change_id equal to StepUpSub (5255), SubUp price at least 1 (5253), enough crystal
	/// (724). Only then is crystal taken and a new sub entry described.
	/// </summary>
	public void SendChangeSub( REQ_CHANGE_SUB data )
	{
        WaitNetworkMgr.Get.Show("REQ_CHANGE_SUB", false);
		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestChangeSub(data, res_change_sub_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// find sub flight.
                SubShipInfo sub = player.CurrentSub;
                if (null == sub)
                {
                    return;
                }


				QDataSubAbility upgrade_sub_row = QGameDataMgr.Get.FindSubAbilityData( data.change_id );
				if( null == upgrade_sub_row )
				{
					const int error_code = 5252;	 
                    res_fail_Money(error_code.ToString(), string.Format("ChangeSubFlight flight row not found. ({0},{1})",
													player.UserID, data.flight_idx ) );
					return;
				}
				
				// The reverse of the main-ship rule: a sub of the target id must not already be in
				// the inventory, because the handler adds the new sub as a fresh entry.
				SubShipInfo change_sub_temp = player.Inventory.FindSubShipByDataId( data.change_id );
				if( null != change_sub_temp )
				{
					const int error_code = 5251;	
                    res_fail_Money(error_code.ToString(), string.Format("ChangeSubFlight already exist mainflight . ({0},{1},{2})",
													player.UserID, data.flight_idx, data.change_id ) );
					return;
				}
				
				
				if (!sub.IsMaxLevel)
                {
                    const int error_code = 5256;
                    res_fail_Money(error_code.ToString(), string.Format("ChangeSubFlight MaxUpgradeSub. ({0},{1})",
															player.UserID, data.flight_idx ) );
					return;
				}
				
                if (!Equals(data.change_id, sub.Detail.StepUpSub))
                {
                    const int error_code = 5255;
                    res_fail_Money(error_code.ToString(), string.Format("ChangeSubFlight MaxUpgradeBomb. ({0},{1})",
															player.UserID, data.flight_idx ) );
					return;
				}

				// The price is keyed by the current sub's id in category SubUp; a result below 1
				// means no step-up sale exists for it.
				int price = 0;
                price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubUp, sub.Id);
				if( price < 1 )
				{
					const int error_code = 5253;	
                    res_fail_Money(error_code.ToString(), string.Format("ChangeSubFlight UPGRADE_MAIN_UPGRADEIDX. ({0},{1},{2})",
													player.UserID, data.flight_idx, data.change_id ) );
					return;
				}

                if (player.Crystal < price)
                {
                    const int error_code = 724;
                    res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ",
                                                    player.Crystal, price));
                    return;
                }

                SkyNet.Track_Buy_InCrytal_Event(sub.Detail.SubName + " -> " + upgrade_sub_row.SubName, 1, price);


				RES_CHANGE_SUB res_change_sub = new RES_CHANGE_SUB();

                SubFlightInfo changer = new SubFlightInfo();

                player.Crystal -= price;
                res_change_sub.Crystal = player.Crystal;
			    res_change_sub.Core = player.Core;
			    res_change_sub.LockIDX = 0;
			    res_change_sub.DelFIDX = 0;
			    res_change_sub.ResetIDX = 0;
				
				// Same fate rule as the main change: the matching index field gets data.flight_idx
				// and the other two stay 0.
				switch( sub.Detail.StepUpResult )
				{
				case STEPUP_RESULT_TYPE.Lock:
				    res_change_sub.LockIDX = data.flight_idx;
					break;
					
				case STEPUP_RESULT_TYPE.Remove:
                    res_change_sub.DelFIDX = data.flight_idx;
				    break;
					
				case STEPUP_RESULT_TYPE.Reset:
                    res_change_sub.ResetIDX = data.flight_idx;
					break;
				}

				changer.FlightID    = upgrade_sub_row.SubID;
				changer.LevelID	    = upgrade_sub_row.UpgradeBase;
				// A fresh inventory index comes from GetNextIDX, so the new sub does not reuse the
				// index of the old one, which may be locked, removed or reset.
				changer.IDX         = player.Inventory.GetNextIDX();
                changer.IsLocked    = upgrade_sub_row.IsLock;

                changer.CreateTime = DateTime.Now;

				res_change_sub.NewFlight	= changer;
				
				res_change_sub_success( res_change_sub );
			}
		}
	}
	
	/// <summary>
	/// Buys core with crystal. This method shows no wait indicator. Offline, it parses store_item
	/// as an integer id, fails with 160 if the store row is missing, and charges the row's Price in
	/// crystal whatever PriceType says. It returns the new core total without touching player.Core
	/// itself; res_buy_core_item_success takes the difference to display the gain.
	/// </summary>
	public void SendBuyCoreItem( REQ_BUY_ITEM data )
	{
		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestBuyCoreItem(data, res_buy_core_item_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
				// int.Parse throws FormatException on a non-numeric store_item; nothing here
				// catches it.
				QDataStore store_row = QGameDataMgr.Get.FindStoreData( int.Parse(data.store_item) );
				if( null == store_row )
				{
					const int error_code = 160;	
                    res_fail_Money(error_code.ToString(), string.Format("Error BuyCore TB_Store row null. ({0},{1})", data.userid, data.store_item));
					return;
				}
				
				int price = store_row.Price;
                int nov_dc_count = 0;
                // For store item "203" while Nov_DisCount_Gold is false, an extra amount of
                // Nov_DisCount minus TotalCount is added. With TotalCount 1000 and Nov_DisCount
                // 1300 the extra is 300, so the player gains 1300 in total.
                if (data.store_item == "203" && !Global.PlayerInfo.Nov_DisCount_Gold)
                {
                    nov_dc_count = store_row.Nov_DisCount - store_row.TotalCount;
                }

				if( player.Crystal < price )
				{
					const int error_code = 724;
                    res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ",
													player.Crystal, price ) );
					return;
				}
				
				player.Crystal -= price;

			    RES_BUY_CORE_ITEM res_buy_item;
                res_buy_item = new RES_BUY_CORE_ITEM();
				// The response's Core is the current core plus the row's TotalCount plus any extra
				// from the "203" rule; the handler assigns it and reports the difference.
				res_buy_item.Core		= player.Core + store_row.TotalCount + nov_dc_count;
				res_buy_item.Crystal	= player.Crystal;
				res_buy_item.StoreItem	= int.Parse(data.store_item);

				res_buy_core_item_success( res_buy_item );
			}
		}
	}
	
	/// <summary>
	/// Buys a store item. Offline, it parses the id, requires the store row (160), and charges in
	/// the row's PriceType: core checked with 723, crystal with 724, any other type fails with 600.
	/// Count in the response is the new total the player should own, which the handler assigns
	/// outright.
	/// </summary>
	public void SendBuyStoreItem( REQ_BUY_ITEM data )
	{
        WaitNetworkMgr.Get.Show("StoreBuy", false);

		if( true == IsNetWorking )
		{
            NetPlayManager.Get.RequestBuyStoreItem(data, res_buy_store_item_success, res_fail_Money);
		}
		else
		{
			PlayerInfo player = Global.PlayerInfo;
			if( null != player )
			{
                QDataStore store_row = QGameDataMgr.Get.FindStoreData(int.Parse(data.store_item));
				if( null == store_row )
				{
					const int error_code = 160;	
                    res_fail_Money(error_code.ToString(), string.Format("Error BuyStoreItem TB_Store row null. ({0},{1})", data.userid, data.store_item));
					return;
				}
				
				int price = store_row.Price;

				// The shortage checks come before any deduction, so a failed purchase leaves both
				// balances unchanged.
				switch( store_row.PriceType )
				{
				case BUY_TYPE.Core:
					if( player.Core < price )
					{
						const int error_code = 723;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough core Now:{0}, Req:{1} ",
													player.Core, price ) );
						return;
					}

                    player.Core -= price;
                    SkyNet.Track_Buy_InGold_Event(store_row.GoodsName, 1, price);
                    SkyNet.Track360_PurchaseItem_InCore(store_row.GoodsName, 1, price);

					break;

				case BUY_TYPE.Crystal:
					if( player.Crystal < price )
					{
						const int error_code = 724;
                        res_fail_Money(error_code.ToString(), string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ",
													player.Crystal, price ) );
						return;
					}

                    player.Crystal -= price;
                    SkyNet.Track_Buy_InCrytal_Event(store_row.GoodsName, 1, price);

					break;

				default:
					{
						const int error_code = 600;	
                        res_fail_Money(error_code.ToString(), 
											string.Format("BuyStoreItem Update Error - price_type. [user_id:{0},price:{1},price_type{2}]",
																		 data.userid, price, store_row.PriceType) );
						return;
					}
				}
				
				// The new total is the row's TotalCount plus the quantity already held. With 3
				// owned and a row of 5 the response carries 8; with nothing owned it carries 5.
				int total_count = store_row.TotalCount;
                ItemInfo temp_item = player.Inventory.FindStoreItem(store_row.StoreItemID);
				if( null != temp_item )
				{
					total_count += temp_item.Quantity;
				}

				RES_BUY_STORE_ITEM res_buy_item;
				res_buy_item 			= new RES_BUY_STORE_ITEM();
				res_buy_item.Core		= player.Core;	
				res_buy_item.Crystal	= player.Crystal;
				res_buy_item.StoreItem	= int.Parse( data.store_item );
				res_buy_item.Count		= total_count;
                res_buy_store_item_success(res_buy_item);
			}
		}
	}

    public void SendBuyDaZhao_InGame(REQ_BUY_ITEM data)
    {
    }

    /// <summary>
    /// Always goes online, whatever IsNetWorking says, and reports the result through
    /// res_buy_store_item_success_NormalBome so the in-game slow-time counter is updated.
    /// </summary>
    public void SendBuyNormalBome_InGame(REQ_BUY_ITEM data)
    {
        NetPlayManager.Get.RequestBuyStoreItem(data, res_buy_store_item_success_NormalBome, res_fail_Money);
    }

    /// <summary>
    /// Applies the core value carried in the request itself, with no round trip, and then runs the
    /// next-plane delegate of the in-game continue flow if one is set.
    /// </summary>
    public void SendGoldContinue_NextPlane(REQ_RELAYGAME data)
    {
        Global.PlayerInfo.Core = data.Core;
        if (Global.PlayerInfo.GameInfo.BuyFuHuoNextPlaneInGame != null)
        {
            Global.PlayerInfo.GameInfo.BuyFuHuoNextPlaneInGame();
        }
    }
    /// <summary>
    /// Runs only the YuanJi delegate, if one is set; unlike the next-plane variant it leaves core
    /// unchanged.
    /// </summary>
    public void SendGoldContinue_YuanJi(REQ_RELAYGAME data)
    {
        if (Global.PlayerInfo.GameInfo.BuyFuHuoYuanJiInGame != null)
        {
            Global.PlayerInfo.GameInfo.BuyFuHuoYuanJiInGame();
        }
    }

    public void res_buy_store_item_success_UseDaZhaoDelegate(RES_BUY_STORE_ITEM res_buy_item)
    {
    }

	/// <summary>
	/// Star and period item purchases always go online, show no indicator, and send failures to
	/// res_fail_Money.
	/// </summary>
	public void SendBuyStarItem( REQ_BUY_ITEM data )
	{
		NetPlayManager.Get.RequestBuyStarItem(data, res_buy_star_item_success, res_fail_Money);
	}

    public void SendBuyPeriodItem( REQ_BUY_ITEM data )
	{
		NetPlayManager.Get.RequestBuyPeriodItem( data, res_buy_period_item_success, res_fail_Money );
	}

    /// <summary>
    /// The "REQ_INVITE" indicator is hidden either in res_invite_success or, when an invite
    /// milestone triggers a message-list reload, in res_list_msg_invite_success.
    /// </summary>
    public void SendInvite(REQ_INVITE data)
    {
		WaitNetworkMgr.Get.Show("REQ_INVITE", false);
		NetPlayManager.Get.RequestInvite( data, res_invite_success, res_fail );
    }
	
	/// <summary>
	/// Full message-list refresh. Its handler drops undefined message types and hides
	/// "REQ_LIST_MSG".
	/// </summary>
	public void SendListMsg( REQ_LIST_MSG_V31 data )
	{
		WaitNetworkMgr.Get.Show("REQ_LIST_MSG", false);
		NetPlayManager.Get.RequestListMsg( data, res_list_msg_success, res_fail );
	}
    /// <summary>
    /// Login-chain variant with no indicator. Its handler goes on to load group info or the friend
    /// scores.
    /// </summary>
    public void SendListMsg_Login(REQ_LIST_MSG_V31 data)
    {
        NetPlayManager.Get.RequestListMsg(data, res_list_msg_login_success, res_fail);
    }
    /// <summary>
    /// Variant used after invite milestones. Its handler hides the "REQ_INVITE" indicator left open
    /// by SendInvite.
    /// </summary>
    public void SendListMsg_Invite(REQ_LIST_MSG_V31 data)
    {
        NetPlayManager.Get.RequestListMsg(data, res_list_msg_invite_success, res_fail);
    }

    /// <summary>
    /// Records the accept choice before sending, so the decision stays readable while the request
    /// is in flight.
    /// </summary>
    public void SendAcceptMsg( REQ_ACCEPT_MSG data )
    {
		WaitNetworkMgr.Get.Show("REQ_ACCEPT_MSG", false);
		sendGroupInviteAccept = data.accept;
		NetPlayManager.Get.RequestAcceptMsg( data, res_accept_msg_success, res_fail );
    }
	
	/// <summary>
	/// Same request with no indicator. Its handler also reloads the mailbox through
	/// RefreshMailingList.
	/// </summary>
	public void SendAcceptMsgWithWakeupPackage( REQ_ACCEPT_MSG data )
    {
		sendGroupInviteAccept = data.accept;
		NetPlayManager.Get.RequestAcceptMsg( data, res_accept_msg_success_wakeup_package, res_fail );
    }

    /// <summary>
    /// No indicator is shown here, yet the success handler hides the key "Payment".
    /// </summary>
    public void SendPayMent( REQ_PAYMENT data )
    {
        Debug.Log("Payment Log Send");
        NetPlayManager.Get.RequestPayment(data, res_payment_success, res_fail);
    }

    //LD 상품 결제시 사용되는 Send
    public void SendPayMent_LD(REQ_PAYMENT_LD data_ld)
    {
        Debug.Log("Payment by LD Log Send");
        // Failures go to res_fail_payment, which only logs and hides the "Payment" key, with no
        // message box.
        NetPlayManager.Get.RequestPayment_LD(data_ld, res_payment_success_ld, res_fail_payment);
    }

    public void SendSendStar( REQ_SEND_STAR data )
    {
		WaitNetworkMgr.Get.Show("REQ_SEND_STAR", false);
		NetPlayManager.Get.RequestSendStar(data, res_send_star_success, res_fail);
    }
	
	/// <summary>
	/// Leave, select, gift box, decompose and invited-list requests are forwarded without an
	/// indicator. Only leave and invited-list have handlers that do any work.
	/// </summary>
	public void SendLeave( REQ_LEAVE data )
    {
		NetPlayManager.Get.RequestLeave(data, res_leave_success, res_fail);
    }

	public void SendSelect( REQ_SELECT data )
	{
		NetPlayManager.Get.RequestSelect(data, res_select_success, res_fail);
	}

	public void SendGiftBox( REQ_GIFTBOX data )
	{
		NetPlayManager.Get.RequestGiftbox(data, res_giftbox_success, res_fail);
	}

	public void SendDecompose( REQ_DECOMPOSE data )
	{
		NetPlayManager.Get.RequestDecompose(data, res_decompose_success, res_fail);
	}

	public void SendInvitedList( REQ_INVITED_LIST data )
	{
		NetPlayManager.Get.RequestInvitedList(data, res_invited_list_success, res_fail);
	}

	/// <summary>
	/// Shows "REQ_OPTION"; res_option_success hides it after storing the two acceptance flags.
	/// </summary>
	public void SendOption( REQ_OPTION data )
	{
		WaitNetworkMgr.Get.Show("REQ_OPTION", false);
		NetPlayManager.Get.RequestOption(data, res_option_success, res_fail);
	}

	/// <summary>
	/// Shows "REQ_GROUP_CREATE". This key is hidden by res_group_create when no group id comes
	/// back, or after the follow-up group info request otherwise.
	/// </summary>
	public void SendGroupCreate( REQ_GROUP_CREATE data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_CREATE", false);
		sendGroupCreate = true;
		NetPlayManager.Get.RequestGroupCreate(data, res_group_create, res_fail);
	}

	public void SendGroupInvite( REQ_GROUP_INVITE data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_INVITE", false);
		NetPlayManager.Get.RequestGroupInvite(data, res_group_invite, res_fail);
	}

    /// <summary>
    /// Guards SendGroupInfo against overlapping calls. It is set when a request goes out and
    /// cleared only in res_group_info.
    /// </summary>
    bool sendgroupinfo = false;
	public void SendGroupInfo( REQ_GROUP_INFO data )
	{
        // While an earlier group-info request is pending, later calls return here silently,
        // without an indicator or a callback.
        if (sendgroupinfo) return;
        sendgroupinfo = true;
		WaitNetworkMgr.Get.Show("REQ_GROUP_INFO", false);
		NetPlayManager.Get.RequestGroupInfo(data, res_group_info, res_group_info_fail);
	}

    /// <summary>
    /// Both the success and the failure handler go on to send SendGroupResult. A failure clears the
    /// stored group data first.
    /// </summary>
    public void SendGroupInfo_tapActive(REQ_GROUP_INFO data)
    {
        WaitNetworkMgr.Get.Show("REQ_GROUP_INFO_TAPACTIVE", false);
        NetPlayManager.Get.RequestGroupInfo(data, res_group_info_tapactive, res_group_info_tapactive_fail);
    }

    /// <summary>
    /// The in-game variant hides "REQ_GROUP_INFO_GAME" on success and on failure, and on failure
    /// also clears the group data.
    /// </summary>
    public void SendGroupInfo_Game( REQ_GROUP_INFO data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_INFO_GAME", false);
        NetPlayManager.Get.RequestGroupInfo( data, res_group_info_game, res_group_info_game_fail );
	}

    /// <summary>
    /// Login-chain variant with no indicator. Both outcomes continue with the friend-score request,
    /// so login goes on even when group info cannot be loaded.
    /// </summary>
    public void SendGroupInfo_Login( REQ_GROUP_INFO data )
	{
        NetPlayManager.Get.RequestGroupInfo(data, res_group_info_login, res_group_info_login_fail);
	}

    /// <summary>
    /// Used after a successful create. Its handler hides the "REQ_GROUP_CREATE" key shown by
    /// SendGroupCreate.
    /// </summary>
    public void SendGroupInfo_create( REQ_GROUP_INFO data )
	{
        NetPlayManager.Get.RequestGroupInfo(data, res_group_info_create, res_fail);
	}

    public void SendGroupInfo_acceptmsg( REQ_GROUP_INFO data )
	{
        WaitNetworkMgr.Get.Show("REQ_GROUP_INFO_ACCEPTMSG", false);
        NetPlayManager.Get.RequestGroupInfo( data, res_group_info_acceptmsg, res_fail );
	}

    public void SendGroupDestroy( REQ_GROUP_DESTROY data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_DESTROY", false);
        NetPlayManager.Get.RequestGroupDestroy( data, res_group_destroy, res_fail );
	}

	/// <summary>
	/// Failures go to res_group_request_fail, which reloads group info when the code is "909".
	/// </summary>
	public void SendGroupRequest( REQ_GROUP_REQUEST data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_REQUEST", false);
        NetPlayManager.Get.RequestGroupRequest( data, res_group_request, res_group_request_fail );
	}

	public void SendGroupLeave( REQ_GROUP_LEAVE data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_LEAVE", false);
		NetPlayManager.Get.RequestGroupLeave(data, res_group_leave, res_fail);
	}

	/// <summary>
	/// The comment text is stored in lastSendComment before the request leaves, so it is set even
	/// if the request fails.
	/// </summary>
	public void SendGroupComment( REQ_GROUP_COMMENT data )
	{
		WaitNetworkMgr.Get.Show("REQ_GROUP_COMMENT", false);
		lastSendComment = data.comment;
		NetPlayManager.Get.RequestGroupComment(data, res_group_comment, res_fail);
	}

	/// <summary>
	/// Part of the tab-activation flow. The failure handler hides "REQ_GROUP_INFO_TAPACTIVE", the
	/// key shown by SendGroupInfo_tapActive, since this call itself shows no indicator.
	/// </summary>
	public void SendGroupResult( REQ_GROUP_RESULT data )
	{
		NetPlayManager.Get.RequestGroupResult(data, res_group_result, res_group_result_fail);
	}

    /// <summary>
    /// Coupon, review, star tick, proud, config, event check, give-flight, grade reward, package
    /// and mission requests all go straight to NetPlayManager; only the review request shows an
    /// indicator.
    /// </summary>
    public void SendCoupon(REQ_COUPON data)
    {
        NetPlayManager.Get.RequestCoupon(data, res_coupon, res_fail);
    }
    
	public void SendReview( REQ_REVIEW data )
	{
		WaitNetworkMgr.Get.Show("REQ_REVIEW", false);
		NetPlayManager.Get.RequestReview( data, res_review, res_fail );
	}

	public void SendStarTick( REQ_STARTICK data )
	{
        NetPlayManager.Get.RequestStarTick( data, res_startick, res_fail );
	}

	public void SendProud( REQ_PROUD data )
	{
		NetPlayManager.Get.RequestProud(data, res_proud, res_fail);
	}

	public void SendConfigInfo( REQ_CONFIG_INFO data )
	{
		NetPlayManager.Get.RequestConfigInfo( data, res_configinfo, res_fail );
	}

	public void SendEventCheck( REQ_EVENTCHECK data )
	{
		NetPlayManager.Get.RequestEventCheck( data, res_eventcheck_success, res_fail );
	}

    /// <summary>
    /// Guards SendEventConfirm against repeat sends. It is cleared by res_eventconfirm_success when
    /// the confirmed event is found, and by res_fail when that method reaches its end.
    /// </summary>
    bool isEventConfirm = false;
	public void SendEventConfirm( REQ_EVENTCONFIRM data )
	{
        // A second confirm while one is pending returns here without showing anything.
        if (isEventConfirm) return;
        isEventConfirm = true;
        WaitNetworkMgr.Get.Show("EventConfirm", false);
		NetPlayManager.Get.RequestEventConfirm( data, res_eventconfirm_success, res_fail );
	}

	public void SendGiveFlight( REQ_GIVEFLIGHT data )
	{
		NetPlayManager.Get.RequestGiveFlight( data, res_giveflight_success, res_fail );
	}

	public void SendGradeReward( REQ_GRADEREWARD data )
	{
		NetPlayManager.Get.RequestGradeReward( data, res_gradereward_success, res_fail );
	}

	public void SendPackageItem( REQ_PACKAGEITEM_V31 data )
	{
		NetPlayManager.Get.RequestPackageItem( data, res_packageitem_success, res_fail );
	}

    /// <summary>
    /// Answers the parts-list request locally: the local parts dictionary is serialised with
    /// LitJson into the PartsList string, all four combine costs are zero, and
    /// res_partslist_success runs at once.
    /// </summary>
    public void SendPartsList(REQ_PARTSLIST data)
    {
        RES_PARTSLIST res_partslist = new RES_PARTSLIST();

        // The dictionary travels as JSON text because RES_PARTSLIST carries the parts as a string;
        // OnPartsList receives the same shape as from a server reply.
        res_partslist.PartsList = JsonMapper.ToJson(Global.PlayerInfo.GetLocalData().m_partsDict);


        res_partslist.CombineCostA = 0;
        res_partslist.CombineCostB = 0;
        res_partslist.CombineCostR = 0;
        res_partslist.CombineCostS = 0;

        res_partslist_success(res_partslist);
    }

    /// <summary>
    /// Equip and combine requests show their own indicator keys, which their private success
    /// handlers hide before passing the response to the parts panels.
    /// </summary>
    public void SendEquipParts(REQ_EQUIPPARTS data)
    {
        WaitNetworkMgr.Get.Show("EQUIPPARTS", false);
        NetPlayManager.Get.RequestEquipParts(data, res_equipparts_success, res_fail);
    }

    public void SendCombineParts(REQ_COMBINEPARTS data)
    {
        WaitNetworkMgr.Get.Show("COMBINEPARTS", false);
        NetPlayManager.Get.RequestCombineParts(data, res_combineparts_success, res_fail);
    }

	public void SendMissionCheck( REQ_MISSIONCHECK_V31 data )
	{
		NetPlayManager.Get.RequestMissionCheck( data, res_missioncheck_success, res_fail );
	}


	/// <summary>
	/// Shows "GOLDCONTINUE"; res_GoldContinue hides it, opens the continue panel and sets the
	/// returned core.
	/// </summary>
	public void SendGoldContinue(REQ_RELAYGAME data)
	{
		WaitNetworkMgr.Get.Show("GOLDCONTINUE", false);
		NetPlayManager.Get.RequestGoldContinue(data, res_GoldContinue, res_fail);
	}

	/// <summary>
	/// Draws gacha capsules. The call needs GachaResult to carry a GachaResultBefor and proceeds
	/// only while its m_bReStart flag is false. Online, the request is sent and the flag is set so
	/// that further taps do not send again. Offline, it checks a fixed crystal cost of 200 when the
	/// draw is paid in crystal, draws data.consecutive capsules from the gold capsule table,
	/// credits each reward, takes the cost, clears the first-gacha flag and passes a RES_GACHA to
	/// res_gacharesult_success.
	/// </summary>
	public void SendGachaRandomCapsule(REQ_GACHA data)
	{
        GachaResultBefor cs = GachaResult.GetComponent<GachaResultBefor>();

        if (cs == null)
            return;

        // When the panel's ticket flag is set, no wait indicator is shown; res_gacharesult_success
        // follows the same rule when hiding it.
        if (cs.m_GachaResult.m_Tiket == false)
            WaitNetworkMgr.Get.Show("GACHA", false);

        if (cs.m_bReStart == false)
        {
            if (true == IsNetWorking)
            {
                NetPlayManager.Get.RequestGachaRandomCapSule(data, res_gacharesult_success, res_fail_Money);

                // The flag is set only on the online path; the offline path leaves it unchanged.
                cs.m_bReStart = true;
            }
            else
            {
                PlayerInfo player = Global.PlayerInfo;
                if (null != player)
                {
                    // 크리스탈 확인 
                    if (data.IsCrystal && player.Crystal < 200)
                    {
                        const int error_code = 724;
                        res_fail_Money(error_code.ToString(), string.Format("Gacha Not enough crystal Now:{0}, Req:200 ",
                                                        player.Crystal));
                        return;
                    }

                    // The first-gacha state is read once before the loop, so every draw in this
                    // batch follows the first-gacha rule even though the flag is cleared after the
                    // loop.
                    bool isFirstGacha = player.IsFirstGacha;
                    // Chance row 1 gives ItemRangeMax, the exclusive upper bound for the random
                    // roll that picks a capsule.
                    QDataCapsuleChance capsuleChance = QGameDataMgr.Get.FindCapsuleChance(1);
                    if (capsuleChance == null)
                    {
                        Debug.LogError("FindCapsuleChance not find TB_CapsuleChance CapsuleID = 1  ");
                        return;
                    }

                    List<CapsuleRewardInfo> capsuleReward = new List<CapsuleRewardInfo>();
                    System.Random ranRandomID = new System.Random();
                    // One Random instance serves the whole batch. With consecutive 0 or less no
                    // draw happens, but the crystal cost below is still taken when IsCrystal is
                    // set.
                    for (int i = 0; i < data.consecutive; i++)
                    {
                        CapsuleRewardInfo reward = new CapsuleRewardInfo();
                        // Random.Next excludes its upper bound: with ItemRangeMax 1000 the roll is
                        // 0 to 999, and a capsule matches when CapsuleRangeMin <= roll <
                        // CapsuleRangeMax.
                        int ranNum = ranRandomID.Next(0, capsuleChance.ItemRangeMax);
                        // CapsuleID
                        DataTableType capsules = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eGachaGoldCapsule);
                        // A missing table ends the whole method here, before any cost is taken and
                        // before any callback, even if earlier draws already credited rewards.
                        if (capsules == null)
                        {
                            Debug.LogError("GetDataTable(GAME_DATA_TYPE.eGachaGoldCapsule) == null");
                            return;
                        }

                        // Table keys are scanned in the dictionary's order and the first matching
                        // capsule wins. A roll covered by no range adds no reward for that draw.
                        foreach (int key in capsules.Keys)
                        {
                            int capsuleId = key;
                            // For the first draws of a first gacha, every key in the scan is
                            // replaced by the fixed id FirstGachaGoldCapsuleID[i], so the preset
                            // capsule is the one checked.
                            if (isFirstGacha && i < GachaRun.FirstGachaGoldCapsuleID.Length)
                            {
                                capsuleId = GachaRun.FirstGachaGoldCapsuleID[i];
                            }
                            QDataGoldCapsule capsule = QGameDataMgr.Get.FindGoldCapsule(capsuleId);
                            if (capsule != null)
                            {
                                // && binds tighter than ||, so this reads (in range) or
                                // isFirstGacha. On a first gacha the first non-null capsule is
                                // taken whatever the roll; past the preset array that is the first
                                // capsule in the table.
                                if (capsule.CapsuleRangeMin <= ranNum && ranNum < capsule.CapsuleRangeMax || isFirstGacha)
                                {
                                    reward.RewardType = 1;
                                    reward.RewardID = capsule.GoldCapsuleID;
                                    int totalItemCnt = 0;
                                    // ScoreBonus is the marker for "no storage item". Return ids
                                    // 1, 5 and 6 add to tickets, core and crystal directly and
                                    // keep the marker, so the item branch below is skipped, as it
                                    // is for any unlisted id.
                                    STOREITEM_VALUETYPE itemType = STOREITEM_VALUETYPE.ScoreBonus;
                                    // The return id picks the kind of resource credited, and
                                    // ReturnValue is the amount. reward.TotalCount records the
                                    // total held after crediting.
                                    switch (capsule.ReturnID)   // ReturnID 를 사용 자원 형식으로 사용
                                    {
                                        case 1:
                                            player.GameTicket.Quantity += capsule.ReturnValue;
                                            totalItemCnt = player.GameTicket.Quantity;
                                            break;
                                        case 5:
                                            player.Core += capsule.ReturnValue;
                                            totalItemCnt = player.Core;
                                            break;
                                        case 6:
                                            player.Crystal += capsule.ReturnValue;
                                            totalItemCnt = player.Crystal;
                                            break;
                                        case 102:
                                            itemType = STOREITEM_VALUETYPE.MagneticRange;
                                            break;
                                        case 103:
                                            itemType = STOREITEM_VALUETYPE.SaveShield;
                                            break;
                                        case 105:
                                            itemType = STOREITEM_VALUETYPE.HyperBooster;
                                            break;
                                        case 106:
                                            itemType = STOREITEM_VALUETYPE.BossStunner;
                                            break;
                                        case 107:
                                            itemType = STOREITEM_VALUETYPE.BombOn;
                                            break;
                                        case 108:
                                            itemType = STOREITEM_VALUETYPE.GigaBooster;
                                            break;
                                        case 116:
                                            itemType = STOREITEM_VALUETYPE.SlowTime;
                                            break;
                                    }
                                    // Only the mapped item ids reach this point. The inventory is
                                    // searched with capsule.ReturnID, not with the mapped value
                                    // type.
                                    if (itemType != STOREITEM_VALUETYPE.ScoreBonus)
                                    {
                                        // An item already held is increased in place. A new one is
                                        // created through SetStoreItem with ReturnValue as its
                                        // starting count.
                                        ItemInfo preItem = player.Inventory.FindStoreItem(capsule.ReturnID);
                                        if (preItem != null)
                                        {
                                            preItem.Quantity += capsule.ReturnValue;
                                            totalItemCnt = preItem.Quantity;
                                        }
                                        else
                                        {
                                            totalItemCnt = capsule.ReturnValue;
                                            player.Inventory.SetStoreItem(itemType, totalItemCnt);
                                        }
                                    }

                                    reward.TotalCount = totalItemCnt;
                                    capsuleReward.Add(reward);
                                    break;
                                }
                            }
                        }
                    }

                    // The cost is taken after the draws, so crystals won in the batch count toward
                    // paying it: with Crystal 200 and a draw worth 50 the balance goes 200, 250,
                    // then 50.
                    if (data.IsCrystal)
                    {
                        player.Crystal -= 200;
                    }

                    if (player.IsFirstGacha)
                    {
                        player.IsFirstGacha = false;
                    }

                    RES_GACHA res_gacharesult = new RES_GACHA();
                    res_gacharesult.Core = player.Core;
                    res_gacharesult.Crystal = player.Crystal;
                    res_gacharesult.CapsuleRewardList = capsuleReward;
                    res_gacharesult_success(res_gacharesult);
                }
            }
        }
	}
	
	/// <summary>
	/// The caller supplies the success callback, so the wake-up result goes to the caller instead
	/// of a handler here; failures still go to res_fail.
	/// </summary>
	public void SendWakeUp( REQ_WAKEUP data, System.Action<RES_WAKEUP> res_WakeUp)	// 여기서 res_WakeUp 를 delegate 로 넘긴다. 주의!!
	{
		NetPlayManager.Get.RequestWakeUp( data, res_WakeUp, res_fail );
	}

	public void SendWakeUpCheck( REQ_WAKEUPCHECK data )
	{
	}
	
	/// <summary>
	/// Convenience overload that uses the private res_FriendStatusCheck as the success callback.
	/// </summary>
	public void SendFriendStatusCheck( REQ_FRIENDSTATUSCHECK data )
    {
        SendFriendStatusCheck(data, res_FriendStatusCheck);
    }

    public void SendFriendStatusCheck(REQ_FRIENDSTATUSCHECK data, System.Action<RES_FRIENDSTATUSCHECK> callBack)
    {
        NetPlayManager.Get.RequestFriendStatusCheck(data, callBack, res_fail);
    }

    /// <summary>
    /// Same idea as SendAuth for the LD account path. Only the token, server and version fields are
    /// assigned, so res_auth_ld_success copies whatever defaults RES_AUTH_LD gives WMGuid and
    /// WMAuth.
    /// </summary>
    public void SendAuth_LD(REQ_AUTH_LD data_ld)
    {
        RES_AUTH_LD res_auth_ld = new RES_AUTH_LD();

        res_auth_ld.AccessToken = "AccessToken";
        res_auth_ld.GameServer = string.Empty;
        res_auth_ld.Version = "Version";

        res_auth_ld_success(res_auth_ld);
    }
#endregion




#region Respond

    /// <summary>
    /// First link of the login chain. It stores the token in AccountInfo and in the init request in
    /// one chained assignment, copies the account fields, enables the event notice, clears the
    /// three notice lists, and runs SendInit.
    /// </summary>
    public void res_auth_success(RES_AUTH res_auth)
    {
        REQ_INIT_V31 req_init = new REQ_INIT_V31();
        req_init.accesstoken = Global.AccountInfo.AccessToken = res_auth.AccessToken;
        req_init.userid = Global.PlayerInfo.UserID;

        Global.AccountInfo.WMGuid = res_auth.WMGuid;
        Global.AccountInfo.WMAuth = res_auth.WMAuth;
        Global.AccountInfo.Version = res_auth.Version;
        Global.PlayerInfo.EventNotice = true;
        Global.AccountInfo.NormalNotice.Clear();
        Global.AccountInfo.LineNotice.Clear();
        Global.AccountInfo.EventNotice.Clear();

        // SendInit, res_init_success, SendPartsList and res_partslist_success all run
        // synchronously inside this call, so player data and parts are loaded before the next
        // line.
        SendInit(req_init); //여기서 req_init를 Local 데이터 테이블을 send

        // Login is marked only after the whole local chain has finished.
        Global.ClientRuningTime.IsLogin = true;
    }

    /// <summary>
    /// LD counterpart of res_auth_success; both take the same steps in the same order.
    /// </summary>
    public void res_auth_ld_success(RES_AUTH_LD res_auth_ld)
    {
        REQ_INIT_V31 req_init = new REQ_INIT_V31();
        req_init.accesstoken = Global.AccountInfo.AccessToken = res_auth_ld.AccessToken;
        req_init.userid = Global.PlayerInfo.UserID;

        Global.AccountInfo.WMGuid = res_auth_ld.WMGuid;
        Global.AccountInfo.WMAuth = res_auth_ld.WMAuth;
        Global.AccountInfo.Version = res_auth_ld.Version;
        Global.PlayerInfo.EventNotice = true;
        Global.AccountInfo.NormalNotice.Clear();
        Global.AccountInfo.LineNotice.Clear();
        Global.AccountInfo.EventNotice.Clear();

        SendInit(req_init);

        Global.ClientRuningTime.IsLogin = true;
    }

	public void res_init_success( RES_INIT res_init )
	{
        // 계정 정보가 로드됐으니, PlayInfo 업데이트.
        Global.PlayerInfo.OnInit(res_init); //여기서 req_init의 Local 데이터 베이스 정보를 PlayerInfo로 할당


        // The parts-list request reuses the token and user id that OnInit and the auth step have
        // just stored.
        REQ_PARTSLIST part_req = new REQ_PARTSLIST();

        part_req.accesstoken = Global.AccountInfo.AccessToken;
        part_req.userid = Global.PlayerInfo.UserID;

        SendPartsList(part_req);
	}

    private void res_partslist_success(RES_PARTSLIST data)
    {
        Global.PlayerInfo.OnPartsList(data);
    }

    /// <summary>
    /// Prepares the current scene for a warp run, then starts it. In MainGameScene or
    /// RenewalLobbyScene it calls LoadingPop("") on that scene's UILoadingView and hides the
    /// warp-mode panel. Any other scene skips the UI work. In every case res_start_success follows.
    /// </summary>
    public void res_warp_check_success(RES_START res_start)
    {
        if (Application.loadedLevelName == "MainGameScene")
        {
            GameObject objLoading = Global.UtilFunction.GetChild_AtMainGame("UILoadingView");
            if (null != objLoading)
            {
                UILoadingView Loading = objLoading.GetComponent<UILoadingView>();
                if (null != Loading)
                {
                    Loading.LoadingPop("");	//강제로 BackGroundMusic을 재생하기 위해
                }
            }
            GameObject goWarpPanel = Global.UtilFunction.GetChild_AtMainGame("InGameWarpModePanel");
            if (goWarpPanel != null)
            {
                NGUITools.SetActive(goWarpPanel, false);
            }
        }
        else if (Application.loadedLevelName == "RenewalLobbyScene")
        {
            GameObject objLoading = Global.UtilFunction.GetChild_AtLobby("UILoadingView");
            if (null != objLoading)
            {
                UILoadingView Loading = objLoading.GetComponent<UILoadingView>();
                if (null != Loading)
                {
                    Loading.LoadingPop("");	//강제로 BackGroundMusic을 재생하기 위해
                }
            }
            GameObject goWarpPanel = Global.UtilFunction.GetChild_AtLobby("LobbyWarpModePanel");
            if (goWarpPanel != null)
            {
                NGUITools.SetActive(goWarpPanel, false);
            }
        }

        res_start_success(res_start);
    }

    /// <summary>
    /// Applies a start response and moves to MainGameScene. It replaces GameInfo, selects the ships
    /// named by the response, sets the ticket count and refill time, and works out which items are
    /// active. It then stores the returned counts, the continue record and the warp flag, stops the
    /// music and changes scene. A missing store-item row logs an error and returns before the scene
    /// change.
    /// </summary>
    public void res_start_success(RES_START res_start)
    {
        Global.PlayerInfo.GameInfo = new GameInfo();

        Global.PlayerInfo.GameInfo.StartCode = res_start.HashCode;

        // The ships are looked up by the index values in the response; Main and Sub are also
        // stored in GameInfo so the game scene knows the selection.
        Global.PlayerInfo.CurrentMainShip 			= Global.PlayerInfo.Inventory.FindMainShip( res_start.Main );
		Global.PlayerInfo.CurrentSub 				= Global.PlayerInfo.Inventory.FindSubShip( res_start.Sub );

        Global.PlayerInfo.GameTicket.Quantity       = res_start.Star;
        Global.PlayerInfo.GameTicket.NextUpdate     = DateTime.Now.AddSeconds(res_start.NextStarSec);

        Global.PlayerInfo.GameInfo.CurrentMainShipIdx  = res_start.Main;
        Global.PlayerInfo.GameInfo.CurrentSubShipIdx   = res_start.Sub;

        Global.PlayerInfo.TodayBoss  = res_start.TodayBoss;
        Global.PlayerInfo.SeasonBoss = res_start.SeasonBoss;
        Global.PlayerInfo.GameInfo.PartsDropList    = res_start.PartsDropList;
        Global.PlayerInfo.GameInfo.GunnerDropList   = res_start.GunnerDropList;

        //inventory update
        int item_quantity = 0;
        // chk gathers the reasons that turn the current item on; each item block resets it before
        // it is reused.
        bool chk = false;

        QDataStoreItem pItem = null;
        // Period items: a held period item is active while DateTime.Now is at or before its expiry
        // (CompareTo returns 1 only once Now is later).
        pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.ScoreBonus);
        if (pItem == null)
        {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }

        ItemInfo item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
		
		if( null != item )
		{
			if( DateTime.Now.CompareTo( item.expiredDate ) != 1 )//같거나 이전일때
			{
				chk = true;
			}
		}
			
        pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus);
        if (pItem == null)
        {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }
        item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
		
		if( null != item )
		{
			item_quantity = item.Quantity;
		}
		// Storage items: a positive drop from the held count to the returned count turns the item
		// on; holding 3 with 2 returned gives 1, so ScoreBonus is active. Holding 2 with 2
		// returned leaves it off unless the period item is still valid.
		if( 0 < item_quantity - res_start.ItemScoreBonus )
		{
			chk = true;
		}
		Global.PlayerInfo.GameInfo.ActiveItem( STOREITEM_VALUETYPE.ScoreBonus, chk );
			
		// The held count is then overwritten with the returned count, so the comparison above must
		// run first.
		Global.PlayerInfo.Inventory.SetStoreItem( STOREITEM_VALUETYPE.ScoreBonus, res_start.ItemScoreBonus );
		
		{
			item_quantity = 0;
			chk           = false;
			
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.MagneticRange);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
			
			if( null != item )
			{
				if( DateTime.Now.CompareTo( item.expiredDate ) != 1 )//같거나 이전일때
				{
					chk = true;
				}
			}
			
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
			
			if( null != item )
			{
				item_quantity = item.Quantity;
			}
			if( 0 < item_quantity - res_start.ItemMagneticShield )
			{
				chk = true;
			}
			Global.PlayerInfo.GameInfo.ActiveItem( STOREITEM_VALUETYPE.MagneticRange, chk );
			
			Global.PlayerInfo.Inventory.SetStoreItem( STOREITEM_VALUETYPE.MagneticRange, res_start.ItemMagneticShield );
		}
		{
			item_quantity = 0;
			chk           = false;
			
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.SaveShield);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }

            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
			
			if( null != item )
			{
				if( DateTime.Now.CompareTo( item.expiredDate ) != 1 )//같거나 이전일때
				{
					chk = true;
				}
			}
			
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
			
			if( null != item )
			{
				item_quantity = item.Quantity;
			}
			if( 0 < item_quantity - res_start.ItemRiskControl )
			{
				chk = true;
			}
			Global.PlayerInfo.GameInfo.ActiveItem( STOREITEM_VALUETYPE.SaveShield, chk );
			
			Global.PlayerInfo.Inventory.SetStoreItem( STOREITEM_VALUETYPE.SaveShield, res_start.ItemRiskControl );
		}

		{
			// Bomb and slow time have no period form; they are active whenever the returned count
			// is above zero, and that count becomes the held amount.
			chk				= (res_start.ItemBomb > 0) ? true : false;

			Debug.Log(string.Format("BombNum:{0}, {1}", res_start.ItemBomb, chk));
			Global.PlayerInfo.GameInfo.ActiveItem( STOREITEM_VALUETYPE.BombOn, chk );
			Global.PlayerInfo.Inventory.SetStoreItem( STOREITEM_VALUETYPE.BombOn, res_start.ItemBomb );
		}

		{
			item_quantity = 0;
			chk           = false;
			
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.HyperBooster);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
			
			if( null != item )
			{
				if( DateTime.Now.CompareTo( item.expiredDate ) != 1 )//같거나 이전일때
				{
					chk = true;
				}
			}
			
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
			
			if( null != item )
			{
				item_quantity = item.Quantity;
			}
			if( 0 < item_quantity - res_start.ItemHyperBooster )
			{
				chk = true;
			}
        
			// Gold만큼 체크해서 Active
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
			item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

			if (null != item)
			{
				item_quantity = item.Quantity;
			}
			if (0 < item_quantity - res_start.ItemGigaBooster)
			{
				chk = true;
			}
			
            // Silver도 아이템이 있다면 Active
            if (Global.PlayerInfo.Inventory.FindStoreItem(QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster).ItemID) != null)
            {
                // GigaBooster, HyperBooster and BossStunner are turned on whenever the inventory
                // holds any item for their storage row, whatever the counts compared above.
                Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.GigaBooster, true);
            }
            if (Global.PlayerInfo.Inventory.FindStoreItem(QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster).ItemID) != null)
            {
                Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.HyperBooster, true);
            }

            if (Global.PlayerInfo.Inventory.FindStoreItem(QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner).ItemID) != null)
            {
                Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BossStunner, true);
            }
		}

        {
            chk = (res_start.ItemSlowTime > 0) ? true : false;

            Debug.Log(string.Format("SlowItemNum:{0}, {1}", res_start.ItemSlowTime, chk));
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SlowTime, chk);
            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_start.ItemSlowTime);
        }

        // The continue record is refreshed from the response, so the run starts from the returned
        // boss, enemy, score, combo, boss-kill count and stage.
        Global.PlayerInfo.playerBestContinueInfo.bossIndex.Set(res_start.BossID);
        Global.PlayerInfo.playerBestContinueInfo.enemyIndex.Set(res_start.EnemyID);
        Global.PlayerInfo.playerBestContinueInfo.score.Set(res_start.GetScore);
        Global.PlayerInfo.playerBestContinueInfo.combo.Set(res_start.GetCombo);
        Global.PlayerInfo.playerBestContinueInfo.bossDestroyCount.Set(res_start.DestroyBossCount);
        Global.PlayerInfo.playerBestContinueInfo.stageLevel.Set(res_start.StageLevel);

        // Only a Warp value of exactly 1 counts as a warp run.
        Global.PlayerInfo.warpMode = (res_start.Warp == 1) ? true : false;



        // The lobby music is stopped before the scene is left.
        QBgmMgr.Get.Stop(false);

        // Load 씬으로 이동한다
		GameObject objLoading = Global.UtilFunction.GetChild_AtLobby("UILoadingView");
		// When the lobby's loading view is present the change goes through it; otherwise, as when
		// starting from the hangar, the scene is loaded directly.
		if( null != objLoading )
		{
			UILoadingView Loading = objLoading.GetComponent<UILoadingView>();
			if( null != Loading )
			{
                Loading.ChangeLoadScene("MainGameScene");
			}
		}
		else	//강제로 실행해줌... Hanger에서 시작할경우
		{
			Application.LoadLevel("MainGameScene");
		}
	
        // Matches the "REQ_START" key shown by SendStart and SendWarpCheckStart.
        WaitNetworkMgr.Get.Hide("REQ_START");
	}

    /// <summary>
    /// Local counterpart of res_warp_check_success: the same scene-based UI steps, followed by
    /// res_start_success_local.
    /// </summary>
    public void res_warp_check_success_local(RES_START res_start)
    {
        if (Application.loadedLevelName == "MainGameScene")
        {
            GameObject objLoading = Global.UtilFunction.GetChild_AtMainGame("UILoadingView");
            if (null != objLoading)
            {
                UILoadingView Loading = objLoading.GetComponent<UILoadingView>();
                if (null != Loading)
                {
                    Loading.LoadingPop("");	//강제로 BackGroundMusic을 재생하기 위해
                }
            }
            GameObject goWarpPanel = Global.UtilFunction.GetChild_AtMainGame("InGameWarpModePanel");
            if (goWarpPanel != null)
            {
                NGUITools.SetActive(goWarpPanel, false);
            }
        }
        else if (Application.loadedLevelName == "RenewalLobbyScene")
        {
            GameObject objLoading = Global.UtilFunction.GetChild_AtLobby("UILoadingView");
            if (null != objLoading)
            {
                UILoadingView Loading = objLoading.GetComponent<UILoadingView>();
                if (null != Loading)
                {
                    Loading.LoadingPop("");	//강제로 BackGroundMusic을 재생하기 위해
                }
            }
            GameObject goWarpPanel = Global.UtilFunction.GetChild_AtLobby("LobbyWarpModePanel");
            if (goWarpPanel != null)
            {
                NGUITools.SetActive(goWarpPanel, false);
            }
        }

        res_start_success_local(res_start);
    }
    /// <summary>
    /// Local form of res_start_success. Unlike the response path it sends two stage-start analytics
    /// events, resets the run counters, uses an either-or rule for the magnetic item, and sets
    /// m_bWinPassOnLastStage to -1 before the scene change.
    /// </summary>
    public void res_start_success_local(RES_START res_start)
    {
        Global.PlayerInfo.GameInfo = new GameInfo();

        // The analytics events read the selected stage, ships, attack value, currencies and item
        // counts as they stand before the response is applied.
        SkyNet.Track_StageStart_Event(Global.PlayerInfo.nCurrentSelectStoryStageID.ToString(),
                                         Global.PlayerInfo.MainShipIdx.ToString(),
                                         Global.PlayerInfo.SubShipIdx.ToString(),
                                         Global.PlayerInfo.GetCurrentShipsATK().ToString(),
                                         Global.PlayerInfo.Core.ToString(),
                                         Global.PlayerInfo.Crystal.ToString(),
                                         Global.PlayerInfo.BombOn.ToString(),
                                         Global.PlayerInfo.SlowTime.ToString(),
                                         Global.PlayerInfo.MagneticRange.ToString(),
                                         Global.PlayerInfo.SaveShield.ToString());

        SkyNet.Track360_StageStart_Event(Global.PlayerInfo.nCurrentSelectStoryStageID.ToString(),
                                         Global.PlayerInfo.MainShipIdx.ToString(),
                                         Global.PlayerInfo.SubShipIdx.ToString(),
                                         Global.PlayerInfo.GetCurrentShipsATK().ToString(),
                                         Global.PlayerInfo.Core.ToString(),
                                         Global.PlayerInfo.Crystal.ToString(),
                                         Global.PlayerInfo.BombOn.ToString(),
                                         Global.PlayerInfo.SlowTime.ToString(),
                                         Global.PlayerInfo.MagneticRange.ToString(),
                                         Global.PlayerInfo.SaveShield.ToString());

        // Per-run counters start at zero, and OneGameTime records Time.time so that elapsed play
        // time can be measured from this point.
        Global.PlayerInfo.GameInfo.RiskShootTime = 0f;
        Global.PlayerInfo.GameInfo.AllKillCount = 0;
        Global.PlayerInfo.GameInfo.Combo = 0;
        Global.PlayerInfo.GameInfo.OneGameTime = Time.time;
        Global.PlayerInfo.GameInfo.BeHurtCount = 0;

        Global.PlayerInfo.GameInfo.StartCode = res_start.HashCode;

        Global.PlayerInfo.CurrentMainShip = Global.PlayerInfo.Inventory.FindMainShip(res_start.Main);
        Global.PlayerInfo.CurrentSub = Global.PlayerInfo.Inventory.FindSubShip(res_start.Sub);

        Global.PlayerInfo.GameTicket.Quantity = res_start.Star;
        Global.PlayerInfo.GameTicket.NextUpdate = DateTime.Now.AddSeconds(res_start.NextStarSec);

        Global.PlayerInfo.GameInfo.CurrentMainShipIdx = res_start.Main;
        Global.PlayerInfo.GameInfo.CurrentSubShipIdx = res_start.Sub;

        Global.PlayerInfo.TodayBoss = res_start.TodayBoss;
        Global.PlayerInfo.SeasonBoss = res_start.SeasonBoss;
        Global.PlayerInfo.GameInfo.PartsDropList = res_start.PartsDropList;
        Global.PlayerInfo.GameInfo.GunnerDropList = res_start.GunnerDropList;

        //inventory update
        int item_quantity = 0;
        bool chk = false;

        QDataStoreItem pItem = null;
        pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.ScoreBonus);
        if (pItem == null)
        {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }

        ItemInfo item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

        if (null != item)
        {
            if (DateTime.Now.CompareTo(item.expiredDate) != 1)//같거나 이전일때
            {
                chk = true;
            }
        }

        pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus);
        if (pItem == null)
        {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }
        item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

        if (null != item)
        {
            item_quantity = item.Quantity;
        }
        if (0 < item_quantity - res_start.ItemScoreBonus)
        {
            chk = true;
        }
        Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.ScoreBonus, chk);

        Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_start.ItemScoreBonus);

        {
            item_quantity = 0;
            chk = false;

            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.MagneticRange);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

            if (null != item)
            {
                if (DateTime.Now.CompareTo(item.expiredDate) != 1)//같거나 이전일때
                {
                    chk = true;
                }
            }

            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

            if (null != item)
            {
                item_quantity = item.Quantity;
            }
            // The magnetic item is on when either the held count or the returned count is
            // positive: held 0 with 1 returned turns it on, and held 2 with 2 returned also turns
            // it on, where the difference rule used elsewhere would leave it off.
            if (0 < item_quantity || 0 < res_start.ItemMagneticShield)
            {
                chk = true;
            }
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.MagneticRange, chk);

            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_start.ItemMagneticShield);
        }
        {
            item_quantity = 0;
            chk = false;

            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.SaveShield);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }

            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

            if (null != item)
            {
                if (DateTime.Now.CompareTo(item.expiredDate) != 1)//같거나 이전일때
                {
                    chk = true;
                }
            }

            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

            if (null != item)
            {
                item_quantity = item.Quantity;
            }
            if (0 < item_quantity - res_start.ItemRiskControl)
            {
                chk = true;
            }
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SaveShield, chk);

            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_start.ItemRiskControl);
        }

        {
            chk = (res_start.ItemBomb > 0) ? true : false;

            Debug.Log(string.Format("BombNum:{0}, {1}", res_start.ItemBomb, chk));
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BombOn, chk);
            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_start.ItemBomb);
        }

        {
            item_quantity = 0;
            chk = false;

            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.HyperBooster);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

            if (null != item)
            {
                if (DateTime.Now.CompareTo(item.expiredDate) != 1)//같거나 이전일때
                {
                    chk = true;
                }
            }

            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);

            if (null != item)
            {
                item_quantity = item.Quantity;
            }
            if (0 < item_quantity - res_start.ItemHyperBooster)
            {
                chk = true;
            }

            // Gold만큼 체크해서 Active
            pItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster);
            if (pItem == null)
            {
                Debug.LogError("res_start : QDataStoreItem not found error");
                return;
            }
            item = Global.PlayerInfo.Inventory.FindStoreItem(pItem.ItemID);
            if (null != item)
            {
                item_quantity = item.Quantity;
            }
            if (0 < item_quantity - res_start.ItemGigaBooster)
            {
                chk = true;
            }

            // Silver도 아이템이 있다면 Active
            if (Global.PlayerInfo.Inventory.FindStoreItem(QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster).ItemID) != null)
            {
                Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.GigaBooster, true);
            }
            if (Global.PlayerInfo.Inventory.FindStoreItem(QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster).ItemID) != null)
            {
                Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.HyperBooster, true);
            }

            if (Global.PlayerInfo.Inventory.FindStoreItem(QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner).ItemID) != null)
            {
                Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BossStunner, true);
            }
        }


        {
            chk = (res_start.ItemSlowTime > 0) ? true : false;

            Debug.Log(string.Format("SlowItemNum:{0}, {1}", res_start.ItemSlowTime, chk));
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SlowTime, chk);
            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_start.ItemSlowTime);
        }

        Global.PlayerInfo.playerBestContinueInfo.bossIndex.Set(res_start.BossID);
        Global.PlayerInfo.playerBestContinueInfo.enemyIndex.Set(res_start.EnemyID);
        Global.PlayerInfo.playerBestContinueInfo.score.Set(res_start.GetScore);
        Global.PlayerInfo.playerBestContinueInfo.combo.Set(res_start.GetCombo);
        Global.PlayerInfo.playerBestContinueInfo.bossDestroyCount.Set(res_start.DestroyBossCount);
        Global.PlayerInfo.playerBestContinueInfo.stageLevel.Set(res_start.StageLevel);

        Global.PlayerInfo.warpMode = (res_start.Warp == 1) ? true : false;


        QBgmMgr.Get.Stop(false);
        // -1 is set before the scene changes, so the new run does not start with a leftover value.
        Global.PlayerInfo.m_bWinPassOnLastStage = -1;

        // Load 씬으로 이동한다
        GameObject objLoading = Global.UtilFunction.GetChild_AtLobby("UILoadingView");
        if (null != objLoading)
        {
            UILoadingView Loading = objLoading.GetComponent<UILoadingView>();
            if (null != Loading)
            {
                Loading.ChangeLoadScene("MainGameScene");
            }
        }
        else	//강제로 실행해줌... Hanger에서 시작할경우
        {
            Application.LoadLevel("MainGameScene");
        }

        WaitNetworkMgr.Get.Hide("REQ_START");
    }

    public void res_checkIn_success(RES_CHECKIN res_checkIn)
    {

    }

	/// <summary>
	/// Completes a main-ship unlock. It writes the returned balances, finds the ship by FlightIDX,
	/// unlocks it, marks it bought and selects it, switches the hangar to the ALL view and
	/// refreshes the bottom bar. It then finds the reward popup, stores the formatted unlock
	/// message and opens the popup for the new ship.
	/// </summary>
	public void res_unlock_main_success(RES_UNLOCK_MAIN res_unlock_main)
	{
		PlayerInfo player = Global.PlayerInfo;
		if( null != player )
		{
			player.Core		= res_unlock_main.Core;
			player.Crystal	= res_unlock_main.Crystal;
			
			// The ship is found by the index in the response, which on the offline path is the
			// request's flight_idx.
			MainShipInfo main = player.Inventory.FindMainShip(res_unlock_main.FlightIDX);
			main.IsLocked = false;
            main.IsBuy = true;
			player.CurrentMainShip = main;

            HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
            BottomUIUpdate();

            // The popup manager is found by name only on first need and cached in m_RewardPopMgr
            // afterwards.
            if (null == m_RewardPopMgr)
            {
                GameObject go = GameObject.Find("RewardPopMgr");
                if (null != go)
                {
                    m_RewardPopMgr = go.GetComponent<RewardPopMgr>();
                }
            }

            // Message 190 is formatted with the plane name and kept in
            // callBack_mainShip_Detail_PlaneName.
            var try_Check_Message = QGameDataMgr.Get.FindMessage(190);
            callBack_mainShip_Detail_PlaneName = string.Format(try_Check_Message.Context, main.Detail.PlaneName);
            m_RewardPopMgr.Open_Plane(RewardPopMgr.EM_RewardPlaneOrSub.Reward_plane, player.CurrentMainShip.Id, Open_Plane_CallBack);
		}

        WaitNetworkMgr.Get.Hide("REQ_UNLOCK_MAIN");
	}

    public void Open_Plane_CallBack()
    {
    }
    private void SetFirstHunter(bool isOK)
    {
        if (isOK)
        {
            HangarUIManager.Get.BuyAndLevelPanel.OnOrderSetting();
        }
    }

    /// <summary>
    /// Sub-ship counterpart: the same balance write, unlock, selection and view switch, then the
    /// reward popup for the sub with no completion callback. It does not store a message text.
    /// </summary>
    public void res_unlock_sub_success(RES_UNLOCK_SUB res_unlock_sub)
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null != player)
        {
            player.Core     = res_unlock_sub.Core;
            player.Crystal  = res_unlock_sub.Crystal;

            SubShipInfo sub = player.Inventory.FindSubShip(res_unlock_sub.FlightIDX);
            sub.IsLocked = false;
            player.CurrentSub = sub;

            HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
            BottomUIUpdate();

            if (null == m_RewardPopMgr)
            {
                GameObject go = GameObject.Find("RewardPopMgr");
                if (null != go)
                {
                    m_RewardPopMgr = go.GetComponent<RewardPopMgr>();
                }
            }
            m_RewardPopMgr.Open_Plane(RewardPopMgr.EM_RewardPlaneOrSub.Reward_Sub, player.CurrentSub.Id, null);
		}

		WaitNetworkMgr.Get.Hide("REQ_UNLOCK_SUB");
    }

    /// <summary>
    /// Applies a main-ship ManJi result: core plus the three part ids, followed by a hangar
    /// refresh. At max level, a ship with no step-up gets message 85, whose OK closes the main
    /// panel; a ship with a step-up gets message 64 only when IsNextMainPlane is false. Below max
    /// level it shows a retry text. It ends by refreshing the bottom bar and upgrade panel and
    /// hiding "REQ_UPGRADE_MAIN_MAX".
    /// </summary>
    public void res_upgrade_main_max_success(RES_UPGRADE_MAIN_MAX res_upgrade_main_max)
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null != player)
        {
            player.Core = res_upgrade_main_max.Core;

            MainShipInfo main = player.Inventory.FindMainShip(res_upgrade_main_max.FlightIDX);
            
            // The ids are assigned directly, so the levels jump to the ManJi targets in one step.
            main.Weapon.Id = res_upgrade_main_max.WeaponLevelID;
            main.Ability.Id = res_upgrade_main_max.AbilityLevelID;
            main.Bomb.Id = res_upgrade_main_max.BombLevelID;

            HangarUIManager.Get.UpdateUI();
            
            CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
            if (null == sc)
            {
                return;
            }
            
            
            // is max level
            if (main.IsMaxLevel)
            {
                // The two slots are tested together: both none means the ship has nothing to step
                // up into.
                if (main.Detail.StepUPType[0] == STEPUP_TYPE.none && main.Detail.StepUPType[1] == STEPUP_TYPE.none)
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(85);
                    sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK, HangarUIManager.Get.RecvMainPanelOff);
                    HangarUIManager.Get.UpdateUI();
                }
                else if (main.Detail.StepUPType[0] != STEPUP_TYPE.none || main.Detail.StepUPType[1] != STEPUP_TYPE.none)
                {
                    // Message 64 is shown only when IsNextMainPlane reports false for this ship.
                    bool isNextPlane = HangarUIManager.Get.IsNextMainPlane(main);
                    if (!isNextPlane)
                    {
                        var try_Check_Message = QGameDataMgr.Get.FindMessage(64);
                        sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK);
                    }
                    HangarUIManager.Get.UpdateUI();
                }
                else
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(71);
                    if (try_Check_Message != null)
                    {
                        sc.SendMsg(string.Format("is max level"), CommonMessageBox.MessageType.Message_NON);
                    }
                }
            }
            else
            {
                // Below max level, the message row only decides whether the fixed retry text is
                // shown.
                var try_Check_Message = QGameDataMgr.Get.FindMessage(71);
                if (try_Check_Message != null)
                {
                    sc.SendMsg(string.Format("please try again"), CommonMessageBox.MessageType.Message_NON);
                }
            }
        }
        // The refreshes and the Hide here run only when the method has not returned early because
        // the message box component is missing.
        BottomUIUpdate();
        HangarUIManager.Get.UpdateUpgradePanel();
        WaitNetworkMgr.Get.Hide("REQ_UPGRADE_MAIN_MAX");
    }

	/// <summary>
	/// Applies a single main-part upgrade: core, then the id of the part named by UpgradeType. At
	/// max level it shows the same step-up messages as the ManJi handler. Below max level it plays
	/// the upgrade effect for that part. Bottom bar, upgrade panel and the "REQ_UPGRADE_MAIN"
	/// indicator are handled at the end.
	/// </summary>
	public void res_upgrade_main_success( RES_UPGRADE_MAIN res_upgrade_main )
	{
		PlayerInfo player = Global.PlayerInfo;
		if( null != player )
		{
			player.Core				= res_upgrade_main.Core;
			MainShipInfo main  		= player.Inventory.FindMainShip( res_upgrade_main.FlightIDX ); 
			// The type is cast back to the UI enum, so the server or offline code and the UI must
			// use the same numbering for weapon, bomb and ability.
			ListItem_Upgrade.UI_UPGRADE_PARTS kind 	= (ListItem_Upgrade.UI_UPGRADE_PARTS)res_upgrade_main.UpgradeType;

            var message_no = 0;
            var abilityLevel = 0;

			// Only the part named by the type changes; message_no and abilityLevel record a
			// message id and the part's new level.
			switch( kind )
			{
			case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Weapon:
				main.Weapon.Id = res_upgrade_main.UpgradeID;
				message_no = 69;
                abilityLevel = main.Weapon.Detail.PartsLevel;
				break;
				
			case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Ability:
				main.Ability.Id = res_upgrade_main.UpgradeID;
				message_no = 70;
                abilityLevel = main.Ability.Detail.PartsLevel;
				break;
				
			case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Bomb:
				main.Bomb.Id = res_upgrade_main.UpgradeID;
				message_no = 71;
                abilityLevel = main.Bomb.Detail.PartsLevel;
				break;
			}

			CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
            if (null == sc)
			{
				return;
			}
            

            // is max level
            if (main.IsMaxLevel)
            {
                // Same max-level message rule as the ManJi handler: no step-up means message 85
                // and closing the main panel on OK.
                if(main.Detail.StepUPType[0] == STEPUP_TYPE.none 
                    && main.Detail.StepUPType[1] == STEPUP_TYPE.none)
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(85);
                    sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK, HangarUIManager.Get.RecvMainPanelOff);
                    HangarUIManager.Get.UpdateUI();
                }
                else if(main.Detail.StepUPType[0] != STEPUP_TYPE.none
                    || main.Detail.StepUPType[1] != STEPUP_TYPE.none)
                {
					bool isNextPlane = HangarUIManager.Get.IsNextMainPlane( main );
					if( !isNextPlane )
					{
                        var try_Check_Message = QGameDataMgr.Get.FindMessage(64);
                        sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK);
					}
                    HangarUIManager.Get.UpdateUI();
                }
                else
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(message_no);
                    if (try_Check_Message != null)
                    {
                        sc.SendMsg(string.Format(try_Check_Message.Context, abilityLevel), CommonMessageBox.MessageType.Message_NON);
                    }
                }
            }
            else
            {
                // The effect plays only while the ship is still below max level.
                HangarUIManager.Get.OnPlayUpgradeMainEffect(kind);
            }
		}

        BottomUIUpdate();
        HangarUIManager.Get.UpdateUpgradePanel();
		
        WaitNetworkMgr.Get.Hide("REQ_UPGRADE_MAIN");
    }

    /// <summary>
    /// Applies a sub ManJi result: core, then the new LevelId when the sub is found. The bar and
    /// upgrade panel are refreshed before the message logic. At max level a sub with a step-up gets
    /// message 64; one without gets message 85, which closes the sub panel on OK. Below max level
    /// it shows a retry text.
    /// </summary>
    public void res_upgrade_sub_max_success(RES_UPGRADE_SUB_MAX res_upgrade_sub_max)
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null != player)
        {
            // Core is written before the sub lookup, so the balance is updated even when no sub
            // matches FlightIDX.
            player.Core = res_upgrade_sub_max.Core;

            SubShipInfo sub = player.Inventory.FindSubShip(res_upgrade_sub_max.FlightIDX);
            if (null != sub)
            {
                // 서버에서 받은 UpgradeID로 갱신해준다.
                sub.LevelId = res_upgrade_sub_max.UpgradeID;
            }

            BottomUIUpdate();
            HangarUIManager.Get.UpdateUpgradePanel();


            CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
            if (null == sc)
                return;

            // is max level
            if (sub.IsMaxLevel)
            {
                // A sub has a single StepUPType, unlike the two slots a main ship has.
                if (sub.Detail.StepUPType != STEPUP_TYPE.none)
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(64);
                    sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK);
                    HangarUIManager.Get.UpdateUI();
                }
                else
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(85);
                    sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK, HangarUIManager.Get.RecvSubPanelOff);
                    HangarUIManager.Get.UpdateUI();
                }
            }
            else
            {
                // Below max level, message 69 only decides whether the fixed retry text is shown.
                var try_Check_Message = QGameDataMgr.Get.FindMessage(69);
                if (try_Check_Message != null)
                {
                    sc.SendMsg(string.Format("please try again"), CommonMessageBox.MessageType.Message_NON);
                }
            }
        }

        WaitNetworkMgr.Get.Hide("REQ_UPGRADE_SUB_MAX");
    }

	/// <summary>
	/// Applies a single sub upgrade. It uses the same max-level messages as the ManJi handler and
	/// plays the sub upgrade effect otherwise, then hides "REQ_UPGRADE_SUB".
	/// </summary>
	public void res_upgrade_sub_success( RES_UPGRADE_SUB res_upgrade_sub )
	{
		PlayerInfo player = Global.PlayerInfo;
		if( null != player )
		{
			player.Core = res_upgrade_sub.Core;

            SubShipInfo sub              = player.Inventory.FindSubShip(res_upgrade_sub.FlightIDX);
			if( null != sub )
			{
				// 서버에서 받은 UpgradeID로 갱신해준다.
				sub.LevelId = res_upgrade_sub.UpgradeID;
			}

			BottomUIUpdate();
			HangarUIManager.Get.UpdateUpgradePanel();

			CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
            if (null == sc)
                return;

            // is max level
            if (sub.IsMaxLevel)
            {
                if (sub.Detail.StepUPType != STEPUP_TYPE.none)
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(64);
                    sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK);
                    HangarUIManager.Get.UpdateUI();
                }
                else
                {
                    var try_Check_Message = QGameDataMgr.Get.FindMessage(85);
                    sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_OK, HangarUIManager.Get.RecvSubPanelOff);
                    HangarUIManager.Get.UpdateUI();
                }
            }
            else
            {
                // The effect plays only while the sub is still below max level.
                HangarUIManager.Get.OnPlayUpgradeSubEffect();
            }
		}

        WaitNetworkMgr.Get.Hide("REQ_UPGRADE_SUB");
    }

    /// <summary>
    /// Applies a main-ship step-up. It writes the balances, then processes the old ship according
    /// to whichever of LockIDX, DelFIDX and ResetIDX names an inventory ship. It unlocks and
    /// selects the new ship with its carried parts, moves the favor count to it, closes the upgrade
    /// panel and shows message 16 with the old ship's name.
    /// </summary>
    public void res_change_main_success( RES_CHANGE_MAIN res_change_main )
    {
		PlayerInfo player = Global.PlayerInfo;
		if( null == player )
		{
			return;
		}
		
		player.Core		= res_change_main.Core;			// 바뀐 재화정보
		player.Crystal 	= res_change_main.Crystal;			// 바뀐 특수재화 정보
		
		MainShipInfo OldMainShip 	= null;

        // -1 stays as the favor count for the new ship when none of the three indices finds an old
        // ship.
        int OldFavorCount = -1;

        // Lock: the old ship is locked again, marked not bought, its parts go back to UpgradeBase
        // and its installed parts are cleared.
        MainShipInfo LockMain = player.Inventory.FindMainShip(res_change_main.LockIDX);
        if (null != LockMain)
		{
			LockMain.IsLocked = true;
            LockMain.IsBuy = false;
			
			// The favor count is read before it is overwritten with -1 on the next line; reversing
			// the two would carry -1 to the new ship.
			OldFavorCount = LockMain.FavorCount;
			
            LockMain.FavorCount = -1;
            LockMain.Weapon.Id = LockMain.Detail.UpgradeBase;
            LockMain.Bomb.Id = LockMain.Detail.UpgradeBase;
            LockMain.Ability.Id = LockMain.Detail.UpgradeBase;

            LockMain.installedParts.Clear();
			
			OldMainShip = LockMain;
		}
		
		// Remove: the old ship's parts are cleared before it is removed from the inventory, and it
		// is still kept as OldMainShip so its name can be shown.
		MainShipInfo DelMain = player.Inventory.FindMainShip(res_change_main.DelFIDX);
        if (null != DelMain)
        {
            OldFavorCount = DelMain.FavorCount;
            DelMain.installedParts.Clear();
            player.Inventory.RemoveMainShip(DelMain.Idx);
            OldMainShip = DelMain;
        }
		
		// Reset: the ship stays unlocked but is marked not bought, with its parts at UpgradeBase
		// and its installed parts cleared.
		MainShipInfo ResetMain 	= player.Inventory.FindMainShip( res_change_main.ResetIDX );
        if (null != ResetMain)
        {
            ResetMain.IsBuy = false;
            OldFavorCount = ResetMain.FavorCount;
            ResetMain.Weapon.Id = ResetMain.Detail.UpgradeBase;
            ResetMain.Bomb.Id = ResetMain.Detail.UpgradeBase;
            ResetMain.Ability.Id = ResetMain.Detail.UpgradeBase;
            ResetMain.installedParts.Clear();

            OldMainShip = ResetMain;
        }

		// The handler checks the three cases in a fixed order; if more than one index matched, the
		// last one processed decides OldMainShip and the favor count. The offline builder sets
		// only one.
		MainFlightInfo changer 	= res_change_main.NewFlight;
		if (null != changer)
		{
			// The new ship must already be in the inventory under changer.IDX; on the offline path
			// that is the Idx of the target ship checked in SendChangeMain.
			MainShipInfo main_changer 	= player.Inventory.FindMainShip( changer.IDX );
			
			main_changer.IsLocked 		= false;
            main_changer.IsBuy = true;

            // Part ids of 0 mean an empty slot and are not installed.
            if(changer.leftparts > 0)
            {
                PartsAbilityInfo add_parts = new PartsAbilityInfo(changer.leftparts);
                main_changer.SetInstalledParts(0, add_parts);
            }
            if (changer.rightparts > 0)
            {
                PartsAbilityInfo add_parts = new PartsAbilityInfo(changer.rightparts);
                main_changer.SetInstalledParts(1, add_parts);
            }

			player.CurrentMainShip = main_changer;

			player.CurrentMainShip.FavorCount = OldFavorCount;
								
			// The favor count is written to FavorDataMng under the new ship's index and saved at
			// once, so it persists without a separate save.
			Global.FavorDataMng.SetFavor( player.CurrentMainShip.FavorCount, player.CurrentMainShip.Idx);
			Global.FavorDataMng.SaveData();
		}
		BottomUIUpdate();

        HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
        HangarUIManager.Get.MainUpgradePanelOnOff( false );

		CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();

		if( null != sc )
		{
			string strMsg;
			QDataMessage try_Check_Message = null;
			// Message 16 is shown only when an old ship was found, since it names that ship.
			try_Check_Message = QGameDataMgr.Get.FindMessage( 16 );
			if (try_Check_Message != null && OldMainShip != null)
			{
				strMsg = string.Format( try_Check_Message.Context , OldMainShip.Detail.PlaneName );
				sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
			}
		}

        HangarUIManager.Get.UpdateUI();
        
        WaitNetworkMgr.Get.Hide("REQ_CHANGE_MAIN");
    }

    /// <summary>
    /// Applies a sub step-up. It writes the balances and handles the old sub by index: lock returns
    /// its level to UpgradeBase, remove deletes it, reset returns the level but leaves it unlocked.
    /// It then adds the new sub as a fresh inventory entry, selects it, closes the sub panel and
    /// names the old sub in message 16.
    /// </summary>
    public void res_change_sub_success( RES_CHANGE_SUB res_change_sub )
    {
		PlayerInfo player = Global.PlayerInfo;
		if( null == player )
		{
			return;
		}
		
		player.Core		= res_change_sub.Core;				// 바뀐 재화정보
		player.Crystal 	= res_change_sub.Crystal;			// 바뀐 특수재화 정보
		
		SubShipInfo OldSubShip 	= null;
		
		// A locked sub keeps its entry but goes back to the base level; unlike the main ship there
		// is no bought flag or favor count to carry.
		SubShipInfo LockSub = player.Inventory.FindSubShip(res_change_sub.LockIDX);
		if( null != LockSub )
		{
			LockSub.IsLocked = true;
			LockSub.LevelId = LockSub.Detail.UpgradeBase;
			
			OldSubShip = LockSub;
		}
		
		SubShipInfo DelSub = player.Inventory.FindSubShip(res_change_sub.DelFIDX);
		if( null != DelSub )
		{
            player.Inventory.RemoveSubShip(DelSub.Idx);
			OldSubShip = DelSub;
		}
		
		SubShipInfo ResetSub = player.Inventory.FindSubShip(res_change_sub.ResetIDX);
		if( null != ResetSub)
		{
			ResetSub.LevelId = ResetSub.Detail.UpgradeBase;
			
			OldSubShip = ResetSub;
		}
		
        if (null != res_change_sub.NewFlight)
        {
            // The new sub is built and added here rather than looked up, matching the offline rule
            // that the target sub must not already be owned.
            SubShipInfo subshipinfo = new SubShipInfo();

            subshipinfo.Idx = res_change_sub.NewFlight.IDX;
            subshipinfo.Id = res_change_sub.NewFlight.FlightID;
            subshipinfo.IsLocked = res_change_sub.NewFlight.IsLocked;
            subshipinfo.LevelId = res_change_sub.NewFlight.LevelID;

            player.Inventory.Add(subshipinfo);
            player.CurrentSub = subshipinfo;
        }
		
		BottomUIUpdate();
		
		
        HangarUIManager.Get.PlaneViewType = ePlaneViewType.ALL;
        HangarUIManager.Get.SubUpgradePanelOnOff( false );
		
		CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
		
		if( null != sc )
		{
			string strMsg;
			QDataMessage try_Check_Message = null;
			try_Check_Message = QGameDataMgr.Get.FindMessage( 16 );

			if ( try_Check_Message != null && OldSubShip != null)
			{
				strMsg = string.Format( try_Check_Message.Context  , OldSubShip.Detail.SubName );
				sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
			}
		}

        HangarUIManager.Get.UpdateUI();
        
        WaitNetworkMgr.Get.Hide("REQ_CHANGE_SUB");
    }

    /// <summary>
    /// Reports a core purchase. The gain is the returned core minus the current core, worked out
    /// before overwriting, then shown in message 20: from 100 to 1400 core the message says 1300.
    /// </summary>
    public void res_buy_core_item_success(RES_BUY_CORE_ITEM res_buy_item)
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null != player)
        {
            // 얼마나 샀는지 양을 알기 위해
            int TempCore = res_buy_item.Core - player.Core;

            // The difference must be taken before this assignment; afterwards both values would be
            // equal and the message would say 0.
            player.Core = res_buy_item.Core;
            player.Crystal = res_buy_item.Crystal;

			BottomUIUpdate();
			        
			CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
        
			if( null != sc )
			{
				string strMsg;
				QDataMessage try_Check_Message = null;
				try_Check_Message = QGameDataMgr.Get.FindMessage( 20 );
				if (try_Check_Message != null)
				{
					strMsg = string.Format( try_Check_Message.Context  , TempCore.ToString() );
					sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
				}
			}
        }
    }


    /// <summary>
    /// Applies an in-game DaZhao purchase. It sets the bomb chance count from Count on both sides
    /// of the BuyDaZhaoInGame delegate and takes the returned balances.
    /// </summary>
    public void res_buy_store_item_success_DaZhao(RES_BUY_STORE_ITEM res_buy_item)
    {
        Global.PlayerInfo.GameInfo.SetBombChance(res_buy_item.Count);

        if (Global.PlayerInfo.GameInfo.BuyDaZhaoInGame != null)
        {
            Global.PlayerInfo.GameInfo.BuyDaZhaoInGame();
        }

        Global.PlayerInfo.Core = res_buy_item.Core;
        Global.PlayerInfo.Crystal = res_buy_item.Crystal;

        Global.PlayerInfo.GameInfo.SetBombChance(res_buy_item.Count);
    }

    /// <summary>
    /// Callback of SendBuyNormalBome_InGame. The returned Count becomes the slow-time chance count,
    /// the in-game delegate runs if set, and the balances are copied.
    /// </summary>
    public void res_buy_store_item_success_NormalBome(RES_BUY_STORE_ITEM res_buy_item)
    {
        Global.PlayerInfo.GameInfo.SetSlowChance(res_buy_item.Count);

        if (Global.PlayerInfo.GameInfo.BuyNormalBomeInGame != null)
        {
            Global.PlayerInfo.GameInfo.BuyNormalBomeInGame();
        }


        Global.PlayerInfo.Core = res_buy_item.Core;
        Global.PlayerInfo.Crystal = res_buy_item.Crystal;

        Global.PlayerInfo.GameInfo.SetSlowChance(res_buy_item.Count);

    }
    /// <summary>
    /// Continue handlers that run the matching in-game delegate first and then take the returned
    /// core.
    /// </summary>
    public void res_GoldContinue_NextPlane(RES_RELAYGAME data)
    {
        if (Global.PlayerInfo.GameInfo.BuyFuHuoNextPlaneInGame != null)
        {
            Global.PlayerInfo.GameInfo.BuyFuHuoNextPlaneInGame();
        }
        Global.PlayerInfo.Core = data.Core;
    }

    public void res_GoldContinue_YuanJi(RES_RELAYGAME data)
    {
        if (Global.PlayerInfo.GameInfo.BuyFuHuoYuanJiInGame != null)
        {
            Global.PlayerInfo.GameInfo.BuyFuHuoYuanJiInGame();
        }
        Global.PlayerInfo.Core = data.Core;
    }

    /// <summary>
    /// Applies a store purchase. It hides "StoreBuy" first, takes the balances, sets the item count
    /// to the returned total, plays the effect on the matching shop slot, and refreshes the bottom
    /// bar and the in-game core label.
    /// </summary>
    public void res_buy_store_item_success(RES_BUY_STORE_ITEM res_buy_item)
    {
	    // Hiding comes first, so the indicator is gone even when the store row lookup below finds
	    // nothing.
	    WaitNetworkMgr.Get.Hide("StoreBuy");
		
        PlayerInfo player = Global.PlayerInfo;
        if( null != player )
        {
            player.Core = res_buy_item.Core;
            player.Crystal = res_buy_item.Crystal;

            QDataStore store = QGameDataMgr.Get.FindStoreData(res_buy_item.StoreItem);
            if (null != store)
            {
                // ItemGroup is cast straight to STOREITEM_VALUETYPE, so the store table's group
                // numbers must match that enum. Count is a total, not an increment.
                player.Inventory.SetStoreItem((STOREITEM_VALUETYPE)store.ItemGroup, res_buy_item.Count);

                // find itme slot..
                GameObject[] item_slot_arrays = GameObject.FindGameObjectsWithTag("UIShopItem");

                // The slots are matched by StoreItemID; only the first matching slot plays its
                // effect, because of the break.
                QDataStore item_info = QGameDataMgr.Get.FindStoreData(res_buy_item.StoreItem);
                if (null != item_slot_arrays)
                {
                    foreach (GameObject slot_it in item_slot_arrays)
                    {
                        ItemStore sc = slot_it.GetComponent<ItemStore>();
                        if (null != sc && null != item_info)
                        {
                            if (item_info.StoreItemID == sc.Index)
                            {
                                sc.PlayEffect();

                                break;
                            }
                        }
                    }
                }
            }

            BottomUIUpdate();

			// The in-game core label is refreshed too, so a purchase made during play shows the
			// new balance.
			GameObject obj = GameObject.FindGameObjectWithTag("InGameCoreLabel");
			if( null != obj )
			{
				StoreCoreView sc = obj.GetComponent< StoreCoreView >();
				if( null != sc )
				{
					sc.UpdateCore();
				}
			}
        }
    }
    
	/// <summary>
	/// Reports a star purchase. The gain is the returned star count minus the current ticket
	/// quantity, taken before overwriting: from 5 to 15 stars message 22 reports 10.
	/// </summary>
	public void res_buy_star_item_success(RES_BUY_STAR_ITEM res_buy_item)
	{
		PlayerInfo player = Global.PlayerInfo;
		if( null != player )
		{
			int TempStar 		= res_buy_item.Star - player.GameTicket.Quantity;	//얼마나 스타를 얻었는지를 확인하기 위함.
			player.GameTicket.Quantity = res_buy_item.Star;
			player.Crystal        = res_buy_item.Crystal;
						
			BottomUIUpdate();

			CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
            
			if( null != sc )
			{
				string strMsg;
				QDataMessage try_Check_Message = null;
				try_Check_Message = QGameDataMgr.Get.FindMessage( 22 );
				if (try_Check_Message != null)
				{
					strMsg = string.Format( try_Check_Message.Context, TempStar.ToString() );
					sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
				}	
			}
		}
    }
    
	/// <summary>
	/// Applies a period item purchase. It takes the balances, then sets the item's expiry to now
	/// plus ExpireTime seconds, shows message 18 with the item name, and refreshes every shop slot
	/// whose Index equals the store item.
	/// </summary>
	public void res_buy_period_item_success(RES_BUY_PERIOD_ITEM res_buy_item)
	{
		PlayerInfo player = Global.PlayerInfo;
		if( null != player )
		{
			player.Core = res_buy_item.Core;
			player.Crystal = res_buy_item.Crystal;

			BottomUIUpdate();
		}
		QDataStoreItem store = QGameDataMgr.Get.FindStoreItemData(res_buy_item.StoreItem);
		if (store != null)
		{
            // ExpireTime is the remaining lifetime in seconds, counted from when the response is
            // handled; 3600 gives an expiry one hour from now.
            DateTime exDate = System.DateTime.Now.AddSeconds(Convert.ToDouble(res_buy_item.ExpireTime));

            player.Inventory.SetStoreItem(store.ValueType, exDate);

			CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
			if( null != sc )
			{
				QDataMessage try_Check_Message = null;
				try_Check_Message = QGameDataMgr.Get.FindMessage( 18 );
				if (try_Check_Message != null)
				{
					string strMsg;
					strMsg = string.Format( try_Check_Message.Context, store.ItemName );
					sc.SendMsg( strMsg, CommonMessageBox.MessageType.Message_NON );
				}
			}
		}

        GameObject[] item_slot_arrays = GameObject.FindGameObjectsWithTag("UIShopItem");
        // Unlike the store handler there is no break, so every slot showing this item is
        // refreshed.
        foreach (GameObject slot_it in item_slot_arrays)
        {
            ItemShopBtn sc = slot_it.GetComponent<ItemShopBtn>();
            if (null != sc && sc.Index == res_buy_item.StoreItem)
            {
                sc.UpdateItemSlot();
            }
        }
    }
	
    /// <summary>
    /// Applies an invite result. A star gain shows message 101. Reaching 10, 20, 30 or 40 invites
    /// shows the matching event message, and at 40 also unlocks the Angel1 plane if it is locked.
    /// Stars, core, friendship points and the invite rank are then stored, the friend is marked as
    /// invited, and the indicator is hidden either here or after a mailbox reload.
    /// </summary>
    public void res_invite_success(RES_INVITE res_invite)
    {
        // 얼마나 스타를 얻었는지를 확인하기 위함.
        int inviteStar = res_invite.Star - Global.PlayerInfo.GameTicket.Quantity;
        // The gain uses the ticket count from before the response is applied; the assignment
        // further down must stay after this line.
        if (inviteStar > 0)
        {
            CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
            if (null != sc)
            {
                string strMsg = Global.GameDataMgr.FindMessage(101).Context;
                strMsg = string.Format(strMsg, inviteStar.ToString());
                sc.SendMsg(strMsg, CommonMessageBox.MessageType.Message_NON);
            }
        }

        bool isEvent = false;

        Global.PlayerInfo.InviteCount = res_invite.InvitedCount;

        // Only the exact counts 10, 20, 30 and 40 trigger event messages; 11 or 39 show nothing
        // extra.
        switch (Global.PlayerInfo.InviteCount)
        {
            case 10:
                {
                    CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
                    if (null != sc)
                    {
                        sc.SendMsg(eMessage.MSG_JoinEvent1, CommonMessageBox.MessageType.Message_OK);
                    }
                    isEvent = true;
                }
                break;
            case 20:
                {
                    CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
                    if (null != sc)
                    {
                        sc.SendMsg(eMessage.MSG_JoinEvent2, CommonMessageBox.MessageType.Message_OK);
                    }
                    isEvent = true;
                }
                break;
            case 30:
                {
                    CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
                    if (null != sc)
                    {
                        sc.SendMsg(eMessage.MSG_JoinEvent3, CommonMessageBox.MessageType.Message_OK);
                    }
                    isEvent = true;
                }
                break;
            case 40:
                {
                    // The 40-invite reward unlocks the plane locally; a plane that is already
                    // unlocked is left as it is.
                    MainShipInfo mainshipinfo = Global.PlayerInfo.Inventory.FindMainShipByType(MAIN_PLANE_TYPE.Angel1);
                    if (null != mainshipinfo && mainshipinfo.IsLocked)
                    {
                        mainshipinfo.IsLocked = false;
                    }
                    CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
                    if (null != sc)
                    {
                        sc.SendMsg(eMessage.MSG_JoinEvent4, CommonMessageBox.MessageType.Message_OK);
                    }
                    isEvent = true;
                }
                break;
        }

        if (res_invite.MainFlight.FlightID != 0)
        {

        }

        // Stored values come from the response, replacing any local totals.
        Global.PlayerInfo.GameTicket.Quantity = res_invite.Star;
        Global.PlayerInfo.Core = res_invite.Core;
        Global.PlayerInfo.FriendInfo.FriendlyPoint = res_invite.FriendlyPoint;
        Global.PlayerInfo.InviteKing = res_invite.InviteKing;

        BottomUIUpdate();

        // The friend named by the response is marked as invited, so the list shows the invite as
        // sent.
        FriendData friend = Global.PlayerInfo.GetFriendData(res_invite.FriendID);
        friend.bSendInvite = true;

        if (res_invite.RewardGift)
        {
            CommonMessageBox.Get.SendMsg(eMessage.MSG_FriendshipPointGiftText, CommonMessageBox.MessageType.Message_OK);
        }

        // Without the community panel the method returns before the mailbox reload or the Hide.
        GameObject community = Global.UtilFunction.GetChild_AtLobby("CommunityPanelPrefab");
        if (null == community)
        {
            return;
        }
        // After a milestone the mailbox is reloaded so the event reward messages appear; the
        // reload's handler hides "REQ_INVITE".
        if (isEvent)
        {
            REQ_LIST_MSG_V31 list = new REQ_LIST_MSG_V31();
            list.accesstoken = Global.AccountInfo.AccessToken;
            list.userid = Global.PlayerInfo.UserID;
            SendListMsg_Invite(list);
        }
        else
        {
            WaitNetworkMgr.Get.Hide("REQ_INVITE");
        }
    }

	/// <summary>
	/// Stores the message list as received, without filtering out unknown types. It updates the
	/// count badges, rebuilds the community panel when it is showing, and hides "REQ_INVITE".
	/// </summary>
	public void res_list_msg_invite_success(RES_LIST_MSG res_list_msg)
	{
		Global.PlayerInfo.MsgList = res_list_msg.MsgList;
		UpdateMsgCount();

        GameObject list = Global.UtilFunction.GetChild_AtLobby("CommunityPanelPrefab");

        if (null != list)
        {
            GameObject top = GameObject.Find("CommonTopMenuPrefab");
            TopMenuEvent sc = top.GetComponent<TopMenuEvent>();
            // The panel is rebuilt only when it is active and the top menu's current panel is
            // Community, so a hidden panel does not rebuild itself.
            if (null != list && list.active && sc.GetCurrentPanel() == TopMenuEvent.TopMenuPanelType.Panel_Community)
            {
                list.SendMessage("OnControlAwake");
            }
        }

		WaitNetworkMgr.Get.Hide("REQ_INVITE");
	}

    /// <summary>
    /// Stores the message list, drops entries whose type IsUndefinedMsgType reports as undefined,
    /// updates the badges, rebuilds the community panel when visible, and hides "REQ_LIST_MSG".
    /// </summary>
    public void res_list_msg_success(RES_LIST_MSG res_list_msg)
    {
        Global.PlayerInfo.MsgList = res_list_msg.MsgList;
        List<MsgData> unknowMsgs = new List<MsgData>();

        // Unknown entries are collected first and removed in a second loop, because removing from
        // a List during its own foreach throws InvalidOperationException.
        foreach (MsgData msg in Global.PlayerInfo.MsgList)
        {
            if (Global.UtilFunction.IsUndefinedMsgType((eMessageType)msg.MsgType))
            {
                unknowMsgs.Add(msg);
            }
        }

        foreach (MsgData unknowMgs in unknowMsgs)
        {
            Global.PlayerInfo.MsgList.Remove(unknowMgs);
        }

        UpdateMsgCount();

        GameObject list = Global.UtilFunction.GetChild_AtLobby("CommunityPanelPrefab");

        if (null != list)
        {
            GameObject top = GameObject.Find("CommonTopMenuPrefab");
            TopMenuEvent sc = top.GetComponent<TopMenuEvent>();
            if (null != list && list.active && sc.GetCurrentPanel() == TopMenuEvent.TopMenuPanelType.Panel_Community)
            {
                list.SendMessage("OnControlAwake");
            }
        }

        WaitNetworkMgr.Get.Hide("REQ_LIST_MSG");
    }

    /// <summary>
    /// Login-chain mailbox step. It filters unknown message types like res_list_msg_success, then
    /// continues the chain with group info when the player has a group id, or with friend scores
    /// when not.
    /// </summary>
    public void res_list_msg_login_success(RES_LIST_MSG res_list_msg)
    {
        Global.PlayerInfo.MsgList = res_list_msg.MsgList;
        List<MsgData> unknowMsgs = new List<MsgData>();

        // 이해가 되지 않는 이용자의 신청 정보를 받았을 경우.
        foreach (MsgData msg in Global.PlayerInfo.MsgList)
        {
            if (Global.UtilFunction.IsUndefinedMsgType((eMessageType)msg.MsgType))
            {
                unknowMsgs.Add(msg);
            }
        }

        foreach (MsgData unknowMgs in unknowMsgs)
        {
            Global.PlayerInfo.MsgList.Remove(unknowMgs);
        }

        // Both branches end in res_list_friend_score_success, through res_group_info_login or its
        // failure handler, so login continues either way.
        if (Global.PlayerInfo.GroupID != null && Global.PlayerInfo.GroupID.Length > 0)
        {
            //그룹 최신정보를 받아온다.
            REQ_GROUP_INFO send = new REQ_GROUP_INFO();
            send.accesstoken = Global.AccountInfo.AccessToken;
            send.userid = Global.PlayerInfo.UserID;
            SendGroupInfo_Login(send);
        }
        else
        {
            REQ_LIST_FRIEND_SCORE_V31 s3 = new REQ_LIST_FRIEND_SCORE_V31();
            s3.userid       = Global.PlayerInfo.UserID;
            s3.accesstoken  = Global.AccountInfo.AccessToken;
            NetPlayManager.Get.RequestListFriendScore(s3, res_list_friend_score_success, netfail);
        }
    }


    /// <summary>
    /// Hides "GOLDCONTINUE", activates the continue panel and all its children, starts its continue
    /// flow, and takes the returned core.
    /// </summary>
    public void res_GoldContinue(RES_RELAYGAME data)
	{
		WaitNetworkMgr.Get.Hide("GOLDCONTINUE");

		GameObject go = Global.UtilFunction.GetChild_AtMainGame( "ContinuePanel" );
		if( null != go )
		{
			go.SetActiveRecursively( true );
			go.GetComponent< ContinueGameDialog >().OnRequestContinue();
		}
		Global.PlayerInfo.Core = data.Core;
	}

	/// <summary>
	/// Coroutine that starts an asynchronous scene load and yields in 0.1 s steps until the
	/// AsyncOperation reports done.
	/// </summary>
	public IEnumerator LoadScene(string scenename)
    {
        int i = 0;
        AsyncOperation async = Application.LoadLevelAsync(scenename);
		
        while (!async.isDone)
        {
            i++;
            i = i % 5;
            yield return new WaitForSeconds(0.1f);
        }
    }
    
	
	/// <summary>
	/// Copies lock state and the three part levels from a flight description onto the inventory
	/// ship with the same index; the ship must exist, since it is used without a null test.
	/// </summary>
	void OpenMainShipOfInventory( MainFlightInfo flightInfo )
    {
        Inventory inventory = Global.PlayerInfo.Inventory;
		
        MainShipInfo main 	= inventory.FindMainShip( flightInfo.IDX );
		
        main.IsLocked 		     = flightInfo.IsLocked;
        main.Weapon.Id             = flightInfo.WeaponLevelID;
        main.Ability.Id            = flightInfo.AbilityLevelID;
        main.Bomb.Id               = flightInfo.BombLevelID;
    }

    /// <summary>
    /// Reloads the mailbox with the stored token and user id through SendListMsg, which shows the
    /// "REQ_LIST_MSG" indicator.
    /// </summary>
    private void RefreshMailingList()
    {
		REQ_LIST_MSG_V31 check_req_server = new REQ_LIST_MSG_V31();

		check_req_server.accesstoken		= Global.AccountInfo.AccessToken;
		check_req_server.userid				= Global.PlayerInfo.UserID;
		
		SendListMsg( check_req_server );
    }
	
	/// <summary>
	/// Runs the normal accept handler and then reloads the mailbox, so the accepted wake-up package
	/// no longer appears in the list.
	/// </summary>
	public void res_accept_msg_success_wakeup_package( RES_ACCEPT_MSG res_accept_msg )
    {
        res_accept_msg_success(res_accept_msg);
        RefreshMailingList();
    }
	
    public void res_accept_msg_success( RES_ACCEPT_MSG res_accept_msg )
    {
    }

    /// <summary>
    /// Asks the gift and invite count panels to redraw their text. DontRequireReceiver keeps
    /// SendMessage from logging an error when a panel has no UpdateString method.
    /// </summary>
    public void UpdateMsgCount()
	{
        GameObject giftcount = Global.UtilFunction.GetChild_AtLobby("GiftCountPanel");
		if( null != giftcount )
		{
            giftcount.SendMessage("UpdateString", SendMessageOptions.DontRequireReceiver);
		}

		GameObject invitecount = Global.UtilFunction.GetChild_AtLobby("InviteCountPanel");
		if( null != invitecount )
		{
			invitecount.SendMessage("UpdateString", SendMessageOptions.DontRequireReceiver);
		}
    }
	
	/// <summary>
	/// Completes a payment. It hides "Payment", sets crystal from the response, updates the bottom
	/// bar's crystal directly, and notifies any OnPackageItemBuy subscriber with the store id.
	/// </summary>
	public void res_payment_success( RES_PAYMENT res_payment )
	{
        // 결제 창을 끈다 
        WaitNetworkMgr.Get.Hide("Payment");

        Debug.Log("Payment Success Log Receive");

		Global.PlayerInfo.Crystal = res_payment.crystal;
        GameObject go = GameObject.FindWithTag("UI_CommonBottomMenu");
        if (go != null)
        {
            CommonBottomMenu bottomMenu = go.GetComponent<CommonBottomMenu>();
            if (bottomMenu != null)
            {
                bottomMenu.UpdateCrystal(res_payment.crystal);
            }
        }
        // The event is raised only when something has subscribed; the store id lets the subscriber
        // identify the package.
        if (null != Global.OnPackageItemBuy)
        {
            Global.OnPackageItemBuy(res_payment.storeid);
        }
	}

	public void res_payment_success_ld( RES_PAYMENT_LD res_payment_ld )
    {
    }

    /// <summary>
    /// Applies a star send: hides the indicator, stores the proud rank and friendship points, sets
    /// the friend's next-send wait through SetScoreData, and announces a friendship gift when
    /// RewardGift is set.
    /// </summary>
    public void res_send_star_success( RES_SEND_STAR res_send_star )
    {
		WaitNetworkMgr.Get.Hide("REQ_SEND_STAR");

		Global.PlayerInfo.ProudKing 			= res_send_star.ProudKing;
		Global.PlayerInfo.FriendInfo.FriendlyPoint		= res_send_star.FriendlyPoint;
        Global.PlayerInfo.SetScoreData(res_send_star.FriendID, res_send_star.NextStarSec);

        foreach (FriendData deal in Global.PlayerInfo.FriendInfo.FriendDataList)
        {
            if (string.Compare(deal.FriendID, res_send_star.FriendID) == 0)
            {
                break;
            }
        }
		if( true == res_send_star.RewardGift  )
		{
            CommonMessageBox.Get.SendMsg(eMessage.MSG_FriendshipPointGiftText, CommonMessageBox.MessageType.Message_OK);
		}
    }

    /// <summary>
    /// Clears session data before going back to login: both friend lists, the messages, the player
    /// via Reset, and the group data. With no PlayerInfo it does nothing. MsgList must not be null
    /// when this runs.
    /// </summary>
    public void InitLoginScene()
    {
        if (Global.PlayerInfo != null)
        {
            if (Global.PlayerInfo.FriendInfo != null)
            {
                Global.PlayerInfo.FriendInfo.InviteFriendDataList.Clear();
                Global.PlayerInfo.FriendInfo.FriendDataList.Clear();
            }
            else
            {

            }
            Global.PlayerInfo.MsgList.Clear();
            Global.PlayerInfo.Reset();
            Global.GroupInfo.SetGroupData(null);
        }
        else
        {
        }
    }

    /// <summary>
    /// Message-box callback after leaving: the session is cleared and LoginScene is loaded,
    /// whichever button was pressed.
    /// </summary>
    private void ReceiveUnregister(bool isOK)
    {
        Get.InitLoginScene();
        Application.LoadLevel("LoginScene");
    }

    /// <summary>
    /// Completes an account leave. It hides the indicator and resets the stored
    /// "TermsAndConditions" flag, so the terms dialog appears again for the next sign-up. It then
    /// shows the leave message, whose OK runs ReceiveUnregister.
    /// </summary>
    public void res_leave_success(RES_LEAVE res_leave)
    {
        WaitNetworkMgr.Get.Hide("REQ_LEAVE");

        // 한번 시작 다이얼로그가 사라져야하는데 탈퇴 후엔 시작해서는 안되는 버그로 인해 추가
        DataSerializeMgr.SetBool("TermsAndConditions", false);
        
        GroupData group = Global.GroupInfo.groupData;
        if (null != group)
        {
            if (group.IsCaptain())
            {
                int myIndex = group.GetMyIndex();
                for (int i = 0; i < Global.maxPartyCount; i++)
                {
                    if (i == myIndex) continue;
                    string id = group.GetMemberID(i);
                }
            }
            else
            {
                string id = group.GetMemberID(0);
            }
        }

        // Returning to the login scene is left to the message box's callback, so the player sees
        // the message first.
        CommonMessageBox.Get.SendMsg(eMessage.MSG_GameQuitSucess, CommonMessageBox.MessageType.Message_OK, ReceiveUnregister);
	}

	public void res_select_success( RES_SELECT res_select )
	{
	}

	public void res_giftbox_success( RES_GIFTBOX res_gifbox )
	{
	}

	public void res_decompose_success( RES_DECOMPOSE res_decompose )
	{
	}

	/// <summary>
	/// Login-chain step. Every friend named in the invited list is marked as invited; ids not in
	/// the friend data are skipped. The chain then continues with SendListMsg_Login.
	/// </summary>
	public void res_invited_list_success( RES_INVITED_LIST res_invited_list )
	{
        foreach (string id in res_invited_list.InvitedList)
        {
            FriendData data = Global.PlayerInfo.GetFriendData(id);
            if (null != data)
            {
                data.bSendInvite = true;
            }
        }

        REQ_LIST_MSG_V31 list = new REQ_LIST_MSG_V31();
        list.accesstoken = Global.AccountInfo.AccessToken;
        list.userid = Global.PlayerInfo.UserID;
        SendListMsg_Login(list);
    }

    /// <summary>
    /// The friend-score response itself is not read here; the chain ends with a friend status check
    /// that uses the stored credentials.
    /// </summary>
    public void res_list_friend_score_success(RES_LIST_FRIEND_SCORE res_list_friend_score)
    {
        REQ_FRIENDSTATUSCHECK send = new REQ_FRIENDSTATUSCHECK();
        send.userid = Global.PlayerInfo.UserID;
        send.accesstoken = Global.AccountInfo.AccessToken;
		QUseNetworkHelper.Get.SendFriendStatusCheck(send);
    }

    private void res_FriendStatusCheck(RES_FRIENDSTATUSCHECK data)
    {
    }

    /// <summary>
    /// Stores the two acceptance settings returned by the server after hiding the options
    /// indicator.
    /// </summary>
    public void res_option_success( RES_OPTION res_option )
	{
		WaitNetworkMgr.Get.Hide("REQ_OPTION");
		Global.PlayerInfo.AcceptableMsg		= res_option.AcceptableMsg;
		Global.PlayerInfo.AcceptableGroup 	= res_option.AcceptableGroup;
    }

	/// <summary>
	/// A group id in the response means the group exists, so group info is fetched and its handler
	/// hides "REQ_GROUP_CREATE". With an empty or null id the indicator is hidden here instead.
	/// </summary>
	public void res_group_create( RES_GROUP_CREATE res_group_create )
	{
        if (!string.IsNullOrEmpty(res_group_create.GroupID))
        {
            REQ_GROUP_INFO send = new REQ_GROUP_INFO();
            send.accesstoken = Global.AccountInfo.AccessToken;
            send.userid = Global.PlayerInfo.UserID;
            SendGroupInfo_create(send);
        }
        else
        {
            WaitNetworkMgr.Get.Hide("REQ_GROUP_CREATE");
        }
    }

    /// <summary>
    /// Confirms a group invite with message 30, formatted with the invited friend's display name,
    /// then hides "REQ_GROUP_INVITE".
    /// </summary>
    public void res_group_invite( RES_GROUP_INVITE res_group_invite )
	{
        FriendData Friend = Global.PlayerInfo.GetFriendData(res_group_invite.FriendID);

        CommonMessageBox sc = m_objSystemMassage.GetComponent<CommonMessageBox>();
        if (null != sc)
        {
            string strMsg = Global.GameDataMgr.FindMessage(30).Context;
            strMsg = string.Format(strMsg, Global.PlayerInfo.GetFriendName(res_group_invite.FriendID));
            sc.SendMsg(strMsg, CommonMessageBox.MessageType.Message_NON);
        }
        WaitNetworkMgr.Get.Hide("REQ_GROUP_INVITE");
	}

	/// <summary>
	/// Stores the group data and continues the login chain with the friend-score request.
	/// </summary>
	public void res_group_info_login( RES_GROUP_INFO res_group_info )
	{
        Global.GroupInfo.SetGroupData(res_group_info);

        REQ_LIST_FRIEND_SCORE_V31 s3 = new REQ_LIST_FRIEND_SCORE_V31();
        s3.userid = Global.PlayerInfo.UserID;
        s3.accesstoken = Global.AccountInfo.AccessToken;
        NetPlayManager.Get.RequestListFriendScore(s3, res_list_friend_score_success, netfail);
    }

    /// <summary>
    /// Hides "REQ_GROUP_CREATE", the key shown by SendGroupCreate, once the new group's info has
    /// arrived.
    /// </summary>
    public void res_group_info_create( RES_GROUP_INFO res_group_info )
    {
        GroupInfoRefresh(res_group_info);

        WaitNetworkMgr.Get.Hide("REQ_GROUP_CREATE");
    }
    
	/// <summary>
	/// Success handler of SendGroupInfo; clearing sendgroupinfo here lets the next group-info
	/// request through.
	/// </summary>
	public void res_group_info( RES_GROUP_INFO res_group_info )
	{        
        GroupInfoRefresh(res_group_info);
        
		WaitNetworkMgr.Get.Hide("REQ_GROUP_INFO");
        sendgroupinfo = false;
    }
    
	/// <summary>
	/// Tab-activation flow: after refreshing group info it requests the group result, whose failure
	/// handler hides this flow's indicator.
	/// </summary>
	public void res_group_info_tapactive( RES_GROUP_INFO res_group_info )
	{
		GroupInfoRefresh(res_group_info);

        REQ_GROUP_RESULT send = new REQ_GROUP_RESULT();
        send.accesstoken = Global.AccountInfo.AccessToken;
        send.userid = Global.PlayerInfo.UserID;
        SendGroupResult(send);
    }

    /// <summary>
    /// On failure the stored group is cleared, but the result request is still sent so the flow
    /// goes on.
    /// </summary>
    public void res_group_info_tapactive_fail(string code, string error)
    {
        Global.GroupInfo.SetGroupData(null);

        REQ_GROUP_RESULT send = new REQ_GROUP_RESULT();
        send.accesstoken = Global.AccountInfo.AccessToken;
        send.userid = Global.PlayerInfo.UserID;
        SendGroupResult(send);
    }

    /// <summary>
    /// In-game variant: the data is stored directly and "REQ_GROUP_INFO_GAME" is hidden.
    /// </summary>
    public void res_group_info_game( RES_GROUP_INFO res_group_info )
	{
        Global.GroupInfo.SetGroupData(res_group_info);
        
        WaitNetworkMgr.Get.Hide("REQ_GROUP_INFO_GAME");
    }
    
	/// <summary>
	/// Hides the key shown by SendGroupInfo_acceptmsg once the group info has been refreshed.
	/// </summary>
	public void res_group_info_acceptmsg( RES_GROUP_INFO res_group_info )
	{
        GroupInfoRefresh(res_group_info);
        
		WaitNetworkMgr.Get.Hide("REQ_GROUP_INFO_ACCEPTMSG");
	}

    public void GroupInfoRefresh(RES_GROUP_INFO res_group_info)
    {
    }

    /// <summary>
    /// A failed group lookup at login clears the stored group and still requests friend scores, so
    /// login is not halted.
    /// </summary>
    public void res_group_info_login_fail(string code, string error)
    {
        Global.GroupInfo.SetGroupData(null);

        REQ_LIST_FRIEND_SCORE_V31 s3 = new REQ_LIST_FRIEND_SCORE_V31();
        s3.userid = Global.PlayerInfo.UserID;
        s3.accesstoken = Global.AccountInfo.AccessToken;
        NetPlayManager.Get.RequestListFriendScore(s3, res_list_friend_score_success, netfail);
    }

    public void res_group_info_fail(string code, string error)
    {
    }

    /// <summary>
    /// Clears the stored group and hides the in-game indicator, so play continues without group
    /// data.
    /// </summary>
    public void res_group_info_game_fail(string code, string error)
    {
        Global.GroupInfo.SetGroupData(null);
        WaitNetworkMgr.Get.Hide("REQ_GROUP_INFO_GAME");
    }

    public void res_group_request(RES_GROUP_REQUEST res_group_request)
    {
    }

    /// <summary>
    /// Hides the request indicator and shows the failure through res_fail. For code "909" it then
    /// reloads group info; that call does nothing while another group-info request is pending.
    /// </summary>
    public void res_group_request_fail(string code, string error)
	{
        WaitNetworkMgr.Get.Hide("REQ_GROUP_REQUEST");
		
		res_fail( code, error );

        // The code is compared as a string, exactly as received.
        if (code == "909")
        {
            REQ_GROUP_INFO send = new REQ_GROUP_INFO();
            send.userid = Global.PlayerInfo.UserID;
            send.accesstoken = Global.AccountInfo.AccessToken;
            SendGroupInfo(send);
        }
    }

    public void res_group_destroy(RES_GROUP_DESTROY res_group_destroy)
    {
    }

	public void res_group_leave( RES_GROUP_LEAVE res_group_leave )
    {
    }

    public void res_group_comment(RES_GROUP_COMMENT res_group_comment)
    {
    }

    public void res_group_result(RES_GROUP_RESULT res_group_result)
    {
    }

    /// <summary>
    /// Hides the tab-activation indicator shown by SendGroupInfo_tapActive before the general
    /// failure handling.
    /// </summary>
    private void res_group_result_fail(string code, string errormsg)
    {
        WaitNetworkMgr.Get.Hide("REQ_GROUP_INFO_TAPACTIVE");
        res_fail(code, errormsg);
    }
	
	/// <summary>
	/// Takes the crystal total returned for a redeemed coupon and refreshes the bar.
	/// </summary>
	public void res_coupon( RES_COUPON res_coupon )
	{
		PlayerInfo player = Global.PlayerInfo;
		if( null != player )
		{
			player.Crystal = res_coupon.Crystal;
            BottomUIUpdate();
		}
    }

    /// <summary>
    /// Stores the ticket count and works out the next refill time as now plus StarNextSecond
    /// seconds.
    /// </summary>
    public void res_startick(RES_STARTICK res_startick)
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null != player)
        {
			player.GameTicket.Quantity = res_startick.Star;
			player.GameTicket.NextUpdate = DateTime.Now.AddSeconds(res_startick.StarNextSecond);
            BottomUIUpdate();
        }
    }
    
	/// <summary>
	/// Takes the balances returned after a review reward, refreshes the bar and hides "REQ_REVIEW".
	/// </summary>
	public void res_review( RES_REVIEW review )
	{
		Global.PlayerInfo.Core		= review.Core;
		Global.PlayerInfo.Crystal	= review.Crystal;
		
		BottomUIUpdate();

		WaitNetworkMgr.Get.Hide("REQ_REVIEW");
	}

	public void res_proud( RES_PROUD res_proud )
	{
		Global.PlayerInfo.ProudKing = res_proud.ProudKing;
		
		if (Global.PlayerInfo.FriendInfo.FriendDataList.Exists(d => d.FriendID == res_proud.FriendID))
		{
        }
	}

	/// <summary>
	/// Adds each non-null shop entry of the config response to the inventory's config data; null
	/// entries are skipped.
	/// </summary>
	public void res_configinfo( RES_CONFIG_INFO res_config )
	{
        foreach( ControlInfo data in res_config.Control )
		{
            if (data != null)
            {
            }
        }
		
		foreach( ShopInfo data in res_config.Shop )
		{
            if (data != null)
            {
               Global.PlayerInfo.Inventory.AddConfigInfo(data);
            }
        }
    }
	
	public void res_eventcheck_success( RES_EVENTCHECK res_eventcheck )
	{
    }
    
	/// <summary>
	/// Confirms an event. Without any event list it returns at once. Otherwise it looks for the
	/// confirmed event id; only when it is found is isEventConfirm cleared for new confirms.
	/// "EventConfirm" is hidden in both cases past the first check.
	/// </summary>
	public void res_eventconfirm_success( RES_EVENTCONFIRM res_eventconfirm )
	{
        if (Global.PlayerInfo.EventInfo == null)
        {
            return;
        }

        bool session_out = false;
        string event_title = string.Empty;
        string event_url = string.Empty;
        
        // The search stops at the first event whose id matches the response.
        foreach( EventInfo data in Global.PlayerInfo.EventInfo )
        {
            if (data.EventID == res_eventconfirm.EventID)
            {
                session_out = true;
                event_title = string.Empty;
                event_url = data.GameURL;
                break;
			}
		}
		
		if( true == session_out )
		{
			isEventConfirm = false;
		}

		WaitNetworkMgr.Get.Hide("EventConfirm");
    }

    public void res_giveflight_success(RES_GIVEFLIGHT res_giveflight)
    {
    }

    /// <summary>
    /// Message-box callback for a given flight: switches the hangar to the main-plane view and
    /// tells the EventNoticeChecker object through SendMessage "OnGiveFlight". With the default
    /// options, Unity logs an error if no receiver has that method.
    /// </summary>
    private void GiveFlightReceive(bool isOK)
    {
        HangarUIManager.Get._ViewType = HangarUIManager.UI_PLANETYPE.MAINPLANE;

        GameObject gocheck = GameObject.Find("EventNoticeChecker");
        if (null != gocheck)
        {
            gocheck.SendMessage("OnGiveFlight");
        }
    }

    /// <summary>
    /// Stores the grade reward result. When the weekly rank popup exists, it clears the pending
    /// GradeReward flag and refreshes the popup's content.
    /// </summary>
    public void res_gradereward_success(RES_GRADEREWARD res_gradereward)
    {
        Global.PlayerInfo.IsGradeReward = res_gradereward.result;
        GameObject go = GameObject.FindWithTag("WeekRankRewardPopup");
        if (null != go)
        {
            WeekRankRewardPopup sc = go.GetComponent<WeekRankRewardPopup>();
            if (null != sc)
            {
                Global.PlayerInfo.GradeReward = false;
                sc.AllActive(true);
                sc.ChangeInfo();
            }
        }
    }
    /// <summary>
    /// Shows the package item popup when the response lists any conditions. It stores them,
    /// instantiates the popup prefab from Resources, and places it under the object tagged
    /// CommonPanel at local z -400 with unit scale.
    /// </summary>
    public void res_packageitem_success(RES_PACKAGEITEM data)
    {
        int count = data.ConditionList.Count;
        // An empty condition list returns before anything is stored, so the earlier conditions
        // stay in place.
        if (count <= 0)
        {
            return;
        }

        Global.PlayerInfo.listPackageItemCondition = data.ConditionList;

		string strPopupPath = "Prefabs/UI/PackageItem/PackageItemPopupPrefab";
        GameObject goPopup = (GameObject)Instantiate(Resources.Load(strPopupPath, typeof(GameObject)));
        if (null == goPopup)
        {
            return;
        }
        GameObject gocomon = GameObject.FindWithTag("CommonPanel");
        if (gocomon == null)
        {
            return;
        }
        // The popup becomes a child of the common panel; the z of -400 and scale of 1 are set
        // after parenting, so they are local to that panel.
        goPopup.transform.parent = gocomon.transform;
        goPopup.transform.localPosition = new Vector3(0.0f, 0.0f, -400.0f);
        goPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Passes equip and combine results to the parts panels after hiding their indicator keys; the
    /// panel fields must hold the expected components.
    /// </summary>
    private void res_equipparts_success(RES_EQUIPPARTS data)
    {
        WaitNetworkMgr.Get.Hide("EQUIPPARTS");
        panelPartsManager.GetComponent<PanelPartsManage>().ResponseInstallParts(data);
    }
    private void res_combineparts_success(RES_COMBINEPARTS data)
    {
        WaitNetworkMgr.Get.Hide("COMBINEPARTS");
        panelPartsCombine.GetComponent<PanelPartsCombine>().ResponseCombine(data);
    }
    
	private void res_missioncheck_success(RES_MISSIONCHECK data)
    {
    }

    /// <summary>
    /// Shows a gacha result from either path. A null response only hides "GACHA". Otherwise it
    /// takes the balances, activates and initialises the panel if it is hidden, hides the indicator
    /// unless the ticket flag is set, and either resets the panel or clears and replays it
    /// depending on the restart count. It then plays sound, stores the result and item count,
    /// starts the cube loop and adds the reward items.
    /// </summary>
    public void res_gacharesult_success( RES_GACHA data)
    {
        if (data == null)
        {
            WaitNetworkMgr.Get.Hide("GACHA");
            return;
        }

        Global.PlayerInfo.Core      = data.Core;
        Global.PlayerInfo.Crystal   = data.Crystal;

        GachaResultBefor cs = GachaResult.GetComponent<GachaResultBefor>();
        // The panel is activated first so that InitProgress runs on an active hierarchy.
        if (!GachaResult.active)
        {
            GachaResult.SetActiveRecursively(true);
            cs.InitProgress();
        }

        if (null != cs)
        {
            if (cs.m_GachaResult.m_Tiket == false)
                WaitNetworkMgr.Get.Hide("GACHA");

            // With a restart count of 0 or less the panel starts fresh with the cube selection
            // hidden; a positive count clears the previous result and replays the effect.
            if (cs.m_iGachaRestartCount <= 0)
            {
                cs.init();
                cs.ObjCubeSelect.SetActiveRecursively(false);
            }
            else
            {
                cs.ClearData();
                cs.PlayEffect();
            }

            cs.PlaySound();
            
            // The response is stored before AddChild so the item panel builds from this result.
            cs.m_GachaResult.m_Gacha = data;
            cs.m_GachaResult.m_ItemListCount = data.CapsuleRewardList.Count;
            cs.Play_CubeAnimation_Loop();

            cs.MoFang_GachaItem_Panel.AddChild(cs.m_GachaResult.m_Gacha);
        }
        
		cs.ResetButton(false);

        BottomUIUpdate();
    }

    /// <summary>
    /// Selects the hangar tab by setting isChecked on the UICheckbox of the child "01_Hanger" under
    /// TopMenuPanel/ControlGrid; a missing step ends the search quietly.
    /// </summary>
    private void MoveHanger()
    {
        GameObject obj = GameObject.FindWithTag("TopMenuPanel");
        if (obj != null)
        {
            Transform tras = obj.transform.FindChild("ControlGrid");
            if (tras != null)
            {
                Transform hobj = tras.FindChild("01_Hanger");
                if (hobj != null)
                {
                    UICheckbox btn = hobj.GetComponent<UICheckbox>();
                    if (btn != null)
                    {
                        btn.isChecked = true;
                    }
                }
            }
        }
    }
	
	//Network Callback
	public void OnNetFailRev( bool isOK )
	{
		// Message-box callback for sync failures and duplicate logins: clears the session and
		// loads LoginScene whichever button was pressed.
		InitLoginScene();
        Application.LoadLevel("LoginScene");
    }

    /// <summary>
    /// Maintenance callback; the application quits when the message is dismissed.
    /// </summary>
    public void OnMaintence(bool isOk)
    {
        Application.Quit();
    }

    /// <summary>
    /// Payment failures are only logged and the "Payment" indicator hidden; no message is shown.
    /// </summary>
    public void res_fail_payment(string code, string errormsg)
    {
        Debug.LogWarning(string.Format("res_fail({0}):{1}", code, errormsg));
        WaitNetworkMgr.Get.Hide("Payment");
    }

    /// <summary>
    /// Failure handler for requests that spend currency. In MainGameScene it passes everything to
    /// res_fail. Elsewhere it force-hides the indicator and reads the code as a number. 723 and 724
    /// show messages 12 and 13 and open the core or crystal shop. Any other code shows its system
    /// message followed by the code, such as "&lt;text&gt; [5302]".
    /// </summary>
    public void res_fail_Money(string code, string errormsg)
    {
		if (Application.loadedLevelName == "MainGameScene")
		{
			res_fail(code, errormsg);
			return;
		}

        // HideForce clears the indicator whatever key it was shown with, since the failing
        // request's key is not known here.
        WaitNetworkMgr.Get.HideForce();

        CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();

        try
        {
            // A non-numeric code throws FormatException, and the catch below shows the generic
            // sync-failed message instead.
            int nReason = Convert.ToInt32(code);

            // Short currency leads the player to the matching shop. When message 12 or 13 is
            // missing, the code falls through to the system-message lookup.
            if (nReason == 723)
            {
                QDataMessage try_Check_Message = null;
                try_Check_Message = QGameDataMgr.Get.FindMessage(12);
                if (try_Check_Message != null)
				{
					// 코어 상점으로 가기
					sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_NON);
					RecvGoCorePanel(true);
					if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
						HangarUIManager.Get.UpdateUpgradePanel();

					return;
				}
			}
			else if (nReason == 724)
			{
				QDataMessage try_Check_Message = null;
				try_Check_Message = QGameDataMgr.Get.FindMessage(13);
				if (try_Check_Message != null)
				{
					// 크리스탈 상점으로 가기
					sc.SendMsg(try_Check_Message.Context, CommonMessageBox.MessageType.Message_NON);
					RecvGoCrystalPanel(true);
					if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
						HangarUIManager.Get.UpdateUpgradePanel();

					return;
				}
			}
			
			// Any exception here, including a missing system-message row, lands in the catch and
			// shows the generic message.
			QDataSysMessage try_Check_sys = null;
			try_Check_sys = QGameDataMgr.Get.FindSysMessage( nReason );
			if (null != sc)
            {
				string strMsg = try_Check_sys.Context + " [" + nReason.ToString() + "]";
				sc.SendMsg(strMsg, CommonMessageBox.MessageType.Message_NON);
			}
			else
			{
				Debug.Log("Not found msgbox");
			}
        }
        catch( Exception e )
        {
            // Fallback when the code cannot be handled normally; sc was fetched before the try, so
            // the catch can still use it.
            Debug.LogWarning( "Exception:" + e.Message );
			
            if( m_objSystemMassage != null )
            {
				if( sc != null )
				{
					sc.SendMsg(eMessage.MSG_ResultSyncFailedText, CommonMessageBox.MessageType.Message_NON);
				}
				else
				{
					Debug.Log("Not found msgbox");
				}
            }
        }
    }

    private void RecvGoCorePanel( bool isOk )
    {
        if (isOk)
        {
            OpenBuyPanel(CommonBottomMenu.EventType.Event_CoreBuy);
		}
    }
    private void RecvGoCrystalPanel( bool isOk )
    {
        if (isOk)
        {
            OpenBuyPanel(CommonBottomMenu.EventType.Event_CrystalBuy);
		}
    }

    /// <summary>
    /// Opens a purchase panel by passing the event type to the lobby's CommonBottomMenu, as a click
    /// on its button would.
    /// </summary>
    private void OpenBuyPanel(CommonBottomMenu.EventType type)
    {
        GameObject go = Global.UtilFunction.GetChild_AtLobby("CommonBottomMenuPrefab");
        if (null != go)
        {
            go.GetComponent< CommonBottomMenu >().OnClickEvent( type );
        }
    }

	
	/// <summary>
	/// General failure handler. It force-hides the indicator, logs, and reads the code as a number.
	/// Codes 910 and 5007 are silent. 1000 reports that warp is disabled. 113 shows message 104
	/// with the user id. 102 resets the play-time limit. 103 and 163 send the player back to login.
	/// 99 shows the server's maintenance text and quits on OK. Any other code shows errormsg as
	/// received.
	/// </summary>
	public void res_fail( string code, string errormsg )
    {	
        WaitNetworkMgr.Get.HideForce();

        Debug.LogWarning(string.Format("res_fail({0}):{1}", code, errormsg));

        try
        {
            int nReason = Convert.ToInt32(code);

            // These two codes return without a message box.
            if (nReason == 910)
            {
                return;
            }
            if (nReason == 5007)
            {
                return;
            }
            if (nReason == 1000)
            {
                //Warp Stage 제한
                CommonMessageBox.Get.SendMsg(eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.Message_OK);
                return;
            }
            if (nReason == 113)
            {
                // 이벤트 초대로 매칭이 되지 않아 들어가지 못하였습니다. 후에 다시 시도해 주시기 바랍니다.
                QDataMessage try_Check_Message = null;
                try_Check_Message = QGameDataMgr.Get.FindMessage( 104 );
                if (try_Check_Message != null)
                {
                    string strMsg = string.Format(try_Check_Message.Context, Global.PlayerInfo.UserID); 
                    CommonMessageBox.Get.SendMsg(strMsg, CommonMessageBox.MessageType.Message_OK,OnRecvJoinFail);
                }

                return;
            }
			// The running-time counter is reset before the message, and the message's callback
			// belongs to that counter.
			if (nReason == 102)
			{
				//게임 지속 시간 Over
				Global.ClientRuningTime.Reset();
				CommonMessageBox.Get.SendMsg(eMessage.MSG_LongTimeGamePlayOverText, CommonMessageBox.MessageType.Message_OK,Global.ClientRuningTime.OnMsgRev);
				return;
            }
            if (nReason == 103)
            {
                CommonMessageBox.Get.SendMsg(eMessage.MSG_ResultSyncFailedText, CommonMessageBox.MessageType.Message_OK, OnNetFailRev);
                return;
            }
            if (nReason == 163)
            {
                CommonMessageBox.Get.SendMsg(eMessage.MSG_DuplicateLogin, CommonMessageBox.MessageType.Message_OK, OnNetFailRev);
                return;
            }
            // For maintenance the server's own text is shown, since no local message is looked up.
            if (nReason == 99)
            {
                //점검 중
                Debug.Log(CommonMessageBox.Get);
                CommonMessageBox.Get.SendMsg(errormsg, CommonMessageBox.MessageType.Message_OK, OnMaintence);
                return;
            }

			// Codes with no special handling show the server's error text directly, with no local
			// lookup.
			CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
			if( null != sc )
			{
				sc.SendMsg(errormsg, CommonMessageBox.MessageType.Message_NON);
			}
			else
			{
				Debug.Log("Not found msgbox");
			}
        }
        catch( Exception e )
        {
            // A non-numeric code ends up here and shows the generic sync-failed message when the
            // box exists.
            Debug.LogWarning( "Exception:" + e.Message );
			
            if( m_objSystemMassage != null )
            {
				CommonMessageBox sc = m_objSystemMassage.GetComponent< CommonMessageBox >();
				if( null != sc )
				{
					sc.SendMsg(eMessage.MSG_ResultSyncFailedText, CommonMessageBox.MessageType.Message_NON);
				}
				else
				{
					Debug.Log("Not found msgbox");
				}
            }
        }
		
		// Paths that reach the end, including the catch, clear the event-confirm guard; the early
		// returns for special codes leave it set.
		isEventConfirm = false;
    }

    /// <summary>
    /// After a failed event-invite join, only the OK choice clears the session; no scene is loaded
    /// here.
    /// </summary>
    private void OnRecvJoinFail(bool isOk)
    {
        if (isOk)
        { 
            InitLoginScene();
        }
    }

    /// <summary>
    /// Pushes core, crystal and star counts to the bottom menu and refreshes its discount display.
    /// It then saves through UpdateLocalInfo. That save runs only when the tagged bottom menu and
    /// its component are present.
    /// </summary>
    public void BottomUIUpdate()
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null != player)
        {
            GameObject go = GameObject.FindWithTag("UI_CommonBottomMenu");
            if (null != go)
            {
                CommonBottomMenu bottomMenu = go.GetComponent<CommonBottomMenu>();
                if (null != bottomMenu)
                {
                    bottomMenu.UpdateCore(player.Core);
                    bottomMenu.UpdateCrystal(player.Crystal);
                    bottomMenu.UpdateStar(player.GameTicket.Quantity);
                    bottomMenu.UpdateNovemberDiscount();

                    Global.PlayerInfo.UpdateLocalInfo();
                }
            }
        }
    }

	/// <summary>
	/// Static adapter with the failure-callback signature. It sends failures to the shared
	/// instance's res_fail through Get.
	/// </summary>
	public static void netfail(string errorcode, string error)
	{
		Get.res_fail(errorcode, error);
	}

    /// <summary>
    /// Downloads the player's profile image. The state is set to Download before the request. It
    /// becomes End with a texture only on success; an empty URL or a download error leaves it at
    /// Download.
    /// </summary>
    IEnumerator getPlayerPhoto()
    {
        Global.PlayerInfo.Photo = null;
        Global.PlayerInfo.eImgDownState = eImageDownloadState.Download;
        if (null != Global.PlayerInfo.ProfileImageUrl && Global.PlayerInfo.ProfileImageUrl.Length > 0)
        {
            WWW wwwPhoto = new WWW(Global.PlayerInfo.ProfileImageUrl);
            yield return wwwPhoto;

            if (string.IsNullOrEmpty(wwwPhoto.error))
            {
                Global.PlayerInfo.Photo = wwwPhoto.texture;

                Global.PlayerInfo.eImgDownState = eImageDownloadState.End;
            }
        }
    }

    /// <summary>
    /// Same download rule for a friend's image, applied to that friend's own fields.
    /// </summary>
    IEnumerator getFriendPhoto(FriendData info)
    {
        info.KakaoImage = null;
        info.eImgDownState = eImageDownloadState.Download;
        if (null != info.ProfileImageUrl && info.ProfileImageUrl.Length > 0)
        {
            WWW wwwPhoto = new WWW(info.ProfileImageUrl);
            yield return wwwPhoto;

            if (string.IsNullOrEmpty(wwwPhoto.error))
            {
                info.KakaoImage = wwwPhoto.texture;

                info.eImgDownState = eImageDownloadState.End;
            }
        }
    }

    /// <summary>
    /// Starts a download only from the Wait state, so each image is requested once. An image left
    /// at Download after an error is not requested again by this method.
    /// </summary>
    public void LoadPlayerPhoto()
    {
        if ( eImageDownloadState.Wait == Global.PlayerInfo.eImgDownState )
        {
            StartCoroutine(getPlayerPhoto());
        }
    }
    
    /// <summary>
    /// Same guard for a friend's image, based on that friend's own state.
    /// </summary>
    public void LoadFriendPhoto(FriendData info)
    {
        if (eImageDownloadState.Wait == info.eImgDownState)
        {
            StartCoroutine(getFriendPhoto(info));
        }
    }

    public void OnResFinishApplyFriend(RES_FINISHWARP res_finish)
	{
	}

    /// <summary>
    /// Builds the result of a finished run from local and server values. It applies the VIP core
    /// bonus, sets a fight-guide step, fills GameInfo.Result, and runs GameFinishUpdate. It then
    /// updates the best continue record when a new higher score is earned at or beyond the furthest
    /// story stage passed, and raises the hell-mode best level when needed.
    /// </summary>
    public void OnResFinishApplyMine(RES_FINISHWARP res_finish)
    {
        Debug.Log("OnResFinishApplyMine >> Global.PlayerInfo.GameInfo.CalculateTotalScore() : " + Global.PlayerInfo.GameInfo.CalculateTotalScore());

        if (Global.PlayerInfo.GameInfo.GameResult != null)
        {
            Debug.Log("OnResFinishApplyMine >> BasePlaneServerScore : " + Global.PlayerInfo.GameInfo.GameResult.BasePlaneServerScore + ", res_finish.Score : " + res_finish.Score);
        }
        else
        {
            Debug.Log("GameResult is null, res_finish.Score : " + res_finish.Score);
        }

		if (Global.PlayerInfo.vipLevel >= 1)//VipPush 추가 계산.
		{
			// VIP level 1 or higher adds 10%, truncated to an int: 155 core becomes 170. This must
			// happen before BaseCore reads TakeCore below.
			Global.PlayerInfo.GameInfo.TakeCore = (int)(Global.PlayerInfo.GameInfo.TakeCore * 1.1f);
		}
        
        // The guide step is set to 5 when the current stage for the boss's stage data is the first
        // one.
        int bossId = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();
        QDataBossApper bossData = Global.GameDataMgr.FindBossAppearData(bossId);
        if (null != bossData)
        {
            int stagecount = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(bossData.Stage);
            if (stagecount == 1)
            {
                Global.PlayerInfo.FightGuideStep = 5;
            }
        }

        // The result keeps local base values, plane bonuses and calculated totals next to the
        // server's score and percentages, so the result screen can show both.
        GameInfo.Result gameResult                  = new GameInfo.Result();
		gameResult.ServerScoreBonusPercent          = res_finish.ScorePct;
        gameResult.ServerCoreBonusPercent           = res_finish.CorePct;

        gameResult.BaseScore                        = Global.PlayerInfo.GameInfo.CurrentScore;
        gameResult.BaseCore                         = Global.PlayerInfo.GameInfo.TakeCore;
		
		gameResult.PlaneScoreBonus                  = Global.PlayerInfo.GameInfo.PlaneScoreBonusPercent;
		gameResult.PlaneCoreBonus                   = Global.PlayerInfo.GameInfo.PlaneCoreBonusPercent;
		
        gameResult.BasePlaneScore                   = Global.PlayerInfo.GameInfo.CalculateTotalScore();
        gameResult.BasePlaneCore                    = Global.PlayerInfo.GameInfo.CalculateTotalCore();

        gameResult.BasePlaneServerScore             = res_finish.Score;
        // The server core gain is the returned total minus the core held now, so it must be worked
        // out before GameFinishUpdate: with 1000 held and 1250 returned the gain is 250.
        gameResult.BasePlaneServerCore              = res_finish.Core - Global.PlayerInfo.Core;

        gameResult.BonusScore                       = Global.PlayerInfo.GameInfo.CalculateBonusScore(res_finish.Score);

        Global.PlayerInfo.GameInfo.GameResult       = gameResult;

        // The player's totals are updated from the response only after the result has captured the
        // values it needs.
        Global.PlayerInfo.GameFinishUpdate(res_finish);

        Global.PlayerInfo.FirstLoginInWeek = res_finish.RefreshWeekRecord;
        Global.PlayerInfo.GradeReward = res_finish.GradeReward;
        Global.PlayerInfo.LastRecentScore = res_finish.LastRecentScore;
		
        // A weekly reset leaves the stored best record untouched.
        if (res_finish.RefreshWeekRecord)
        {
            //주간 리셋은 사유있는 초기화다..
        }
        else if (Global.PlayerInfo.playerBestContinueInfo.score.GetSafty() < res_finish.GetScore)
        {
            // A higher score replaces the record only when playing at or beyond the furthest
            // passed stage; then the passed stage is moved to the one of the new boss.
            if (Global.PlayerInfo.nCurrentSelectStoryStageID >= Global.PlayerInfo.nPassMaxStoryStageID)
            {
                Global.PlayerInfo.playerBestContinueInfo.bossIndex.Set(res_finish.BossID);
                Global.PlayerInfo.playerBestContinueInfo.enemyIndex.Set(res_finish.EnemyID);
                Global.PlayerInfo.playerBestContinueInfo.score.Set(res_finish.GetScore);
                Global.PlayerInfo.playerBestContinueInfo.combo.Set(res_finish.GetCombo);
                Global.PlayerInfo.playerBestContinueInfo.bossDestroyCount.Set(res_finish.DestroyBossCount);
                Global.PlayerInfo.playerBestContinueInfo.stageLevel.Set(res_finish.StageLevel);
                
                // The furthest passed stage is derived from the boss id of the new record.
                Global.PlayerInfo.nPassMaxStoryStageID = Global.UtilFunction.GetStageIDByBossIdx(res_finish.BossID);

                // 워프메세지 처리
                GameObject resultObj = Global.UtilFunction.GetChild_AtMainGame("IngameResultPanel");
                if (null != resultObj)
                {
                    ResultPanelHandler resultView = resultObj.GetComponent<ResultPanelHandler>();
                    if (null != resultView)
                    {
                        resultView.isWarpRefresh = true;
						Global.PlayerInfo.UpdateBestWarpInfo(res_finish, (int)SetupDataInfo.Get.ModeLevel);
                    }
                }
            }
        }
        else
        {
            GameObject resultObj = Global.UtilFunction.GetChild_AtMainGame("IngameResultPanel");
            if (null != resultObj)
            {
                ResultPanelHandler resultView = resultObj.GetComponent<ResultPanelHandler>();
                if (null != resultView)
                {
                    resultView.isWarpRefresh = false;
                }
            }
        }

        string test_string = string.Format("bossindex={0},enemyIndex={1},score={2},bosscount={3},combo={4}",
                                            res_finish.BossID.ToString(),res_finish.EnemyID.ToString(),
                                            res_finish.GetScore.ToString(),res_finish.DestroyBossCount.ToString(),
                                            res_finish.GetCombo.ToString());

        Debug.LogError(test_string);

        Global.PlayerInfo.IsCrossMarketingPlay = true;
        
        // The best hell-mode level only rises. When the result ties the current best, the
        // new-level flag is cleared so the badge is not shown again.
        if (Global.PlayerInfo.HellModeMaxLevel < res_finish.HellModeLevel)
        {
            Global.PlayerInfo.HellModeMaxLevel = res_finish.HellModeLevel;
        }
        else if (Global.PlayerInfo.HellModeMaxLevel == res_finish.HellModeLevel)
        {
            if (Global.PlayerInfo.IsHellModeNewLevel)
            {
                Global.PlayerInfo.IsHellModeNewLevel = false;
            }
        }
	}

#endregion

    delegate void TmpDelegate();
    TmpDelegate n_TmpDelegate;
}
