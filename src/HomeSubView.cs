/*
 * Slides a sub-ship panel between its scene start position and x = 0, driven by a two-state
 * button. The first click fills the icon and name from the current sub ship, snaps the background
 * to x = 0, tweens the panel in and moves to SubSetting. The second click opens the sub-plane box,
 * and OnClose tweens the panel back, parks the background at 1122.5 and blocks both buttons for
 * the 0.2 s tween. Start must run before any slide because it captures StartPosition.
 * Jump_GuanLiJiKu skips the tween, snapping panel and background out before handing over to the
 * hangar manager's sub-plane view.
 */
using UnityEngine;
public class HomeSubView : MonoBehaviour
{
    public enum ButtonType
    {
        SubView,
		SubSetting
    }

    private Vector3 StartPosition;
	// 함선 아이콘.
	public UISprite m_SubItemTexture;
    // 볼트온 이미지 (Name).
    public UISlicedSprite m_SubSetSprite;
    // 뒤로가기 hover.
    public UIButton m_ButtonSubSetView;
    // 뒤로가기.
    public UIButton m_ButtonReturn;
    // Center Clider.
    public GameObject m_CenterClider;
    // 볼트온 이름.
    public UILabel m_SubName;
    // Box.
    public ChangeSubPlaneBoxMgr SubPlaneBox;
    public GameObject PanelHomeSubBG;
	// 뒤로 뺀 상태.
	private bool IsVisible;
    // 버튼 상태.
	public ButtonType m_ButtonTYpe;

    /// <summary>
    /// The setter acts only when the value changes. Setting it true refreshes the view and tweens
    /// in like the first click, but leaves m_ButtonTYpe and the background alone. Setting it false
    /// only stores the flag and does not move the panel.
    /// </summary>
    public bool _IsVisible
    {
        get { return IsVisible; }
        set
        {
            if (IsVisible == value)
                return;
            IsVisible = value;

            if (IsVisible)
            {
                UpdateSubView();

                Vector3 newPos = StartPosition;
                newPos.x = 0f;

                TweenPosition.Begin(this.gameObject, 0.2f, newPos).method = UITweener.Method.EaseIn;
            }
        }
    }

    void OnClose()
    {
        m_SubSetSprite.spriteName = "liaoji";
        MovePanelHomeSubBG(1122.5f);

        Vector3 newPos = StartPosition;        
        // Only x changed when sliding in, so tweening back to the captured StartPosition restores
        // the original x while y and z stay the same.
        TweenPosition.Begin(this.gameObject, 0.2f, newPos).method = UITweener.Method.EaseOut;

        DisEnableButton();
        // The re-enable is delayed by the same 0.2 s as the tween, so clicks during the slide-out
        // are ignored.
        Invoke("EnableButton", 0.2f);

        m_ButtonTYpe = ButtonType.SubView;
    }
	
	void OnBtnClick ()
    {
		if (m_ButtonTYpe == ButtonType.SubView) 
		{
            // The icon and name are refreshed before the panel slides in, so the player never sees
            // stale data during the tween.
            UpdateSubView();
            MovePanelHomeSubBG(0f);
           
            Vector3 newPos = StartPosition;
            newPos.x = 0f;

            TweenPosition.Begin(this.gameObject, 0.2f, newPos).method = UITweener.Method.EaseIn;


			m_ButtonTYpe = ButtonType.SubSetting;

			m_SubSetSprite.spriteName = "liaoji_shezhi";
            // hover
            Invoke("EnableButton", 0.2f);
		}
		else if (m_ButtonTYpe == ButtonType.SubSetting) 
		{
			m_ButtonTYpe = ButtonType.SubView;
			// m_ButtonTYpe is set to SubView here and again inside OnClose, so the button is back
			// in its first state whichever path runs.
			SubPlaneBox.Open();
            
            OnClose();                        
               
		}

	}
    /// <summary>
    /// Only the local x of the background changes: 0 puts it in view, and 1122.5 parks it off to
    /// the side.
    /// </summary>
    void MovePanelHomeSubBG(float pos)
    {
        Vector3 moveBGPos = PanelHomeSubBG.transform.localPosition;
        moveBGPos.x = pos;
        PanelHomeSubBG.transform.localPosition = moveBGPos;
    }

	void EnableButton()
	{
		m_ButtonReturn.isEnabled = true;
        m_ButtonSubSetView.isEnabled = true;
	}

    void DisEnableButton()
    {
        m_ButtonReturn.isEnabled = false;
        m_ButtonSubSetView.isEnabled = false;
    }
    

    /// <summary>
    /// With no current sub ship, the name label is hidden and a default icon is shown. The null
    /// checks on the sprite and label guard only the branch where a sub ship exists.
    /// </summary>
    void UpdateSubView()
    {
        SubShipInfo item = Global.PlayerInfo.CurrentSub;

        // default
        if (item == null)
        {
            m_SubName.gameObject.SetActive(false);
            m_SubItemTexture.spriteName = "weizhuangbeiliaoji";            
            m_SubItemTexture.MakePixelPerfect();
        }
        // 볼트온 있을때.
        else
        {
            m_SubName.gameObject.SetActive(true);

            if (m_SubItemTexture != null)
            {                
                m_SubItemTexture.spriteName = item.Detail.Icon_Resource;                
                m_SubItemTexture.MakePixelPerfect();
            }

            if (m_SubName != null)
                m_SubName.text = item.Detail.SubName;
        }
    }
	void Start ()
    {
        // Every slide-out returns here, so the panel must already sit at its resting place when
        // Start runs.
        StartPosition = this.gameObject.transform.localPosition;
		m_ButtonTYpe = ButtonType.SubView;
    }	
	
	void Update () {
	
	}

    /// <summary>
    /// 바로 Jump (Delegate)
    /// </summary>
    void Jump_GuanLiJiKu()
    {
        m_SubSetSprite.spriteName = "liaoji";

        m_ButtonTYpe = ButtonType.SubView;
        MovePanelHomeSubBG(1122.5f);
		// Unlike OnClose, this places the panel directly at x = 1122.5 with no tween and does not
		// disable the buttons.
		Vector3 newPos = this.gameObject.transform.localPosition;
        newPos.x = 1122.5f;
        this.gameObject.transform.localPosition = newPos;
    

        HangarUIManager.Get.View_BySubPlane();
    }
}
