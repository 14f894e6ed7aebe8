/*
 * Drives one VIP tier card. Its level and price start at 0 and are assigned by VipMainPanel.Start.
 * A click either asks the player to buy the tier below first or, when crystals suffice, deducts
 * the price, raises PlayerInfo.vipLevel and refreshes the bottom UI. It also refreshes the hangar
 * VIP info while the hangar is shown and the whole VIP panel, which calls UpdateVipItemInfo on
 * every card.
 */
using UnityEngine;

public class VipItemInfo : MonoBehaviour {
    
    public GameObject mBuyVipBtn;
	public UILabel mVipPriceLab;
	public UILabel mVipDescriptLab;
	public GameObject mActiveSign;
	public GameObject mCanBuyEffect;
	
	private int nVipLevel;//Vip等级
	private int nVipPrice;//Vip价格
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(mBuyVipBtn).onClick += OnClickBuyVip;
		
	}

	void OnClickBuyVip(GameObject go)
	{
		//判别是否符合条件
		int nPreVipLev = nVipLevel - 1;
		
		// With nVipLevel 3, a player at VIP 0 or 1 is sent to buy tier 2 first. At VIP 2 or above,
		// the purchase goes ahead.
		if(Global.PlayerInfo.vipLevel < nPreVipLev)
		{
			//弹出购买提示
			VipMainPanel.Get.OnBuyPreVip(nPreVipLev);
			return;
		}
		
		//处理购买vip
		OnAffirmBuyVip();
	}

	void OnAffirmBuyVip()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;

		// When crystals are short, the failure is reported with the current and required amounts,
		// and the level and balance stay unchanged.
		if (playerInfo.Crystal < nVipPrice) 
		{
			QUseNetworkHelper.Get.res_fail_Money(724.ToString()
			                                     , string.Format("BuyItem Not enough crystal Now:{0}, Req:{1} ", playerInfo.Crystal, nVipPrice));
			return;
		}

		//显示购买成功提示
		CommonMessageBox.Get.SendMsg((eMessage)(193 + (nVipLevel - 1)),
		                             CommonMessageBox.MessageType.Message_NON,
		                             null);

		//扣除钻石
		playerInfo.Crystal -= nVipPrice;

		//修改玩家Vip等级
		playerInfo.vipLevel = nVipLevel;

		//刷新基地Top里面的数据
		QUseNetworkHelper.Get.BottomUIUpdate();

		//刷新基地机库界面
		//vip标志变化
		if((TopMenuEvent.TopMenuPanelType)Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
		{
			HangarUIManager.Get.SetVipInfo();
		}

		//刷新Vip界面
		VipMainPanel.Get.UpdateVipMainPanel();
	}
	
	//刷新显示VIP Item信息
	public void UpdateVipItemInfo()
	{
		if(Global.PlayerInfo.vipLevel >= nVipLevel)
		{
			mBuyVipBtn.SetActive(false);
			mActiveSign.SetActive(true);
		}
		else
		{
			mBuyVipBtn.SetActive(true);
			mActiveSign.SetActive(false);
		}

		if(Global.PlayerInfo.vipLevel == (nVipLevel - 1))
		{
			mCanBuyEffect.SetActive(true);
		}
		else
		{
			mCanBuyEffect.SetActive(false);
		}

		mVipPriceLab.text = nVipPrice.ToString();
	}

	public void SetVipLevel(int nLev)
	{
		nVipLevel = nLev;
	}

	public void SetVipPrice(int price)
	{
		nVipPrice = price;
	}
}
