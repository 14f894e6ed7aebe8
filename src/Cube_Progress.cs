using UnityEngine;

public class Cube_Progress : MonoBehaviour {
	
	public GameObject ObjGuageOn;
	public GameObject ObjGuageOff;
	
	private UISprite GuageOn;
	private UISprite GuageOff;
	// Use this for initialization
	void Start () {
		GuageOn = ObjGuageOn.GetComponent<UISprite>();
		GuageOff = ObjGuageOff.GetComponent<UISprite>();
		GuageOnOff(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//gauge off 상태에서는 cube가 돌아가는 progress bar가 표시안됨.
	public void GuageOnOff(bool bOnOff)
	{
		if( GuageOn != null )
			NGUITools.SetActive(GuageOn.gameObject, bOnOff);
		
		if( GuageOff != null )
			NGUITools.SetActive(GuageOff.gameObject, !bOnOff);
	}
}
