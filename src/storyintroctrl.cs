/*
 * Runs the story-mode stage select screen and the CG intro played before a story stage. Awake
 * binds each numbered scene node to its StoryCGInfoNode and follow controller. Start, and Update
 * whenever Global.m_StageAwardUpdated is set, reload star counts from Global.PlayerInfo and scroll
 * the draggable panel to the highest unlocked stage, while UpdateCurrentStageInfo refreshes every
 * node's pass, current and lock state each frame. Clicking a node fills the StoryInfoMsgBox, and
 * confirming checks attack against the stage's enemy battle volume before opening the store tab.
 * InitCGIntroByStoryIDX lays out the panels, and UpdateCurStoryAction steps a state machine,
 * advanced by OnSkipCGClick, that ends in the warp into the stage.
 */
using UnityEngine;

public class storyintroctrl : MonoBehaviour
{
	/// <summary>
	/// Shown only while the intro of the first story (index 0) plays; InitCGIntroByStoryIDX hides
	/// it for every other story.
	/// </summary>
	public UISprite m_FirstStageTeacherSprite;
	/// <summary>
	/// CG panel slots reused by every intro layout; the largest layouts fill all six, and
	/// m_nCurCGSum tells how many the current intro uses.
	/// </summary>
	public UISprite[] m_UISprite = new UISprite[6];
	/// <summary>
	/// Caption label faded in with each panel and emptied when the intro finishes; its text is
	/// typed through m_TypewriterEffect.
	/// </summary>
	public UILabel m_TextIntroObj;
	/// <summary>
	/// Covers the screen at alpha 1 when an intro starts and fades to 0 over about one second of
	/// accumulated m_fTime before the stage warp.
	/// </summary>
	public UISprite m_uiBlackBG;
	public UIDraggablePanel m_pUIDraggablePanel;
	public TypewriterEffect m_TypewriterEffect;
	/// <summary>
	/// Set while an intro is running; StartPlayCG uses it to tell a first press, which starts the
	/// intro, from a later one, which only speeds up typing. Cleared by Reset and when the intro
	/// hands over to the game.
	/// </summary>
	public bool m_bStart;
	/// <summary>
	/// Gates UpdateCurStoryAction in Update; true from InitCGIntroByStoryIDX until the
	/// ShowStartGame state.
	/// </summary>
	public bool m_bEnabled;
	/// <summary>
	/// Height kept clear at the bottom of the frame for the caption; every bottom-anchored panel is
	/// raised by it.
	/// </summary>
	public float m_TextShowRegionHeight;
	/// <summary>
	/// Per-stage star counts indexed from 0. Awake replaces the array and LoadInfo copies the saved
	/// values in; a negative count makes the info box show the first-pass crystal award and
	/// disables the CG skip button.
	/// </summary>
	public int[] m_nStoryGotStars = new int[Global.MAX_STORY_STAGE];
	/// <summary>
	/// Index of the panel currently shown; runs from 0 up to m_nCurCGSum, and reaching m_nCurCGSum
	/// ends the intro.
	/// </summary>
	public int m_nCurCGActionIDX;
	/// <summary>
	/// Number of panel slots the current layout uses, set by InitCGIntroByStoryIDX.
	/// </summary>
	public int m_nCurCGSum;
	public UIWidget m_CurWidgets;
	/// <summary>
	/// Accumulated by Time.deltaTime in some intro states; the black background fade reads it as
	/// its clock.
	/// </summary>
	public float m_fTime;
	public eCGShowStage m_eCGShowStage;
	/// <summary>
	/// Zero-based story whose intro is playing; picks the caption words in the CGShow state.
	/// </summary>
	public int m_nSelectedStoryIdx = -1;
	/// <summary>
	/// Panel index that starts a second page: when the action index reaches it, every earlier panel
	/// is hidden. One-page layouts set it to -1, which the action index never reaches.
	/// </summary>
	public int m_nCGTrunPageidx = 3;
	/// <summary>
	/// One-based stage number the player picked; every array lookup with it subtracts 1.
	/// </summary>
	public int m_CurrentStoryStage = 1;
	/// <summary>
	/// One-based highest unlocked stage from GetBestWarpStage; nodes up to it are clickable and the
	/// panel scrolls to it.
	/// </summary>
	public int m_CurrentStoryStageMax = 1;
	public UIButton m_QuickSkipScreenTrapper;
	public StoryInfoMsgBox m_StoryInfoMsgBox;
	public GameObject m_pCGShowPanel;
	public GameObject m_pHandarPanelObj;
	/// <summary>
	/// Vertical offset the draggable panel carries from MoveToSpecialStoryNode, stored negated so
	/// the next call can move by it to undo the previous scroll.
	/// </summary>
	public float m_fDragPanelOldPosY;
	public SyncBG m_SyncBG;
	public TopMenuEvent TopMenu;
	public GameObject m_BuyItemUI;
	public EventStartAndReady m_EventStartAndReady;
	public SelectModeLevel m_SelectModeLevel;
	/// <summary>
	/// True while the store tab opened by ContinueStoryStart is up; OnReturnHangar then goes back
	/// to story mode instead of the hangar.
	/// </summary>
	public bool m_bInStorePanel;
	public UISprite m_UILoadingSprite;
	public UIButton m_BtnSkipCG;
	public CapabilityIncreasePanel m_CapabilityIncreasePanel_Hint;
	/// <summary>
	/// Negated local Y of each story node, filled once in Awake.
	/// </summary>
	public float[] m_fRelativePosY = new float[Global.MAX_STORY_STAGE];
	/// <summary>
	/// Story node objects indexed by zero-based stage, found by name in Awake; the two arrays below
	/// are filled from them.
	/// </summary>
	public GameObject[] m_StoryObjNode = new GameObject[Global.MAX_STORY_STAGE];
	public StoryCGInfoNode[] m_StoryCGInfoNode = new StoryCGInfoNode[Global.MAX_STORY_STAGE];
	public follow[] m_followCtrl = new follow[Global.MAX_STORY_STAGE];
	public float m_fWaittingTime;
	public UILabel m_SkipNextText;
	public UpgradeTutCtrl m_UpgradeTutCtrl;
	public GameObject PanelIntoBG;
	public GameObject IntoArrowLeft;
	public GameObject IntoArrowRight;
	public GameObject BtnSkipPanel;
	/// <summary>
	/// Cached lookup filled on demand by Find_QDataStoryRewardItem_DataMgr.
	/// </summary>
	private QDataStoryRewardItem CS_QDataStoryRewardItem;
	/// <summary>
	/// Receives the reward fields of the selected stage in Set_Show_StroyRWMgr.
	/// </summary>
	public Show_StroyRWMgr CS_Show_StroyRWMgr;

	/// <summary>
	/// First-time setup run from Start: hides the hint and loading widgets, reads the highest
	/// unlocked stage, loads star counts and scrolls to that stage. When the last-stage win flag is
	/// nonzero it also gives SomeStageProcess a chance to pop its pay package, ignoring whether it
	/// did. m_CurrentStoryStageMax must be set before MoveToSpecialStoryNode, which reads it.
	/// </summary>
	private void InitStageAwardSrar()
	{
		m_CapabilityIncreasePanel_Hint.gameObject.SetActive(false);
		m_UILoadingSprite.gameObject.SetActive(false);
		m_CurrentStoryStageMax = Global.UtilFunction.GetBestWarpStage();
		m_bInStorePanel = false;
		LoadInfo();
		m_pHandarPanelObj.SetActive(false);
		if (Global.PlayerInfo.m_bWinPassOnLastStage != 0)
		{
			SomeStageProcess();
		}
		MoveToSpecialStoryNode();
		Global.PlayerInfo.UpdateFavorStageData();
	}

	/// <summary>
	/// Same refresh as InitStageAwardSrar, run from Update each time Global.m_StageAwardUpdated is
	/// raised. It differs after a loss: when the win flag is 0, the upgrade tutorial is done and
	/// the last mode was NORMAL, the selection jumps to the highest unlocked stage and, unless
	/// SomeStageProcess pops its package, the capability hint opens in Battle_Failure mode.
	/// </summary>
	private void RefreshStageAwardStar()
	{
		m_CapabilityIncreasePanel_Hint.gameObject.SetActive(false);
		m_UILoadingSprite.gameObject.SetActive(false);
		m_CurrentStoryStageMax = Global.UtilFunction.GetBestWarpStage();
		m_bInStorePanel = false;
		LoadInfo();
		m_pHandarPanelObj.SetActive(false);
		if (Global.PlayerInfo.m_bWinPassOnLastStage == 0 && Global.PlayerInfo.isCompUpgradeTutorial && Global.PlayerInfo.m_LastInGameModeLevel == MODE_LEVEL_TYPE.NORMAL)
		{
			m_CurrentStoryStage = m_CurrentStoryStageMax;
			// The package and the failure hint never both appear here, since a true result means
			// the package branch ran.
			if (!SomeStageProcess())
			{
				m_CapabilityIncreasePanel_Hint.OnCallCapability(CAPABILITY_TYPE.Battle_Failure);
				m_CapabilityIncreasePanel_Hint.gameObject.SetActive(true);
			}
		}
		MoveToSpecialStoryNode();
		Global.PlayerInfo.UpdateFavorStageData();
	}

	/// <summary>
	/// Pops a pay package only when the player has just returned from a game scene, has played the
	/// stage flagged by isPlaySomeStage (armed in ShowStartGame for stage 3) and has not yet had
	/// this pop-up. Returns true only when it acted; afterwards isCompSomeStagePopPayPackage blocks
	/// it for as long as that flag stays set.
	/// </summary>
	private bool SomeStageProcess()
	{
		if (Global.PlayerInfo.isInGameScenceReturn && !Global.PlayerInfo.isCompSomeStagePopPayPackage && Global.PlayerInfo.isPlaySomeStage)
		{
			// Both trigger flags are cleared before the package call so a later return does not
			// repeat it.
			Global.PlayerInfo.isInGameScenceReturn = false;
			Global.PlayerInfo.isPlaySomeStage = false;
			// The Gold package is tried first; when SetPackage returns false the Bronze package is
			// offered instead, and only a shown Gold package sets isCanClosePackageGold.
			if (PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Gold, false, false, null))
			{
				Global.PlayerInfo.isCanClosePackageGold = true;
			}
			else
			{
				PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Bronze, false, false, null);
			}
			// Marks the pop-up as done and persists the flags through UpdateLocalInfo.
			Global.PlayerInfo.isCompSomeStagePopPayPackage = true;
			Global.PlayerInfo.UpdateLocalInfo();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Binds scene objects by name before any Start runs. Nodes carry a two-digit number from 1: i
	/// = 0 gives story01, i = 8 story09, i = 9 story10. Every node must exist and have a
	/// StoryCGInfoNode and a child named Cube_1, since the chained accesses below read them
	/// directly.
	/// </summary>
	private void Awake()
	{
		// Reallocating here replaces any arrays set in the inspector, so star counts stay zero
		// until LoadInfo runs.
		m_nStoryGotStars = new int[Global.MAX_STORY_STAGE];
		m_fRelativePosY = new float[Global.MAX_STORY_STAGE];
		for (int i = 0; i < Global.MAX_STORY_STAGE; i++)
		{
			string nodeName = string.Empty;
			nodeName = ((i >= 9) ? $"story{i + 1}" : $"story0{i + 1}");
			m_StoryObjNode[i] = GameObject.Find(nodeName);
			m_StoryCGInfoNode[i] = m_StoryObjNode[i].GetComponent<StoryCGInfoNode>();
			Transform cube = m_StoryObjNode[i].transform.Find("Cube_1");
			GameObject cubeObject = cube.gameObject;
			if (null != cubeObject)
			{
				m_followCtrl[i] = cubeObject.GetComponent<follow>();
			}
			// Each stage's enemy battle volume is copied into fStageFlightNum here, so it is in
			// place before any Start method reads PlayerInfo.
			Global.PlayerInfo.fStageFlightNum[i] = m_StoryCGInfoNode[i].m_EnemyBattleVol;
		}
		// A second pass after all nodes are bound records each node's negated local Y; a node at y
		// = -1200 stores 1200.
		for (int j = 0; j < Global.MAX_STORY_STAGE; j++)
		{
			Vector3 localPosition = m_StoryObjNode[j].transform.localPosition;
			m_fRelativePosY[j] = 0f - localPosition.y;
		}
		m_fDragPanelOldPosY = 0f;
	}

	/// <summary>
	/// Setup waits for Start so that Awake has bound every story node first.
	/// </summary>
	private void Start()
	{
		InitStageAwardSrar();
	}

	/// <summary>
	/// Scrolls the draggable panel so the highest unlocked node sits at the panel origin. It first
	/// moves by the stored m_fDragPanelOldPosY, undoing the previous scroll, then by the negated
	/// node Y, and stores the new offset. Example: stored 0 and node at y = -500 move by 0 then
	/// +500, store -500 and shift the stars by -500; calling again moves -500 then +500, keeps -500
	/// and shifts the stars by 0.
	/// </summary>
	public void MoveToSpecialStoryNode()
	{
		int nodeIndex = m_CurrentStoryStageMax - 1;
		if (nodeIndex < 0)
		{
			nodeIndex = 1;
		}
		Vector3 localPosition = m_StoryObjNode[nodeIndex].transform.localPosition;
		float fDragPanelOldPosY = m_fDragPanelOldPosY;
		Vector3 localRelative = new Vector3(0f, m_fDragPanelOldPosY, 0f);
		m_pUIDraggablePanel.MoveRelative(localRelative);
		localRelative.y = 0f - localPosition.y;
		m_pUIDraggablePanel.MoveRelative(localRelative);
		m_fDragPanelOldPosY = 0f - localRelative.y;
		// SyncBG follows only the net change of the stored offset, so the background stays in step
		// with the panel.
		m_SyncBG.MoveStarsRelative(-(fDragPanelOldPosY - m_fDragPanelOldPosY));
	}

	/// <summary>
	/// Scrolls by the negated Y of the highest unlocked node without undoing an earlier scroll or
	/// updating m_fDragPanelOldPosY, so repeated calls add up. Needs m_CurrentStoryStageMax of at
	/// least 1, as index m_CurrentStoryStageMax - 1 is used directly.
	/// </summary>
	public void MoveToSpecialStoryNodeByRelative()
	{
		int nodeIndex = m_CurrentStoryStageMax - 1;
		Vector3 localPosition = m_StoryObjNode[nodeIndex].transform.localPosition;
		Vector3 localRelative = new Vector3(0f, 0f - localPosition.y, 0f);
		m_pUIDraggablePanel.MoveRelative(localRelative);
	}

	/// <summary>
	/// Runs every frame from Update and pushes unlock state onto each bound follow controller;
	/// missing or not yet initialised controllers are skipped until a later frame. With
	/// m_CurrentStoryStageMax = 3, indices 0 and 1 are passed and clickable, index 2 is passed,
	/// clickable, the max stage and the current one, and every index from 3 up is locked,
	/// unclickable and has isChecked cleared.
	/// </summary>
	public void UpdateCurrentStageInfo()
	{
		for (int i = 0; i < Global.MAX_STORY_STAGE; i++)
		{
			if (null == m_followCtrl[i])
			{
				continue;
			}
			if (!m_followCtrl[i].m_bInitOK)
			{
				continue;
			}
			// The star count is set on every bound node, unlocked or not.
			m_followCtrl[i].SetStoryStagePassGotStarNum(m_nStoryGotStars[i]);
			if (i + 1 <= m_CurrentStoryStageMax)
			{
				m_followCtrl[i].m_CB.gameObject.collider.enabled = true;
				m_followCtrl[i].SetStoryStagePassed(true);
				if (i + 1 == m_CurrentStoryStageMax)
				{
					m_followCtrl[i].m_bIsMaxStage = true;
				}
				else
				{
					m_followCtrl[i].m_bIsMaxStage = false;
				}
			}
			else
			{
				m_followCtrl[i].m_CB.gameObject.collider.enabled = false;
				m_followCtrl[i].SetStoryStagePassed(false);
				if (i != Global.MAX_STORY_STAGE)
				{
					m_followCtrl[i].m_bIsMaxStage = false;
				}
			}
			if (i + 1 == m_CurrentStoryStageMax)
			{
				m_followCtrl[i].SetIsCurrentStage(true);
			}
			else
			{
				m_followCtrl[i].SetIsCurrentStage(false);
			}
			// Whatever the branches above set, the collider ends enabled exactly when i + 1 is at
			// most m_CurrentStoryStageMax.
			if (i + 1 > m_CurrentStoryStageMax)
			{
				m_followCtrl[i].m_CB.gameObject.collider.enabled = false;
				if (i + 1 != m_CurrentStoryStageMax)
				{
					m_followCtrl[i].m_CB.isChecked = false;
				}
			}
			else
			{
				m_followCtrl[i].m_CB.gameObject.collider.enabled = true;
			}
		}
	}

	/// <summary>
	/// Only clears m_bStart so the next StartPlayCG starts a fresh intro; the state machine and
	/// panels are left as they are.
	/// </summary>
	public void Reset()
	{
		m_bStart = false;
	}

	/// <summary>
	/// Prepares the intro for zero-based story nStoryIdx. The story's m_eStoryApearWay picks a
	/// layout; each case gives panel slots an atlas, sprite name, pivot and frame corner, and
	/// scales the transform to the sprite's outer size in the atlas. It then records m_nCurCGSum
	/// and m_nCGTrunPageidx, hides the used panels and enters eCGShowStage_CGShow with the black
	/// cover opaque. m_CG_SpriteName must hold a name for every slot the layout uses.
	/// </summary>
	public void InitCGIntroByStoryIDX(int nStoryIdx)
	{
		int panelIndex = 0;
		m_nSelectedStoryIdx = nStoryIdx;
		m_uiBlackBG.alpha = 1f;
		// Layouts assume a 720 by 1080 frame centred on the origin, so corners sit at x = ±360 and
		// y = ±540.
		float screenWidth = 720f;
		float screenHeight = 1080f;
		Vector3 localPosition = new Vector3(0f, 0f, 0f);
		PanelIntoBG.SetActive(true);
		BtnSkipPanel.SetActive(true);
		switch (m_StoryCGInfoNode[nStoryIdx].m_eStoryApearWay)
		{
		// A story with no CG skips layout: it hides the panels the previous intro counted, turns
		// on the loading sprite and starts in eCGShowStage_CG_AllFadeOut_Waitting, so the next
		// frames pass straight through the fade-out to the stage start. It returns before the
		// shared tail below, so m_nCurCGSum, m_nCGTrunPageidx and the teacher sprite keep their
		// previous values.
		case eStoryApearWay.eStoryApearWay_nostory:
		{
			for (int j = 0; j < m_nCurCGSum; j++)
			{
				m_UISprite[j].alpha = 0f;
			}
			PanelIntoBG.SetActive(false);
			BtnSkipPanel.SetActive(false);
			m_TextIntroObj.alpha = 0f;
			m_nCurCGActionIDX = 0;
			m_fTime = 0f;
			m_UILoadingSprite.gameObject.SetActive(true);
			m_bEnabled = true;
			m_QuickSkipScreenTrapper.enabled = true;
			m_pCGShowPanel.SetActive(true);
			m_eCGShowStage = eCGShowStage.eCGShowStage_CG_AllFadeOut_Waitting;
			m_QuickSkipScreenTrapper.enabled = false;
			return;
		}
		// Three panels on one page from m_UIAtlas: 0 at the top left, 1 at the top right, 2 at the
		// bottom left above the text region.
		case eStoryApearWay.eStoryApearWay_12_3:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			// With the pivot at the panel's own top-left, placing it at (-360, 540) pins that
			// corner to the frame's top-left corner.
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			// The transform scale is set to the atlas sprite's outer pixel size; a 400 by 300
			// sprite gets scale (400, 300) with z left as it was.
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			// Bottom-anchored panels sit m_TextShowRegionHeight above the frame's bottom edge;
			// with a height of 200 the y is -540 + 200 = -340.
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCurCGSum = 3;
			// -1 means no page turn, since the action index never becomes negative.
			m_nCGTrunPageidx = -1;
			break;
		}
		// Three panels on one page from m_UIAtlas: 0 top left, 1 bottom left, 2 bottom right.
		case eStoryApearWay.eStoryApearWay_1_23:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCurCGSum = 3;
			m_nCGTrunPageidx = -1;
			break;
		}
		// Two panels on one page: 0 top left and 1 bottom left.
		case eStoryApearWay.eStoryApearWay_1_2:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCurCGSum = 2;
			m_nCGTrunPageidx = -1;
			break;
		}
		// Two pages of three: slots 0 to 2 use m_UIAtlas, slots 3 to 5 use m_UIAtlas_456, and the
		// page turns at action index 3.
		case eStoryApearWay.eStoryApearWay_1_23__45_6:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 3;
			// The second page draws from a separate atlas, so slots from 3 up look their sprite
			// names up in m_UIAtlas_456.
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 4;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 5;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = 3;
			m_nCurCGSum = 6;
			break;
		}
		// Two pages: 0 top left, 1 bottom left, 2 bottom right, then 3 top left, 4 bottom left, 5
		// bottom right; the page turns at index 3.
		case eStoryApearWay.eStoryApearWay_12_3__4_56:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 3;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 4;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 5;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = 3;
			m_nCurCGSum = 6;
			break;
		}
		// Two pages of two: 0 top left and 1 bottom left, then 2 top left and 3 bottom left,
		// turning at index 2. Slot 2 still uses m_UIAtlas while slot 3 uses m_UIAtlas_456.
		case eStoryApearWay.eStoryApearWay_1_2__3_4:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 3;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = 2;
			m_nCurCGSum = 4;
			break;
		}
		// Three panels then two: 0 top left, 1 top right, 2 bottom left, then 3 top left and 4
		// bottom left; five slots are used and the page turns at index 3.
		case eStoryApearWay.eStoryApearWay_1_23__4_5:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 3;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 4;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_456;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = 3;
			m_nCurCGSum = 5;
			break;
		}
		// Two dialog panels on one page, both from m_UIAtlas_dialog2 and both at the bottom right
		// above the text region.
		case eStoryApearWay.eStoryApearWay_1_2_dialog:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog2;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog2;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = -1;
			m_nCurCGSum = 2;
			break;
		}
		// Four dialog panels, each from its own dialog atlas, alternating bottom left and bottom
		// right, with every scale enlarged by 1.6; a 300 by 200 sprite becomes 480 by 320. The
		// page turns at index 2.
		case eStoryApearWay.eStoryApearWay_1_2_3_4_dialog:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog1;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			localPosition.x *= 1.6f;
			localPosition.y *= 1.6f;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog2;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			localPosition.x *= 1.6f;
			localPosition.y *= 1.6f;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog3;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomLeft;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f - screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			localPosition.x *= 1.6f;
			localPosition.y *= 1.6f;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 3;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog4;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.BottomRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f - screenHeight / 2f + m_TextShowRegionHeight;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			localPosition.x *= 1.6f;
			localPosition.y *= 1.6f;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = 2;
			m_nCurCGSum = 4;
			break;
		}
		// Variant of the four-panel dialog with the same four atlases, but every panel is pinned
		// at the top right and kept at its atlas size; the page turns at index 2.
		case eStoryApearWay.eStoryApearWay_1_2_3_4_dialog_tut:
		{
			panelIndex = 0;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog1;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 1;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog2;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 2;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog3;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			panelIndex = 3;
			m_UISprite[panelIndex].atlas = m_StoryCGInfoNode[nStoryIdx].m_UIAtlas_dialog4;
			m_UISprite[panelIndex].spriteName = m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex];
			m_UISprite[panelIndex].pivot = UIWidget.Pivot.TopRight;
			localPosition = m_UISprite[panelIndex].transform.localPosition;
			localPosition.x = 0f + screenWidth / 2f;
			localPosition.y = 0f + screenHeight / 2f;
			m_UISprite[panelIndex].transform.localPosition = localPosition;
			localPosition = m_UISprite[panelIndex].transform.localScale;
			localPosition.x = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.width;
			localPosition.y = m_UISprite[panelIndex].atlas.GetSprite(m_StoryCGInfoNode[nStoryIdx].m_CG_SpriteName[panelIndex]).outer.height;
			m_UISprite[panelIndex].transform.localScale = localPosition;
			m_nCGTrunPageidx = 2;
			m_nCurCGSum = 4;
			break;
		}
		}
		// Shared tail for every layout but the no-story case: all used panels start hidden and
		// UpdateCurStoryAction reveals them one by one.
		for (int i = 0; i < m_nCurCGSum; i++)
		{
			m_UISprite[i].alpha = 0f;
		}
		// The teacher sprite appears only for the first story (index 0); the skip text is emptied
		// either way.
		if (m_nSelectedStoryIdx + 1 == 1)
		{
			m_SkipNextText.text = string.Empty;
			m_FirstStageTeacherSprite.gameObject.SetActive(true);
		}
		else
		{
			m_FirstStageTeacherSprite.gameObject.SetActive(false);
			m_SkipNextText.text = string.Empty;
		}
		m_TextIntroObj.alpha = 0f;
		m_nCurCGActionIDX = 0;
		m_fTime = 0f;
		// Entering eCGShowStage_CGShow with action index 0 makes the next Update show panel 0 and
		// its caption.
		m_eCGShowStage = eCGShowStage.eCGShowStage_CGShow;
		m_bEnabled = true;
		// Enabled while panels are being shown; OnSkipCGClick disables it again once the last
		// panel is passed.
		m_QuickSkipScreenTrapper.enabled = true;
		m_pCGShowPanel.SetActive(true);
	}

	/// <summary>
	/// Entry point for playing an intro: the first call starts the intro for zero-based story nidx,
	/// and any call while m_bStart is still set only raises the typewriter to 80 characters per
	/// second for the current caption.
	/// </summary>
	public void StartPlayCG(int nidx)
	{
		if (!m_bStart)
		{
			m_bStart = true;
			InitCGIntroByStoryIDX(nidx);
		}
		else
		{
			m_TypewriterEffect.charsPerSecond = 80;
		}
	}

	/// <summary>
	/// Starts the intro of the selected stage, converting the one-based m_CurrentStoryStage to an
	/// index, and hides the buy-item UI first. Unlike StartPlayCG it sets m_bStart without
	/// checking, so an intro already running restarts from panel 0.
	/// </summary>
	public void StartCurrentStageCG_Play()
	{
		m_BuyItemUI.SetActive(false);
		m_bStart = true;
		InitCGIntroByStoryIDX(m_CurrentStoryStage - 1);
	}

	/// <summary>
	/// Plays the intro of the highest unlocked stage; a second press during an intro only speeds up
	/// the typing.
	/// </summary>
	public void OnStoryPress()
	{
		StartPlayCG(m_CurrentStoryStageMax - 1);
	}

	/// <summary>
	/// Moves to the next panel: hides the panel before the current action index (for indices 1 to
	/// 5), and when the index has reached m_nCGTrunPageidx also hides every panel of the first
	/// page. In the two-page six-panel layouts, reaching index 3 hides panels 0, 1 and 2 before
	/// panel 3 appears. It then returns to eCGShowStage_CGShow so the next frame reveals the panel
	/// at the current index.
	/// </summary>
	public void DoSkipToNext()
	{
		m_fWaittingTime = 0f;
		if (m_nCurCGActionIDX < 6 && m_nCurCGActionIDX >= 1)
		{
			m_UISprite[m_nCurCGActionIDX - 1].alpha = 0f;
		}
		if (m_nCurCGActionIDX == m_nCGTrunPageidx)
		{
			for (int i = 0; i < m_nCGTrunPageidx; i++)
			{
				m_UISprite[i].alpha = 0f;
			}
		}
		m_eCGShowStage = eCGShowStage.eCGShowStage_CGShow;
	}

	/// <summary>
	/// Advances the intro by one state per call while m_bEnabled is set. Each panel goes CGShow,
	/// then ShowWord until OnSkipCGClick, then Waitting back to CGShow; after the last panel come
	/// AllFadeOut_Waitting, AllFadeOut, ShowFinish and BlackBGFadeOut over several frames, and
	/// finally ShowStartGame.
	/// </summary>
	public void UpdateCurStoryAction()
	{
		switch (m_eCGShowStage)
		{
		// Reached from OnSkipCGClick when more panels remain; hands over to DoSkipToNext in the
		// same frame.
		case eCGShowStage.eCGShowStage_Waitting:
			m_fWaittingTime += Time.deltaTime;
			m_fWaittingTime = 0f;
			DoSkipToNext();
			break;
		// Reached after the last panel, or at once for a story with no CG; hides panels as
		// DoSkipToNext does and moves on to the full fade-out.
		case eCGShowStage.eCGShowStage_CG_AllFadeOut_Waitting:
			m_fWaittingTime += Time.deltaTime;
			m_fWaittingTime = 0f;
			if (m_nCurCGActionIDX < 6 && m_nCurCGActionIDX >= 1)
			{
				m_UISprite[m_nCurCGActionIDX - 1].alpha = 0f;
			}
			if (m_nCurCGActionIDX == m_nCGTrunPageidx)
			{
				for (int i = 0; i < m_nCGTrunPageidx; i++)
				{
					m_UISprite[i].alpha = 0f;
				}
			}
			m_eCGShowStage = eCGShowStage.eCGShowStage_CG_AllFadeOut;
			break;
		// Reveals panel m_nCurCGActionIDX and types its caption from the selected story's
		// m_sCGWords at the same index, so m_sCGWords needs an entry for every panel in the
		// layout.
		case eCGShowStage.eCGShowStage_CGShow:
		{
			m_fTime += Time.deltaTime;
			m_UISprite[m_nCurCGActionIDX].alpha = 1f;
			Vector3 localPosition = PanelIntoBG.transform.localPosition;
			// The caption background alternates sides: even indices put it at x = 100 with the
			// left arrow, odd ones at x = -100 with the right arrow, so panel 0 uses the left
			// arrow and panel 1 the right.
			if (m_nCurCGActionIDX % 2 == 0)
			{
				localPosition.x = 100f;
				IntoArrowLeft.SetActive(true);
				IntoArrowRight.SetActive(false);
			}
			else
			{
				localPosition.x = -100f;
				IntoArrowLeft.SetActive(false);
				IntoArrowRight.SetActive(true);
			}
			PanelIntoBG.transform.localPosition = localPosition;
			m_TextIntroObj.alpha = 1f;
			m_TypewriterEffect.isPanelClick = true;
			m_TypewriterEffect.SetText(m_StoryCGInfoNode[m_nSelectedStoryIdx].m_sCGWords[m_nCurCGActionIDX]);
			m_eCGShowStage = eCGShowStage.eCGShowStage_CG_ShowWord;
			break;
		}
		// Waits for the player; nothing advances until OnSkipCGClick changes the state.
		case eCGShowStage.eCGShowStage_CG_ShowWord:
			break;
		// Hides every used panel and the caption in one frame.
		case eCGShowStage.eCGShowStage_CG_AllFadeOut:
		{
			m_fTime += Time.deltaTime;
			for (int i = 0; i < m_nCurCGSum; i++)
			{
				m_UISprite[i].alpha = 0f;
			}
			m_TextIntroObj.alpha = 0f;
			m_eCGShowStage = eCGShowStage.eCGShowStage_CG_ShowFinish;
			break;
		}
		// Empties the caption so no text carries over into the next intro.
		case eCGShowStage.eCGShowStage_CG_ShowFinish:
			m_TextIntroObj.alpha = 0f;
			m_TextIntroObj.text = string.Empty;
			m_eCGShowStage = eCGShowStage.eCGShowStage_CG_BlackBGFadeOut;
			break;
		// Fades the black cover as alpha = 1 - m_fTime, with m_fTime last reset to 0 before the
		// fade-out, so the fade lasts about one second: alpha is 0.75 at m_fTime 0.25, then snaps
		// to 0 and the stage start follows.
		case eCGShowStage.eCGShowStage_CG_BlackBGFadeOut:
			m_fTime += Time.deltaTime;
			if (m_fTime > 1f)
			{
				m_uiBlackBG.alpha = 0f;
				m_eCGShowStage = eCGShowStage.eCGShowStage_CG_ShowStartGame;
			}
			else
			{
				m_uiBlackBG.alpha = 1f - m_fTime;
			}
			break;
		// Closes the intro and starts the stage. Flags and the panel are reset first, so the intro
		// does not repeat even when StartEvent refuses. On success it resets relives, calls
		// InitBom when no BombOn item is stored and InitAirBom when no SlowTime item is stored,
		// copies the stage's enemy battle volume and hurt ratio into PlayerInfo and warps.
		case eCGShowStage.eCGShowStage_CG_ShowStartGame:
		{
			m_bEnabled = false;
			m_bStart = false;
			m_fTime = 0f;
			m_uiBlackBG.alpha = 0f;
			m_fTime = 0f;
			m_pCGShowPanel.SetActive(false);
			int currentStoryStage = m_CurrentStoryStage;
			// ModeLevel 1 is written before StartEvent, whatever its result.
			SetupDataInfo.Get.ModeLevel = 1;
			if (m_EventStartAndReady.StartEvent())
			{
				if (TopMenu)
				{
					TopMenu.SetCurrentPanel(TopMenuEvent.TopMenuPanelType.Panel_StoryMode);
				}
				Global.PlayerInfo.m_PlayerReliveTimes = 0;
				int bombCount = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
				if (bombCount <= 0)
				{
					Global.PlayerInfo.InitBom();
				}
				int slowTimeCount = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);
				if (slowTimeCount <= 0)
				{
					Global.PlayerInfo.InitAirBom();
				}
				// The stage data and the warp target come from m_CurrentStoryStage, not from the
				// story whose intro just played.
				int enemyBattleVol = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_EnemyBattleVol;
				Global.PlayerInfo.m_EnemyBattleVol = enemyBattleVol;
				// Until the demonstration tutorial is done the hurt ratio is fixed at 1;
				// afterwards it is recomputed from the current main ship when one is set.
				if (!Global.PlayerInfo.isCompDemonstrationTut)
				{
					Global.PlayerInfo.fHurtRatio = 1f;
				}
				else if (Global.PlayerInfo.CurrentMainShip != null)
				{
					Global.PlayerInfo.OnUpdateHurtRatio(Global.PlayerInfo.CurrentMainShip.Idx);
				}
				// Before the demonstration tutorial is done the warp target is the fixed value 32
				// rather than the selected stage; afterwards a warp into stage 3 also arms
				// isPlaySomeStage for SomeStageProcess.
				if (!Global.PlayerInfo.isCompDemonstrationTut)
				{
					m_SelectModeLevel.OnWarpStart(32);
				}
				else
				{
					if (m_CurrentStoryStage == 3)
					{
						Global.PlayerInfo.isPlaySomeStage = true;
					}
					m_SelectModeLevel.OnWarpStart(m_CurrentStoryStage);
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Each frame consumes Global.m_StageAwardUpdated, clearing it before the refresh so the
	/// refresh runs once per raise, and calls PlayGameUpgrade when m_bWinPassOnLastStage is 1 and
	/// the last mode was NORMAL. It then refreshes node state and, while an intro is active, steps
	/// its state machine.
	/// </summary>
	private void Update()
	{
		if (Global.m_StageAwardUpdated)
		{
			Global.m_StageAwardUpdated = false;
			RefreshStageAwardStar();
			if (Global.PlayerInfo.m_bWinPassOnLastStage == 1 && Global.PlayerInfo.m_LastInGameModeLevel == MODE_LEVEL_TYPE.NORMAL)
			{
				Global.ActivityManager.PlayGameUpgrade();
			}
		}
		UpdateCurrentStageInfo();
		if (m_bEnabled)
		{
			UpdateCurStoryAction();
		}
	}

	/// <summary>
	/// Does nothing; no state in this class changes when it is called.
	/// </summary>
	public void TextTypeFinished()
	{
	}

	/// <summary>
	/// Handles a click on a child of a stage node: the parent's name is matched against the story
	/// node names to set the one-based m_CurrentStoryStage, and with no match the previous
	/// selection stays. It then fills the info box with the boss sprite, description, enemy battle
	/// volume, the player's best equipped attack, the first-pass award, a title built from the
	/// stage number and the reward items.
	/// </summary>
	public void OnStoryClick(GameObject obj)
	{
		Debug.Log("checkbox name = " + obj.gameObject.transform.parent.name);
		m_pHandarPanelObj.SetActive(false);
		for (int i = 0; i < Global.MAX_STORY_STAGE; i++)
		{
			if (m_StoryObjNode[i].name == obj.gameObject.transform.parent.name)
			{
				m_CurrentStoryStage = i + 1;
				break;
			}
		}
		string newBossSpriteName = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_BossSpriteName;
		m_StoryInfoMsgBox.SetStoryDescPicName(newBossSpriteName);
		newBossSpriteName = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_Describ;
		m_StoryInfoMsgBox.SetStoryDescr(newBossSpriteName);
		int enemyBattleVol = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_EnemyBattleVol;
		m_StoryInfoMsgBox.SetStoryEnemyDesc(enemyBattleVol);
		m_StoryInfoMsgBox.SetStoryStoryOurMessage(Global.PlayerInfo.OnGetEquipFavorArrMaxATK());
		// A star count of 0 or more clears the award text and enables the CG skip button; a
		// negative count shows the first-pass crystal amount padded with spaces, 50 becoming ' 50
		// ', and disables the skip button.
		if (m_nStoryGotStars[m_CurrentStoryStage - 1] >= 0)
		{
			newBossSpriteName = string.Empty;
			m_BtnSkipCG.enabled = true;
		}
		else
		{
			newBossSpriteName = $" {m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_nFirstPassAwardCrytal} ";
			m_BtnSkipCG.enabled = false;
		}
		m_StoryInfoMsgBox.SetStoryFirstPassAwardCrytal(newBossSpriteName);
		// The title is a format string around the one-based stage number.
		newBossSpriteName = $"第 {m_CurrentStoryStage} 关";
		m_StoryInfoMsgBox.SetStoryTitleDescr(newBossSpriteName);
		m_StoryInfoMsgBox.SetShow(true);
		Set_Show_StroyRWMgr(m_CurrentStoryStage);
	}

	/// <summary>
	/// Caches the QDataStoryRewardItem component from the scene object of that name; while nothing
	/// is cached the scene search repeats on every call, and a missing object leaves the cache
	/// null.
	/// </summary>
	private void Find_QDataStoryRewardItem_DataMgr()
	{
		if (null == CS_QDataStoryRewardItem)
		{
			GameObject dataMgrObject = GameObject.Find("QDataStoryRewardItem_DataMgr");
			if (null != dataMgrObject)
			{
				CS_QDataStoryRewardItem = dataMgrObject.GetComponent<QDataStoryRewardItem>();
			}
		}
	}

	/// <summary>
	/// Copies the reward record of one-based stage _CurrentStoryStage, looked up with id stage - 1,
	/// into CS_Show_StroyRWMgr: its id, how many reward types it has, and three type, item id and
	/// count slots. The data manager must be found and must return a record, since their members
	/// are read directly.
	/// </summary>
	private void Set_Show_StroyRWMgr(int _CurrentStoryStage)
	{
		Find_QDataStoryRewardItem_DataMgr();
		StoryRewardItem storyRewardItem_ByStoryId = CS_QDataStoryRewardItem.getStoryRewardItem_ByStoryId(_CurrentStoryStage - 1);
		CS_Show_StroyRWMgr._Stroy_ID = storyRewardItem_ByStoryId.Stroy_ID;
		CS_Show_StroyRWMgr._HaveTypeCount = storyRewardItem_ByStoryId.HaveTypeCount;
		CS_Show_StroyRWMgr._Type_0 = storyRewardItem_ByStoryId.Type_0;
		CS_Show_StroyRWMgr._Type_1 = storyRewardItem_ByStoryId.Type_1;
		CS_Show_StroyRWMgr._Type_2 = storyRewardItem_ByStoryId.Type_2;
		CS_Show_StroyRWMgr._Item_Id_0 = storyRewardItem_ByStoryId.Item_Id_0;
		CS_Show_StroyRWMgr._Item_Id_1 = storyRewardItem_ByStoryId.Item_Id_1;
		CS_Show_StroyRWMgr._Item_Id_2 = storyRewardItem_ByStoryId.Item_Id_2;
		CS_Show_StroyRWMgr._Count_0 = storyRewardItem_ByStoryId.Count_0;
		CS_Show_StroyRWMgr._Count_1 = storyRewardItem_ByStoryId.Count_1;
		CS_Show_StroyRWMgr._Count_2 = storyRewardItem_ByStoryId.Count_2;
	}

	/// <summary>
	/// Selects stage nPassMaxStoryStageID, capped at Global.MAX_STORY_STAGE, and opens its info box
	/// without the name lookup OnStoryClick does; with a cap of 12 and an id of 13 the selection
	/// becomes 12.
	/// </summary>
	public void OnStoryDirectStart()
	{
		m_pHandarPanelObj.SetActive(false);
		m_CurrentStoryStage = Global.PlayerInfo.nPassMaxStoryStageID;
		if (m_CurrentStoryStage > Global.MAX_STORY_STAGE)
		{
			m_CurrentStoryStage = Global.MAX_STORY_STAGE;
		}
		OnStoryReadyClick();
	}

	/// <summary>
	/// Advances to the next panel on a tap. Reaching m_nCurCGSum ends the intro: the state goes to
	/// AllFadeOut_Waitting and the trapper, caption background and skip button are turned off;
	/// otherwise the Waitting state makes the next frame hide the old panel and show the new one.
	/// With three panels, taps take the index 0 to 1 to 2 to 3, and the third tap ends the intro.
	/// </summary>
	public void OnSkipCGClick()
	{
		if (m_nCurCGActionIDX + 1 <= m_nCurCGSum)
		{
			m_nCurCGActionIDX++;
		}
		else
		{
			// Taps after the last panel keep the index at m_nCurCGSum instead of running past the
			// panel slots.
			m_nCurCGActionIDX = m_nCurCGSum;
		}
		m_fTime = 0f;
		if (m_nCurCGActionIDX == m_nCurCGSum)
		{
			m_eCGShowStage = eCGShowStage.eCGShowStage_CG_AllFadeOut_Waitting;
			m_QuickSkipScreenTrapper.enabled = false;
			PanelIntoBG.SetActive(false);
			BtnSkipPanel.SetActive(false);
		}
		else
		{
			m_fWaittingTime = 0f;
			m_eCGShowStage = eCGShowStage.eCGShowStage_Waitting;
		}
	}

	/// <summary>
	/// Fills and shows the info box for the already selected m_CurrentStoryStage as OnStoryClick
	/// does; m_CurrentStoryStage must lie between 1 and MAX_STORY_STAGE for the lookups.
	/// </summary>
	public void OnStoryReadyClick()
	{
		string newBossSpriteName = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_BossSpriteName;
		m_StoryInfoMsgBox.SetStoryDescPicName(newBossSpriteName);
		newBossSpriteName = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_Describ;
		m_StoryInfoMsgBox.SetStoryDescr(newBossSpriteName);
		int enemyBattleVol = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_EnemyBattleVol;
		m_StoryInfoMsgBox.SetStoryEnemyDesc(enemyBattleVol);
		m_StoryInfoMsgBox.SetStoryStoryOurMessage(Global.PlayerInfo.OnGetEquipFavorArrMaxATK());
		if (m_nStoryGotStars[m_CurrentStoryStage - 1] >= 0)
		{
			newBossSpriteName = string.Empty;
			m_BtnSkipCG.enabled = true;
		}
		else
		{
			newBossSpriteName = $" {m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_nFirstPassAwardCrytal} ";
			m_BtnSkipCG.enabled = false;
		}
		m_StoryInfoMsgBox.SetStoryFirstPassAwardCrytal(newBossSpriteName);
		newBossSpriteName = $"第 {m_CurrentStoryStage} 关";
		m_StoryInfoMsgBox.SetStoryTitleDescr(newBossSpriteName);
		m_StoryInfoMsgBox.SetShow(true);
		Set_Show_StroyRWMgr(m_CurrentStoryStage);
	}

	/// <summary>
	/// Confirms the info box. When the player's best equipped attack is below the stage's enemy
	/// battle volume, say 900 against 1000, the capability hint opens in Cap_Not_Enough mode and
	/// the store waits for OnCapabilityIncreasePanelClose; otherwise the store opens at once. The
	/// box is hidden in both cases.
	/// </summary>
	public void OnStoryMsgBoxPressed()
	{
		int enemyBattleVol = m_StoryCGInfoNode[m_CurrentStoryStage - 1].m_EnemyBattleVol;
		if (Global.PlayerInfo.OnGetEquipFavorArrMaxATK() < enemyBattleVol)
		{
			m_CapabilityIncreasePanel_Hint.OnCallCapability(CAPABILITY_TYPE.Cap_Not_Enough);
			m_CapabilityIncreasePanel_Hint.gameObject.SetActive(true);
		}
		else
		{
			ContinueStoryStart();
		}
		m_StoryInfoMsgBox.SetShow(false);
	}

	/// <summary>
	/// Switches the top menu to the store tab and shows the buy-item UI, marking the store as open
	/// for OnReturnHangar; with no TopMenu set nothing changes.
	/// </summary>
	public void ContinueStoryStart()
	{
		if (TopMenu)
		{
			TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Store);
			m_bInStorePanel = true;
			m_BuyItemUI.SetActive(true);
		}
	}

	public void OnStoryMsgBoxClose()
	{
		m_StoryInfoMsgBox.SetShow(false);
	}

	/// <summary>
	/// Toggles between this stage select and the buy-item UI so exactly one is active, with
	/// m_bInStorePanel true while the buy-item side is up.
	/// </summary>
	public void ShowSelectStageUI(bool bShowOrNot)
	{
		m_BuyItemUI.SetActive(!bShowOrNot);
		base.gameObject.SetActive(bShowOrNot);
		m_bInStorePanel = !bShowOrNot;
	}

	/// <summary>
	/// From the store it returns to the story-mode tab, otherwise to the hangar tab.
	/// </summary>
	public void OnReturnHangar()
	{
		if (!m_bInStorePanel)
		{
			if (TopMenu)
			{
				TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Hanger);
			}
		}
		else
		{
			TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_StoryMode);
		}
	}

	/// <summary>
	/// Copies every stage's star count into PlayerInfo and saves through DataSerializeMgr; always
	/// returns true.
	/// </summary>
	public bool SaveInfo()
	{
		for (int i = 0; i < Global.MAX_STORY_STAGE; i++)
		{
			Global.PlayerInfo.m_StoryStage_AwardStarNum[i].StoryAwardStarNum_stage = m_nStoryGotStars[i];
		}
		DataSerializeMgr.Save();
		return true;
	}

	/// <summary>
	/// Reads every stage's star count from PlayerInfo without touching storage; always returns
	/// true.
	/// </summary>
	private bool LoadInfo()
	{
		for (int i = 0; i < Global.MAX_STORY_STAGE; i++)
		{
			m_nStoryGotStars[i] = Global.PlayerInfo.m_StoryStage_AwardStarNum[i].StoryAwardStarNum_stage;
		}
		return true;
	}

	/// <summary>
	/// Gift box buttons open the matching pay package with true as the third argument, where
	/// SomeStageProcess passes false.
	/// </summary>
	public void OnBronzeGifBoxClick()
	{
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Bronze, false, true, null);
	}

	public void OnSliverGifBoxClick()
	{
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Silver, false, true, null);
	}

	public void OnGoldGifBoxClick()
	{
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Gold, false, true, null);
	}

	/// <summary>
	/// Closing the hint continues to the store when it was raised for too little attack and only
	/// hides it after a battle failure; any other type leaves the panel as it is.
	/// </summary>
	public void OnCapabilityIncreasePanelClose()
	{
		switch (m_CapabilityIncreasePanel_Hint.m_capability_type)
		{
		case CAPABILITY_TYPE.Cap_Not_Enough:
			m_CapabilityIncreasePanel_Hint.gameObject.SetActive(false);
			ContinueStoryStart();
			break;
		case CAPABILITY_TYPE.Battle_Failure:
			m_CapabilityIncreasePanel_Hint.gameObject.SetActive(false);
			break;
		}
	}

	public void OnChangeHuntingMode()
	{
		if (TopMenu)
		{
			TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_HurntingMode);
		}
	}
}
