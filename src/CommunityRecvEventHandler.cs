using UnityEngine;
using LitJson;


/// <summary>
/// Forwards a click on this row to the CommunityPanelPrefab object, passing this GameObject.
/// </summary>
public class CommunityRecvEventHandler : MonoBehaviour
{
    GameObject CommunityPanel;

    public MsgData msg_data = new MsgData();

	// Use this for initialization
	void Start ()
    {
        // GameObject.Find only finds active objects, so the panel must be active when Start runs.
        CommunityPanel = GameObject.Find("CommunityPanelPrefab");
	}
	
	// Update is called once per frame
	void Update () 
    {
         
	}
    
    void OnClick()
    {
        if (null != CommunityPanel)
        {
            CommunityPanel.SendMessage("OnRecvClickEvent", gameObject);
        }
    }

}
