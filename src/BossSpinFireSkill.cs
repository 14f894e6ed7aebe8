using UnityEngine;

using LitJson;

/// <summary>
/// Empty behaviour with no fields and nothing done in Start or Update.
/// </summary>
public class BossSpinFireSkill : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
