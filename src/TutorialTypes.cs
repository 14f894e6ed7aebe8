/*
 * Lists tutorial kinds, the stages of a CG showing and the ways a story appears. Each starts at 0
 * and numbers members in order, so reordering changes compared values.
 */
using UnityEngine;

public enum eFightTutorialType
{
    eFightMoveTutorial = 0,
    eFightUseBombTutorial,
    eFightRiskShootTutorial,
    eFightUseBombAirTutorial,
    eFightFirstShieldTutorial,
}

public enum eTutorialType
{
    eUpgradeTutorial = 0,
    etrioTutorial,
    eCompQueueTut,
}

/// <summary>
/// Values run from Waitting = 0 to ShowStartGame = 7.
/// </summary>
public enum eCGShowStage
{
    eCGShowStage_Waitting = 0,
    eCGShowStage_CGShow,
    eCGShowStage_CG_ShowWord,
    eCGShowStage_CG_AllFadeOut_Waitting,
    eCGShowStage_CG_AllFadeOut,
    eCGShowStage_CG_ShowFinish,
    eCGShowStage_CG_BlackBGFadeOut,
    eCGShowStage_CG_ShowStartGame,
}

/// <summary>
/// nostory is 0, so an unset field of this type reads as nostory.
/// </summary>
public enum eStoryApearWay
{
    eStoryApearWay_nostory = 0,
    eStoryApearWay_12_3,
    eStoryApearWay_1_23,
    eStoryApearWay_1_2,
    eStoryApearWay_1_23__45_6,
    eStoryApearWay_12_3__4_56,
    eStoryApearWay_1_2__3_4,
    eStoryApearWay_1_23__4_5,
    eStoryApearWay_1_2_3_4_dialog,
    eStoryApearWay_1_2_dialog,
    eStoryApearWay_1_2_3_4_dialog_tut,
}
