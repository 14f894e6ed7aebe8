using UnityEngine;

/// <summary>
/// Holds label references only; nothing in this class sets their text.
/// </summary>
public class HellNextStagePanel : MonoBehaviour {

	public UILabel ClearInfo;
	public UILabel ClearInfoCount;
	public UILabel PartsInfo;
	public UILabel Title;
	public UILabel SubTitle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
