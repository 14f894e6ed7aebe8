// Stand-in for the SkyNet payment/analytics SDK's Unity plug-in: the static SkyNet facade the game
// calls. There is no store, account or network behind it: a purchase is answered unpaid through
// SkyNetSDKController.PurchaseFailedEvent on the next frame (only a test's own SetPaidForTest(true)
// makes it answer paid), a redeem is always answered failed, the device is reported offline, music
// is enabled, and the tracking calls record nothing.
using UnityEngine;

namespace SealSDK.Web.GameInterfaces.GamePlay
{
	// The SDK's game-play interface namespace, which three game files import. None of its types is
	// used by the game, so this empty marker only makes the namespace exist.
	static class NamespaceMarker { }
}

public static class SkyNet
{
	/// <summary>Store products; the game passes their names (ToString) as product ids.</summary>
	public enum ProductsEnum
	{
		AirHunter_Coins12K,
		AirHunter_Coins30K,
		AirHunter_Coins65K,
		AirHunter_CubeBox,
		AirHunter_LeftRelive,
		AirHunter_RightRelive,
		AirHunter_SupremePlane,
		BuyDaZhao,
		Snippet_Core_3000,
		Starter_Pack,
	}

	static bool s_paidForTest = false;

	/// <summary>
	/// Test hook, for tests only: with true, later purchases are answered paid
	/// (PurchaseSuccessEvent) until a test sets it back to false. Default: unpaid.
	/// </summary>
	public static void SetPaidForTest(bool paid)
	{
		s_paidForTest = paid;
	}

	/// <summary>The extra data passed with the last purchase ("" for a purchase without any).</summary>
	public static string ExtraData = "";

	public static void PurchaseProduct(string productId)
	{
		PurchaseProduct_WithsExtraData(productId, "");
	}

	public static void PurchaseProduct_WithsExtraData(string productId, string extraData)
	{
		ExtraData = extraData;
		SkyNetSDKController.SharedInstance().AnswerPurchase(productId, s_paidForTest);
	}

	/// <summary>The SDK's coupon view: no code can be redeemed here, so it answers failed.</summary>
	public static void ShowSkyNetRedeemView()
	{
		SkyNetSDKController.SharedInstance().AnswerRedeemFailed("");
	}

	public static bool IsConnectingToInternet() { return false; }

	public static bool IsMusicEnable() { return true; }

	/// <summary>Asks the SDK's server for an activity reward; there is none, so no answer comes.</summary>
	public static void CanGetSDKActivityRewards(string activityId) { }

	// Analytics: nothing is recorded.
	public static void Activity_Track_UI_Click_Event(string name) { }
	public static void Track_UI_Click_Event(string name) { }
	public static void Track_sClickAirBomOrDaZhaoUI(string name) { }
	public static void Track_UseItem_Event(string item, int count) { }
	public static void Track_Buy_InGold_Event(string item, int count, int price) { }
	public static void Track_Buy_InCrytal_Event(string item, int count, int price) { }
	public static void Track360_PurchaseItem_InCore(string item, int count, int price) { }
	public static void Track_StageStart_Event(string stage, string mainShip, string subShip, string atk, string core, string crystal, string bombOn, string slowTime, string magneticRange, string saveShield) { }
	public static void Track360_StageStart_Event(string stage, string mainShip, string subShip, string atk, string core, string crystal, string bombOn, string slowTime, string magneticRange, string saveShield) { }
	public static void Track_Stage_Passed(string stage, float flightNum, float atk) { }
	public static void Track360_Stage_Passed(string stage, float flightNum, float atk) { }
	public static void Track_Stage_Fail(string stage, float flightNum, float atk) { }
	public static void Track360_Stage_Fail(string stage, float flightNum, float atk, string reason) { }
	public static void Track_Stage_Giveup(string stage, string atk, string reliveTimes, string reason) { }
	public static void Track360_Stage_Giveup(string stage, string atk, string reliveTimes, string reason) { }
}
