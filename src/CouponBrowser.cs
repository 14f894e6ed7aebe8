/*
 * Component that CouponBtn asks to ShowPopup and the coupon close button asks to
 * DeactivateWebView; ShowPopup reads the coupon URL from Global.
 */
using UnityEngine;

public class CouponBrowser : MonoBehaviour
{
	public bool counpon_success = false;
	public GameObject WebWemeObject;

    void Awake()
    {
    }

    void Update()
    {
    }

	public void ShowPopup()
	{
		string url = Global.CouponBrowserURL;
	}

	private void WmShowWebViewHandler(string resultString)
	{
	}

	public void DeactivateWebView()
	{
	}

    private void ProcessMessages()
    {
    }

}
