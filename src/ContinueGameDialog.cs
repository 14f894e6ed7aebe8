/*
 * Shows a timed continue dialog when the player's ship is lost, then either resumes play or ends
 * the run and reports it to the server. ShowDialog decides whether the dialog appears at all, and
 * show fills it in for either free continue chances or a gold-paid continue. Update counts ten
 * seconds down with a sound and a shrinking number, and at zero calls OnRequestContinue. A
 * continue needs a plane centered by a child UICenterOnChild that is unlocked and not already
 * used. Ending the run goes through OnRequestResult and RequestFinish, whose callbacks update rank
 * panels, the result panel, message boxes or scene loads.
 */
using UnityEngine;
using System;

/// <summary>
/// Plain data record of one user's name, ID, ranking, score and gift state, with a time and a
/// message ID; the empty constructor leaves every field at its default (null strings, zero numbers,
/// false, DateTime.MinValue).
/// </summary>
public class UserInfo
{
	public	string	szName;
	public	string	szUserID;
	public	int		nRanking;
	public	long	nScore;
	
	public	bool	bSendStar;
	public	int		nGiftType;
	public	DateTime	time;
	public	string	MsgID;
	
	public	UserInfo()
	{
	}
}

public class ContinueGameDialog : MonoBehaviour {

	public UIPanel targetPanel;
    public UILabel dialogTitle;
    public UILabel dialogInfoMsg;
    public UILabel dialogTagInfo;
    public UILabel dialogPlaneInfo;
    public UILabel GoldPriceLabel;
	public UILabel ContinueCountLabel;
	public tk2dTextMesh tkdialogSelectTime;
    public UISprite ContinueSprite;
    public UISprite GoButtonBack;
    public UISlicedSprite GoButtonNonMoneyBack;
    public UIButton GoButton;
	public GameObject resultPanel = null;
	public GameObject rankChangePanel = null;

	public GameObject GoldIconSprite;	
	public UILabel _New_dialogTitle;
	public UILabel _New_ContinueCountLabel;
	
	/// <summary>
	/// Number of gold-paid continues; it is shown as the count when no free chances remain, and
	/// ContinueTurningPoint decrements it before each gold request.
	/// </summary>
	int m_iGoldCount = 0;
	string SoundName;
	/// <summary>
	/// When true, show also fills the optional _New_ title and count labels alongside the standard
	/// ones.
	/// </summary>
	bool IsNewChild = false;
	/// <summary>
	/// Seconds left on the countdown; show resets it to 10 and Update clamps it at exactly 0, which
	/// lets OnRequestContinue test it with ==.
	/// </summary>
	float chooseTime = 10f;
    /// <summary>
    /// Next whole second that still needs its count sound; CheckCount plays the sound when the
    /// rounded-up timer equals it, then lowers it.
    /// </summary>
    float nextChooseTime = 10f;
	/// <summary>
	/// Scale of the countdown text, captured once in Start before SetCount enlarges it;
	/// ChangeScaleCount shrinks the text back toward this scale.
	/// </summary>
	Vector3 originCountScaletk = new Vector3();
	float ScaleSpeedtk = 100f;
	
	// Use this for initialization
	void Start () {
		// Runs before anything can rescale the countdown text, and CloseDialog disables the panel
		// so Update stays idle until show runs.
		SetOriginCountScale();
		
		CloseDialog();
	}

    public void ShowDialog()
    {
		bool IsDisConnectIn = false;
		if (IsDisConnectIn)
		{
			QBgmMgr.Get.Stop(true);		
			Invoke("GotoLoginScene",3.5f);
			return;
		}
	
		// Without a centered plane no continue is possible, so the run ends at once through
		// OnRequestResult.
		if (!SLevelPlaneCheck())
        {
			OnRequestResult();
            return;
        }
		
		int numContinue = Global.PlayerInfo.GameInfo.ContinueChance;
		// With no free chances and no gold continues, the game-over callback fires and the finish
		// request goes out 2.5 s later without the dialog; ContinueChance 0 with m_iGoldCount 0
		// takes this path, while ContinueChance 0 with m_iGoldCount 1 falls through to show.
		if (numContinue <= 0)
        {
			if(m_iGoldCount <= 0)
			{
	            if (Global.PlayerInfo.GameInfo.OnGameOver != null)
	                Global.PlayerInfo.GameInfo.OnGameOver();
	
	            Invoke("RequestFinish", 2.5f);
				return;
			}
        }
        
        Invoke("show",1.5f);
    }

	void GotoLoginScene()
	{
		// Uses the loading view's transition if that component exists, otherwise loads the scene
		// directly.
		UILoadingView uiLoading = GameObject.Find("UILoadingView").GetComponent<UILoadingView>();
		if( uiLoading != null ) 	uiLoading.LoadingPop("LoginScene");
		else	Application.LoadLevel("LoginScene");	
	}

    void show()
    {
		// Each showing restarts the countdown at ten seconds.
		chooseTime = 10f;
        Vector3 tmpPos = targetPanel.gameObject.transform.localPosition;
        // Moves the panel to the parent's origin in x and y while keeping its depth.
        tmpPos.Set(0, 0, tmpPos.z);
        targetPanel.gameObject.transform.localPosition = tmpPos;

        targetPanel.gameObject.SetActiveRecursively(true);
        targetPanel.enabled = true;

		// GetComponentsInChildren also returns targetPanel's own UIPanel, so it and every nested
		// panel get enabled.
		UIPanel[] pannels = targetPanel.GetComponentsInChildren<UIPanel>();
		foreach (UIPanel panel in pannels)
		{
			panel.enabled = true;
		}
		
        dialogInfoMsg.text = Global.GameDataMgr.FindUIText(eUIText.MSG_TagSelectText).Context;

		// Gold-continue layout: the count shows m_iGoldCount, and if the player's Core is below
		// the price the Go button is swapped for the no-money background.
		if (Global.PlayerInfo.GameInfo.ContinueChance <= 0)
        {
			if(IsNewChild == true)
			{
		        if (_New_dialogTitle != null)
		              _New_dialogTitle.text = Global.GameDataMgr.FindUIText(eUIText.MSG_TagTitleText2).Context;
				if(_New_ContinueCountLabel != null)
			        _New_ContinueCountLabel.text = m_iGoldCount.ToString();
			}
			
            dialogTitle.text = Global.GameDataMgr.FindUIText(eUIText.MSG_TagTitleText2).Context;
			dialogTagInfo.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_TagCountText).Context;
			dialogInfoMsg.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_TagSelectText2).Context;
			ContinueCountLabel.text = m_iGoldCount.ToString();

			// Hell mode shows the extra plane hint; other modes hide that label.
			if (SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
			{
				dialogPlaneInfo.gameObject.SetActiveRecursively(true);
        		dialogPlaneInfo.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_TagSelectText3).Context;
			}
			else
			{
				dialogPlaneInfo.gameObject.SetActiveRecursively(false);
			}

            int goldPrice = GetContinuePrice();

			if(Global.PlayerInfo.Core < goldPrice)
			{
				GoButtonNonMoneyBack.gameObject.SetActiveRecursively(true);
            	GoButton.gameObject.SetActiveRecursively(false);
			}
			else
			{
				if(GoButton.gameObject.active == true)
            		GoButton.gameObject.SetActiveRecursively(true);
				GoButtonNonMoneyBack.gameObject.SetActiveRecursively(false);
				
            	GoldPriceLabel.text =  goldPrice.ToString();

	            // ContinueSprite's position and size differ between the two layouts; these fixed
	            // values belong to the gold layout.
	            Vector3 positionContinueSprite = ContinueSprite.transform.localPosition;
            	positionContinueSprite.Set(0.5f, 6.319672f, -2f);
	            ContinueSprite.transform.localPosition = positionContinueSprite;

    	        Vector2 scaleContinueSprite = ContinueSprite.transform.localScale;
        	    scaleContinueSprite.Set(96f, 28f);
	            ContinueSprite.transform.localScale = scaleContinueSprite;
			}
        }
        else
        {
			// Free-continue layout: the count shows the remaining ContinueChance, and the gold
			// icon, price and no-money background are hidden.
			if(IsNewChild == true)
			{
		        if (_New_dialogTitle != null)
		              _New_dialogTitle.text = Global.GameDataMgr.FindUIText(eUIText.MSG_TagTitleText).Context;
				if(_New_ContinueCountLabel != null)
			        _New_ContinueCountLabel.text = Global.PlayerInfo.GameInfo.ContinueChance.ToString();
			}
            dialogTitle.text = Global.GameDataMgr.FindUIText(eUIText.MSG_TagTitleText).Context;
            dialogTagInfo.text = Global.GameDataMgr.FindUIText(eUIText.MSG_TagCountText).Context;
            ContinueCountLabel.text = Global.PlayerInfo.GameInfo.ContinueChance.ToString();
			
            // In hell mode only the hint text is set; the label's active state is not changed
            // here.
            if (SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
            {
                dialogPlaneInfo.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_TagSelectText3).Context;
            }
            else
            {
                dialogPlaneInfo.gameObject.SetActiveRecursively(false);
            }

            GoButton.enabled = true;
            GoldIconSprite.SetActiveRecursively(false);
            GoldPriceLabel.gameObject.SetActiveRecursively(false);

            GoButtonNonMoneyBack.gameObject.SetActiveRecursively(false);

            // Free-layout placement of ContinueSprite, with a z of -140 instead of the gold
            // layout's -2.
            Vector3 positionContinueSprite = ContinueSprite.transform.localPosition;
            positionContinueSprite.Set(0.5f, -3f, -140f);
            ContinueSprite.transform.localPosition = positionContinueSprite;

            Vector2 scaleContinueSprite = ContinueSprite.transform.localScale;
            scaleContinueSprite.Set(105f, 30f);
            ContinueSprite.transform.localScale = scaleContinueSprite;

        }
    }
	
    /// <summary>
    /// With free chances left this goes straight to OnRequestContinue; otherwise it needs a
    /// centered plane and enough Core, then spends one gold continue and sends the relay request.
    /// </summary>
    public void ContinueTurningPoint()
    {
        if (Global.PlayerInfo.GameInfo.ContinueChance <= 0)
        {
            if (!SLevelPlaneCheck())
                return;

            if (Global.PlayerInfo.Core < GetContinuePrice())
                return;

			m_iGoldCount--;
            RequestGoldContinue();
        }
        else
        {
            OnRequestContinue();
        }
    }
    
    /// <summary>
    /// Returns 0, which is both the price compared against Core and the amount put in the relay
    /// request.
    /// </summary>
    int GetContinuePrice()
    {
		return 0;
    }

	/// <summary>
	/// Disabling targetPanel is what stops Update's countdown.
	/// </summary>
	public void CloseDialog()
    {
        targetPanel.gameObject.SetActiveRecursively(false);
		targetPanel.enabled = false;
    }

    /// <summary>
    /// Reports whether a child UICenterOnChild has a centered object. An inactive object is
    /// activated first, since GetComponentInChildren skips inactive objects, and every return path
    /// restores the inactive state.
    /// </summary>
    public bool SLevelPlaneCheck()
    {
		bool TransformEnable = transform.gameObject.active;
		
		if(TransformEnable == false)
			transform.gameObject.SetActiveRecursively(true);
        UICenterOnChild checkCenterOnChild = GetComponentInChildren<UICenterOnChild>();
        if (checkCenterOnChild == null)
        {
			if(TransformEnable == false)
				transform.gameObject.SetActiveRecursively(false);
            return false;
        }

        checkCenterOnChild.Recenter();
        GameObject centerObject = checkCenterOnChild.centeredObject;
        if (centerObject == null)
        {
			if(TransformEnable == false)
				transform.gameObject.SetActiveRecursively(false);
            return false;
        }
		
		if(TransformEnable == false)
			transform.gameObject.SetActiveRecursively(false);
        return true;
    }

    public void OnRequestContinue()
    {
		// When the timer has hit zero and no free chances remain, the run ends instead; the exact
		// comparison works because Update clamps chooseTime to 0.
		if (Global.PlayerInfo.GameInfo.ContinueChance <= 0 && chooseTime == 0f)
        {
            OnRequestResult();
            return;
        }

		QSoundMgr.Get.Play("Sound/Sound/Start_Obj", false);
        // Each failed check below returns without closing the dialog, so once the timer is at zero
        // Update calls this again every frame while the panel stays enabled.
        UICenterOnChild checkCenterOnChild = GetComponentInChildren<UICenterOnChild>();
        if (checkCenterOnChild == null)
            return;

        checkCenterOnChild.Recenter();
        GameObject centerObject = checkCenterOnChild.centeredObject;
        if (centerObject == null)
            return;
        
        // The centered grid item's plane type leads to its ability data, and that data's plane ID
        // leads to the player's owned ship.
        MAIN_PLANE_TYPE mainPlaneType = centerObject.GetComponent<ContinueGridPlaneItem>().planeType;

        QDataPlaneAbility planeDefineInfo = QGameDataMgr.Get.FindPlaneAbilityData(mainPlaneType);
        MainShipInfo shipInfo = Global.PlayerInfo.Inventory.FindMainShipByDataId(planeDefineInfo.PlaneID);

        // Locked ships, and plane types already in UsedMainShip, cannot be picked.
        if (shipInfo.IsLocked)
            return;
        
        if (Global.PlayerInfo.GameInfo.UsedMainShip.Contains(shipInfo.Detail.PlaneType))
            return;

        // The ship for the resumed play is selected before the continue callback fires.
        Global.PlayerInfo.GameInfo.CurrentMainShipIdx = shipInfo.Idx;
        OnContinueSuccess();
    }

    /// <summary>
    /// Ends the run: fires the game-over callback, stores the player's current and max HP, marks
    /// the run as not won, destroys the player, closes the dialog and sends the finish request 2.5
    /// s later. Without a PlayerBehavior or DamageInfo it returns after the callback, so the dialog
    /// stays open and no finish request is sent.
    /// </summary>
    public void OnRequestResult()
    {
        if (Global.PlayerInfo.GameInfo.OnGameOver != null)
            Global.PlayerInfo.GameInfo.OnGameOver();

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        PlayerBehavior playerBehavior = player.GetComponent<PlayerBehavior>();
        if (null == playerBehavior)
            return;

        DamageInfo damageInfo = playerBehavior.gameObject.GetComponent<DamageInfo>();
        if (null == damageInfo)
            return;

        Global.PlayerInfo.GameInfo.fLastHP              = damageInfo.CurrentHp;
        Global.PlayerInfo.GameInfo.fLastMaxHP           = damageInfo.MaxHp;
        Global.PlayerInfo.GameInfo.IsWinPass            = false;

        if (player != null)
        {
            player.SendMessage("DestroyPlayer");
        }

        CloseDialog();
        Invoke("RequestFinish", 2.5f);
    }

    /// <summary>
    /// Fires the continue callback so play resumes, then closes the dialog.
    /// </summary>
    void OnContinueSuccess()
    {
        if (Global.PlayerInfo.GameInfo.OnContinueGame != null)
            Global.PlayerInfo.GameInfo.OnContinueGame();   
        
        CloseDialog();
    }

    /// <summary>
    /// Counts down only while the dialog is shown; CloseDialog disables the target panel.
    /// </summary>
    void Update()
    {
		if (!targetPanel.enabled)
			return;
		chooseTime -= Time.smoothDeltaTime;
        chooseTime = Mathf.Max(chooseTime, 0f);
        // The shown number is the ceiling, so 9.2 seconds displays 10; only an exact 0 triggers
        // the continue, because any positive remainder rounds up to at least 1.
        if ((int)Mathf.Ceil(chooseTime) == 0)
        {
            OnRequestContinue();
        }
        else
        {
			tkdialogSelectTime.text = String.Format("{0}", (int)Mathf.Ceil(chooseTime));
            tkdialogSelectTime.Commit();
	        ContinueCountAnimation();
        }
    }

    void ContinueCountAnimation()
    {
		CheckCount();
        ChangeScaleCount();
    }

    void SetOriginCountScale()
    {
        originCountScaletk = tkdialogSelectTime.transform.localScale;        
    }

    void CheckCount()
    {
        // Right after show, chooseTime is about 9.98 and its ceiling 10 matches, so Count_10
        // plays, nextChooseTime becomes 9 and the text is enlarged; the next match comes once the
        // timer reaches 9 or less.
        if (nextChooseTime == (int)Mathf.Ceil(chooseTime))
        {
			SoundName = System.String.Format("Sound/Sound/Count_{0}_Obj", nextChooseTime);
            QSoundMgr.Get.Play(SoundName, false);
            nextChooseTime = (int)Mathf.Ceil(chooseTime) - 1;   

            SetCount();
        }
    }

    void SetCount()
    {
		// Restarts the shrink at speed 10000 and doubles the text's scale from the captured
		// original.
		ScaleSpeedtk = 10000f;
        tkdialogSelectTime.transform.localScale = originCountScaletk * 2f;
       	tkdialogSelectTime.Commit();
    }

    void ChangeScaleCount()
    {
        // Shrinks x and y by speed times frame time while x is at least the original, and the
        // speed grows 1500 per second; at 60 fps the first step removes about 167 units. The
        // shrink stops on the first frame x falls below the original, so the scale can end
        // slightly under it.
        if (tkdialogSelectTime.transform.localScale.x >= originCountScaletk.x)
        {
            ScaleSpeedtk += Time.smoothDeltaTime * 1500f;
			tkdialogSelectTime.transform.localScale = new Vector3(tkdialogSelectTime.transform.localScale.x - Time.smoothDeltaTime * ScaleSpeedtk, tkdialogSelectTime.transform.localScale.y - Time.smoothDeltaTime * ScaleSpeedtk, tkdialogSelectTime.transform.localScale.z);
			tkdialogSelectTime.Commit();
		}
    }

    /// <summary>
    /// Builds the relay request from the access token, the price, the user ID and the current mode,
    /// then hands it to the network helper; no reply is awaited here.
    /// </summary>
    public void RequestGoldContinue()
    {
        REQ_RELAYGAME _req = new REQ_RELAYGAME();
        _req.accesstoken = Global.AccountInfo.AccessToken;

        _req.Core = GetContinuePrice();

        _req.userid = Global.PlayerInfo.UserID;
        _req.mode = SetupDataInfo.Get.ModeLevel;

        QUseNetworkHelper.Get.SendGoldContinue(_req);
    }	

	/// <summary>
	/// Same request as RequestFinish, but success goes to OnResFinshModeSuccess, which skips the
	/// result-panel work; RequestEasyModeFinish does the same.
	/// </summary>
	public void RequestHellModeFinish()
    {
		REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();
		
        // The "REQ_FINISH" wait indicator shown here is hidden by both the success and the failure
        // callbacks.
        WaitNetworkMgr.Get.Show("REQ_FINISH", false);
        NetPlayManager.Get.RequestFinishWarp(request,
                                             OnResFinshModeSuccess,
                                             OnResFinishFailed);
    }	

	public void RequestEasyModeFinish()
    {
		REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();
		
        WaitNetworkMgr.Get.Show("REQ_FINISH", false);
        NetPlayManager.Get.RequestFinishWarp(request,
                                             OnResFinshModeSuccess,
                                             OnResFinishFailed);
    }	
	
    void RequestFinish()
    {

		REQ_FINISH_V31 request = Global.PlayerInfo.GameInfo.MakeFinishWarpRequest();
		
        WaitNetworkMgr.Get.Show("REQ_FINISH", false);
        NetPlayManager.Get.RequestFinishWarp(request,
                                             OnResFinshSuccess,
                                             OnResFinishFailed);
		
    }

	/// <summary>
	/// Message-box callback: it reinitializes the login state and loads the login scene, whatever
	/// the button value.
	/// </summary>
	void res_error_serverfixing(bool b)
	{
		QUseNetworkHelper.Get.InitLoginScene();
		Application.LoadLevel("LoginScene");
	}

	void OnResFinishFailed(string code, string error)
    {
        WaitNetworkMgr.Get.Hide("REQ_FINISH");

		QFinishPacketUtil.Get.OnResFinishFailed(code, error);

		// Code "99" ends in the login scene, "102" resets the client run timer and shows the
		// long-play message, and any other code offers a retry through OnMsgBoxRes.
		if (code == "99")
        {
			CommonMessageBox.Get.SendMsg(error, CommonMessageBox.MessageType.Message_OK, res_error_serverfixing);
        }
		else if (code == "102")
        {
			Global.ClientRuningTime.Reset();
            CommonMessageBox.Get.SendMsg(eMessage.MSG_LongTimeGamePlayOverText, CommonMessageBox.MessageType.Message_OK,
                                               Global.ClientRuningTime.OnMsgRev);
        }
        else
        {
            CommonMessageBox.Get.SendMsg(eMessage.MSG_ResultSyncFailed,
                                               CommonMessageBox.MessageType.Message_OK_NO,
                                               OnMsgBoxRes);
        }
    }

    void OnMsgBoxRes(bool ok)
    {
        // Every mode case retries with RequestFinish; declining opens the lobby on the ranking
        // panel.
        if (ok)
        {
			
			switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
			{
				case MODE_LEVEL_TYPE.EASY:
					RequestFinish();	
					break;
				
				case MODE_LEVEL_TYPE.HELL:
					RequestFinish();
					break;
				
				default:
					RequestFinish();
					break;
			}
        }
		else
		{
            UILoadingView uiLoading = GameObject.Find("UILoadingView").GetComponent<UILoadingView>();
			
			Global.LobbyPanelType	= TopMenuEvent.TopMenuPanelType.Panel_Ranking;
			
            if( uiLoading != null ) 	uiLoading.LoadingPop("RenewalLobbyScene");
			else	Application.LoadLevel("RenewalLobbyScene");

		}
    }

	private	bool	CheckModeClear()
	{
		return false;
	}
	
    void OnResFinshModeSuccess(RES_FINISHWARP res_finish)
    {
        Global.PlayerInfo.IsHellStageClear = false;

        QFinishPacketUtil.Get.ClearInfo(true);

        WaitNetworkMgr.Get.Hide("REQ_FINISH");

        QUseNetworkHelper.Get.OnResFinishApplyFriend(res_finish);

        // Old rank info is captured after the friend results are applied but before the player's
        // own result, and new rank info after it, so the panel receives the rank state from both
        // sides of OnResFinishApplyMine.
        if (rankChangePanel != null)
            rankChangePanel.SendMessage("UpdateMyOldRankInfo");

        QUseNetworkHelper.Get.OnResFinishApplyMine(res_finish);
        
        if (rankChangePanel != null)
            rankChangePanel.SendMessage("UpdateMyNewRankInfo");

	    Global.PlayerInfo.IsCrossMarketingPlay = true;
		
        // The lobby scene loads only when CheckModeClear returns true.
        if (CheckModeClear())
        {
            UILoadingView uiLoading = GameObject.Find("UILoadingView").GetComponent<UILoadingView>();
            if( uiLoading != null ) 	uiLoading.LoadingPop("RenewalLobbyScene");
            else	Application.LoadLevelAsync("RenewalLobbyScene");
        }
    }

    void OnResFinshSuccess(RES_FINISHWARP res_finish)
    {
        Global.PlayerInfo.IsHellStageClear = false;

        QFinishPacketUtil.Get.ClearInfo(true);

        WaitNetworkMgr.Get.Hide("REQ_FINISH");

        QUseNetworkHelper.Get.OnResFinishApplyFriend(res_finish);

        if (rankChangePanel != null)
            rankChangePanel.SendMessage("UpdateMyOldRankInfo");

        QUseNetworkHelper.Get.OnResFinishApplyMine(res_finish);
        
        if (rankChangePanel != null)
            rankChangePanel.SendMessage("UpdateMyNewRankInfo");

	    Global.PlayerInfo.IsCrossMarketingPlay = true;
		
        // After the same rank updates as OnResFinshModeSuccess, the result panel shows the
        // game-over text.
        if (resultPanel != null)
        {
            resultPanel.SendMessage("ShowGameOverText");

            GameObject findObject = Global.UtilFunction.GetChild(resultPanel, "ItemGrid");
            if (null != findObject)
            {
                // Entries are looked up by name as "Checkbox1" to "CheckboxN", N being ItemGrid's
                // child count; four children means Checkbox1 to Checkbox4 each get their count
                // label and sprite hidden.
                for (int i = 0; i < findObject.transform.GetChildCount(); i++)
                {
                    GameObject findItemCheck = Global.UtilFunction.GetChild(findObject, "Checkbox" + (i+1).ToString());
                    if (null != findItemCheck)
                    {
                        GameObject findItemCountLabel = Global.UtilFunction.GetChild(findItemCheck, "ItemCountLabel");
                        if (null != findItemCountLabel)
                        {
                            findItemCountLabel.SetActiveRecursively(false);
                        }

                        GameObject findItemCountSprite = Global.UtilFunction.GetChild(findItemCheck, "ItemCountSprite");
                        if (null != findItemCountSprite)
                        {
                            findItemCountSprite.SetActiveRecursively(false);
                        }
                    }
                }
            }
        }
    }    

	public void ContinueDataInit()
	{
	}
}
