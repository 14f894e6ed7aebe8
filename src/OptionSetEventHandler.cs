using UnityEngine;

public class OptionSetEventHandler : MonoBehaviour {
	public GameObject	setup;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The panel is activated before the message is sent, so that its ShowSetupPanel handler can
	/// run.
	/// </summary>
	void OnClick() { 
		if (setup != null)
		{
			NGUITools.SetActive(setup, true);
			setup.SendMessage("ShowSetupPanel");
		}
	}
}
