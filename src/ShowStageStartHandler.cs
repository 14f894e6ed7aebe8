/*
 * Runs the in-game fight tutorials and shows a short stage-number banner. Start hides the
 * children, applies the current tutorial step, and subscribes to game-info events; OnDestroy
 * removes each of those subscriptions. Global.PlayerInfo.FightGuideStep decides which bomb buttons
 * show and which delayed tutorial fires: step 0 the move guide, 1 the bomb guide, 2 the risk-shot
 * guide when a small boss appears, and 3 the air-bomb guide when the final boss appears.
 * ShowStageInfo fills in the banner, shows it, and hides it again 1.5 seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShowStageStartHandler : MonoBehaviour {
	public tk2dTextMesh CurrentStageText ;
	public List<FightTutCtrl> FightTutorialList ;
    public FightTutCtrl firstBeShootTutorial;
    public List<FightTutCtrl> showStageTalk1TutorialList;
    public FightTutCtrl showStageUseBombTut;

	public GameObject mPlayerBombBtn;
	public GameObject mNormalBombBtn;
	

	void Start () {
		
		// Deactivates every child and then reactivates only the root, so the banner starts hidden
		// while this object itself stays active.
		gameObject.SetActiveRecursively(false) ;
		gameObject.active = true ;	
		
		// Runs once before the subscriptions so the buttons already match the player's current
		// step.
		OnFightTutorialActive();
		// The handlers are registered right after the first call and removed in OnDestroy.
		Global.PlayerInfo.GameInfo.OnFightTutorialActive += OnFightTutorialActive;
		Global.PlayerInfo.GameInfo.OnSmallBossBegin += OnSmallBossBegin;
		Global.PlayerInfo.GameInfo.OnFinalBossBegin += OnFinalBossBegin;
        Global.PlayerInfo.GameInfo.OnFirstSafeShield += OnFirstSafeShield;
        Global.PlayerInfo.GameInfo.OnShowStageTalk += OnShowStageTalk;
        Global.PlayerInfo.GameInfo.OnShowStageUseBomb += OnShowStageUseBomb;
	}

		
	void OnDestroy()
	{
		Global.PlayerInfo.GameInfo.OnFightTutorialActive -= OnFightTutorialActive;
		Global.PlayerInfo.GameInfo.OnSmallBossBegin -= OnSmallBossBegin;
		Global.PlayerInfo.GameInfo.OnFinalBossBegin -= OnFinalBossBegin;
		Global.PlayerInfo.GameInfo.OnFirstSafeShield -= OnFirstSafeShield;
		Global.PlayerInfo.GameInfo.OnShowStageTalk -= OnShowStageTalk;
		Global.PlayerInfo.GameInfo.OnShowStageUseBomb -= OnShowStageUseBomb;
	}

	void Update()
	{
	}
	
	
	void OnStartTutMove()
	{
		// The step is also used as an index into FightTutorialList, and a step past the end of the
		// list starts nothing.
		int stepIdx = Global.PlayerInfo.FightGuideStep;
		if(stepIdx < FightTutorialList.Count)
		{
			FightTutorialList[stepIdx].StartUpgradeTut(eFightTutorialType.eFightMoveTutorial);
		}
	}
	
	void OnBeginRiskShot()
	{
		int stepIdx = Global.PlayerInfo.FightGuideStep;
		if(stepIdx < FightTutorialList.Count)
		{
			FightTutorialList[stepIdx].StartUpgradeTut(eFightTutorialType.eFightRiskShootTutorial);
		}
	}
	
	void OnStartTutBomb()
	{
		int stepIdx = Global.PlayerInfo.FightGuideStep;
		if(stepIdx < FightTutorialList.Count)
		{
			// Sets the time scale to zero before the bomb tutorial starts and shows the
			// player-bomb button that step 1 hid.
			Time.timeScale = 0.0f;
			mPlayerBombBtn.SetActive(true);
			FightTutorialList[stepIdx].StartUpgradeTut(eFightTutorialType.eFightUseBombTutorial);
		}
	}
	
	void OnStartTutBombAir()
	{
		int stepIdx = Global.PlayerInfo.FightGuideStep;
		if(stepIdx < FightTutorialList.Count)
		{
			Time.timeScale = 0.0f;
			mNormalBombBtn.SetActive(true);
			FightTutorialList[stepIdx].StartUpgradeTut(eFightTutorialType.eFightUseBombAirTutorial);
		}
	}
	
	void OnFightTutorialActive()
	{
		
		// Steps 0 and 1 hide both bomb buttons, steps 2 and 3 show only the player bomb, and any
		// other step shows both.
		if( Global.PlayerInfo.FightGuideStep == 0 )
		{
			mPlayerBombBtn.SetActive(false);
			mNormalBombBtn.SetActive(false);
			Invoke("OnStartTutMove", 2.5f) ;
			
		}else if ( Global.PlayerInfo.FightGuideStep == 1 ){
			mPlayerBombBtn.SetActive(false);
			mNormalBombBtn.SetActive(false);
			
			// Invoke counts scaled game time, so the bomb tutorial at step 1 starts 9 game seconds
			// after this call.
			Invoke("OnStartTutBomb", 9f) ;
			
			
		}else if ( Global.PlayerInfo.FightGuideStep == 2 ){
			mPlayerBombBtn.SetActive(true);
			mNormalBombBtn.SetActive(false);
		}else if ( Global.PlayerInfo.FightGuideStep == 3 ){
			mPlayerBombBtn.SetActive(true);
			mNormalBombBtn.SetActive(false);
		}else { 
			mPlayerBombBtn.SetActive(true);
			mNormalBombBtn.SetActive(true);
		}
	}

	void OnSmallBossBegin()
	{
		// Only step 2 reacts to a small boss, starting the risk-shot guide 3 seconds later; every
		// other step ignores the event.
		if( Global.PlayerInfo.FightGuideStep == 2 )
		{
			Invoke("OnBeginRiskShot", 3f) ;
		}
	}
	
	void OnFinalBossBegin()
	{
		// Only step 3 reacts, starting the air-bomb guide 5 seconds after the final boss appears.
		if( Global.PlayerInfo.FightGuideStep == 3 )
		{
			Invoke("OnStartTutBombAir", 5f) ;
		}
	}

    void OnFirstSafeShield()
    {
		int curBossIndex = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();
		QDataBossApper boss_appear_data = Global.GameDataMgr.FindBossAppearData(curBossIndex);
		
		if(boss_appear_data != null)
		{		
			int nCurSpawnStage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(boss_appear_data.Stage);	
			if(nCurSpawnStage == 32)	//서버 에러로 농장 스팬 부분이 50,60,70이 32로 스폰되는 부분 방어 코드
				return;
		}	
		
		
        // The flag is set before the tutorial starts, so the first-shield guide runs at most once
        // while the flag stays true.
        if(Global.PlayerInfo.isFirstBeShoot == false)
        {
            Global.PlayerInfo.isFirstBeShoot = true;
            firstBeShootTutorial.StartUpgradeTut(eFightTutorialType.eFightFirstShieldTutorial);
        }
        
    }

    void OnShowStageTalk(int nShowIndex)
    {
        // nShowIndex indexes showStageTalk1TutorialList directly, so it must lie within the list.
        showStageTalk1TutorialList[nShowIndex].ShowStageTalk();
    }


    void OnShowStageUseBomb(int nIndex)
    {
        showStageUseBombTut.ShowStageUseBombTut();
    }
	
	
	void SetStageInfo() {
		// Asks the HUD stage-info handler to refresh, then copies its current stage number into
		// the banner; if the panel or the handler is missing, the text stays as it was.
		GameObject stageInfoPanel = Global.UtilFunction.GetChild_AtMainGame("StageInfoPanel");
		if(stageInfoPanel != null)
		{
			HUDStageInfoHandler ct = stageInfoPanel.GetComponent<HUDStageInfoHandler>();
			if(ct != null)
			{
				ct.UpdateCurrentStageInfo();
				CurrentStageText.text = string.Format("{0}", ct.GetCurrentStage());
				// Commit rebuilds the tk2d text mesh so the new text is drawn.
				CurrentStageText.Commit();				
			}
		}
	}
	
	///스테이지 보여준다 
	public void ShowStageInfoDelay(float delay)
	{
		Invoke("ShowStageInfo", delay);
	}
	
	public void ShowStageInfo()
	{
		SetStageInfo() ;
		
		gameObject.SetActiveRecursively(true);
		
		// Every component under the banner with a StartAnimation method, such as
		// UICombackBehavior, restarts its animation; objects without one are skipped without an
		// error.
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);

		// Hides the banner 1.5 seconds after it appears.
		Invoke("CloseStageInfo", 1.5f);		
	}
	
	void CloseStageInfo()
	{
		gameObject.SetActiveRecursively(false) ;
		// The root stays active, so later ShowStageInfo calls still reach this component.
		gameObject.active = true ;	
	}


}
