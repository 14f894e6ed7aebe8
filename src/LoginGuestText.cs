/*
 * Sets this object's UILabel to the localized guest login text, or to "Guest" when the lookup
 * returns null; it does nothing when there is no UILabel.
 */
using UnityEngine;

public class LoginGuestText : MonoBehaviour {
	void Start () 
	{
		System.String text = "Guest";
		UILabel lblText = gameObject.GetComponent<UILabel>();
        if (null == lblText)
            return;
            
		QDataUIText textObj = QGameDataMgr.Get.FindUIText(eUIText.MSG_LoginGuestText);
		if ( textObj != null )
		{
			text = textObj.Context;
		}
		
		lblText.text = text;
	}
}
