/*
 * Every frame, writes two strings into GUIText objects found by name and logs the first.
 * GetMacAddress and GetPushNotificationRegID return their own method names as text.
 * GetPCMacAddress returns the first network interface's non-empty physical address as hex text, or
 * an empty string when no interface has one.
 */
using UnityEngine;
using System.Net.NetworkInformation;

public class SystemSubHelper : MonoBehaviour
{

    void Start()
    {

    }

	// Update is called once per frame
	void Update ()
	{
		// Find runs every frame, and a missing object makes the next line throw.
		GameObject obj = GameObject.Find ("GUIId");
		GUIText text = obj.GetComponent<GUIText> ();
		text.text = GetPushNotificationRegID();
        Debug.Log(text.text);

		GameObject objMac = GameObject.Find ("GUIMacAdress");
		GUIText textMac = objMac.GetComponent<GUIText> ();
		textMac.text = GetMacAddress ();
	}
	

	public string GetMacAddress ()
	{
		return "GetMacAddress";
	}

	public string GetPushNotificationRegID ()
	{  
		return "GetPushNotificationRegID";
	}
	
	private  string GetPCMacAddress()
	{
		string macString = string.Empty;

		NetworkInterface[] adInterfaces = NetworkInterface.GetAllNetworkInterfaces();
		foreach(NetworkInterface adinterface in adInterfaces)
		{
			PhysicalAddress address = adinterface.GetPhysicalAddress();
			string tmpMac = address.ToString();
			
			if(tmpMac != string.Empty)
			{
				macString = tmpMac;
				return macString;
			}
		}
		return string.Empty;
	}	
}
