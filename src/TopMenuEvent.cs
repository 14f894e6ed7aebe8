/*
 * Runs the lobby's top menu: the checked tab checkbox decides which panel, mode widgets and
 * tutorial flow are shown. Start first calls Init to register the Hanger and Store panels, then
 * picks a starting tab from Global.LobbyPanelType and checks its UICheckbox through
 * OnTabChangeRequest. OnActivate(true) reads the checked checkbox under RadioRoot, records it with
 * SetCurrentPanel, shows its panel through CategoryActive, and then configures the mode tabs,
 * start buttons and tutorials. currentPanel and previousPanel are the shared state between these
 * steps. Several request helpers send server checks only when the "00_Ranking" or "01_Hanger" tab
 * is selected and the tutorial reward is already held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class TopMenuEvent : MonoBehaviour
{
	public enum TopMenuPanelType
	{
		Panel_None,
		Panel_Ranking,
		Panel_Hanger,
		Panel_Store,
		Panel_Community,
		Panel_Formation,
		Panel_StoryMode,
		Panel_EndLessMode,
		Panel_HurntingMode
	}
	public GameObject RankingPanel;
	public GameObject HangerPanel;
	public GameObject StorePanel;
	public GameObject CommunityPanel;
	public GameObject FormationPanel;
	public PartyAlarmPanel BattleAlarmPanel;
	public EventStartAndReady StartAndReadyButton;
	public EventStoreStart StoreStartButton;
	public GameObject RankingEventTab;
	public GameObject HangarEventTab;
	public GameObject StoreEventTab;
	public GameObject CommunityEventTab;
	public GameObject FormationEventTab;
	public GameObject StoryModeEventTab;
	public GameObject EndlessModeEventTab;
	public GameObject HurntingModeEventTab;
	public storyintroctrl m_storyintroctrl;
	public HurntingModeCtrl m_hurntingmodectrl;
	public GameObject RadioRoot;
	public GameObject objLobbyTutorialMain;
	public GameObject objPlaneTutorianMain;
	/// <summary>
	/// Stays Panel_None until SetCurrentPanel first runs.
	/// </summary>
	private TopMenuEvent.TopMenuPanelType currentPanel;
	/// <summary>
	/// Read by the Store case of OnActivate to pick the start button type.
	/// </summary>
	public TopMenuEvent.TopMenuPanelType previousPanel;
	/// <summary>
	/// Holds only the Hanger and Store entries added in Init, so CategoryActive does nothing for
	/// other types and DeActiveAllPanel hides only these two.
	/// </summary>
	private Dictionary<TopMenuEvent.TopMenuPanelType, GameObject> PanelDic = new Dictionary<TopMenuEvent.TopMenuPanelType, GameObject>();
	/// <summary>
	/// Filled in Start after the starting tab is checked; Dictionary.Add throws if Start adds a key
	/// a second time.
	/// </summary>
	private Dictionary<TopMenuEvent.TopMenuPanelType, GameObject> EventDic = new Dictionary<TopMenuEvent.TopMenuPanelType, GameObject>();
	public GameObject BtnBackPanel;
	public GameObject[] m_PackageBtnObjList;
	public UpgradeTutCtrl TiroTutorial;
	public UpgradeTutCtrl UpgradeTutorial;
	public UpgradeTutCtrl QueueTutorial;
	public SelectModeLevel m_SelectModeLevel;
	public EventStartAndReady m_EventStartAndReady;
	/// <summary>
	/// Set once a queue or tiro tutorial branch has run, so later activations of this instance do
	/// not restart the tiro tutorial.
	/// </summary>
	private bool OnceTutorial;
	public GameObject Panel_Collider_BG;
	public GameObject Panel_UILoadingDemonstration;
	public GameObject Panel_DemonstrationMsg;
	public PianTouMgr m_PianTouMgr;
	public GameObject Button_StartCurrentStage;
	private void Start()
	{
		this.Init();
		// Panel_None or Panel_Hanger starts on the hangar; any other saved type becomes StoryMode
		// when ModeLevel is 1 and HurntingMode otherwise, e.g. a saved Store with ModeLevel 2
		// becomes HurntingMode.
		if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_None || Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
		{
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
		}
		else if (SetupDataInfo.Get.ModeLevel == 1)
		{
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_StoryMode;
		}
		else
		{
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_HurntingMode;
		}
		this.OnTabChangeRequest(Global.LobbyPanelType);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Ranking, this.RankingEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Hanger, this.HangarEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Store, this.StoreEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Community, this.CommunityEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Formation, this.FormationEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_HurntingMode, this.HurntingModeEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_StoryMode, this.StoryModeEventTab);
		this.EventDic.Add(TopMenuEvent.TopMenuPanelType.Panel_EndLessMode, this.EndlessModeEventTab);
		bool anySaleEnabled = false;
		// Checks categories 2 through 10 and stops at the first one with a sale enabled.
		for (int i = 2; i < 11; i++)
		{
			if (Global.PlayerInfo.Inventory.IsEnableSale((Inventory.SALE_CATEGORY)i))
			{
				anySaleEnabled = true;
				break;
			}
		}
	}
	private void Update()
	{
	}
	private void ChangeEvent(TopMenuEvent.TopMenuPanelType type, bool isEvent)
	{
		// Types without a registered tab object are ignored.
		if (this.EventDic.ContainsKey(type))
		{
			NGUITools.SetActive(this.EventDic[type], isEvent);
		}
	}
	private void Init()
	{
		this.PanelDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Hanger, this.HangerPanel);
		this.PanelDic.Add(TopMenuEvent.TopMenuPanelType.Panel_Store, this.StorePanel);
	}
	/// <summary>
	/// Shows the panel for currentPanel only if it is registered in PanelDic.
	/// </summary>
	public void CategoryActive()
	{
		if (this.PanelDic.ContainsKey(this.currentPanel))
		{
			this.Panel_Collider_BG.SetActive(false);
			// Between finishing the tiro tutorial and finishing the upgrade tutorial, the
			// background collider stays on for one second before the coroutine hides it; otherwise
			// it stays hidden.
			if (this.currentPanel == TopMenuEvent.TopMenuPanelType.Panel_Hanger && Global.PlayerInfo.isCompTiroTutorial && !Global.PlayerInfo.isCompUpgradeTutorial)
			{
				this.Panel_Collider_BG.SetActive(true);
				base.StartCoroutine(this.OnDisablePanelColliderBG());
			}
			// Activates the panel together with all its children.
			this.PanelDic[this.currentPanel].SetActiveRecursively(true);
			if (this.currentPanel == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
			{
				HangarUIManager.Get.isFirstOnTopHangar = true;
				HangarUIManager.Get.OnHomeChange();
				HangarUIManager.Get.plane3D.UpdatePlane();
			}
			// DontRequireReceiver means a panel with no OnTabActive handler raises no error.
			this.PanelDic[this.currentPanel].SendMessage("OnTabActive", SendMessageOptions.DontRequireReceiver);
		}
	}
	private IEnumerator OnDisablePanelColliderBG()
	{
		yield return new WaitForSeconds(1f);
		this.Panel_Collider_BG.SetActive(false);
		yield break;
	}
	/// <summary>
	/// Calling this twice with the same type makes previousPanel equal to that type.
	/// </summary>
	public void SetCurrentPanel(TopMenuEvent.TopMenuPanelType type)
	{
		this.previousPanel = this.currentPanel;
		this.currentPanel = type;
	}
	public TopMenuEvent.TopMenuPanelType GetCurrentPanel()
	{
		return this.currentPanel;
	}
	/// <summary>
	/// Hides every registered panel first so that only the current one ends up active.
	/// </summary>
	public void CurrentActiveTabMenu()
	{
		this.DeActiveAllPanel();
		this.CategoryActive();
	}
	private IEnumerator OnDelyActive(GameObject obj)
	{
		yield return new WaitForSeconds(0.1f);
		obj.SetActive(false);
		yield break;
	}
	/// <summary>
	/// Null panel references are skipped.
	/// </summary>
	private void DeActiveAllPanel()
	{
		foreach (GameObject current in this.PanelDic.Values)
		{
			if (current != null)
			{
				current.SetActiveRecursively(false);
			}
		}
	}
	private void OnHuntingMode()
	{
	}
	/// <summary>
	/// Does nothing when isSelect is false.
	/// </summary>
	private void OnActivate(bool isSelect)
	{
		if (isSelect)
		{
			this.DeActiveAllPanel();
			// Stays Panel_None if no checkbox under RadioRoot is checked.
			TopMenuEvent.TopMenuPanelType topMenuPanelType = TopMenuEvent.TopMenuPanelType.Panel_None;
			if (!Global.PlayerInfo.isCompUpgradeTutorial && (Global.PlayerInfo.isFirstPoint || Global.PlayerInfo.isCompTiroTutorial))
			{
				Global.PlayerInfo.isDirectToHangar = true;
			}
			if (this.RadioRoot != null)
			{
				// The true argument includes inactive children; if several boxes are checked, the
				// last one found wins.
				UICheckbox[] componentsInChildren = this.RadioRoot.GetComponentsInChildren<UICheckbox>(true);
				UICheckbox[] array = componentsInChildren;
				for (int i = 0; i < array.Length; i++)
				{
					UICheckbox uICheckbox = array[i];
					if (uICheckbox != null && uICheckbox.isChecked)
					{
						topMenuPanelType = uICheckbox.GetComponent<TopMenuTab>().panelType;
					}
				}
			}
			if (!this.BtnBackPanel.activeSelf)
			{
				this.BtnBackPanel.SetActive(true);
			}
			// currentPanel must be set before CategoryActive, which reads it.
			this.SetCurrentPanel(topMenuPanelType);
			this.CategoryActive();
			// Mode tabs and the stage start button are hidden first; the cases below turn back on
			// only what their panel needs.
			this.StoryModeEventTab.SetActive(false);
			this.HurntingModeEventTab.SetActive(false);
			this.Button_StartCurrentStage.SetActive(false);
			switch (topMenuPanelType)
			{
			case TopMenuEvent.TopMenuPanelType.Panel_Ranking:
			case TopMenuEvent.TopMenuPanelType.Panel_Community:
				break;
			case TopMenuEvent.TopMenuPanelType.Panel_Formation:
				this.StartAndReadyButton.SetBtnState(EventStartAndReady.BtnState.eDissemination);
				break;
			// The hunting boss UI is hidden after a 0.1 second delay, not immediately.
			case TopMenuEvent.TopMenuPanelType.Panel_Hanger:
				this.StoryModeEventTab.SetActive(true);
				base.StartCoroutine(this.OnDalayDisHunterPanel());
				this.m_storyintroctrl.ShowSelectStageUI(false);
				this.StartAndReadyButton.SetBtnState(EventStartAndReady.BtnState.eStart);
				break;
			// previousPanel decides the store start button: arriving from StoryMode shows
			// Button_StartCurrentStage with eStoryStart, arriving from HurntingMode sets
			// eHuntingStart.
			case TopMenuEvent.TopMenuPanelType.Panel_Store:
				if (this.previousPanel == TopMenuEvent.TopMenuPanelType.Panel_StoryMode)
				{
					this.Button_StartCurrentStage.SetActive(true);
					this.StoreStartButton.SetButtonStartType(EventStoreStart.BtnStartType.eStoryStart);
				}
				if (this.previousPanel == TopMenuEvent.TopMenuPanelType.Panel_HurntingMode)
				{
					this.StoreStartButton.SetButtonStartType(EventStoreStart.BtnStartType.eHuntingStart);
				}
				this.StartAndReadyButton.SetBtnState(EventStartAndReady.BtnState.eReady);
				break;
			case TopMenuEvent.TopMenuPanelType.Panel_StoryMode:
				// ModeLevel 1 makes Start reopen on StoryMode for any saved type other than None
				// and Hanger.
				SetupDataInfo.Get.ModeLevel = 1;
				PlayerInfo playerInfo = Global.PlayerInfo;
				if (playerInfo != null)
				{
					playerInfo.OnChosePayPackage(PACKAGE_TYPE.Bronze, PACKAGE_TYPE.Silver);
				}
				this.StoryModeEventTab.SetActive(false);
				this.EndlessModeEventTab.SetActive(false);
				this.m_storyintroctrl.ShowSelectStageUI(true);
				base.StartCoroutine(this.OnDalayDisHunterPanel());
				this.m_storyintroctrl.MoveToSpecialStoryNode();
				this.SetPackageButton();
				this.HurntingModeEventTab.SetActive(true);
				this.Button_StartCurrentStage.SetActive(true);
				break;
			case TopMenuEvent.TopMenuPanelType.Panel_HurntingMode:
				// ModeLevel 2 makes Start reopen on HurntingMode for any saved type other than
				// None and Hanger.
				SetupDataInfo.Get.ModeLevel = 2;
				this.StoryModeEventTab.SetActive(false);
				this.EndlessModeEventTab.SetActive(false);
				this.m_storyintroctrl.ShowSelectStageUI(false);
				this.m_hurntingmodectrl.ShowHurntingBossModeUI(true);
				this.m_storyintroctrl.ShowSelectStageUI(false);
				break;
			case TopMenuEvent.TopMenuPanelType.Panel_EndLessMode:
				break;
			}
			// Saved so that the next Start can choose the starting tab.
			Global.LobbyPanelType = topMenuPanelType;
			this.BattleAlarmPanel.UpdatePartyBattle();
			// Checked separately from the next condition, so either demonstration flag being unset
			// plays the demonstration.
			if (!Global.PlayerInfo.isCompDemonstrationTut_New)
			{
				this.Panel_UILoadingDemonstration.SetActive(true);
				this.m_PianTouMgr.PlayAnim();
			}
			if (!Global.PlayerInfo.isCompDemonstrationTut)
			{
				this.Panel_UILoadingDemonstration.SetActive(true);
				this.m_PianTouMgr.PlayAnim();
			}
			else if (!Global.PlayerInfo.isCompQueueTut && !Global.PlayerInfo.isCancelQueueTut)
			{
				// With Bronze, the queue tutorial starts only when fewer than two favor slots are
				// filled; without it, the message panel opens and its skip button is enabled after
				// one second.
				if (Global.PlayerInfo.IsHaveBronze)
				{
					if (!this.isHaveSecondForQueueTut())
					{
						this.QueueTutorial.StartUpgradeTut(eTutorialType.eCompQueueTut, 0);
					}
				}
				else
				{
					this.Panel_DemonstrationMsg.SetActive(true);
					base.StartCoroutine(this.OnDelayGirlMsgEnable(1f, true));
				}
				this.OnceTutorial = true;
			}
			else if (!Global.PlayerInfo.isCompTiroTutorial && !this.OnceTutorial)
			{
				this.OnceTutorial = true;
				this.TiroTutorial.StartUpgradeTut(eTutorialType.etrioTutorial, 0);
			}
			// Same condition as the isDirectToHangar check above; clearing isFirstPoint leaves
			// only isCompTiroTutorial to trigger this on later activations.
			if (!Global.PlayerInfo.isCompUpgradeTutorial && (Global.PlayerInfo.isFirstPoint || Global.PlayerInfo.isCompTiroTutorial))
			{
				Global.PlayerInfo.isFirstPoint = false;
				base.StartCoroutine(this.OnDelayUpgradeTurorial(0.1f));
			}
		}
	}
	/// <summary>
	/// Counts the entries that are not -1; [3, -1, 7] gives 2 and returns true, and an empty array
	/// returns false.
	/// </summary>
	private bool isHaveSecondForQueueTut()
	{
		int filledSlotCount = 0;
		int[] dataArr = Global.FavorDataMng.GetDataArr();
		for (int i = 0; i < dataArr.Length; i++)
		{
			int planeIndex = dataArr[i];
			if (planeIndex != -1)
			{
				filledSlotCount++;
			}
		}
		return filledSlotCount >= 2;
	}
	/// <summary>
	/// Marks the new demonstration flag and saves it locally only once, then opens stage selection
	/// and plays the current stage CG.
	/// </summary>
	public void OnDemonstrationTut()
	{
		if (!Global.PlayerInfo.isCompDemonstrationTut_New)
		{
			Global.PlayerInfo.isCompDemonstrationTut_New = true;
			Global.PlayerInfo.UpdateLocalInfo();
		}
		this.m_storyintroctrl.ShowSelectStageUI(true);
		this.m_storyintroctrl.StartCurrentStageCG_Play();
	}
	/// <summary>
	/// Hides the demonstration message and opens the Bronze package.
	/// </summary>
	public void OnPopBronzePackage()
	{
		this.Panel_DemonstrationMsg.SetActive(false);
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Bronze, false, false, null);
	}
	public void StartTiroTutorial()
	{
		this.TiroTutorial.StartUpgradeTut(eTutorialType.etrioTutorial, 0);
	}
	public void StartQueueTutorial()
	{
		this.QueueTutorial.StartUpgradeTut(eTutorialType.eCompQueueTut, 0);
	}
	private IEnumerator OnDelayTiroTutorial(float ftime)
	{
		yield return new WaitForSeconds(ftime);
		this.TiroTutorial.StartUpgradeTut(eTutorialType.etrioTutorial, 0);
		yield break;
	}
	/// <summary>
	/// After the delay, looks up the child "BtnSkipPanel" and sets its UIButtonMessage enabled
	/// state to btnActive; nothing happens if the child is absent.
	/// </summary>
	private IEnumerator OnDelayGirlMsgEnable(float ftime, bool btnActive)
	{
		yield return new WaitForSeconds(ftime);
		Transform skipPanel = this.Panel_DemonstrationMsg.transform.FindChild("BtnSkipPanel");
		if (null != skipPanel)
		{
			GameObject skipPanelObject = skipPanel.gameObject;
			if (null != skipPanelObject)
			{
				skipPanelObject.GetComponent<UIButtonMessage>().enabled = btnActive;
			}
		}
		yield break;
	}
	private IEnumerator OnDalayDisHunterPanel()
	{
		yield return new WaitForSeconds(0.1f);
		this.m_hurntingmodectrl.ShowHurntingBossModeUI(false);
		yield break;
	}
	private IEnumerator OnDelayUpgradeTurorial(float ftime)
	{
		yield return new WaitForSeconds(ftime);
		HangarUIManager.Get.OnHangarChange();
		yield break;
	}
	/// <summary>
	/// Sends a wake-up check only when the named tab is "00_Ranking" or "01_Hanger", isSelect is
	/// true, the tutorial reward is held and tutorial play is off; the helpers below use the same
	/// gate.
	/// </summary>
	private void CheckWakeUpRewards(string name, bool isSelect)
	{
		bool rankingOrHangerSelected = false;
		if (name != null && (name == "00_Ranking" || name == "01_Hanger"))
		{
			if (isSelect)
			{
				rankingOrHangerSelected = true;
			}
		}
		if (rankingOrHangerSelected && Global.PlayerInfo.IsTutorialReward && !Global.PlayerInfo.IsTutorialPlay)
		{
			REQ_WAKEUPCHECK request = new REQ_WAKEUPCHECK();
			request.userid = Global.PlayerInfo.UserID;
			request.accesstoken = Global.AccountInfo.AccessToken;
			QUseNetworkHelper.Get.SendWakeUpCheck(request);
		}
	}
	/// <summary>
	/// Adds GradeReward to the shared gate and sends LastRecentScore cast to int as the high score.
	/// </summary>
	private void SendWeekRankReward(string name, bool isSelect)
	{
		bool rankingOrHangerSelected = false;
		if (name != null && (name == "00_Ranking" || name == "01_Hanger"))
		{
			if (isSelect)
			{
				rankingOrHangerSelected = true;
			}
		}
		if (rankingOrHangerSelected && Global.PlayerInfo.IsTutorialReward && !Global.PlayerInfo.IsTutorialPlay && Global.PlayerInfo.GradeReward)
		{
			REQ_GRADEREWARD request = new REQ_GRADEREWARD();
			request.accesstoken = Global.AccountInfo.AccessToken;
			request.userid = Global.PlayerInfo.UserID;
			request.highscore = (int)Global.PlayerInfo.LastRecentScore;
			QUseNetworkHelper.Get.SendGradeReward(request);
		}
	}
	private void SendCheckMissionCheck(string name, bool isSelect)
	{
		bool rankingOrHangerSelected = false;
		if (name != null && (name == "00_Ranking" || name == "01_Hanger"))
		{
			if (isSelect)
			{
				rankingOrHangerSelected = true;
			}
		}
		if (rankingOrHangerSelected && Global.PlayerInfo.IsTutorialReward && !Global.PlayerInfo.IsTutorialPlay)
		{
			REQ_MISSIONCHECK_V31 request = new REQ_MISSIONCHECK_V31();
			request.accesstoken = Global.AccountInfo.AccessToken;
			request.userid = Global.PlayerInfo.UserID;
			QUseNetworkHelper.Get.SendMissionCheck(request);
		}
	}
	/// <summary>
	/// The scene_type field comes from the name of the loaded scene.
	/// </summary>
	private void PackageItemCheck(string name, bool isSelect)
	{
		bool rankingOrHangerSelected = false;
		if (name != null && (name == "00_Ranking" || name == "01_Hanger"))
		{
			if (isSelect)
			{
				rankingOrHangerSelected = true;
			}
		}
		if (rankingOrHangerSelected && Global.PlayerInfo.IsTutorialReward && !Global.PlayerInfo.IsTutorialPlay)
		{
			REQ_PACKAGEITEM_V31 request = new REQ_PACKAGEITEM_V31();
			request.accesstoken = Global.AccountInfo.AccessToken;
			request.userid = Global.PlayerInfo.UserID;
			request.scene_type = this.GetPackageItemSceneTypeValue();
			QUseNetworkHelper.Get.SendPackageItem(request);
		}
	}
	/// <summary>
	/// Returns "Ingame" only while "MainGameScene" is loaded, and "Robby" for any other scene.
	/// </summary>
	private string GetPackageItemSceneTypeValue()
	{
		if (Application.loadedLevelName == "MainGameScene")
		{
			return "Ingame";
		}
		return "Robby";
	}
	private void GiveFlightEasyModeClearCheck(string name, bool isSelect)
	{
	}
	/// <summary>
	/// True when easy mode is cleared, its reward has not been taken, and tutorial play is off.
	/// </summary>
	private bool IsEasyModeReward()
	{
		return Global.PlayerInfo.IsEasyModeClear && !Global.PlayerInfo.IsEasyModeReward && !Global.PlayerInfo.IsTutorialPlay;
	}
	private void SendDispayADCheck(string name, bool isSelect)
	{
		bool rankingSelected = false;
		if (name != null && name == "00_Ranking")
		{
			if (isSelect)
			{
				rankingSelected = true;
			}
		}
		if (rankingSelected && Global.PlayerInfo.IsTutorialReward && !Global.PlayerInfo.IsTutorialPlay)
		{
		}
	}
	/// <summary>
	/// When the gate passes, shows a message box whose OK result goes to OnPlaneTutorial.
	/// </summary>
	private void LobbyTutorialCheck(string name, bool isSelect)
	{
		bool rankingOrHangerSelected = false;
		if (name != null && (name == "00_Ranking" || name == "01_Hanger"))
		{
			if (isSelect)
			{
				rankingOrHangerSelected = true;
			}
		}
		if (rankingOrHangerSelected && this.IsPlaneTutorialOpen())
		{
			CommonMessageBox.Get.SendMsg(eMessage.MSG_LobbyTutorialHelp4, -25f, CommonMessageBox.MessageType.Message_OK, new Action<bool>(this.OnPlaneTutorial));
		}
	}
	/// <summary>
	/// Requires the tutorial reward to be absent, which is the opposite of the reward gate used by
	/// the request helpers.
	/// </summary>
	private bool IsPlaneTutorialOpen()
	{
		return Global.PlayerInfo.IsLobbyTutorial && Global.PlayerInfo.IsGamePlayLobbyTutorial && !Global.PlayerInfo.IsTutorialReward;
	}
	/// <summary>
	/// A true result shows the plane tutorial and sets IsTutorialReward, which opens the request
	/// helpers' gate and closes IsPlaneTutorialOpen.
	/// </summary>
	public void res_lobbytutorial_success(RES_LOBBYTUTORIAL res_lobby_tutorial)
	{
		if (res_lobby_tutorial.result)
		{
			NGUITools.SetActive(this.objPlaneTutorianMain, true);
			Global.PlayerInfo.IsTutorialReward = res_lobby_tutorial.result;
		}
	}
	/// <summary>
	/// Sends the request only on a yes answer; failures go to res_fail.
	/// </summary>
	private void OnPlaneTutorial(bool isYes)
	{
		if (isYes)
		{
			REQ_LOBBYTUTORIAL req = new REQ_LOBBYTUTORIAL
			{
				userid = Global.PlayerInfo.UserID,
				accesstoken = Global.AccountInfo.AccessToken
			};
			NetPlayManager.Get.RequestLobbyTutorial(req, new Action<RES_LOBBYTUTORIAL>(this.res_lobbytutorial_success), new Action<string, string>(QUseNetworkHelper.Get.res_fail));
		}
	}
	/// <summary>
	/// After sending the check, shows the grade popup if the grade changed and then popups for the
	/// event lists already held in PlayerInfo.
	/// </summary>
	private void SendEventCheck(string name, bool isSelect)
	{
		bool rankingOrHangerSelected = false;
		if (name != null && (name == "00_Ranking" || name == "01_Hanger"))
		{
			if (isSelect)
			{
				rankingOrHangerSelected = true;
			}
		}
		if (rankingOrHangerSelected && Global.PlayerInfo.IsTutorialReward && !Global.PlayerInfo.IsTutorialPlay)
		{
			REQ_EVENTCHECK request = new REQ_EVENTCHECK();
			request.userid = Global.PlayerInfo.UserID;
			request.accesstoken = Global.AccountInfo.AccessToken;
			QUseNetworkHelper.Get.SendEventCheck(request);
			if (Global.PlayerInfo.IsGradeChange)
			{
				this.ShowGradePopup();
			}
			this.ShowEventPopup();
		}
	}
	private void SetEventContexts(GameObject context, EventPopupInfo info)
	{
	}
	/// <summary>
	/// Valid only if all three strings are non-null and none equals the literal "NULL"; a title of
	/// "NULL" returns false.
	/// </summary>
	public bool IsCheck(EventPopupInfo event_popup_info)
	{
		return event_popup_info.EventTitle != null && event_popup_info.EventContent1 != null && event_popup_info.EventContent2 != null && string.Compare(event_popup_info.EventTitle, "NULL") != 0 && string.Compare(event_popup_info.EventContent1, "NULL") != 0 && string.Compare(event_popup_info.EventContent2, "NULL") != 0;
	}
	/// <summary>
	/// Each valid entry gets a popup under the CommonPanel object, stepped back in z by
	/// default_depth: with 5 the popups sit at -30, -35 and -40. Skipped entries do not advance the
	/// count.
	/// </summary>
	private void CreateEventPopup(string prefab_name, List<EventPopupInfo> list_event, float default_depth)
	{
		float shownCount = 0f;
		foreach (EventPopupInfo current in list_event)
		{
			if (this.IsCheck(current))
			{
				GameObject popup = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab_name, typeof(GameObject)));
				if (popup != null)
				{
					GameObject commonPanel = GameObject.FindWithTag("CommonPanel");
					if (commonPanel != null)
					{
						popup.transform.parent = commonPanel.transform;
					}
					popup.transform.localScale = new Vector3(1f, 1f, 1f);
					popup.transform.localPosition = new Vector3(0f, 0f, -30f - shownCount * default_depth);
					shownCount += 1f;
					this.SetEventContexts(popup, current);
				}
			}
		}
		// Clears the list that was passed in, which here is PlayerInfo's own list, so the same
		// events are not shown again.
		list_event.Clear();
	}
	/// <summary>
	/// In-progress popups are created before completed ones, and each list starts again at z -30.
	/// </summary>
	private void ShowEventPopup()
	{
		if (Global.PlayerInfo.InProgressEvent != null && Global.PlayerInfo.InProgressEvent.Count > 0)
		{
			this.CreateEventPopup("Prefabs/UI/Event/CommonEventInfoPopupPrefab", Global.PlayerInfo.InProgressEvent, 5f);
		}
		if (Global.PlayerInfo.CompleteEvent != null && Global.PlayerInfo.CompleteEvent.Count > 0)
		{
			this.CreateEventPopup("Prefabs/UI/Event/CommonEventInfoResultPopupPrefab", Global.PlayerInfo.CompleteEvent, 5f);
		}
	}
	private void ShowGradePopup()
	{
	}
	private QDataPlayerRank FindPlayerRank(int score)
	{
		return null;
	}
	public void OnReturnHome()
	{
		this.OnTabChangeRequest(TopMenuEvent.TopMenuPanelType.Panel_Hanger);
	}
	private void OnTabChangePrevious()
	{
		this.OnTabChangeRequest(this.previousPanel);
	}
	/// <summary>
	/// Maps the type to a named child of ControlGrid and checks its UICheckbox; Panel_None and
	/// Panel_EndLessMode leave tabButton null, so nothing changes.
	/// </summary>
	private void OnTabChangeRequest(TopMenuEvent.TopMenuPanelType activeType)
	{
		GameObject tabButton = null;
		Transform controlGrid = base.gameObject.transform.FindChild("ControlGrid");
		switch (activeType)
		{
		case TopMenuEvent.TopMenuPanelType.Panel_Ranking:
			tabButton = controlGrid.FindChild("00_Ranking").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_Hanger:
			tabButton = controlGrid.FindChild("01_Hanger").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_Store:
			tabButton = controlGrid.FindChild("02_Store").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_Community:
			tabButton = controlGrid.FindChild("03_Community").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_Formation:
			tabButton = controlGrid.FindChild("04_Formation").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_StoryMode:
			tabButton = controlGrid.FindChild("StoryModeButton").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_HurntingMode:
			tabButton = controlGrid.FindChild("HurntingModeButton").gameObject;
			break;
		case TopMenuEvent.TopMenuPanelType.Panel_EndLessMode:
			break;
		}
		if (null != tabButton)
		{
			UICheckbox component = tabButton.GetComponent<UICheckbox>();
			if (null != component)
			{
				component.isChecked = true;
			}
		}
	}
	/// <summary>
	/// Casts each index to PACKAGE_TYPE; Bronze, Silver and Gold buttons are shown only if
	/// SetPackage returns true, and indices that map to none of these are hidden.
	/// </summary>
	public void SetPackageButton()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		if (playerInfo == null)
		{
			return;
		}
		for (int i = 0; i < this.m_PackageBtnObjList.Length; i++)
		{
			bool active = false;
			switch ((PACKAGE_TYPE)i)
			{
			case PACKAGE_TYPE.Bronze:
				active = PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Bronze, true, true, null);
				break;
			case PACKAGE_TYPE.Silver:
				active = PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Silver, true, true, null);
				break;
			case PACKAGE_TYPE.Gold:
				active = PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Gold, true, true, null);
				break;
			}
			this.m_PackageBtnObjList[i].SetActive(active);
		}
	}
}
