/*
 * Forwards clicks on this object to CS_ShopItemBuy, passing itself.
 */
using UnityEngine;

public class ShopItemBuy_DisCount : MonoBehaviour {

	public ShopItemBuy CS_ShopItemBuy;
	
	void OnClick()
	{
		CS_ShopItemBuy.Click_OBJ(gameObject);
	}
}
