using UnityEngine;

public class CloseBoastUI : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	

	void OnClick()
	{
		GameObject close = GameObject.Find("BoastButton");
		// Hides the boast object through the handler on the object named BoastButton; that object
		// must exist.
		close.GetComponent<BoastEventHandler>().GetBoastObject().active = false;
	}

}
