/// <summary>
/// 난이도 선택창
/// </summary>
using UnityEngine;
using System.Collections;

/// <summary>
/// Difficulty selection panel. The chosen mode is kept in m_ModeLevel and saved to SetupDataInfo on
/// every change. When a start handler runs, the mode goes out with the stored REQ_START_V31
/// request. In hell mode a draggable grid of HellInfo cells, one per unlocked hell level, chooses
/// the level sent as modelevel.
/// </summary>
public class SelectModeLevel : MonoBehaviour
{
	public UICheckbox		CheckBoxEasy;
    public UICheckbox		CheckBoxNormal;
    public UICheckbox		CheckBoxHell;

    public UISlicedSprite   EasyButtonImg;
    public UISlicedSprite   NormalButtonImg;
    public UISlicedSprite   HellButtonImg;

    public UILabel			EasyLabel;
    public UILabel			NormalLabel;
    public UILabel			HellLabel;

	public UILabel			DifficultyLabel;

	public UILabel			WarpInfoLabel;
	public UILabel			WarpStageInfoLabel;
	public UILabel			WarpScoreInfoLabel;

	public UILabel			WarpStartLabel;
	public UILabel			WarpStartStarLabel;
    public UISlicedSprite	WarpStartImg;
	public UIButton			WarpStartButton;

	public GameObject Button_StartAndHangar = null;

	public UIDraggablePanel HellModeDragPanel;
	public GameObject		HellModeGrid;
	public GameObject		HellInfo;
	/// <summary>
	/// Effect spawned by CreateNextlevelEffect. Update polls it every frame and despawns it once
	/// its particle time reaches startLifetime.
	/// </summary>
	GameObject	NextHellEffect	= null;

	/// <summary>
	/// False means the hell grid still has to be centred on the highest level. SetStageInfo centres
	/// it once and sets this true, and a newly unlocked level resets it.
	/// </summary>
	bool	m_bDragCheck		= false;

	int		m_ModeLevel;
	/// <summary>
	/// Request handed to ShowSelectModeLevelPanel. The start handlers fill in mode, warp and stage
	/// fields before sending it.
	/// </summary>
	REQ_START_V31 m_REQ_START_data;
	/// <summary>
	/// Delay in seconds before the new-level effect appears. m_fEffectPos is the local y position
	/// the effect is placed at.
	/// </summary>
	public float	m_fHellEffectTime	= 0.0f;
	public float	m_fEffectPos			= 0.0f;

	/// <summary>
	/// Subscribes to drag-finished events and loads the saved mode. It then deactivates every child
	/// while keeping this object active, so the panel starts hidden while Update keeps running.
	/// </summary>
	private	void	Start()
	{
		if (HellModeDragPanel != null)
		{
			HellModeDragPanel.onDragFinished += OnDragFinished;
		}

		m_ModeLevel = SetupDataInfo.Get.ModeLevel;

		UpdateCheckBox();

		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}

	private	void	Update()
	{
		EffectDestroyCheck();
	}

	private	void	EffectDestroyCheck()
	{
		if (NextHellEffect == null)
			return;

		ParticleSystem m_particleSystem = NextHellEffect.GetComponent<ParticleSystem>();
		if (m_particleSystem != null)
		{
			// The effect counts as finished once its playback time reaches the start lifetime set
			// on the system.
			if (m_particleSystem.startLifetime <= m_particleSystem.time)
			{
				Global.PrefabMgr.Despawn(NextHellEffect);
				NextHellEffect = null;
			}
		}
	}

	/// <summary>
	/// Stores the request, reloads the saved mode and writes it back through UpdateInfo, then
	/// clears any hell grid cells. Unlike ClosePanel, it leaves the root deactivated as well as its
	/// children.
	/// </summary>
	public void	ShowSelectModeLevelPanel(REQ_START_V31 data)
	{
		m_REQ_START_data	= data;
		m_ModeLevel			= SetupDataInfo.Get.ModeLevel;

		UpdateInfo();

		gameObject.SetActiveRecursively(false);

		DestroyHellInfo();
		UpdateCheckBox();
	}

	void ClosePanel()
	{
		DestroyHellInfo();
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}

	private	void	CheckClearEasyMode()
	{
		switch ((MODE_LEVEL_TYPE)m_ModeLevel)
		{
			case MODE_LEVEL_TYPE.EASY:
				CheckBoxEasy.startsChecked = true;
				break;
			case MODE_LEVEL_TYPE.NORMAL:
				CheckBoxNormal.startsChecked = true;
				break;
			case MODE_LEVEL_TYPE.HELL:
				CheckBoxHell.startsChecked = true;
				break;
		}

		if (Global.PlayerInfo.IsNormalModeClear == true)
		{
			CheckBoxEasy.enabled	= true;
			CheckBoxNormal.enabled	= true;

            CheckBoxEasy.GetComponent<UIButtonScale>().enabled = true;
            CheckBoxNormal.GetComponent<UIButtonScale>().enabled = true;

			foreach (MainShipInfo curship in Global.PlayerInfo.Inventory.MainShipList)
			{
				if (curship.IsLocked == false && curship.Detail.Step > MAINSHIP_STEP.SSR)
				{
					isRGradeOwn = true;
					break;
				}
			}

			if (isRGradeOwn)
			{
				CheckBoxHell.enabled = true;
                CheckBoxHell.GetComponent<UIButtonScale>().enabled = true;
			}
			else
			{
				CheckBoxHell.enabled = false;
				CheckBoxHell.GetComponent<UIButtonScale>().enabled = false;
			}
		}
		else
		{			
			CheckBoxEasy.enabled	= true;
            CheckBoxNormal.enabled  = false;
            CheckBoxHell.enabled    = false;
			CheckBoxEasy.GetComponent<UIButtonScale>().enabled = true;
            CheckBoxNormal.GetComponent<UIButtonScale>().enabled = false;
            CheckBoxHell.GetComponent<UIButtonScale>().enabled = false;
		}
	}

	/// <summary>
	/// Returns the text for a UI text id, or null when the id has no entry.
	/// </summary>
	private	string	GetUItext(eUIText index)
	{
		QDataUIText text = Global.GameDataMgr.FindUIText(index);
		if (null != text)
		{
			return text.Context;
		}
		return null;
	}

	private	void	RefreshInfo()
	{
		SetWarpInfo(true, true);
	}

	private	void	SetModeInfo()
	{
		switch ((MODE_LEVEL_TYPE)m_ModeLevel)
		{
			case MODE_LEVEL_TYPE.EASY:
				{
				}
				break;
			case MODE_LEVEL_TYPE.NORMAL:
				{
				}
				break;
			case MODE_LEVEL_TYPE.HELL:
				{
				}
				break;
		}
	}

	private	void	SetHellInfoLabel()
	{
		Transform trans = transform.FindChild("HellPanel").FindChild("InfoPanel");
		if (trans != null)
		{
			GameObject obj = trans.FindChild("DifficultyLabel").gameObject;
			UILabel lbl = null;
			if (obj != null)
			{
				lbl = trans.FindChild("DifficultyLabel").gameObject.GetComponent<UILabel>();
				lbl.text = GetUItext(eUIText.MSG_Mod_Title_Difficulty);
			}
			lbl = trans.FindChild("DifficultyInfoLabel").gameObject.GetComponent<UILabel>();
			lbl.text = GetUItext(eUIText.MSG_Mod_Title_Difficulty_Hard);

			lbl = trans.FindChild("MissionLabel").gameObject.GetComponent<UILabel>();
			lbl.text = GetUItext(eUIText.MSG_Hell_TargetText1);

			lbl = trans.FindChild("HellModeWarningLabel").gameObject.GetComponent<UILabel>();
			lbl.text = GetUItext(eUIText.MSG_Hell_TargetText2);
		}
	}

	private	void	SetWarpInfo(bool isWarpData, bool isUseWarp)
	{
		if(isWarpData)
		{
		}
		if (isUseWarp)
		{
			
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Persists the mode and updates the player's best warp data for it. UpdateInfo runs this on
	/// every mode change.
	/// </summary>
	private	void	SaveModeLevel()
	{
		SetupDataInfo.Get.ModeLevel = m_ModeLevel;
		SetupDataInfo.Get.SaveInfo();
		Global.PlayerInfo.SetBestWarpInfo((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel);
	}

	/// <summary>
	/// UICheckbox.current names the box that fired. For the three named boxes, only a check changes
	/// the mode, and unchecks are ignored. Any other sender resets to easy mode whatever isCheck
	/// is, without updating the hell display.
	/// </summary>
	private	void	OnActivate(bool isCheck)
	{
		switch(UICheckbox.current.name)
		{
			case "Checkbox1Easy":
				{
					if (isCheck)
					{
						m_ModeLevel = (int)MODE_LEVEL_TYPE.EASY;
						ShowHellInfo();
						UpdateInfo();
					}
					break;
				}
			case "Checkbox2Normal":
				{
					if (isCheck)
					{
						m_ModeLevel = (int)MODE_LEVEL_TYPE.NORMAL;
						ShowHellInfo();
						UpdateInfo();
					}
					break;
				}
			case "Checkbox3Hell":
				{
					if (isCheck)
					{
						m_ModeLevel = (int)MODE_LEVEL_TYPE.HELL;
						ShowHellInfo();
						UpdateInfo();
					}
					break;
				}
			default:
				{
					m_ModeLevel = (int)MODE_LEVEL_TYPE.EASY;
					UpdateInfo();
					break;
				}

		}
	}

	/// <summary>
	/// IsDraw is true for easy and normal: the info and warp panels are shown and the hell panel
	/// hidden, and hell mode inverts this. SetStageInfo receives IsDraw, so the grid is rebuilt
	/// only in hell mode and just cleared otherwise.
	/// </summary>
	private	void	ShowHellInfo()
	{
		bool IsDraw = (m_ModeLevel != (int)MODE_LEVEL_TYPE.HELL);
		Transform Trans = gameObject.transform.FindChild("InfoPanel");
		Trans.gameObject.SetActiveRecursively(IsDraw);

		Trans = gameObject.transform.FindChild("WarpPanel");
		Trans.gameObject.SetActiveRecursively(IsDraw);

		Trans = gameObject.transform.FindChild("HellPanel");
		Trans.gameObject.SetActiveRecursively(!IsDraw);

		//지옥모드라면 지옥모드 스테이지 생성
		SetStageInfo(IsDraw);
	}

	/// <summary>
	/// Existing cells are always cleared first, so choosing hell mode again does not stack
	/// duplicates. Then one HellInfo cell is added per level up to HellModeMaxLevel, for example
	/// three cells for a maximum of 3, and the grid lays them out.
	/// </summary>
	private	void	SetStageInfo(bool CheckModeLevel)
	{
		DestroyHellInfo();

		//지옥모드 이면 생성
		if (CheckModeLevel == true)
			return;

		for (int i = 0; i < Global.PlayerInfo.HellModeMaxLevel; i++)
		{
			GameObject obj = NGUITools.AddChild(HellModeGrid, HellInfo);
			if (obj == null)
			{
				continue;
			}
		}
		UIGrid m_grid = HellModeGrid.GetComponent<UIGrid>();
		m_grid.Reposition();


		// A newly unlocked level plays the effect after m_fHellEffectTime and clears the flag so
		// it plays once. It also resets m_bDragCheck so the grid recentres on the new top level.
		if (Global.PlayerInfo.IsHellModeNewLevel == true)
		{
			Global.PlayerInfo.IsHellModeNewLevel = false;
			m_bDragCheck = false;
			Invoke("CreateNextlevelEffect", m_fHellEffectTime);
		}
		if (m_bDragCheck == false)
		{
			MoveCenter(Global.PlayerInfo.HellModeMaxLevel);
			m_bDragCheck = true;
		}
	}

	private	void	CreateNextlevelEffect()
	{
		// The effect is created without a parent and placed at x 0, y m_fEffectPos, z -2.
		GameObject obj = (GameObject)Instantiate(Global.PrefabMgr.preloader.HellModeNextLevel);
		Vector3 vec = obj.transform.localPosition;
		vec.Set(0f, m_fEffectPos, -2f);
		obj.transform.localPosition = vec;

		Vector2 scale = obj.transform.localScale;
		scale.Set(1f, 1f);
		obj.transform.localScale = scale;
		NextHellEffect = obj;

		QSoundMgr.Get.Play("Sound/Sound/Cube_Result_Obj");
	}
	//일반모드 블럭 메시지
	private	void	NormalModeBlockMsg()
	{
		// Shows the lock notice only while normal mode is not cleared; otherwise does nothing.
		if (Global.PlayerInfo.IsNormalModeClear == false)
		{
			CommonMessageBox.Get.SendMsg(eMessage.MSG_Mode_Normal_Lock, CommonMessageBox.MessageType.Message_OK);
		}
	}

	/// <summary>
	/// Set in CheckClearEasyMode when an unlocked ship with Step above SSR is found, and read by
	/// HellModeBlockMsg.
	/// </summary>
	bool isRGradeOwn = false;

	//어려움 모드 블럭 메시지
	private	void	HellModeBlockMsg()
	{
		// Hell mode counts as locked unless normal mode is cleared and isRGradeOwn is true.
		if (Global.PlayerInfo.IsNormalModeClear == false || isRGradeOwn == false)
		{
			CommonMessageBox.Get.SendMsg(eMessage.MSG_Mode_Hard_Lock, CommonMessageBox.MessageType.Message_OK);
		}
	}

	private	void	UpdateInfo()
	{
		SaveModeLevel();
		RefreshInfo();
		UpdateCheckBox();
	}

	private	void	UpdateCheckBox()
	{
		switch ((MODE_LEVEL_TYPE)m_ModeLevel)
		{
			case MODE_LEVEL_TYPE.HELL:
				break;
			case MODE_LEVEL_TYPE.NORMAL:
				break;
			case MODE_LEVEL_TYPE.EASY:
			default:
				break;
				
		}
	}

	/// <summary>
	/// Returns early when there is no grid or it has no children. Children are copied to a list
	/// first so the loop does not walk the transform while its children are being removed. The grid
	/// is repositioned afterwards.
	/// </summary>
	private	void	DestroyHellInfo()
	{
		if (HellModeGrid == null)
		{
			return;
		}

		if (HellModeGrid.transform.childCount <= 0)
		{
			return;
		}

		ArrayList arr = new ArrayList();
		foreach (Transform child in HellModeGrid.transform)
		{
			arr.Add(child.gameObject);
		}

		foreach (GameObject obj in arr)
		{
			NGUITools.Destroy(obj);
		}
		HellModeGrid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Saves the mode again. In the lobby scene it hands the stored request to EventStartAndReady
	/// on the lobby's start button, caching that button on first use. The panel closes whether or
	/// not the button or component was found. In the main game scene nothing happens after saving.
	/// </summary>
	private	void	OnStart()
	{
		SetupDataInfo.Get.ModeLevel = m_ModeLevel;
		SetupDataInfo.Get.SaveInfo();
			
		Global.PlayerInfo.SetBestWarpInfo((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel);
	
		if(Application.loadedLevelName == "RenewalLobbyScene")
		{
			if (Button_StartAndHangar == null)
			{
				Button_StartAndHangar = Global.UtilFunction.GetChild_AtLobby("Button_StartAndHangar");
			}

			if(Button_StartAndHangar != null)
			{
				EventStartAndReady UITime1GameStart = Button_StartAndHangar.GetComponent<EventStartAndReady>();
				if(UITime1GameStart != null)
				{
					UITime1GameStart.ChooseGameStart(m_REQ_START_data);
					ClosePanel();
				}
				else
				{
					Debug.LogWarning ("Not Found EventStartAndReady GetComponent<EventStartAndReady>()");
					ClosePanel();
				}
			}
			else
			{
				Debug.LogWarning ("Not Found GetChild_AtLobby Button_StartAndHangar");
				ClosePanel();
			}
		}
		else if(Application.loadedLevelName == "MainGameScene")
		{
		}		
	}

	/// <summary>
	/// Sends a non-warp start for the saved mode. In hell mode the level comes from the centred
	/// grid cell. If no cell is centred, or it lacks HellStageLevelInfo, the last
	/// HellModeCurrentLevel is used. A loading popup is then shown if the lobby has one.
	/// </summary>
	private	void	OnNormalStart()
	{
		m_REQ_START_data.mode = SetupDataInfo.Get.ModeLevel;
		m_REQ_START_data.warp = 0;
		if(m_REQ_START_data.mode == (int)MODE_LEVEL_TYPE.HELL)
		{
			GameObject ObjSelectedHellModeObj = HellModeGrid.GetComponent<UICenterOnChild>().centeredObject;
			if (ObjSelectedHellModeObj != null)
			{
				HellStageLevelInfo HellModeInfoComp = ObjSelectedHellModeObj.GetComponent< HellStageLevelInfo >();
				if (HellModeInfoComp != null)
				{
					Global.PlayerInfo.HellModeCurrentLevel = HellModeInfoComp.m_iHellStageLevel;
				}
			}
			//선택된 지옥모드 레벨 전송
			m_REQ_START_data.modelevel	= Global.PlayerInfo.HellModeCurrentLevel;

		}
		QUseNetworkHelper.Get.SendStart(m_REQ_START_data);

		GameObject UILoadingObj = Global.UtilFunction.GetChild_AtLobby("UILoadingView");
		if (null != UILoadingObj)
		{
			UILoadingView UILoading = UILoadingObj.GetComponent<UILoadingView>();
			if (null != UILoading)
			{
				UILoading.LoadingPop("");
			}
		}
	}

	/// <summary>
	/// Warp start: sets warp to 1 with the chosen special stage, which also becomes the player's
	/// current story stage. It goes through the warp-check request instead of SendStart.
	/// </summary>
	public void	OnWarpStart(int nSpecialStage)
	{
		m_REQ_START_data.mode = SetupDataInfo.Get.ModeLevel;
		m_REQ_START_data.warp = 1;

		m_REQ_START_data.warpstage = nSpecialStage;

		Global.PlayerInfo.nCurrentSelectStoryStageID = m_REQ_START_data.warpstage;

		Debug.Log("WarpStage : " + m_REQ_START_data.warpstage);
		
		QUseNetworkHelper.Get.SendWarpCheckStart(m_REQ_START_data);
	}

	/// <summary>
	/// Reuses the warp request with the stage fixed at 1. The difficulty is stored only in
	/// PlayerInfo and is not put into the request.
	/// </summary>
	public	void	OnHuntingStart(int nLevelMode)
	{
		// 사냥터 모드 저장.
		Global.PlayerInfo.NewHunttingMode_Difficulty = nLevelMode;

		m_REQ_START_data.mode = SetupDataInfo.Get.ModeLevel;
		m_REQ_START_data.warp = 1;

		// Stage 1로 고정
		m_REQ_START_data.warpstage = 1;

		Global.PlayerInfo.nCurrentSelectStoryStageID = m_REQ_START_data.warpstage;

		Debug.Log("WarpStage : " + m_REQ_START_data.warpstage);
		
		QUseNetworkHelper.Get.SendWarpCheckStart(m_REQ_START_data);
	}

	public	void	SetEasyModeStart()
	{
		CheckBoxEasy.isChecked = true;
	}

	/// <summary>
	/// After a drag settles, marks the centred cell selected and makes its level current. Nothing
	/// changes when no cell is centred.
	/// </summary>
	private	void	OnDragFinished()
	{
		GameObject ObjSelectedHellModeObj = HellModeGrid.GetComponent<UICenterOnChild>().centeredObject;
		HellStageLevelInfo HellModeInfoComp = null;
		if (ObjSelectedHellModeObj != null)
		{
			HellModeInfoComp = ObjSelectedHellModeObj.GetComponent<HellStageLevelInfo>();
		}
		if (HellModeInfoComp != null)
		{
			HellModeInfoComp.IsSelect = true;
			Global.PlayerInfo.HellModeCurrentLevel = HellModeInfoComp.m_iHellStageLevel;
		}
	}

	/// <summary>
	/// RightDragButton moves one level up and any other target one level down. The grid is
	/// recentred first so the step starts from the cell actually in the middle. Example: centred
	/// level 4 with the left button gives MoveCenter(3). A level with no cell makes MoveCenter
	/// return without moving.
	/// </summary>
	private	void OnStageChange(GameObject Target)
	{
		if (Target == null)
		{
			return;
		}
		int nTemp = 0;
		int step = -1;
		step = (Target.name == "RightDragButton") ? 1 : -1;
		UICenterOnChild centerdObj = HellModeGrid.GetComponent<UICenterOnChild>();
		GameObject centerObj = null;
		if (centerdObj != null)
		{
			centerdObj.Recenter();
			centerObj = centerdObj.centeredObject;
			if (centerObj != null)
			{
				HellStageLevelInfo centerObjInfo = centerObj.GetComponent<HellStageLevelInfo>();
				if (centerObjInfo != null)
				{
					//선택된 객체					
					nTemp = centerObjInfo.m_iHellStageLevel + step;
					MoveCenter(nTemp);
					
				}
			}
		}
	}

	/// <summary>
	/// Tweens the grid so the chosen level sits at the clip centre, with x = clipX - cellWidth *
	/// (level - 1). Example: clip x 0 and cell width 200 put level 3 at -400. HellModeCurrentLevel
	/// is set at once, and MoveEnd re-reads it when the 0.1 s tween ends.
	/// </summary>
	private	void	MoveCenter(int select)
	{
		HellStageLevelInfo StageinfoComp = GetStageUI(select);
		if (null == StageinfoComp)
		{
			return;
		}
		float fWideth = HellModeGrid.GetComponent<UIGrid>().cellWidth;
		float fClipX = (HellModeDragPanel.GetComponent<UIPanel>().clipRange.x);
		float fTemp = fClipX - fWideth * (StageinfoComp.m_iHellStageLevel - 1);
		UITweener tween = TweenPosition.Begin(HellModeGrid.gameObject, 0.1f, new Vector3(fTemp, 0f, 0f));
		tween.method = UITweener.Method.EaseInOut;
		
		tween.onFinished		 = MoveEnd;

		Global.PlayerInfo.HellModeCurrentLevel = select;
	}

	/// <summary>
	/// Returns the first grid child whose HellStageLevelInfo has the given level, or null.
	/// </summary>
	private	HellStageLevelInfo	GetStageUI(int StageID)
	{
		foreach (Transform child in HellModeGrid.transform)
		{
			GameObject tt = child.gameObject;
			HellStageLevelInfo StageInfo = tt.GetComponent<HellStageLevelInfo>();
			if (StageInfo != null && StageInfo.m_iHellStageLevel == StageID)
			{
				return StageInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Snaps the grid back onto a cell and makes that cell's level current, so the stored level
	/// follows whichever cell is actually centred.
	/// </summary>
	private	void MoveEnd(UITweener tween)
	{
		HellModeGrid.GetComponent<UICenterOnChild>().Recenter();
		HellModeGrid.GetComponent<UIGrid>().Reposition();
		GameObject centerObj = HellModeGrid.GetComponent<UICenterOnChild>().centeredObject;
		if (centerObj != null)
		{
			HellStageLevelInfo centerObjInfo = centerObj.GetComponent<HellStageLevelInfo>();
			if (centerObjInfo != null)
			{
				Global.PlayerInfo.HellModeCurrentLevel = centerObjInfo.m_iHellStageLevel;
			}
		}
	}
}
