/*
 * Fills the single-player end-of-stage result panel and grants its rewards. Callers pass stage,
 * outcome and values to separate setters for the win/lose effects, stage title, score and stat
 * counters, gold, first-clear crystals, star rating, and story items or currency. SetGotStarsInfo
 * rates the clear time against a per-stage limit, saves the better rating and schedules the
 * reveal. The panel appears after 0.01 seconds and the stars light 0.5 seconds later from the
 * stored nFinalStar. Story rewards come from a QDataStoryRewardItem component found by object name
 * and cached. Item grants and currency grants are separate calls, each ending with
 * UpdateLocalInfo.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 結算面板相關Handle / 单机
/// </summary>
public class InGameOverResultHandler : MonoBehaviour 
{
    public UILabel mAllKillLab;

    public UILabel mComboLab;

    public UILabel mRiskShotTimeLab;
	/// <summary>
	/// 大標Result跟Win字串,切換圖片
	/// </summary>
	public UISprite  		m_GotTitleSprite;
	public GameObject		m_winEffect;
	public GameObject		m_loseEffect;
	
	public UILabel			m_StageTitleLbl;
	public UILabel			m_GotScoreLbl;
	
	/// <summary>
	/// 獲得分數Font圖片
	/// </summary>
	public tk2dTextMesh		m_GotScoretkText;
	
	public UILabel			m_GotGoldLbl;
	/// <summary>
	/// 獲得星星Sprite圖片
	/// </summary>
	public UISprite			m_GotStarsSpr;	
	
	public ResultPanelHandler m_ResultPanelHandler;
	
	/// <summary>
	/// 三個星星顯示,亮暗
	/// </summary>
	public GameObject m_Start1Obj, m_Start2Obj, m_Start3Obj;

    public GameObject m_GotCrytalRoot;
    public UILabel    m_GotCrytalLbl;

    /// <summary>
	/// 失敗的話,則需要顯示該獲得的資源
	/// </summary>
	public GameObject m_FailShowRoot;
	
	public GameObject m_WinEffect;
	public GameObject m_ResultUIPanel;
	
	public GameObject m_VipGoldSign;
	
	/// <summary>
	/// 需要秒數來判斷, 1,2,3顆星的表現
	/// 				另外需要配合每關的AssetPacket地圖的時間
	/// 				建立時間的timeScale要搭配得時間一致
	/// 
	/// 暫時手動設定開啓時間ID
	/// </summary>
	public List<float> m_MaxStartTime;

    /// <summary>
    /// Star count from the last SetGotStarsInfo call, read later by the delayed star animation; 0
    /// after a loss.
    /// </summary>
    private int nFinalStar;

    //stage 1~6 reward crytal
	SafeInt stageAwardCrytal_1_6;
    public int StageAwardCrytal_1_6
    {
        get { return stageAwardCrytal_1_6.Get(); }
        set { stageAwardCrytal_1_6.Set(value); }
    }
    //stage 7~12 reward crytal
	SafeInt stageAwardCrytal_7_12;
    public int StageAwardCrytal_7_12
    {
        get { return stageAwardCrytal_7_12.Get(); }
        set { stageAwardCrytal_7_12.Set(value); }
    }
    //stage 13~18 reward crytal
	SafeInt stageAwardCrytal_13_18;
    public int StageAwardCrytal_13_18
    {
        get { return stageAwardCrytal_13_18.Get(); }
        set { stageAwardCrytal_13_18.Set(value); }
    }
    //stage 19~23 reward crytal
	SafeInt stageAwardCrytal_19_23;
    public int StageAwardCrytal_19_23
    {
        get { return stageAwardCrytal_19_23.Get(); }
        set { stageAwardCrytal_19_23.Set(value); }
    }
    //stage 24~30 reward crytal
	SafeInt stageAwardCrytal_24_30;
    public int StageAwardCrytal_24_30
    {
        get { return stageAwardCrytal_24_30.Get(); }
        set { stageAwardCrytal_24_30.Set(value); }
    }
    //stage 31 reward crytal
	SafeInt stageAwardCrytal_31;
    public int StageAwardCrytal_31
    {
        get { return stageAwardCrytal_31.Get(); }
        set { stageAwardCrytal_31.Set(value); }
    }

    /// <summary>
    /// The SafeInt holders must exist before the properties are assigned, since each setter calls
    /// Set on its holder. The defaults give 20, 30, 40, 50, 60 and 100 crystals per band.
    /// </summary>
    void Awake()
    {
		stageAwardCrytal_1_6 = new SafeInt();
		stageAwardCrytal_7_12 = new SafeInt();
		stageAwardCrytal_13_18 = new SafeInt();
		stageAwardCrytal_19_23 = new SafeInt();
		stageAwardCrytal_24_30 = new SafeInt();
		stageAwardCrytal_31 = new SafeInt();
		
        this.StageAwardCrytal_1_6 = 20;
        this.StageAwardCrytal_7_12 = 30;
        this.StageAwardCrytal_13_18 = 40;
        this.StageAwardCrytal_19_23 = 50;
        this.StageAwardCrytal_24_30 = 60;
        this.StageAwardCrytal_31 = 100;
    }


	/// <summary>
	/// 依Win/Failed 顯示不同輸贏結果
	/// </summary>
	/// <param name='bWin'>
	/// false為失敗
	/// </param>
	public void SetWinOrFailResult(bool bWin)
	{
		if (bWin == true)
		{
			m_winEffect.gameObject.SetActive(true);
			m_loseEffect.gameObject.SetActive(false);
		}
		else
		{
			m_winEffect.gameObject.SetActive(false);
			m_loseEffect.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// 設定遊戲關卡
	/// </summary>
	public void SetStageTitleInfo(int nStage)
	{
        // Produces the title for the given stage number, e.g. 第 5 关 for stage 5.
        m_StageTitleLbl.text = string.Format("第 {0} 关", nStage);
    }
	
	/// <summary>
	/// 獲得遊戲分數
	/// </summary>
	public void SetGotScoreInfo( long lTotalScore )
	{
        // The score is shown with commas from AddComaString, and Commit pushes the new text to the
        // tk2d mesh.
        m_GotScoretkText.text = string.Format("{0}", Global.UtilFunction.AddComaString(lTotalScore) );
		m_GotScoretkText.Commit();
		
        // Count-up components are optional; when present, each receives the final value. The score
        // is cast to int here, so a value beyond int range wraps.
        Increase2dtkTextMesh tSC = m_GotScoretkText.GetComponent<Increase2dtkTextMesh>();
        if (tSC != null)
        {
            tSC.SetAccountResult((int)lTotalScore);
        }

        mAllKillLab.text = string.Format("{0}", Global.PlayerInfo.GameInfo.AllKillCount);

        IncreaseLabel tSCIL = mAllKillLab.GetComponent<IncreaseLabel>();
        if (tSCIL != null)
        {
            tSCIL.SetAccountResult(Global.PlayerInfo.GameInfo.AllKillCount);
        }

        mComboLab.text = string.Format("{0}", Global.PlayerInfo.GameInfo.MaxCombo);

        IncreaseLabel tMSIL = mComboLab.GetComponent<IncreaseLabel>();
        if (tMSIL != null)
        {
            tMSIL.SetAccountResult(Global.PlayerInfo.GameInfo.MaxCombo);
        }

        // The count-up gets the risk-shot time times 100 as an int, so 1.25 becomes 125, while the
        // label text shows the raw float.
        int tRiskTime = (int)(Global.PlayerInfo.GameInfo.RiskShootTime * 100);
        mRiskShotTimeLab.text = string.Format("{0}", Global.PlayerInfo.GameInfo.RiskShootTime);

        IncreaseLabel tRSTIL = mRiskShotTimeLab.GetComponent<IncreaseLabel>();
        if (tRSTIL != null)
        {
            tRSTIL.SetAccountResult(tRiskTime);
        }

        // The VIP gold marker shows for VIP level 1 or higher.
        if (Global.PlayerInfo.vipLevel >= 1)
        {
            m_VipGoldSign.SetActive(true);
        }
        else
        {
            m_VipGoldSign.SetActive(false);
        }


	}

	/// <summary>
	/// 獲得金錢數量
	/// </summary>
	public void SetGotGoldInfo(int nGotGold)
	{
		// Zero or negative gold is displayed as 0.
		if( nGotGold <= 0 )
		{
			int nData = Global.PlayerInfo.Core;
			Global.PlayerInfo.Core = nData;
			nGotGold = 0;
		}
		
		// The fail root and the gold label are switched on by every call, win or lose.
		m_FailShowRoot.SetActive(true);
		m_GotGoldLbl.gameObject.SetActive(true);
		m_GotGoldLbl.text = string.Format("{0}", nGotGold );
	}

    /// <summary>
    /// 设置获得的水晶数量
    /// </summary>
    public void SetGotCrytalInfo( int nStage, bool bWin, bool bFirst ) 
    {
        // Crystals are granted and shown only on a first win; a repeat win or a loss hides the
        // crystal root. The stage picks the band, so stage 15 adds 40 with the defaults. A first
        // win on a stage outside 1 to 31 shows the root but changes neither the label nor the
        // crystal total.
        if (bWin == true)
        {
            if (bFirst == true)
            {
                m_GotCrytalRoot.SetActive(true);
                if ((nStage >= 1) && (nStage <= 6))
                {
                    m_GotCrytalLbl.text = "" + this.StageAwardCrytal_1_6;
                    Global.PlayerInfo.Crystal += this.StageAwardCrytal_1_6;
                }
                if ((nStage >= 7) && (nStage <= 12))
                {
                    m_GotCrytalLbl.text = "" + this.StageAwardCrytal_7_12;
                    Global.PlayerInfo.Crystal += this.StageAwardCrytal_7_12;
                }
                if ((nStage >= 13) && (nStage <= 18))
                {
                    m_GotCrytalLbl.text = "" + this.StageAwardCrytal_13_18;
                    Global.PlayerInfo.Crystal += this.StageAwardCrytal_13_18;
                }
                if ((nStage >= 19) && (nStage <= 23))
                {
                    m_GotCrytalLbl.text = "" + this.StageAwardCrytal_19_23;
                    Global.PlayerInfo.Crystal += this.StageAwardCrytal_19_23;
                }
                if ((nStage >= 24) && (nStage <= 30))
                {
                    m_GotCrytalLbl.text = "" + this.StageAwardCrytal_24_30;
                    Global.PlayerInfo.Crystal += this.StageAwardCrytal_24_30;
                }
                if (nStage == 31)
                {
                    m_GotCrytalLbl.text = "" + this.StageAwardCrytal_31;
                    Global.PlayerInfo.Crystal += this.StageAwardCrytal_31;
                }
            }
            else 
            {
                m_GotCrytalRoot.SetActive(false);
            }
        }
        else
        {
            m_GotCrytalRoot.SetActive(false);
        }

    }
	

	/// <summary>
	/// 设置获得完成的星星数量
	/// </summary>
    /// <param name="nStageId">关卡ID</param>
    /// <returns> 获得星星数 </returns>
	public int SetGotStarsInfo( int nStageId, float fInRemainHP, float fMaxHP, bool bWin )
    {
        // Best stored star record for this stage; the comparisons below keep a worse result from
        // replacing it.
        int tCurBestSavedRecord = Global.GetSpecialStage(nStageId);
        // A loss hides all three stars, shows the panel at once and returns -1. It saves -1 only
        // when the stored record is already -1.
        if (bWin == false)
        { 
			m_Start1Obj.SetActive(false);
			m_Start2Obj.SetActive(false);
			m_Start3Obj.SetActive(false);
            if (tCurBestSavedRecord == -1)
            {
                Global.SaveCurrentInfo( nStageId, -1 );
            }
            this.nFinalStar = 0;
            m_ResultUIPanel.SetActive(true);
            m_WinEffect.SetActive(false);
            return -1;
        }

        m_WinEffect.SetActive(false);
        m_ResultUIPanel.SetActive(false);

        // Stage ids are 1-based while m_MaxStartTime is 0-based. An id with no time entry logs an
        // error and returns -1, leaving the panel hidden.
        int tStageIndex = nStageId - 1;
        if((tStageIndex < 0)||(tStageIndex >= m_MaxStartTime.Count))
        {
            Debug.LogError("nStageIndex out range the list. nStageId:" + nStageId);
            return -1;
        }

        // Scheduled before the rating is computed. nFinalStar is set below, long before the
        // delayed reveal reads it.
        Invoke("OnStartShowResultPanel",0.01f);

        float fOneGameTime = Global.PlayerInfo.GameInfo.OneGameTime;

        float fFinalTime1 = m_MaxStartTime[tStageIndex];
        // Two stars allow up to 25% over the three-star time. With a 60-second limit, 60 or less
        // gives 3 stars, up to 75 gives 2 and anything longer gives 1, so 70 seconds gives 2.
        float fFinalTime2 = fFinalTime1 * 1.25f;

        if (fOneGameTime <= fFinalTime1)
        {
            this.nFinalStar = 3;
            // Saves when the stored record is not higher, so an equal rating is saved again.
            if (tCurBestSavedRecord <= 3)
                Global.SaveCurrentInfo(nStageId, 3);

            return 3;
        }
        else if (fOneGameTime <= fFinalTime2)
        {
            this.nFinalStar = 2;
            if (tCurBestSavedRecord <= 2)
                Global.SaveCurrentInfo(nStageId, 2);
            return 2;
        }
        else
        {
            this.nFinalStar = 1;
            if (tCurBestSavedRecord <= 1)
                Global.SaveCurrentInfo(nStageId, 1);
            return 1;
        }
        
    }


    /// <summary>
    /// Lighting runs from m_Start3Obj down: one star lights only m_Start3Obj, two add m_Start2Obj,
    /// and three add m_Start1Obj. Any other value changes nothing, leaving the objects as they
    /// were.
    /// </summary>
    private void OnStartPlayStarAnimation()
    {

        if (this.nFinalStar == 1)
        {
            m_Start3Obj.SetActive(true);
            m_Start2Obj.SetActive(false);
            m_Start1Obj.SetActive(false);

        }
        else if (this.nFinalStar == 2)
        {
            m_Start3Obj.SetActive(true);
            m_Start2Obj.SetActive(true);
            m_Start1Obj.SetActive(false);

        }
        else if (this.nFinalStar == 3)
        {
            m_Start3Obj.SetActive(true);
            m_Start2Obj.SetActive(true);
            m_Start1Obj.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the panel, then waits 0.5 seconds before lighting the stars.
    /// </summary>
    private void OnStartShowResultPanel()
    {
        m_ResultUIPanel.SetActive(true);
        this.Invoke("OnStartPlayStarAnimation", 0.5f);
    }



	/// <summary>
	///	Result Button Click Event
	/// </summary>
	public void OnGameResultClick()
	{
        m_ResultPanelHandler.OnReady();
    }


    private QDataStoryRewardItem CS_QDataStoryRewardItem;
    /// <summary>
    /// Searches the scene for the named data object only while the cache is empty. If the object or
    /// its component is absent, the cache stays null and the callers that dereference it fail.
    /// </summary>
    private void Find_QDataStoryRewardItem_DataMgr()
    {
        if(CS_QDataStoryRewardItem == null)
        {
            GameObject DataMgr_Obj = GameObject.Find("QDataStoryRewardItem_DataMgr");
            if (DataMgr_Obj != null)
            {
                CS_QDataStoryRewardItem = DataMgr_Obj.GetComponent<QDataStoryRewardItem>();
            }
        }
    }

    public void SetCurr_StoryRewardItem( int nStage )
    {
        Find_QDataStoryRewardItem_DataMgr();

        // Story ids are 0-based, so stage 1 reads story id 0. The entry becomes the data manager's
        // current reward item.
        StoryRewardItem tStoryRewardItem = CS_QDataStoryRewardItem.getStoryRewardItem_ByStoryId(nStage - 1);
        CS_QDataStoryRewardItem._Curr_StoryRewardItem = tStoryRewardItem;
    }
    /// <summary>
    /// 獲得道具
    /// </summary>
    /// <param name="nStage"> 關卡ID </param>
    public void SetGotItem( int nStage )
    {
        Find_QDataStoryRewardItem_DataMgr();

        StoryRewardItem tStoryRewardItem = CS_QDataStoryRewardItem.getStoryRewardItem_ByStoryId( nStage - 1 );

        // For each of the three reward slots typed Prop, every store row whose StoreItemID matches
        // is granted under its ItemGroup with that slot's count. Slots of other types are handled
        // by SetGot_GoldAndCrystal. The save to local info happens only when the store table
        // exists.
        DataTableType DT = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        if (DT != null)
        {

            if (tStoryRewardItem.Type_0 == StoryRewardItem.ItemTpye.Prop)
            {
                foreach (QDataStore S in DT.Values)
                {
                    if (S.StoreItemID == tStoryRewardItem.Item_Id_0)
                    {
                        Global.PlayerInfo.Inventory.SetStoreItem((STOREITEM_VALUETYPE)S.ItemGroup, tStoryRewardItem.Count_0);
                    }
                }
            }


            if (tStoryRewardItem.Type_1 == StoryRewardItem.ItemTpye.Prop)
            {
                foreach (QDataStore S in DT.Values)
                {
                    if (S.StoreItemID == tStoryRewardItem.Item_Id_1)
                    {
                        Global.PlayerInfo.Inventory.SetStoreItem((STOREITEM_VALUETYPE)S.ItemGroup, tStoryRewardItem.Count_1);
                    }
                }
            }


            if (tStoryRewardItem.Type_2 == StoryRewardItem.ItemTpye.Prop)
            {
                foreach (QDataStore S in DT.Values)
                {
                    if (S.StoreItemID == tStoryRewardItem.Item_Id_2)
                    {
                        Global.PlayerInfo.Inventory.SetStoreItem((STOREITEM_VALUETYPE)S.ItemGroup, tStoryRewardItem.Count_2);
                    }
                }
            }

            Global.PlayerInfo.UpdateLocalInfo();
        }

    }


    public void SetGot_GoldAndCrystal(int nStage)
    {
        Find_QDataStoryRewardItem_DataMgr();

        StoryRewardItem tStoryRewardItem = CS_QDataStoryRewardItem.getStoryRewardItem_ByStoryId(nStage - 1);

        // Each of the three slots adds its count to Crystal, or to Core when its type is Gold;
        // other types are skipped. For example, a Gold slot with count 500 raises Core by 500.
        if (tStoryRewardItem.Type_0 == StoryRewardItem.ItemTpye.Crystal || tStoryRewardItem.Type_0 == StoryRewardItem.ItemTpye.Gold)
        {
            if (tStoryRewardItem.Type_0 == StoryRewardItem.ItemTpye.Crystal)
            {
                Global.PlayerInfo.Crystal += tStoryRewardItem.Count_0;
            }
            else if (tStoryRewardItem.Type_0 == StoryRewardItem.ItemTpye.Gold)
            {
                Global.PlayerInfo.Core += tStoryRewardItem.Count_0;
            }
        }


        if (tStoryRewardItem.Type_1 == StoryRewardItem.ItemTpye.Crystal || tStoryRewardItem.Type_1 == StoryRewardItem.ItemTpye.Gold)
        {

            if (tStoryRewardItem.Type_1 == StoryRewardItem.ItemTpye.Crystal)
            {
                Global.PlayerInfo.Crystal += tStoryRewardItem.Count_1;
            }
            else if (tStoryRewardItem.Type_1 == StoryRewardItem.ItemTpye.Gold)
            {
                Global.PlayerInfo.Core += tStoryRewardItem.Count_1;
            }
        }

        if (tStoryRewardItem.Type_2 == StoryRewardItem.ItemTpye.Crystal || tStoryRewardItem.Type_2 == StoryRewardItem.ItemTpye.Gold)
        {
            if (tStoryRewardItem.Type_2 == StoryRewardItem.ItemTpye.Crystal)
            {
                Global.PlayerInfo.Crystal += tStoryRewardItem.Count_2;
            }
            else if (tStoryRewardItem.Type_2 == StoryRewardItem.ItemTpye.Gold)
            {
                Global.PlayerInfo.Core += tStoryRewardItem.Count_2;
            }
        }

        // Saved once, after all three slots are applied.
        Global.PlayerInfo.UpdateLocalInfo();
    }
}
