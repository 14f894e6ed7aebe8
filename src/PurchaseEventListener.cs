/*
 * On Start, checks whether Global.ShopBuyMsg is initialized and returns if it is not.
 */
using UnityEngine;

public class PurchaseEventListener : MonoBehaviour {

    string m_JsonPurchaseData = null;

    bool m_bInit = false;
	// Use this for initialization
	void Start () {

        if (!Global.ShopBuyMsg.m_bInit)
        {
            return;
        }
	}
}
