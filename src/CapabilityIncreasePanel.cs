/*
 * Pop-up shown for a capability shortfall or a lost battle. OnCallCapability sets its title and
 * button layout. Its buttons either go through PayPackageUIManager for a pay package, or switch
 * the lobby to the hangar and then hide the panel after a short delay.
 */
using UnityEngine;
using System.Collections;

public class CapabilityIncreasePanel : MonoBehaviour {
	
	public UILabel Label_Title;
	
	public GameObject PackageButton;

	public GameObject UpgradeButtonRight;
	public GameObject UpgradeButtonCenter;

	public CAPABILITY_TYPE m_capability_type;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// SetPackage(type, true) acts as a probe, Bronze first, then Silver. With isJudge set, the
	/// first true result returns true. Otherwise SetPackage is called again with false for that
	/// type and the method returns false, which OnPackageClick ignores.
	/// </summary>
	bool OnPackageAndJudge(PACKAGE_TYPE type1, PACKAGE_TYPE type2, bool isJudge = false)
	{
		if (PayPackageUIManager.Get.SetPackage(type1, true))
		{
			if (isJudge == true) return true;

			PayPackageUIManager.Get.SetPackage(type1, false);
		}

		else if (PayPackageUIManager.Get.SetPackage(type2, true))
		{
			if (isJudge == true) return true;
			
			PayPackageUIManager.Get.SetPackage(type2, false);
		}

		return false;
	}

	public void OnPackageClick()
	{
		OnPackageAndJudge(PACKAGE_TYPE.Bronze, PACKAGE_TYPE.Silver);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The hangar refresh and the hiding happen 0.1 seconds after the tab change request, not in
	/// the same frame.
	/// </summary>
	IEnumerator DelayActive()
	{
		yield return new WaitForSeconds(0.1f);
		HangarUIManager.Get.OnHangarChange();
		this.gameObject.SetActive(false);
	}

	public void OnUpgradeClick()
	{
		GameObject TopMenu = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab");
		if(TopMenu)
		{
			// The flag is set before the tab change message. If the top menu is not found, nothing
			// changes and the panel stays open.
			Global.PlayerInfo.isDirectToHangar = true;

			TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Hanger);			
			StartCoroutine(DelayActive());
		}
	}

	public void OnCallCapability(CAPABILITY_TYPE type)
	{
		m_capability_type = type;

		PlayerInfo pInfo = Global.PlayerInfo;
		if (null == pInfo) return;


		// When a package is available, the package button sits beside a right-hand upgrade button.
		// Otherwise a single centered upgrade button is shown.
		if(OnPackageAndJudge(PACKAGE_TYPE.Bronze, PACKAGE_TYPE.Silver, true))
		{
			PackageButton.SetActive(true);
			UpgradeButtonRight.SetActive(true);
			UpgradeButtonCenter.SetActive(false);
		}
		
		else
		{
			PackageButton.SetActive(false);
			UpgradeButtonRight.SetActive(false);
			UpgradeButtonCenter.SetActive(true);
		}

		// Capability types other than these two leave the title text unchanged.
		switch(type)
		{
		case CAPABILITY_TYPE.Cap_Not_Enough:
			Label_Title.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_CapNotEnough).Context;
			break;
		case CAPABILITY_TYPE.Battle_Failure:
			Label_Title.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_BattleFailure).Context;
			break;
		}
	}	
}
