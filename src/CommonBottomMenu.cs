/*
 * Bottom menu bar that shows the core, crystal and star counts and switches between the shop and
 * option panels. Start links StarText's star event to StarEvent and fills the counts from
 * Global.PlayerInfo. OnClickEvent, reached from CommonBottomEventHandler clicks, leaves only one
 * of the two panels open and, for a shop request, selects the matching shop tab.
 */
using UnityEngine;

public class CommonBottomMenu : MonoBehaviour {
	
	public UILabel CoreLabel;
	public UILabel CrystalLabel;
	public CommonBottomStarSlot StarItemSlot;
	public CommonBottomStarText StarText;
	
	public GameObject TotalShopPanel;
	public GameObject OptionPanel;

	//11월 할인 이벤트 - 옵션버튼 왼쪽에 노출
	public GameObject NovemberDiscount_obj;

	/// <summary>
	/// The numbering is explicit. Event_Option is the only value that opens the option panel, and
	/// the other three map to shop tabs.
	/// </summary>
	public enum EventType
	{
		Event_CoreBuy = 0,
		Event_CrystalBuy = 1,
		Event_StarBuy = 2,
		Event_Option = 3,
	}
	
	// Use this for initialization
	void Start () 
	{
		//밖의 별 이벤트와 연결을 합니다
		if(null != StarText)
		{
			// Each star event raised by StarText adds one slot in StarItemSlot through StarEvent.
			StarText.AddStarEvent = StarEvent;	
		}
		
		PlayerInfo pInfo = Global.PlayerInfo;
		if(null !=pInfo)
		{						
			UpdateCore(pInfo.Core);
			UpdateCrystal(pInfo.Crystal);
			UpdateStar(pInfo.GameTicket.Quantity);

			//첫번째 보너스 구매 여부 체크로 이벤트 보여주기 처리
			UpdateNovemberDiscount();

		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	//첫번째 보너스 구매 여부 체크로 이벤트 보여주기 처리
	public void UpdateNovemberDiscount()
	{
		//11월 할이벤트 - 첫번째 보너스 구매 여부 체크
		if(Global.PlayerInfo.FirstBuy_MaxCrystal == true || Global.PlayerInfo.FirstBuy_MidCrystal == true || Global.PlayerInfo.FirstBuy_MinCrystal == true)
		{
			// Any one of the three first-buy flags hides the discount object; it shows only while
			// none is set.
			NovemberDiscount_obj.SetActive(false);
		}
		else
		{
			NovemberDiscount_obj.SetActive(true);

		}

	}
	
	public void UpdateCore(int core)
	{
		if(null != CoreLabel)
		{
			CoreLabel.text = Global.UtilFunction.AddComaString(core);			
		}
	}
	
	public void UpdateCrystal(int crystal)
	{
		if(null != CrystalLabel)
		{
			CrystalLabel.text = Global.UtilFunction.AddComaString(crystal);			
		}
	}
	
	/// <summary>
	/// Unlike the label updates, this calls both star widgets without null checks, so both must be
	/// assigned.
	/// </summary>
	public void UpdateStar(int star)
	{
		StarItemSlot.SetStarItem(star);
		StarText.SetStar(star);
		StarText.SetNextUpdate();
	}
	
	public void OnClickEvent(EventType eventType)
	{
		if(eventType == EventType.Event_Option)
		{
			// Opening options closes the shop first, so the two panels are never left open
			// together.
			if(NGUITools.GetActive(TotalShopPanel))
			{
				NGUITools.SetActive(TotalShopPanel, false);
			}
			
			if(NGUITools.GetActive(OptionPanel) == false)
			{
				NGUITools.SetActive(OptionPanel, true);	
			}
		}
		else
		{	
			if(NGUITools.GetActive(OptionPanel))
			{
				NGUITools.SetActive(OptionPanel, false);	
			}

			if(NGUITools.GetActive(TotalShopPanel) == false)
			{
				// The coupon and direct billing buttons are set only when the shop goes from
				// hidden to shown, using the inventory flags at that moment.
				NGUITools.SetActive(TotalShopPanel, true);		
				
				Transform CouponButton = TotalShopPanel.transform.FindChild("CouponButton");
				Transform DirectBillButton = TotalShopPanel.transform.FindChild("DirectBillButton");

				if( CouponButton != null)
					NGUITools.SetActive(CouponButton.gameObject, Global.PlayerInfo.Inventory.coupon_enable );

				if( DirectBillButton != null )
					NGUITools.SetActive(DirectBillButton.gameObject, Global.PlayerInfo.Inventory.direct_billing_enable );
			}
			
			// Core is the default kind, so Event_CoreBuy needs no branch; Event_Option never
			// reaches this point.
			SHOP_KIND kind = SHOP_KIND.Core;
			if(eventType == EventType.Event_CrystalBuy)
			{
				kind = SHOP_KIND.Crystal;				
			}
			else if(eventType == EventType.Event_StarBuy)
			{
				kind = SHOP_KIND.Star;	
			}
			
			GameObject TopMenuGrid = Global.UtilFunction.GetChild(TotalShopPanel, "TopGrid");
			if(TopMenuGrid)
			{
				ShopTopMenu[] shopTopMenu = TopMenuGrid.GetComponentsInChildren<ShopTopMenu>();
				foreach(ShopTopMenu menu in shopTopMenu)
				{
					UICheckbox uichkbox = menu.GetComponent<UICheckbox>();
					// The matching tab gets an OnClick message and is checked. Every other tab
					// with a checkbox is unchecked, so at most one tab stays checked.
					if(menu.shop_kind == kind)
					{
						menu.SendMessage("OnClick");	
											
						if(null != uichkbox)
						{
							uichkbox.isChecked = true;	
						}
					}
					//다른건 풀어준다.
					else if(null != uichkbox)
					{
						uichkbox.isChecked = false;
					}
				}
			}
		}
	}
	
	
	void StarEvent()
	{		
		if(null != StarItemSlot)
		{
			StarItemSlot.AddItem();
		}
	}	

	//골드 기브 박스 (옵션버튼왼쪽 첫번째 보너스 패키지)
	public void OnGoldGifBoxClick()
	{
		PayPackageUIManager.Get.SetPackage(PACKAGE_TYPE.Gold, false, true, null);
	}
}
