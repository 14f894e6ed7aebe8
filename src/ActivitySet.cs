using UnityEngine;

public class ActivitySet : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Initializes the activity manager in Awake so it is ready before other scripts' Start
		// methods run.
		Global.ActivityManager.OnInit();
    }
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
