using UnityEngine;

public class SystemSetting : MonoBehaviour 
{
	void Awake()
	{
		// Keeps the screen on for the whole session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
