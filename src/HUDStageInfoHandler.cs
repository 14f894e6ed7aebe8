/*
 * Drives the stage HUD. Start picks the layout: in ModeLevel 2 it shows the hell panel with the
 * current hell level. Otherwise it fills the current-stage and warp-stage labels from the saved
 * best-continue boss through stage leveling, and records starting values that the getters return.
 * Play and death events toggle isUpdate, which gates UpdateCurrentStageInfo; on play, the current
 * stage is refreshed once all bosses are destroyed. HellStageBossMotion and HellStageBossMotionEnd
 * start and stop a looping label scroll that Update advances.
 */
using UnityEngine;

public class HUDStageInfoHandler : MonoBehaviour {

    public UILabel CurrentStage;
    public UILabel WarpStage;
    public UILabel HellStageLabel;
    public UILabel HellStageLabel2;
    public UIDraggablePanel LabelPanel;
    public UIGrid LabelGrid;
    public float m_LabelMove;

    private int mCurrentStage = 0;
    private int mWarpStage = 0;
    /// <summary>
    /// The three origin fields are written only in Start, and the getters read them back unchanged.
    /// </summary>
    private int mOriginWarpStage = 0;
    private int mOriginWarpBossIndex = 0;
    private int mOriginStageLevel = 0;
    /// <summary>
    /// True between HellStageBossMotion and HellStageBossMotionEnd; only during that span does
    /// Update scroll the label panel.
    /// </summary>
    bool HellStageMotionCheck = false;
    private Vector3 m_vLabelMove = new Vector3();
    private Vector3 m_vOldPos = new Vector3();
    private Vector4 m_vOldClip = new Vector4();

    /// <summary>
    /// Cleared on player death and set again on play; UpdateCurrentStageInfo does nothing while
    /// this is false.
    /// </summary>
    private bool isUpdate = true;

    private void OnUpdateInfo() {
        // The flag is set before the refresh, because UpdateCurrentStageInfo returns early while
        // it is false.
        isUpdate = true;

        GameObject boss_spawner_object = GameObject.FindWithTag("BossSpawner");
        if(null != boss_spawner_object) {
            BossSpawner boss_spawner = boss_spawner_object.GetComponent<BossSpawner>();
            if(null != boss_spawner && boss_spawner.is_destroy_all_boss()) {
                UpdateCurrentStageInfo();
            }
        }
    }

    private void OffUpdateInfo() {
        isUpdate = false;
    }

	void Start () {
        Global.PlayerInfo.GameInfo.OnPlayerPlay += OnUpdateInfo;
        Global.PlayerInfo.GameInfo.OnPlayerDied += OffUpdateInfo;

        if (SetupDataInfo.Get.ModeLevel == 2) {
            ShowHellPanel(true);
            HellStageLabel.text = string.Format(QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_InGame_Text1).Context, Global.PlayerInfo.HellModeCurrentLevel);
            HellStageLabel2.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_InGame_Text2).Context;
            m_vLabelMove.Set(Time.deltaTime * m_LabelMove, 0, 0);
            // The clip range and position are snapshotted so that HellStageBossMotionEnd can undo
            // the scrolling.
            m_vOldClip.Set(LabelPanel.panel.clipRange.x, LabelPanel.panel.clipRange.y, LabelPanel.panel.clipRange.z, LabelPanel.panel.clipRange.w);
            m_vOldPos.Set(LabelPanel.transform.localPosition.x, LabelPanel.transform.localPosition.y, LabelPanel.transform.localPosition.z);
            HellStageLabel2.gameObject.SetActiveRecursively(false);

            Vector2 size = HellStageLabel.transform.localScale;
            // 24 by 25 is the resting label scale; HellStageBossMotion enlarges it to 42 and
            // HellStageBossMotionEnd restores this size.
            size.Set(24, 25);
            HellStageLabel.transform.localScale = size;
        }
        else {
            if (Global.PlayerInfo.warpMode) {
                // In warp mode, a positive saved boss index that has boss data sets the current,
                // warp and starting stage to that boss's leveled stage. Otherwise all three stay 0
                // and the labels keep their text.
                var boss_index = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();

                mOriginWarpBossIndex = boss_index;

                if (boss_index > 0) {
                    QDataBossApper boss_info = Global.GameDataMgr.FindBossAppearData(boss_index);
                    if (boss_info != null) {
                        int stage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(boss_info.Stage);
                        mOriginWarpStage = stage;
                        mCurrentStage = stage;
                        mWarpStage = stage;

                        CurrentStage.text = string.Format("[FFCD00]{0}", mCurrentStage);
                        WarpStage.text = string.Format("[2DFA62]{0}", mWarpStage);
                    }
                }
                mOriginStageLevel = SpawnEnemyMgr.Get.SpawnstageLeveling.GetAllClearStageIndex();
            }
            else {
                // A normal run starts at stage 1; the warp label then shows the saved boss's
                // stage, or 1 when there is no saved boss.
                mCurrentStage = 1;
                mOriginWarpStage = 1;

                CurrentStage.text = string.Format("[FFCD00]{0}", mCurrentStage);

                var boss_index = Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty();

                if (boss_index > 0) {
                    QDataBossApper boss_info = Global.GameDataMgr.FindBossAppearData(boss_index);
                    if (boss_info != null) {
                        // With a saved boss, the warp label shows the leveled stage of that boss.
                        mWarpStage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(boss_info.Stage);
                        WarpStage.text = string.Format("[2DFA62]{0}", mWarpStage);
                    }
                }
                else {
                    mWarpStage = mCurrentStage;
                    WarpStage.text = string.Format("[2DFA62]{0}", mWarpStage);
                }
                mOriginStageLevel = SpawnEnemyMgr.Get.SpawnstageLeveling.GetAllClearStageIndex();
            }
        }

        // In every mode, Start ends by resetting the continue dialog's data, if that panel and its
        // component exist.
        GameObject continuePanel = Global.UtilFunction.GetChild_AtMainGame("ContinuePanel");
        if(null != continuePanel) {
            ContinueGameDialog continue_dialog = continuePanel.GetComponent<ContinueGameDialog>();
            if(null != continue_dialog) {
                continue_dialog.ContinueDataInit();
            }
        }
    }

    void Update()
    {
        WarningEvent();
    }

    private void SetLabelData()
    {

    }

    /// <summary>
    /// Returns the all-clear stage index captured in Start; it is 0 in hell mode.
    /// </summary>
    public int GetOriginStageLevel()
    {
        return mOriginStageLevel;
    }

    /// <summary>
    /// Set only on the warp path of Start, so it is 0 in normal and hell mode.
    /// </summary>
    public int GetWarpBossIndex()
    {
        return mOriginWarpBossIndex;
    }

    /// <summary>
    /// 1 for a normal run and the saved boss's leveled stage for a warp; it is 0 in hell mode or
    /// when the warp path finds no boss data.
    /// </summary>
    public int GetWarpStartStage()
    {
        return mOriginWarpStage;
    }

    public int GetCurrentStage()
    {
        return mCurrentStage;
    }

    void WarningEvent()
    {
        // Each frame of the motion moves the panel left by deltaTime times m_LabelMove, then wraps
        // it. For example, a 0.02 s frame at 100 moves it 2 units.
        if (HellStageMotionCheck) {            
            if (SetupDataInfo.Get.ModeLevel == 2) {

                m_vLabelMove.Set(Time.deltaTime * m_LabelMove, 0, 0);

                LabelPanel.MoveRelative(-m_vLabelMove);

                LabelPosReset();
            }
        }
    }

    /// <summary>
    /// Once the panel has moved a full cell to the left of the stored clip x, it is shifted back
    /// right by cellWidth and the clip x moves left by the same amount, so the scroll loops. With
    /// clip x 0 and cellWidth 300, the shift happens when x reaches -300.
    /// </summary>
    void LabelPosReset()
    {
        Vector3 vCheck = LabelPanel.transform.localPosition;
        if (LabelPanel.transform.localPosition.x <= m_vOldClip.x - LabelGrid.cellWidth) {
            vCheck = LabelPanel.transform.localPosition;
            vCheck.x += LabelGrid.cellWidth;
            LabelPanel.transform.localPosition = vCheck;

            Vector4 vMoveCheck = LabelPanel.panel.clipRange;
            vMoveCheck.x -= LabelGrid.cellWidth;
            LabelPanel.panel.clipRange = vMoveCheck;
        }        
    }

    void ShowHellPanel(bool Show)
    {
        // StageLabelPanel and TextPanel take the opposite of Show, while HellStagePanel takes
        // Show. Each is changed only when its state differs, and a missing child is skipped.
        Transform curChild = transform.FindChild("StageLabelPanel");
        if (curChild != null) {
            if (curChild.gameObject.active == Show) {
                curChild.gameObject.SetActiveRecursively(!Show);
            }
        }

        curChild = transform.FindChild("TextPanel");
        if (curChild != null) {
            if (curChild.gameObject.active == Show) {
                curChild.gameObject.SetActiveRecursively(!Show);
            }
        }

        curChild = transform.FindChild("HellStagePanel");
        if (curChild != null) {
            if (curChild.gameObject.active != Show) {
                curChild.gameObject.SetActiveRecursively(Show);
            }
        }
    }

    public void UpdateCurrentStageInfo() {
        if (false == isUpdate) {
            return;
        }

        GameObject mainUICamera = GameObject.Find("MainUICamera");
        if (null == mainUICamera) {
            return;
        }

		// The spawner's data index gives boss appearance data; that data's stage, run through
		// stage leveling, becomes the displayed current stage.
		BossSpawner boss_spawner = GameObject.Find("BossSpawner").GetComponent<BossSpawner>();
		if (null != boss_spawner) {
			QDataBossApper boss_appear_data = Global.GameDataMgr.FindBossAppearData(boss_spawner.get_data_index());
			if (boss_appear_data != null) {
				int stage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(boss_appear_data.Stage);
	            CurrentStage.text = string.Format("[FFCD00]{0}", stage);
                mCurrentStage = stage;
	        }

			int noBossFlightIndex = Global.PlayerInfo.GameInfo.GetCurrentWarpStageInfo();
			if (noBossFlightIndex > 0) {
				boss_appear_data = Global.GameDataMgr.FindBossAppearData(noBossFlightIndex);
				if (boss_appear_data != null) {

				}
			}
		}
               
    }

    /// <summary>
    /// Switches to the second message, shows the second label and starts scrolling. It repositions
    /// the grid so both labels are laid out before enlarging the first label to 42 by 42.
    /// </summary>
    public void HellStageBossMotion()
    {
        HellStageLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_InGame_Text2).Context;
        HellStageLabel2.gameObject.SetActiveRecursively(true);
        HellStageMotionCheck = true;

        LabelGrid.Reposition();
        Vector2 size = HellStageLabel.transform.localScale;
        size.Set(42, 42);
        HellStageLabel.transform.localScale = size;
    }

    /// <summary>
    /// Undoes HellStageBossMotion: the first message returns with the hell level, the second label
    /// is hidden, scrolling stops, and the clip and position saved in Start are restored.
    /// </summary>
    public void HellStageBossMotionEnd()
    {
        HellStageLabel.text = string.Format(QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_InGame_Text1).Context, Global.PlayerInfo.HellModeCurrentLevel);
        HellStageLabel2.gameObject.SetActiveRecursively(false);
        HellStageMotionCheck = false;

        LabelPanel.panel.clipRange = m_vOldClip;
        LabelPanel.transform.localPosition = m_vOldPos;

        Vector2 size = HellStageLabel.transform.localScale;
        size.Set(24, 25);
        HellStageLabel.transform.localScale = size;
    }

    void SetUITextMsg(eUIText msg, UILabel label)
    {
        QDataUIText uiText = QGameDataMgr.Get.FindUIText(msg);
        if (null == uiText) {
            label.text = string.Format(string.Empty);
            return;
        }

        label.text = string.Format(uiText.Context);
    }
}
