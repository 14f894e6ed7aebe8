/*
 * Bottom menu button: it labels itself from UI text and shows a sale marker while the shop has a
 * sale. Clicks are forwarded with its eventType to the CommonBottomMenu found by tag.
 */
using UnityEngine;

public class CommonBottomEventHandler : MonoBehaviour {
	
//	 Use this for initialization
	public CommonBottomMenu.EventType eventType;
	void Start () 
	{	
		GameObject ItemName = Global.UtilFunction.GetChild(gameObject, "ItemName");
		if(null != ItemName)	
		{
			UILabel Label = ItemName.GetComponent<UILabel>();
			if(null != Label)
			{
				QDataUIText UItext = QGameDataMgr.Get.FindUIText(eUIText.MSG_CashStation1);
				if(null != UItext)
				{
					Label.text = UItext.Context;
				}
			}
		}
	}	
	
	/// <summary>
	/// Runs on every enable, so the sale marker follows IsTotalShopSale each time the button
	/// reappears, not just once.
	/// </summary>
	void OnEnable()
	{
		GameObject EventSprite = Global.UtilFunction.GetChild(gameObject, "EventSprite");
		if(null != EventSprite)
		{
			EventSprite.active = Global.PlayerInfo.Inventory.IsTotalShopSale();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClick()
	{
		GameObject BottomMenuObject = GameObject.FindWithTag("UI_CommonBottomMenu");
		if(null != BottomMenuObject)
		{
			CommonBottomMenu commonMenu = BottomMenuObject.GetComponent<CommonBottomMenu>();
			if( commonMenu != null)
			{
				//상점을 띄우는 버튼입니다.
				if(eventType == CommonBottomMenu.EventType.Event_CrystalBuy || eventType == CommonBottomMenu.EventType.Event_CoreBuy)
				{
					// Core and crystal purchases call SetPackage for Gold with false before the
					// menu handles the event.
					PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Gold, false);
				}
				commonMenu.OnClickEvent(eventType);
			}
		}
	}
}
