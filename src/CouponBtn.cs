/*
 * Coupon button: on Start it fills its CouponLabel child with the coupon button text from the UI
 * text table, doing nothing if any lookup fails. A click calls ShowPopup on the CouponBrowser of
 * _couponBrowserObj, which must be assigned.
 */
using UnityEngine;

public class CouponBtn : MonoBehaviour {

    public GameObject _couponBrowserObj;

	// Use this for initialization
	void Start () 
    {
		GameObject couponLabel = Global.UtilFunction.GetChild(gameObject, "CouponLabel");
		if(null != couponLabel)
		{
			UILabel label = couponLabel.GetComponent<UILabel>();
			if(null != label)
			{
				QDataUIText dataUIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_InputCoupneBtn);
				if(null != dataUIText)
				{
					label.text = dataUIText.Context;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnClick()
    {
        CouponBrowser couponBrowser = _couponBrowserObj.GetComponent<CouponBrowser>();
        couponBrowser.ShowPopup();
    }
}
