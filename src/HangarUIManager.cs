/*
 * Runs the hangar and home-page screen. It switches between the home page and the hangar, and
 * inside the hangar between the main-plane and sub-plane lists, keeping the grids, labels,
 * sprites, the 3D plane view and the shadow background in step. Setting _ViewType or PlaneViewType
 * toggles the grids and then calls UpdateUI, which reads the grid's centred item and the player's
 * current ship to fill the name panel and choose the buy or upgrade button mode.
 * EventUpgradeAndBuy acts on that mode: a purchase checks the Core or Crystal balance, may convert
 * Core or sell a crystal package, asks for confirmation through the common message box, and sends
 * an unlock request. Gold_Need and Crystal_Need carry amounts from BuyPlane to the confirmation
 * callbacks, and isNextGlobal and isChangePlaneClick link the next and previous buttons to their
 * tween callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HangarUIManager : MonoBehaviour
{
	// Singleton
	static HangarUIManager instance = null;
	/// <summary>
	/// Set to true in Awake and cleared either by OnHomeChange, when the player did not come
	/// straight to the hangar, or by the hangar entry methods, when isDirectToHangar was set.
	/// </summary>
	public bool isFirstOnTopHangar = true;
    public GameObject EndlessModeEventTab;
	/// <summary>
	/// Lazy lookup: the first call searches the scene for an existing component, and only if none
	/// is found does it create a new GameObject carrying one. Later calls return the cached
	/// reference. A component created this way has none of its inspector fields assigned.
	/// </summary>
	public static HangarUIManager Get
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(HangarUIManager)) as HangarUIManager;
				if (null == instance)
				{
					GameObject CreatureObject = new GameObject( "HangarUIManager" );
					instance = CreatureObject.AddComponent( typeof(HangarUIManager) ) as HangarUIManager;
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// NONE has no case in any switch here, so with that view type no grid is toggled and
	/// GetCenterItem returns null, which makes UpdateUI return early.
	/// </summary>
	public enum UI_PLANETYPE
	{
		NONE = 0,
		MAINPLANE,
		SUBPLANE
	}

	/// <summary>
	/// Backing field for _ViewType. Writing it directly, as the hangar entry methods do, skips the
	/// setter's grid toggle; those methods then set PlaneViewType, whose setter reassigns _ViewType
	/// and so runs the toggle and UpdateUI once.
	/// </summary>
	UI_PLANETYPE ViewType;
	/// <summary>
	/// Current list filter. Its setter path is PlaneViewType, and GetNextPlaneViewType steps it in
	/// place.
	/// </summary>
	ePlaneViewType typePlaneView = ePlaneViewType.ALL;

    /// <summary>
    /// Indexes 0, 1 and 2 are passed to CS_ShopItemBuy.Click_OBJ together with billing ids 1, 2 and
    /// 3 in FastBuy_Plane and FastBuy_SubPlane.
    /// </summary>
    public GameObject[] FastPayment_Checkbox;
    public ShopItemBuy CS_ShopItemBuy;

    eHomeHangarType typeHomeHangar;

	public Event_BuyAndUpgrade UpgradeAndBuyButton = null;
	public PlaneNamePanel NamePanel = null;
    public GameObject MainGrid = null;
    public GameObject SubGrid = null;
	
	public GameObject UpgradePanel = null;
	public GameObject SubUpgradePanel = null;
	public GameObject PopUpScript = null;
	public GameObject PartsManagePanel = null;

	public Plane3D plane3D = null;

	CommonMessageBox MessageBox = null;

	public GameObject MainBgPanel;
	public GameObject SubBgPanel;
	
	public MainPriceAndLevelPanel PriceAndLevelPanel;
	public MainBuyAndLevelPanel BuyAndLevelPanel;
	public SaleMark SaleIcon;
	
	public UISlicedSprite btnPlaneViewBG;
	public UISlicedSprite PlaneViewListMark;
	public UISlicedSprite btnPlaneMainSubView;
	public UISprite PlaneMainSubTitle;
		
	public GameObject[] Hangar;
	public GameObject HomePage;
	
	public GameObject BtnNext;
	public GameObject BtnPrev;
	
	public GameObject BtnBackPanel;
	public GameObject Panel_SelectButton;

    public GameObject RewardPanel;
    public GameObject BtnFightersManager;
	public GameObject PanelTransparent;

    public UISlicedSprite m_VipSprite;
	
	public Panel_Shadow m_Panel_Shadow = null;

	public GameObject PanelVirtualIcon;
	public GameObject ButtonMainView;
	public GameObject ButtonSubView;
	
	public GameObject partsLeftButton;
	public GameObject partsRightButton;

	/// <summary>
	/// Shortfall amounts written by BuyPlane when the player's Core does not cover a Core-priced
	/// ship. The confirmation callbacks apply them to the balances and then reset both to 0, and
	/// the crystal-purchase prompts put Crystal_Need into their text.
	/// </summary>
	int Gold_Need, Crystal_Need;

	/// <summary>
	/// Gates SetVipInfo, and decides whether UpdateUI writes the name panel and whether it
	/// refreshes the whole 3D view or only the main or sub plane.
	/// </summary>
	public bool IsInHomePage = true;
	
	/// <summary>
	/// Duration of one plane move out or in. OnChangeNext also sets the shadow fade to twice this
	/// value, 0.4 s with the default.
	/// </summary>
	public float fChangePlaneTime = 0.2f;
	/// <summary>
	/// Horizontal offset for the move. With the default of 400, "next" moves the plane out to +400
	/// and brings the next one in from -400, and "previous" mirrors both.
	/// </summary>
	public float fChangePlanePos_x = 400f;

	/// <summary>
	/// Direction chosen in OnChangeNext, kept so the tween callback OnChangeMainSubPlane moves the
	/// grid and brings the plane in the same way.
	/// </summary>
	bool isNextGlobal = false;

	/// <summary>
	/// Click lock: set in OnChangeNext and cleared only in ActiveShotting, so presses that arrive
	/// while a change animation runs are ignored.
	/// </summary>
	bool isChangePlaneClick = false;

    public GameObject HomeSliderPanel = null;
	public PanelHomeInfo m_PanelHomeInfo = null;
    public TopMenuEvent TopMenu;

	/// <summary>
	/// Setting the view type shows one grid and hides the other, refreshes that grid, and then
	/// refreshes this manager's UI. SubBgPanel is hidden in both branches. A NONE value skips the
	/// switch and only calls UpdateUI.
	/// </summary>
	public UI_PLANETYPE _ViewType
	{
		get
		{
			return ViewType;
		}
		set
		{
			ViewType = value;
			switch( ViewType )
			{
			case UI_PLANETYPE.MAINPLANE:
				NGUITools.SetActive(MainGrid, true);
				NGUITools.SetActive(SubGrid, false);
				NGUITools.SetActive(SubBgPanel, false);
				// The grid refreshes itself before UpdateUI below reads its centred item.
				MainGrid.GetComponent<PlaneItemGrid>().UpdateUI();
				break;
			case UI_PLANETYPE.SUBPLANE:
				NGUITools.SetActive(MainGrid, false);
				NGUITools.SetActive(SubGrid, true);
				NGUITools.SetActive(SubBgPanel, false);
				SubGrid.GetComponent<SubPlaneItemGrid>().UpdateUI();
				break;
			}
			UpdateUI();
		}
	}

	/// <summary>
	/// Sets the list filter and redraws the two filter sprites. Reassigning _ViewType its own value
	/// reruns the grid toggle and UpdateUI with the new filter already stored.
	/// </summary>
	public ePlaneViewType PlaneViewType
	{
		get
		{
			return typePlaneView;
		}
		set
		{
			// The button background shows the filter the next press will select, while the list
			// mark shows the current one.
			PlaneViewBG = value;
			PlaneViewMark = value;
			typePlaneView = value;
			_ViewType = ViewType;
		}
	}

	/// <summary>
	/// Works out the filter one step after the given value and shows its sprite on the filter
	/// button. BUY is skipped when nothing in the current view can be bought, EVENT is skipped when
	/// no sale is active, and stepping onto MAX wraps to HOLD. The same stepping is applied to the
	/// stored filter by GetNextPlaneViewType.
	/// </summary>
	public ePlaneViewType PlaneViewBG
	{
		set
		{
			ePlaneViewType nextType = (ePlaneViewType)( (int)value + 1 );
			
			// IsPlaneViewBuy returns true only when the candidate is BUY and there is nothing to
			// buy, so any other candidate passes through unchanged.
			if(IsPlaneViewBuy( nextType ) == true)
				nextType = (ePlaneViewType)( (int)nextType + 1 );
			
			if(IsPlaneViewEvent( nextType ) == true)
				nextType = (ePlaneViewType)( (int)nextType + 1 );
			
			if(nextType == ePlaneViewType.MAX)
				nextType = ePlaneViewType.HOLD;
			
			// A type not matched by the switch leaves spriteName empty.
			string spriteName = string.Empty;
			switch( nextType )
			{
			case ePlaneViewType.HOLD:
				spriteName = "FIT_BTN_HOLDPLANE";
				break;
			case ePlaneViewType.BUY:
				spriteName = "FIT_BTN_BUYPLANE";
				break;
			case ePlaneViewType.ALL:
				spriteName = "FIT_BTN_ALLPLANE";
				break;
			case ePlaneViewType.EVENT:
				spriteName = "FIT_BTN_EVENTPLANE";
				break;
			}
			btnPlaneViewBG.spriteName = spriteName;
		}
	}

	/// <summary>
	/// Shows the sprite of the currently selected filter on the list mark; a value with no case
	/// gets an empty sprite name.
	/// </summary>
	public ePlaneViewType PlaneViewMark
	{
		set
		{
			string spriteName = string.Empty;
			switch( value )
			{
			case ePlaneViewType.HOLD:
				spriteName = "FIT_BTN_HOLDLIST";
				break;
			case ePlaneViewType.BUY:
				spriteName = "FIT_BTN_BUYLIST";
				break;
			case ePlaneViewType.ALL:
				spriteName = "FIT_BTN_ALLLIST";
				break;
			case ePlaneViewType.EVENT:
				spriteName = "FIT_BTN_EVENTLIST";
				break;
			}
			PlaneViewListMark.spriteName = spriteName;
		}
	}


	/// <summary>
	/// Resets the first-visit flag and clears the player's direct-to-hangar flag, so the later
	/// checks on isDirectToHangar see true only if something sets it after this component wakes.
	/// </summary>
	void Awake()
	{
		isFirstOnTopHangar = true;
		Global.PlayerInfo.isDirectToHangar = false;
	}

	// Use this for initialization
	void Start () 
	{
		GameObject panel = GameObject.FindWithTag("CommonPanel");
		if( null != panel )
		{
			MessageBox = panel.transform.FindChild("CommonMessageBox").GetComponent<CommonMessageBox>();
		}
	}

	public void OnGachaButtonEffect()
	{
		if(Global.PlayerInfo.Crystal >= 200)
		{
		}
	}
	
	// Plane HomePage에 갈 시,
	public void OnHomeChange()
	{
		// Drops any sub plane browsed in the hangar and goes back to the equipped one.
		Global.PlayerInfo.SubShipIdx = Global.PlayerInfo.SubShipIdx_Equip;
		plane3D.OnHomeChange(); 
		plane3D.OnMainSubActive(true);

		//If the controlls used only in the home 
		IsInHomePage = true;

		// May change CurrentMainShip to the favoured or first unlocked ship, so it runs before
		// OnUpdateHomeInfo reads that ship below.
		OnMainInterface();
		SetVipInfo();

		//Init HomeHanger UI
		for(int i = 0; i < Hangar.Length; i++)
		{
			Hangar[i].SetActive(false);
		}
		
		HomePage.SetActive(true);
        EndlessModeEventTab.SetActive(true);
		typeHomeHangar =  eHomeHangarType.HOME;
		
		BtnBackPanel.SetActive(false);
		Vector3 pos;
		
		pos = this.BuyAndLevelPanel.gameObject.transform.localPosition;
		// The hangar entry methods put both panels back at x = 0; the home page keeps them at
		// -1122.5.
		pos.x = -1122.5f;
		this.BuyAndLevelPanel.gameObject.transform.localPosition = pos;

		pos = Panel_SelectButton.transform.localPosition;
		pos.x = -1122.5f;
		Panel_SelectButton.transform.localPosition = pos;
		
		// 연속 접속일자 타이머 시작
		ContinueLoginJudge();
		
		PanelTransparent.SetActive(false);
		
		// DirectHanger, Tutorial
		if(Global.PlayerInfo.isDirectToHangar == false)
		{
			// This branch only clears the first-visit flag, once per wake.
			if(isFirstOnTopHangar == true)
			{
				isFirstOnTopHangar = false;
			}
		}
		
		// The favour control is shown on the home page only; each hangar entry method hides it
		// again.
		plane3D.m_PlaneFaovrControl.gameObject.SetActive( true );
		
		plane3D.OnInitFavorPlane();
		OnUpdateHomeInfo( Global.PlayerInfo.CurrentMainShip, PanelHomeInfo.Button_Type.Setting );
		
		// 격납화면에서만
		m_Panel_Shadow._IsViaible = false;	

		plane3D.UpdatePlane();		// Plane's active false by false Panel_Shadow

		//Vitual Button
		PanelVirtualIcon.SetActive(false);
	}

	//Common below screen setting
	public void OnHangarChange()
	{
		// The loop breaks on its first pass, so it takes the first sub in the list; an empty list
		// leaves CurrentSub null.
		if(Global.PlayerInfo.CurrentSub == null)
		{
			List<SubShipInfo> listSubShip = Global.PlayerInfo.Inventory.SubShipList;
			for(int i = 0; i < listSubShip.Count; i++)
			{
				SubShipInfo subShip = listSubShip[i];
				Global.PlayerInfo.CurrentSub = subShip;
				break;
			}
		}
		plane3D.OnChangeMainship();
		plane3D.OnViewMainship();
		m_VipSprite.gameObject.SetActive(false);

		IsInHomePage = false;
        // The event tab is hidden 0.1 s later through IDelayActive rather than at once.
        this.OnDelayActive(EndlessModeEventTab, false);
		//Init HomeHanger UI
		for(int i = 0; i < Hangar.Length; i++)
		{
			Hangar[i].SetActive(true);
		}
		
		HomePage.SetActive(false);
		
		typeHomeHangar = eHomeHangarType.HANGAR;
		// Stores the view type without its setter; the PlaneViewType assignment on the next line
		// runs the grid toggle and UpdateUI.
		ViewType = UI_PLANETYPE.MAINPLANE;
		PlaneViewType = ePlaneViewType.ALL;
		
		btnPlaneMainSubView.spriteName = "guanliliaoji_1";
		PlaneMainSubTitle.spriteName = "guanlizhanji";
		
		ButtonSubView.SetActive(true);
		ButtonMainView.SetActive(false);
		
		BtnBackPanel.SetActive(true);
		Vector3 pos;
		
		pos = this.BuyAndLevelPanel.gameObject.transform.localPosition;
		pos.x = 0;
		this.BuyAndLevelPanel.gameObject.transform.localPosition = pos;
		
		pos = Panel_SelectButton.transform.localPosition;
		pos.x = 0f;
		Panel_SelectButton.transform.localPosition = pos;
		
		PlayerInfo TempPlayer = Global.PlayerInfo;
		
		// OnChosePayPackage runs only when both tutorials are complete.
		if(TempPlayer != null && TempPlayer.isCompTiroTutorial == true && TempPlayer.isCompUpgradeTutorial == true)
			TempPlayer.OnChosePayPackage(PACKAGE_TYPE.Bronze, PACKAGE_TYPE.Silver);
		
		PanelTransparent.SetActive(false);

		// Home -> Startup Fail, Main Plane
		if(Global.PlayerInfo.isDirectToHangar == true)
		{
			Global.PlayerInfo.isDirectToHangar = false;
			isFirstOnTopHangar = false;
		}

		//조립으로 원복.
		if(Global.PlayerInfo.isCompUpgradeTutorial == false)
		{
			// While the upgrade tutorial is unfinished, it is restarted through the top menu's
			// UpgradeTutorial, when the prefab and component are found.
			GameObject objTopMenu = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab");
			if( objTopMenu )
			{
				TopMenuEvent topMenu = objTopMenu.GetComponent<TopMenuEvent>();
				if( null != topMenu )
					topMenu.UpgradeTutorial.StartUpgradeTut(eTutorialType.eUpgradeTutorial, 7);
			}
		}
		
		plane3D.m_PlaneFaovrControl.gameObject.SetActive( false );
		plane3D.UpdatePlane();
		
		// 격납화면에서만
		m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentMainShip.Detail.BGIcon_Resource;
		m_Panel_Shadow._IsViaible = true;
	}
	
	// Hangar Change And Direct MainPlane
	public void OnHangarChange_ByMainPlane()
	{
		if(Global.PlayerInfo.CurrentSub == null)
		{
			List<SubShipInfo> listSubShip = Global.PlayerInfo.Inventory.SubShipList;
			for(int i = 0; i < listSubShip.Count; i++)
			{
				SubShipInfo subShip = listSubShip[i];
				Global.PlayerInfo.CurrentSub = subShip;
				break;
			}
		}
		plane3D.OnChangeMainship();
		plane3D.OnViewMainship();
		m_VipSprite.gameObject.SetActive(false);
		
		// 메인비행기를 Direct할 경우 비행기 구매가능여부를 체크
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		List<MainShipInfo> listShip = playerInfo.Inventory.MainShipList;
		// Takes the first ship in MainShipList that IsBuyPlane accepts and re-fetches it by data
		// id from the inventory. If none qualifies, CurrentMainShip is left as it was. The search
		// runs before the PlaneViewType assignment so that UpdateUI shows the chosen ship.
		for( int i = 0; i < listShip.Count; i++ )
		{
			MainShipInfo findShip = listShip[i];
			if(IsBuyPlane(findShip))
			{
				if(findShip.IsLocked)
				{
					Global.PlayerInfo.CurrentMainShip = Global.PlayerInfo.Inventory.FindMainShipByDataId(findShip.Id);
					break;
				}
			}
		}
		
		IsInHomePage = false;
        this.OnDelayActive(EndlessModeEventTab, false);
		//Init HomeHanger UI
		for(int i = 0; i < Hangar.Length; i++)
		{
			Hangar[i].SetActive(true);
		}
		
		HomePage.SetActive(false);
		
		typeHomeHangar = eHomeHangarType.HANGAR;
		ViewType = UI_PLANETYPE.MAINPLANE;
		PlaneViewType = ePlaneViewType.ALL;
		
		btnPlaneMainSubView.spriteName = "guanliliaoji_1";
		PlaneMainSubTitle.spriteName = "guanlizhanji";
		
		BtnBackPanel.SetActive(true);
		Vector3 pos;
		
		pos = this.BuyAndLevelPanel.gameObject.transform.localPosition;
		pos.x = 0;
		this.BuyAndLevelPanel.gameObject.transform.localPosition = pos;
		
		pos = Panel_SelectButton.transform.localPosition;
		pos.x = 0f;
		Panel_SelectButton.transform.localPosition = pos;
		
		if(playerInfo != null && playerInfo.isCompTiroTutorial == true && playerInfo.isCompUpgradeTutorial == true)
			playerInfo.OnChosePayPackage(PACKAGE_TYPE.Bronze, PACKAGE_TYPE.Silver);
		
		PanelTransparent.SetActive(false);
		
		// Home -> Startup Fail, Main Plane
		if(Global.PlayerInfo.isDirectToHangar == true)
		{
			Global.PlayerInfo.isDirectToHangar = false;
			isFirstOnTopHangar = false;
		}
		
		//조립으로 원복.
		if(Global.PlayerInfo.isCompUpgradeTutorial == false)
		{
			GameObject objTopMenu = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab");
			if( objTopMenu )
			{
				TopMenuEvent topMenu = objTopMenu.GetComponent<TopMenuEvent>();
				if( null != topMenu )
					topMenu.UpgradeTutorial.StartUpgradeTut(eTutorialType.eUpgradeTutorial, 7);
			}
		}
		
		plane3D.m_PlaneFaovrControl.gameObject.SetActive( false );
		
		// 격납화면에서만
		m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentMainShip.Detail.BGIcon_Resource;
		m_Panel_Shadow._IsViaible = true;
		
		OnPlaneUpdateMain( Global.PlayerInfo.CurrentMainShip );
		
		ButtonSubView.SetActive(true);
		ButtonMainView.SetActive(false);
	}
	
	/// <summary>
	/// Returns true only for a locked, not yet bought base plane (BasePlaneID equals its own Id)
	/// that is not obtained through InLegion or Invite and whose BaseGroup has no other unlocked
	/// member. For example, if base plane A shares a group with B and B is unlocked, A is not
	/// offered.
	/// </summary>
	bool IsBuyPlane(MainShipInfo ship)
	{
		if(Global.PlayerInfo == null)
			return false;
		
		Inventory inventory = Global.PlayerInfo.Inventory;
		if(inventory == null)
			return false;
		
		if( ship.Detail.BuyType == BUY_TYPE.InLegion || ship.Detail.BuyType == BUY_TYPE.Invite )
			return false;
		
		if( ship.IsLocked == false || ship.IsBuy == true )
			return false;
		
		if(ship.Detail.BasePlaneID == ship.Id)
		{
			PlayerInfo playerInfo = Global.PlayerInfo;
			
			if(playerInfo == null)
				return false;
			
			List<MainShipInfo> listShip = playerInfo.Inventory.MainShipList; 
			for ( int i = 0; i < listShip.Count; i++ )
			{
				MainShipInfo findShip = listShip[i];
				// Compares every other ship in the same BaseGroup; a single unlocked one makes the
				// plane count as not purchasable.
				if(findShip.Detail.BaseGroup == ship.Detail.BaseGroup)
				{
					if(findShip.Id != ship.Id)
					{
						if(findShip.IsLocked == false)
						{
							return false;
						}
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Enters the hangar directly in sub-plane view. After the 3D view switches, CurrentSub is
	/// replaced by the first locked sub in the list, if any, and the closing OnPlaneUpdateSub shows
	/// that final choice.
	/// </summary>
	public void View_BySubPlane()
	{
		if(Global.PlayerInfo.CurrentSub == null)
		{
			// Same first-element pick as in OnHangarChange; this runs before OnViewSubship, so the
			// 3D view has a sub to show.
			List<SubShipInfo> listSubShip = Global.PlayerInfo.Inventory.SubShipList;
			for(int i = 0; i < listSubShip.Count; i++)
			{
				SubShipInfo subShip = listSubShip[i];
				Global.PlayerInfo.CurrentSub = subShip;
				break;
			}
		}
		plane3D.OnViewSubship();
		plane3D.OnChangeSubship();
		
		List<SubShipInfo> listSubShipList = Global.PlayerInfo.Inventory.SubShipList;
		
		// Overrides the selection with the first locked sub, so the view opens on one that can be
		// bought. If none is locked, the sub chosen above stays.
		for(int i = 0; i < listSubShipList.Count; i++)
		{
			if( listSubShipList[i].IsLocked == true )
			{
				Global.PlayerInfo.CurrentSub = listSubShipList[i];
				break;
			}
		}
		
		m_VipSprite.gameObject.SetActive(false);

		IsInHomePage = false;
        this.OnDelayActive(EndlessModeEventTab, false);
		//Init HomeHanger UI
		for(int i = 0; i < Hangar.Length; i++)
		{
			Hangar[i].SetActive(true);
		}
		
		HomePage.SetActive(false);
		
		typeHomeHangar = eHomeHangarType.HANGAR;
		// Written to the field; the PlaneViewType assignment on the next line runs the SUBPLANE
		// toggle and UpdateUI.
		ViewType = UI_PLANETYPE.SUBPLANE;
		PlaneViewType = ePlaneViewType.ALL;
		
		btnPlaneMainSubView.spriteName = "guanlizhanji_1";
		PlaneMainSubTitle.spriteName = "guanliliaoji";
		
		//클래스업그레이드 튜토리얼 종료 후, 다시 구매로 설정 되므로
		PlayerInfo TempPlayer = Global.PlayerInfo;
		if(TempPlayer != null)
			TempPlayer.OnPayPackage(PACKAGE_TYPE.Silver);
		
		Vector3 pos;
		
		pos = this.BuyAndLevelPanel.gameObject.transform.localPosition;
		pos.x = 0;
		this.BuyAndLevelPanel.gameObject.transform.localPosition = pos;
		
		pos = Panel_SelectButton.transform.localPosition;
			pos.x = 0f;
		Panel_SelectButton.transform.localPosition = pos;

		PanelTransparent.SetActive(false);
		
		// Home -> Startup Fail, Main Plane
		if(Global.PlayerInfo.isDirectToHangar == true)
		{
			Global.PlayerInfo.isDirectToHangar = false;
			isFirstOnTopHangar = false;
		}
		
		plane3D.m_PlaneFaovrControl.gameObject.SetActive( false );

		// 격납화면에서만
		m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentSub.Detail.BGIcon_Resource;
		m_Panel_Shadow._IsViaible = true;

		//Vitual Button
		PanelVirtualIcon.SetActive(true);
		BtnBackPanel.SetActive(true);

		OnPlaneUpdateSub( Global.PlayerInfo.CurrentSub );
		ButtonSubView.SetActive(false);
		ButtonMainView.SetActive(true);
	}

    /// <summary>
    /// Decides whether to show the daily login reward. It does nothing until both tutorials are
    /// complete. The gap is the difference in day of year between now and LastLoginTime. A gap
    /// below 0 or above 1, or a last login equal to the first login, shows the day-1 reward. A gap
    /// of exactly 1 continues the streak. A gap of 0 shows no reward.
    /// </summary>
    public void ContinueLoginJudge()
    {
		PlayerInfo playerInfo = Global.PlayerInfo;
        if (playerInfo != null)
        {
			if(playerInfo.isCompTiroTutorial == false || playerInfo.isCompUpgradeTutorial == false)
				return;
			
            bool OneDayReward = false;
            DateTime LoginTime = DateTime.Now;
            // Only the day of year is compared, so if today's day of year is smaller than the last
            // login's, the result is negative and falls into the day-1 branch.
            int DissCountDay = LoginTime.DayOfYear - playerInfo.LastLoginTime.DayOfYear;

            if
                (
                DissCountDay < 0 ||
                DissCountDay > 1 ||
                DateTime.Compare(playerInfo.LastLoginTime, playerInfo.FirstLoginTime) == 0
                )
            {
                RewardPanel Reward = this.RewardPanel.GetComponent<RewardPanel>();
                Reward.UpdateItems(1);
                RewardPanel.SetActive(true);
                OneDayReward = true;
            }
            else if (DissCountDay == 1)// 하루 하루 연속 접속하고 있는 상황[로그인 했을 때]
            {
                // Streak day is capped at 7: with SuccessiveLoginDays 6 the reward is for day 7,
                // and with 7 or more it stays 7.
                int SuccessiveLoginDays = playerInfo.SuccessiveLoginDays + 1;
                if (SuccessiveLoginDays >= 7)
                    SuccessiveLoginDays = 7;

                RewardPanel Reward = this.RewardPanel.GetComponent<RewardPanel>();
                Reward.UpdateItems(SuccessiveLoginDays);
                RewardPanel.SetActive(true);
                OneDayReward = true;
            }

            // When a reward panel was shown, the Gold package and pop-up are handled by
            // OnCloseRewardPanel instead; here they run only on the no-reward path, and only once
            // per IsFirstLoding.
            if( false == OneDayReward )
            {
                if( playerInfo.IsFirstLoding == true )
                {
                    playerInfo.OnPayPackage( PACKAGE_TYPE.Gold );
                    playerInfo.IsFirstLoding = false;

                    ActivityPanelManager.Get.OnActivityPopUp( ACTIVITY_SHOW_TIMES_TYPE.EveryLoginPopUp );
                }
            }
        }
    }
	
	/// <summary>
	/// Shows the VIP badge on the home page only. Levels 1 to 3 pick a sprite and call
	/// NamePanel.OnHasVip; any other level hides the badge and leaves the name panel unchanged.
	/// </summary>
	public void SetVipInfo()
	{
		if( false == IsInHomePage )
			return;
			
		switch(Global.PlayerInfo.vipLevel)
		{
		case 1:
			m_VipSprite.spriteName = "vip_01";
			m_VipSprite.gameObject.SetActive(true);
			this.NamePanel.OnHasVip();
			break;
		case 2:
			m_VipSprite.spriteName = "vip_02";
			m_VipSprite.gameObject.SetActive(true);
			this.NamePanel.OnHasVip();
			break;
		case 3:
			m_VipSprite.spriteName = "vip_03";
			m_VipSprite.gameObject.SetActive(true);
			this.NamePanel.OnHasVip();
			break;
		default:
			m_VipSprite.gameObject.SetActive(false);
			break;
		}
	}
	

    /// <summary>
    /// Closes the daily reward panel: it marks the reward as no longer today's, advances its
    /// shown-day counter, and sets a 3 second close time. On the first load it pays the Gold
    /// package and shows the one-day pop-up followed by the every-login pop-up.
    /// </summary>
    public void OnCloseRewardPanel()
    {
        PlayerInfo playerInfo = Global.PlayerInfo;
        RewardPanel Reward = this.RewardPanel.GetComponent<RewardPanel>();
        Reward._IsTodayType = false;
        Reward._Item_ShowByCurrentday++;
		Reward._CloseOBJ_Time = 3.0f;

        if (playerInfo.IsFirstLoding == true)
        {
            playerInfo.OnPayPackage(PACKAGE_TYPE.Gold);
            playerInfo.IsFirstLoding = false;

            ActivityPanelManager.Get.OnActivityPopUp( ACTIVITY_SHOW_TIMES_TYPE.OneDayPopUp );
            ActivityPanelManager.Get.OnActivityPopUp( ACTIVITY_SHOW_TIMES_TYPE.EveryLoginPopUp );
        }
    }
    
    /// <summary>
    /// Changes the object's active state 0.1 s later through a coroutine on this component; in
    /// Unity that coroutine cannot start while this GameObject is inactive.
    /// </summary>
    public void OnDelayActive( GameObject obj, bool active )
    {
        StartCoroutine( IDelayActive( obj, active ) );
    }
    IEnumerator IDelayActive(GameObject obj, bool active)
    {
        yield return new WaitForSeconds(0.1f);
        obj.SetActive(active);
    }

	/// <summary>
	/// Switches the list to main planes with the ALL filter when the check is true. The field write
	/// plus the PlaneViewType setter refresh the grids once.
	/// </summary>
	void ViewChangeMain( bool isCheck )
	{
		if( true == isCheck )
		{
			ViewType = UI_PLANETYPE.MAINPLANE;
			PlaneViewType = ePlaneViewType.ALL;
		}
	}

	/// <summary>
	/// Sub-plane counterpart of ViewChangeMain, with the same order of field write and setter.
	/// </summary>
	void ViewChangeSub( bool isCheck )
	{
		if( true == isCheck )
		{
			ViewType = UI_PLANETYPE.SUBPLANE;
			PlaneViewType = ePlaneViewType.ALL;
		}
	}

	/// <summary>
	/// Switches the hangar from sub to main view; it does nothing if the main view is already
	/// showing. The 3D plane changes before the view type so that UpdateUI, run by the setter,
	/// updates the new model.
	/// </summary>
	void ViewMainPlane()
	{
		if( ViewType == UI_PLANETYPE.MAINPLANE)
			return;

		plane3D.OnViewMainship();
		plane3D.OnChangeMainship();
		
		ViewType = UI_PLANETYPE.MAINPLANE;
		PlaneViewType = ePlaneViewType.ALL;
		
		btnPlaneMainSubView.spriteName = "guanliliaoji_1";
		PlaneMainSubTitle.spriteName = "guanlizhanji";
		
		// 격납화면에서만
		m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentMainShip.Detail.BGIcon_Resource;
		m_Panel_Shadow._IsViaible = true;
		
		//Vitual Button
		PanelVirtualIcon.SetActive(false);
		ButtonSubView.SetActive(true);
		ButtonMainView.SetActive(false);
	}
	
	/// <summary>
	/// Mirror of ViewMainPlane for the sub view. It also applies the Silver pay package and shows
	/// the virtual icon, which only the sub view uses.
	/// </summary>
	void ViewSubPlane()
	{
		if(ViewType == UI_PLANETYPE.SUBPLANE)
			return;
		
		plane3D.OnViewSubship();
		plane3D.OnChangeSubship();
		
		ViewType = UI_PLANETYPE.SUBPLANE;
		PlaneViewType = ePlaneViewType.ALL;
		
		btnPlaneMainSubView.spriteName = "guanlizhanji_1";
		PlaneMainSubTitle.spriteName = "guanliliaoji";
		
		PlayerInfo TempPlayer = Global.PlayerInfo;
		
		if(TempPlayer != null)
			TempPlayer.OnPayPackage(PACKAGE_TYPE.Silver);
		
		// 격납화면에서만
		m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentSub.Detail.BGIcon_Resource;
		m_Panel_Shadow._IsViaible = true;
		
		//Vitual Button
		PanelVirtualIcon.SetActive(true);
		ButtonSubView.SetActive(false);
		ButtonMainView.SetActive(true);
	}
	
	/// <summary>
	/// Toggles between the two views with the same steps as ViewSubPlane and ViewMainPlane. Unlike
	/// those methods, it does not swap the ButtonSubView and ButtonMainView objects.
	/// </summary>
	void ViewMainSubPlane()
	{
		if(ViewType == UI_PLANETYPE.MAINPLANE)
		{
			plane3D.OnViewSubship();
			plane3D.OnChangeSubship();
			
			ViewType = UI_PLANETYPE.SUBPLANE;
			PlaneViewType = ePlaneViewType.ALL;
			
			btnPlaneMainSubView.spriteName = "guanlizhanji_1";
			PlaneMainSubTitle.spriteName = "guanliliaoji";
			
			PlayerInfo TempPlayer = Global.PlayerInfo;
			
			if(TempPlayer != null)
				TempPlayer.OnPayPackage(PACKAGE_TYPE.Silver);
			
			// 격납화면에서만
			m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentSub.Detail.BGIcon_Resource;
			m_Panel_Shadow._IsViaible = true;
			
			//Vitual Button
			PanelVirtualIcon.SetActive(true);
		}
		else
		{
			plane3D.OnViewMainship();
			plane3D.OnChangeMainship();
			
			ViewType = UI_PLANETYPE.MAINPLANE;
			PlaneViewType = ePlaneViewType.ALL;
			
			btnPlaneMainSubView.spriteName = "guanliliaoji_1";
			PlaneMainSubTitle.spriteName = "guanlizhanji";
			
			// 격납화면에서만
			m_Panel_Shadow._NewSpriteName = Global.PlayerInfo.CurrentMainShip.Detail.BGIcon_Resource;
			m_Panel_Shadow._IsViaible = true;

			//Vitual Button
			PanelVirtualIcon.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Rebuilds the info for the centred grid item. It picks the button mode and the price or level
	/// text for the main or sub plane, fills the name panel outside the home page, and refreshes
	/// the 3D view. Each early return leaves the button mode and panels as they were, apart from
	/// the popup and sale icon reset below.
	/// </summary>
	public void UpdateUI()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return;
		
		// The popup is hidden and the sale icon cleared before the null checks, so both reset even
		// when nothing is centred.
		GameObject centerObj = GetCenterItem();
		
		NGUITools.SetActive(PopUpScript, false);
		
		SaleIcon._IsVisible = false;
		
		if( null == centerObj )
			return;
		
		// Neither flag is changed below, so the next and previous buttons are shown whenever this
		// method reaches its end.
		bool nextActive = true;
		bool next_Prev_Active = true;
		
		PlaneItemUI planeItem = centerObj.GetComponent<PlaneItemUI>();
		
		if( null == planeItem )
			return;
		
		string Title = string.Empty;
		string Desc = string.Empty;
		string SPAbility = string.Empty;
		string PlaneClass = string.Empty;
		int Capacity = 0;
		string Script = string.Empty;

		// Default mode. It stays Type_Buy for a locked base main plane bought normally and for a
		// locked sub plane.
		Event_BuyAndUpgrade.BuyAndUpgrade buttonType = Event_BuyAndUpgrade.BuyAndUpgrade.Type_Buy;
		
		switch( planeItem._PlaneType )
		{
		// 메이플레인
		case UI_PLANETYPE.MAINPLANE:
		{
			// Data come from the player's CurrentMainShip, not from the grid item's own id.
			MainShipInfo cur_ship = playerInfo.CurrentMainShip;
			if( null == cur_ship )
				return;
			
			QDataPlaneAbility data_planeAbility = QGameDataMgr.Get.FindPlaneAbilityData( cur_ship.Id );
			if( null == data_planeAbility )
				return;
			
			SPAbility 	= data_planeAbility.SPAbility;
			Title 		= data_planeAbility.PlaneName;
			Desc 		= data_planeAbility.Script;
			PlaneClass 	= data_planeAbility.PlaneClass;
			// Capacity is the ship's ATK plus its ability, bomb and weapon ATK; for example, 100 +
			// 20 + 30 + 50 gives 200.
			Capacity 	+= cur_ship.Detail.ATK;
			Capacity += cur_ship.Ability.Detail.ATK + cur_ship.Bomb.Detail.ATK + cur_ship.Weapon.Detail.ATK;
			
			// 전투력
			QDataUIText data_ui = QGameDataMgr.Get.FindUIText( eUIText.MSG_FightingMainCapacity );
			if(data_ui != null)
				Script = string.Format(data_ui.Context, Capacity);
			
			// 세일중이라면..
			SaleInfo saleInfo = playerInfo.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.MainBuy, cur_ship.Id);
			if(saleInfo != null)
			{
				SaleIcon._IsVisible = true;
				SaleIcon._SalePersent = saleInfo.GetSaleRate();
			}
						
			//! 비행기 잠금 상태이면 : 비행기를 구매가능 한건지, 상위 비행기를 구매해서 비행기가 변경또는 업그레이드가 필요한 상태인지 체크
			if( planeItem._IsLock == true )
			{
				if( cur_ship.Detail.BuyType == BUY_TYPE.InLegion || cur_ship.Detail.BuyType == BUY_TYPE.Invite )
				{
					buttonType = Event_BuyAndUpgrade.BuyAndUpgrade.Type_BuyDisable;
					
					PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.eLevel, cur_ship.Detail.BuyScript, BUY_TYPE.None ) ;
					BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.eLevel, cur_ship.Detail.BuyScript, BUY_TYPE.None ) ;
				}
				else if( cur_ship.Detail.Step != (int)CLASS_UPGRADE_STEP.eFirst &&
					 cur_ship.Detail.BasePlaneID != cur_ship.Id )
				{					
					// A missing base plane returns before the button and panels are set.
					MainShipInfo findShip = playerInfo.Inventory.FindMainShipByDataId( cur_ship.Detail.BasePlaneID );
					
					if( null == findShip )
						return;
					
					buttonType = (findShip.IsMaxLevel == true) ? Event_BuyAndUpgrade.BuyAndUpgrade.Type_ClassUpgrade : Event_BuyAndUpgrade.BuyAndUpgrade.Type_BuyDisable;
					
					if( true == findShip.IsMaxLevel )
					{
						// Already bought: the button is hidden (eNone) and the buy script is shown
						// instead of a price.
						if( true == cur_ship.IsBuy )
						{
							buttonType = Event_BuyAndUpgrade.BuyAndUpgrade.eNone;
							PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.eScript, cur_ship.Detail.BuyScript, BUY_TYPE.None ) ;
							BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.eScript, cur_ship.Detail.BuyScript, BUY_TYPE.None ) ;
						}
						else
						{
							// The price is the base plane's MainUp1 sale price, or MainUp2 when
							// this plane is the base's second StepUpPlane, and it is always shown
							// in Core.
							int saleWon = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp1, findShip.Id);
							if(findShip.Detail.StepUpPlane[1] == cur_ship.Detail.PlaneID)
								saleWon = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp2, findShip.Id);

							PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.ePrice, Global.UtilFunction.AddComaString(saleWon), BUY_TYPE.Core ) ;
							BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.ePrice, Global.UtilFunction.AddComaString(saleWon), BUY_TYPE.Core ) ;
						}
					}
					else
					{
						PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.eScript, cur_ship.Detail.BuyScript, BUY_TYPE.None ) ;
						BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.eScript, cur_ship.Detail.BuyScript, BUY_TYPE.None ) ;
					}
				}
				else
				{
					// 베이직 비행기는 업그레이드 하지 않고 있는 상태에서 구매가격을 표시.
					int saleWon = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, cur_ship.Id);
					
					PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.ePrice, Global.UtilFunction.AddComaString(saleWon), cur_ship.Detail.BuyType ) ;
				    BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.ePrice, Global.UtilFunction.AddComaString(saleWon), cur_ship.Detail.BuyType ) ;
				}
			}
			// 비행기 해금상태
			else
			{
				//성능에서 어느비행기가 몇레벨인가를 나타내야한다,
				bool maxLevel = (cur_ship.IsMaxLevel == true && IsNextMainPlane(cur_ship) == true) ? true : false;
				buttonType = maxLevel ? Event_BuyAndUpgrade.BuyAndUpgrade.Type_Disable : Event_BuyAndUpgrade.BuyAndUpgrade.Type_Upgrade;
				
				if(cur_ship.IsMaxLevel == true && IsNextMainPlane(cur_ship) == false)
					buttonType = Event_BuyAndUpgrade.BuyAndUpgrade.Type_ShengJi;
				
				QDataUIText data_uiText = QGameDataMgr.Get.FindUIText( eUIText.MSG_FitMainUpgradeScore );
				// Level text takes the weapon, bomb and ability part levels in that order.
				string StringLevel = string.Format( data_uiText.Context, cur_ship.Weapon.Detail.PartsLevel, cur_ship.Bomb.Detail.PartsLevel, cur_ship.Ability.Detail.PartsLevel );
				
				PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.eLevel, StringLevel, BUY_TYPE.None );
				BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.eLevel, StringLevel, BUY_TYPE.None );
			}
		}
		break;
		
		// 보조기.
		case UI_PLANETYPE.SUBPLANE:
		{
			// The sub branch also requires a current main ship, and returns when there is none.
			MainShipInfo cur_ship = playerInfo.CurrentMainShip;
			if( null == cur_ship )
				return;
			
			SubShipInfo curSub = playerInfo.CurrentSub;
			
			// No sub selected: the button and panels are cleared, and the item at index 0 shows
			// the no-sub title and detail texts.
			if( null == curSub )
			{
				buttonType = Event_BuyAndUpgrade.BuyAndUpgrade.eNone;
				PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.eNone, string.Empty, BUY_TYPE.None ) ;
				BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.eNone, string.Empty, BUY_TYPE.None ) ;
				
				if( planeItem._Index == 0 )
				{
					Title = QGameDataMgr.Get.FindUIText( eUIText.MSG_NoSubPlane ).Context;
					Desc = QGameDataMgr.Get.FindUIText( eUIText.MSG_NoSubPlaneDetail ).Context;
				}
			}
			else
			{
				// Sale
				SaleInfo saleInfo = playerInfo.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.SubBuy, curSub.Id);
				if(saleInfo != null)
				{
					SaleIcon._IsVisible = true;
					SaleIcon._SalePersent = saleInfo.GetSaleRate();
				}
				
				QDataSubAbility data_subAbility = QGameDataMgr.Get.FindSubAbilityData( curSub.Id );
				if( null == data_subAbility )
					return;
				
				Title 	   = data_subAbility.SubName;
				Desc 	   = data_subAbility.Script;
				PlaneClass = data_subAbility.Class;
				// Sub capacity is the sub's base ATK plus its upgrade ATK.
				Capacity  += curSub.Detail.ATK;
				Capacity  += curSub.UpgradeData.ATK;
				
				// 전투력
				QDataUIText data_ui = QGameDataMgr.Get.FindUIText( eUIText.MSG_FightingSubCapacity );
				if(data_ui != null)
					Script = string.Format(data_ui.Context, Capacity);
								
				if( false == planeItem._IsLock )
				{
					// 업그레이드/승급 버튼 하나로 합치면서 구현
					bool maxLevel = (curSub.IsMaxLevel == true && curSub.Detail.StepUPType == STEPUP_TYPE.None) ? true : false;
					buttonType = maxLevel ? Event_BuyAndUpgrade.BuyAndUpgrade.Type_Disable : Event_BuyAndUpgrade.BuyAndUpgrade.Type_Upgrade;
					
					if( curSub.IsMaxLevel == true && curSub.Detail.StepUPType != STEPUP_TYPE.None )
						buttonType = Event_BuyAndUpgrade.BuyAndUpgrade.Type_ShengJi;
					
					QDataUIText data_uiText = QGameDataMgr.Get.FindUIText( eUIText.MSG_FitSubpgradeScore );
					string StringLevel = string.Format( data_uiText.Context, curSub.UpgradeData.Level );
					
					PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.eLevel, StringLevel, BUY_TYPE.None ) ;
					BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.eLevel, StringLevel, BUY_TYPE.None ) ;
				}
				else
				{
					// A locked sub shows its SubBuy sale price in the currency of its own BuyType.
					int saleWon = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubBuy, curSub.Id);
					
					PriceAndLevelPanel.SetPanelState( MainPriceAndLevelPanel.ePanelState.ePrice, Global.UtilFunction.AddComaString(saleWon), curSub.Detail.BuyType ) ;
					BuyAndLevelPanel.SetPanelState( MainBuyAndLevelPanel.ePanelState.ePrice, Global.UtilFunction.AddComaString(saleWon), curSub.Detail.BuyType ) ;
				}
			}
		}
		break;
		
		}
		
		NGUITools.SetActive(BtnNext, nextActive);
		NGUITools.SetActive(BtnPrev, next_Prev_Active);
		
		// 업그레이드/승급 버튼 하나로 합치면서 구현
		UpgradeAndBuyButton._ButtonType = buttonType;
		
		// On the home page the name panel is filled by SetHomePageInfo instead.
		if(IsInHomePage == false)
			NamePanel.SetName(Script, Title, Desc, PlaneClass, SPAbility);
		
		if(IsInHomePage == true)
		{
			// The home page refreshes the whole 3D scene; the hangar updates only the model for
			// the centred type.
			plane3D.UpdatePlane();
		}
		else
		{
			switch( planeItem._PlaneType )
			{
			/// 메이플레인
			case UI_PLANETYPE.MAINPLANE:
				plane3D.UpdateMainPlane( Global.PlayerInfo.CurrentMainShip );
				break;
				
				// 보조기.
			case UI_PLANETYPE.SUBPLANE:
				plane3D.UpdateSubPlane( Global.PlayerInfo.CurrentSub );
				break;
			}
		}
	}

	/// <summary>
	/// Returns the centred item of the visible grid, or null for any other view type.
	/// </summary>
	public GameObject GetCenterItem()
	{
		switch( _ViewType )
		{
		case UI_PLANETYPE.MAINPLANE:
			return MainGrid.GetComponent<PlaneItemGrid>().GetCenterItem();
		case UI_PLANETYPE.SUBPLANE:
			return SubGrid.GetComponent<SubPlaneItemGrid>().GetCenterItem();
		}
		return null;
	}

	//Recenter Grid
	public GameObject GetCenterItemRecenter()
	{
		switch( _ViewType )
		{
	case UI_PLANETYPE.MAINPLANE:
		return MainGrid.GetComponent<PlaneItemGrid>().GetCenterItemRecenter();
	case UI_PLANETYPE.SUBPLANE:
		return SubGrid.GetComponent<SubPlaneItemGrid>().GetCenterItemRecenter();
		}
		return null;
	}

	/// <summary>
	/// Message box callback: closes the main upgrade panel only when OK was chosen.
	/// </summary>
	public void RecvMainPanelOff( bool isOk )
	{
		if( true == isOk )
			MainUpgradePanelOnOff( false );
	}

	/// <summary>
	/// Message box callback: closes the sub upgrade panel only when OK was chosen.
	/// </summary>
	public void RecvSubPanelOff( bool isOk )
	{
		if( true == isOk )
			SubUpgradePanelOnOff(false);
	}

	/// <summary>
	/// Shows or hides the main upgrade panel; it does nothing when the PartsUpgradePanel component
	/// is missing.
	/// </summary>
	public void MainUpgradePanelOnOff( bool isVisible )
	{
		PartsUpgradePanel panel = UpgradePanel.GetComponent<PartsUpgradePanel>();
		if(null != panel)
			panel._IsVisible = isVisible;
	}
	
	/// <summary>
	/// Shows or hides the sub upgrade panel; it does nothing when the SubPartsUpgradePanel
	/// component is missing.
	/// </summary>
	public void SubUpgradePanelOnOff( bool isVisible )
	{
		SubPartsUpgradePanel panel = SubUpgradePanel.GetComponent<SubPartsUpgradePanel>();
		if(null != panel)
			panel._IsVisible = isVisible;
	}

	// 구매 & 업그레이드
	void EventUpgradeAndBuy()
	{
		if(UpgradeAndBuyButton == null)
			return;
		
		switch( UpgradeAndBuyButton._ButtonType )
		{
		case Event_BuyAndUpgrade.BuyAndUpgrade.Type_Buy:
			BuyPlane();
			break;
			
		case Event_BuyAndUpgrade.BuyAndUpgrade.Type_Upgrade:
		{
			switch( _ViewType )
			{
			case UI_PLANETYPE.MAINPLANE:
				SkyNet.Track_UI_Click_Event("MainshipUpgrade");
				break;
			case UI_PLANETYPE.SUBPLANE:
				SkyNet.Track_UI_Click_Event("SubshipUpgrade");
				break;
			}
			
			UpdateUpgradePanel();
			UpgradeVisiblePanel( true );
		}
		break;

		case Event_BuyAndUpgrade.BuyAndUpgrade.Type_ClassUpgrade:
			ClassUpgradeEvent();
			break;

		case Event_BuyAndUpgrade.BuyAndUpgrade.Type_ShengJi:
		{
			switch( _ViewType )
			{
			case UI_PLANETYPE.MAINPLANE:
				SkyNet.Track_UI_Click_Event("MainshipShengJi");
				break;
			case UI_PLANETYPE.SUBPLANE:
				SkyNet.Track_UI_Click_Event("SubshipShengJi");
				break;
			}
			
			UpdateUpgradePanel();
			UpgradeVisiblePanel( true );
		}
		break;
		}
	}
	
	/// <summary>
	/// Opens the parts management panel.
	/// </summary>
	void EventPartsEquip()
	{
		PartsManagePanel.GetComponent<PanelPartsManage>()._IsVisible = true;
	}

	// 그 다음 단계를 완성해서 업그레이드 할 수 있는지 체크해보기

	public bool IsNextMainPlane( MainShipInfo ship )
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return false;
		
		bool maxLevel = false;
	
		if(ship.Detail.StepUPType[0] == 0 && ship.Detail.StepUPType[1] == 0) // 업그레이드를 할수 없다..
		{
			return true;
		}
		else if(ship.Detail.StepUPType[0] != 0 && ship.Detail.StepUPType[1] != 0) // 업그레이드를 할수 있다
		{
			bool first = IsFindMainPlane(ship.Detail.StepUpPlane[0]);
	    	bool second = IsFindMainPlane(ship.Detail.StepUpPlane[1]);
			
			if( first == true && second == true)
			{
				maxLevel = true;
			}
			else if(first == false || second == false)
			{
				maxLevel = false;
			}
		}
		
		return maxLevel;
	}
	
	// 업그레이드 단계를 체크
    private bool IsFindMainPlane(int nextPlaneID)
    {
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null != playerInfo )
		{
	        MainShipInfo findShip = playerInfo.Inventory.FindMainShipByDataId( nextPlaneID );
	
	        QDataPlaneAbility data_nextPlaneAbility = QGameDataMgr.Get.FindPlaneAbilityData(nextPlaneID);
	        
	        if( null == data_nextPlaneAbility )
	        {
	            Debug.LogWarning("not find PlaneData");
	        }
	
	        if(null != findShip )
	        {
				return (findShip.IsLocked == false ) ? true : false;
	        }
	        else
	        {
				return (null == findShip ) ? false : true;
	        }
		}
		
		return false;
    }
	
	/// <summary>
	/// Completion callback after a crystal package bought for a main plane. It chooses message 11
	/// or 97 by BuyType, overwrites its Context with fixed text, formats it with the plane name and
	/// MainBuy sale price, and asks for confirmation; OK goes to ReveMainPlane.
	/// </summary>
	void BuyCrystalFinsh_AndToBuyPlane()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return;
		
		MainShipInfo CurShip = playerInfo.CurrentMainShip;
        SkyNet.Track_UI_Click_Event("MainshipBuy");
			
		if( null == CurShip )
			return;
	
			
		QDataMessage data_message = null;
		
		if(CurShip.Detail.BuyType == BUY_TYPE.Core)
			data_message = QGameDataMgr.Get.FindMessage( 11 );
		else if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
			data_message = QGameDataMgr.Get.FindMessage( 97 );
		
		if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
			data_message.Context = "钻石购买成功，是否继续进行购买？";
		else if(CurShip.Detail.BuyType == BUY_TYPE.Core)
			data_message.Context = "金币不足，是否扣除" + Crystal_Need.ToString() + "钻石来完成购买？";
		
		if( null != data_message )
		{
			int sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, CurShip.Id);
			string strMessage = string.Format( data_message.Context, CurShip.Detail.PlaneName, Global.UtilFunction.AddComaString(sale) );
			MessageBox.SendMsg( strMessage, CommonMessageBox.MessageType.Message_OK_NO, ReveMainPlane );
		}	
	}
	/// <summary>
	/// Sub-plane counterpart of BuyCrystalFinsh_AndToBuyPlane: it formats with SubName and the
	/// SubBuy price, and OK goes to ReveSubPlane.
	/// </summary>
	void BuyCrystalFinsh_AndToBuySubPlane()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return;
		
		SubShipInfo CurShip = playerInfo.CurrentSub;
			
		if( null == CurShip )
			return;
			
		SkyNet.Track_UI_Click_Event("SubshipBuy");
		
		QDataMessage data_message = null;
		
		if(CurShip.Detail.BuyType == BUY_TYPE.Core)
			data_message = QGameDataMgr.Get.FindMessage( 11 );
		else if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
			data_message = QGameDataMgr.Get.FindMessage( 97 );
		
		if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
			data_message.Context = "钻石购买成功，是否继续进行购买？";
		else if(CurShip.Detail.BuyType == BUY_TYPE.Core)
			data_message.Context = "金币不足，是否额外扣除" + Crystal_Need.ToString() + "钻石来完成购买？";
		
		if( null != data_message )
		{
			int sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubBuy, CurShip.Id);
			string strMessage = string.Format( data_message.Context, CurShip.Detail.SubName, Global.UtilFunction.AddComaString(sale) );
			MessageBox.SendMsg( strMessage, CommonMessageBox.MessageType.Message_OK_NO, ReveSubPlane );
		}	
	}

	// 해당 물건이 Type에 맞는 재화를 더해도 결재가 안될 때..
	private bool If_BuyTheMaxCrystal_IsNotCanBuyItem(int _Temp_Crystal_Need)
	{
		QDataBilling TempTargetBilling_03 = QGameDataMgr.Get.FindBilling(3);
		int TargetBuyPrice = 0;
		
		if(Global.PlayerInfo.FirstBuy_MaxCrystal == false)
			TargetBuyPrice = TempTargetBilling_03.FirstBuy;
		else if(Global.PlayerInfo.FirstBuy_MaxCrystal == true && Global.PlayerInfo.Nov_DisCount_Crystal == false)
			TargetBuyPrice = TempTargetBilling_03.Nov_DisCount;
		else
			TargetBuyPrice = TempTargetBilling_03.Cash;
		
		if(TargetBuyPrice < _Temp_Crystal_Need)
            return false;
        
		return true;
	}

	/// <summary>
	/// Purchase entry point for the centred item. The type is read from the grid item, not from
	/// ViewType. A sufficient balance buys at once; a Core shortfall goes through Core-to-Crystal
	/// conversion, and a Crystal shortfall goes through a package purchase.
	/// </summary>
	void BuyPlane()
	{
		GameObject centerObj = GetCenterItem();
		
		if(null == centerObj)
			return;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if(null == playerInfo)
			return;
		
		PlaneItemUI planeItem = centerObj.GetComponent<PlaneItemUI>();
			
		if(planeItem._PlaneType == UI_PLANETYPE.MAINPLANE)
		{
			MainShipInfo CurShip = playerInfo.CurrentMainShip;
			int Sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, CurShip.Id);
			
			if(CurShip.Detail.BuyType == BUY_TYPE.Core)
			{
				if(Global.PlayerInfo.Core >= Sale)
				{
					Crystal_Need = 0;
					Gold_Need = 0;
					
					ReveMainPlane(true);
				}
				else
				{
					// Core is rounded down to a multiple of 100 and the rest of the price is
					// converted at 100 Core per crystal. With Core 1,250 and price 3,000: 1,250 /
					// 100 = 12, times 100 = 1,200, Gold_Need = 1,800 and Crystal_Need = 18.
					int x2 = Global.PlayerInfo.Core / 100;
					int x3 = x2 * 100;
					
					Gold_Need = Sale - x3; // This is core
					Crystal_Need = Gold_Need / 100; // This is crystal
					FastBuy_Plane_UseCore(Crystal_Need, true);
				}
			}
			else if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
			{
				if(Global.PlayerInfo.Crystal >= Sale)
				{
					Crystal_Need = 0;
					Gold_Need = 0;
					
					ReveMainPlane(true);
				}
				else
				{
					// Crystal shortfall; for example, a price of 300 with 120 crystals needs 180
					// more from a package.
					int Crystal = Sale - Global.PlayerInfo.Crystal;
					
					FastBuy_Plane(Crystal);
				}
			}
		}
		else if(planeItem._PlaneType == UI_PLANETYPE.SUBPLANE)
		{
			SubShipInfo CurShip = playerInfo.CurrentSub;
			
			if(null == CurShip)
				return;
			
			int Sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubBuy, CurShip.Id);
			
			// Gold
			if(CurShip.Detail.BuyType == BUY_TYPE.Core)
			{
				if(Global.PlayerInfo.Core >= Sale)
				{
					Crystal_Need = 0;
					Gold_Need = 0;
					
					ReveSubPlane(true);
				}
				else
				{
					// Same conversion as for the main plane, with FastBuy_Plane_UseCore told it is
					// a sub (false).
					int x2 = Global.PlayerInfo.Core / 100;
					int x3 = x2 * 100;
					
					Gold_Need = Sale - x3; // This is core
					Crystal_Need = Gold_Need / 100; // This is crystal
					FastBuy_Plane_UseCore(Crystal_Need, false);
				}
			}
			else if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
			{
				if(Global.PlayerInfo.Crystal >= Sale)
				{
					Crystal_Need = 0;
					Gold_Need = 0;
					
					ReveSubPlane(true);
				}
				else
				{
					int Crystal = Sale - Global.PlayerInfo.Crystal;
					FastBuy_SubPlane(Crystal);
				}
			}
		}
	}
	
	/// <summary>
	/// Handles a Core shortfall already expressed in crystals. If the player has that many
	/// crystals, it asks to deduct them, and OK goes to the _Core callback that applies the
	/// conversion. Otherwise it buys the remaining crystals through a package. For example, with a
	/// need of 18 and 5 crystals held, 13 are bought.
	/// </summary>
	private void FastBuy_Plane_UseCore(int NeedCrystal, bool _IsBuyPlane)
	{
		// Gold가 부족하면 결재하기
		if(Global.PlayerInfo.Crystal >= NeedCrystal)
		{
			PlayerInfo playerInfo = Global.PlayerInfo;
		
			if(null == playerInfo)
				return;
				
			if(_IsBuyPlane == true)
			{
				MainShipInfo CurShip = playerInfo.CurrentMainShip;
				
				SkyNet.Track_UI_Click_Event("MainshipBuy");
				
				if(null == CurShip)
					return;
				
					
				QDataMessage data_message = null;
				
				if(CurShip.Detail.BuyType == BUY_TYPE.Core)
					data_message = QGameDataMgr.Get.FindMessage( 11 );
				else if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
					data_message = QGameDataMgr.Get.FindMessage( 97 );
				
				if(CurShip.Detail.BuyType == BUY_TYPE.Core)
					data_message.Context = "金币不足，是否额外扣除" + NeedCrystal.ToString() + "钻石来完成购买？";
				
				if( null != data_message )
				{
					int sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, CurShip.Id);
					// The displayed amount is the crystal count, not the sale price computed on
					// the line above.
					string strMessage = string.Format( data_message.Context, CurShip.Detail.PlaneName, Global.UtilFunction.AddComaString((float)NeedCrystal) );
					MessageBox.SendMsg( strMessage, CommonMessageBox.MessageType.Message_OK_NO, ReveMainPlane_Core );
				}
			}
			else
			{
				SubShipInfo CurShip = playerInfo.CurrentSub;
				
				if( null == CurShip )
					return;
				
					
				QDataMessage data_message = null;
				
				if(CurShip.Detail.BuyType == BUY_TYPE.Core)
					data_message = QGameDataMgr.Get.FindMessage( 11 );
				else if(CurShip.Detail.BuyType == BUY_TYPE.Crystal)
					data_message = QGameDataMgr.Get.FindMessage( 97 );
				
				if(CurShip.Detail.BuyType == BUY_TYPE.Core)
					data_message.Context = "金币不足，是否额外扣除" + NeedCrystal.ToString() + "钻石来完成购买？";
				
				if( null != data_message )
				{
					int sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, CurShip.Id);
					string strMessage = string.Format( data_message.Context, CurShip.Detail.SubName, Global.UtilFunction.AddComaString((float)NeedCrystal) );
					MessageBox.SendMsg( strMessage, CommonMessageBox.MessageType.Message_OK_NO, ReveSubPlane_Core );
				}
			}
		}
		else
		{
			// Only the crystals the player still lacks go to the package flow; Gold_Need and
			// Crystal_Need keep their values for the completion callbacks.
			int crystal = NeedCrystal - Global.PlayerInfo.Crystal;
			
			if(_IsBuyPlane == true)
				FastBuy_Plane(crystal);
			else
				FastBuy_SubPlane(crystal);
		}
	}
	
	/// <summary>
	/// Picks the smallest crystal package that covers the need and starts its purchase, with
	/// BuyCrystalFinsh_AndToBuyPlane as the callback. Billings 1, 2 and 3 are tried in order, each
	/// by its Cash value first and then by its FirstBuy value while that first purchase is unused;
	/// billing 3 also tries Nov_DisCount. If nothing matches, no purchase starts. For example, with
	/// billing 1 Cash 60, billing 2 Cash 300, a need of 100 and billing 1's first buy used, billing
	/// 2 is chosen.
	/// </summary>
	private void FastBuy_Plane(int NeedCrystal)
	{
		bool Is_IAPSetting = If_BuyTheMaxCrystal_IsNotCanBuyItem(NeedCrystal);
		// When even billing 3 cannot cover the need, a failure message with code 724 is shown
		// instead; a need of 0 picks the second text.
		if(Is_IAPSetting == false)
		{
			if(NeedCrystal != 0)
            {
                QUseNetworkHelper.Get.res_fail_Money(724.ToString(), "钻石不足!");
                return;
            }
            else
            {
                QUseNetworkHelper.Get.res_fail_Money(724.ToString(), "金币不足");
                return;
            }
		}
		
		QDataBilling TargetBilling = null;
		
		TargetBilling = QGameDataMgr.Get.FindBilling(1);
		if(NeedCrystal <= TargetBilling.Cash)
			CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[0], 1, true, BuyCrystalFinsh_AndToBuyPlane);
		else
		{
			if(Global.PlayerInfo.FirstBuy_MinCrystal == false && NeedCrystal <= TargetBilling.FirstBuy)
			{
				CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[0], 1, true, BuyCrystalFinsh_AndToBuyPlane);
			}
			else
			{
				TargetBilling = QGameDataMgr.Get.FindBilling(2);
				if(NeedCrystal <= TargetBilling.Cash)
				{
					CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[1], 2, true, BuyCrystalFinsh_AndToBuyPlane);
				}
				else
				{
					if(Global.PlayerInfo.FirstBuy_MidCrystal == false && NeedCrystal <= TargetBilling.FirstBuy)
					{
						CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[1], 2, true, BuyCrystalFinsh_AndToBuyPlane);
					}
					else
					{
						TargetBilling = QGameDataMgr.Get.FindBilling(3);
						if(NeedCrystal <= TargetBilling.Cash)
						{
							CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[2], 3, true, BuyCrystalFinsh_AndToBuyPlane);
						}						
						else
						{
							if(Global.PlayerInfo.FirstBuy_MaxCrystal == false && NeedCrystal <= TargetBilling.FirstBuy)
							{
								CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[2], 3, true, BuyCrystalFinsh_AndToBuyPlane);
							}
							else
							{
								if(Global.PlayerInfo.Nov_DisCount_Crystal == false && NeedCrystal <= TargetBilling.Nov_DisCount)
								{
									CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[2], 3, true, BuyCrystalFinsh_AndToBuyPlane);
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Same package selection as FastBuy_Plane, finishing with BuyCrystalFinsh_AndToBuySubPlane.
	/// </summary>
	private void FastBuy_SubPlane(int NeedCrystal)
	{
		bool Is_IAPSetting = If_BuyTheMaxCrystal_IsNotCanBuyItem(NeedCrystal);
		if(Is_IAPSetting == false)
		{
			if(NeedCrystal != 0)
            {
                QUseNetworkHelper.Get.res_fail_Money(724.ToString(), "钻石不足!");
                return;
            }
            else
            {
                QUseNetworkHelper.Get.res_fail_Money(724.ToString(), "金币不足");
                return;
            }
		}
		
		QDataBilling TargetBilling = null;
		
		TargetBilling = QGameDataMgr.Get.FindBilling(1);
		if(NeedCrystal <= TargetBilling.Cash)
			CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[0], 1, true, BuyCrystalFinsh_AndToBuySubPlane);
		else
		{
			if(Global.PlayerInfo.FirstBuy_MinCrystal == false && NeedCrystal <= TargetBilling.FirstBuy)
			{
				CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[0], 1, true, BuyCrystalFinsh_AndToBuySubPlane);
			}
			else
			{
				TargetBilling = QGameDataMgr.Get.FindBilling(2);
				if(NeedCrystal <= TargetBilling.Cash)
				{
					CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[1], 2, true, BuyCrystalFinsh_AndToBuySubPlane);
				}
				else
				{
					if(Global.PlayerInfo.FirstBuy_MidCrystal == false && NeedCrystal <= TargetBilling.FirstBuy)
					{
						CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[1], 2, true, BuyCrystalFinsh_AndToBuySubPlane);
					}
					else
					{
						TargetBilling = QGameDataMgr.Get.FindBilling(3);
						if(NeedCrystal <= TargetBilling.Cash)
						{
							CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[2], 3, true, BuyCrystalFinsh_AndToBuySubPlane);
						}						
						else
						{
							if(Global.PlayerInfo.FirstBuy_MaxCrystal == false && NeedCrystal <= TargetBilling.FirstBuy)
							{
								CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[2], 3, true, BuyCrystalFinsh_AndToBuySubPlane);
							}
							else
							{
								if(Global.PlayerInfo.Nov_DisCount_Crystal == false && NeedCrystal <= TargetBilling.Nov_DisCount)
								{
									CS_ShopItemBuy.Click_OBJ(FastPayment_Checkbox[2], 3, true, BuyCrystalFinsh_AndToBuySubPlane);
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// OK callback for a Core purchase topped up with crystals. It adds Gold_Need to Core,
	/// subtracts Crystal_Need from Crystal, saves local info, resets both amounts, and sends
	/// REQ_UNLOCK_MAIN for the current ship's Idx. A cancel returns at once and leaves the amounts
	/// as they are.
	/// </summary>
	void ReveMainPlane_Core(bool isOk)
	{
		if(isOk == false)
			return;
		
		Global.PlayerInfo.Core = Global.PlayerInfo.Core + Gold_Need;
		Global.PlayerInfo.Crystal = Global.PlayerInfo.Crystal - Crystal_Need;
		Global.PlayerInfo.UpdateLocalInfo();
		Gold_Need = 0;
		Crystal_Need = 0;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return;

		MainShipInfo ship = playerInfo.CurrentMainShip;
		if( null == ship ) 
			return;
		
		REQ_UNLOCK_MAIN reqFlightMaintance = new REQ_UNLOCK_MAIN();
		reqFlightMaintance.userid = playerInfo.UserID;
		reqFlightMaintance.accesstoken = Global.AccountInfo.AccessToken;
		reqFlightMaintance.flight_idx = ship.Idx;
		QUseNetworkHelper.Get.SendUnlockMain( reqFlightMaintance );
	}
	
	/// <summary>
	/// Sub counterpart of ReveMainPlane_Core, sending REQ_UNLOCK_SUB for the current sub's Idx.
	/// </summary>
	void ReveSubPlane_Core(bool isOk)
	{
		if(isOk == false)
			return;
		
		Global.PlayerInfo.Core = Global.PlayerInfo.Core + Gold_Need;
		Global.PlayerInfo.Crystal = Global.PlayerInfo.Crystal - Crystal_Need;
		
		Global.PlayerInfo.UpdateLocalInfo();
		Gold_Need = 0;
		Crystal_Need = 0;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return;

		SubShipInfo ship = playerInfo.CurrentSub;
		if( null == ship ) 
			return;
		
		REQ_UNLOCK_SUB reqFlight = new REQ_UNLOCK_SUB();
		reqFlight.userid = playerInfo.UserID;
		reqFlight.accesstoken = Global.AccountInfo.AccessToken;
		reqFlight.flight_idx = ship.Idx;
		QUseNetworkHelper.Get.SendUnlockSub( reqFlight );
	}
	
	/// <summary>
	/// Confirms an outright main-plane purchase. A cancel resets both amounts. On OK, a pending
	/// conversion, such as one left from a Core price paid after a package purchase, is applied
	/// first, and then REQ_UNLOCK_MAIN is sent.
	/// </summary>
	void ReveMainPlane(bool isOk)
	{	
		if( false == isOk )
		{
			Gold_Need = 0;
			Crystal_Need = 0;
			return;
		}
		
		if(Gold_Need != 0)
		{
			Global.PlayerInfo.Core = Global.PlayerInfo.Core + Gold_Need;
			Global.PlayerInfo.Crystal = Global.PlayerInfo.Crystal - Crystal_Need;
			Global.PlayerInfo.UpdateLocalInfo();
			Gold_Need = 0;
			Crystal_Need = 0;
		}
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return;
			

		MainShipInfo ship = playerInfo.CurrentMainShip;
		if( null == ship ) 
			return;
		
		REQ_UNLOCK_MAIN reqFlightMaintance = new REQ_UNLOCK_MAIN();
		reqFlightMaintance.userid           		= playerInfo.UserID;
		reqFlightMaintance.accesstoken      		= Global.AccountInfo.AccessToken;
		reqFlightMaintance.flight_idx       		= ship.Idx;
		QUseNetworkHelper.Get.SendUnlockMain( reqFlightMaintance );
	}

	/// <summary>
	/// Sub counterpart of ReveMainPlane, sending REQ_UNLOCK_SUB.
	/// </summary>
	void ReveSubPlane(bool isOk)
	{	
		if( false == isOk )
		{
			Gold_Need = 0;
			Crystal_Need = 0;
			
			return;
		}
		
		if(Gold_Need != 0)
		{
			Global.PlayerInfo.Core = Global.PlayerInfo.Core + Gold_Need;
			Global.PlayerInfo.Crystal = Global.PlayerInfo.Crystal - Crystal_Need;
			
			Global.PlayerInfo.UpdateLocalInfo();
			Gold_Need = 0;
			Crystal_Need = 0;
		}
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return;
		
		SubShipInfo ship = playerInfo.CurrentSub;
		if( null == ship )
			return;
		
		REQ_UNLOCK_SUB reqFlight = new REQ_UNLOCK_SUB();
		reqFlight.userid            = playerInfo.UserID;
		reqFlight.accesstoken       = Global.AccountInfo.AccessToken;
		reqFlight.flight_idx        = ship.Idx;
		
		QUseNetworkHelper.Get.SendUnlockSub( reqFlight );
	}
	
	/// <summary>
	/// Message box callback that opens the crystal shop panel on OK.
	/// </summary>
	void RecvGoCrystalPanel( bool isOk )
	{
		if( isOk == true )
		{
			OpenBuyPanel( CommonBottomMenu.EventType.Event_CrystalBuy );
		}
	}
	
	/// <summary>
	/// Message box callback that opens the Core shop panel on OK.
	/// </summary>
	void RecvGoCorePanel( bool isOk )
	{
		if( isOk == true )
		{
			OpenBuyPanel( CommonBottomMenu.EventType.Event_CoreBuy );
		}
	}
	
	/// <summary>
	/// Routes to the bottom menu's click handler; nothing happens if the prefab is not found in the
	/// lobby.
	/// </summary>
	void OpenBuyPanel(CommonBottomMenu.EventType type)
	{
		GameObject bottomMenu = Global.UtilFunction.GetChild_AtLobby("CommonBottomMenuPrefab");
		if( null != bottomMenu ) 
			bottomMenu.GetComponent<CommonBottomMenu>().OnClickEvent( type );
	}
	
	/// <summary>
	/// Chooses the popup message for the centred item. Unlocked items get index 0, which hides the
	/// popup. Locked items get 57, and a locked main plane with Invite or InLegion gets 58 or 59.
	/// If the main plane's ability data is missing, it returns with the popup left as it was.
	/// </summary>
	void UpdatePopUpScript()
	{
		GameObject centerItem = GetCenterItem();
			
		if( null == centerItem )
			return;
		
		PlaneItemUI planeItem = centerItem.GetComponent<PlaneItemUI>();
		
		int index = 0;
		
		if( planeItem._IsLock == true )
		{
			index = 57;
			if( planeItem._PlaneType == UI_PLANETYPE.MAINPLANE )
			{
				QDataPlaneAbility data_mainPlane = QGameDataMgr.Get.FindPlaneAbilityData( planeItem._ItemID );
				if(null == data_mainPlane)
					return;
				switch(data_mainPlane.BuyType)
				{
				case BUY_TYPE.Invite:
						index = 58;
					break;
				case BUY_TYPE.InLegion:
						index = 59;
					break;
				}
			}
		}

		bool state = (index == 0) ? false : true;
		NGUITools.SetActive( PopUpScript, state );

		if( null != PopUpScript && state )
		{
			QDataMessage data_message = QGameDataMgr.Get.FindMessage(index);
			if( data_message != null )
			{
				UILabel popUp_Label = PopUpScript.transform.FindChild("Label_Script").GetComponent<UILabel>();
				popUp_Label.text = data_message.Context;
			}
		}
	}
	
	/// <summary>
	/// Reassigning the view type reruns the grid refresh and UpdateUI, and then both upgrade panels
	/// are closed.
	/// </summary>
	public void OnBackSceneEvent()
	{
		_ViewType = ViewType;
		SubUpgradePanelOnOff( false );
		MainUpgradePanelOnOff( false );
	}
	
	/// <summary>
	/// Plays the part effect on the main upgrade panel; it does nothing when the panel is
	/// unassigned.
	/// </summary>
	public void OnPlayUpgradeMainEffect( ListItem_Upgrade.UI_UPGRADE_PARTS type )
	{
		if( null == UpgradePanel )
			return;
		
		UpgradePanel.GetComponent<PartsUpgradePanel>().OnPlayEffect( type );
	}
	/// <summary>
	/// Plays the effect on the sub upgrade panel; it does nothing when the panel is unassigned.
	/// </summary>
	public void OnPlayUpgradeSubEffect()
	{
		if( null == SubUpgradePanel )
			return;
		
		SubUpgradePanel.GetComponent<SubPartsUpgradePanel>().OnPlayEffect();
	}
	
	/// <summary>
	/// Rebuilds the upgrade panel for the centred item's type, filling both the parts list and the
	/// class upgrade item. Only UpgradePanel is null-checked, including on the sub path.
	/// </summary>
	public void UpdateUpgradePanel()
	{
		if( null == UpgradePanel )
			return;
		
		if( null == GetCenterItem() )
			return;
		
		PlaneItemUI planeItem = GetCenterItem().GetComponent<PlaneItemUI>();
		
		if( null == planeItem )
			return;
				
		switch( planeItem._PlaneType )
		{
		case UI_PLANETYPE.MAINPLANE:
			UpgradePanel.GetComponent<PartsUpgradePanel>().CreateMainItem();
			UpgradePanel.GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();
			break;
	
		case UI_PLANETYPE.SUBPLANE:
			SubUpgradePanel.GetComponent<SubPartsUpgradePanel>().CreateSubItem();
			SubUpgradePanel.GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();
			break;
		}
	}
	
	/// <summary>
	/// Shows or hides the upgrade panel matching the centred item's type, with the same guards as
	/// UpdateUpgradePanel.
	/// </summary>
	public void UpgradeVisiblePanel(bool isVisible)
	{	
		if( null == UpgradePanel )
			return;
		
		if( null == GetCenterItem() )
			return;
		
		PlaneItemUI planeItem = GetCenterItem().GetComponent<PlaneItemUI>();
		
		if( null == planeItem )
			return;
		
		switch( planeItem._PlaneType )
		{
		case UI_PLANETYPE.MAINPLANE:
			UpgradePanel.GetComponent<PartsUpgradePanel>()._IsVisible = isVisible;
			break;
	
		case UI_PLANETYPE.SUBPLANE:
			SubUpgradePanel.GetComponent<SubPartsUpgradePanel>()._IsVisible = isVisible;
			break;
		}
	}

	/// <summary>
	/// Button handler: only a target named "Button_Next" means forward, and any other name moves
	/// back.
	/// </summary>
	public void OnEventChange( GameObject target )
	{
		bool next = (target.name == "Button_Next") ? true : false;
		OnChangeNext(next);
	}

	/// <summary>
	/// Tween callback that runs after the move-out. The grid steps in the stored direction and the
	/// plane moves in from the opposite side, so a "next" that left toward +x enters from -x.
	/// </summary>
	public void OnChangeMainSubPlane( UITweener tweener )
	{
		bool next = isNextGlobal;
		
		PlaneItemUI planeItem = GetCenterItem().GetComponent<PlaneItemUI>();
		
		if( null == planeItem )
			return;
		
		switch( planeItem._PlaneType )
		{
		case UI_PLANETYPE.MAINPLANE:
			MainGrid.GetComponent<PlaneItemGrid>().MoveNextPlane( next );
			break;
		case UI_PLANETYPE.SUBPLANE:
			SubGrid.GetComponent<SubPlaneItemGrid>().MoveNextPlane( next );
			break;
		}
		
		if( isNextGlobal )
			plane3D.OnPlaneMoveIn( fChangePlaneTime, - fChangePlanePos_x );
		else
			plane3D.OnPlaneMoveIn( fChangePlaneTime, fChangePlanePos_x );
	}
	
	/// <summary>
	/// Tween end callback: it releases the click lock and restarts shooting on the model for the
	/// current view.
	/// </summary>
	public void ActiveShotting( UITweener tweener )
	{
		isChangePlaneClick = false;

		switch( ViewType )
		{
		case UI_PLANETYPE.MAINPLANE:
			plane3D.OnChangeMainShooting( true );
			break;
		case UI_PLANETYPE.SUBPLANE:
			plane3D.OnChangeSubShooting( true );
			break;
		}
	}

	// 버튼 클릭 이벤트
	public void OnChangeNext( bool isNext )
	{
		if( isChangePlaneClick == true )
			return;

		isChangePlaneClick = true;

		if( null == GetCenterItem() )
			GetCenterItemRecenter();
		
		isNextGlobal = isNext;
		
		if( isNextGlobal )
			plane3D.OnPlaneMoveOut( fChangePlaneTime, fChangePlanePos_x );
		else
			plane3D.OnPlaneMoveOut( fChangePlaneTime, -fChangePlanePos_x );
		
		int findShipIdx = -1;
		
		switch( ViewType )
		{
		case UI_PLANETYPE.MAINPLANE:
			// The grid returns the next ship's Idx, and the inventory lookup by Idx may return
			// null, in which case the background sprite stays unchanged.
			findShipIdx = MainGrid.GetComponent<PlaneItemGrid>().FindNextPlaneIdx( isNextGlobal );
			MainShipInfo MainShip = Global.PlayerInfo.Inventory.FindMainShip(findShipIdx);
			if(MainShip != null)
				m_Panel_Shadow._NewSpriteName = MainShip.Detail.BGIcon_Resource;
			break;
		case UI_PLANETYPE.SUBPLANE:
			findShipIdx = SubGrid.GetComponent<SubPlaneItemGrid>().GetNextPlaneIdx( isNextGlobal );
			SubShipInfo SubShip = Global.PlayerInfo.Inventory.FindSubShip(findShipIdx);
			if(SubShip != null)
				m_Panel_Shadow._NewSpriteName = SubShip.Detail.BGIcon_Resource;
			break;
		}
		
		// 배경이 변싱 할때 페이드 아웃페이드 인 효과를 추가함
		m_Panel_Shadow._AlphaTime = fChangePlaneTime * 2.0f;
	}

	// Group of the parts Upgrade and "ChangePlane" is same Message to if native have a parts parts
	private void ClassUpgradeEvent()
	{
		QDataMessage data_message = null;
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if(null == playerInfo)
			return;
		
		MainShipInfo CurShip = playerInfo.CurrentMainShip;
		
		if( null == CurShip )
			return;
		
		QDataPlaneAbility findDataplane = QGameDataMgr.Get.FindPlaneAbilityData( CurShip.Detail.BasePlaneID );
		if(null == findDataplane)
			return;
		
		int sale = 0;
		if(findDataplane.StepUpPlane[0] == CurShip.Id)
			sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp1, findDataplane.PlaneID);
		else if(findDataplane.StepUpPlane[1] == CurShip.Id)
			sale = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp2, findDataplane.PlaneID);
		
		data_message = QGameDataMgr.Get.FindMessage( 79 );
		
		if( null != data_message )
		{
			MessageBox.SendMsg( string.Format( data_message.Context, Global.UtilFunction.AddComaString(sale)), CommonMessageBox.MessageType.Message_OK_NO, RecvMsgBox_Core );
		}	
	}
	
	/// <summary>
	/// On OK, sends REQ_CHANGE_MAIN with the base ship's Idx as flight_idx and the target plane's
	/// data id as change_id; it returns early if the player, current ship or base ship is missing.
	/// </summary>
	private void RecvMsgBox_Core(bool isOk)
	{
		if(isOk == false)
			return;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if(null == playerInfo)
			return;
		
		MainShipInfo CurShip = playerInfo.CurrentMainShip;
		
		if( null == CurShip )
			return;
		
		MainShipInfo findShip = playerInfo.Inventory.FindMainShipByDataId( CurShip.Detail.BasePlaneID );
		
		if( null == findShip )
			return;
			
		REQ_CHANGE_MAIN reqChange = new REQ_CHANGE_MAIN();
		reqChange.accesstoken                   = Global.AccountInfo.AccessToken;
		reqChange.userid                        = playerInfo.UserID;
		reqChange.flight_idx                    = findShip.Idx;
		reqChange.change_id                     = CurShip.Id;
		
		QUseNetworkHelper.Get.SendChangeMain( reqChange );
	}

	/// <summary>
	/// Resets the list filter to ALL through the setter, which also refreshes the grids.
	/// </summary>
	void OnPlaneView()
	{
		PlaneViewType = ePlaneViewType.ALL;
	}
	
	// 구매, 판매 여부에 따라서 버튼 비활성화를 체크코드
	private ePlaneViewType GetNextPlaneViewType()
	{
		typePlaneView = (ePlaneViewType)( (int)typePlaneView + 1 );
		
		if(IsPlaneViewBuy( typePlaneView ) == true)
			typePlaneView = (ePlaneViewType)( (int)typePlaneView + 1 );
			
		if(IsPlaneViewEvent( typePlaneView ) == true)
			typePlaneView = (ePlaneViewType)( (int)typePlaneView + 1 );
			
		if(typePlaneView == ePlaneViewType.MAX)
			typePlaneView = ePlaneViewType.HOLD;
			
		return typePlaneView;
		
	}
	
	/// <summary>
	/// True when a MainBuy sale is enabled; Global.PlayerInfo is used without a null check.
	/// </summary>
	private bool IsMainSale()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		Inventory inven = playerInfo.Inventory;
		if(inven == null)
			return false;
		
		return inven.IsEnableSale(Inventory.SALE_CATEGORY.MainBuy);
	}
	
	/// <summary>
	/// True when a SubBuy sale is enabled.
	/// </summary>
	private bool IsSubSale()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		Inventory inven = playerInfo.Inventory;
		if(inven == null)
			return false;
		
		return inven.IsEnableSale(Inventory.SALE_CATEGORY.SubBuy);
	}
	
	/// <summary>
	/// Looser purchasability test than IsBuyPlane. A locked, unbought, non-InLegion, non-Invite
	/// ship qualifies if it is a base plane, or if it is a step-up whose base ship is at max level.
	/// There is no group check.
	/// </summary>
	private bool IsMainShipBuyState(MainShipInfo ship)
	{
		// Pvp Grade State
		if( ship.Detail.BuyType == BUY_TYPE.InLegion || ship.Detail.BuyType == BUY_TYPE.Invite )
			return false;
		
		if( ship.IsLocked == false || ship.IsBuy == true )
			return false;

		if( ship.Detail.BasePlaneID == ship.Id )
		{
			return true;
		}
		else
		{
			if(ship.Detail.BasePlaneID != ship.Id)
			{
				MainShipInfo backShip = Global.PlayerInfo.Inventory.FindMainShipByDataId( ship.Detail.BasePlaneID );
				if( null == backShip )
					return false;
					
				return backShip.IsMaxLevel;
			}
			else
			return true;
		}
	}
	
	/// <summary>
	/// True if any main ship passes IsMainShipBuyState; an empty list gives false.
	/// </summary>
	private bool IsMainPlaneBuy(){
		List<MainShipInfo> listShip = Global.PlayerInfo.Inventory.MainShipList;
		for( int i = 0; i < listShip.Count; i++ )
		{
			MainShipInfo ship = listShip[i];
			if( IsMainShipBuyState( ship ) == true )
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// A sub counts as buyable when it is locked, or when it is unlocked at max level with a
	/// nonzero StepUpSub.
	/// </summary>
	private bool IsSubShipBuyState( SubShipInfo ship )
	{
		//not max level
		if(ship.IsLocked == false && ship.IsMaxLevel == true && ship.Detail.StepUpSub != 0)
		{
			return true;
		}
		if(ship.IsLocked == true)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True if any sub passes IsSubShipBuyState.
	/// </summary>
	private bool IsSubPlaneBuy(){
		List<SubShipInfo> listShip = Global.PlayerInfo.Inventory.SubShipList;
		for( int i = 0; i < listShip.Count; i++ )
		{
			SubShipInfo ship = listShip[i];
			if( IsSubShipBuyState( ship ) == true )
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// True means the BUY filter should be skipped: the candidate is BUY and the current view has
	/// nothing to buy. NONE view gives false.
	/// </summary>
	private bool IsPlaneViewBuy( ePlaneViewType type )
	{
		if( (ViewType == UI_PLANETYPE.MAINPLANE && IsMainPlaneBuy() == false && type == ePlaneViewType.BUY) ||
		 	(ViewType == UI_PLANETYPE.SUBPLANE && IsSubPlaneBuy() == false && type == ePlaneViewType.BUY) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True means the EVENT filter should be skipped: the candidate is EVENT and no sale is active
	/// for the current view.
	/// </summary>
	private bool IsPlaneViewEvent( ePlaneViewType type )
	{
		if( (ViewType == UI_PLANETYPE.MAINPLANE && IsMainSale() == false && type == ePlaneViewType.EVENT) ||
		 	(ViewType == UI_PLANETYPE.SUBPLANE && IsSubSale() == false && type == ePlaneViewType.EVENT) )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Walks the sub's upgrade chain from its current LevelId through NextUpgrade to the level
	/// equal to MaxUpgradeSub. It returns that level's ATK and id, and the sum of SubAbility sale
	/// prices of every later level. For example, at level 3 of 5 it adds the prices of levels 4 and
	/// 5 and returns level 5's ATK. At max level the price is 0. A chain that ends before the max
	/// returns false.
	/// </summary>
	public bool GetCurrentSubShipManJiInfo(out int totalATK, out int totalPrice, out int maxUpgradeSubID )
	{
		totalATK = totalPrice = maxUpgradeSubID = 0;

		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return false;
		

		SubShipInfo ship = playerInfo.CurrentSub;
		if( null == ship )
			return false;
		
		QDataUpGradeSub dataUpGrade;
		
		bool find = false;
		QDataUpGradeSub dataUpGradeWeapon = QGameDataMgr.Get.FindUpgradeSubData( ship.LevelId );
		if( null != dataUpGradeWeapon )
		{
			if( dataUpGradeWeapon.Level == ship.Detail.MaxUpgradeSub )
			{
				totalATK += dataUpGradeWeapon.ATK;
				maxUpgradeSubID = dataUpGradeWeapon.UpgradeID;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGrade = QGameDataMgr.Get.FindUpgradeSubData( dataUpGradeWeapon.NextUpgrade );
				while( null != dataUpGrade )
				{
					totalPrice += playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubAbility, dataUpGrade.UpgradeID);
					if( dataUpGrade.Level == ship.Detail.MaxUpgradeSub )
					{
						totalATK += dataUpGrade.ATK;
						maxUpgradeSubID = dataUpGrade.UpgradeID;
						find = true;
						break;
					}
					dataUpGrade = QGameDataMgr.Get.FindUpgradeSubData( dataUpGrade.NextUpgrade );
				}
			}
		}
			
		return find;
	}

	
	/// <summary>
	/// Same chain walk as GetCurrentSubShipManJiInfo, returning only the max-level ATK with no
	/// prices.
	/// </summary>
	public bool GetSubShipMaxATK(out int WeaponTotalATK)
	{
		WeaponTotalATK = 0;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return false;
		

		SubShipInfo ship = playerInfo.CurrentSub;
		if( null == ship )
			return false;
		
		QDataUpGradeSub dataUpGrade;
		
		bool find = false;
		QDataUpGradeSub dataUpGradeWeapon = QGameDataMgr.Get.FindUpgradeSubData( ship.LevelId );
		if( null != dataUpGradeWeapon )
		{
			if( dataUpGradeWeapon.Level == ship.Detail.MaxUpgradeSub )
			{
				WeaponTotalATK = dataUpGradeWeapon.ATK;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGrade = QGameDataMgr.Get.FindUpgradeSubData( dataUpGradeWeapon.NextUpgrade );
				while( null != dataUpGrade )
				{
					if( dataUpGrade.Level == ship.Detail.MaxUpgradeSub )
					{
						WeaponTotalATK = dataUpGrade.ATK;
						find = true;
						break;
					}
					dataUpGrade = QGameDataMgr.Get.FindUpgradeSubData( dataUpGrade.NextUpgrade );
				}
			}
		}
			
		return find;
	}


	/// <summary>
	/// Runs the same chain walk for the weapon, bomb and ability parts, summing each part's
	/// max-level ATK into totalATK and each later level's price into totalPrice, and records the
	/// max-level ids. find is reset before each part, so the return value reports only the ability
	/// chain.
	/// </summary>
	public bool GetCurrentMainShipManJiInfo(out int totalATK, out int totalPrice, out int maxUpgradeWeaponID
	, out int maxUpgradeBombID	, out int maxUpgradeAbilityID)
	{
		totalATK = totalPrice = maxUpgradeWeaponID = maxUpgradeBombID = maxUpgradeAbilityID = 0;

		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return false;
		

		MainShipInfo ship = playerInfo.CurrentMainShip;
		if( null == ship )
			return false;
		
		QDataUpGradeWeapon dataUpGradeWP;
		QDataUpGradeBomb dataUpGradeBob;
		QDataUpGradeAbility dataUpGradeAB;
			
		bool find = false;
		QDataUpGradeWeapon dataUpGradeWeapon = QGameDataMgr.Get.FindUpgradeWeaponData( ship.Weapon.Id );
		if( null != dataUpGradeWeapon )
		{
			if( dataUpGradeWeapon.PartsLevel == ship.Detail.MaxUpgradeWeapon )
			{
				totalATK += dataUpGradeWeapon.ATK;
				maxUpgradeWeaponID = dataUpGradeWeapon.PartsID;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGradeWP = QGameDataMgr.Get.FindUpgradeWeaponData( dataUpGradeWeapon.NextUpgrade );
				while( null != dataUpGradeWP )
				{
					totalPrice += playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainWeapon, dataUpGradeWP.PartsID);
					if( dataUpGradeWP.PartsLevel == ship.Detail.MaxUpgradeWeapon )
					{
						totalATK += dataUpGradeWP.ATK;
						maxUpgradeWeaponID = dataUpGradeWP.PartsID;
						find = true;
						break;
					}
					dataUpGradeWP = QGameDataMgr.Get.FindUpgradeWeaponData( dataUpGradeWP.NextUpgrade );
				}
			}
		}
		
		find = false;
		QDataUpGradeBomb dataUpGradeBomb = QGameDataMgr.Get.FindUpgradeBombData( ship.Bomb.Id );
		if( null != dataUpGradeBomb )
		{
			if( dataUpGradeBomb.PartsLevel == ship.Detail.MaxUpgradeBomb )
			{
				totalATK += dataUpGradeBomb.ATK;
				maxUpgradeBombID = dataUpGradeBomb.PartsID;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGradeBob = QGameDataMgr.Get.FindUpgradeBombData( dataUpGradeBomb.NextUpgrade );
				while( null != dataUpGradeBob )
				{
					totalPrice += playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBomb, dataUpGradeBob.PartsID);
					if( dataUpGradeBob.PartsLevel == ship.Detail.MaxUpgradeBomb )
					{
						totalATK += dataUpGradeBob.ATK;
						maxUpgradeBombID = dataUpGradeBob.PartsID;
						find = true;
						break;
					}
					dataUpGradeBob = QGameDataMgr.Get.FindUpgradeBombData( dataUpGradeBob.NextUpgrade );
				}	
			}
		}
		
		find = false;
		QDataUpGradeAbility dataUpGradeAbitiy = QGameDataMgr.Get.FindUpgradeAbilityData( ship.Ability.Id );
		if( null != dataUpGradeAbitiy )
		{
			if( dataUpGradeAbitiy.PartsLevel == ship.Detail.MaxUpgradeAbility )
			{
				totalATK += dataUpGradeAbitiy.ATK;
				maxUpgradeAbilityID = dataUpGradeAbitiy.PartsID;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGradeAB = QGameDataMgr.Get.FindUpgradeAbilityData( dataUpGradeAbitiy.NextUpgrade );
				while( null != dataUpGradeAB )
				{
					totalPrice += playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainAbility, dataUpGradeAB.PartsID);
					if( dataUpGradeAB.PartsLevel == ship.Detail.MaxUpgradeAbility )
					{
						totalATK += dataUpGradeAB.ATK;
						maxUpgradeAbilityID = dataUpGradeAB.PartsID;
						find = true;
						break;
					}
					dataUpGradeAB = QGameDataMgr.Get.FindUpgradeAbilityData( dataUpGradeAB.NextUpgrade );
				}
			}
		}
		
		return find;
	}
	
	// Town 전투기 최대 값.
	public bool GetCurShipSortMaxATK( out int WeaponTotalATK, out int BombTotalATK, out int AbilityTotalATK )
	{
		WeaponTotalATK = BombTotalATK = AbilityTotalATK = 0;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		if( null == playerInfo )
			return false;
		
		MainShipInfo ship = playerInfo.CurrentMainShip;
		
		if( null == ship )
			return false;
		
		QDataUpGradeWeapon dataUpGradeWP;
		QDataUpGradeBomb dataUpGradeBob;
		QDataUpGradeAbility dataUpGradeAB;
			
		bool find = false;
		QDataUpGradeWeapon dataUpGradeWeapon = QGameDataMgr.Get.FindUpgradeWeaponData( ship.Weapon.Id );
		if( null != dataUpGradeWeapon )
		{
			if( dataUpGradeWeapon.PartsLevel == ship.Detail.MaxUpgradeWeapon )
			{
				WeaponTotalATK = dataUpGradeWeapon.ATK;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGradeWP = QGameDataMgr.Get.FindUpgradeWeaponData( dataUpGradeWeapon.NextUpgrade );
				while( null != dataUpGradeWP )
				{
					if( dataUpGradeWP.PartsLevel == ship.Detail.MaxUpgradeWeapon )
					{
						WeaponTotalATK = dataUpGradeWP.ATK;
						find = true;
						break;
					}
					dataUpGradeWP = QGameDataMgr.Get.FindUpgradeWeaponData( dataUpGradeWP.NextUpgrade );
				}
			}
		}
		
		find = false;
		QDataUpGradeBomb dataUpGradeBomb = QGameDataMgr.Get.FindUpgradeBombData( ship.Bomb.Id );
		if( null != dataUpGradeBomb )
		{
			if( dataUpGradeBomb.PartsLevel == ship.Detail.MaxUpgradeBomb )
			{
				BombTotalATK =  + dataUpGradeBomb.ATK;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGradeBob = QGameDataMgr.Get.FindUpgradeBombData( dataUpGradeBomb.NextUpgrade );
				while( null != dataUpGradeBob )
				{
					if( dataUpGradeBob.PartsLevel == ship.Detail.MaxUpgradeBomb )
					{
						BombTotalATK = dataUpGradeBob.ATK;
						find = true;
						break;
					}
					dataUpGradeBob = QGameDataMgr.Get.FindUpgradeBombData( dataUpGradeBob.NextUpgrade );
				}	
			}
		}
		
		find = false;
		QDataUpGradeAbility dataUpGradeAbitiy = QGameDataMgr.Get.FindUpgradeAbilityData( ship.Ability.Id );
		if( null != dataUpGradeAbitiy )
		{
			if( dataUpGradeAbitiy.PartsLevel == ship.Detail.MaxUpgradeAbility )
			{
				AbilityTotalATK = dataUpGradeAbitiy.ATK;
				find = true;
			}
			
			if( false == find )
			{
				dataUpGradeAB = QGameDataMgr.Get.FindUpgradeAbilityData( dataUpGradeAbitiy.NextUpgrade );
				while( null != dataUpGradeAB )
				{
					if( dataUpGradeAB.PartsLevel == ship.Detail.MaxUpgradeAbility )
					{
						AbilityTotalATK = dataUpGradeAB.ATK;
						find = true;
						break;
					}
					dataUpGradeAB = QGameDataMgr.Get.FindUpgradeAbilityData( dataUpGradeAB.NextUpgrade );
				}
			}
		}
		return find;
	}
	
	/// <summary>
	/// Prepares the home page ship selection. A locked CurrentSub is cleared. The first favour
	/// entry other than -1 is taken as a ship Idx and selected if it differs from the current ship
	/// and exists. If there is no favour entry, the first unlocked main ship is selected and stored
	/// as the favourite. The home info is then filled, refreshing the 3D view only if something
	/// changed.
	/// </summary>
	public void OnMainInterface()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return;

		// 1. subplane lock test
		bool isReset_SubShip = false;
		if( null != Global.PlayerInfo.CurrentSub )
		{
			if( true == Global.PlayerInfo.CurrentSub.IsLocked )
			{
                // 에외처리.
                playerInfo.CurrentSub = null;
				isReset_SubShip = true;
			}
		}

		// 2. Current, favor mainship check
		bool isUpdate = false;

		// ResetFavor
		int selectIndx = 0;
		int[] FavorShipArr = Global.FavorDataMng.GetDataArr();
		
		bool isFind_FlavorShip = false;
		for(int i = 0; i < FavorShipArr.Length; i++ )
		{
			if( -1 != FavorShipArr[i] )
			{
				selectIndx = FavorShipArr[i];
				isFind_FlavorShip = true;
				break;
			}
		}

		if( true == isFind_FlavorShip )
		{
			// Reads CurrentMainShip.Idx, so a current main ship must already be set whenever a
			// favour entry exists.
			if( selectIndx != playerInfo.CurrentMainShip.Idx )
			{
				MainShipInfo Ship = playerInfo.Inventory.FindMainShip( selectIndx );
				if( Ship != null )
				{
					playerInfo.CurrentMainShip = Ship;
					isUpdate = true;
				}
			}
		}
		else
		{
			List<MainShipInfo> MainShipList = playerInfo.Inventory.MainShipList;
			for( int i = 0; i < MainShipList.Count; i++ )
			{
				if( false == MainShipList[i].IsLocked )
				{
					playerInfo.CurrentMainShip = MainShipList[i];
					// Registers the chosen ship as the favourite and saves at once, so the next
					// visit finds it in the favour array.
					playerInfo.CurrentMainShip.FavorCount = Global.FavorDataMng.SetFavor(MainShipList[i].Idx);
					Global.FavorDataMng.SaveData();
					isUpdate = true;
					break;
				}
			}
		}

		
		if( isReset_SubShip || isUpdate )
			SetHomePageInfo(true);
		else
			SetHomePageInfo( false );
	}
	
	/// <summary>
	/// Fills the home name panel for the current main ship. Capacity adds the ship, ability, bomb
	/// and weapon ATK, plus the sub's ATK and upgrade ATK when a sub is selected; for example, 100
	/// + 20 + 30 + 50 + 40 + 10 = 250. The 3D view is refreshed only when asked.
	/// </summary>
	public void SetHomePageInfo(bool isUpdatePlane)
	{
		string title = string.Empty;
		string desc = string.Empty;
		string SPAbility = string.Empty;
		string planeClass = string.Empty;
		int Capacity = 0;
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		if( null == playerInfo )
			return;

		MainShipInfo ship = playerInfo.CurrentMainShip;
		
		if( null == ship )
			return;
		
		QDataPlaneAbility data_planeAbility = QGameDataMgr.Get.FindPlaneAbilityData( ship.Id );
		if( null == data_planeAbility )
			return;
		
		SPAbility 	= data_planeAbility.SPAbility;
		title 		= data_planeAbility.PlaneName;
		desc 		= data_planeAbility.Script;
		planeClass 	= data_planeAbility.PlaneClass;
		Capacity 	+= ship.Detail.ATK;
		Capacity 	+= ship.Ability.Detail.ATK + ship.Bomb.Detail.ATK + ship.Weapon.Detail.ATK;

		SubShipInfo Sub = playerInfo.CurrentSub;
		if(Sub != null)
		{
			Capacity += Sub.Detail.ATK;
			Capacity += Sub.UpgradeData.ATK;
		}
		
		string Script = string.Empty;
		QDataUIText data_ui = QGameDataMgr.Get.FindUIText( eUIText.MSG_FightingCapacity );
		if(data_ui != null)
			Script = string.Format(data_ui.Context, Capacity);
		
		NamePanel.SetName(Script, title, desc, planeClass, SPAbility);

		if(isUpdatePlane == true)		plane3D.UpdatePlane();
	}

	// Active : false, gui-> plane rotate on
	public void OnDynamicRotate(PlaneFavorControl.Rotate_Type type )
	{
		plane3D.OnDynamicRotate( type );
	}
	
	//// Grid-> Active : false, Favor arrow for favor selection
	public void OnPlaneRotate(PlaneFavorControl.Rotate_Type type )
	{
		plane3D.OnFavorRotate( type );
		this.HomeSliderPanel.GetComponent<BoxCollider>().enabled = false;
		m_PanelHomeInfo.OnFavorRotate();
	}
	
	//// Grid-> Active : false, Favor arrow for favor selection
	public void OnPlaneRotateComplete()
	{
		plane3D.OnUpdateRotateMainPlane();
		this.HomeSliderPanel.GetComponent<BoxCollider>().enabled = true;
	}

    IEnumerator DelayEnabled()
    {
        yield return new WaitForSeconds( 0.1f );
        this.HomeSliderPanel.GetComponent<BoxCollider>().enabled = true;
    }

	/// <summary>
	/// Shows the given main ship on the 3D model.
	/// </summary>
	public void OnPlaneUpdateMain( MainShipInfo mainShip)
	{
		plane3D.UpdateMainPlane( mainShip );
	}

	/// <summary>
	/// Shows the given sub ship on the 3D model.
	/// </summary>
	public void OnPlaneUpdateSub( SubShipInfo subShip )
	{
		plane3D.UpdateSubPlane( subShip );
	}

	/// <summary>
	/// Fills the home info panel for a ship, using the equipped total ATK from
	/// OnGetEquipShipTotalATK. A null ship gives capacity 0, an empty name and isHasMainShip false,
	/// and the title is still formatted with 0.
	/// </summary>
	public void OnUpdateHomeInfo(MainShipInfo mainShipInfo, PanelHomeInfo.Button_Type type)
	{
		int capacity			= 0;
		string planeName		= string.Empty;
		string titleName		= string.Empty;
		bool isHasMainShip		= false;
		
		if(mainShipInfo != null)
		{
			capacity = Global.PlayerInfo.OnGetEquipShipTotalATK( mainShipInfo.Idx );
			planeName = mainShipInfo.Detail.PlaneName;
			isHasMainShip = true;
		}
		
		QDataUIText data_ui = QGameDataMgr.Get.FindUIText( eUIText.MSG_FightingMainCapacity );
		
		if( null != data_ui )
			titleName = string.Format(data_ui.Context, capacity);
		
		m_PanelHomeInfo.OnUpdateHomeInfo(titleName, planeName, type, isHasMainShip);
	}
	
	/// <summary>
	/// Asks the top menu, through SendMessage, to switch to the story mode panel; nothing happens
	/// while TopMenu is unassigned.
	/// </summary>
	public void OnChangeStoryMode()
	{
        if( TopMenu ) 
            TopMenu.SendMessage( "OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_StoryMode );
	}
}
