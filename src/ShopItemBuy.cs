using UnityEngine;

/// <summary>
/// The crystal shop's bundles: billing rows 1, 2 and 3 (QDataBilling), one bundle button each in
/// ItemObjs and one SDK product each in ProductIDs, in that order. A bundle is bought through the
/// payment SDK. When the SDK reports it paid, the player gets the bundle's crystals: the first-buy
/// amount the first time that bundle is bought (FirstBuy_Min/Mid/MaxCrystal), for the largest
/// bundle then the November amount once (Nov_DisCount_Crystal), the plain Cash amount after that,
/// the order HangarUIManager uses to pick the bundle that covers a shortfall. Then the bottom bar is
/// updated and the caller's callback runs (the hangar offers again the plane it could not pay for).
/// An unpaid answer shows the failed-purchase message.
/// </summary>
public class ShopItemBuy : MonoBehaviour {
	public GameObject[] ItemObjs;
	public string[] ProductIDs;

	private const string PurchaseTag = "ShopItemBuy";	// the purchase's SDK extra data
	private int m_nBuyIndex = 0;
	private System.Action m_FinishFun = null;

	/// <summary>A click on a bundle button or on anything under it (its discount badge).</summary>
	public void Click_OBJ(GameObject obj)
	{
		for (Transform t = obj.transform; null != t; t = t.parent)
		{
			int i = System.Array.IndexOf(ItemObjs, t.gameObject);
			if (i >= 0)
			{
				Click_OBJ(ItemObjs[i], i + 1, false, null);
				return;
			}
		}
	}

	/// <summary>
	/// Buys bundle index (billing row). obj is the bundle's button, checked while it is bought;
	/// isFastPayment marks a buy offered by the hangar instead of the shop, which is bought the same
	/// way; finishFun runs once the crystals are given.
	/// </summary>
	public void Click_OBJ(GameObject obj, int index, bool isFastPayment, System.Action finishFun)
	{
		if (null == QGameDataMgr.Get.FindBilling(index) || null == ProductIDs || index > ProductIDs.Length)
			return;

		UICheckbox checkbox = (null != obj) ? obj.GetComponent<UICheckbox>() : null;
		if (null != checkbox)
			checkbox.isChecked = true;

		m_nBuyIndex = index;
		m_FinishFun = finishFun;

		SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
		SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
		SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseSuccess;
		SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;

		WaitNetworkMgr.Get.Show("Payment", false);
		SkyNet.PurchaseProduct_WithsExtraData(ProductIDs[index - 1], PurchaseTag);
	}

	public void OnSkyNetPurchaseSuccess(string featureID)
	{
		// Answers to other purchases are not ours.
		if (!SkyNet.ExtraData.Equals(PurchaseTag) || !featureID.Equals(ProductIDs[m_nBuyIndex - 1]))
			return;

		SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
		SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;

		PlayerInfo player = Global.PlayerInfo;
		QDataBilling billing = QGameDataMgr.Get.FindBilling(m_nBuyIndex);

		int crystal = billing.Cash;
		if (m_nBuyIndex == 1 && !player.FirstBuy_MinCrystal)
		{
			crystal = billing.FirstBuy;
			player.FirstBuy_MinCrystal = true;
		}
		else if (m_nBuyIndex == 2 && !player.FirstBuy_MidCrystal)
		{
			crystal = billing.FirstBuy;
			player.FirstBuy_MidCrystal = true;
		}
		else if (m_nBuyIndex == 3 && !player.FirstBuy_MaxCrystal)
		{
			crystal = billing.FirstBuy;
			player.FirstBuy_MaxCrystal = true;
		}
		else if (m_nBuyIndex == 3 && !player.Nov_DisCount_Crystal)
		{
			crystal = billing.Nov_DisCount;
			player.Nov_DisCount_Crystal = true;
		}

		player.Crystal += crystal;
		player.UpdateLocalInfo();

		QUseNetworkHelper.Get.BottomUIUpdate();
		QUseNetworkHelper.Get.ShowBuyOK();

		System.Action finishFun = m_FinishFun;
		m_FinishFun = null;
		if (null != finishFun)
			finishFun();
	}

	public void OnSkyNetPurchaseFailed(string sItemID)
	{
		SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
		SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
		m_FinishFun = null;
		QUseNetworkHelper.Get.ShowBuyFail();
	}
}
