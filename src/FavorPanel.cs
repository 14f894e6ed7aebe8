/*
 * Builds a list of the player's unlocked main ships under a grid root and lets the player place
 * them into order slots held by Global.FavorDataMng, whose slot array stores a ship index or -1
 * for empty. Showing the panel through _IsVisible hides the slot icons, resets the manager,
 * destroys old items and rebuilds them from the inventory, re-registering each slotted ship.
 * Selecting an item either clears the slot it already holds or puts it into the first empty slot.
 * The slot array, the ship's FavorCount, the item and the slot icon are updated together.
 * Completing copies slot positions back to ships, picks a current main ship and saves.
 */
using UnityEngine;
using System.Collections.Generic;

// 도감 패널.
public class FavorPanel : MonoBehaviour
{
	public UILabel TitleLabel;	 			// 타이틀
	public UILabel ScriptLabel;				// 설명
    
	public UIButton FavorCompleteBtn;		// 완료버튼

    /// <summary>
    /// Parent of the generated list items; Start falls back to this object, adding a UIGrid if it
    /// has none.
    /// </summary>
    public GameObject RootGrid;             // 메인 플랜 루트.
	public GameObject ItemPref_MainPlane;   // 메인 플랜 프리팹.

	/// <summary>
	/// Found in Start, or looked up again in RemoveUI if it is still null there.
	/// </summary>
	private UIPanel panel;					// 패널 저장..

	/// <summary>
	/// Backing flag for _IsVisible; OnEnable feeds it back through the setter.
	/// </summary>
	private bool IsVisible = false;			// 활성화/비활성화.

	// 클리어창, 
	public GameObject OrderGrid;
	/// <summary>
	/// One sprite object per order slot, indexed by slot number; SetOrderTexture shows a ship icon
	/// in a slot and ResetOrderTexture hides them all.
	/// </summary>
	public GameObject[] OrderItemTexture;
	/// <summary>
	/// Lock overlays per slot; OnInitLockList shows each overlay whose manager state flag is false.
	/// </summary>
	public GameObject[] OrderLockList;

    /// <summary>
    /// OnBtnClick maps these three values to slots 0, 1 and 2.
    /// </summary>
    public enum OrderPanelType
    {
        Panel_Order01 = 0,
        Panel_Order02,
        Panel_Order03,
    }

	//===============================================================
	// CONSTRUCTOR METHODS.
	//===============================================================
	public FavorPanel() {}

	//===============================================================
	// SHOW/HIDE METHODS.
	//===============================================================
	public bool _IsVisible {
		get { return IsVisible; } 
		// Setting false only deactivates the object. Setting true rebuilds in a set order: hide
		// slot icons, reset the manager, destroy old items, create items (which registers slotted
		// ships again), then ClearData and SaveData on the manager.
		set { 
			IsVisible = value; 

			// Skips SetActive when the object is already in the requested state.
			if( gameObject.active != value) {
				NGUITools.SetActive( gameObject, IsVisible);
			}

            if (IsVisible)
            {
                ResetOrderTexture();
                Global.FavorDataMng.ResetFavor();
                
                RemoveUI();
                CreateMainPlane();

                Global.FavorDataMng.ClearData();
                Global.FavorDataMng.SaveData();
            }
		} 
	}

    /// <summary>
    /// Writes a slot number, or -1 for none, into the inventory ship with this index; an unknown
    /// index is ignored.
    /// </summary>
    private void UpdateMainPlaneInfo( int index, int FavorCount)
    {
        MainShipInfo info = Global.PlayerInfo.Inventory.FindMainShip(index);
        if (info != null)
        {
            info.FavorCount = FavorCount;
        }
    }

    //===============================================================
    // MONOBEHAVIOUR METHODS.
    //=== ============================================================
	void Start() {

        // With no RootGrid assigned, an existing UIGrid on this object is used as the root; if
        // none exists one is added and used as the root.
        if (RootGrid == null)
        {
            UIGrid grid = gameObject.GetComponent<UIGrid>();
            if (grid == null)
            {
                // Create the grid... for now.
                gameObject.AddComponent<UIGrid>();
                RootGrid = gameObject;
            }
            else
            {
                RootGrid = gameObject;
            }
        }
		
		// Kept for RemoveUI, which toggles its widgetsAreStatic flag while destroying children.
		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		initTitle();
	}

	/// <summary>
	/// Either label is left unchanged if the label or its text entry is missing.
	/// </summary>
	void initTitle() {
		// Init the title for this panel.
		QDataUIText text	 	= QGameDataMgr.Get.FindUIText(eUIText.MSG_PlaneBookMarkTitle);
		if(null != TitleLabel && null != text) {
			TitleLabel.text 	= text.Context;
		}

		// Init the script for this panel.
		QDataUIText MsgScript 	= QGameDataMgr.Get.FindUIText(eUIText.MSG_PlaneBookMarkToolTip);
		if(null != ScriptLabel && null != MsgScript) {
			ScriptLabel.text 	= MsgScript.Context;
		}
	}

	//===============================================================
	// GENERAL METHODS.
	//===============================================================
	void OnDragFinished() {
	}

	/// <summary>
	/// Returns the item centered by a UICenterOnChild on RootGrid, or null if that component is
	/// absent or nothing is centered; SetFavorMark and ClearFavorMark act on this item.
	/// </summary>
	FavorItemInfo GetCenterItem() {
		UICenterOnChild center = RootGrid.GetComponent<UICenterOnChild>();
		if( null == center) {
			return null;
		}

		GameObject currentObj = center.centeredObject;
		if( null == currentObj) {
			return null;
		}

        return currentObj.GetComponent<FavorItemInfo>();
	}

	void Update() {
	}

	void UpdateUI() {

		FavorItemInfo item = GetCenterItem();
		if( null == item) {
			return;
		}

        MainShipInfo mainShip = Global.PlayerInfo.Inventory.FindMainShip(item._Index);
        if (mainShip == null)
        {
            return;
        }
	}

    /// <summary>
    /// Locked ships get FavorCount -1 and no item. Each created item has its checkbox grouped under
    /// RootGrid so checks behave as radio buttons, and its click message is routed to OnFavorSelect
    /// on this object.
    /// </summary>
    private void CreateMainPlane()
    {
        PlayerInfo playerInfo = Global.PlayerInfo;
        if (playerInfo == null)
        {
            return;
        }

        List<MainShipInfo> MainShipList = playerInfo.Inventory.MainShipList;
        int atk = 0;
        int DefaultATK = 0;

        SubShipInfo curSub = playerInfo.CurrentSub;
        if (curSub != null)
        {
            // Sub-ship base plus upgrade ATK, added to every item's attack; stays 0 with no
            // current sub ship.
            DefaultATK = curSub.Detail.ATK + curSub.UpgradeData.ATK;
        }

        for (int i = 0; i < MainShipList.Count; i++)
        {
            MainShipInfo info = MainShipList[i];
            if (info == null)
            {
                continue;
            }

            if (info.IsLocked)
            {
                info.FavorCount = -1;
                continue;
            }

            FavorItemInfo item = NGUITools.AddChild(RootGrid, ItemPref_MainPlane).GetComponent<FavorItemInfo>();
            if (null == item)
            {
                continue;
            }

            UICheckbox checkBox = item.gameObject.GetComponent<UICheckbox>();
            if (null != checkBox)
            {
                checkBox.radioButtonRoot = RootGrid.transform;
            }
            UIButtonMessage msg = item.gameObject.GetComponent<UIButtonMessage>();
            if (null != msg)
            {
                msg.target = gameObject;
                msg.functionName = "OnFavorSelect";
            }

            // 장착 완료 상태가 아닐 때, FavorCount가 0이면 첫 슬롯에 장착시킨다.
            if (info.FavorCount != -1 && !Global.PlayerInfo.isCompQueueTut && info.FavorCount == 0)
            {
                // Empties slot 0, then puts this ship into slot 1 with FavorCount 1, saving and
                // updating local info at once.
                Global.FavorDataMng.SetFavor(0, -1);

                info.FavorCount = 1;
                Global.FavorDataMng.SetFavor(1, info.Idx);
                
                Global.FavorDataMng.SaveData();
                Global.PlayerInfo.UpdateLocalInfo();
            }

            // Update the item.
            item._Index = info.Idx;

            item._ItemID = info.Id;
            item._ItemTextureName = info.Detail.Icon_Resource;
            item._IsLock = false;
            item._IsSelect = false;
            item._IsSale = false;
            item._FavorCount = info.FavorCount;
            item._PlaneType = HangarUIManager.UI_PLANETYPE.MAINPLANE;
            item._BaseGroup = info.Detail.BaseGroup;

            // Example: sub 10+5, ship 20, ability 3, bomb 4, weapon 8 gives item ATK 50.
            atk = DefaultATK + info.Detail.ATK + info.Ability.Detail.ATK + info.Bomb.Detail.ATK + info.Weapon.Detail.ATK;
            item._ATK = atk;

            // 도감 설정을 했을 경우만...!!
            if (info.FavorCount != -1)
            {
                // The ship's FavorCount is its slot number. Slot numbers at or past the icon count
                // are registered but show no icon, because SetOrderTexture ignores them.
                Global.FavorDataMng.SetFavor(info.FavorCount, info.Idx);
                SetOrderTexture(true, info.FavorCount, info.Detail.Icon_Resource);
            }
        }

        // 체크박스 설정..
        RefreshRootGrid();
        // Runs after the loop so checkbox and lock state are read from the freshly registered slot
        // data.
        OnInitPlaneList();

        Global.PlayerInfo.OnSetFavorStageData();

        OnInitLockList();
    }

	void OnInitLockList()
	{
        // A true flag hides the overlay; if the flag count differs from the overlay count nothing
        // is changed.
        bool[] lockArr = Global.FavorDataMng.GetStateDataArr();
        if (lockArr.Length != OrderLockList.Length)
        {
	        return;
        }

        for (int i = 0; i < lockArr.Length; i++)
        {
            OrderLockList[i].SetActive(!lockArr[i]);
        }
	}

    // 체크박스 설정..
    void OnInitPlaneList()
    {
        // Only the first occupied slot is handled: the outer break ends the loop after it, whether
        // or not a matching item was checked.
        int[] ArrData = Global.FavorDataMng.GetDataArr();
        foreach( int favor in ArrData) {
            if( favor != -1)
            {
                FavorItemInfo[] allitem = RootGrid.GetComponentsInChildren<FavorItemInfo>(true);
                for (int i = 0, imax = allitem.Length; i < imax; ++i)
                {
                    FavorItemInfo item = allitem[i];
                    if (favor == item._Index)
                    {
                        UICheckbox Checkbox = item.gameObject.GetComponent<UICheckbox>();
                        if (null != Checkbox)
                        {
                            Checkbox.isChecked = true;
                            break;
                        }
                    }
                }
                break;
            }            
        }
    }

	/// <summary>
	/// Destroys every list item immediately, walking from the last child down so GetChild indices
	/// stay valid, and resets any SpringPanel target on the panel to the origin.
	/// </summary>
	void RemoveUI() {
		int childCount = RootGrid.transform.GetChildCount();
		if(childCount <= 0) {
			return;
		}

		if( null == panel) {
			panel = NGUITools.FindInParents<UIPanel>(gameObject);
		}

		// Holds the previous static flag so it can be restored once the children are gone.
		bool hasChanged = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		
		for( int i = childCount-1; i >= 0; i--) {
			Transform child = RootGrid.transform.GetChild(i);
			if(null != child) {
				NGUITools.DestroyImmediate( child.gameObject);
			}
		}

		SpringPanel Spring = panel.GetComponent<SpringPanel>();
		if(null != Spring) {
			Vector3 vec = Spring.target;
			vec.Set( 0.0f, 0.0f, 0.0f);
			Spring.target = vec;
		}

		panel.widgetsAreStatic = hasChanged;

		RootGrid.transform.DetachChildren();
	}

	/// <summary>
	/// Repositions items in creation order with sorting off, then refreshes the enclosing UIPanel.
	/// </summary>
	void RefreshRootGrid() {
		RootGrid.GetComponent<UIGrid>().sorted = false;
		RootGrid.GetComponent<UIGrid>().Reposition();

		NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
	}

	void ResetOrderTexture()
	{
		for (int i = 0; i < OrderItemTexture.Length; i++)
		{
            OrderItemTexture[i].SetActive(false);
		}
	}

	/// <summary>
	/// Sets the sprite name and pixel-perfect size, then shows or hides the slot; a favor at or
	/// past the icon count does nothing, and hiding calls pass a null texture.
	/// </summary>
	void SetOrderTexture(bool isShow, int favor, string texture = null)
	{
        if (favor < OrderItemTexture.Length)
        {
            UISprite spr = OrderItemTexture[favor].GetComponent<UISprite>();
            if (null != spr)
            {
                spr.spriteName = texture;
                spr.MakePixelPerfect();
                OrderItemTexture[favor].SetActive(isShow);
            }
        }
	}

	//===============================================================
	// UI EVENT METHODS.
	//===============================================================
    public void OnBtnClick(GameObject obj)
    {
        if (null == obj)
            return;

        OrderPanelTab tab = obj.gameObject.GetComponent<OrderPanelTab>();
        if (null == tab)
            return;

        // Tabs without an OrderPanelTab component are ignored.
        switch (tab.orderType)
        {
            case OrderPanelType.Panel_Order01:
                UnlockFavor(0);
                break;
            case OrderPanelType.Panel_Order02:
                UnlockFavor(1);
                break;
            case OrderPanelType.Panel_Order03:
                UnlockFavor(2);
                break;
        }        
    }

	// 버튼 클릭 이벤트.
	void EventHandlerSetFavor( GameObject target) {
		// Only the eState_None button state acts, registering the centered item through
		// SetFavorMark.
		EventHandler_SetFavor favor = target.GetComponent<EventHandler_SetFavor>();
    	EventHandler_SetFavor.eState state = favor._BtnState;

		switch(state) {
		case EventHandler_SetFavor.eState.eState_None:
			SetFavorMark();
			break;
		}
	}

    /// <summary>
    /// Marks every item showing this ship index as unslotted.
    /// </summary>
    void ResetFavorItem(int index)
    {
        FavorItemInfo[] allitem = RootGrid.GetComponentsInChildren<FavorItemInfo>(true);
        for (int i = 0, imax = allitem.Length; i < imax; ++i)
        {
            FavorItemInfo item = allitem[i];
            if (index == item._Index)
            {
                item._FavorCount = -1;
            }
        }
    }

	private void OnActivate(bool isSelect) {
		if(isSelect) {
		}
	}

	/// <summary>
	/// Returns the first item whose checkbox is checked, or null.
	/// </summary>
	FavorItemInfo GetSelected() {
        FavorItemInfo[] allitems = RootGrid.GetComponentsInChildren<FavorItemInfo>(true);
		for( int i = 0, imax = allitems.Length; i < imax; ++i) {
            FavorItemInfo item = allitems[i];
			
			UICheckbox check = item.gameObject.GetComponent<UICheckbox>();
			if(null != check && check.isChecked) {
				return item;
			}
		}
		return null;
	}

	void OnFavorSelect( GameObject obj) {
        FavorItemInfo item = obj.GetComponent<FavorItemInfo>();

        int[] ArrData = Global.FavorDataMng.GetDataArr();
        bool[] lockArr = Global.FavorDataMng.GetStateDataArr();

        if (null == item)
        {
			return;
		}

		// 1. 현재 선택된 아이콘이 있는지 확인.

        for (int i = 0; i < ArrData.Length; i++)
        {
            int favor = ArrData[i];

            // A ship already in a slot is toggled out: that slot is cleared and nothing else
            // happens.
            if (favor == item._Index)
            {
                UnlockFavor(i);
                return;
            }
        }


		// 2. 오더 여유 공간이 있는지 확인.

        for (int i = 0; i < ArrData.Length; i++ )
        {
            int favor = ArrData[i];
            // Only the first empty slot is tried. If its state flag is false, the loop breaks and
            // the full-queue message appears. Example: slots [5,-1,-1] with flags
            // [true,false,true] give the message even though slot 2 is free.
            if( favor == -1 )
            {
                if (lockArr[i] == false)
                {
                    break;
                }

                int emptyIndex = i;
                if (null != item)
                {
                    // 도감 설정.
                    Global.FavorDataMng.SetFavor(emptyIndex, item._Index);
                    
                    // 메인 ship 정보 업데이트.
                    UpdateMainPlaneInfo( item._Index, emptyIndex);

                    // Keeps the item in step with the manager and the ship.
                    item._FavorCount = emptyIndex;
                    
                    // 오더 설정.
                    SetOrderTexture(true, emptyIndex, item._ItemTextureName);
                    
                    // 스크립트 튜토리얼 중이 아닐 경우만...
                    if( false == Global.PlayerInfo.isCompQueueTut)
                    {
                        FavorItemInfo[] allitem = RootGrid.GetComponentsInChildren<FavorItemInfo>(true);
                        for (int j = 0, jmax = allitem.Length; j < jmax; ++j)
                        {
                            if (j == 1)
                            {
                                FavorItemInfo cacheItem = allitem[j];
                                cacheItem._FavorCount = emptyIndex;//- 일단, 임시처리.
                            }
                        }
                    }
                }

                return;
            }
        }
        
        // 넣을 곳이 없다면!! 메시지!!
        CommonMessageBox.Get.SendMsg("出击队列已满", CommonMessageBox.MessageType.Message_NON, null);
	}

    /// <summary>
    /// Acts only when the slot's icon is showing. The ship found in that slot gets FavorCount -1,
    /// the slot is emptied, matching items are reset and the icon is hidden.
    /// </summary>
    void UnlockFavor(int order)
    {
        if (OrderItemTexture[order].gameObject.activeSelf )
        {
            int index = Global.FavorDataMng.FindFavorIndex(order);
            if (index != -1)
            {
                UpdateMainPlaneInfo(index, -1);

                Global.FavorDataMng.SetFavor(order, -1);
                ResetFavorItem(index);
                SetOrderTexture(false, order);
            }
        }
    }

	void SetFavorMark() {
		FavorItemInfo item = GetCenterItem();
		if( null != item) {

			// 도감 셋팅..
			int order = Global.FavorDataMng.SetFavor( item._Index);
			// The one-argument SetFavor returns the slot it chose, or -1; only a real slot is
			// written to the ship.
			if(order != -1) {

				// 메인 ship 정보 업데이트.
				UpdateMainPlaneInfo( item._Index, order);
			}
		}
	}

	void ClearFavorMark() {
		FavorItemInfo item = GetCenterItem();

		if( null != item) {
			int order = Global.FavorDataMng.RemoveFavor( item._Index);
			// RemoveFavor returns -1 when the ship was not in a slot, and the ship is then left
			// untouched.
			if(order != -1) {

				// 메인 ship 정보 업데이트.
				UpdateMainPlaneInfo( item._Index, -1);
			}
		}
	}

	// 완료 했을 경우..
	void EventHandlerSetFavorComplete( GameObject target) {
        // Hiding does not rebuild, so the slot data read next is still what the player set.
        _IsVisible = false;
        
        //- 메인 쉽 적용.
        int[] arrFavorInfo = Global.FavorDataMng.GetDataArr();
        bool isApplyMainShip = false;
        // Each slotted ship's FavorCount becomes its slot index. The first slotted ship becomes
        // CurrentMainShip, except in the hangar when it is not on its home page, where the current
        // ship is kept but the ship still counts as applied.
        for (int i = 0; i < arrFavorInfo.Length; ++i )
        {
            int idx = arrFavorInfo[i];
            if(idx != -1)
            {
                MainShipInfo mainShip = Global.PlayerInfo.Inventory.FindMainShip(idx);
                mainShip.FavorCount = i;


                if( false == isApplyMainShip)
                {
                    if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                    {
                        if (HangarUIManager.Get.IsInHomePage)
                        {
                            Global.PlayerInfo.CurrentMainShip = mainShip;
                        }
                    }
                    else
                    {
                        Global.PlayerInfo.CurrentMainShip = mainShip;
                    }

                    isApplyMainShip = true;
                }
            }
        }

        // 하나도 업데이트 되지 않을 경우.
        if(false == isApplyMainShip)
        {
            Global.FavorDataMng.GetData();
            arrFavorInfo = Global.FavorDataMng.GetDataArr();

            for (int i = 0; i < arrFavorInfo.Length; ++i)
            {
                int idx = arrFavorInfo[i];
                if (idx != -1)
                {
                    MainShipInfo mainShip = Global.PlayerInfo.Inventory.FindMainShip(idx);
                    mainShip.FavorCount = i;

                    
                    if (false == isApplyMainShip)
                    {
                        if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
                        {
                            if (HangarUIManager.Get.IsInHomePage)
                            {
                                Global.PlayerInfo.CurrentMainShip = mainShip;
                            }
                        }
                        else
                        {
                            Global.PlayerInfo.CurrentMainShip = mainShip;
                        }

                        isApplyMainShip = true;
                    }
                }
            }
        }
        else
        {
            Global.FavorDataMng.SaveData();
        }        

        // Refreshes the hangar home page under the same condition used for choosing the main ship.
        if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
        {
            if (HangarUIManager.Get.IsInHomePage)
            {
                HangarUIManager.Get.SetHomePageInfo(true);
            }
        }

        //- UI 적용.
        Global.PlayerInfo.UpdateLocalInfo();
	}

    /// <summary>
    /// Hides the panel, then resets and saves the manager's slot data.
    /// </summary>
    void ClearCache()
    {
        _IsVisible = false;

        Global.FavorDataMng.ResetFavor();
        Global.FavorDataMng.SaveData();
    }

	void OnEnable() {
		// Pushes the current flag through the setter, so enabling the object while IsVisible is
		// true rebuilds the list.
		_IsVisible = IsVisible;
	}

}
