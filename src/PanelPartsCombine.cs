/*
 * Drives the parts combination panel. The player picks a left part from a grid of owned parts
 * (grade R excluded), confirms it, then picks a right part of the same grade and sends a combine
 * request. partsCombineState moves None, FirstView, Select, SecondView, Combine. Grid clicks reach
 * ShowDescriptions through UIButtonMessage, and the bottom button's target method switches between
 * OnSelect and OnCombine. ResponseCombine rebuilds the inventory from the reply and shows a result
 * panel with an effect, and closing that panel resets everything. Show relies on Start having
 * already cached the two SelectedCombiParts components.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class PanelPartsCombine : MonoBehaviour
{
		
	private enum PARTS_COMBINE_STATE
	{
		None,
		FirstView,
		Select,
		SecondView,
		Combine
	}
	
	
	/// <summary>
	/// The resting position captured in Start. The panel tweens between this and x = 0.
	/// </summary>
	Vector3 startPosition;
		
	PARTS_COMBINE_STATE partsCombineState;
	
	bool IsVisible = false;
	
	public GameObject selectedLeftParts;
	public GameObject selectedRightParts;
	
	SelectedCombiParts selectedCombiLeftParts;
	SelectedCombiParts selectedCombiRightParts;
	
	public GameObject CombinationCost;
	public GameObject PanelPartsManage;
	public GameObject scrollView;
	public GameObject scrollBg;
	public GameObject grid;
	public GameObject listItem;
	
	int leftPartsID = 0;
	int rightPartsID = 0;
	
	ArrayList myPartsList = new ArrayList();
	PartsListItem prevSelectedItem = null;
	
	public GameObject CombiButtonLabel;
	public GameObject CombiButton;
	
	public GameObject combiEffect;
	GameObject particleEffect;
	int partsCombineCost = 0;
	
	public GameObject panelPartsManageResult;
	GameObject PartsCombiResult;
	

	// Use this for initialization
	void Start () 
	{
		startPosition = this.gameObject.transform.localPosition;
		
		selectedCombiLeftParts = selectedLeftParts.GetComponent<SelectedCombiParts>();
		selectedCombiRightParts = selectedRightParts.GetComponent<SelectedCombiParts>();

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Assigning the current value does nothing. Otherwise the panel tweens over 0.2 s to x = 0
	/// when shown or back to startPosition's x when hidden, keeping y and z.
	/// </summary>
	public bool _IsVisible
	{
		 get { return IsVisible; }
		 set	
		 {			
		 	if( IsVisible == value ) return;
		 
		 
			Vector3 StartPos = startPosition;
			
			IsVisible = value;
			
			if( IsVisible == true)
				StartPos.x = 0;

			TweenPosition tween = TweenPosition.Begin(gameObject, 0.2f, StartPos);
			tween.method = UITweener.Method.EaseOut;			
		 }
	}
	
	public void Show( int partsID = 0 )
	{
		_IsVisible = true;
		
		// When the given part is owned, the first pick is skipped and the panel opens at the
		// right-part choice with that part on the left. The default of 0 does a full reset unless
		// the inventory holds part 0.
		if(Global.PlayerInfo.Inventory.HasParts(partsID))
		{
			InitWithParts( partsID );
		}
		else
		{
			Init();
		}		
	}
	
	/// <summary>
	/// Full reset: state None, the grid refilled with every non-R part, both slots cleared, the
	/// bottom button set back to selection, and the cost label emptied.
	/// </summary>
	void Init( )
	{
		SetState( PARTS_COMBINE_STATE.None );
		InitScrollView();
		
		AddPartsItems();
		
		selectedCombiLeftParts.Init();
		selectedCombiRightParts.Init();
		ShowSelectionButton();
		
		CombinationCost.GetComponent<UILabel>().text = "";
	}
	
	/// <summary>
	/// ShowGradePartsItem clears and refills the grid itself, so AddPartsItems is not called here.
	/// Select disables the bottom button until a right part is clicked.
	/// </summary>
	void InitWithParts( int partsID )
	{
		InitScrollView();		
		SelectLeftParts( partsID );
		selectedCombiRightParts.Init();
		
		ShowSelectionButton();

		SetState( PARTS_COMBINE_STATE.Select );
		ShowGradePartsItem();
	}
	
	public void Close()
	{
		_IsVisible = false;
	
		// Grid items are destroyed first, then the manage panel refreshes its own list, which
		// picks up any combine that happened.
		RemoveAllPartsItems();
		
		PanelPartsManage.GetComponent<PanelPartsManage>().UpdateItemList();
	}
		
	void InitScrollView()
	{
		UIPanel si=scrollView.GetComponent<UIPanel>();
		
		// Resets the clip window and scroll offset to the top. The background collider is centred
		// on the clip area and made ten times its height so drags register anywhere along the
		// list.
		si.clipRange = new Vector4( 0f , -180f , 720f , 430f);
		si.transform.localPosition = new Vector3( 0f, 0f ,0f);
		
		BoxCollider bc = scrollBg.GetComponent<BoxCollider>();
		bc.center = new Vector3( si.clipRange.x, si.clipRange.y, 0f );
		bc.size = new Vector3 ( si.clipRange.z, si.clipRange.w * 10f, 0 );
	}
	
	/// <summary>
	/// Rebuilds myPartsList in inventory order, leaving out grade R parts. Both grid builders start
	/// from this list.
	/// </summary>
	void MakePartsList()
	{
		myPartsList.Clear();
		
		foreach(PartsAbilityInfo info in Global.PlayerInfo.Inventory.PartsAbilityList)
		{
			if (info.Detail.GetPartsGrade() == PARTS_GRADE.R)
		  	{
				continue;
		  	}
			
			myPartsList.Add( info );
		}
	}
	
	void AddPartsItems()
	{		
		MakePartsList();
		
		for(int i = 0; i < myPartsList.Count; i++)
		{
			GameObject obj = Instantiate(listItem) as GameObject;
			PartsAbilityInfo partsInfo = (PartsAbilityInfo)myPartsList[i];
			obj.name = partsInfo.Id.ToString();
			obj.transform.parent = grid.transform;
			
			// Five columns 130 apart starting at x -260, and rows 120 apart starting at y -40. For
			// example, item 7 lands in column 2, row 1, at (0, -160).
			obj.transform.localPosition = new Vector3( -260 + 130 * (i % 5), -40 - 120 * (i / 5), -11.0f);
			obj.transform.localRotation	= Quaternion.identity; 			
			obj.transform.localScale = new Vector3( 1, 1, 1 );
			
			// Clicking routes to ShowDescriptions on this panel. The item's name, set above to the
			// part ID, is what ShowDescriptions parses.
			obj.GetComponent<UIDragPanelContents>().draggablePanel = gameObject.GetComponent<UIDraggablePanel>();
			obj.GetComponent<UIButtonMessage>().target = gameObject;
			obj.GetComponent<UIButtonMessage>().functionName = "ShowDescriptions";
			BoxCollider bc = obj.GetComponent<BoxCollider>();
			bc.center = new Vector3(0, 0, -11.0f);
			
			PartsListItem script = obj.GetComponent<PartsListItem>();
			
			script.HideCursor();
			script.HideEquip();
			
			script.SetItemCount(partsInfo.Quantity.ToString());			
			script.SetPartsImageName(partsInfo.Detail.IconResource);
			script.PartsInfo = partsInfo;
		}
	}	
	
	void RemoveAllPartsItems()
	{
		ArrayList removeObj = new ArrayList();
		
		foreach(Transform child in grid.transform)
		{
			removeObj.Add( child.gameObject );
		}
		
		foreach(GameObject obj in removeObj)
		{
			NGUITools.Destroy(obj);
		}
	}
	
	/// <summary>
	/// Refills the grid with only the parts that share the left part's grade. The left part itself
	/// is listed with one fewer, so it cannot be picked against itself unless a second copy exists.
	/// For example, owning 3 shows 2, and owning 1 hides it. j counts only placed items, so skipped
	/// parts leave no gaps in the layout.
	/// </summary>
	void ShowGradePartsItem()
	{
		InitScrollView();
		RemoveAllPartsItems();
		MakePartsList();
		
		PartsAbilityInfo leftPartsInfo = Global.PlayerInfo.Inventory.FindParts(leftPartsID);
		
		int j=0;
		for(int i = 0; i < myPartsList.Count; i++)
		{
			PartsAbilityInfo partsInfo = (PartsAbilityInfo)myPartsList[i];
			int count = partsInfo.Quantity;
			
			if (partsInfo.Detail.GetPartsGrade () != leftPartsInfo.Detail.GetPartsGrade ())
				continue;
			
			if (partsInfo.Id == leftPartsInfo.Id)
			{
				--count;
				if (count == 0)
					continue;
			}
			
			GameObject obj = Instantiate(listItem) as GameObject;
			obj.name = partsInfo.Id.ToString();
			obj.transform.parent = grid.transform;
			
			obj.transform.localPosition = new Vector3( -260 + 130 * (j % 5), -40 - 120 * (j / 5), -11.0f);
			obj.transform.localRotation	= Quaternion.identity; 			
			obj.transform.localScale = new Vector3( 1, 1, 1 );
			
			obj.GetComponent<UIDragPanelContents>().draggablePanel = gameObject.GetComponent<UIDraggablePanel>();
			obj.GetComponent<UIButtonMessage>().target = gameObject;
			obj.GetComponent<UIButtonMessage>().functionName = "ShowDescriptions";
			BoxCollider bc = obj.GetComponent<BoxCollider>();
			bc.center = new Vector3(0, 0, -11.0f);
			
			PartsListItem script = obj.GetComponent<PartsListItem>();
			script.SetItemCount(count.ToString());
			script.HideCursor();
			script.HideEquip();
			script.SetPartsImageName(partsInfo.Detail.IconResource);
			script.PartsInfo = partsInfo;		
			j++;
		}
		
		// The cost depends only on the left part's grade and is kept for OnCombine's Core check.
		partsCombineCost = Global.PlayerInfo.Inventory.PartsCombineCost(leftPartsInfo.Detail.GetPartsGrade());
		CombinationCost.GetComponent<UILabel>().text = partsCombineCost.ToString();
	}
	
	/// <summary>
	/// Moves the highlight cursor to the clicked item, then acts on the state. None and FirstView
	/// set the left part, with None advancing to FirstView so the button becomes usable. Select and
	/// SecondView set the right part, with Select advancing to SecondView, which turns the button
	/// into the combine action. In Combine a click only moves the cursor.
	/// </summary>
	void ShowDescriptions( GameObject item )
	{		
		PartsListItem script = item.GetComponent<PartsListItem>();
		if( prevSelectedItem )
		{
			prevSelectedItem.HideCursor();
		}
		
		script.ShowCursor();
		prevSelectedItem = script;

		switch(partsCombineState)
		{
		case PARTS_COMBINE_STATE.None:
			SetState( PARTS_COMBINE_STATE.FirstView );
			SelectLeftParts(int.Parse(item.name));
			break;
		case PARTS_COMBINE_STATE.FirstView:
			SelectLeftParts(int.Parse(item.name));
			break;
		case PARTS_COMBINE_STATE.Select:
			SetState( PARTS_COMBINE_STATE.SecondView );
			SelectRightParts(int.Parse(item.name));
			break;
		case PARTS_COMBINE_STATE.SecondView:			
			SelectRightParts(int.Parse(item.name));			
			break;
		}
	}
	
	void SelectLeftParts( int partsID )
	{
		leftPartsID = partsID;
		selectedCombiLeftParts.ShowDescriptions( leftPartsID );
	}
	
	void SelectRightParts( int partsID )
	{
		rightPartsID = partsID;
		selectedCombiRightParts.ShowDescriptions( rightPartsID );
	}
	
	public void ShowSelectionButton()
	{
		CombiButtonLabel.GetComponent<UILabel>().text = Global.GameDataMgr.FindUIText( eUIText.MSG_Parts_Mix_Button_SelectParts ).Context;
		CombiButton.GetComponent<UIButtonMessage>().functionName = "OnSelect";
	}
	
	public void DisableBottomButton()
	{
		CombiButton.GetComponent<UIButton>().isEnabled = false;	
	}
	
	public void EnableBottomButton()
	{
		CombiButton.GetComponent<UIButton>().isEnabled = true;	
	}
	
	public void ShowCombinationButton()
	{
		EnableBottomButton();
		CombiButtonLabel.GetComponent<UILabel>().text = Global.GameDataMgr.FindUIText( eUIText.MSG_Parts_Manageer_Button_Mix ).Context;
		CombiButton.GetComponent<UIButtonMessage>().functionName = "OnCombine";
	}
	
	/// <summary>
	/// Sets button enablement for the new state before storing it. SecondView also relabels the
	/// button and routes it to OnCombine.
	/// </summary>
	void SetState( PARTS_COMBINE_STATE state )
	{
		switch(state)
		{	
		case PARTS_COMBINE_STATE.None:
		case PARTS_COMBINE_STATE.Select:
			DisableBottomButton();
			break;
			
		case PARTS_COMBINE_STATE.FirstView:
			EnableBottomButton();
			break;
			
		case PARTS_COMBINE_STATE.SecondView:
			EnableBottomButton();
			ShowCombinationButton();
			break;
			
		case PARTS_COMBINE_STATE.Combine:
			DisableBottomButton();
			break;
		}
		
		partsCombineState = state;
	}
	
	/// <summary>
	/// Acts only in FirstView, where it locks in the left part and rebuilds the grid with its
	/// grade.
	/// </summary>
	public void OnSelect()
	{
		if( partsCombineState != PARTS_COMBINE_STATE.FirstView ) return;
		
		SetState( PARTS_COMBINE_STATE.Select );
		ShowGradePartsItem();
		// The rebuild destroyed the previously highlighted item, so the reference is dropped.
		prevSelectedItem=null;
	}
	
	/// <summary>
	/// Too little Core shows a message. Otherwise it proceeds only from SecondView, entering
	/// Combine and disabling the bottom and slot buttons while the request is out.
	/// </summary>
	public void OnCombine()
	{
		if(Global.PlayerInfo.Core < partsCombineCost) 
		{
			CommonMessageBox.Get.SendMsg( eMessage.MSG_Parts_Manager_Error4, CommonMessageBox.MessageType.Message_OK , null);
			return;
		}
			
		if( partsCombineState != PARTS_COMBINE_STATE.SecondView ) return;
		
		SetState( PARTS_COMBINE_STATE.Combine );
		prevSelectedItem=null;
		selectedCombiLeftParts.DisableButton();
		selectedCombiRightParts.DisableButton();
		
		
		REQ_COMBINEPARTS reqData = new REQ_COMBINEPARTS();
		
		reqData.userid = Global.PlayerInfo.UserID;
		reqData.accesstoken = Global.AccountInfo.AccessToken;
		
		reqData.partsa = leftPartsID;
		reqData.partsb = rightPartsID;
		
		QUseNetworkHelper.Get.SendCombineParts(reqData);
	}	
	
	public void ResponseCombine(RES_COMBINEPARTS data)
	{
		int newPartsID = data.NewPartsID;
		
		// An unknown new ID shows a message and returns before Core or the inventory are touched,
		// leaving the state as Combine.
		if(QGameDataMgr.Get.FindPartsAbilityItem(newPartsID) == null)
		{
			CommonMessageBox.Get.SendMsg( eMessage.MSG_Parts_CannotFoundID, CommonMessageBox.MessageType.Message_OK , null);
			return;
		}
		
		Global.PlayerInfo.Core = data.Core;
		// The inventory is replaced wholesale from PartsList, a JSON object of part ID strings to
		// counts. For example, {"101":2} passes ID 101 with count 2 to AddParts.
		Global.PlayerInfo.Inventory.RemoveAllParts();
		
		Dictionary<string, int> partsPair = new Dictionary<string, int>();		
		partsPair = JsonMapper.ToObject<Dictionary<string, int>>(data.PartsList);

		foreach(KeyValuePair<string, int> kvp in partsPair)
		{
			Global.PlayerInfo.Inventory.AddParts( int.Parse(kvp.Key), kvp.Value );
		}
		
		Global.PlayerInfo.Inventory.SortPartsList();
		QUseNetworkHelper.Get.BottomUIUpdate();
		
		// The result panel becomes a sibling of this panel at z -200, and its OK button calls back
		// into ClosePanelPartsManageResult here. The effect is placed at z -300.
		PartsCombiResult = Instantiate(panelPartsManageResult) as GameObject;
		PartsCombiResult.transform.parent = this.transform.parent;
		PartsCombiResult.transform.localPosition = new Vector3( 0f, 0f, -200.0f);
		PartsCombiResult.transform.localRotation = Quaternion.identity;
		PartsCombiResult.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		PartsCombiResult.GetComponent<PanelPartsManageResult>().ButtonOK.GetComponent<UIButtonMessage>().target = gameObject;
		PartsCombiResult.GetComponent<PanelPartsManageResult>().ButtonOK.GetComponent<UIButtonMessage>().functionName = "ClosePanelPartsManageResult";
		PartsCombiResult.GetComponent<PanelPartsManageResult>().Init(newPartsID);
		
		ShowEffect();
	}
	
	public void ApplicationQuit( bool isOK )
	{
		// Quits regardless of isOK.
		Application.Quit();
	}
	
	
	void ShowEffect()
	{
		// 이펙트 만들어서 보여준다.
		particleEffect = Instantiate(combiEffect) as GameObject;
		if(null != particleEffect)
		{
			particleEffect.transform.parent = this.transform.parent;
			particleEffect.transform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);
			particleEffect.transform.localRotation = Quaternion.identity;
			particleEffect.transform.localScale = Vector3.one;
		}
		
		NGUITools.SetActive( particleEffect, true );
	}
	
	/// <summary>
	/// Destroys the effect and the result panel, then does a full reset so the next combine starts
	/// from None with the updated quantities.
	/// </summary>
	public void ClosePanelPartsManageResult()
	{
		NGUITools.Destroy( particleEffect );
		NGUITools.Destroy( PartsCombiResult );
		
		RemoveAllPartsItems();
		Init();
	}
	
	/// <summary>
	/// FirstView and Select do a full reset. SecondView restarts at Select with the current right
	/// part as the new left part. None and Combine do nothing.
	/// </summary>
	public void OnTouchedTopLeftButton()
	{
		switch ( partsCombineState )
		{
		case PARTS_COMBINE_STATE.FirstView:
		case PARTS_COMBINE_STATE.Select:			
			RemoveAllPartsItems();
			Init();
			break;
			
		case PARTS_COMBINE_STATE.SecondView:
			RemoveAllPartsItems();
			InitWithParts( rightPartsID );
			break;
		}		
	}
	
	/// <summary>
	/// Acts only in SecondView: it clears the right slot and returns to Select, which disables the
	/// bottom button, and restores the selection label and action.
	/// </summary>
	public void OnTouchedTopRightButton()
	{
		if( partsCombineState != PARTS_COMBINE_STATE.SecondView ) return;
		SetState( PARTS_COMBINE_STATE.Select );
		selectedCombiRightParts.Init();
		ShowSelectionButton();
		
		if( prevSelectedItem )
		{
			prevSelectedItem.HideCursor();
			prevSelectedItem = null;
		}
		
	}
}
