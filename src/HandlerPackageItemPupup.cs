/*
 * Shows a popup of purchasable package offers as a horizontally scrolling NGUI grid, one prefab
 * per ConditionData, where the centred entry drives the title label and the buy flow. Start fills
 * the icon offset tables, caches the grid and panel components, builds the grid through Init and
 * registers OnPackageItemBuy on Global. Buying checks the centred offer's price category against
 * the player's Crystal or Core and then sends REQ_BUYPACKAGEITEM_V31. The success callback updates
 * currency and inventory, replaces the player's condition list and rebuilds the grid. Outside the
 * lobby scene the grid lists only InApp offers and Crystal or Core offers the player can afford,
 * and the popup destroys itself when none qualify.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Component on each item prefab; AddItemInfo stores the offer's ConditionData here so
/// GetCenterPackageItemInfo can read back whichever offer is centred.
/// </summary>
public class PackageItemInfo : MonoBehaviour
{
	[HideInInspector]
	public int ItemID;
	
	[HideInInspector]
	public ConditionData data = new ConditionData();
}

public class PackageItemPupupHandler : MonoBehaviour
{
	/// <summary>
	/// Member order is used as an index into atlasUI, so the atlases must be assigned in this same
	/// order, and each PlanTypeAtlase string must match one of these names exactly.
	/// </summary>
	private enum eAtlasType
	{
		CARD_00 = 0,
		COMMON_00,
		EVENT_00,
		INGAME_00,
		LOADING_00,
		LOADING_01,
		LOBBY_00,
		LOGIN_00,
		LOGINTITLE_00,
		PLANE_00,
	}
	
	/// <summary>
	/// Indexed by eAtlasType in GetPackageItemAtlasType.
	/// </summary>
	public UIAtlas[] atlasUI;
	
	public GameObject grid;
	public GameObject ScrollViewPanel;
	
	// title
	UILabel labelTitle;
	UILabel labelBuy;
	
	// uigrid
	UIGrid uiGrid;
	UIPanel uiPanel;
	UIDraggablePanel uiDragPanel;
	UICenterOnChild uiCenterOnChild;
	
	string itemPrefabPath = "Prefabs/UI/PackageItem/PackageItemContentPrefab";
	string attributePrefabPath = "Prefabs/UI/PackageItem/PackageItemAttributePrefab";
	
	/// <summary>
	/// Local X offsets for attribute icons when an offer has two or three visible items; filled in
	/// Start before any grid is built.
	/// </summary>
	List<float>				listItemPos2 = new List<float>();
	List<float>				listItemPos3 = new List<float>();
	
	/// <summary>
	/// The offset lists are filled before the null checks, so they exist even if grid setup is
	/// abandoned.
	/// </summary>
	void Start()
	{
		// pos
		float pos1		= -80.0f;
		float pos2		= 80.0f;
		
		float pos2_1	= -140.0f;
		float pos2_2	= 0.0f;
		float pos2_3	= 140.0f;
		
		// item1
		listItemPos2.Add(pos1);
		listItemPos2.Add(pos2);
		
		// item2
		listItemPos3.Add(pos2_1);
		listItemPos3.Add(pos2_2);
		listItemPos3.Add(pos2_3);
		
		// Without grid or ScrollViewPanel nothing is cached, Init never runs and the global buy
		// hook is not registered.
		if(null == grid)
		{
			return;
		}

		if(null == ScrollViewPanel)
		{
			return;
		}
		
		uiGrid = grid.GetComponent<UIGrid>();
		uiCenterOnChild = grid.GetComponent<UICenterOnChild>();
		
		uiPanel = ScrollViewPanel.GetComponent<UIPanel>();
		uiDragPanel = ScrollViewPanel.GetComponent<UIDraggablePanel>();

		Init();
		UpdateCenterOnChild();
		
		// Assigning replaces any handler set earlier on Global.
		Global.OnPackageItemBuy = OnPackageItemBuy;
	}

	void Update()
	{
		CenterOnChildUpdate();
	}
	
	/// <summary>
	/// Runs every frame; labelTitle is only found in Init, so this does nothing until Init has run.
	/// </summary>
	void CenterOnChildUpdate()
	{
		if(null == labelTitle)
		{
			return;
		}
		
		if(null == uiCenterOnChild)
		{
			return;
		}
		
		// update
		uiCenterOnChild.Recenter();
		
		// label
		PackageItemInfo item = GetCenterPackageItemInfo();
		if(null == item || null == item.data)
		{
			return;
		}
		
		labelTitle.text = item.data.PackageTitle;
	}

	/// <summary>
	/// Called after children are added or removed, so the clip panel, scroll position and grid
	/// layout match the new contents.
	/// </summary>
	void UpdateCenterOnChild()
	{
		if(null == uiPanel || null == uiDragPanel || null == uiGrid)
		{
			return;
		}
		
		uiPanel.Refresh();
		uiDragPanel.ResetPosition();
		uiGrid.Reposition();
	}

	/// <summary>
	/// Message 151 is formatted with the centred package's name as {0}; if it is missing, the box
	/// still opens with an empty body, and OnBuy receives the answer.
	/// </summary>
	public void OnBuyButton()
	{
		string messageBody = string.Empty;
		QDataMessage msg = QGameDataMgr.Get.FindMessage(151);
		if(null != msg)
		{
			string packageName = GetCenterPackageName();
			
			messageBody = string.Format(msg.Context, packageName);
		}

		CommonMessageBox.Get.SendMsg(messageBody, CommonMessageBox.MessageType.Message_OK_NO, OnBuy); 
	}
	
	/// <summary>
	/// Crystal shortfall goes to SendPayment, Core shortfall opens the core-buy menu, InApp goes to
	/// SendPayment; only an affordable Crystal or Core offer, or any other category, reaches the
	/// server request. Example: Crystal 50 and price 80 calls SendPayment(InAppID) and sends
	/// nothing.
	/// </summary>
	void OnBuy(bool isOK)
	{
		if(isOK == false)
		{
			return;
		}
		
		PackageItemInfo item = GetCenterPackageItemInfo();
		if(null == item || null == item.data)
		{
			return;
		}

		if(string.Compare(item.data.PriceCategory, "Crystal") == 0)
		{
			if(Global.PlayerInfo.Crystal < item.data.Price)
			{
				int inappIndex = 0;
				inappIndex = 0;
				// inappIndex is zero, so result equals InAppID.
				int result = inappIndex + item.data.InAppID;

				SendPayment(result);
				
				return;
			}
		}
		else if(string.Compare(item.data.PriceCategory, "Core") == 0)
		{
			if( Global.PlayerInfo.Core < item.data.Price)
			{
				GameObject NGUICamObject = GameObject.FindWithTag("UI_CommonBottomMenu");
				if (NGUICamObject != null) {
					CommonBottomMenu menu = NGUICamObject.GetComponent<CommonBottomMenu>();
					
					if(menu != null) {
						menu.OnClickEvent(CommonBottomMenu.EventType.Event_CoreBuy);
					}
				}

				return;
			}
		}
		else if(string.Compare(item.data.PriceCategory, "InApp") == 0)
		{
			// In MainGameScene an InApp offer neither pays nor sends a request.
			if(Application.loadedLevelName == "MainGameScene")
				return;
			
			int inappIndex = 0;
			inappIndex = 0;
			int result = inappIndex + item.data.InAppID;
			
			SendPayment(result);
			
			return;
		}
		
		REQ_BUYPACKAGEITEM_V31 data = new REQ_BUYPACKAGEITEM_V31();
		data.accesstoken = Global.AccountInfo.AccessToken;
		data.userid = Global.PlayerInfo.UserID;
		data.conditionID = item.data.ConditionID;
		data.packageid = item.data.PackageID;
		data.scene_type = GetSceneType();
		
		SendBuyPackageItem(data);
	}
	
	/// <summary>
	/// Returns "Ingame" only for MainGameScene and "Robby" for every other scene, whereas IsInGame
	/// treats every scene except RenewalLobbyScene as in game.
	/// </summary>
	string GetSceneType()
	{
		if(Application.loadedLevelName == "MainGameScene")
		{
			return "Ingame";
		}
		
		return "Robby";
	}

	/// <summary>
	/// Applies one granted entry from the response by PlanType; Star sets the ticket quantity to
	/// Count rather than adding to it, and unknown types change nothing.
	/// </summary>
	void SetBuyPackageItem(BuyPackageItemData data)
	{
		// category
		switch(data.PlanType)
		{
		case "Star":
		{
			
			// star
			Global.PlayerInfo.GameTicket.Quantity = data.Count;
			
		}break;
		case "Item":
		{
			QDataStoreItem storeItem = QGameDataMgr.Get.FindStoreItemData(data.PlanTypeNumber);
			if(null != storeItem)
			{
				Global.PlayerInfo.Inventory.SetStoreItem(storeItem.ValueType, data.Count);
			}
		}break;
		case "Flight":
		{
			MainShipInfo info = Global.PlayerInfo.Inventory.FindMainShip(data.PlanTypeNumber);
			if(null == info)
			{
				break;
			}
			
			info.IsLocked = false;
			info.IsBuy = true;
		}break;
		case "subFlight":
		{
			SubShipInfo info = Global.PlayerInfo.Inventory.FindSubShip(data.PlanTypeNumber);
			if(null == info)
			{
				break;
			}
			
			info.IsLocked = false;
		}break;
		}
		
	}

	void SendBuyPackageItem(REQ_BUYPACKAGEITEM_V31 data)
	{
		// Close requests use packageid -1 or -100, so they pass false to the waiting indicator,
		// while real purchases pass true.
		bool isBuy = (data.packageid > 0) ? true : false;
		
		WaitNetworkMgr.Get.Show("REQ_BUYPACKAGEITEM", isBuy);
		
		// Success goes to res_buypackageitem_success; failure goes to the shared network helper.
		NetPlayManager.Get.RequestBuyPackageItem(data, res_buypackageitem_success, QUseNetworkHelper.Get.res_fail);
	}

	/// <summary>
	/// Overwrites Core and Crystal with the server's totals and replaces the player's offer list
	/// with the response's ConditionList. In the lobby the grid is rebuilt with every offer; in
	/// game it is rebuilt with affordable ones judged against the response's currency.
	/// </summary>
	public void res_buypackageitem_success(RES_BUYPACKAGEITEM data)
	{
		WaitNetworkMgr.Get.Hide("REQ_BUYPACKAGEITEM");

		// resource
		Global.PlayerInfo.Core = data.Core;		
		Global.PlayerInfo.Crystal = data.Crystal;
		
		foreach(BuyPackageItemData packageItem in data.PackageList)
		{
			SetBuyPackageItem(packageItem);
		}

		QUseNetworkHelper.Get.BottomUIUpdate();

		Global.PlayerInfo.listPackageItemCondition.Clear();
		Global.PlayerInfo.listPackageItemCondition = data.ConditionList;		
		
		// The lobby path returns before the in-game core label and result panel are refreshed.
		if(false == IsInGame())
		{
			// grid update
			UpdateGrid();
		
			return;
		}
		
		DestroyGridChild();
		
		bool isSuccess = false;
		
		foreach (ConditionData item in data.ConditionList)
		{
			if(string.Compare("Crystal", item.PriceCategory) == 0)
			{
				if(data.Crystal >= item.Price)
				{
					isSuccess = true;
					AddItem(item);
				}
			}
			else if(string.Compare("Core", item.PriceCategory) == 0)
			{
				if(data.Core >= item.Price)
				{
					isSuccess = true;
					AddItem(item);
				}
			}
			else if(string.Compare("InApp", item.PriceCategory) == 0)
			{
				isSuccess = true;
				AddItem(item);
			}
		}
		
		// update
		UpdateCenterOnChild();
		
		if(false == isSuccess)
		{
			// Destroy takes effect at the end of the frame, so the refreshes below still run.
			Destroy(gameObject);
		}
		
		// star update
		GameObject inGameCore = GameObject.FindGameObjectWithTag("InGameCoreLabel");
		if(null != inGameCore)
		{
			StoreCoreView view = inGameCore.GetComponent<StoreCoreView>();
			if(null != view)
			{
				view.UpdateCore();
			}
		}
		
		GameObject inGameResult = Global.UtilFunction.GetChild_AtMainGame("IngameResultPanel");
		if(inGameResult != null)
		{
			ResultPanelHandler result = inGameResult .GetComponent<ResultPanelHandler>();
			if(result != null)
			{
				result.UpdateStarCount();
			}
		}
		
		if(Global.PlayerInfo.listPackageItemCondition.Count <= 0)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Closing is also sent as a buy request with a negative packageid (-1 in the lobby, -100 in
	/// game) and a scene name as conditionID; the reply goes through the same success handler,
	/// which may rebuild or destroy the popup.
	/// </summary>
	public void OnCloseButton()
	{
		REQ_BUYPACKAGEITEM_V31 data = new REQ_BUYPACKAGEITEM_V31();
		data.accesstoken = Global.AccountInfo.AccessToken;
		data.userid = Global.PlayerInfo.UserID;
		
		if(false == IsInGame())
		{
			data.conditionID = "Robby";
			data.packageid = -1;
		}
		else
		{
			data.conditionID = "Ingame";
			data.packageid = -100;
		}
		
		data.scene_type = GetSceneType();
		
		SendBuyPackageItem(data);
	}
	
	/// <summary>
	/// Every scene except RenewalLobbyScene counts as in game.
	/// </summary>
	bool IsInGame()
	{
		if(string.Compare(Application.loadedLevelName, "RenewalLobbyScene") == 0)
		{
			return false;
		}
		
		return true;
	}

	public void OnNextButton()
	{
		int nextIndex = GetMoveIndex(true);
		if(nextIndex == -1)
		{
			return;
		}
		
		SetSelectMoveItem(nextIndex);
	}
	
	public void OnPreviousButton()
	{		
		int previousIndex = GetMoveIndex(false);
		if(previousIndex == -1)
		{
			return;
		}
		
		SetSelectMoveItem(previousIndex);
	}

	/// <summary>
	/// Finds the child index of the centred object, then steps one forward or back, clamped to the
	/// first and last child; returns -1 when no child is centred, which the buttons treat as no
	/// move. Example: three children with index 2 centred gives 2 for next and 1 for previous.
	/// </summary>
	int GetMoveIndex(bool next)
	{
		if(null == grid && null == uiCenterOnChild)
		{
			return 0;
		}

		bool findGrid = false;
		int	selectIndex = -1;

		int childCount = grid.transform.GetChildCount();
		for (int i = 0; i < childCount; ++i)
		{
			Transform trItem = grid.transform.GetChild(i);
			if(null == trItem)
			{
				continue;
			}
			
			if(trItem.gameObject == uiCenterOnChild.centeredObject)
			{
				selectIndex = i;
				findGrid = true;
				break;
			}
		}
		
		if(findGrid)
		{
			// next
			if(next)
			{
				int maxIndex = childCount - 1;
				if(maxIndex == selectIndex)
				{
					return maxIndex;
				}
				
				return ++selectIndex;
			}

			// previous
			if(0 == selectIndex)
			{
				return 0;
			}
			
			return --selectIndex;
		}

		return selectIndex;
	}
	
	/// <summary>
	/// Target X is the clip centre minus cellWidth times index; with clip x 0, cellWidth 300 and
	/// index 2 the grid tweens to -600 over 0.1 s, and MoveEnd then repositions and recenters.
	/// </summary>
	void SetSelectMoveItem(int index)
	{
		if(null == uiPanel && null == uiGrid)
		{
			return;
		}
		float offsetX = uiPanel.clipRange.x;
		float targetPosX = offsetX - (uiGrid.cellWidth * index);
		
		UITweener tween = TweenPosition.Begin(grid, 0.1f, new Vector3(targetPosX, 0.0f, 0.0f));
		tween.method = UITweener.Method.Linear;
		
		tween.onFinished = MoveEnd;		
	}
	
	void MoveEnd(UITweener tween)
	{
		uiGrid.Reposition();
		uiCenterOnChild.Recenter();
	}
	
	/// <summary>
	/// Child labels named TitleLabel and BuyLabel are cached here. The lobby shows every offer;
	/// other scenes keep only InApp offers and Crystal or Core offers the player's current totals
	/// cover.
	/// </summary>
	public void Init()
	{
		UILabel[] textArray = GetComponentsInChildren<UILabel>();
		foreach (UILabel lb in textArray)
		{
			switch(lb.name)
			{	
			case "TitleLabel":labelTitle = lb;break;
			case "BuyLabel":labelBuy = lb;break;
			}
		}
		
		SetLabel(labelBuy, eUIText.MSG_BtnBuy);
		
		if(string.Compare(Application.loadedLevelName, "RenewalLobbyScene") == 0)
		{
			UpdateGrid();
			return;
		}

		if(Global.PlayerInfo.listPackageItemCondition.Count <= 0)
		{
			Destroy(gameObject);
			return;
		}
		
		DestroyGridChild();
		
		bool isSuccess = false;
		
		foreach(ConditionData item in Global.PlayerInfo.listPackageItemCondition)
		{
			if(string.Compare("Crystal", item.PriceCategory) == 0)
			{
				if(Global.PlayerInfo.Crystal >= item.Price)
				{
					isSuccess = true;
					AddItem(item);
				}
			}
			else if(string.Compare("Core", item.PriceCategory) == 0)
			{
				if(Global.PlayerInfo.Core >= item.Price)
				{
					isSuccess = true;
					AddItem(item);
				}
			}
			else if(string.Compare("InApp", item.PriceCategory) == 0)
			{
				isSuccess = true;
				AddItem(item);
			}
		}
		
		// update
		UpdateCenterOnChild();
		
		if(false == isSuccess)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Deactivating hides each child at once, because Destroy only removes it at frame end; that
	/// deferral also keeps the indexed loop valid.
	/// </summary>
	void DestroyGridChild()
	{
		int childCount = grid.transform.GetChildCount();
		for (int i = 0; i < childCount; ++i)
		{
			NGUITools.SetActive(grid.transform.GetChild(i).gameObject, false);
			Destroy(grid.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Lists every offer unfiltered; an empty list destroys the popup instead.
	/// </summary>
	void UpdateGrid()
	{
		if(Global.PlayerInfo.listPackageItemCondition.Count <= 0)
		{
			Destroy(gameObject);
			
			return;
		}
		
		DestroyGridChild();
		
		foreach(ConditionData item in Global.PlayerInfo.listPackageItemCondition)
		{
			AddItem(item);
		}
		
		// update
		UpdateCenterOnChild();
	}
	
	void SetLabel(UILabel lebel, eUIText uiText)
	{
		if(null != lebel)
		{
			QDataUIText data = QGameDataMgr.Get.FindUIText(uiText);
			if(null != data)
			{
				lebel.text = data.Context;
			}
		}
	}
	
	/// <summary>
	/// Loads the item prefab from Resources on every call and parents it under the grid at z -1.
	/// </summary>
	void AddItem(ConditionData data)
	{
		// prefab
		GameObject instantiateGameobject = (GameObject)Instantiate(Resources.Load(itemPrefabPath, typeof(GameObject)));
		if(null == instantiateGameobject)
		{
			return;
		}
		
		instantiateGameobject.transform.parent = grid.transform;
		instantiateGameobject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		instantiateGameobject.transform.localRotation = Quaternion.identity;
		instantiateGameobject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		// add info
		AddItemInfo(data, instantiateGameobject);
	}
	/// <summary>
	/// Entries whose PlanType is "0" are skipped, and visible entries are counted first so
	/// positions follow the visible count. Example: three entries with one "0" give itemCount 2 and
	/// offsets -80 and 80.
	/// </summary>
	void AddItemInfo(ConditionData data, GameObject item)
	{
		SetPackageItemInfo(data, item);

		UILabel captionLabel = GetLabel(item, "ItemCaptionLabel");
		if(null != captionLabel)
		{
			captionLabel.text = data.OutStoreScript;
		}
		
		UILabel saleNumLabel = GetLabel(item, "SaleNum");
		if(null != saleNumLabel)
		{
			saleNumLabel.text = data.DiscountRate.ToString();
		}
		
		UILabel costPriceLabel = GetLabel(item, "CostPriceLabel");
		if(null != costPriceLabel)
		{
			// Digit count of the raw BeforePrice, before separators, sets the strike line width:
			// 12000 has 5 digits, giving 5 × 32 = 160.
			int len = data.BeforePrice.ToString().Length;
			
			costPriceLabel.text = Global.UtilFunction.AddComaString(data.BeforePrice);
			
			// red line
			UISlicedSprite redLineSlicedSprite = GetSlicedSprite(item, "RedLine");
			if(null != redLineSlicedSprite)
			{
				redLineSlicedSprite.transform.localScale = new Vector3 (len * 32, 6f, 0f);
			}
		}
		
		UILabel priceLabel = GetLabel(item, "PriceLabel");
		if(null != priceLabel)
		{
			priceLabel.text = Global.UtilFunction.AddComaString(data.Price);
		}

		int itemCount = 0;
		foreach(PackageItemData itemData in data.ItemList)
		{
			if(string.Compare(itemData.PlanType, "0") == 0)
			{
				continue;
			}
			itemCount += 1;
		}

		int index = 0;
		foreach(PackageItemData itemData in data.ItemList)
		{
			if(string.Compare(itemData.PlanType, "0") == 0)
			{
				continue;
			}
		
			float posX = GetItemIcoPosX(itemCount, index);
			
			AddItemAttribute(itemData, item, posX, index);
			
			index += 1;
		}
		
		// ico
		UISprite costIco = GetSprite(item, "CostIco");
		// Any other category keeps the prefab's own sprite.
		if(null != costIco)
		{
			if(string.Compare("Core", data.PriceCategory) == 0)
			{
				costIco.spriteName = "COM_ICO_GOLD";
			}
			else if(string.Compare("Crystal", data.PriceCategory) == 0)
			{
				costIco.spriteName = "COM_ICO_SOOJUNG";
			}
			else if(string.Compare("InApp", data.PriceCategory) == 0)
			{
				costIco.spriteName = "SHOP_ICON_WON";
			}
		}
	}
	
	/// <summary>
	/// Only prefabs carrying PackageItemInfo get the data; without it GetCenterPackageItemInfo
	/// returns null for that item.
	/// </summary>
	void SetPackageItemInfo(ConditionData data, GameObject item)
	{
		PackageItemInfo info = item.GetComponent<PackageItemInfo>();
		if(null == info || null == info.data)
		{
			return;
		}
		
		info.data = data;
	}
	
	void AddItemAttribute(PackageItemData data, GameObject item, float posX, int index) 
	{
		// prefab
		GameObject instantiateGameobject = (GameObject)Instantiate(Resources.Load(attributePrefabPath, typeof(GameObject)));
		if(null == instantiateGameobject)
		{
			return;
		}
		
		instantiateGameobject.transform.parent = item.transform;
		instantiateGameobject.transform.localPosition = new Vector3(posX, 0.0f, -1.0f);
		instantiateGameobject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		SetItemAttributeAtlasName(index, data, instantiateGameobject);
	}

	void SetItemAttributeAtlasName(int index, PackageItemData data, GameObject attribute)
	{
		UISlicedSprite slicedSprite = GetSlicedSprite(attribute, "Item");
		if(null == slicedSprite)
		{
			return;
		}
		
		slicedSprite.atlas = GetPackageItemAtlasType(data);
		slicedSprite.spriteName = data.PlanTypeName;
	}
	
	/// <summary>
	/// Enum.Parse throws for a name not in eAtlasType, and atlasUI must have an element at the
	/// parsed position.
	/// </summary>
	UIAtlas GetPackageItemAtlasType(PackageItemData data)
	{
		eAtlasType eType = (eAtlasType)System.Enum.Parse(typeof(eAtlasType), data.PlanTypeAtlase);
		return atlasUI[(int)eType];
	}
	
	/// <summary>
	/// One item sits at 0, two and three use the offset lists, and four or any other count also
	/// return 0.
	/// </summary>
	float GetItemIcoPosX(int itemCount, int index)
	{
		switch(itemCount)
		{
		case 1: return 0.0f;
		case 2: // pos1
			{
				if(index >= listItemPos2.Count)
				{
					return 0.0f;
				}
				
				return listItemPos2[index];
			}
		case 3: // pos2
			{
				if(index >= listItemPos3.Count)
				{
					return 0.0f;
				}
				
				return listItemPos3[index];
			}
		case 4: return 0.0f;
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Returns null when the object, the named child or its UILabel is missing; the two sprite
	/// lookups below follow the same pattern.
	/// </summary>
	UILabel GetLabel(GameObject item, string name)
	{
		if(null == item)
		{
			return null;
		}
		
		GameObject getChild = Global.UtilFunction.GetChild(item, name);
		if(null == getChild)
		{
			return null;
		}
		
		UILabel lb = getChild.GetComponent<UILabel>();
		return lb;
	}
	
	UISlicedSprite GetSlicedSprite(GameObject item, string name)
	{
		if(null == item)
		{
			return null;
		}
		
		GameObject getChild = Global.UtilFunction.GetChild(item, name);
		if(null == getChild)
		{
			return null;
		}
		
		UISlicedSprite sprite = getChild.GetComponent<UISlicedSprite>();
		return sprite;
	}
	
	UISprite GetSprite(GameObject item, string name)
	{
		if(null == item)
		{
			return null;
		}
		
		GameObject getChild = Global.UtilFunction.GetChild(item, name);
		if(null == getChild)
		{
			return null;
		}
		
		UISprite sprite = getChild.GetComponent<UISprite>();
		return sprite;
	}

	string GetCenterPackageName()
	{
		PackageItemInfo item = GetCenterPackageItemInfo();
		if(null == item || null == item.data)
		{
			return string.Empty;
		}
		
		return item.data.PackageName;
	}

	/// <summary>
	/// Returns null unless a child is centred and carries a PackageItemInfo with data.
	/// </summary>
	PackageItemInfo GetCenterPackageItemInfo()
	{
		if(null == uiCenterOnChild)
		{
			return null;
		}

		if(null == uiCenterOnChild.centeredObject)
		{
			return null;
		}
		
		PackageItemInfo itemInfo = uiCenterOnChild.centeredObject.GetComponent<PackageItemInfo>();
		if(null == itemInfo || null == itemInfo.data)
		{
			return null;
		}
		
		return itemInfo;
	}

	/// <summary>
	/// Global hook that ignores idx and acts on the centred offer; it only blocks on a Crystal
	/// shortfall and sends the request without a confirmation box.
	/// </summary>
	void OnPackageItemBuy(int idx)
	{
		PackageItemInfo item = GetCenterPackageItemInfo();
		if(null == item || null == item.data)
		{
			return;
		}

		if(string.Compare(item.data.PriceCategory, "Crystal") == 0)
		{
			if(Global.PlayerInfo.Crystal < item.data.Price)
			{
				return;
			}
		}
		
		REQ_BUYPACKAGEITEM_V31 data = new REQ_BUYPACKAGEITEM_V31();
		data.accesstoken = Global.AccountInfo.AccessToken;
		data.userid = Global.PlayerInfo.UserID;
		data.conditionID = item.data.ConditionID;
		data.packageid = item.data.PackageID;
		data.scene_type = GetSceneType();
		
		SendBuyPackageItem(data);
	}

	void SendPayment(int item_index)
	{
	}
	
}
