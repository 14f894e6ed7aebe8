/*
 * Mirrors the player's Crystal amount into a child label named Label. The label is refreshed only
 * when the amount differs from the cached CrystalMoney. On click it opens the crystal shop and
 * hides the shop's message box.
 */
using UnityEngine;

public class CrystalEventHandler : MonoBehaviour
{
	public GameObject CrytalShop;
	public GameObject CrytalShopMsgBox;
	
	private int CrystalMoney = 0;
	// Use this for initialization
	void Start ()
	{
		UpdateCrystalLabel ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		if (playerInfo.Crystal != CrystalMoney)
		{
			UpdateCrystalLabel ();
		}
	}
	
	void UpdateCrystalLabel()
	{
		Transform nameTransform = gameObject.transform.FindChild ("Label");
		UILabel uiLabelName = nameTransform.GetComponent<UILabel>();
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		uiLabelName.text = playerInfo.Crystal.ToString();
		CrystalMoney = playerInfo.Crystal;
	}
	
	void OnClick()
	{
		// Nothing opens when the shop reference is unset, and the message box is optional.
		if(CrytalShop != null)
		{
			NGUITools.SetActive(CrytalShop, true);
			if(null != CrytalShopMsgBox)
				NGUITools.SetActive(CrytalShopMsgBox, false);
		}
	}
}
