/*
 * Runs the in-HUD continue flow after the player dies. Start hooks OnRebirth and two in-game
 * purchase actions on Global.PlayerInfo.GameInfo, builds FavorListPlane from the favor array, and
 * hands it to both ChoicePlane components and the FavorItemList icon slots. On a death, ShowDialog
 * first switches silently to the next favorite after the current ship, and opens the choice UI
 * only when none is left. Paid continues arrive through SkyNet purchase events or the GameInfo
 * actions and end in OnRequestContinue and OnContinueSuccess. Game over runs OnRequestResult and
 * then RequestFinish, which builds a RES_FINISHWARP locally; retries for EASY and HELL go through
 * NetPlayManager instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 该类型的窗口， 只能再HUD中使用
public class NewContinueGameDialog : MonoBehaviour
{
    public UIPanel targetPanel;
    public UILabel ContinueCountLabel;
    /// <summary>
    /// Optional. When set, OnResFinshSuccess sends it ShowGameOverText and hides the item-count
    /// children under its ItemGrid.
    /// </summary>
    public GameObject resultPanel;
    /// <summary>
    /// Optional. It receives UpdateMyOldRankInfo before the player's own result is applied and
    /// UpdateMyNewRankInfo after it.
    /// </summary>
    public GameObject rankChangePanel;

	public GameObject ChoicePlane_L;
	public GameObject ChoicePlane_R;

	/// <summary>
	/// Fetched from ChoicePlane_L and ChoicePlane_R in Start, and each is given FavorListPlane
	/// through Init.
	/// </summary>
	private ChoicePlane AH_ChoicePlane_L;
	private ChoicePlane AH_ChoicePlane_R;

	/// <summary>
	/// Idx of the ship the dialog treats as current. ShowDialog looks for it in FavorListPlane and
	/// takes the entry after it, and CloseDialog resets it to the player's CurrentMainShip.
	/// </summary>
	int CurrMainShipInfo_Idx;
	int CurrMainPlaneIndex; 


	/// <summary>
	/// Root of the visible dialog content. ShowDialog activates it when no automatic switch
	/// happened, and CloseDialog deactivates it.
	/// </summary>
	public GameObject AllNewChild;
	/// <summary>
	/// Icon slots matched to FavorListPlane by position: slot i shows ship i, and slot i - 1 is
	/// marked once the ship after it takes over.
	/// </summary>
	public GameObject[] FavorItemList;

	public enum EM_ChoicePlane
	{
		OnlyOnePlane	= 0,
		MorePlane		= 1,
	}

	/// <summary>
	/// Ships in continue order, built once in Start. The current ship comes first if it is a
	/// favorite, followed by the other favorites in array order.
	/// </summary>
	List<MainShipInfo> FavorListPlane = new List<MainShipInfo>();

	void Start()
	{
		// Both actions end in OnRequestContinue, with true for the left option and false for the
		// next-plane option.
		Global.PlayerInfo.GameInfo.BuyFuHuoYuanJiInGame = new System.Action(this.BuyFuHuoYuanJiInGame);

		Global.PlayerInfo.GameInfo.BuyFuHuoNextPlaneInGame = new System.Action(this.BuyFuHuoNextPlaneInGame);

		CurrMainPlaneIndex = 0;


		// Death handling calls OnRebirth, which now routes to the delayed ShowDialog.
		Global.PlayerInfo.GameInfo.OnRebirth = this.OnShowDialog;
        CurrMainShipInfo_Idx = Global.PlayerInfo.CurrentMainShip.Idx;


		// A value of -1 marks an empty favor slot, which the second loop skips.
		int[] FavorArr = Global.FavorDataMng.GetDataArr();

		bool IsHasSelectPlaneIdx = false;
		// The first pass only detects whether the current ship is among the favorites, so it can
		// be placed at index 0 before the rest.
		for( int i = 0 ; i < FavorArr.Length ; i ++ )
		{
			if (FavorArr[i] == Global.PlayerInfo.GameInfo.CurrentMainShipIdx)
			{
				IsHasSelectPlaneIdx = true;
			}
		}


		MainShipInfo KeepPlane = Global.PlayerInfo.Inventory.FindMainShip( Global.PlayerInfo.GameInfo.CurrentMainShipIdx );
		if (IsHasSelectPlaneIdx)
			FavorListPlane.Add ( KeepPlane );

		for( int i = 0 ; i < FavorArr.Length ; i ++ )
		{
			if (FavorArr[i] != -1)
			{
				// Skipping the current ship here keeps it from appearing twice. Example: favorites
				// [5, -1, 9, 3] with current ship 9 give the list order 9, 5, 3.
				if (IsHasSelectPlaneIdx && FavorArr[i] ==  Global.PlayerInfo.GameInfo.CurrentMainShipIdx)
				{
					continue;
				}

				var MainShip = Global.PlayerInfo.Inventory.FindMainShip( FavorArr[i] );
				FavorListPlane.Add( MainShip );
			}
		}

		AH_ChoicePlane_L = ChoicePlane_L.GetComponent<ChoicePlane>();
		AH_ChoicePlane_R = ChoicePlane_R.GetComponent<ChoicePlane>();
		// The list must be complete before Init, because both choice planes receive it here.
		AH_ChoicePlane_L.Init( FavorListPlane );
		AH_ChoicePlane_R.Init( FavorListPlane );

		// Fills the icon slots from the finished list and clears every used mark.
		OnInitFavorItem();
	}

    public void OnShowDialog()
    {
        // The 0.2 second delay runs as a coroutine, so this component's GameObject must be active
        // when OnRebirth fires.
        StartCoroutine(OndelayShowDialog());
    }
    IEnumerator OndelayShowDialog()
    {
        yield return new WaitForSeconds(0.2f);
        ShowDialog();
	}



    /// <summary>
    /// Tries to continue for free with the next favorite. The dialog opens only when the current
    /// ship is last in the list, is missing from it, or the list is empty.
    /// </summary>
    public void ShowDialog()
    {
		bool IsFindPlane = false;
		bool IsNext = false;
		// IsNext is set on the current ship's entry, so the following iteration takes entry i as
		// the replacement.
		for(int i = 0 ; i < FavorListPlane.Count ; i++ )
		{
			if (IsNext)
			{
				IsFindPlane = true;

				// Both indices move to the new ship, so the next death searches onward from it.
				Global.PlayerInfo.GameInfo.CurrentMainShipIdx = FavorListPlane[i].Idx;
				CurrMainShipInfo_Idx = FavorListPlane[i].Idx;

				OnDirectContinue();
				// Only mode levels 1 and 2 recalculate the hurt ratio for the new ship. Other
				// modes keep the previous ratio.
				if (SetupDataInfo.Get.ModeLevel == 1)
				{
					Global.PlayerInfo.OnUpdateHurtRatio(CurrMainShipInfo_Idx);
				}

				if (SetupDataInfo.Get.ModeLevel == 2)
				{
					Global.PlayerInfo.SetfHurtRatio(Global.PlayerInfo.GetShipTotalATK(CurrMainShipInfo_Idx), Global.PlayerInfo.NewHunttingMode_CurrentATK);
				}

				// Marks the slot of the ship just used up, at i - 1. Example: list [9, 5, 3] with
				// current ship 9 gives i = 1, picks ship 5 and marks slot 0. The upper bound keeps
				// the slot index inside FavorItemList.
				if ( i > 0 && i < FavorItemList.Length )
				{
					FavorGameItem fitem_script = FavorItemList[ i - 1 ].GetComponent<FavorGameItem>();
					if (null != fitem_script)
					{
						fitem_script._IsDisItemActive = true;
					}
				}

				break;
			}

			if (CurrMainShipInfo_Idx == FavorListPlane[i].Idx)
			{
				IsNext = true;
			}
		}

		if (!IsFindPlane)
		{
			// The last slot, Count - 1, is marked only if the list fits within FavorItemList.
			// Example: 3 ships and 5 slots mark slot 2.
			if (FavorListPlane.Count > 0  &&  FavorListPlane.Count <= FavorItemList.Length)
			{
				FavorGameItem fitem_script = FavorItemList[ FavorListPlane.Count - 1 ].GetComponent<FavorGameItem>();
				if (null != fitem_script)
				{
					fitem_script._IsDisItemActive = true;
				}
			}

			AllNewChild.SetActive(true);
			AH_ChoicePlane_L.Set_ShipSprByFirstPlane();
			SetChoicePlane(EM_ChoicePlane.OnlyOnePlane);
		}

    }


	public void SetChoicePlane(EM_ChoicePlane _em)
	{
	}


	/// <summary>
	/// Comparison for List.Sort. Entries with FavorCount -1 sort after all others, and the rest
	/// sort in ascending FavorCount. Id breaks ties only when both counts are -1, so two equal
	/// non-negative counts return 0. Example: a = 2 and b = -1 return -1, which puts a first.
	/// </summary>
	public static int SortByItem (MainShipInfo a, MainShipInfo b)
	{
		if ( a.FavorCount != -1  || b.FavorCount != -1)
		{
			if ( a.FavorCount == -1 )
			{
				return 1;
			}
			else if (b.FavorCount == -1)
			{
				return -1;
			}
			
			if (a.FavorCount > b.FavorCount) 
			{
				return 1;
			}
			else if (a.FavorCount < b.FavorCount) 
			{
				return -1;
			}
		}
		else if ( a.FavorCount == b.FavorCount )
		{
			if (a.Id > b.Id) 
			{
				return 1;
			}
			else if (a.Id < b.Id) 
			{
				return -1;
			}
		}

		return 0;
	}


    /// <summary>
    /// Fires OnGameOver, saves the last HP into GameInfo and destroys the player. If the tagged
    /// Player lacks PlayerBehavior or DamageInfo, the method returns before CloseDialog, and
    /// RequestFinish is never scheduled. If no Player is found at all, the dialog still closes and
    /// RequestFinish is scheduled.
    /// </summary>
    public void OnRequestResult()
    {
        if (Global.PlayerInfo.GameInfo.OnGameOver != null)
        {
            Global.PlayerInfo.GameInfo.OnGameOver.Invoke();
        }

        GameObject target = GameObject.FindGameObjectWithTag("Player");
        if (target != null)
        {
            PlayerBehavior player = target.GetComponent<PlayerBehavior>();
            if (null == player)
                return;
            DamageInfo info = player.gameObject.GetComponent<DamageInfo>();
            if (null == info)
                return;

            Global.PlayerInfo.GameInfo.fLastHP = info.CurrentHp;
            Global.PlayerInfo.GameInfo.fLastMaxHP = info.MaxHp;
            Global.PlayerInfo.GameInfo.IsWinPass = false;

            target.SendMessage("DestroyPlayer");
        }

        CloseDialog();
        // Invoke looks the method up by name, so renaming RequestFinish stops this call without a
        // compile error.
        Invoke("RequestFinish", 2.5f);
    }


    public void CloseDialog()
    {
        // Resetting to CurrentMainShip makes the next ShowDialog search from the player's main
        // ship again.
        CurrMainShipInfo_Idx = Global.PlayerInfo.CurrentMainShip.Idx;
        AllNewChild.SetActive(false);
    }


    //< 로컬 테스트용
    private void RequestFinish()
    {
        // The finish request serves only as a data source. The response is filled in locally and
        // passed straight to OnResFinshSuccess, which also hides the wait indicator shown here.
        REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();
        WaitNetworkMgr.Get.Show("REQ_FINISH", false);

        RES_FINISHWARP success = new RES_FINISHWARP();
        success.Star = 100;
        success.Core = request.core;
        success.Crystal = Global.PlayerInfo.Crystal;
        success.HighScore = request.get_score;
        success.HighScoreFlightID = 0;
        success.WeekHighScoreFlightID = 0;
        success.RecentScore = 0;
        success.NextStarSecond = 0;
        success.MessageCount = 0;
        success.Score = request.score;
        success.FriendScore = null;
        success.RefreshWeekRecord = false;
        success.GradeReward = false;
        success.LastRecentScore = 0;
        success.RewardGift = false;
        success.CoreKing = 0;
        success.ItemBossBomb = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus);
        success.ItemBomb = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
        success.ItemHyperBooster = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster);
        success.ItemGigaBooster = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster);
        success.ItemSlowTime = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);
        success.CorePct = 0;
        success.ScorePct = 0;

        int ModeLvl = SetupDataInfo.Get.ModeLevel;
        // PlayerBestContinueInfoForMode is indexed by ModeLevel, so it must hold an entry for the
        // current mode.
        success.BossID = Global.PlayerInfo.PlayerBestContinueInfoForMode[ModeLvl].bossIndex.GetSafty();
        success.EnemyID = Global.PlayerInfo.PlayerBestContinueInfoForMode[ModeLvl].enemyIndex.GetSafty();

        success.GetScore = request.get_score;
        success.GetCombo = request.get_combo;
        success.DestroyBossCount = request.boss_count;
        success.StageLevel = request.stage_level;
        success.HashCode = Global.PlayerInfo.GetHashCode().ToString();
        success.GroupKing = 0;
        success.IsGradeChange = false;
        success.CompleteEvent = null;
        success.ConditionList = null;


        
        OnResFinshSuccess(success);

    }


    /// <summary>
    /// Builds the same local result as RequestFinish, but takes the boss and enemy IDs from the
    /// request, and may raise end_stage for story stages.
    /// </summary>
    public void F_RequestFinish(bool IsWin)
    {
        REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();

        switch ((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
        {
            case MODE_LEVEL_TYPE.EASY:
                break;
            case MODE_LEVEL_TYPE.HELL:
                break;
            // 스테이지 모드
            default:
                // Replaying a stage below the highest passed one leaves end_stage unchanged. A win
                // at or beyond that stage raises it by one.
                if (Global.PlayerInfo.nCurrentSelectStoryStageID < Global.PlayerInfo.nPassMaxStoryStageID)
                {
                }
                else
                {
                    // 진 경우가 있을 수 있으니까 처리를 해준다.
                    if (IsWin)
                    {
                        request.end_stage++;
                    }
                }

                break;
        }


        WaitNetworkMgr.Get.Show("REQ_FINISH", false);
        RES_FINISHWARP success = new RES_FINISHWARP();
        success.Star = 100;
        success.Core = request.core;
        success.Crystal = Global.PlayerInfo.Crystal;
        success.HighScore = request.get_score;
        success.HighScoreFlightID = 0;
        success.WeekHighScoreFlightID = 0;
        success.RecentScore = 0;
        success.NextStarSecond = 0;
        success.MessageCount = 0;
        success.Score = request.score;
        success.FriendScore = null;
        success.RefreshWeekRecord = false;
        success.GradeReward = false;
        success.LastRecentScore = 0;
        success.RewardGift = false;
        success.CoreKing = 0;
        success.ItemBossBomb = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus);
        success.ItemBomb = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
        success.ItemHyperBooster = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster);
        success.ItemGigaBooster = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster);
        success.ItemSlowTime = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);
        success.CorePct = 0;
        success.ScorePct = 0;
        success.BossID = request.boss_id;
        success.EnemyID = request.enemy_id;
        success.GetScore = request.get_score;
        success.GetCombo = request.get_combo;
        success.DestroyBossCount = request.boss_count;
        success.StageLevel = request.stage_level;
        success.HashCode = Global.PlayerInfo.GetHashCode().ToString();

        success.GroupKing = 0;
        success.IsGradeChange = false;
        success.CompleteEvent = null;
        success.ConditionList = null;

        OnResFinshSuccess(success);
    }



    /// <summary>
    /// Applies a networked EASY or HELL finish result without touching resultPanel. It leaves for
    /// the lobby only if CheckModeClear is true.
    /// </summary>
    private void OnResFinshModeSuccess(RES_FINISHWARP res_finish)
    {
        Global.PlayerInfo.IsHellStageClear = false;

        QFinishPacketUtil.Get.ClearInfo(true);
        WaitNetworkMgr.Get.Hide("REQ_FINISH");
        // The old-rank and new-rank messages bracket OnResFinishApplyMine, so the panel can
        // compare its state before and after the player's own result.
        QUseNetworkHelper.Get.OnResFinishApplyFriend(res_finish);
        if (rankChangePanel != null)
        {
            rankChangePanel.SendMessage("UpdateMyOldRankInfo");
        }
        QUseNetworkHelper.Get.OnResFinishApplyMine(res_finish);
        if (rankChangePanel != null)
        {
            rankChangePanel.SendMessage("UpdateMyNewRankInfo");
        }
        Global.PlayerInfo.IsCrossMarketingPlay = true;
        if (CheckModeClear())
        {
            UILoadingView loadingView = GameObject.Find("UILoadingView").GetComponent<UILoadingView>();

            if (loadingView != null)
            {
                loadingView.LoadingPop("RenewalLobbyScene");
            }
            else
            {
                // Used only when the UILoadingView object exists but has no UILoadingView
                // component.
                Application.LoadLevelAsync("RenewalLobbyScene");
            }
        }
    }

    /// <summary>
    /// Applies the result the same way as OnResFinshModeSuccess, then updates resultPanel instead
    /// of changing scenes.
    /// </summary>
    private void OnResFinshSuccess(RES_FINISHWARP res_finish)
    {
        Global.PlayerInfo.IsHellStageClear = false;

        QFinishPacketUtil.Get.ClearInfo(true);
        WaitNetworkMgr.Get.Hide("REQ_FINISH");
        QUseNetworkHelper.Get.OnResFinishApplyFriend(res_finish);
        if (rankChangePanel != null)
        {
            rankChangePanel.SendMessage("UpdateMyOldRankInfo");
        }
        QUseNetworkHelper.Get.OnResFinishApplyMine(res_finish);
        if (rankChangePanel != null)
        {
            rankChangePanel.SendMessage("UpdateMyNewRankInfo");
        }
        Global.PlayerInfo.IsCrossMarketingPlay = true;
        if (resultPanel != null)
        {
            resultPanel.SendMessage("ShowGameOverText");

            GameObject itemGridObj = Global.UtilFunction.GetChild(resultPanel, "ItemGrid");
            if (null != itemGridObj)
            {
                // Children are looked up by 1-based name, Checkbox1 to CheckboxN, where N is
                // ItemGrid's child count. Missing names are skipped.
                for (int i = 0; i < itemGridObj.transform.GetChildCount(); ++i)
                {
                    GameObject obj = Global.UtilFunction.GetChild(itemGridObj, "Checkbox" + (i + 1).ToString());
                    if (null != obj)
                    {
                        GameObject obj_child = Global.UtilFunction.GetChild(obj, "ItemCountLabel");
                        if (null != obj_child)
                        {
                            obj_child.SetActiveRecursively(false);
                        }

                        obj_child = Global.UtilFunction.GetChild(obj, "ItemCountSprite");
                        if (null != obj_child)
                        {
                            obj_child.SetActiveRecursively(false);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Error codes are compared as strings. "99" sends the player to the login scene, "102" resets
    /// the client running time, and any other code offers a retry through OnMsgBoxRes.
    /// </summary>
    private void OnResFinishFailed(string code, string error)
    {
        WaitNetworkMgr.Get.Hide("REQ_FINISH");

        QFinishPacketUtil.Get.OnResFinishFailed(code, error);

        if (code == "99")
        {
            CommonMessageBox.Get.SendMsg(error, CommonMessageBox.MessageType.Message_OK, this.res_error_serverfixing);
        }
        else if (code == "102")
        {
            // 롱 타임 플레이 관련 룰
            Global.ClientRuningTime.Reset();
            CommonMessageBox.Get.SendMsg(eMessage.MSG_LongTimeGamePlayOverText, CommonMessageBox.MessageType.Message_OK, Global.ClientRuningTime.OnMsgRev);
        }
        else
        {
            CommonMessageBox.Get.SendMsg(eMessage.MSG_ResultSyncFailed, CommonMessageBox.MessageType.Message_OK_NO, OnMsgBoxRes);
        }
    }

    bool CheckModeClear()
    {
        // Always returns false, so OnResFinshModeSuccess stays in the current scene.
        return false;
    }

    /// <summary>
    /// The button result is ignored, and the login state is reinitialized before LoginScene loads.
    /// </summary>
    void res_error_serverfixing(bool b)
    {
        QUseNetworkHelper.Get.InitLoginScene();
        Application.LoadLevel("LoginScene");
    }

    /// <summary>
    /// OK retries by mode: EASY and HELL go over the network, and other modes use the local
    /// RequestFinish. Cancel opens the lobby with the ranking panel preselected.
    /// </summary>
    void OnMsgBoxRes(bool ok)
    {
        if (ok)
        {
            switch ((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
            {
                case MODE_LEVEL_TYPE.EASY:
                    RequestEasyModeFinish(); break;
                case MODE_LEVEL_TYPE.HELL:
                    RequestHellModeFinish(); break;
                default:
                    RequestFinish(); break;
            }
        }
        else
        {
            UILoadingView loadingView = GameObject.Find("UILoadingView").GetComponent<UILoadingView>();
            Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Ranking;
            if (loadingView != null)
            {
                loadingView.LoadingPop("RenewalLobbyScene");
            }
            else
            {
                Application.LoadLevel("RenewalLobbyScene");
            }
        }
    }


    /// <summary>
    /// Success goes to OnResFinshModeSuccess. Failure goes to OnResFinishFailed, which can lead
    /// back here through OnMsgBoxRes.
    /// </summary>
    public void RequestHellModeFinish()
    {
        REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();

        WaitNetworkMgr.Get.Show("REQ_FINISH", false);
        NetPlayManager.Get.RequestFinishWarp(request, this.OnResFinshModeSuccess, this.OnResFinishFailed);
    }

    public void RequestEasyModeFinish()
    {
        REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();

        WaitNetworkMgr.Get.Show("REQ_FINISH", false);
        NetPlayManager.Get.RequestFinishWarp(request, this.OnResFinshModeSuccess, this.OnResFinishFailed);
    }





    /// <summary>
    /// The wait indicator is hidden for any product ID. Only the left relive product unsubscribes
    /// the handlers and continues with true.
    /// </summary>
    public void OnSkyNetPurchase_LReliveSuccess(string featureID)
    {
        WaitNetworkMgr.Get.HideForce();
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_LeftRelive.ToString()))
        {
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchase_LReliveSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

            OnRequestContinue(true);
        }
    }


    public void OnSkyNetPurchase_NextReliveSuccess(string featureID)
    {
        WaitNetworkMgr.Get.HideForce();
        // A different product ID leaves this handler and the failure handler subscribed.
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_RightRelive.ToString()))
        {
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchase_NextReliveSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

            OnRequestContinue(false);

            QUseNetworkHelper.Get.ShowBuyOK();
        }
    }


    /// <summary>
    /// Both success handlers are removed, since either purchase could be pending. Removing a
    /// delegate that isn't subscribed does nothing in C#.
    /// </summary>
    public void OnSkyNetPurchaseFailed(string sItemID)
    {
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchase_LReliveSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchase_NextReliveSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        QUseNetworkHelper.Get.ShowBuyFail();
    }

    public void ContinueTurningPoint_L()
    {
        // Unsubscribing before subscribing keeps repeated taps from adding the same handler twice.
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchase_LReliveSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchase_LReliveSuccess;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;

        WaitNetworkMgr.Get.Show("Payment", false);
        SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_LeftRelive.ToString());
        Debug.LogError("_____ContinueTurningPoint_L______");
    }

    public void ContinueTurningPoint_R()
    {
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchase_NextReliveSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchase_NextReliveSuccess;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;

        WaitNetworkMgr.Get.Show("Payment", false);
        SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_RightRelive.ToString());
        Debug.LogError("_____AirHunter_NextRelive______");
    }



    // 인게임 결제 했을때 
    private void BuyFuHuoYuanJiInGame()
    {
        OnRequestContinue(true);
    }

    private void BuyFuHuoNextPlaneInGame()
    {
        OnRequestContinue(false);
    }


    int GetContinueDimondPrice()
    {
        return 400;
    }

    int GetContinueCorePrice()
    {
        return 200;
    }


    public void RequestGoldContinue()
    {
    }


    /// <summary>
    /// Needs at least two entries in the right ChoicePlane's list, and entry 1 becomes the new
    /// ship. GameInfo reads the left list and CurrMainShipInfo_Idx reads the right one, so the two
    /// lists must stay in the same order. Both then drop an entry through RemoveIndex.
    /// </summary>
    public bool ContinueWithRightSelectionPlane()
    {

        if (AH_ChoicePlane_R.FavorListPlane.Count >= 2)
        {
            Global.PlayerInfo.GameInfo.CurrentMainShipIdx = AH_ChoicePlane_L.FavorListPlane[1].Idx;
            CurrMainShipInfo_Idx = AH_ChoicePlane_R.FavorListPlane[1].Idx;

            AH_ChoicePlane_R.RemoveIndex();
            AH_ChoicePlane_L.RemoveIndex();

            return true;
        }
        else
        {
            Debug.Log(".........右选项机用完了.........!");
            // When no spare ship remains, the dialog closes and false tells the caller no continue
            // happened.
            CloseDialog();
            return false;
        }



    }




    public void OnRequestContinue(bool Is_Left)
    {

        // Both indices return to the player's CurrentMainShip, and the hurt ratio is recalculated
        // for modes 1 and 2 as in ShowDialog.
        Global.PlayerInfo.GameInfo.CurrentMainShipIdx = Global.PlayerInfo.CurrentMainShip.Idx;
        CurrMainShipInfo_Idx = Global.PlayerInfo.CurrentMainShip.Idx;
        if (SetupDataInfo.Get.ModeLevel == 1)
        {
            Global.PlayerInfo.OnUpdateHurtRatio(CurrMainShipInfo_Idx);
        }
        if (SetupDataInfo.Get.ModeLevel == 2)
        {
            Global.PlayerInfo.SetfHurtRatio(Global.PlayerInfo.GetShipTotalATK(CurrMainShipInfo_Idx), Global.PlayerInfo.NewHunttingMode_CurrentATK);
        }
        OnContinueSuccess();
    }

    /// <summary>
    /// Does the same as OnDirectContinue, and also resets the favor icons and closes the dialog.
    /// </summary>
    private void OnContinueSuccess()
    {
        if (Global.PlayerInfo.GameInfo.OnContinueGame != null)
        {
            Global.PlayerInfo.GameInfo.OnContinueGame.Invoke();
        }

        // The HP bar is found by its full scene path, so renaming any object on the path skips the
        // refill.
        GameObject hpObj = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Top/TopPlayerInfoPanel/Player_Hp");
        if (hpObj != null)
        {
            hpObj.GetComponent<HUD_PlayerHp>().FullPlayerHpShow();
        }

        ResetFavorItem();
        CloseDialog();

        Global.PlayerInfo.GameInfo.OnBombEmpty.Invoke();

    }


	void SetFavorItemActive(bool isActive)
	{
		for(int i = 0 ; i < FavorItemList.Length ; i++ )
		{
			FavorItemList[ i ].gameObject.SetActive( isActive );
		}
	}

	void OnInitFavorItem()
	{
		ResetFavorItem();
	}

	/// <summary>
	/// Slot i is shown only if i is below the list count and the slot has a FavorGameItem. Its icon
	/// comes from the ship's Detail and its used mark is cleared. Example: 3 ships and 5 slots show
	/// slots 0 to 2 and hide 3 and 4.
	/// </summary>
	void ResetFavorItem()
	{
		int Total_Count = FavorListPlane.Count;

		for( int i = 0 ; i < FavorItemList.Length ; i++ )
		{
			bool IsItemActive = false;
			if ( i < Total_Count )
			{
				FavorGameItem fitem_script = FavorItemList[ i ].GetComponent<FavorGameItem>();

				if (null != fitem_script)
				{
					fitem_script._ItemTextureName = FavorListPlane[ i ].Detail.Icon_Resource;
					fitem_script._IsDisItemActive = false;
					IsItemActive = true;
				}
			}

			FavorItemList[ i ].gameObject.SetActive( IsItemActive );
		}
	}



    /// <summary>
    /// Used by ShowDialog for a free switch. It leaves the dialog and the favor marks as they are.
    /// </summary>
    void OnDirectContinue()
    {
        if (Global.PlayerInfo.GameInfo.OnContinueGame != null)
        {
            Global.PlayerInfo.GameInfo.OnContinueGame.Invoke();
        }

        GameObject hpObj = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Top/TopPlayerInfoPanel/Player_Hp");
        if (hpObj != null)
        {
            hpObj.GetComponent<HUD_PlayerHp>().FullPlayerHpShow();
        }
        Global.PlayerInfo.GameInfo.OnBombEmpty.Invoke();
    }

    /// <summary>
    /// Refills the HP display after one second, but only when started with StartCoroutine.
    /// </summary>
    IEnumerator OnDelayFullHp()
    {
        yield return new WaitForSeconds(1.0f);
        GameObject Player_Hp = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Top/TopPlayerInfoPanel/Player_Hp");
        if (Player_Hp != null)
        {
            Player_Hp.GetComponent<HUD_PlayerHp>().FullPlayerHpShow();
        }
    }

}
