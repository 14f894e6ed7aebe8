/*
 * A lobby start button with three states, each choosing its own click action and click sound.
 * StartEvent checks the current main and sub ships and builds a REQ_START_V31 request. It hands
 * the request to the mode-select panel, or straight to ChooseGameStart when that panel is missing.
 * ChooseGameStart fills in mode fields and calls ShowWarpUI. ShowWarpUI either opens the warp-mode
 * panel with the request or shows the loading view and sends the start request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventStartAndReady : MonoBehaviour
{
    //-----------------------------
    public CommonMessageBox MessageBox;

    /// <summary>
    /// Receives OnTabChangeRequest messages to switch lobby tabs; it may be left unassigned and is
    /// checked before each send.
    /// </summary>
    public GameObject TopMenu;

    public AudioClip StartAudioClip;

    public AudioClip ReadyAudioClip;

    public AudioClip DisseminationClip;

    public storyintroctrl m_storyintroctrl;

    public enum BtnState
    {
       eStart, //开始
       eReady, //整备
       eDissemination, //播领
    }

    /// <summary>
    /// Decides what OnClick does. Setting it through SetBtnState keeps the click sound matched to
    /// the state.
    /// </summary>
    public BtnState ButtonState;

	// Use this for initialization
	void Start () 
    {
        
	}

    private int StarCount = 0;

    void Update()
    {
        if (Global.PlayerInfo.GameTicket.Quantity != StarCount)
        {
            StarCount = Global.PlayerInfo.GameTicket.Quantity;
        }
    }

    /// <summary>
    /// Sets the button sprite, records the state and picks that state's clip for UIButtonSound.
    /// eStart also hides the stage-select UI.
    /// </summary>
    public void SetBtnState(BtnState state)
    {
        UIButton uibtn = gameObject.GetComponent<UIButton>();
        UISprite tar = (UISprite)uibtn.tweenTarget.GetComponent<UISprite>();
        UIButtonSound buttonSound = gameObject.GetComponent<UIButtonSound>();
        AudioClip sendAudioClip = null;

        switch (state)
        {
            case BtnState.eStart:
                m_storyintroctrl.ShowSelectStageUI(false);
                tar.spriteName = "gushimoshi";
                sendAudioClip = StartAudioClip;
                break;
            case BtnState.eReady:
                tar.spriteName = "gushimoshi";
                sendAudioClip = ReadyAudioClip;
                break;
            case BtnState.eDissemination:
                tar.spriteName = "gushimoshi";
                sendAudioClip = DisseminationClip;
                break;
        }
        ButtonState = state;

        // A null clip for the new state leaves the previous sound on the button.
        if (null != sendAudioClip)
        {
            buttonSound.audioClip = sendAudioClip;
        }
       
    }

    /// <summary>
    /// eStart and eReady hand off to storyintroctrl. eDissemination switches the top menu to the
    /// store tab and then fires the lobby tutorial hook.
    /// </summary>
    void OnClick()
    {
        switch (ButtonState)
        {
            case BtnState.eStart:
                m_storyintroctrl.OnStoryReadyClick();
                break;
            case BtnState.eReady:
                m_storyintroctrl.StartCurrentStageCG_Play();
                break;
            case BtnState.eDissemination:
               DisseminationEvent();
                // The tutorial hook is optional and is invoked only when something is subscribed.
                if (Global.OnLobbyTutorialEvent != null)
                    Global.OnLobbyTutorialEvent();
                break;
        }
    }

    void ReadyEvent()
    {
        if(TopMenu)
            TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Hanger);
    }

    /// <summary>
    /// Relies on the TopMenu object handling OnTabChangeRequest; the Unity null check skips the
    /// send when none is assigned.
    /// </summary>
    void DisseminationEvent()
    {
        if(TopMenu)
            TopMenu.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Store);
    }

    /// <summary>
    /// Returns false without sending anything when a start is already pending, player data is
    /// missing, or the chosen main or equipped sub is locked. Returns true once the request is
    /// passed on to the mode-selection step.
    /// </summary>
    public bool StartEvent()
    {
        // While WaitNetworkMgr is still holding a REQ_START, a second start is refused.
        if (WaitNetworkMgr.Get.GetKey() == "REQ_START")
        {
            return false;
        }
        PlayerInfo info = Global.PlayerInfo;
        if (info == null)
        {
            return false;
        }

        // The favorite first main ship becomes the current ship before the checks below, so those
        // checks read that ship.
        Global.PlayerInfo.MainShipIdx = Global.PlayerInfo.GetFavorFirstMainshipIdx();

        if (Global.PlayerInfo.CurrentMainShip == null)
        {
            return false;
        }

        if (info.CurrentMainShip.IsLocked)
        {
            // A locked main ship shows message 42 in the message box, if that row exists, and
            // aborts the start.
            QDataMessage Result = QGameDataMgr.Get.FindMessage(42);
            if (Result != null)
            {
                MessageBox.SendMsg(Result.Context, CommonMessageBox.MessageType.Message_NON);
            }
            return false;
        }

        REQ_START_V31 data = new REQ_START_V31();
        data.accesstoken = Global.AccountInfo.AccessToken;
        data.userid = Global.PlayerInfo.UserID;
        data.main = Global.PlayerInfo.CurrentMainShip.Idx;
        data.sub = 0;
        // data.sub stays 0 unless there is an equipped sub. Copying the equipped index first means
        // CurrentSub reflects that sub for the lock check.
        Global.PlayerInfo.SubShipIdx = Global.PlayerInfo.SubShipIdx_Equip;
        if (Global.PlayerInfo.CurrentSub != null)
        {
            if (Global.PlayerInfo.CurrentSub.IsLocked)
            {
                QDataMessage Result = QGameDataMgr.Get.FindMessage(42);
                if (Result != null)
                {
                    MessageBox.SendMsg(Result.Context, CommonMessageBox.MessageType.Message_NON);
                }
                return false;
            }
            data.sub = Global.PlayerInfo.CurrentSub.Idx;
        }


        ChooseGameModeLevel(data);
        return true;
    }


    /// <summary>
    /// Shows the mode-select panel with the request when both the panel and its SelectModeLevel
    /// component exist. Otherwise it logs and continues straight into ChooseGameStart with whatever
    /// mode is already set.
    /// </summary>
    void ChooseGameModeLevel(REQ_START_V31 data)
    {
        GameObject Result = Global.UtilFunction.GetChild_AtLobby("SelectModeLevelPanel");
        if (Result != (GameObject)null)
        {
            SelectModeLevel SelectML = Result.GetComponent<SelectModeLevel>();
            if (SelectML != (SelectModeLevel)null)
            {
                SelectML.ShowSelectModeLevelPanel(data);
            }
            else
            {
                Debug.Log("Not Found SelectModeLevelPanel.GetComponent<SelectModeLevel>");
                ChooseGameStart(data);
            }

        }
        else
        {
            Debug.Log("Not Found SelectModeLevelPanel ");
            ChooseGameStart(data);
        }

    }

    #region  Protocol_REQ_START

    public void SetRequestStartProtocol(REQ_START_V31 data)
    {
    }

    /// <summary>
    /// Copies the current mode from SetupDataInfo into the request. Mode value 2 also carries the
    /// player's current hell-mode level. Every listed mode then goes to ShowWarpUI.
    /// </summary>
    public void ChooseGameStart(REQ_START_V31 data)
    {
        data.mode = SetupDataInfo.Get.ModeLevel;
      
        if (data.mode == 2)
        {
            data.modelevel = Global.PlayerInfo.HellModeCurrentLevel;
        }
 
        //不要删掉 为以后拓展使用
        switch ((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
        {
            case MODE_LEVEL_TYPE.EASY:
                ShowWarpUI(data);
                break;
            case MODE_LEVEL_TYPE.NORMAL:
                ShowWarpUI(data);
                break;
            case MODE_LEVEL_TYPE.HELL:
                ShowWarpUI(data);
                break;
        }
    }
    #endregion

    /// <summary>
    /// When the player agreed to buy, finds the tagged bottom menu and fires its star-buy event;
    /// false or a missing menu does nothing.
    /// </summary>
    private void RecvBuyStar(bool isBuyStar)
    {
        if (isBuyStar == true)
        {
            GameObject tempObj = GameObject.FindWithTag("UI_CommonBottomMenu");
            if (tempObj != (GameObject)null)
            {
                CommonBottomMenu cmm = tempObj.GetComponent<CommonBottomMenu>();
                if (cmm != (CommonBottomMenu)null)
                {
                    cmm.OnClickEvent(CommonBottomMenu.EventType.Event_StarBuy);
                }
            }
        }
    }

    /// <summary>
    /// Starts an async scene load and polls it every 0.1 seconds until done, then logs completion.
    /// </summary>
    IEnumerator LoadScene(string scenename)
    {
        int i = 0;
        AsyncOperation async = Application.LoadLevelAsync(scenename);
		while (!async.isDone)
        {
            i++;
            i %= 5;
            yield return new WaitForSeconds(0.1f);
        }
        Debug.Log("Loading complete");
    }

    /// <summary>
    /// The warp panel is offered only with at least 2 tickets and a positive saved best-continue
    /// score. Example: 3 tickets and a score of 0 skip the panel, so loading shows and the request
    /// is sent at once.
    /// </summary>
    void ShowWarpUI(REQ_START_V31 data)
    {
        if (Global.PlayerInfo.GameTicket.Quantity >= 2 && Global.PlayerInfo.playerBestContinueInfo.score.GetSafty() > 0)
        {
            GameObject Result = Global.UtilFunction.GetChild_AtLobby("LobbyWarpModePanel");
            if (Result != (GameObject)null)
            {
            
                WarpModePanel m_WarpModePanel = Result.GetComponent<WarpModePanel>();
                if (m_WarpModePanel != (WarpModePanel)null)
                {
                    m_WarpModePanel.SetWarpModePanelData();
                }
                NGUITools.SetActive(Result, true);
                // Each warp-mode handler under the panel receives the same request object, so
                // whichever one the player uses sends it.
                LobbyWarpModeEventHandler[] items = Result.GetComponentsInChildren<LobbyWarpModeEventHandler>();
                foreach (LobbyWarpModeEventHandler Item in items)
                {
                    Item.SetREQ_START(data);
                }

            }
            else
            {
                // A missing warp panel falls back to sending the request directly, the same as
                // when the panel is not offered.
                ShowLoadingUI();
                QUseNetworkHelper.Get.SendStart(data);
            }
        }
        else
        {
            ShowLoadingUI();
            QUseNetworkHelper.Get.SendStart(data);
        }
    }

    public void ShowLoadingUI()
    {
        GameObject Result = Global.UtilFunction.GetChild_AtLobby("UILoadingView");
        if (null != Result)
        {
            UILoadingView gamePrepareView = Result.GetComponent<UILoadingView>();

            if (null != gamePrepareView)
            {
                gamePrepareView.LoadingPop("");
            }
        }
    }
}
