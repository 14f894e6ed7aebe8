using UnityEngine;

public class CloseRankChangeBtn : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Click has no effect.
	/// </summary>
	void OnClick()
	{

	}
}
