// The host's MainGameScene, its end of game: continue and revive, game over and result, pause.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainGameResult()
    {
        Transform hud = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD").transform;

        // The stage info the finish reads the stage from (HUDStageInfoHandler), built with the enemy side's HUD.
        Widgets(hud.FindChild("StageInfoPanel").GetComponent<HUDStageInfoHandler>());

        // The result: ResultPanelHandler with the looted parts list, and beside it (shown and hidden on its own)
        // the new game-over popup.
        ResultPanelHandler result = Make("IngameResultPanel", hud, typeof(ResultPanelHandler)).GetComponent<ResultPanelHandler>();
        InGameOverResultHandler over = Make("InGameOverResult", hud, typeof(InGameOverResultHandler)).GetComponent<InGameOverResultHandler>();
        result.m_InGameOverResultHandler = over;
        over.m_ResultPanelHandler = result;
        Widgets(over);
        over.m_MaxStartTime = new List<float>();
        for (int i = 0; i < 32; i++) over.m_MaxStartTime.Add(120f);   // seconds for three stars (scene data; blank art)
        Button("Button_OK", over.transform, over.gameObject, "OnGameResultClick");
        result.gameObject.AddComponent<UIDraggablePanel>();   // the parts list scrolls in it
        result.GetPartsPanel = Make("GetPartsPanel", result.transform, typeof(GetPartsPanelHandler));
        GetPartsPanelHandler parts = result.GetPartsPanel.GetComponent<GetPartsPanelHandler>();
        parts.m_objPanel = Make("m_objPanel", parts.transform, typeof(UIPanel));
        parts.m_objGrid = Make("m_objGrid", parts.m_objPanel.transform, typeof(UIGrid));
        parts.m_objItem = Make("PartsItem", Prefabs(), typeof(UIDragPanelContents));
        foreach (string name in new[] { "PartsCount", "PartsGrade", "PartsInstallType", "PartsName" }) Make(name, parts.m_objItem.transform, typeof(UILabel));
        Make("PartsIcon", parts.m_objItem.transform, typeof(UISlicedSprite));
        Widgets(result);

        // The older continue dialog (found as ContinuePanel; no plane picker, so a death goes on to the new one).
        ContinueGameDialog legacy = Make("ContinuePanel", hud, typeof(UIPanel), typeof(ContinueGameDialog)).GetComponent<ContinueGameDialog>();
        legacy.targetPanel = legacy.GetComponent<UIPanel>();
        legacy.resultPanel = result.gameObject;
        Widgets(legacy);

        // The new continue dialog: next plane from the sortie queue, or the revive choice (paid through the SDK) and give-up.
        NewContinueGameDialog dialog = Make("NewContinuePanel", hud, typeof(NewContinueGameDialog)).GetComponent<NewContinueGameDialog>();
        dialog.resultPanel = result.gameObject;
        dialog.AllNewChild = Make("AllNewChild", dialog.transform);
        dialog.ChoicePlane_L = ChoicePlaneObject("ChoicePlane_L", dialog.AllNewChild.transform, ChoicePlane.EM_LeftOrRight.Left);
        dialog.ChoicePlane_R = ChoicePlaneObject("ChoicePlane_R", dialog.AllNewChild.transform, ChoicePlane.EM_LeftOrRight.Right);
        Button("Button_ReliveL", dialog.ChoicePlane_L.transform, dialog.gameObject, "ContinueTurningPoint_L");
        Button("Button_ReliveR", dialog.ChoicePlane_R.transform, dialog.gameObject, "ContinueTurningPoint_R");
        Button("Button_GiveUp", dialog.AllNewChild.transform, dialog.gameObject, "OnRequestResult");
        dialog.AllNewChild.SetActive(false);
        dialog.FavorItemList = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            FavorGameItem item = Make("FavorItem" + i, dialog.transform, typeof(FavorGameItem)).GetComponent<FavorGameItem>();
            Widgets(item);
            dialog.FavorItemList[i] = item.gameObject;
        }

        // Pause: the HUD's pause button opens the dialog (continue, give up, hangar, settings).
        PauseDialog pause = Make("PauseDialog", hud, typeof(PauseDialog)).GetComponent<PauseDialog>();
        pause.gameObject.tag = "PausePanel";
        pause.MoveSliderBar = Slider("MoveSliderBar", pause.transform);   // the move speed, saved on continue
        Widgets(pause);
        pause.LeftCheckBox.name = "CheckboxL";
        pause.RightCheckBox.name = "CheckboxR";
        pause.LeftCheckBox.eventReceiver = pause.RightCheckBox.eventReceiver = pause.gameObject;
        pause.LeftCheckBox.radioButtonRoot = pause.RightCheckBox.radioButtonRoot = pause.transform;   // the bomb button's side: one of two
        Button("Button_Continue", pause.transform, pause.gameObject, "OnContinueClick");
        Button("Button_GiveUp", pause.transform, pause.gameObject, "OnRankClick");
        Button("Button_Hangar", pause.transform, pause.gameObject, "OnHangarClick").AddComponent<GuestDeactivator>();   // a guest has no hangar
        PauseEventHandler pauseButton = Make("PauseButton", hud, typeof(PauseEventHandler)).GetComponent<PauseEventHandler>();
        pauseButton.pauseDialog = pause;
        pauseButton.PauseBG = Make("PauseBG", hud);
        ApplicationQuit quit = Make("ApplicationQuit", hud, typeof(ApplicationQuit)).GetComponent<ApplicationQuit>();
        quit.m_SceneType = SceneType.eMainGameScene;
        quit.pauseDialog = pause;

        // The demonstration stage (group 32): three show planes from their spawn points, the bomb buttons moved
        // aside until the fight, no continue.
        ShowStageManager show = GameObject.Find("ShowStageManager").GetComponent<ShowStageManager>();
        for (int i = 0; i < 3; i++) Make("ShowStageSpawnPos" + i, show.transform).transform.position = new Vector3((i - 1) * 200f, 0f, -300f);
        show.mNormalBombRoot = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/AirBomb");
        show.mPlayerBombRoot = show.mPlayerBombBtn = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/DaZhao");
        show.mContinuePanel = dialog.gameObject;
        show.mButtonPause = pauseButton.gameObject;
        show.mMoveGuideEffect = Make("MoveGuideEffect", hud);
        show.mPlayerBombBtn.AddComponent<BoxCollider>();   // the button's collider, which the finale turns off

        // The stage start panel (the stage number; at its start the bomb buttons the fight-guide step allows) and the
        // fight guides it starts: one per guide step, the first shield's, the demonstration stage's four talks and its
        // bomb guide, which points at the bomb button.
        ShowStageStartHandler start = Make("IngameStageStartPanel", hud, typeof(ShowStageStartHandler)).GetComponent<ShowStageStartHandler>();
        start.CurrentStageText = Make("CurrentStageText", start.transform, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
        start.mPlayerBombBtn = show.mPlayerBombBtn;
        start.mNormalBombBtn = show.mNormalBombRoot;
        Transform guides = Make("FightTutorial", hud).transform;
        start.FightTutorialList = new List<FightTutCtrl> { FightTut("FightTutMove", guides, null),
            FightTut("FightTutBomb", guides, start.mPlayerBombBtn), FightTut("FightTutRiskShot", guides, null),
            FightTut("FightTutAirBomb", guides, start.mNormalBombBtn) };
        start.firstBeShootTutorial = FightTut("FirstShieldTut", guides, null);
        start.showStageTalk1TutorialList = new List<FightTutCtrl>();
        for (int i = 0; i < 4; i++) start.showStageTalk1TutorialList.Add(FightTut("ShowStageTalk" + i, guides, null));
        start.showStageUseBombTut = FightTut("ShowStageUseBombTut", guides, start.mPlayerBombBtn);
    }

    // A fight guide: the girl's words (a click on them moves on), then, where it has one, a marker over the button
    // to press. Hidden until started; the words are scene text (placeholders here).
    static FightTutCtrl FightTut(string name, Transform parent, GameObject press)
    {
        FightTutCtrl tut = Make(name, parent, typeof(FightTutCtrl)).GetComponent<FightTutCtrl>();
        tut.m_pTutGirlAndMsgNodeRoot = Make("GirlAndMsg", tut.transform);
        tut.m_TypewriterEffect = Make("Msg", tut.m_pTutGirlAndMsgNodeRoot.transform, typeof(UILabel), typeof(TypewriterEffect)).GetComponent<TypewriterEffect>();
        Button("NextButton", tut.m_pTutGirlAndMsgNodeRoot.transform, tut.gameObject, "UIClick");
        tut.m_pClickOnObj = Make("ClickOn", tut.transform);
        UpgradeTutNodeMSG words = Make("Node0", tut.transform, typeof(UpgradeTutNodeMSG)).GetComponent<UpgradeTutNodeMSG>();
        words.m_TutWord = name;
        tut.m_TutNodes = new UpgradeTutNodeBase[] { words };
        if (press != null)
        {
            UpgradeTutNodeWaitUI wait = Make("Node1", tut.transform, typeof(UpgradeTutNodeWaitUI)).GetComponent<UpgradeTutNodeWaitUI>();
            wait.m_WaitUIClickObj = Make(name + "Press", press.transform);
            tut.m_TutNodes = new UpgradeTutNodeBase[] { words, wait };
        }
        tut.gameObject.SetActive(false);
        return tut;
    }

    // A revive choice: the plane's sprite, its power and price labels.
    static GameObject ChoicePlaneObject(string name, Transform parent, ChoicePlane.EM_LeftOrRight side)
    {
        ChoicePlane choice = Make(name, parent, typeof(ChoicePlane)).GetComponent<ChoicePlane>();
        choice._LeftOrRight = side;
        Widgets(choice);
        return choice.gameObject;
    }

    // A button that sends its click to the target's handler.
    static GameObject Button(string name, Transform parent, GameObject target, string function)
    {
        UIButtonMessage message = Make(name, parent, typeof(UIButton), typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function;
        return message.gameObject;
    }

    // A slider 200 wide (its foreground's length) that a drag along it moves.
    static UISlider Slider(string name, Transform parent)
    {
        UISlider slider = Make(name, parent, typeof(UISlider), typeof(BoxCollider)).GetComponent<UISlider>();
        slider.foreground = Make("Foreground", slider.transform, typeof(UISprite)).transform;
        slider.foreground.localScale = new Vector3(200f, 20f, 1f);
        return slider;
    }

    // The component's unset inspector widgets and objects, each a child named after its field.
    static void Widgets(Component owner)
    {
        foreach (var field in owner.GetType().GetFields())
        {
            Type type = field.FieldType;
            if (field.GetValue(owner) != null || type == typeof(Transform)
                || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) continue;
            GameObject child = Make(field.Name, owner.transform);
            field.SetValue(owner, type == typeof(GameObject) ? (object)child : child.AddComponent(type));
        }
    }
}
