/*
 * Keeps the player's option settings and drives the options screen. SetupDataInfo is a lazily
 * built singleton that holds sound, speed, bomb-button side and mode level; it persists them under
 * fixed DataSerializeMgr keys and pushes sound flags into QSoundMgr and QBgmMgr whenever they
 * change. SetupPanel copies those values into its checkboxes, slider and labels, writes check and
 * slider events straight back into SetupDataInfo, and saves when closed through CloseSetupPanel.
 * Leaving the game goes through a confirm dialog whose answer arrives in a callback.
 */
using UnityEngine;

public class SetupDataInfo
{
    static SetupDataInfo m_instance = null;
    public static SetupDataInfo Get {
        get
        {
            // The first access creates the instance and loads stored values, which already calls
            // into QSoundMgr.Get and QBgmMgr.Get.
            if( null == m_instance ) {
                m_instance = new SetupDataInfo( );
                m_instance.LoadInfo( );
            }
            return m_instance;
        }
    }

    bool m_isSoundBGM = true;          // 배경음악 옵션
    bool m_isSoundEffect = true;      // 효과음 옵션
    float m_Speed = 1.0f;            // 이동 속도 값
    /// <summary>
    /// Speed range used by SetSpeed's clamp and by the slider's 0-1 mapping; min and max must
    /// differ because GetSpeedByPercent divides by their gap.
    /// </summary>
    float m_speedMin = 1.0f;
    float m_speedMax = 2.0f;
    bool m_isBombButtonPos = true;

    int m_ModeLevel = 1;

    public bool SaveInfo( )
    {
        DataSerializeMgr.SetBool( "SoundBGM", m_isSoundBGM );
        DataSerializeMgr.SetBool( "SoundEffect", m_isSoundEffect );
        DataSerializeMgr.SetFloat( "Speed", m_Speed );
        DataSerializeMgr.SetBool( "BombButtonPos", m_isBombButtonPos );
        DataSerializeMgr.SetInt("ModeLevel", m_ModeLevel);
        DataSerializeMgr.Save( );
        return true;
    }

    /// <summary>
    /// Defaults match the field initializers. Speed goes through SetSpeed, so a stored value
    /// outside 1-2 is clamped, and ModeLevel is set on the field, so loading does not reach
    /// Global.PlayerInfo.
    /// </summary>
    public bool LoadInfo( )
    {
        SetBGM( DataSerializeMgr.GetBool( "SoundBGM", true ) );
        SetSoundEffect( DataSerializeMgr.GetBool( "SoundEffect", true ) );
        SetSpeed( DataSerializeMgr.GetFloat( "Speed", 1.0f ) );
        IsBombButtonPos = DataSerializeMgr.GetBool( "BombButtonPos", true );
        m_ModeLevel = DataSerializeMgr.GetInt("ModeLevel", 1);

        return true;
    }

    public void SetSoundEffect( bool isEnable )
    {
        m_isSoundEffect = isEnable;
        QSoundMgr.Get.SetEnable( m_isSoundEffect );
    }

    public void SetBGM( bool isEnable )
    {
        m_isSoundBGM = isEnable;
        QBgmMgr.Get.SetEnable( m_isSoundBGM );
    }

    public bool IsSoundEffectEnable( )
    {
        return m_isSoundEffect;
    }

    public bool IsBgmEnable( )
    {
        return m_isSoundBGM;
    }

    public bool IsBombButtonPos
    {
        set { m_isBombButtonPos = value; }
        get { return m_isBombButtonPos; }
    }
    public void SetSpeed( float speed )
    {
        m_Speed = Mathf.Clamp( speed, m_speedMin, m_speedMax );
    }

    public float GetSpeed( )
    {
        return m_Speed;
    }

    /// <summary>
    /// Maps a 0-1 slider value onto the speed range: 0.25 gives 1 + 1 * 0.25 = 1.25, while 1.3
    /// gives 2.3, which SetSpeed clamps to 2.
    /// </summary>
    public void SetSpeedByPercent( float percentValue )
    {
        float speed = m_speedMin + (m_speedMax - m_speedMin) * percentValue;

        SetSpeed( speed );
    }

    public float GetSpeedByPercent( )
    {
        // Inverse of SetSpeedByPercent: speed 1.5 gives (1.5 - 1) / 1 = 0.5.
        return (GetSpeed( ) - m_speedMin) / (m_speedMax - m_speedMin);
    }

    public int ModeLevel
    {
        get { return m_ModeLevel; }
        // The new level reaches Global.PlayerInfo only when it exists, and it is written to
        // storage only by a later SaveInfo.
        set
        {
            m_ModeLevel = value;

            // PlayerInfoDataInfo 에도 저장되어 있는것을 이용하기 위해...
            if(Global.PlayerInfo != null)
                Global.PlayerInfo.SetBestWarpInfo((MODE_LEVEL_TYPE)m_ModeLevel);
        }
    }
}

//
// 설정 패널
//
public class SetupPanel : MonoBehaviour
{
    public UICheckbox m_chkSound = null;
    public UICheckbox m_chkBGM = null;
    public CommonMessageBox m_MessageBox = null;

    public GameObject m_wemePanel = null;

    public UILabel m_labelTitle = null;

    public UILabel m_labelBgm = null;
    public UILabel m_labelSound = null;
    public UILabel m_labelSpeed = null;

    public UILabel m_labelBombLeft = null;
    public UILabel m_labelBombRight = null;
    public UILabel m_labelBombTitle = null;

    public UILabel m_labelAppCenter = null;
    public UILabel m_labelEmail = null;
    public UILabel m_labelVersion = null;

    public UILabel m_appID = null;
    public UILabel m_version = null;

    public UISlider m_sliderSpeed = null;
    private bool m_bFirstLoadInfo = true;

	void Start( )
    {
        // The flag is per instance and Start runs once per instance, so every new SetupPanel
        // resets both sound options from SkyNet's music flag.
        if( m_bFirstLoadInfo ) {
            m_bFirstLoadInfo = false;

            // 사운드 설정은 최초 한번만 해준다. 기획 요청사항
            bool bEnable = SkyNet.IsMusicEnable( );
            SetupDataInfo.Get.SetBGM( bEnable );
            SetupDataInfo.Get.SetSoundEffect( bEnable );
            // Saving then reloading persists the seeded flags and re-applies every stored setting,
            // the sound managers included.
            SetupDataInfo.Get.SaveInfo( );
            SetupDataInfo.Get.LoadInfo( );
        }

        m_chkSound.isChecked = SetupDataInfo.Get.IsSoundEffectEnable( );
        m_chkBGM.isChecked = SetupDataInfo.Get.IsBgmEnable( );
        UpdateSpeedValue( false );

        LabelTextApply( eUIText.MSG_Option, m_labelTitle );
        LabelTextApply( eUIText.MSG_BGM, m_labelBgm );
        LabelTextApply( eUIText.MSG_EffectSound, m_labelSound );
        LabelTextApply( eUIText.MSG_MoveSpeed, m_labelSpeed );
        LabelTextApply( eUIText.MSG_AppCenterText, m_labelAppCenter );
        LabelTextApply( eUIText.MSG_GameInquiryText, m_labelEmail );
        LabelTextApply( eUIText.MSG_NowVerText, m_labelVersion );
        LabelTextApply( eUIText.MSG_BombBtn_Left, m_labelBombLeft );
        LabelTextApply( eUIText.MSG_BombBtn_Right, m_labelBombRight );
        LabelTextApply( eUIText.MSG_BombPositionText_InGame, m_labelBombTitle );

        // Global.PlayerInfo and Global.ClientInfo are read without null checks, so both must be
        // set before the panel starts.
        m_appID.text = Global.PlayerInfo.UserID;
        m_version.text = Global.ClientInfo.Version;
    }

    void OnEnable( )
    {
        // Re-syncs the slider each time the panel is shown again, since closing only deactivates
        // it.
        UpdateSpeedValue( false );
    }

    void LabelTextApply( eUIText enumValue, UILabel uiLabel )
    {
        // The label is left unchanged when it is unassigned or when the text table has no entry
        // for the key.
        if( null == uiLabel ) return;

        QDataUIText uiText = QGameDataMgr.Get.FindUIText( enumValue );
        if( null == uiText ) return;

        uiLabel.text = uiText.Context;
    }

    void LabelTextApply( eUIText enumValue, UILabel uiLabel, string fontColor )
    {
        if( null == uiLabel ) return;

        QDataUIText uiText = QGameDataMgr.Get.FindUIText( enumValue );
        if( null == uiText ) return;

        // Prefixes an NGUI color tag: fontColor "ff0000" gives "[ff0000]" followed by the text.
        uiLabel.text = string.Format( "[{0}]{1}", fontColor, uiText.Context );
    }

    void SaveSetupInfo( )
    {
        SetupDataInfo.Get.SaveInfo( );
    }
    
    void CloseSetupPanel( )
    {
        // Saving before hiding makes closing the point where changes made on the panel reach
        // storage.
        SaveSetupInfo( );
        NGUITools.SetActive( this.gameObject, false );
    }

    void OnEventClick( GameObject sendObj )
    {
        switch( sendObj.name )
        {
            case "Button_Close":
                CloseSetupPanel( );
                break;
            case "Drop_Button":
                // The m_MessageBox field only gates the dialog, which is raised through
                // CommonMessageBox.Get; its OK/NO answer comes back as the callback's bool.
                if( null != m_MessageBox ) {
                     CommonMessageBox.Get.SendMsg(eMessage.MSG_GameQuit, CommonMessageBox.MessageType.Message_OK_NO, ReceiveDrop );
                }
                break;
            case "Logout_Button":
                if( null != m_MessageBox ) {
                    CommonMessageBox.Get.SendMsg(eMessage.MSG_LogOut, CommonMessageBox.MessageType.Message_OK_NO, ReceiveLogOut );
                }
                break;
            case "Notice_Button":
            // Matching these names keeps them out of the default log.
            case "Button_Weme":
                break;
            case "Button_Terms":
                break;
            default:
                Debug.Log( "not find res name : " + sendObj.name );
                break;
        }
    }

    // 나가기(로그인/타이틀 화면으로)
    void ReceiveDrop( bool isOk )
    {
        // On OK, shows a wait indicator keyed REQ_LEAVE and sends a leave request with the user id
        // and access token; NO does nothing.
        if( isOk ) {
            WaitNetworkMgr.Get.Show( "REQ_LEAVE", false );
            REQ_LEAVE req = new REQ_LEAVE( );
            req.userid = Global.PlayerInfo.UserID;
            req.accesstoken = Global.AccountInfo.AccessToken;
            QUseNetworkHelper.Get.SendLeave( req );
        }
    }

    // 로그아웃
    void ReceiveLogOut( bool isOk )
    {
        if( isOk ) {
        }
    }

    void OnSliderChange( float eventValue )
    {
        // The event value is ignored, because UpdateSpeedValue reads the slider itself.
        UpdateSpeedValue( true );
    }

    void UpdateSpeedValue( bool isUpdateFromControl )
    {
        // true copies the slider into the settings; false copies the settings into the slider.
        if( isUpdateFromControl ) {

            SetupDataInfo.Get.SetSpeedByPercent( m_sliderSpeed.sliderValue );

        } else {

            m_sliderSpeed.sliderValue = SetupDataInfo.Get.GetSpeedByPercent( );
        }
    }

    //
    // 버튼 클릭시 이벤트
    //
    void OnActivate( bool isCheck )
    {
        // The checkbox is identified by UICheckbox.current's object name and other names are
        // ignored; the change is saved by CloseSetupPanel.
        switch( UICheckbox.current.name ) {
            case "Sound_Bgm_checkbox":          // 배경음
                SetupDataInfo.Get.SetBGM( isCheck );
                break;
            case "Sound_Effect_checkbox":       // 사운드
                SetupDataInfo.Get.SetSoundEffect( isCheck );
                break;
        }
    }

    void OnGUI( )
    {
        if( Global.ServerType == "REAL_SERVER" || Global.ServerType == "APPLE_SERVER" )
            return;
    }
}
