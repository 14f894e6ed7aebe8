/*
 * Shows a boast message containing a friend's name for one second, then hides it again.
 */
using UnityEngine;

public class BoastMessageHandler : MonoBehaviour 
{
	public UILabel BoastLabel;
	
	private string friendname;
	
	void Start () 
	{
		// Turning the whole hierarchy off and then only this root back on hides the children while
		// keeping this script active, which the later Invoke needs.
		this.gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
	
	void Update () 
	{
	
	}
	
	public void BoastMessagePop(string mfriendname)
	{
		friendname = mfriendname;
		
		SetLabelData();
		
		this.gameObject.SetActiveRecursively(true);
		this.Invoke("CloseBoastMessage", 1f);
	}
	
	void SetLabelData()
	{
		QDataMessage Message	= QGameDataMgr.Get.FindMessage((int)eMessage.MASSAGE_BoastMessage);
		// The stored message text is used as a format string, and friendname fills argument {0}.
		BoastLabel.text	= string.Format(Message.Context, friendname);
	}
	
	void CloseBoastMessage()
	{
		this.gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
}
