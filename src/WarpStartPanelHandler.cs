/*
 * Shows a warp start panel for three seconds: ShowWarpStart activates it, plays a sound, starts
 * stream mode and broadcasts StartAnimation, and Update counts down with smoothDeltaTime, then
 * hides the children while keeping the root active. isWarpStart stays true after hiding, so later
 * calls do nothing unless it is reset.
 */
using UnityEngine;

public class WarpStartPanelHandler : MonoBehaviour {

	public bool	isWarpStart;
	bool ShowOn;
	float ShowDeltaTime;
	float ShowTime = 3.0f;
	
	void Start()
	{
		isWarpStart = false;
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		ShowOn = false;
		ShowDeltaTime = ShowTime;
	}
	
	public void ShowWarpStart()
	{
		if(isWarpStart == true)
			return;
		
		isWarpStart = true;
		ShowOn = true;
		gameObject.SetActiveRecursively(true);
		QSoundMgr.Get.Play("Sound/Sound/WarpMode_Obj", false);
		BackGroundControlMgr.Get.StartStreamMode(true);
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
	}
	
	void Update()
	{
		if(ShowOn == true)
		{
			ShowDeltaTime -= Time.smoothDeltaTime;
			if(ShowDeltaTime < 0)
			{
				ShowOn = false;
				ShowDeltaTime = ShowTime;
				gameObject.SetActiveRecursively(false);
				gameObject.active = true;
			}
		}
	}
}
