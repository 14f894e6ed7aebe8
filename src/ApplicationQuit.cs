/*
 * Shows and hides a quit-confirmation panel made of this object's children, and pauses or resumes
 * game time to match. In Update, Escape does one of two things: in the main game scene with a
 * pause dialog it opens that dialog, and otherwise it flips IsEscape and shows or hides every
 * child through AllActive. The IsEscape setter owns the Time.timeScale change. In the main game
 * scene it skips both that change and the OnPause callback when an active object tagged PausePanel
 * exists. Awake hides the children, since isEscape starts false, and fills three labels from UI
 * text data.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour
{
	private bool isEscape;
	
	public GameObject msgEndGameBGText1;
	public GameObject msgEndGameBtnText1;
	public GameObject msgBtnCancle;
	
	private GameObject WebNotice;
	
	private bool isPause = false;
	public SceneType m_SceneType;
	public PauseDialog pauseDialog;
	
	public bool IsEscape
	{
		get {return isEscape; }
		set 
		{
			isEscape = value;
			
			//최소 처리
			if(Application.loadedLevelName == "MainGameScene")
			{
				isPause = false;
				GameObject go = GameObject.FindWithTag("PausePanel");
				// An open pause panel keeps control of time, so the setter leaves timeScale and
				// OnPause alone.
				if( null != go && go.active == true)
					isPause = true;
				
				if(isPause == false)
				{
					// Time resumes before OnPause(false) and stops only after OnPause(true), so
					// listeners in this branch run while time is flowing.
					if(!isEscape)
						Time.timeScale = 1;
					
					if(Global.PlayerInfo.GameInfo.OnPause != null)
						Global.PlayerInfo.GameInfo.OnPause(isEscape);
					
					if(isEscape)
						Time.timeScale = 0f; 
				}
			}
			else
			{
				if(isEscape)
					Time.timeScale = 0f; 
				else
					Time.timeScale = 1f;
			}
				
			
		}
	}
	
	void Awake()
	{
		AllActive(isEscape);
		
		SetUITextMsg(eUIText.MSG_EndGameBGText1,msgEndGameBGText1);
		SetUITextMsg(eUIText.MSG_EndGameBtnText1,msgEndGameBtnText1);
		SetUITextMsg(eUIText.MSG_EndGameBtnCancel,msgBtnCancle);	
	}
	
	void Start ()
	{
		WebNotice = GameObject.FindWithTag("WebNotice");
	}

	void Update ()
	{
	    if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			//최소 처리
			if(m_SceneType == SceneType.eMainGameScene && null != pauseDialog)
			{
				pauseDialog.gameObject.SetActiveRecursively(true);
				if(Global.PlayerInfo.GameInfo.OnPause != null)
					Global.PlayerInfo.GameInfo.OnPause(true);
				
				//10-14 어슐 튜토리얼에서 ESC가 안먹히는현상에 대한 조치.
				Time.timeScale = 0f;
				return;
			}
			
			if(IsVisibleWebNotice() == false)
			{
				// IsVisibleWebNotice returns false, so every Escape outside the pause-dialog case
				// reaches this toggle. It goes through the property so timeScale follows the
				// panel.
				IsEscape = !IsEscape;
				AllActive(isEscape);
			}
			
			if(IsVisibleTermsNotice() == true)
			{
				IsEscape = !IsEscape;
				TermsAllActive(IsEscape);
				AllActive(isEscape);
			}
		}
	}
	
	bool IsVisibleTermsNotice()
	{
		return false;
	}
	
	void TermsAllActive(bool active)
	{
	}
	
	bool IsVisibleWebNotice()
	{
		return false;
	}
	
	public void AllActive(bool isActive)
	{
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			NGUITools.SetActive(t.gameObject, isActive);
		}
	}
	
	public void OnClick()
	{
		// Writes the field directly, so unlike Escape this toggles the children without touching
		// timeScale or OnPause.
		isEscape = !isEscape;
		AllActive(isEscape);
	}
	
	private void SetUITextMsg(eUIText msg,GameObject obj)
	{
		if(obj == null)
			return;
		
		UILabel uiLabelName = obj.GetComponent<UILabel>();
		if(uiLabelName == null)
			return;
		
		QDataUIText uiTextData = QGameDataMgr.Get.FindUIText(msg);
		if(uiTextData == null)
			uiLabelName.text = string.Format("");
		else
			uiLabelName.text = string.Format(uiTextData.Context);
	}
}
