/*
 * Gates hunting mode on story progress: each time the panel is enabled it shows the active or
 * disabled hunting button with matching sprites, and the handlers post message boxes.
 */
using UnityEngine;
using LitJson;

public class ModeSelectPanel : MonoBehaviour {


	public GameObject HuntingModeButton;
	public GameObject DisHuntingModeButton;
	public UISlicedSprite Sprite_Hunting_Arrow;
	public UISlicedSprite Sprite_Hunting_BG;


	void Start () {
		
	}
	
	
	void Update () {
		
	}

	void OnEnable(){
		// Hunting unlocks once the highest passed story stage ID reaches 11, so a value of 10
		// shows the disabled button.
		if (Global.PlayerInfo.nPassMaxStoryStageID < 11) {
			HuntingModeButton.SetActive (false);
			DisHuntingModeButton.SetActive (true);

			Sprite_Hunting_Arrow.spriteName = "chang_story_jiantou_1";
			Sprite_Hunting_BG.spriteName = "chang_story_bg - 01";
		} else {
			HuntingModeButton.SetActive (true);
			DisHuntingModeButton.SetActive (false);

			Sprite_Hunting_Arrow.spriteName = "chang_story_jiantou";
			Sprite_Hunting_BG.spriteName = "chang_story_bg";
		}
	}

	private void OnDisHuntingMode(){
		CommonMessageBox.Get.SendMsg("需要故事模式第十关才能解锁",CommonMessageBox.MessageType.Message_NON, null);
	}

	private void OnOtherMode(){
		// If message 191 isn't found in game data, nothing is shown.
		QDataMessage qdataMessage = QGameDataMgr.Get.FindMessage (191);
		if(qdataMessage != null){
			CommonMessageBox.Get.SendMsg (qdataMessage.Context, CommonMessageBox.MessageType.Message_NON, null);
		}
	}
}
