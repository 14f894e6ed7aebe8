/*
 * Builds a draggable row of PlaneItemUI entries for the player's sub planes, filtered by
 * HangarUIManager's view type, and keeps the centered entry in step with PlayerInfo.CurrentSub.
 * UpdateUI destroys the old entries, rebuilds them in Id order and selects the current sub. Each
 * entry's _ItemListCount is its row position, which the next and previous lookups use; _Index
 * holds the inventory Idx and _ItemID the data Id. Selection, drag end and wrap-around moves all
 * write CurrentSub and then refresh the hangar.
 */
using UnityEngine;

public class SubPlaneItemGrid : MonoBehaviour {	

	public GameObject RootGrid;				//放置複數個PlaneItemUI的父GameObject
	public GameObject ItemPref_SubPlane;	//要生成的PlaneItemUI		
	public UIDraggablePanel DraggablePanel;	//拖動時的PANEL	

	private UIPanel panel;
	/// <summary>
	/// True while SetSelect runs the hangar refresh, so MoveNextPlane ignores calls made during it.
	/// </summary>
	private bool IsModelChangeClick;

	// Use this for initialization
	void Start () {
		if(null != DraggablePanel)
		{
			DraggablePanel.onDragFinished += OnDragFinished;
		}
		
		// Without an assigned root, this object becomes the grid and gains a UIGrid if it has
		// none.
		if(null == RootGrid)
		{
			UIGrid grid = this.gameObject.GetComponent<UIGrid>();
			if(null == grid){
				this.gameObject.AddComponent<UIGrid>();
				RootGrid = this.gameObject;
			}
			else{
				RootGrid = this.gameObject;
			}
		}
		// RemoveUI depends on this panel, so UpdateUI needs Start to have run first.
		panel = NGUITools.FindInParents<UIPanel>(gameObject);

		UpdateUI();
	}
	public void UpdateUI(){
		RemoveUI();
		
		CreateSubPlane();
	}


	void CreateSubPlane(){
		
		PlayerInfo pPlayer = Global.PlayerInfo;
		if(null == pPlayer){ return ; }
		
		System.Collections.Generic.List<SubShipInfo> pList = pPlayer.Inventory.SubShipList;
		// Sorts the inventory's own list in place by ascending Id, which fixes the row order.
		pList.Sort(SortByID);
		
		int ItemListCount = 0;
		// Holds the data Id of the first ship listed; it is used below as the fallback current
		// sub.
		int pItemId = 0;
		
		for(int i=0 ; i<pList.Count ; i++)
		{
			SubShipInfo pShipInfo = pList[i];
			
			// Reuses an entry that already carries this Idx. A new entry is created only when the
			// view type admits the ship.
			PlaneItemUI ShipUI = FindGridItemByIndex(pShipInfo.Idx);
			if(null == ShipUI){
				// In the ALL view, this branch and the later ALL branch together list every ship,
				// locked or not.
				if(HangarUIManager.Get.PlaneViewType == ePlaneViewType.ALL && !pShipInfo.IsLocked){
					
					if(pItemId == 0)
					{
						pItemId = pShipInfo.Id;
					}
					
					GameObject pUI = NGUITools.AddChild(RootGrid, ItemPref_SubPlane );
					ShipUI = pUI.GetComponent<PlaneItemUI>();
				}else if(HangarUIManager.Get.PlaneViewType == ePlaneViewType.BUY ){
					
					if(IsSubPlaneBuy(pShipInfo)){
						if(pItemId == 0)
						{
							pItemId = pShipInfo.Id;
						}
						
						GameObject pUI = NGUITools.AddChild(RootGrid, ItemPref_SubPlane );
						ShipUI = pUI.GetComponent<PlaneItemUI>();
					}
				}else if(HangarUIManager.Get.PlaneViewType == ePlaneViewType.ALL ){
					
					if(pItemId == 0)
					{
						pItemId = pShipInfo.Id;
					}
					
					GameObject pUI = NGUITools.AddChild(RootGrid, ItemPref_SubPlane );
					ShipUI = pUI.GetComponent<PlaneItemUI>();
				}else if(HangarUIManager.Get.PlaneViewType == ePlaneViewType.EVENT ){
					
					// The EVENT view lists only ships that have a SubBuy sale entry.
					bool isSaleEvent = (pPlayer.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.SubBuy, pShipInfo.Id) != null);
					if(isSaleEvent){
						if(pItemId == 0)
						{
							pItemId = pShipInfo.Id;
						}
						
						GameObject pUI = NGUITools.AddChild(RootGrid, ItemPref_SubPlane );
						ShipUI = pUI.GetComponent<PlaneItemUI>();
					}
				}
			}
			
			if(null == ShipUI){ continue; }
			
			// Positions follow list order: if ships with Id 3, 5 and 9 are all listed, they get 0,
			// 1 and 2.
			ShipUI._ItemListCount = ItemListCount++;
			ShipUI._Index = pShipInfo.Idx;
			ShipUI._ItemID = pShipInfo.Id;
			ShipUI._ItemTextureName = pShipInfo.Detail.Icon_Resource;
			ShipUI._IsLock = pShipInfo.IsLocked;
			ShipUI._IsSelect = false;

			bool isMaxUpdataPlane = ( pPlayer.Inventory.SubPlaneMaxUpgradeAndClass(pShipInfo) != 0);
			bool isEventSale = (pPlayer.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.SubBuy, pShipInfo.Id) != null);
			// The sale badge shows when the max-upgrade check is non-zero or a SubBuy sale exists.
			ShipUI._IsSale = ( isMaxUpdataPlane || (isEventSale));
			
			ShipUI._PlaneType = HangarUIManager.UI_PLANETYPE.SUBPLANE;

			ShipUI._BackgroundTextureName = "FIT_MAIN_SLOT";
		}
		
		RefreshRootGrid();
		
		// If anything was listed, the current sub is replaced by the first listed ship when the
		// view is BUY or EVENT, or when it is ALL and the current sub is locked.
		if(pItemId != 0)
		{		
			if(null !=  pPlayer.CurrentSub)
			{
				if(((HangarUIManager.Get.PlaneViewType == ePlaneViewType.BUY )||(HangarUIManager.Get.PlaneViewType == ePlaneViewType.EVENT)) || 
				  (HangarUIManager.Get.PlaneViewType == ePlaneViewType.ALL && pPlayer.CurrentSub.IsLocked) )
				{
					pPlayer.CurrentSub = pPlayer.Inventory.FindSubShipByDataId(pItemId);
				}
			}
		}
		
		if(null != pPlayer.CurrentSub)
		{
			// SetSelect matches the data Id, so a current sub that is not in the row leaves
			// nothing selected.
			SetSelect(pPlayer.CurrentSub.Id);
		}  
		
	}
	
	/// <summary>
	/// A ship counts for the BUY view when it is locked, or when it is unlocked, at max level and
	/// has a non-zero StepUpSub.
	/// </summary>
	bool IsSubPlaneBuy(SubShipInfo ship){
		if(null == Global.PlayerInfo){ return false; }
		Inventory inven = Global.PlayerInfo.Inventory;
		if(null == inven){ return false; }
		
		
		//玩家已經有的子機，可以升級的
		if(!ship.IsLocked && ship.IsMaxLevel && ship.Detail.StepUpSub != 0)
		{
			return true;
		}
		//解鎖
		if(ship.IsLocked)
		{
			return true;
		}
		return false;
	}

	void RefreshRootGrid()
	{
		// Unsorted repositioning keeps child order, so the layout matches _ItemListCount. The
		// root's parent must carry the UIDraggablePanel.
		RootGrid.GetComponent<UIGrid>().sorted = false;
		RootGrid.GetComponent<UIGrid>().Reposition();
		NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
		RootGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	PlaneItemUI FindGridItemByIndex(int index)
	{
		PlaneItemUI[] itemUIs = RootGrid.GetComponentsInChildren<PlaneItemUI>();
		if(null == itemUIs){
			return null;
		}
		for(int i = 0; i <itemUIs.Length ; i++){
			if(itemUIs[i]._Index == index){
				return itemUIs[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Destroys entries immediately so the rebuild in the same call starts from an empty grid.
	/// widgetsAreStatic is lifted for the duration and then restored, and zeroing the spring target
	/// scrolls the panel back to the start.
	/// </summary>
	void RemoveUI(){	
		int RootGridChildeCount = RootGrid.transform.GetChildCount();
		if(RootGridChildeCount <= 0){ return; }
		
		bool isStatics = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		
		for(int i= RootGridChildeCount - 1 ; i>=0 ; i--){
			Transform child =  RootGrid.transform.GetChild(i);
			if(null != child){
				NGUITools.DestroyImmediate(child.gameObject);
			}
		}	
		DraggablePanel.RestrictWithinBounds(true);
		SpringPanel spring = panel.GetComponent<SpringPanel>();
		if(null != spring){
			Vector3 pos = spring.target;
			pos.Set(0.0f, 0.0f, 0.0f);
			spring.target = pos;
		}
		panel.widgetsAreStatic = isStatics;
		RootGrid.transform.DetachChildren();
	}

	void OnDragFinished()
	{
		// Nothing is centered when the view filter lists no sub planes.
		GameObject centered = RootGrid.GetComponent<UICenterOnChild>().centeredObject;
		if(null == centered){ return; }
		// Setting _IsSelect deselects the other entries; CurrentSub then follows the centered
		// entry's Idx.
		PlaneItemUI centerItem = centered.GetComponent<PlaneItemUI>();
		centerItem._IsSelect = true;

		PlayerInfo pPlayer = Global.PlayerInfo;
		if(null != pPlayer)
		{
			pPlayer.CurrentSub = pPlayer.Inventory.FindSubShip(centerItem._Index);
		}
		HangarUIManager.Get.UpdateUI();
	}

	/// <summary>
	/// Takes a data Id. The offset moves the row so the entry sits at the clip centre: with clip x
	/// 0 and cellWidth 200, the entry at position 2 puts the row at x -400.
	/// </summary>
	public void SetSelect(int itemID){
		PlaneItemUI itemUI = GetPlaneItemUI(itemID);
		if(null == itemUI){ return; }

		float cellWidth = RootGrid.GetComponent<UIGrid>().cellWidth;
		float pos_x = DraggablePanel.gameObject.GetComponent<UIPanel>().clipRange.x - (cellWidth * itemUI._ItemListCount);

		itemUI._IsSelect = true;
		PlayerInfo pPlayer = Global.PlayerInfo;
		if(null != pPlayer)
		{
			pPlayer.CurrentSub = pPlayer.Inventory.FindSubShip(itemUI._Index);
		}


		IsModelChangeClick = true;

		this.gameObject.transform.localPosition = new Vector3(pos_x, 0, 0);
		RootGrid.GetComponent<UICenterOnChild>().centeredObject = itemUI.gameObject;
		HangarUIManager.Get.UpdateUI();
		IsModelChangeClick = false;
	}

	void MoveEnd(UITweener tween)
	{
		RootGrid.GetComponent<UICenterOnChild>().Recenter();
		HangarUIManager.Get.UpdateUI();
		IsModelChangeClick =false;
	}

	/// <summary>
	/// Returns the Idx of the neighbouring entry. Past either end it wraps, so next from the last
	/// entry gives the first entry's Idx; it returns -1 when the centered object has no
	/// PlaneItemUI.
	/// </summary>
	public int GetNextPlaneIdx(bool isNext)
    {
		int retID = -1;
		PlaneItemUI pItemUI = GetCenterItem().GetComponent<PlaneItemUI>();
		if(null != pItemUI)
		{
			int MoveListCount = (isNext)?1:-1;
			int nextListCount = pItemUI._ItemListCount + MoveListCount;
			PlaneItemUI nextPlaneItemUI = GetListCountPlaneItemUI(nextListCount);
			if(null != nextPlaneItemUI){
				retID = nextPlaneItemUI._Index;
			}
			else{
				retID = GetNextSubIdx(isNext);
			}
		}
		return retID;
	}

	/// <summary>
	/// Inside the row, the neighbour is selected through SetSelect. At an end, CurrentSub jumps to
	/// the wrapped ship and HangarUIManager's _ViewType is assigned its own value instead.
	/// </summary>
	public void MoveNextPlane(bool isNext)
	{
		if(IsModelChangeClick){return;}
		PlaneItemUI pItemUI = GetCenterItem().GetComponent<PlaneItemUI>();
		if(null == pItemUI){ return; }
		
		int MoveListCount = (isNext)?1:-1;
		int nextListCount = pItemUI._ItemListCount + MoveListCount;
		PlaneItemUI nextPlaneItemUI = GetListCountPlaneItemUI(nextListCount);
		if(null != nextPlaneItemUI){
			SetSelect(nextPlaneItemUI._ItemID);

		}
		else{
			int idx = GetNextSubIdx(isNext);
			if(idx != -1){
				SubShipInfo ship = Global.PlayerInfo.Inventory.FindSubShip(idx);
				if(null != ship){
					Global.PlayerInfo.CurrentSub = ship;
					HangarUIManager.Get._ViewType = HangarUIManager.Get._ViewType;
				}
			}
		}
	}

	/// <summary>
	/// Next picks the first child and previous picks the last, which gives the wrap-around target.
	/// </summary>
	int GetNextSubIdx(bool isNext){
		int childCount = RootGrid.transform.childCount;
		int number = 0;

		if(!isNext){
			number = childCount - 1;
		}
		
		Transform child = RootGrid.transform.GetChild(number);
		if(null != child)
		{
			PlaneItemUI pItem = child.GetComponent<PlaneItemUI>();
			if(null != pItem)
			{
				return pItem._Index;
			}
		}
		return -1;
	}

	/// <summary>
	/// Unlike the move methods, these checks never wrap, so they report false at the ends.
	/// </summary>
	public bool IsHaveNextPlane(){
		PlaneItemUI pItemUI = GetCenterItem().GetComponent<PlaneItemUI>();
		if(null == pItemUI){ return false; }
		
		int MoveListCount = 1;
		int nextListCount = pItemUI._ItemListCount + MoveListCount;
		PlaneItemUI nextPlaneItemUI = GetListCountPlaneItemUI(nextListCount);
		if(null != nextPlaneItemUI){
			return true;	
		}
		return false;
	}

	public bool IsHavePrevPlane(){
		PlaneItemUI pItemUI = GetCenterItem().GetComponent<PlaneItemUI>();
		if(null == pItemUI){ return false; }
		
		int MoveListCount = -1;
		int nextListCount = pItemUI._ItemListCount + MoveListCount;
		PlaneItemUI nextPlaneItemUI = GetListCountPlaneItemUI(nextListCount);
		if(null != nextPlaneItemUI){
			return true;	
		}
		return false;
	}

	public GameObject GetCenterItem()
	{
		GameObject go = RootGrid.GetComponent<UICenterOnChild>().centeredObject;
		return go;
	}

	/// <summary>
	/// Forces a recenter first when nothing is centered.
	/// </summary>
	public GameObject GetCenterItemRecenter()
	{
		if(null == RootGrid.GetComponent<UICenterOnChild>().centeredObject)
		{
			RootGrid.GetComponent<UICenterOnChild>().Recenter();
		}
		
		GameObject go = RootGrid.GetComponent<UICenterOnChild>().centeredObject;
		return go;
	}

	/// <summary>
	/// Matches by data Id, scanning children from last to first.
	/// </summary>
	PlaneItemUI GetPlaneItemUI(int itemID){
		int RootGridChildeCount = RootGrid.transform.childCount;
		
		for(int i= RootGridChildeCount -1 ; i>=0 ; i--)
		{
			
			Transform child =  RootGrid.transform.GetChild(i);
			if(null != child){
				PlaneItemUI PlaneUI = child.GetComponent<PlaneItemUI>();
				if(null != PlaneUI && itemID == PlaneUI._ItemID){
					return PlaneUI;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Matches by row position rather than by Id.
	/// </summary>
	PlaneItemUI GetListCountPlaneItemUI(int itemCount){
		int RootGridChildeCount = RootGrid.transform.childCount;
		
		for(int i= RootGridChildeCount -1 ; i>=0 ; i--)
		{
			
			Transform child =  RootGrid.transform.GetChild(i);
			if(null != child){
				PlaneItemUI PlaneUI = child.GetComponent<PlaneItemUI>();
				if(null != PlaneUI && itemCount == PlaneUI._ItemListCount){
					return PlaneUI;
				}
			}
		}
		return null;
	}


	/// <summary>
	/// Puts unlocked ships before locked ones, each group in ascending Id.
	/// </summary>
	public static int SortByItem(SubShipInfo a, SubShipInfo b)
	{
		if(a.IsLocked == b.IsLocked){
			if (a.Id > b.Id){
				return 1;
			}
			else if (a.Id < b.Id){
				return -1;
			}
		}else{
			if (a.IsLocked && !b.IsLocked){
				return 1;
			}
			else if (!a.IsLocked && b.IsLocked){
				return -1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Sorts by ascending Id; CreateSubPlane uses this order.
	/// </summary>
	public static int SortByID(SubShipInfo a, SubShipInfo b)
	{
		
		if (a.Id > b.Id){
			return 1;
		}
		else if (a.Id < b.Id){
			return -1;
		}
		return 0;
	}

	public static int SortByStepAndID(SubShipInfo a, SubShipInfo b)
	{
		if (a.Detail.Step > b.Detail.Step){
			return 1;
		}
		else if (a.Detail.Step <= b.Detail.Step){
			if(a.Id > b.Id){
				return 1;
			}
			else if (a.Id < b.Id){
				return -1;
			}
		}
		return 0;
	}
}
