/*
 * Drives the boss-hunting selection panel. It keeps the selected boss index, cycles it with
 * wrap-around, and refreshes which per-boss hint, description and particle objects are shown,
 * along with that boss's minimum attack value. Showing or hiding the panel sets m_bInHurntingMode,
 * and that flag decides where the return and ready buttons lead. Starting a hunt sets the mode
 * level to 2 and asks m_EventStartAndReady.StartEvent for permission. Only then does it pass the
 * selected index to m_SelectModeLevel and set the player's hurt ratio from current ship attack and
 * the hunting-mode attack.
 */
using System.Collections.Generic;
using UnityEngine;
public class HurntingModeCtrl : MonoBehaviour
{
	/// <summary>
	/// Zero-based index of the selected boss; the prev/next handlers keep it within 0 to m_nMaxBoss
	/// - 1.
	/// </summary>
	public int m_nCurrentBossLevel;
		
	public int m_nMaxBoss = 3;
	
	public UISprite m_BossPartLeft;
	public UISprite m_BossPartRight;

    public List<GameObject> m_Level_HintDescrib;
    public List<UILabel>    m_Level_Describs;

    public SelectModeLevel m_SelectModeLevel;
    public EventStartAndReady m_EventStartAndReady;

    public bool m_bInHurntingMode = false;

    public TopMenuEvent TopMenu;

    /// <summary>
    /// Picks the target tab from the mode flag: inside the hunting view it requests the hangar tab,
    /// otherwise the hunting-mode tab. Nothing happens when TopMenu is unset.
    /// </summary>
    public void OnHurntingModeReturn()
    {

        if (m_bInHurntingMode == true)             
        {
            if (TopMenu)
                TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Hanger);
        }
        else 
        {
            if (TopMenu)
                TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_HurntingMode);
        }
    }

    public void OnChangeStoryMode()
    {
        if (TopMenu)
            TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_StoryMode);
    }


    
    public int GetCurrentBossLevel()
    {
        return m_nCurrentBossLevel;
    }

    
	void Awake()
	{
	}

	public void ShowHurntingBossModeUI( bool bShowOrNot )
	{
		gameObject.SetActive( bShowOrNot );
        m_bInHurntingMode = bShowOrNot;
        // Refreshing after the flag is set makes the shown boss details match the current index as
        // soon as the panel opens.
        UpdateBossAndDescrib();
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnStartHurntingBossMode()
	{
		SetupDataInfo.Get.ModeLevel = 2;  //猎杀Boss关卡
		
		// The boss index and hurt ratio are applied only when StartEvent returns true.
		if (m_EventStartAndReady.StartEvent() == true)
        {
            m_SelectModeLevel.OnHuntingStart(m_nCurrentBossLevel);
            Global.PlayerInfo.SetfHurtRatio( Global.PlayerInfo.GetCurrentShipsATK(), Global.PlayerInfo.NewHunttingMode_CurrentATK );
			 
		}

	}


    void OnHuntingStart()
    {
        SetupDataInfo.Get.ModeLevel = 2;  //猎杀Boss关卡
        
        if (m_EventStartAndReady.StartEvent() == true)
        {
            m_SelectModeLevel.OnHuntingStart(m_nCurrentBossLevel);
            Global.PlayerInfo.SetfHurtRatio(Global.PlayerInfo.GetCurrentShipsATK(), Global.PlayerInfo.NewHunttingMode_CurrentATK);

        }

    }




    void OnHurntingReadyPress()
    {
        // Outside hunting mode this starts the hunt the same way as OnHuntingStart. Inside it, the
        // player's highest equipped attack must reach the selected boss's OpponentLowATK. For
        // example, 900 against a minimum of 1000 shows a message box and nothing else happens.
        // With no ability entry there is no check.
        if (m_bInHurntingMode == false)
        {

            SetupDataInfo.Get.ModeLevel = 2;  //猎杀Boss关卡

            if (m_EventStartAndReady.StartEvent() == true)
            {
                m_SelectModeLevel.OnHuntingStart(m_nCurrentBossLevel);
                Global.PlayerInfo.SetfHurtRatio(Global.PlayerInfo.GetCurrentShipsATK(), Global.PlayerInfo.NewHunttingMode_CurrentATK);

            }
        }
        else 
        {
            PlayerInfo.NewHunttingModeAbility NM = Global.PlayerInfo.GetDic_NewHunttingModeAbilityContent(m_nCurrentBossLevel);
            if (NM != null)
            {
                int tWeaponATK = Global.PlayerInfo.OnGetEquipFavorArrMaxATK();
                if (tWeaponATK < NM.OpponentLowATK)
                {
                    CommonMessageBox.Get.SendMsg("您的战斗力不足关卡最低战斗力，请提升战斗力至相应要求", CommonMessageBox.MessageType.Message_NON, null);
                    return;
                }

            }

            // The flag is cleared only when the tab change can be sent.
            if (TopMenu)
            {
                TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Store);
                m_bInHurntingMode = false;
            }

        }
    }


    public void OnSelectPrevBoss()
    { 
		// Wraps below zero: with m_nMaxBoss 3, index 0 goes to 2.
		m_nCurrentBossLevel--;
		if( m_nCurrentBossLevel < 0 )
			m_nCurrentBossLevel = (m_nMaxBoss-1);

		UpdateBossAndDescrib();
    }

    public void OnSelectNextBoss()
    {
		// Wraps at the top: with m_nMaxBoss 3, index 2 goes back to 0.
		m_nCurrentBossLevel++;
		if( m_nCurrentBossLevel >= m_nMaxBoss )
			m_nCurrentBossLevel = 0;
        
		UpdateBossAndDescrib();
    }


    /// <summary>
    /// Walks a fixed three slots rather than m_nMaxBoss, so m_Level_HintDescrib, m_Level_Describs
    /// and m_Level_Particle each need at least three entries. Only the slot matching the current
    /// index is shown. Label_ATK keeps its old text when no ability entry exists for that index.
    /// </summary>
    void UpdateBossAndDescrib()
    { 
         for (int i = 0; i < 3; i++)
         {
             if (m_nCurrentBossLevel == i)
             {
                 m_Level_HintDescrib[i].gameObject.SetActive(true);
                 m_Level_Describs[i].gameObject.SetActive(true);
                 m_Level_Particle[i].gameObject.SetActive(true);
                 PlayerInfo.NewHunttingModeAbility NH = Global.PlayerInfo.GetDic_NewHunttingModeAbilityContent(m_nCurrentBossLevel);
                 if (NH != null)
                 {
                     Label_ATK.text = NH.OpponentLowATK.ToString();
                 }
             }
             else
             {
                 m_Level_HintDescrib[i].gameObject.SetActive(false);
                 m_Level_Describs[i].gameObject.SetActive(false);
                 m_Level_Particle[i].gameObject.SetActive(false);
             }
         }
    }

    public UILabel Label_ATK;
    public List<GameObject> m_Level_Particle;

}
