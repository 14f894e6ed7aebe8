using UnityEngine;

public class VipPanelButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//按钮的回调事件
	//OnClick
	public void OnVipButtonClick()
	{
		// Relies on a VipMainPanel being present in the scene.
		VipMainPanel.Get.OpenVipMainPanel();
	}
}
