using UnityEngine;

/// <summary>
/// Attached component whose only method is an empty Start.
/// </summary>
public class BattleAlarm : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
}
