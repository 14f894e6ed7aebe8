/*
 * Runs the in-game pause menu. It starts hidden, and while shown it lets the player change
 * movement sensitivity and the side of the active item button. Settings are written through
 * SetupDataInfo when continuing or going to the hangar, and the sensitivity is saved only if the
 * slider moved. The exit handlers end in CloseDialog, which restores Time.timeScale to 1, hides
 * the dialog and calls GameInfo.OnPause(false) when it is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PauseDialog : MonoBehaviour
{
	/// <summary>
	/// Last applied slider value. SetMoveSensitive compares against it to skip redundant saves.
	/// </summary>
	private float CurrentMoveValue;
	public UISlider MoveSliderBar;
	public UILabel Title;
	
	public UICheckbox RightCheckBox;
	public UICheckbox LeftCheckBox;
	public UILabel RightLabel;
	public UILabel LeftLabel;
	private string RightText;
	private string LeftText;
	
	public UnityEngine.GUIText fps_text;

	/// <summary>
	/// HUD handler that places the active button. It is found in Start, or later in SaveSetUpData.
	/// </summary>
	private ItemPositionHandler ActiveItemHandler;

	static private Dictionary<string, int>	gv;
	// Use this for initialization
	void Start()
	{
		// Starts hidden; OnEnable recenters the dialog whenever it is activated later.
		gameObject.SetActiveRecursively(false);
		QDataUIText aUIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_GamePauseText);
		if(aUIText != null)
		{
			Title.text = aUIText.Context;
		}
		
		// 각종 Slider UI 초기화		
		InitMoveSensitive();
		InitPositionActiveButton();

		GameObject aHudObj = Global.UtilFunction.GetChild_AtMainGame("HUD");
		if(aHudObj != null)
		{
			ActiveItemHandler = aHudObj.GetComponent<ItemPositionHandler>();
		}
		
		// FPS 
		if(fps_text != null) {
			fps_text.gameObject.active = false;
		}
	}

	string FindUIText(int uiTextID)
	{
		QDataUIText aFindUIText = Global.GameDataMgr.FindUIText((eUIText)uiTextID);

		if(aFindUIText != null)
		{
			return aFindUIText.Context;
		}
		// A missing text gives null, which string.Format renders as empty in the labels.
		return null;
	}
	
	void InitPositionActiveButton()
	{
		LeftText = FindUIText(330); // 좌측
		RightText = FindUIText(331); // 우측
		// IsBombButtonPos true means the right side.
		if(SetupDataInfo.Get.IsBombButtonPos == true) // 우측체크
		{
			RightCheckBox.isChecked = true;
			LeftCheckBox.isChecked = false;
			ChooseRightActiveButton();
		}
		else
		{
			RightCheckBox.isChecked = false;
			LeftCheckBox.isChecked = true;
			ChooseLeftActiveButton();
		}
	}
	void OnActivate ( bool isCheck )
	{
		// Checkbox callback. Only checked events change the labels; unchecked events are ignored.
		switch(UICheckbox.current.name)
		{
		case "CheckboxL":
			if(isCheck) {
				ChooseLeftActiveButton();
			}
			break;
		case "CheckboxR":
			if(isCheck) {
				ChooseRightActiveButton();
			}
			break;
		}
	}

	void SaveSetUpData()
	{
		// 액티브 설정창
		SetupDataInfo.Get.IsBombButtonPos = RightCheckBox.isChecked;
		// The stored side follows the right checkbox alone, so choosing left saves false.
		SetupDataInfo.Get.SaveInfo();

		// Retries the HUD lookup when Start found none.
		if(ActiveItemHandler == null) {
			GameObject aHudObj = Global.UtilFunction.GetChild_AtMainGame("HUD");
			if(aHudObj != null)
			{
				ActiveItemHandler = aHudObj.GetComponent<ItemPositionHandler>();
			}
		}
		if(ActiveItemHandler != null)
		{
			ActiveItemHandler.SetPositionActiveButton(ActiveItemHandler.GetActiveItemBasePosition());
		}
	}

	void ChooseRightActiveButton()
	{
		// NGUI color prefix: the chosen side gets [6c92db] and the other gets [ffffff].
		RightLabel.text = string.Format("[6c92db]{0}",RightText);
		LeftLabel.text = string.Format("[ffffff]{0}",LeftText);
	}

	void ChooseLeftActiveButton()
	{
		LeftLabel.text = string.Format("[6c92db]{0}",LeftText);
		RightLabel.text = string.Format("[ffffff]{0}",RightText);
	}

	void InitMoveSensitive()
	{
		float MoveSpeedPercent = SetupDataInfo.Get.GetSpeedByPercent();
		
		MoveSliderBar.sliderValue = MoveSpeedPercent;
		CurrentMoveValue = MoveSliderBar.sliderValue;
	}
	
	void SetMoveSensitive()
	{
		// Saves only when the slider has moved since the last save.
		if(CurrentMoveValue != MoveSliderBar.sliderValue)
		{
			SetupDataInfo.Get.SetSpeedByPercent(MoveSliderBar.sliderValue);
			
			GameObject playerObj = GameObject.FindWithTag("Player");
			
			// 입력 민감도 변경
			if(playerObj) {
				// Applies the new factor to the live player input at once, if a Player-tagged
				// object exists.
				GameObject.FindWithTag("Player").GetComponent<InputController>().inputMethod.SetmoveFactor();
			}
			
			SetupDataInfo.Get.SaveInfo();
			
			CurrentMoveValue = MoveSliderBar.sliderValue;
		}
	}
	
	void OnEnable()
	{
		Vector3 aPos = this.transform.localPosition;
		// Pins x to 0 each time the dialog is enabled and keeps y and z.
		aPos.x = 0;
		this.transform.localPosition = aPos;
	}
	
	void OnContinueClick()
	{
		SetMoveSensitive();
		SaveSetUpData();
		CloseDialog();
	}
	
	void OnRankClick()
	{
		SkyNet.Track_Stage_Giveup( Global.PlayerInfo.nCurrentSelectStoryStageID.ToString( ), Global.PlayerInfo.GetCurrentShipsATK().ToString( ), Global.PlayerInfo.m_PlayerReliveTimes.ToString( ), "PauseQuit" );
		SkyNet.Track360_Stage_Giveup( Global.PlayerInfo.nCurrentSelectStoryStageID.ToString( ), Global.PlayerInfo.GetCurrentShipsATK().ToString( ), Global.PlayerInfo.m_PlayerReliveTimes.ToString( ), "PauseQuit" );
		Global.PlayerInfo.FightGuideStep = 5;
		// Picks the lobby panel by tutorial progress. An unfinished demonstration tutorial goes to
		// the hangar and is marked done and saved. An unfinished upgrade tutorial goes to the
		// hangar with isFirstPoint set. Otherwise ModeLevel 1 opens story mode and any other value
		// opens the hunting panel.
		if(Global.PlayerInfo.isCompDemonstrationTut == false)
		{
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
			Global.PlayerInfo.isCompDemonstrationTut = true;
			Global.PlayerInfo.UpdateLocalInfo();
		}
		else if(Global.PlayerInfo.isCompUpgradeTutorial == false)
		{
			Global.PlayerInfo.isFirstPoint = true;
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
		}
		else
		{
			if(SetupDataInfo.Get.ModeLevel == 1) // 스토리 모드
			{
				Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_StoryMode;
				Global.PlayerInfo.isInGameScenceReturn = true;
			}
			else // 서바이벌 모드
			{
				Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_HurntingMode;
			}
		}

		// Sensitivity and button settings are not saved on this path.
		Application.LoadLevel("RenewalLobbyScene");
		CloseDialog();
		Time.timeScale = 1;
	}
	
	void OnHangarClick() {
		if(Global.PlayerInfo.GameInfo.IsStreamMode == true) {
			Global.PlayerInfo.GameInfo.IsStreamMode = false;
		}
		
		SetMoveSensitive();
		
		Debug.LogWarning( "OnHangarClick" );
		Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
		GameObject aLoadViewObj = GameObject.Find("UILoadingView");
		// Uses the loading view when one exists in the scene; otherwise the lobby is loaded
		// directly.
		UILoadingView aLoadView = aLoadViewObj != null ? aLoadViewObj.GetComponent<UILoadingView>() : null;
		if(aLoadView != null)
		{
			aLoadView.LoadingPop("RenewalLobbyScene");
		}
		else
		{
			Application.LoadLevel("RenewalLobbyScene");
		}
		SaveSetUpData();
		CloseDialog();
		Time.timeScale = 1;
	}
	
	IEnumerator LoadScene(string scenename) {
		AsyncOperation async = Application.LoadLevelAsync(scenename);
		
		// Polls each frame until the async load finishes, then sets the hangar panel.
		while(async.isDone == false) {
			yield return null;
		}
		
		Debug.Log("Loading complete");
		Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_Hanger;
	}
	
	void CloseDialog()
	{
		// Game time resumes here.
		Time.timeScale = 1;
		gameObject.SetActiveRecursively(false);
		
		if (Global.PlayerInfo.GameInfo.OnPause != null)
		{
			Global.PlayerInfo.GameInfo.OnPause(false);
		}
	}
}
