/*
 * Fills a scrollable NGUI grid with one item per player main ship that can be picked to continue,
 * and enlarges whichever item the panel centres. Each time the object is enabled, ShowGrid clears
 * the old items and sorts the inventory's ship list. It skips ships that are locked, already used
 * in this game or, at mode level 2, below step 3, and gives each new item its icon, favour count
 * and a background slot chosen by plane family. It then lays out the grid, shifts the panel,
 * recentres it and runs OnSelectPlane, which is also hooked to the panel's drag-finished event;
 * focusedObject keeps the enlarged item between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContinueGridController : MonoBehaviour {
	
	
	public GameObject gridItem;
	public UIGrid targetGrid;
	public UICenterOnChild centerOnChild;
	
	/// <summary>
	/// Holds the ships to show; after FavorListPlaneSort it refers to the inventory's own
	/// MainShipList, so sorting it reorders that list.
	/// </summary>
	List <MainShipInfo> FavorListPlane = new List<MainShipInfo>();


	/// <summary>
	/// Item enlarged by the last OnSelectPlane call, shrunk back when another item becomes centred.
	/// </summary>
	private GameObject focusedObject;
	
	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		// Rebuilding on every enable picks up ships unlocked or used since the grid was last
		// shown.
		ShowGrid ();
	}
	
	void FavorListPlaneSort()
	{
		FavorListPlane.Clear ();
		PlayerInfo playerInfo = Global.PlayerInfo;
		if (playerInfo != null) {
			FavorListPlane = playerInfo.Inventory.MainShipList;


			FavorListPlane.Sort(SortByItem);

					}
	}

	/// <summary>
	/// Puts ships with FavorCount -1 after all others, other ships by ascending FavorCount, and two
	/// -1 ships by ascending Id. Example: counts 2, -1, 0 sort to 0, 2, -1; two -1 ships with Ids 7
	/// and 3 sort to 3, 7. Two ships sharing any count other than -1 compare equal.
	/// </summary>
	public static int SortByItem(MainShipInfo a,MainShipInfo  b)
	{
			if (a.FavorCount != -1 || b.FavorCount != -1)
			{
				if (a.FavorCount == -1)
					return 1;
				else if (b.FavorCount == -1)
					return -1;
				
				if (a.FavorCount > b.FavorCount)
					return 1;
				else if (a.FavorCount < b.FavorCount)
					return -1;
			}
			else if (a.FavorCount == b.FavorCount)
			{
				if (a.Id > b.Id)
					return 1;
				else if (a.Id < b.Id)
					return -1;
			}
			
			return 0;
	}

	void ShowGrid()
	{
		RemoveUI ();

		FavorListPlaneSort();
		foreach (var itr in FavorListPlane) {
						// Each filter below drops the ship before any grid item is made for it.
						if(itr.IsLocked)
							continue;

						if(Global.PlayerInfo.GameInfo.UsedMainShip.Contains(itr.Detail.PlaneType))
								continue;
				// At mode level 2 only ships whose Step is 3 or more are listed.
				if (SetupDataInfo.Get.ModeLevel == 2)
				{
					if(itr.Detail.Step<3)
						continue;
				}
			
				GameObject gridObj = NGUITools.AddChild(targetGrid.gameObject, gridItem);
				ContinueGridPlaneItem itemInfo = gridObj.GetComponent<ContinueGridPlaneItem>();
				itemInfo.planeType =  itr.Detail.PlaneType;
				itemInfo.resourceName = itr.Detail.Icon_Resource;
				// Items start at 85% scale, the same size OnSelectPlane returns a deselected item
				// to.
				itemInfo.transform.localScale = itemInfo.transform.localScale *0.85f;
				itemInfo.FavorCount = itr.FavorCount;
				// The background comes from the ability's plane type, not from the
				// Detail.PlaneType used for the icon; any type not listed falls back to slot 1.
				switch(itr.Ability.Detail.PlaneType)
				{
				case MAIN_PLANE_TYPE.Saver1:
				case MAIN_PLANE_TYPE.Saver2:
				case MAIN_PLANE_TYPE.Saver3:
				case MAIN_PLANE_TYPE.Saver4:
				case MAIN_PLANE_TYPE.Saver5:
					itemInfo.slotName = "FIT_MAIN_SLOT_1";
					break;
				case MAIN_PLANE_TYPE.SkyWing1:
				case MAIN_PLANE_TYPE.SkyWing2:
				case MAIN_PLANE_TYPE.SkyWing3:
				case MAIN_PLANE_TYPE.SkyWing4:
				case MAIN_PLANE_TYPE.SkyWing5:
				case MAIN_PLANE_TYPE.Huntress1:
				case MAIN_PLANE_TYPE.Huntress2:
				case MAIN_PLANE_TYPE.Huntress3:
				case MAIN_PLANE_TYPE.Huntress4:
					itemInfo.slotName = "FIT_MAIN_SLOT_2";
					break;
				case MAIN_PLANE_TYPE.SilverHawk1:
				case MAIN_PLANE_TYPE.SilverHawk2:
				case MAIN_PLANE_TYPE.SilverHawk3:
				case MAIN_PLANE_TYPE.SilverHawk4:
				case MAIN_PLANE_TYPE.SilverHawk5:
				case MAIN_PLANE_TYPE.TopGun1:
				case MAIN_PLANE_TYPE.TopGun2:
				case MAIN_PLANE_TYPE.TopGun3:
				case MAIN_PLANE_TYPE.TopGun4:
					itemInfo.slotName = "FIT_MAIN_SLOT_3";
					break;
				case MAIN_PLANE_TYPE.Angel1:
				case MAIN_PLANE_TYPE.Angel2:
				case MAIN_PLANE_TYPE.Angel3:
				case MAIN_PLANE_TYPE.Angel4:
				case MAIN_PLANE_TYPE.Angel5:
					itemInfo.slotName = "FIT_MAIN_SLOT_4";
					break;
				case MAIN_PLANE_TYPE.Ghost1:
				case MAIN_PLANE_TYPE.Ghost2:
				case MAIN_PLANE_TYPE.Ghost3:
				case MAIN_PLANE_TYPE.Ghost4:
					itemInfo.slotName = "FIT_MAIN_SLOT_5";
					break;
				case MAIN_PLANE_TYPE.Claymore1:
				case MAIN_PLANE_TYPE.Claymore2:
				case MAIN_PLANE_TYPE.Claymore3:
				case MAIN_PLANE_TYPE.Claymore4:
				case MAIN_PLANE_TYPE.Claymore5:
				case MAIN_PLANE_TYPE.Volcano1:
				case MAIN_PLANE_TYPE.Volcano2:
				case MAIN_PLANE_TYPE.Volcano3:
				case MAIN_PLANE_TYPE.Volcano4:
					itemInfo.slotName = "FIT_MAIN_SLOT_6";
					break;
				case MAIN_PLANE_TYPE.DarkSoul1:
				case MAIN_PLANE_TYPE.HolyAvenger1:
					itemInfo.slotName = "FIT_MAIN_SLOT_7";
					break;
				default:
					itemInfo.slotName = "FIT_MAIN_SLOT_1";
					break;
				}
		}
		
		// OnSelectPlane runs again whenever a drag on the parent draggable panel ends.
		NGUITools.FindInParents<UIDraggablePanel>(gameObject).onDragFinished += OnSelectPlane;
		
		// Layout, panel shift and recentre follow the loop so the centred item exists before
		// OnSelectPlane reads it.
		targetGrid.Reposition();
		
		InitPanelPos();
		
		centerOnChild.Recenter();
		
		OnSelectPlane();
	}
	
	void OnSelectPlane()
	{
		// Does nothing while no item is centred, for example when every ship was filtered out.
		GameObject centeredObject = centerOnChild.centeredObject;
		if(centeredObject==null)
			return ;
		
		// The previous item shrinks only when the centred item changed; re-centring the same item
		// just tweens it to 1.1 again.
		if(focusedObject!=centeredObject && focusedObject!=null)
		{
			TweenScale.Begin(focusedObject, .1f, Vector3.one * 0.85f);
		}
		
		TweenScale.Begin(centeredObject, .1f, Vector3.one * 1.1f);
		
		focusedObject = centeredObject;
	}
	
	void RemoveUI()
	{
		int childCount = transform.GetChildCount();

		// An empty grid needs no clearing, and this early return also skips the panel reset below.
		if( childCount <= 0) return;

		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		UIDraggablePanel draggablePanel = transform.parent.GetComponent<UIDraggablePanel>();

		// The panel's static-widget flag is turned off during the destruction and restored
		// afterwards.
		bool busePreservedByDestroying = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;

		// Walking from the last index down keeps lower indices valid while DestroyImmediate
		// removes children.
		for(int i = childCount -1 ;  i >= 0 ; --i )
		{
			Transform childTrans = transform.GetChild(i);
			if(childTrans != null)
				NGUITools.DestroyImmediate(childTrans.gameObject);
		}

		// With the items gone, the panel is pulled back inside its bounds and any spring scroll is
		// aimed at the origin, so the rebuilt grid starts from its beginning.
		draggablePanel.RestrictWithinBounds(true);
		
		SpringPanel ScrollObject = panel.GetComponent<SpringPanel>();
		if(ScrollObject !=null)
		{
				Vector3 _Postion= ScrollObject.target;
					_Postion.Set(0f, 0f ,0f);	
	
					ScrollObject.target = _Postion;
		}

		
		panel.widgetsAreStatic = busePreservedByDestroying;

		transform.DetachChildren();
	}
	
	void InitPanelPos()
	{
		UIPanel targetPanel = transform.parent.GetComponent<UIPanel>();
		if(targetPanel==null)
			return;
		Vector3 pos = targetPanel.transform.localPosition;
		// With a panel scale of 1, the clip centre ends at x 0 in the parent's space while the
		// grid content is shifted by 173.4545.
		pos.x = 173.4545f; // move mid position x
		targetPanel.transform.localPosition = pos;
		Vector4 range = targetPanel.clipRange;
		range.x = -173.4545f; // move mid position x
		targetPanel.clipRange = range;
	}
}
