using UnityEngine;

public class CouponBrowserCloseBtn : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Hides the parent first, then asks its CouponBrowser to close the web view; the parent must
    /// carry a CouponBrowser.
    /// </summary>
    void OnClick()
    {
		NGUITools.SetActive(transform.parent.gameObject, false);     
		GameObject parent = transform.parent.gameObject;
		CouponBrowser cb = parent.GetComponent<CouponBrowser>();
		cb.DeactivateWebView();        
    }
}
