using UnityEngine;

public class ResultPanelHandler : MonoBehaviour {

	
	#region UI
	public UILabel ResultLabel ;
	public UILabel HighScoreLabel ;
	public UILabel GetCoreLabel ;
	public UILabel DestroyBossLabel ;
	public UILabel ResultScoreLabel ;
	public UILabel ComboScoreLabel ;
	public UILabel TotalScoreLabel ;
	
	public tk2dTextMesh HighScoreTK2d ;
	
	public UILabel ResultScore ;
	public UILabel DestoyBoss ;
	public UILabel ComboScore ;
	public tk2dTextMesh TotalScoreTK2d ;
	
	public UILabel GetCoreScore ;
	public UILabel GetCoreBonus ;
	public UILabel ScoreBonus;
	
	public UISprite ScoreBonusSprite;
	public UISprite CoreBonusSprite;

	public UILabel LevelBonusScoreLabel;
	public UISlicedSprite LevelBonusScoreIcon;
	public UILabel LevelBonusCoreLabel;
	public UISlicedSprite LevelBonusCoreIcon;
	
	public UILabel StarCount;
	
	public UIButton GoRankButton ;
	public UIButton GoReadyButton ;
	public UIButton GoStartButton ;
	
	public UILabel GoRankButtonLabel;
	public UILabel GoReadyButtonLabel;
	public UILabel GoStartButtonLabel;
	
	public GameObject BackBgPanel ;
	public GameObject GameOverPanel ;
	public GameObject WarpRefreshpanel ;
	public GameObject GetPartsPanel ;
	
	public UILabel WarpMsgLabel ;
	public UILabel WarpNewScoreMsgLabel ;
	public UILabel WarpNewScoreLabel ;
	public UILabel WarpNewStageLabel ;
	public UILabel WarpNewStageMsgLabel ;
	public UILabel WarpResultScore ;	
	public UILabel WarpResultScoreText ;
	#endregion	
	
	public bool isWarpRefresh = false ;

	public InGameOverResultHandler m_InGameOverResultHandler;

	//----
	// Unity Function -------------
	//----
	void Start() {
		isWarpRefresh = false ;
		
		GameOverPanel.SetActiveRecursively(false);

		m_InGameOverResultHandler.gameObject.SetActive(false);

		gameObject.SetActiveRecursively(false);
		gameObject.active = true ;
	}
	
	void Update() {

	}

	public void ResultButtonEnable(bool isEnable) {
		GoRankButton.isEnabled = isEnable;
		GoReadyButton.isEnabled = isEnable;
		
		if( Global.PlayerInfo.GameTicket.Quantity <= 0 )
			GoStartButton.isEnabled = false;	
		else
			GoStartButton.isEnabled = isEnable;
	}
	
	void UpdateInGameItemSlot()
	{			
	}
	
	public void ShowGameOverText() {
		if (IsPackageItem() == true)
		{
			Invoke("PackageItemPop", 3.5f);
		}
		
		if (Global.PlayerInfo.GameInfo.GetTakePartsList().Count > 0 )
		{
			Invoke("GetPartsPanelPop", 3.5f);
		}
		
		// 2.5초 뒤 전사통계 팝업
		Invoke("ResultWindowPop", 2.5f);	
	}
	
	
	public void GetPartsPanelPop()
	{	
		System.Collections.Generic.Dictionary<string, int> getPartsList = Global.PlayerInfo.GameInfo.GetTakePartsList();
		foreach(System.Collections.Generic.KeyValuePair<string, int> element in getPartsList)
		{
			Global.PlayerInfo.Inventory.AddParts(int.Parse(element.Key), element.Value);
		}
		Global.PlayerInfo.Inventory.SortPartsList();
		
		GetPartsPanel.GetComponent<GetPartsPanelHandler>().ShowGetPartsList();
		GetPartsPanel.SetActiveRecursively(true);
	
	}
	
	void ShowResultClick()
	{
		//-----------------------------------------------------
		// 강 보스처치시 보상 획득하는 연출
		//-----------------------------------------------------
		if(SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL )
		{
			if(Global.PlayerInfo.GameInfo.IsHellModeLevelUpdate || Global.PlayerInfo.IsHellStageClear)
			{
				GameObject cmpPanel = Global.UtilFunction.GetChild_AtMainGame("ContinuePanel");	
				if(cmpPanel != null)
				{
					ContinueGameDialog ct = cmpPanel.GetComponent<ContinueGameDialog>();
					if(ct != null)
					{
						ct.RequestHellModeFinish();
					}
				}
			}	
			else
			{
				GetPartsPanel.SetActiveRecursively(false);	
				GetPartsPanel.GetComponent<GetPartsPanelHandler>().RemovePartsItems();
			}
		}
		else
		{
			GetPartsPanel.SetActiveRecursively(false);	
			GetPartsPanel.GetComponent<GetPartsPanelHandler>().RemovePartsItems();
		}
	}
	

	public void WarpRefreshPop()
	{
		SetUITextMsg(eUIText.MSG_WarpNewScoreText, WarpMsgLabel);
		SetUITextMsg(eUIText.MSG_WarpNewScore, WarpNewScoreMsgLabel);
		SetUITextMsg(eUIText.MSG_WarpNewStartPonit1, WarpNewStageMsgLabel);
		SetUITextMsg(eUIText.MSG_WarpFinalScoreText, WarpResultScoreText);
		
		WarpResultScore.text 		= 	string.Format( "{0}" , Global.UtilFunction.AddComaString(Global.PlayerInfo.GameInfo.GameResult.BasePlaneServerScore ) ) ;	
		WarpNewScoreLabel.text 		= 	string.Format( "{0}" , Global.UtilFunction.AddComaString( Global.PlayerInfo.playerBestContinueInfo.score.GetSafty() )) ;
		
		QDataBossApper boss_appear_data = Global.GameDataMgr.FindBossAppearData(Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty());
		int nextChapter = 0;
		
		QDataUIText nextChap = QGameDataMgr.Get.FindUIText(eUIText.MSG_WarpNewStartPonit2);
		if(nextChap == null){
			WarpNewStageLabel.text = string.Format("");
		}else {
			WarpNewStageLabel.text = string.Format(nextChap.Context, nextChapter);
		}
		
		WarpRefreshpanel.SetActiveRecursively(true);
		isWarpRefresh = false ;		
	}
	
	//패키지 아이템의 갯수가 있는지 여부
	private bool IsPackageItem()
	{
		if (Global.PlayerInfo.listPackageItemCondition != null && Global.PlayerInfo.listPackageItemCondition.Count > 0)
			return true;
		
		return false;
	}
	
	//패키지 아이템 팝업 시키기
	private void PackageItemPop()
	{
		string path = "Prefabs/UI/PackageItem/PackageItemPopupPrefab";
        GameObject packageItemPopupPanel = (GameObject) Instantiate(Resources.Load(path, typeof(GameObject)));
		if (packageItemPopupPanel == null)
			return;
		
		GameObject commonPanel = GameObject.FindWithTag("CommonPanel");
		if (commonPanel == null)
			return;
		
		packageItemPopupPanel.transform.parent = commonPanel.transform;
		packageItemPopupPanel.transform.localPosition = new Vector3(0f,0f,-550f);
		packageItemPopupPanel.transform.localRotation = Quaternion.identity;
		packageItemPopupPanel.transform.localScale = new Vector3(1f,1f,1f);
	}
		
	public void ResultWindowPop()
	{
		SetLabelData();
	}

	void SetUITextMsg(eUIText msg, UILabel label){
		QDataUIText uiText = QGameDataMgr.Get.FindUIText(msg);
		if(uiText == null){
			label.text = string.Format("");
		}else {
			label.text = string.Format(uiText.Context);
		}
	}
	
	string FindUIText( eUIText uiTextID )
	{
		QDataUIText uiText = Global.GameDataMgr.FindUIText(uiTextID);
		if(uiText != null){
			return uiText.Context;	
		}else {
			return null;
		}		
	}

	
	void SetLabelData()
	{
		//----------------------------------
		// 새로추가된 in game over popup
		//----------------------------------
		if(Global.PlayerInfo.GameInfo.IsWinPass)
		{
			m_InGameOverResultHandler.gameObject.SetActive(true);

			if(Global.PlayerInfo._IsCanGetTheReward == true)
			{
				m_InGameOverResultHandler.SetGot_GoldAndCrystal(Global.PlayerInfo.nCurrentSelectStoryStageID);
				m_InGameOverResultHandler.SetGotItem(Global.PlayerInfo.nCurrentSelectStoryStageID);
				m_InGameOverResultHandler.SetCurr_StoryRewardItem(Global.PlayerInfo.nCurrentSelectStoryStageID);
			}

			m_InGameOverResultHandler.SetGotGoldInfo(Global.PlayerInfo.GameInfo.TakeCore);
			m_InGameOverResultHandler.SetGotScoreInfo(Global.PlayerInfo.GameInfo.GameResult.BaseScore);
			m_InGameOverResultHandler.SetGotCrytalInfo(Global.PlayerInfo.nCurrentSelectStoryStageID, true, Global.GetSpecialStage(Global.PlayerInfo.nCurrentSelectStoryStageID) <= 0);
			int nGot_Star_in_this_time = m_InGameOverResultHandler.SetGotStarsInfo(Global.PlayerInfo.nCurrentSelectStoryStageID, Global.PlayerInfo.GameInfo.fLastHP, Global.PlayerInfo.GameInfo.fLastMaxHP, true);
			m_InGameOverResultHandler.SetWinOrFailResult(true);
			m_InGameOverResultHandler.SetStageTitleInfo(Global.PlayerInfo.nCurrentSelectStoryStageID);

			Global.PlayerInfo.m_bWinPassOnLastStage = 1;

			#if !FIREBASE_LOG_DISABLE
			// T4 : stage passed, stage id set, flight time, damage per min .
			int stageId2 = Global.PlayerInfo.nCurrentSelectStoryStageID - 1;
		
			if(stageId2 < 0)
				stageId2 = 0;

			SkyNet.Track_Stage_Passed( Global.PlayerInfo.nCurrentSelectStoryStageID.ToString(), (float)Global.PlayerInfo.fStageFlightNum[stageId2], (float)Global.PlayerInfo.GetCurrentShipsATK() );
			SkyNet.Track360_Stage_Passed( Global.PlayerInfo.nCurrentSelectStoryStageID.ToString(), (float)Global.PlayerInfo.fStageFlightNum[stageId2], (float)Global.PlayerInfo.GetCurrentShipsATK() );
			#endif

		}
		else
		{
			// 별 표시 등에 문제가 있을 수도 있어서, 실패했을 때도 부른다.
			// Global.PlayerInfo.m_bWinPassOnLastStage가 1일 때에만 별 표시를 해 주기 때문에 별 표시 등의 문제는 없다.
			m_InGameOverResultHandler.gameObject.SetActive(true);
			m_InGameOverResultHandler.SetGotGoldInfo(Global.PlayerInfo.GameInfo.TakeCore);
			m_InGameOverResultHandler.SetGotScoreInfo(Global.PlayerInfo.GameInfo.GameResult.BaseScore);
			
			int nGot_Star_in_this_time = m_InGameOverResultHandler.SetGotStarsInfo(Global.PlayerInfo.nCurrentSelectStoryStageID, Global.PlayerInfo.GameInfo.fLastHP, Global.PlayerInfo.GameInfo.fLastMaxHP, false);

			m_InGameOverResultHandler.SetWinOrFailResult(false);
			m_InGameOverResultHandler.SetStageTitleInfo(Global.PlayerInfo.nCurrentSelectStoryStageID);
				
			Global.PlayerInfo.m_bWinPassOnLastStage = 0;
			
			
			// t4 stage failed tracking log, stage id set, flight time, damage per min, battle failure
			#if !FIREBASE_LOG_DISABLE			
			int stageId = Global.PlayerInfo.nCurrentSelectStoryStageID - 1;

			if(stageId < 0)
				stageId = 0;
			
			SkyNet.Track_Stage_Fail( Global.PlayerInfo.nCurrentSelectStoryStageID.ToString(), (float)Global.PlayerInfo.fStageFlightNum[stageId], (float)Global.PlayerInfo.GetCurrentShipsATK() );
			SkyNet.Track360_Stage_Fail( Global.PlayerInfo.nCurrentSelectStoryStageID.ToString(), (float)Global.PlayerInfo.fStageFlightNum[stageId], (float)Global.PlayerInfo.GetCurrentShipsATK(), "battle failure" );
			#endif
		}
		
		
		if(SetupDataInfo.Get.ModeLevel == 1){
			Global.PlayerInfo.nPassMaxStoryStageID = Global.UtilFunction.GetBestWarpStage();
		}
		
		
		Global.PlayerInfo.m_LastInGameModeLevel = (MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel;
		
		
		Global.PlayerInfo.UpdateLocalInfo();
	}
		
	public void UpdateStarCount() {
		StarCount.text = string.Format (FindUIText(eUIText.MSG_82230a), Global.PlayerInfo.GameTicket.Quantity) ;
		if(Global.PlayerInfo.GameTicket.Quantity > 0)
			GoStartButton.isEnabled = true;
	}

	//랭크보러가기 이벤트
	void OnRank()
	{
	}

	//준비화면으로 이동 이벤트 
	public void OnReady() {

		if(!Global.PlayerInfo.isCompUpgradeTutorial){
			Global.PlayerInfo.isFirstPoint = true;
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
		}else if(SetupDataInfo.Get.ModeLevel == 1){
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_StoryMode;
			Global.PlayerInfo.isInGameScenceReturn = true;
		}else {
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_HurntingMode;
		} 

		Application.LoadLevel("RenewalLobbyScene");
	}
	
	
	
	
	///재시작
	void OnReStart() {	
		
		//---
		// 버튼을 비활성화 시킨다 
		//--
		
		if(GoStartButton.isEnabled == false)return;
			
		ResultButtonEnable(false);
		
		
		
		if( Global.PlayerInfo.playerBestContinueInfo.score.GetSafty() == 0 || Global.PlayerInfo.GameTicket.Quantity == 1)
		{
			SendStartPacket(false);
		}
		else
		{
			
			GameObject warpCheck = Global.UtilFunction.GetChild_AtMainGame("InGameWarpModePanel");
			if(warpCheck == null){
				SendStartPacket(false);
			}else { 
				
				NGUITools.SetActive(gameObject, false);
				NGUITools.SetActive(warpCheck, true);
			}
		}
	}
	
	public void SendStartPacket(bool warpmode){
		REQ_START_V31 packet = new REQ_START_V31();
		packet.accesstoken = Global.AccountInfo.AccessToken;
		packet.userid = Global.PlayerInfo.UserID ;
		packet.main = Global.PlayerInfo.CurrentMainShip.Idx ;
		packet.sub = 0;
		
		int warp = 0;
		if(warpmode == true){
			warp = 1;			
			packet.warpstage = Global.UtilFunction.GetBestWarpStage();
			
			Debug.Log ("WarpStage : " + packet.warpstage);
		}
		packet.warp = warp;
		
		packet.mode = SetupDataInfo.Get.ModeLevel;
		
		if(packet.mode == (int)MODE_LEVEL_TYPE.HELL){
			packet.modelevel = Global.PlayerInfo.HellModeCurrentLevel;
		}
	
		
		if(Global.PlayerInfo.CurrentSub != null && Global.PlayerInfo.CurrentSub.IsLocked == false)
		{
			packet.sub = Global.PlayerInfo.CurrentSub.Idx ;
		}
		
		WaitNetworkMgr.Get.Show( "REQ_START", false ) ;
		if(warpmode == true){
			NetPlayManager.Get.RequestStart(packet, new System.Action<RES_START>(restart_warp_success), new System.Action<string,string>(restart_fail) ) ;
		} else { 
			NetPlayManager.Get.RequestStart(packet, new System.Action<RES_START>(restart_success), new System.Action<string,string>(restart_fail) ) ;
		}
	}
		
	private void restart_warp_success( RES_START res_start )
	{
		QUseNetworkHelper.Get.res_warp_check_success(res_start);
	}
	private void restart_success(RES_START res_start)
	{
		QUseNetworkHelper.Get.res_start_success(res_start);
	}
	
	
	private void restart_fail(string code, string errormsg)
	{

		ResultButtonEnable(true);

		GameObject warpObj = Global.UtilFunction.GetChild_AtMainGame("InGameWarpModePanel");
		if(warpObj != null)
		{
			for( int i = 0; i < warpObj.transform.GetChildCount(); i++ )
			{	
				Transform child = warpObj.transform.GetChild(i);
				if(child)
				{
					InGameEventHandler tmp = child.gameObject.GetComponent<InGameEventHandler>() ;
					if(tmp != null)	// 팝업 UI중 하나만 있으면 가능 해서 버튼하나의 스크립트만 체크한다.
					{
						tmp.SetButtonEnabled(true) ;
						break ;
					}
				}
			} 

			NGUITools.SetActive(warpObj, false);
		}
			
		QUseNetworkHelper.Get.res_fail(code, errormsg) ;
	}

}
