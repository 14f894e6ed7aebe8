/*
 * Holds references for a booster choice panel: an info label, a one-button anchor, hyper and giga
 * booster buttons, a click flag, a stage-start handler and a 5-second show time.
 */
using UnityEngine;

public class HyperBoosterPanel : MonoBehaviour {
	public UILabel infoMsg;
	public GameObject OneButtonPos;
	public UIImageButton HyperBoosterButton;
	public UIImageButton GigaBoosterButton;

	bool isBoosterButtonClick = false;

	ShowStageStartHandler starthandler = null;
	float showTime = 5.0f;

	// Use this for initialization
	void Start () {
		
	}

	void SetHyperButtonPosition() {
	}
	
	// Update is called once per frame
	void Update () {		
		
	}

	void OnHyperBooster()
	{
	}

	void OnGigaBooster()
	{
	}

	void Close()
	{
	}

	void OnEndHyperBooster()
	{
	}

	void SetStartStageUIHandler()
	{
	}
}
