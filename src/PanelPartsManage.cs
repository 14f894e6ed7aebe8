/*
 * Drives a slide-in gear tab that lets the player view, install, replace and combine parts on the
 * current main ship. Setting _IsVisible to true runs Init, which reads the ship's installed parts
 * and slot count, paints the two slot buttons and builds one grid item per compatible part.
 * Clicking a grid item goes through ShowDescriptions into selectedParts and selectedItem, which
 * the install and combine buttons then read. Installs go out through RequestInstallParts and are
 * applied in ResponseInstallParts. When the slots are full, a confirmation switches the slot
 * buttons into replace mode until InitInstalledButtons restores them.
 */
using UnityEngine;

// Panel_MainGear의 Panel_Gear Tab
public class PanelPartsManage : MonoBehaviour
{
	/// <summary>
	/// Hidden position captured in Start. Hiding tweens back to it, and showing tweens x to 0.
	/// </summary>
	Vector3 startPosition;
	bool IsVisible;

	/// <summary>
	/// Installed parts of the current main ship, read in Init. Entries are PartsAbilityInfo, with
	/// index 0 the left slot and index 1 the right.
	/// </summary>
	System.Collections.ArrayList installedParts = null;
	/// <summary>
	/// Number of usable slots on the ship: 0 means no slot, 1 only the left slot, 2 both slots.
	/// </summary>
	int maxPartsCount = 0;
	/// <summary>
	/// Catalog entry of the grid item last clicked. HideCursor resets it to null, which makes the
	/// install button do nothing.
	/// </summary>
	QDataPartsAbility selectedParts = null;

	public GameObject btnLeftParts;
	public GameObject btnRightParts;
	public GameObject Plane3dObject;

	public GameObject installedLeftParts;
	public GameObject installedRightParts;
	public GameObject installedLeftSelectionCursor;
	public GameObject installedRightSelectionCursor;
	public GameObject currentMainShip;

	public GameObject gradeLabel;
	public GameObject partsNameLabel;
	public GameObject mainShipLabel;
	public GameObject partsDescriptionLabel;

	/// <summary>
	/// Grid item whose cursor is shown. Its name holds the PartsID as text.
	/// </summary>
	GameObject selectedItem;

	public GameObject panelPartsList;
	public GameObject gridPartsList;
	public GameObject partsListItem;

	public GameObject btnInstall;
	public GameObject btnCombination;

	public GameObject panelPartsCombine;

	/// <summary>
	/// True while the slot buttons call ConfirmReplace instead of ShowInstalledParts.
	/// </summary>
	bool isActiveReplaceButton = false;
	/// <summary>
	/// Slot button clicked in replace mode. ReplaceParts reads it to pick index 0 or 1.
	/// </summary>
	GameObject replaceParts = null;

	/// <summary>
	/// Equip markers of grid items whose parts are on the ship. AddPartsItems fills them in grid
	/// order, and ResponseInstallParts overwrites them by slot index.
	/// </summary>
	private GameObject[] EquipImageArray = new GameObject[2];

	void Start()
	{
		// Must run before the first hide, since the hide tween returns to this position.
		startPosition = gameObject.transform.localPosition;
		
		btnInstall.GetComponentInChildren<UILabel>().text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Parts_Manageer_Button_Equip).Context;												  
		btnCombination.GetComponentInChildren<UILabel>().text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Parts_Manageer_Button_Mix).Context;
	}

	void Update()
	{
	}

	public bool _IsVisible
	{
		get
		{
			return IsVisible;
		}
		set
		{
			// Skipping an unchanged value avoids re-running Init and rebuilding the grid on a
			// repeated show.
			if (IsVisible == value)
			{
				return;
			}

			Vector3 toPosition = startPosition;

			IsVisible = value;
			if (IsVisible)
			{
				Init();
				// Only x moves; y and z keep their start values. When hiding, toPosition stays at
				// startPosition.
				toPosition.x = 0;
			}
			
			TweenPosition.Begin(gameObject, 0.2f, toPosition).method = UITweener.Method.EaseOut;
		}
	}

	void Init()
	{
		installedParts = Global.PlayerInfo.CurrentMainShip.installedParts;
		maxPartsCount = Global.PlayerInfo.CurrentMainShip.Detail.MaxParts;
		selectedParts = null;

		InitInstalledParts();
		ShowCurrentMainShip();
		InitDragablePanel();
		AddPartsItems();

		showBottomButtons();

		ShowTooltips();
		
		// Only the first unsupported part raises the warning; the break prevents one message box
		// per part.
		foreach (PartsAbilityInfo iter in installedParts)
		{
	 		if(iter.Unsupported == true)
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_LowVersion_Error1, CommonMessageBox.MessageType.Message_OK, null);
				break;
			}
		}
	}

	public void Close()
	{
		_IsVisible = false;
		// Grid items are destroyed on close and rebuilt by the next Init.
		RemoveAllPartsItems();

		btnLeftParts.SendMessage("BackgroundChange");
		btnRightParts.SendMessage("BackgroundChange");
		
		Plane3dObject.SendMessage("RefreshMainPlane");
	}

	public void UpdateItemList()
	{
		// Rebuilds the grid from the current inventory, drops any selection, and leaves replace
		// mode if it was on.
		ShowTooltips();
		HideCursor();
		RemoveAllPartsItems();
		AddPartsItems();

		if(isActiveReplaceButton == true)
		{
			InitInstalledButtons();
		}
	}

	/// <summary>
	/// Slot buttons encode their state in their names: "-1" for a disabled slot, "0" for an empty
	/// one, otherwise the part id or "Unsupported". Example: maxPartsCount 1 with one part gives
	/// the left slot that part's icon and id, and the right slot "-1" and disabled; maxPartsCount 2
	/// with no parts gives two empty slots named "0".
	/// </summary>
	void InitInstalledParts()
	{
		if(maxPartsCount == 0)
		{
			// 미개조 기체
			installedLeftParts.GetComponentInChildren<UISlicedSprite>().spriteName = "PARTS_SLOT_DISABLE";
			installedRightParts.GetComponentInChildren<UISlicedSprite>().spriteName = "PARTS_SLOT_DISABLE";
			installedLeftParts.name = "-1";
			installedRightParts.name = "-1";
		}
		else if(installedParts.Count == 2)
		{
			// 장착된 부품이 꽉찬 상태
			installedLeftParts.GetComponentInChildren<UISlicedSprite>().spriteName = getPartsImageName((PartsAbilityInfo)installedParts[0]);
			installedRightParts.GetComponentInChildren<UISlicedSprite>().spriteName = getPartsImageName((PartsAbilityInfo)installedParts[1]);
			installedLeftParts.name = getPartsIdName((PartsAbilityInfo)installedParts[0]);
			installedRightParts.name = getPartsIdName((PartsAbilityInfo)installedParts[1]);
		}
		else
		{
			// 왼쪽
			if(installedParts.Count == 0)
			{
				installedLeftParts.GetComponentInChildren<UISlicedSprite>().spriteName = "PARTS_SLOT_EMPTY";
				installedLeftParts.name = "0";
			}
			else
			{
				installedLeftParts.GetComponentInChildren<UISlicedSprite>().spriteName = getPartsImageName((PartsAbilityInfo)installedParts[0]);
				installedLeftParts.name = getPartsIdName((PartsAbilityInfo)installedParts[0]);
			}
			
			// 오른쪽
			if(maxPartsCount == 2)
			{
				installedRightParts.GetComponentInChildren<UISlicedSprite>().spriteName = "PARTS_SLOT_EMPTY";
				installedRightParts.name = "0";
			}
			else
			{
				installedRightParts.GetComponentInChildren<UISlicedSprite>().spriteName = "PARTS_SLOT_DISABLE";
				installedRightParts.name = "-1";
			}
		}

		// Every rebuild also puts the slot buttons back into view mode.
		InitInstalledButtons();
	}
	
	string getPartsImageName(PartsAbilityInfo aParts)
	{
		// Unsupported parts get a fixed sprite, and their Detail is never read.
		if(aParts.Unsupported == true)
		{
			return "PARTS_SLOT_LOWVERSION";
		}

		return aParts.Detail.IconResource;
	}

	string getPartsIdName(PartsAbilityInfo aParts)
	{
		if(aParts.Unsupported == true)
		{
			return "Unsupported";
		}

		return aParts.Id.ToString();
	}
	
	void ShowCurrentMainShip()
	{
		currentMainShip.GetComponent<UISprite>().spriteName = Global.PlayerInfo.CurrentMainShip.Detail.Icon_Resource;
	}

	void ShowCursor(GameObject item)
	{
		// A null item leaves selectedItem unchanged.
		if(item == null)
		{
			return;
		}

		NGUITools.SetActive(item.GetComponent<PartsListItem>().selectionCursor, true);
		selectedItem = item;
	}

	void HideCursor()
	{
		if(selectedItem == null)
		{
			return;
		}

		NGUITools.SetActive(selectedItem.GetComponent<PartsListItem>().selectionCursor, false);
		selectedItem = null;
		// Because selectedParts is cleared here, ShowDescriptions must set it after calling
		// HideCursor.
		selectedParts = null;
	}

	void ShowDescriptions(GameObject item)
	{
		// A grid item's UIButtonMessage calls this with that item. It leaves replace mode first,
		// so a pending slot choice is dropped.
		if(isActiveReplaceButton == true)
		{
			InitInstalledButtons();
		}
		
		HideCursor();
		ShowCursor(item);

		// The item name is the PartsID written by AddPartsItems.
		int aPartsId = int.Parse(item.name);
		selectedParts = QGameDataMgr.Get.FindPartsAbilityItem(aPartsId);

		gradeLabel.GetComponent<UILabel>().text = selectedParts.ScriptGrade;
		mainShipLabel.GetComponent<UILabel>().text = selectedParts.ScriptUsablePlane;
		partsDescriptionLabel.GetComponent<UILabel>().text = selectedParts.ScriptEffect;
		
		Global.UtilFunction.SetPartsNameEffectStyle(partsNameLabel.GetComponent<UILabel>(), selectedParts);
	}

	public void ShowInstalledParts(GameObject go)
	{
		HideCursor();
		
		// A slot button calls this in view mode. Any button other than the left slot counts as
		// index 1.
		int partsIndex = go == installedLeftParts ? 0 : 1;
		int aInstalledCount = Global.PlayerInfo.CurrentMainShip.installedParts.Count;

		// Example: with one installed part, a click on the right slot gives index 1 and count 1,
		// so the labels are cleared instead of reading past the list.
		if ((aInstalledCount == 0) || ((aInstalledCount == 1) && (partsIndex == 1)))
		{
			ClearDescriptionLabels();
			return;
		}

		PartsAbilityInfo installPartsInfo = (PartsAbilityInfo) Global.PlayerInfo.CurrentMainShip.installedParts[partsIndex];
		if(installPartsInfo.Unsupported == true)
		{			
			ClearDescriptionLabels();
			CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_LowVersion_Error2, CommonMessageBox.MessageType.Message_OK, null);
		}
		else
		{
			gradeLabel.GetComponent<UILabel>().text = installPartsInfo.Detail.ScriptGrade;
			mainShipLabel.GetComponent<UILabel>().text = installPartsInfo.Detail.ScriptUsablePlane;
			partsDescriptionLabel.GetComponent<UILabel>().text = installPartsInfo.Detail.ScriptEffect;
		
			Global.UtilFunction.SetPartsNameEffectStyle(partsNameLabel.GetComponent<UILabel>(), installPartsInfo.Detail);
		}
	}
	
	void ShowTooltips()
	{
		gradeLabel.GetComponent<UILabel>().text = Global.GameDataMgr.FindUIText(eUIText.MSG_Parts_Manageer_Tooltip1).Context;
		partsNameLabel.GetComponent<UILabel>().text = string.Empty;
		mainShipLabel.GetComponent<UILabel>().text = Global.GameDataMgr.FindUIText(eUIText.MSG_Parts_Manageer_Tooltip2).Context;
		partsDescriptionLabel.GetComponent<UILabel>().text = Global.GameDataMgr.FindUIText(eUIText.MSG_Parts_Manageer_Tooltip3).Context;
	}

	void InitDragablePanel()
	{
		UIPanel panel = panelPartsList.GetComponent<UIPanel>();
		// Resets the clip window (center 0, -203, size 720 x 410) and the panel position on each
		// Init, so an earlier drag does not carry over.
		panel.clipRange = new Vector4(0, -203, 720, 410);
		panel.transform.localPosition = new Vector3(0, 0, -1);
	}

	void AddPartsItems()
	{
		// Count of installed parts found so far, used as the next EquipImageArray index.
		int aEquipCount = 0;
		
		// Clears the markers from the previous build, whose items RemoveAllPartsItems destroyed.
		EquipImageArray[0] = EquipImageArray[1] = null;
		
		System.Collections.ArrayList aPartsList = QGameDataMgr.Get.CompatiablePartsList(Global.PlayerInfo.CurrentMainShip.Detail.BaseGroup);

		for (int itr = 0; itr < aPartsList.Count; itr++)
		{
			GameObject partsItem = Instantiate(partsListItem) as GameObject;

			QDataPartsAbility curPartsInfo = (QDataPartsAbility)aPartsList[itr];
			partsItem.name = curPartsInfo.PartsID.ToString();
			partsItem.transform.parent = gridPartsList.transform;						// 부모 설정
			// Five columns 130 apart starting at x -260, and rows 120 apart starting at y -55.
			// Example: itr 7 sits in column 2, row 1, at (0, -175).
			partsItem.transform.localPosition = new Vector3(-260 + (130 * (itr % 5)), -55 - (120 * (int)(itr / 5)), -11);	// 부품 위치 변경
			partsItem.transform.localRotation = Quaternion.identity;			// 회전값 초기화
			partsItem.transform.localScale = new Vector3(1, 1, 1);

			// Lets dragging an item scroll the parent draggable panel.
			partsItem.GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.GetComponent<UIDraggablePanel>();
			partsItem.GetComponent<UIButtonMessage>().target = gameObject;
			// A click calls ShowDescriptions on this panel with the item.
			partsItem.GetComponent<UIButtonMessage>().functionName = "ShowDescriptions";
			
			PartsAbilityInfo inventoryPartsInfo = Global.PlayerInfo.Inventory.FindParts(curPartsInfo.PartsID);
			// Parts the player does not own keep the prefab's label text.
			if(inventoryPartsInfo != null)
			{
				partsItem.GetComponentInChildren<UILabel>().text = inventoryPartsInfo.Quantity.ToString();
			}

			NGUITools.SetActive(partsItem.GetComponent<PartsListItem>().selectionCursor, false);
			if(Global.PlayerInfo.CurrentMainShip.ContainParts(curPartsInfo.PartsID))
			{
				NGUITools.SetActive(partsItem.GetComponent<PartsListItem>().EquipImage, true);
				// Entries are filled in grid order, not slot order.
				EquipImageArray[aEquipCount] = partsItem.GetComponent<PartsListItem>().EquipImage;
				aEquipCount++;
			}
			else
			{
				NGUITools.SetActive(partsItem.GetComponent<PartsListItem>().EquipImage, false);
			}

			// Parts의 Type의 스프라이트 변경
			UISprite[] aItemSprites = partsItem.GetComponentsInChildren<UISprite>();
			for(int i = 0; i < aItemSprites.Length; i++)
			{
				// Owned parts show their type icon; parts not owned show PARTS_TYPE00.
				if(aItemSprites[i].name == "Parts")
				{
					// 부품을 가지고 있는 경우 Parts의 Type 스프라이트를 변경한다
					if(Global.PlayerInfo.Inventory.HasParts(curPartsInfo.PartsID))
					{
						aItemSprites[i].spriteName = curPartsInfo.IconResource;
					}
					else
					{
						aItemSprites[i].spriteName = "PARTS_TYPE00";
					}
				}
			}
		}
	}

	void RemoveAllPartsItems()
	{
		// Children are collected first, so the grid transform is not changed while it is being
		// enumerated.
		System.Collections.ArrayList aDeleteList = new System.Collections.ArrayList();

		foreach (Transform child in gridPartsList.transform)
		{
			aDeleteList.Add(child.gameObject);
		}
		
		foreach (GameObject item in aDeleteList)
		{
			NGUITools.Destroy(item);
		}
	}

	//하단 버튼 구성 (장착/조합)
	void showBottomButtons()
	{
		// 조건에 따라 버튼의 위치와 표시 여부 결정
		if(Global.PlayerInfo.Inventory.PartsCount() == 0)
		{
			// 보유중인 부품이 없는 경우
			NGUITools.SetActive(btnInstall, false);
			NGUITools.SetActive(btnCombination, false);
		}
		else if(maxPartsCount == 0)
		{
			// 미개조 기체인 경우
			NGUITools.SetActive(btnInstall, false);
			NGUITools.SetActive(btnCombination, true);
			btnCombination.transform.localPosition = new Vector3(0, -470, 0);
		}
		else
		{
			// 보유 부품이 있는 경우
			NGUITools.SetActive(btnInstall, true);
			NGUITools.SetActive(btnCombination, true);
			btnCombination.transform.localPosition = new Vector3(150, -470, 0);			
		}
	}

	//[ 장착 ] 버튼
	public void onTouchedBtnInstall()
	{
		// The checks run in this order: a selection, ownership, ship lock, duplicate part, then
		// full slots.
		if (selectedParts == null)
		{	// 선택된 부품이 없는 경우 처리하지 않는다
			return;
		}

		// Uses the selected grid item's name rather than selectedParts; both come from the same
		// click.
		int aPartsItemId = int.Parse(selectedItem.name);

		PartsAbilityInfo selectedPartsAbility = Global.PlayerInfo.Inventory.FindParts(aPartsItemId);

		if (selectedPartsAbility == null)
		{	//선택한 부품이 보유중이 아닌경우 처리하지 않는다
			return;
		}

		// 록온체 비행기의 경우 안내 메세지 출력
		if (Global.PlayerInfo.CurrentMainShip.IsLocked == true)
		{
			CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_Manager_Error3, CommonMessageBox.MessageType.Message_OK, null);
			return;
		}
		
		// 이미 장착된 부품일 경우 안내 메시지 출력
		if (Global.PlayerInfo.CurrentMainShip.ContainParts(selectedParts.PartsID) == true)
		{
			// The message differs for two-slot and one-slot ships.
			if (maxPartsCount == 2)
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_Manager_Error1, CommonMessageBox.MessageType.Message_OK, null);
			}
			else
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_Manager_Error2, CommonMessageBox.MessageType.Message_OK, null);
			}
			return;
		}

		// 새로운 부품을 달려고 하는데 이미 슬롯이 차 있는 경우
		if (installedParts.Count == maxPartsCount)
		{
			if (installedParts.Count == 2)
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_Manager_Tip1, CommonMessageBox.MessageType.Message_OK_NO, ResMsgInstall);
			}
			else
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_Manager_Tip2, CommonMessageBox.MessageType.Message_OK_NO, ResMsgInstall);
			}
			return;
		}
		
		// 비어있는 슬롯에 부품을 장착
		RequestInstallParts(installedParts.Count);
	}

	//[조합] 버튼
	public void onTouchedBtnCombination()
	{
		// Without a selection the combine panel opens with 0. Parts of grade R are refused.
		if (selectedItem)
		{
			//부품이 선택되어 있을경우 해당 부품의 id를 넘겨준다
			int aPartsIndex = int.Parse(selectedItem.name);
			QDataPartsAbility aSelectedPartsAblity = QGameDataMgr.Get.FindPartsAbilityItem(aPartsIndex);
			if (aSelectedPartsAblity.GetPartsGrade() == PARTS_GRADE.R)
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_CannotMixR, CommonMessageBox.MessageType.Message_OK, null);
			}
			else
			{
				panelPartsCombine.GetComponent<PanelPartsCombine>().Show(aPartsIndex);
			}
		}
		else
		{
			panelPartsCombine.GetComponent<PanelPartsCombine>().Show(0);
		}
	}

	void updatePartsInventory()
	{
		// Refreshes the selected item's quantity after an install. When FindParts returns null,
		// the item is shown as no longer owned.
		PartsAbilityInfo aParts = Global.PlayerInfo.Inventory.FindParts(int.Parse(selectedItem.name));

		if(aParts != null)
		{
			// 부품의 갯수를 갱신한다
			selectedItem.GetComponentInChildren<UILabel>().text = aParts.Quantity.ToString();
		}
		else
		{
			// 부족한 경우 처리
			selectedItem.GetComponentInChildren<UILabel>().text = string.Empty;

			// Parts의 Type의 스프라이트 변경
			UISprite[] aItemSprites = selectedItem.GetComponentsInChildren<UISprite>();
			for(int i = 0; i < aItemSprites.Length; i++)
			{
				if(aItemSprites[i].name == "Parts")
				{
					aItemSprites[i].spriteName = "PARTS_TYPE00";
				}
			}
		}
	}

	public void ResMsgInstall(bool isOk)
	{
		// OK/NO callback of the full-slot prompt; NO does nothing.
		if (isOk == false)
		{
			return;
		}
		
		if (installedParts.Count == 2)
		{
			ActiveReplaceButtons();
		}
		else
		{
			// One-slot case: slot 0 is replaced unless its part is unsupported.
			if(((PartsAbilityInfo)installedParts[0]).Unsupported == true)
			{
				CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_LowVersion_Error2, CommonMessageBox.MessageType.Message_OK, null);
				return;
			}

			RequestInstallParts(0);
		}
	}
	
	void RequestInstallParts(int index)
	{
		// ResponseInstallParts reads selectedParts and selectedItem again, so they must still hold
		// the part sent here when the result is applied.
		REQ_EQUIPPARTS aReqEquipParts = new REQ_EQUIPPARTS();
		aReqEquipParts.userid = Global.PlayerInfo.UserID;
		aReqEquipParts.accesstoken = Global.AccountInfo.AccessToken;
		aReqEquipParts.flightid = Global.PlayerInfo.CurrentMainShip.Id;
		aReqEquipParts.index = index;
		aReqEquipParts.partsid = selectedParts.PartsID;
		
		QUseNetworkHelper.Get.SendEquipParts(aReqEquipParts);
	}

	public void ResponseInstallParts(RES_EQUIPPARTS data)
	{
		// data.Index picks the slot: 0 paints the left button, and any other value paints the
		// right.
		int aIndex = data.Index;
		// The local inventory is updated first, so installedParts[aIndex] below is expected to
		// hold the new part.
		Global.PlayerInfo.Inventory.InstallParts(Global.PlayerInfo.CurrentMainShip, selectedParts.PartsID, aIndex);
		if(aIndex == 0)
		{
			installedLeftParts.GetComponentInChildren<UISlicedSprite>().spriteName = ((PartsAbilityInfo)installedParts[aIndex]).Detail.IconResource;
			NGUITools.SetActive(selectedItem.GetComponent<PartsListItem>().EquipImage, true);
		}
		else
		{
			installedRightParts.GetComponentInChildren<UISlicedSprite>().spriteName = ((PartsAbilityInfo)installedParts[aIndex]).Detail.IconResource;
			NGUITools.SetActive(selectedItem.GetComponent<PartsListItem>().EquipImage, true);
		}
		
		// Hides the marker of the part that held this slot before, then records the new marker for
		// the next replace.
		if(EquipImageArray[aIndex] != null)
		{
			NGUITools.SetActive(EquipImageArray[aIndex], false);
		}
		
		EquipImageArray[aIndex] = selectedItem.GetComponent<PartsListItem>().EquipImage;
		updatePartsInventory();
	}

	public void ReplaceParts(bool isOk)
	{
		// Callback of the ConfirmReplace prompt. Every outcome puts the slot buttons back into
		// view mode.
		if (isOk == false)
		{
			InitInstalledButtons();
			return;
		}

		// Any slot other than the left counts as index 1.
		int replaceIndex = replaceParts == installedLeftParts ? 0 : 1;

		if(((PartsAbilityInfo)installedParts[replaceIndex]).Unsupported == true)
		{
			CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_LowVersion_Error2, CommonMessageBox.MessageType.Message_OK, null);
		}
		else
		{
			RequestInstallParts(replaceIndex);
		}
		InitInstalledButtons();
	}
	
	void ClearDescriptionLabels()
	{
		gradeLabel.GetComponent<UILabel>().text = string.Empty;
		partsNameLabel.GetComponent<UILabel>().text = string.Empty;
		mainShipLabel.GetComponent<UILabel>().text = string.Empty;
		partsDescriptionLabel.GetComponent<UILabel>().text = string.Empty;
	}

	void InitInstalledButtons()
	{
		// View mode: slot clicks show the installed part, and the slot cursors are hidden.
		isActiveReplaceButton = false;
		installedLeftParts.GetComponent<UIButtonMessage>().target = gameObject;
		installedLeftParts.GetComponent<UIButtonMessage>().functionName = "ShowInstalledParts";
		installedRightParts.GetComponent<UIButtonMessage>().target = gameObject;
		installedRightParts.GetComponent<UIButtonMessage>().functionName = "ShowInstalledParts";
		
		NGUITools.SetActive(installedLeftSelectionCursor, false);
		NGUITools.SetActive(installedRightSelectionCursor, false);
	}
	
	void ActiveReplaceButtons()
	{
		// Replace mode: slot clicks ask to replace that slot, and both cursors are shown to prompt
		// a choice.
		isActiveReplaceButton = true;
		installedLeftParts.GetComponent<UIButtonMessage>().target = gameObject;
		installedLeftParts.GetComponent<UIButtonMessage>().functionName = "ConfirmReplace";
		installedRightParts.GetComponent<UIButtonMessage>().target = gameObject;
		installedRightParts.GetComponent<UIButtonMessage>().functionName = "ConfirmReplace";
		
		NGUITools.SetActive(installedLeftSelectionCursor, true);
		NGUITools.SetActive(installedRightSelectionCursor, true);
	}
	
	public void ConfirmReplace(GameObject go)
	{
		// Stores the clicked slot for ReplaceParts before the prompt is answered.
		replaceParts = go;
		CommonMessageBox.Get.SendMsg(eMessage.MSG_Parts_Manager_Tip2, CommonMessageBox.MessageType.Message_OK_NO, ReplaceParts);
	}
}
