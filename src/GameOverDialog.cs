// 게임 오버 다이얼로그
using UnityEngine;

public class GameOverDialog : MonoBehaviour {
    public UIPanel targetPanel;
	void Start()
	{
		// Starts hidden and disabled until OnShowDialog.
		targetPanel.gameObject.SetActiveRecursively(false);
		targetPanel.enabled = false;
	}
	
	void Update()
	{
	}
	
	void OnShowDialog()
	{
		targetPanel.gameObject.SetActiveRecursively(true);
		targetPanel.enabled = true;
		// Marks the current main ship's plane type as used; ShowContinueDialog checks this list.
		Global.PlayerInfo.GameInfo.UsedMainShip.Add(Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.PlaneType);
	}
}
