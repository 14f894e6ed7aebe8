/*
 * Builds an NGUI scrolling list of main-ship items from the player's inventory, filtered by
 * HangarUIManager's PlaneViewType, and keeps Global.PlayerInfo.CurrentMainShip matched to the
 * chosen item. UpdateUI destroys every child and then recreates the items in ship Id order, giving
 * each a contiguous _ItemListCount. That number drives next and previous navigation and the scroll
 * offset in SetSelect. After a drag or a selection, the centered item's ship becomes current and
 * HangarUIManager.UpdateUI refreshes the hangar. Lock state for the Ghost plane types is computed
 * here and written back into the ship data.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneItemGrid : MonoBehaviour
{
    public GameObject       RootGrid = null;
    public GameObject       ItemPref_MainPlane = null;

    public UIDraggablePanel DraggablePanel;

    UIPanel                 panel;
    /// <summary>
    /// Set only for the length of SetSelect, so a MoveNextPlane call made during SetSelect's
    /// HangarUIManager.UpdateUI call is ignored.
    /// </summary>
    bool                    IsModelChangeClick         = false;

	void Start()
    {
        if (DraggablePanel != null)
        {
            // When a drag ends, OnDragFinished makes the centered item's ship the current one.
            DraggablePanel.onDragFinished += OnDragFinished;
        }

        // Without an assigned RootGrid, this object becomes the grid, and a UIGrid is added if
        // missing, because RefreshRootGrid and SetSelect read it.
        if (RootGrid == null)
        {
            UIGrid grid = gameObject.GetComponent<UIGrid>();
            if (grid == null)
                gameObject.AddComponent<UIGrid>();
            RootGrid = gameObject;
        }

        // Cached for RemoveUI, which toggles its widgetsAreStatic and looks up its SpringPanel.
        panel = NGUITools.FindInParents<UIPanel>(gameObject);

        UpdateUI();
	}
	
    public void UpdateUI()
    {
        // Removing first leaves FindGridItemByIndex nothing to find, so every ship goes through
        // the view filter again.
        RemoveUI();
        CreateMainPlane();
    }

    void CreateMainPlane()
    {
        PlayerInfo info = Global.PlayerInfo;
        if (info == null)
            return;

        List<MainShipInfo> ships = info.Inventory.MainShipList;

        // Ascending Id order here fixes each item's list number and its position in the grid.
        ships.Sort(new System.Comparison<MainShipInfo>(SortByID));

        int count = 0;
        // Data Id of the first ship shown; 0 means no ship has passed the filter yet.
        int centerItemID = 0;
        for (int x = 0; x < ships.Count; x++)
        {
            MainShipInfo ship = ships[x];
            
            //RootGrid하위에 Index항목 넣기
            PlaneItemUI InstItem = FindGridItemByIndex(ship.Idx);
            if (null == InstItem)
            {
                // The view type with value 0 lists only unlocked ships.
                if ((int)HangarUIManager.Get.PlaneViewType == 0 && ship.IsLocked == false)
                {
                    if (centerItemID == 0)
                    {
                        centerItemID = ship.Id;
                    }

                    InstItem = NGUITools.AddChild(RootGrid, ItemPref_MainPlane).GetComponent<PlaneItemUI>();
                }
                else if (HangarUIManager.Get.PlaneViewType == ePlaneViewType.BUY)
                {
                    // BUY lists only the ships that IsBuyPlane accepts.
                    if (IsBuyPlane(ship))
                    {
                        if (centerItemID == 0)
                        {
                            centerItemID = ship.Id;
                        }

                        InstItem = NGUITools.AddChild(RootGrid, ItemPref_MainPlane).GetComponent<PlaneItemUI>();
                    }
                }
                else if (HangarUIManager.Get.PlaneViewType == ePlaneViewType.ALL)
                {
                    // ALL lists ships that are either buyable or unlocked.
                    if (IsBuyPlane(ship) || ship.IsLocked == false)
                    {
                        if (centerItemID == 0)
                        {
                            centerItemID = ship.Id;
                        }

                        InstItem = NGUITools.AddChild(RootGrid, ItemPref_MainPlane).GetComponent<PlaneItemUI>();
                    }
                }
                else if (HangarUIManager.Get.PlaneViewType == ePlaneViewType.EVENT)
                {
                    // EVENT lists ships that have a MainBuy sale entry.
                    bool isEvent = info.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.MainBuy, ship.Id) != null;

                    if (isEvent)
                    {
                        if (centerItemID == 0)
                        {
                            centerItemID = ship.Id;
                        }

                        InstItem = NGUITools.AddChild(RootGrid, ItemPref_MainPlane).GetComponent<PlaneItemUI>();
                    }
                }
            }

            // Filtered-out ships get no item and use no number, so list numbers stay contiguous.
            // With A, B and C where B is filtered out, A gets 0 and C gets 1.
            if (null == InstItem)
                continue;
            
            //ItemListCount설정
            InstItem._ItemListCount = count++;

            //Index설정
            InstItem._Index = ship.Idx;

            //데이타테이블 ID설정
            InstItem._ItemID = ship.Id;

            //Icon Atlas 설정
            InstItem._ItemTextureName = ship.Detail.Icon_Resource;

            //할인정보
            bool isAbilitySale = info.Inventory.MainPlaneMaxUpgradeAndClass(ship) != 0;
            bool isEventSale = info.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.MainBuy, ship.Id) != null;
            InstItem._IsSale = isAbilitySale || isEventSale;

            // 여러형태의 잠금상태, 하나의 Idx에 여러 ID가 들어 갈 수 있음, 특정ID의 상태는 어떠한가
            if (ship.Detail.PlaneType == MAIN_PLANE_TYPE.Ghost1)
            {
                GroupData myData = Global.GroupInfo.groupData;
                // Ghost1 is unlocked only when group data exists and reports IsMax. The result is
                // also stored in ship.IsLocked, but the view filter above already used the earlier
                // value during this build.
                bool lockState = myData != null && myData.IsMax();
                if (lockState == false)
                {
                    InstItem._IsLock = true;
                    ship.IsLocked = true;
                }
                else
                {
                    InstItem._IsLock = false;
                    ship.IsLocked = false;
                }
            }
            else if (ship.Detail.PlaneType == MAIN_PLANE_TYPE.Ghost2 || ship.Detail.PlaneType == MAIN_PLANE_TYPE.Ghost3 || ship.Detail.PlaneType == MAIN_PLANE_TYPE.Ghost4)
            {
                GroupData myData = Global.GroupInfo.groupData;
                // Ghost2 to Ghost4 also require the ship to have been bought.
                bool lockState = myData != null && myData.IsMax() && ship.IsBuy;
                if (lockState == false)
                {
                    InstItem._IsLock = true;
                    ship.IsLocked = true;
                }
                else
                {
                    InstItem._IsLock = false;
                    ship.IsLocked = false;
                }
            }
            else
            {
                // Other plane types keep the lock state from the inventory unchanged.
                InstItem._IsLock = ship.IsLocked;   //잠금
            }

            //favor
            InstItem._FavorCount = ship.FavorCount;

            //선택여부
            InstItem._IsSelect = false;

            //아이템 타입 (3D)
            InstItem._PlaneType = HangarUIManager.UI_PLANETYPE.MAINPLANE;

            // #4243 항공기 집단 클리어 보상
            InstItem._BaseGroup = ship.Detail.BaseGroup;
        }

        // Lays out the items only after all of them exist.
        RefreshRootGrid();

        if (centerItemID != 0)
        {
            // The first listed ship replaces the current one in several cases: when there is none,
            // in the BUY and EVENT views, or in view 0 when the current ship is locked. Example:
            // in view 0, with a locked current ship and Id 5 first in the list, the ship with Id 5
            // becomes current.
            if (info.CurrentMainShip == null || HangarUIManager.Get.PlaneViewType == ePlaneViewType.BUY 
                || HangarUIManager.Get.PlaneViewType == ePlaneViewType.EVENT || ((int)HangarUIManager.Get.PlaneViewType == 0 && info.CurrentMainShip.IsLocked == true))
            {
                info.CurrentMainShip = info.Inventory.FindMainShipByDataId(centerItemID);
            }
        }

        if (info.CurrentMainShip != null)
        {
            // Matches by data Id; if the current ship has no item in this list, nothing is
            // selected.
            SetSelect(info.CurrentMainShip.Id);
        }
    }

    private bool IsBuyPlane(MainShipInfo ship)
    {
        if (Global.PlayerInfo == null)
            return false;

        Inventory inven = Global.PlayerInfo.Inventory;
        if (inven == null)
            return false;

        // Ships with the InLegion or Invite buy type are never offered for purchase.
        if (ship.Detail.BuyType == BUY_TYPE.InLegion ||
            ship.Detail.BuyType == BUY_TYPE.Invite)
        {
            return false;
        }

        // Only a ship that is still locked and not yet bought can be buyable.
        if ((ship.IsLocked == false || ship.IsBuy == true))
            return false;

        // Only the base plane of its group qualifies, and only while no other plane in the same
        // BaseGroup is unlocked. For example, an unlocked sibling in that group makes the base
        // plane not buyable.
        if (ship.Detail.BasePlaneID == ship.Id)
        {
            PlayerInfo info = Global.PlayerInfo;
            if (info == null)
                return false;

            List<MainShipInfo> ships = info.Inventory.MainShipList;
            ships.Sort(new System.Comparison<MainShipInfo>(SortByID));
            for (int x = 0; x < ships.Count; x++)
            {
                MainShipInfo planInfo = ships[x];
                if (planInfo.Detail.BaseGroup == ship.Detail.BaseGroup && planInfo.Id != ship.Id
                    && planInfo.IsLocked == false)
                {
                    return false;
                }
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True only for a derived plane whose base plane exists and is at max level; base planes
    /// themselves always give false.
    /// </summary>
    private bool IsBasePlaneMaxLevel(MainShipInfo ship)
    {
        if (ship.Detail.BasePlaneID != ship.Id)
        {
            MainShipInfo planeInfo = Global.PlayerInfo.Inventory.FindMainShipByDataId(ship.Detail.BasePlaneID);
            if (planeInfo == null)
                return false;

            return planeInfo.IsMaxLevel;
        }
        else
        {
            return false;
        }
    }

    void RefreshRootGrid()
    {
        // Turning sorting off makes Reposition keep the children in creation order, which is the
        // ship Id order that the list numbers assume.
        RootGrid.GetComponent<UIGrid>().sorted = false;
        RootGrid.GetComponent<UIGrid>().Reposition();
        NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
        // Scrolls the panel back to its start after the new layout.
        DraggablePanel.ResetPosition();
    }

    //return PlaneItemUI
    PlaneItemUI FindGridItemByIndex(int index)
    {
        // Searches the whole hierarchy under RootGrid by inventory Idx, whereas GetPlaneItemUI
        // looks only at direct children and matches the data Id.
        PlaneItemUI[] items = RootGrid.GetComponentsInChildren<PlaneItemUI>();
        if (items == null)
            return null;

        for (int x = 0; x < items.Length; x++)
        {
            if (items[x]._Index == index)
            {
                return items[x];
            }
        }

        return null;
    }

    void RemoveUI()
    {
        int count = RootGrid.transform.GetChildCount();
        if (count <= 0)
            return;

        // widgetsAreStatic is turned off during the destruction and restored to its earlier value
        // afterwards.
        bool before = panel.widgetsAreStatic;
        panel.widgetsAreStatic = false;
        // Destroying immediately removes the child at once, so walking backwards keeps the
        // remaining indexes valid.
        for (int i = count - 1; i >= 0; --i)
        {
            Transform obj = RootGrid.transform.GetChild(i);
            if (obj != null)
            {
                NGUITools.DestroyImmediate(obj.gameObject);
            }
        }

        DraggablePanel.RestrictWithinBounds(true);
        // Resets any SpringPanel's target to the origin, so a running spring scroll does not pull
        // the new list toward the old offset.
        SpringPanel sp = panel.GetComponent<SpringPanel>();
        if (sp != null)
        {
            Vector3 pos = sp.target;
            pos.Set(0, 0, 0);
            sp.target = pos;
        }

        panel.widgetsAreStatic = before;

        RootGrid.transform.DetachChildren();
    }

    void OnDragFinished()
    {
        // Nothing is centered when the view filter lists no planes.
        GameObject centered = RootGrid.GetComponent<UICenterOnChild>().centeredObject;
        if (centered == null)
            return;
        PlaneItemUI item = centered.GetComponent<PlaneItemUI>();
        // The centered item becomes selected, and its inventory Idx sets the current ship.
        item._IsSelect = true;

        PlayerInfo info = Global.PlayerInfo;
        if (info != null)
        {
            info.CurrentMainShip = info.Inventory.FindMainShip(item._Index);
        }

        HangarUIManager.Get.UpdateUI();
    }

    //아이템 선택하기
    public void SetSelect(int itemID)
    {
        PlaneItemUI item = GetPlaneItemUI(itemID);
        if (null == item)
            return;

        float cellWidth = RootGrid.GetComponent<UIGrid>().cellWidth;
        // Each preceding item shifts the grid left by one cell width. With clipRange.x 0,
        // cellWidth 200 and list number 3, the grid moves to x = -600, and Recenter then snaps to
        // the nearest child.
        float MaxPos = DraggablePanel.GetComponent<UIPanel>().clipRange.x - (cellWidth * (item._ItemListCount));

        item._IsSelect = true;

        PlayerInfo info = Global.PlayerInfo;
        if (info != null)
        {
            info.CurrentMainShip = info.Inventory.FindMainShip(item._Index);
        }

        IsModelChangeClick = true;

        gameObject.transform.localPosition = new Vector3(MaxPos, 0f, 0f);
        RootGrid.GetComponent<UICenterOnChild>().Recenter();

        HangarUIManager.Get.UpdateUI();

        IsModelChangeClick = false;
    }

    /// <summary>
    /// Recenters and refreshes the hangar, then clears the guard that SetSelect sets.
    /// </summary>
    void MoveEnd(UITweener tween)
    {
        RootGrid.GetComponent<UICenterOnChild>().Recenter();
        HangarUIManager.Get.UpdateUI();

        IsModelChangeClick = false;
    }

    public GameObject GetCenterItem()
    {
        GameObject Center = RootGrid.GetComponent<UICenterOnChild>().centeredObject;

        return Center;
    }

    public GameObject GetCenterItemRecenter()
    {
        // Recenters only when nothing is centered yet, so an existing centering is left in place.
        if (RootGrid.GetComponent<UICenterOnChild>().centeredObject == null)
        {
            RootGrid.GetComponent<UICenterOnChild>().Recenter();
        }

        GameObject Center = RootGrid.GetComponent<UICenterOnChild>().centeredObject;

        return Center;
    }

    /// <summary>
    /// Returns the inventory Idx of the neighbouring item by list number. Past either end, it gives
    /// the first child when moving next or the last child when moving back, which wraps around; it
    /// returns -1 if the centered object has no PlaneItemUI.
    /// </summary>
    public int FindNextPlaneIdx(bool isNext)
    {
        int findIdx = -1;

        PlaneItemUI item = GetCenterItem().GetComponent<PlaneItemUI>();
        if (null != item)
        {
            int dir = isNext ? 1 : -1;
            int listCount = item._ItemListCount + dir;
            PlaneItemUI nextItem = GetListCountPlaneItemUI(listCount);

            if (null != nextItem)
            {
                findIdx = nextItem._Index;
            }
            else
            {
                findIdx = GetNextPlaneIdx(isNext);
            }
        }

        return findIdx;
    }
	
	public void MoveNextPlane(bool isNext)
    {
        if (IsModelChangeClick)
            return;

        PlaneItemUI item = GetCenterItem().GetComponent<PlaneItemUI>();
        if (null == item)
            return;

        //리스트상의 다음 항목
        int dir = isNext ? 1 : -1;
        int listCount = item._ItemListCount + dir;
        PlaneItemUI nextItem = GetListCountPlaneItemUI(listCount);

        if (null != nextItem)
        {
            // A neighbour in the list is selected through SetSelect, which also scrolls the grid
            // to it.
            SetSelect(nextItem._ItemID);
        }
        else
        {
            //해당방향 끝 항목
            int idx = GetNextPlaneIdx(isNext);
            if (idx != -1)
            {
                // Past the end of the list, the wrap-around ship becomes current directly, without
                // scrolling.
                MainShipInfo ship = Global.PlayerInfo.Inventory.FindMainShip(idx);
                if (ship != null)
                {
                    Global.PlayerInfo.CurrentMainShip = ship;
                    // Reassigning _ViewType to its own value invokes the property's setter again.
                    HangarUIManager.Get._ViewType = HangarUIManager.Get._ViewType;
                }
            }
        }
    }

    /// <summary>
    /// Checks only the direct neighbour and does not wrap, unlike MoveNextPlane.
    /// </summary>
    public bool IsHaveNextPlane()
    {
        PlaneItemUI item = GetCenterItem().GetComponent<PlaneItemUI>();
        if (null == item)
            return false;

        int dir = 1;
        int listCount = item._ItemListCount + dir;
        PlaneItemUI nextItem = GetListCountPlaneItemUI(listCount);

        if (null != nextItem)
        {
            return true;
        }

        return false;
    }

    public bool IsHavePrevPlane()
    {
        PlaneItemUI item = GetCenterItem().GetComponent<PlaneItemUI>();
        if (null == item)
            return false;

        int dir = -1;
        int listCount = item._ItemListCount + dir;
        PlaneItemUI nextItem = GetListCountPlaneItemUI(listCount);

        if (null != nextItem)
        {
            return true;
        }

        return false;
    }
    
    //방향에따라 끝항목의 Index를 가져오기
    int GetNextPlaneIdx(bool isNext)
    {
        // Child order matches list order because items are created in sequence and the grid is not
        // sorted, so child 0 is the first item.
        int maxIdx = RootGrid.transform.childCount;
        int selectIdx = 0;
		if(false == isNext)
		{
			selectIdx = maxIdx -1;
		}
		
        Transform t = RootGrid.transform.GetChild(selectIdx);
        if (t != null)
        {
            PlaneItemUI item =t.GetComponent<PlaneItemUI>();
            if (item != null)
            { 
                return item._Index;
            }
        }

        return -1;
    }

    PlaneItemUI GetPlaneItemUI(int itemID)
    {
        int maxIdx = RootGrid.transform.childCount;
        // Searches backwards from the last child, so if two children share a data Id, the later
        // one is returned.
        for (int i = maxIdx - 1; i >= 0; --i)
        {
            Transform  t = RootGrid.transform.GetChild(i);
            if (t != null)
            {
                PlaneItemUI item = t.GetComponent<PlaneItemUI>();
                if (item != null && item._ItemID == itemID)
                {
                    return item;
                }
            }
        }

        return null;
    }

    PlaneItemUI GetListCountPlaneItemUI(int itemCount)
    {
        // The same backwards search as GetPlaneItemUI, but matching the list number.
        int maxIdx = RootGrid.transform.childCount;
        for (int i = maxIdx - 1; i >= 0; --i)
        {
            Transform t = RootGrid.transform.GetChild(i);
            if (t != null)
            {
                PlaneItemUI item = t.GetComponent<PlaneItemUI>();
                if (item != null && item._ItemListCount == itemCount)
                {
                    return item;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Puts unlocked ships before locked ones and then orders by ascending Id, so an unlocked Id 9
    /// comes before a locked Id 2.
    /// </summary>
    public static int SortByItem(MainShipInfo a, MainShipInfo b)
    {
        if (a.IsLocked == b.IsLocked)
        {
            if (a.Id > b.Id)
                return 1;

            if (a.Id < b.Id)
                return -1;
        }
        else
        {
            if (a.IsLocked && !b.IsLocked)
                return 1;

            if (!a.IsLocked && b.IsLocked)
                return -1;
        }

        return 0;
    }

    /// <summary>
    /// Orders by ascending data Id; equal Ids compare as 0.
    /// </summary>
    public static int SortByID(MainShipInfo a, MainShipInfo b)
    {
        if (a.Id > b.Id)
            return 1;

        if (a.Id < b.Id)
            return -1;

        return 0;
    }
}
