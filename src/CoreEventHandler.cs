/*
 * Keeps a child label named Label showing the player's Core amount, and opens the core shop on
 * click. Each frame, Update compares Global.PlayerInfo.Core with the cached CoreMoney and rewrites
 * the label only when they differ.
 */
using UnityEngine;

public class CoreEventHandler : MonoBehaviour
{
	public GameObject CoreShop;
	public GameObject CoreShopMessageBox;

	private int CoreMoney = 0;
	// Use this for initialization
	void Start ()
	{
		UpdateCoreLabel ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		if (playerInfo.Core != CoreMoney)
		{
			UpdateCoreLabel ();
		}
	}
	
	void UpdateCoreLabel()
	{
		Transform nameTransform = gameObject.transform.FindChild ("Label");
		UILabel uiLabelName = nameTransform.GetComponent<UILabel>();
		
		PlayerInfo playerInfo = Global.PlayerInfo;
		uiLabelName.text = playerInfo.Core.ToString();
		// Caching the shown value is what stops Update from rewriting the label every frame.
		CoreMoney = playerInfo.Core;
	}
	
	void OnClick()
	{
		NGUITools.SetActive(CoreShop, true);
		NGUITools.SetActive(CoreShopMessageBox, false);
	}
}
