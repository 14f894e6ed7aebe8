using UnityEngine;

/// <summary>
/// A tab of the total shop's top grid (TopGrid): the Core, Crystal or Star shop. Its UICheckbox
/// keeps one tab chosen; a click (CommonBottomMenu sends one to the tab it opens) shows this tab's
/// page and hides the other tabs' pages. The crystal tab also sets up its gift-pack line
/// (CS_LiBaoMgr), which PayPackageUIManager refreshes after a pack purchase.
/// </summary>
public class ShopTopMenu : MonoBehaviour {
	public SHOP_KIND shop_kind;
	public GameObject ShopPanel;
	public LiBaoMgr CS_LiBaoMgr;

	void OnClick()
	{
		Transform grid = (null != transform.parent) ? transform.parent : transform;
		foreach (ShopTopMenu menu in grid.GetComponentsInChildren<ShopTopMenu>())
		{
			if (null != menu.ShopPanel)
				NGUITools.SetActive(menu.ShopPanel, menu == this);
		}

		if (null != CS_LiBaoMgr)
			CS_LiBaoMgr.SetLiBao_Content(shop_kind == SHOP_KIND.Crystal);
	}
}
