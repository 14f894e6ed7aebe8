/*
 * Drives the gacha screen around the result panel. init caches components, localizes texts and
 * chooses between the first-gacha highlight and the progress label; ClearData resets counters,
 * buttons and progress bars for another draw. A restart sends a new gacha request, paid in
 * crystals when the player has at least 200, otherwise through a store purchase whose success
 * handler sends the request. While IsPlay_CubeAnim is set, Update cycles the cube sprite through
 * its frames. m_iGachaRestartCount is shared with GachaRun, which uses it to choose between init
 * and ClearData.
 */
using UnityEngine;

public class GachaResultBefor : MonoBehaviour
{
    /// <summary>
    /// Frames in the cube spin sequence; frame indexes wrap from 14 back to 0.
    /// </summary>
    const int m_iMaxFrame = 15;
    public int m_iPrice { get; set; }
    public int m_iNowGachaType { get; set; }
    public int m_iNowGachaCount { get; set; }
    public int m_iGachaRestartCount { get; set; }
    public bool m_bReStart { get; set; }
    
    public GameObject ObjEffect;
    public GameObject ObjGauge;
    public GameObject ObjLabel;
    public GameObject ObjResult;
    public GameObject ObjCubeSelect;
    public GameObject ObjBackButton;
    public GameObject ObjReStartButton;

    public GameObject ObjCubeResponse;


    /// <summary>
    /// Format string filled with the percentage in UpdateProgressBar.
    /// </summary>
    string CubeRun = "";
    /// <summary>
    /// Replaced in StopProgress with the completion text for the current gacha type.
    /// </summary>
    string CubeComplete = "";

    public float m_fDelay = 0.1f;
    public float m_fPlayTime = 1.0f;
    public float m_fProgressTime = 3.0f;

    /// <summary>
    /// Feeds the progress percentage; ClearData zeroes it together with the segment index and the
    /// delay timer.
    /// </summary>
    float m_EffectTime = 0;
    float m_CheckTime = 0;
    float m_fButtonTime = 0;

    /// <summary>
    /// Index of the next progress bar segment to light, held at the last segment once reached.
    /// </summary>
    int m_iGachaCount = 0;

    bool m_bResultOpen = false;

    /// <summary>
    /// Index 0 is the back button and 1 the restart button, filled in init; ResetButton walks both,
    /// so init must run before it.
    /// </summary>
    UIButton[] m_Button = new UIButton[2];

    UnityEngine.ParticleSystem m_GachaEffect = null;
    UILabel m_ProgressLabel = null;

    public Gacharesult m_GachaResult = null;

    public GameObject[] ProgressBarList = new GameObject[10];

	/// <summary>
	/// Cube spin state: m_fFixTime is seconds per sprite frame, m_fCurrentTime accumulates frame
	/// time, m_iCurrentFrame is the sprite index.
	/// </summary>
	int m_iCurrentFrame = 0;
	int m_iDiceFrame = 50;
	int m_iFrame = 50;
	float m_fCurrentTime = 0;
	float m_fFixTime = 0;
	string CubeName = "CUBE_SPIN_";
	bool m_PlayAnimation = true;
	public UISprite m_CubeDice;

	public UILabel m_TitleLabel;
    
	public GameObject FirstGachaPanel;			// 첫 뽑기 하이라이트 패널

	public UILabel   LBL_Dic_First;			
	public UILabel   LBL_Dic_;

	//아이템 장착,분해표시 전담 관리자
	public MoFang_GachaItem_PanelMgr MoFang_GachaItem_Panel;

	public XiYou_POPMgr CS_XiYou_POPMgr;
		
	//Item 장착표시 위치
	public Transform [] Mark_ItemPos;

    // Use this for initialization
    public void init()
    {
        m_bResultOpen = true;

        m_GachaEffect = ObjEffect.GetComponent<UnityEngine.ParticleSystem>();
        m_ProgressLabel = ObjLabel.GetComponent<UILabel>();
        m_GachaResult = ObjResult.GetComponent<Gacharesult>();

        // The result component is initialized before its object is hidden.
        m_GachaResult.Init();

        ObjResult.SetActive(false);

        m_Button[0] = ObjBackButton.GetComponent<UIButton>();
        m_Button[1] = ObjReStartButton.GetComponent<UIButton>();

        // Both buttons and the response object start enabled.
        ResetButton(true);

                
        CubeRun = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Effect_Text1).Context;
        CubeComplete = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Effect_Text2).Context;

        // The restart button's text lives on a child named Label.
        UILabel label = ((UILabel)m_Button[1].transform.FindChild("Label").GetComponent<UILabel>());
        label.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Effect_Button_Text2).Context;

        m_TitleLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Title).Context;

        //위치 재조정
        Vector3 Pos = m_ProgressLabel.gameObject.transform.localPosition;
        // Compact layout used after a draw; InitProgress switches to the larger -289.4 position
        // and 42 scale while a draw runs.
        Pos.Set(Pos.x, -318f, Pos.z);
        m_ProgressLabel.gameObject.transform.localPosition = Pos;
        //크기 재조정
        Vector3 Scale = m_ProgressLabel.gameObject.transform.localScale;
        Scale.Set(34f, 34f, 1f);
        m_ProgressLabel.gameObject.transform.localScale = Scale;
        //진행 텍스트
        m_ProgressLabel.text =  QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Text2).Context;
		
		// A first gacha shows the highlight panel and the first-draw label instead of the progress
		// label.
		if (Global.PlayerInfo.IsFirstGacha)
        {
            FirstGachaPanel.SetActive(true);
            m_ProgressLabel.gameObject.SetActive(false);

            Set_LBL_ShouChou(true);

        }
        else
        {
            FirstGachaPanel.SetActive(false);
            m_ProgressLabel.gameObject.SetActive(true);

            Set_LBL_ShouChou(false);
        }       
		
		m_iDiceFrame = m_iFrame;
        m_bReStart = false;
		CubeAniInit();
    }

    //이번 배경에 사용될 Label 2개 갯수를 체크함. 비활성에 따라 배경 랜더가 바뀜.
    void Set_LBL_ShouChou(bool _Is, bool CloseAll = false)
    {
        // CloseAll hides both labels whatever _Is says.
        if (CloseAll)
        {
            LBL_Dic_First.enabled = false;
            LBL_Dic_.enabled = false;
            return;
        }

        if(_Is)
        {
            LBL_Dic_First.enabled = true;
            LBL_Dic_.enabled = false;
        }
        else
        {
            LBL_Dic_First.enabled = false;
            LBL_Dic_.enabled = true;
        }

    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    /// <summary>
    /// Runs on every activation, so the equip panel and popup are reset each time the screen
    /// reappears.
    /// </summary>
    void OnEnable()
    {
        //아이템 장착,분해 패널 초기화
        MoFang_GachaItem_Panel.Clear();

        //가챠 압축팝업 비활성화 초기화
        CS_XiYou_POPMgr.gameObject.SetActive(false);
    }

    public void PlaySound()
    {
        QSoundMgr.Get.Play("Sound/Sound/Cube_Effect_Obj(Long)", false);
    }

    // Update is called once per frame
    void Update()
    {
		if(IsPlay_CubeAnim == true)
		{
			CubeAnimation_Loop();
		}
	}

    /// <summary>
    /// Lights at most one segment per call. With m_fProgressTime 3 and 10 bars, segment 2's
    /// threshold is 3 / 10 * 2 = 0.6; once m_EffectTime passes 0.6 that bar lights and the index
    /// moves to 3. The label shows m_EffectTime 1.5 as 1.5 / 3 * 100 = 50.
    /// </summary>
    void UpdateProgressBar()
    {
        float fOneProgressbarTime = m_fProgressTime / ProgressBarList.Length * m_iGachaCount;
        float fEffectProgressTime = m_EffectTime / m_fProgressTime * 100;
        int icEffectTime = (int)fEffectProgressTime;

        if (m_EffectTime > fOneProgressbarTime)
        {
            Cube_Progress cpBar = ProgressBarList[m_iGachaCount].GetComponent<Cube_Progress>();
            cpBar.GuageOnOff(true);

            // Keeping the index at the last element keeps the array access above in range.
            if (m_iGachaCount < ProgressBarList.Length - 1)
                m_iGachaCount++;
        }

        // When this frame would reach the end, show 100 so truncation cannot leave the label at
        // 99.
        if (m_EffectTime + Time.deltaTime >= m_fProgressTime)
            icEffectTime = 100;


        m_ProgressLabel.text = string.Format(CubeRun, icEffectTime);
    }

    /// <summary>
    /// Acts only once m_CheckTime reaches m_fDelay. Types 1 and 2 pick their completion text; any
    /// other type keeps the current one. The label then returns to the compact layout and both
    /// intro labels are hidden.
    /// </summary>
    void StopProgress()
    {
        if (m_CheckTime >= m_fDelay)
        {
           
            m_CheckTime = 0;
            m_PlayAnimation = false;
            m_bResultOpen = true;

            ObjResult.SetActiveRecursively(true);
            
            switch (m_iNowGachaType)
            {
                case 1:
                    {
                        QDataUIText Data = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Text2);
                        if (Data != null)
                        {
                            CubeComplete = Data.Context;
                        }
                    }
                    break;
                case 2:
                    {
                        QDataUIText Data = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Text3);
                        if (Data != null)
                        {
                            CubeComplete = Data.Context;
                        }
                    }
                    break;
            }

            //위치 재조정
            Vector3 Pos = m_ProgressLabel.gameObject.transform.localPosition;
            Pos.Set(Pos.x, -318f, Pos.z);
            m_ProgressLabel.gameObject.transform.localPosition = Pos;
            //크기 재조정
            Vector3 Scale = m_ProgressLabel.gameObject.transform.localScale;
            Scale.Set(34f, 34f, 1f);
            m_ProgressLabel.gameObject.transform.localScale = Scale;
            QDataUIText DataUiText = QGameDataMgr.Get.FindUIText(eUIText.MSG_Cube_Text2);
            if (DataUiText != null)
            {
                m_ProgressLabel.text =  DataUiText.Context;
            }
            FirstGachaPanel.SetActive(false);
            m_ProgressLabel.gameObject.SetActive(true);
            Set_LBL_ShouChou(false, true);
        }
    }

    /// <summary>
    /// Discount percentage for the current type with a count of 1 or 10: Price 100 and Price_Sale
    /// 80 give (100 - 80) / (100 / 100) = 20. Returns 0 without capsule data; the int cast
    /// truncates any fraction.
    /// </summary>
    int GetSalePercent()
    {
        float iSalePercent = 0;
        float fOriginalValue = 0f;
        float fSalePercentValue = 0f;

        QDataCapsuleChance Data = QGameDataMgr.Get.FindCapsuleChance(m_iNowGachaType);

        if (Data != null)
        {
            switch (m_iNowGachaCount)
            {
                case 1:
                    fOriginalValue = (float)Data.Price;
                    fSalePercentValue = (float)Data.Price_Sale;
                    break;
                case 10:
                    fOriginalValue = (float)Data.Price10;
                    fSalePercentValue = (float)Data.Price10_Sale;
                    break;
            }

            iSalePercent = (fOriginalValue - fSalePercentValue) / (fOriginalValue / 100.0f);
        }

        return (int)iSalePercent;
    }

    /// <summary>
    /// Enables or disables both buttons together and shows or hides the response object when one is
    /// assigned.
    /// </summary>
    public void ResetButton(bool bSet)
    {
        foreach (UIButton button in m_Button)
        {
            button.isEnabled = bSet;
        }

        if (null != ObjCubeResponse)
        {
            ObjCubeResponse.SetActive(bSet);
        }
    }

    /// <summary>
    /// Prepares another draw: disables the buttons, restarts the spin state, drops the result's
    /// previous gacha and clears the progress bars. init must already have cached m_Button and
    /// m_GachaResult.
    /// </summary>
    public void ClearData()
    {
        
        m_EffectTime = 0;
        m_iGachaCount = 0;
        m_CheckTime = 0f;
		
		m_PlayAnimation = true;
        m_bResultOpen = false;
        ResetButton(false);
		CubeAniInit();
        m_GachaResult.m_Gacha = null;
        InitProgress();
    }

    public void PlayEffect()
    {
        m_GachaEffect.Play();
    }

    /// <summary>
    /// The label layout is skipped until init has cached the label, but the gauge loop runs
    /// regardless, so every ProgressBarList entry needs a Cube_Progress.
    /// </summary>
    public void InitProgress()
    {
        if (m_ProgressLabel != null)
        {
            Vector3 Pos = m_ProgressLabel.gameObject.transform.localPosition;
            Pos.Set(Pos.x, -289.4f, Pos.z);
            m_ProgressLabel.gameObject.transform.localPosition = Pos;
            Vector3 Scale = m_ProgressLabel.gameObject.transform.localScale;
            Scale.Set(42f, 42f, 1f);
            m_ProgressLabel.gameObject.transform.localScale = Scale;


            if (Global.PlayerInfo.IsFirstGacha)
            {
                FirstGachaPanel.SetActive(true);
                m_ProgressLabel.gameObject.SetActive(false);
            }
            else
            {
                FirstGachaPanel.SetActive(false);
                m_ProgressLabel.gameObject.SetActive(true);
            }
        }

        foreach (GameObject OneProgress in ProgressBarList)
        {
            Cube_Progress cpProgress = OneProgress.GetComponent<Cube_Progress>();
            cpProgress.GuageOnOff(false);
        }
    }

    /// <summary>
    /// Only the cube box product sends the request; both handlers are removed first so a later
    /// purchase does not fire them again. This request is marked as not paid with crystals.
    /// </summary>
    public void OnSkyNetPurchaseSuccess(string featureID)
    {
        if (featureID.Equals(SkyNet.ProductsEnum.AirHunter_CubeBox.ToString()))
        {
            SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
            SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
            m_iGachaRestartCount++;

            REQ_GACHA GachaData = new REQ_GACHA();

            GachaData.accesstoken = Global.AccountInfo.AccessToken;
            GachaData.userid = Global.PlayerInfo.UserID;
            GachaData.capsuletype = m_iNowGachaType;
            GachaData.consecutive = m_iNowGachaCount;
            GachaData.continuecapsule = true;
            GachaData.IsCrystal = false;

            QUseNetworkHelper.Get.SendGachaRandomCapsule(GachaData);

            Global.PlayerInfo.UpdateLocalInfo();
        }
    }

    /// <summary>
    /// Any failure unsubscribes both handlers and shows the purchase failure message.
    /// </summary>
    public void OnSkyNetPurchaseFailed(string sItemID)
    {
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
        QUseNetworkHelper.Get.ShowBuyFail();
    }

    /// <summary>
    /// Sends the same crystal-paid continue request as RestartGacha and hides both intro labels;
    /// skipped while m_bReStart is set.
    /// </summary>
    void CubeResponseGacha()
    {
        if (m_bReStart) return;
        
        Set_LBL_ShouChou(false,true);
        m_iGachaRestartCount++;

        REQ_GACHA GachaData = new REQ_GACHA();

        GachaData.accesstoken = Global.AccountInfo.AccessToken;
        GachaData.userid = Global.PlayerInfo.UserID;
        GachaData.capsuletype = m_iNowGachaType;
        GachaData.consecutive = m_iNowGachaCount;
        GachaData.continuecapsule = true;
        GachaData.IsCrystal = true;

        QUseNetworkHelper.Get.SendGachaRandomCapsule(GachaData);

        Global.PlayerInfo.UpdateLocalInfo();
    }

    void RestartGacha(GameObject Button)
    {
        // Reacts only to the object named RestartButton.
        if (null == Button || "RestartButton" != Button.name) return;
        
        if (m_bReStart) return;

        Set_LBL_ShouChou(false, true);
        //크리스탈 체크
        if (Global.PlayerInfo.Crystal >= 200)
        {
            m_iGachaRestartCount++;

            REQ_GACHA GachaData = new REQ_GACHA();

            GachaData.accesstoken = Global.AccountInfo.AccessToken;
            GachaData.userid = Global.PlayerInfo.UserID;
            GachaData.capsuletype = m_iNowGachaType;
            GachaData.consecutive = m_iNowGachaCount;
            GachaData.continuecapsule = true;
            GachaData.IsCrystal = true;

            QUseNetworkHelper.Get.SendGachaRandomCapsule(GachaData);

            Global.PlayerInfo.UpdateLocalInfo();
            return;
        }

        //CUBE BOX 결제창 호출
        SkyNetSDKController.PurchaseSuccessEvent -= OnSkyNetPurchaseSuccess;
        SkyNetSDKController.PurchaseFailedEvent -= OnSkyNetPurchaseFailed;
        SkyNetSDKController.PurchaseSuccessEvent += OnSkyNetPurchaseSuccess;
        SkyNetSDKController.PurchaseFailedEvent += OnSkyNetPurchaseFailed;
        SkyNet.PurchaseProduct(SkyNet.ProductsEnum.AirHunter_CubeBox.ToString());

        Debug.LogError("__Buy AirHunter_CubeBox _");


    }


    void GachaResultBeforComplete()
    {
        GachaResultBeforClose();
    }

    /// <summary>
    /// Resetting m_iGachaRestartCount to 0 makes GachaRun run init again the next time it opens
    /// this screen.
    /// </summary>
    public void GachaResultBeforClose()
    {
        ClearData();
		
		gameObject.SetActiveRecursively(false);		
        m_iGachaRestartCount = 0;
    }
    


    public void OnCubeSelect()
    {
        if (ObjCubeSelect != null)
        {
            ObjCubeSelect.gameObject.SetActiveRecursively(true);
        }
    }
	
	/// <summary>
	/// With m_iFrame 50 and 15 frames, each sprite frame lasts 1 / 50 / 15, about 0.0013 seconds.
	/// </summary>
	void CubeAniInit()
	{
		m_PlayAnimation = true;
		m_fFixTime = 1.0f / m_iFrame;
        m_fFixTime = m_fFixTime / (float)m_iMaxFrame;
		m_fCurrentTime = 0.0f;
		m_iCurrentFrame = 0;
		
		string strSpriteName = CubeName + "{0}{1}";		
		m_CubeDice.name = string.Format(strSpriteName, 0, 0);	
	}
	
	void CubeAnimation()
	{
		if (!m_PlayAnimation)
			return;				
				
		m_fCurrentTime += Time.deltaTime;
		if (m_fFixTime <= m_fCurrentTime)
		{
			m_fCurrentTime = 0.0f;
			m_iCurrentFrame++;
					
			if ( m_iCurrentFrame >= m_iMaxFrame )
			{
				m_iCurrentFrame = 0;
			}
			
			// Frames below 10 get a leading zero: frame 7 becomes CUBE_SPIN_07, frame 12 becomes
			// CUBE_SPIN_12.
			string strSpriteName = CubeName;
			if ( m_iCurrentFrame < 10)
			{
				strSpriteName += "{0}{1}";
				strSpriteName = string.Format(strSpriteName , 0, m_iCurrentFrame);
			}
			else
			{
				strSpriteName += "{0}";
				strSpriteName = string.Format(strSpriteName , m_iCurrentFrame);				
			}
										
			m_CubeDice.spriteName = strSpriteName;			
		}				
	}

	/// <summary>
	/// Same stepping as CubeAnimation but without the m_PlayAnimation check; Update drives it while
	/// IsPlay_CubeAnim is set.
	/// </summary>
	void CubeAnimation_Loop()
	{
		
		m_fCurrentTime += Time.deltaTime;
		if (m_fFixTime <= m_fCurrentTime)
		{
			m_fCurrentTime = 0.0f;
			m_iCurrentFrame++;

			if (m_iCurrentFrame >= m_iMaxFrame)
			{
				m_iCurrentFrame = 0;
			}

			string strSpriteName = CubeName;
			if (m_iCurrentFrame < 10)
			{
				strSpriteName += "{0}{1}";
				strSpriteName = string.Format(strSpriteName, 0, m_iCurrentFrame);
			}
			else
			{
				strSpriteName += "{0}";
				strSpriteName = string.Format(strSpriteName, m_iCurrentFrame);
			}

			m_CubeDice.spriteName = strSpriteName;
		}

		
	}
	
	bool IsPlay_CubeAnim = false;
	public void Play_CubeAnimation_Loop()
	{
		IsPlay_CubeAnim = true;
	}
	
	public void Stop_CubeAnimation_Loop()
	{
		IsPlay_CubeAnim = false;
	}
	

    enum BUTTON_ENEBLE
    { 
        GACHA_BACK,
        GACHA_RESTART,
        GACHA_MAX,
    }
}
