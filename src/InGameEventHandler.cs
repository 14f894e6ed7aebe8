/*
 * Handles the warp choice buttons after a run. OnClick forwards each click as a message named
 * after eventHandle, which reaches the matching handler on this object. The two start handlers
 * disable both buttons and ask the result panel to send its start packet. OnBack returns to the
 * result panel instead.
 */
using UnityEngine;

public class InGameEventHandler : MonoBehaviour {
	public enum InGameEvent{
		OnWarpStart,
		OnWarpCancle,
		OnBack,
	};

	public InGameEvent eventHandle;
	
	public UIButton normalStart;
    public UIButton warpStart;

    /// <summary>
    /// A ticket quantity of zero or less overrides isEnable and keeps both buttons off.
    /// </summary>
    public void SetButtonEnabled(bool isEnable)
    {
         warpStart.isEnabled = isEnable;
        normalStart.isEnabled = isEnable;

        if (Global.PlayerInfo.GameTicket.Quantity <= 0) {
            warpStart.isEnabled = false;
            normalStart.isEnabled = false;
        }
    }

    void OnClick() {

        // The enum member's name is used as the method name, so enum entries must match the
        // handler names; DontRequireReceiver suppresses the error when nothing matches.
        gameObject.SendMessage(eventHandle.ToString(), SendMessageOptions.DontRequireReceiver);
    }

    void OnWarpStart() {

        // Clicks are ignored while the button is disabled, so one request cannot be sent twice.
        if (false == warpStart.isEnabled) {
            return;
        }

        // Buttons are disabled before the rest-time check and enabled again if the warp is
        // refused.
        SetButtonEnabled(false);

        if (Global.UtilFunction.IsWarpRestTime())
        {
			CommonMessageBox.Get.SendMsg(eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.Message_OK, null);
            SetButtonEnabled(true);
            return;
        }
         
        // 패킷 보내기 
        ResultPanelHandler result_handler= Global.UtilFunction.GetChild_AtMainGame("IngameResultPanel").GetComponent<ResultPanelHandler>();
        if(null != result_handler) {
            // OnWarpStart passes true here, and OnWarpCancle passes false.
            result_handler.SendStartPacket(true);
        }        
      
    }

    void OnWarpCancle() {

        if (false == normalStart.isEnabled) {
            return;
        }
        SetButtonEnabled(false);

        // 패킷 보내기 
        ResultPanelHandler result_handler= Global.UtilFunction.GetChild_AtMainGame("IngameResultPanel").GetComponent<ResultPanelHandler>();
        if(null != result_handler) {
            result_handler.SendStartPacket(false);
        }

        // After the request, the cancel path also shows the loading view and hides the warp mode
        // panel.
        GameObject uiLoadingRoot = Global.UtilFunction.GetChild_AtMainGame("UILoadingView");
        if(null != uiLoadingRoot) {
            UILoadingView uiLoadingview = uiLoadingRoot.GetComponent<UILoadingView>();
            if(null != uiLoadingview) {
                uiLoadingview.LoadingPop(string.Empty);
            }
        }

        GameObject inGameWarpPanel = Global.UtilFunction.GetChild_AtMainGame("InGameWarpModePanel");
        if(null != inGameWarpPanel) {
            NGUITools.SetActive(inGameWarpPanel,false);
        }
        
    }

    void OnBack() {
		GameObject inGameWarpModePanel = Global.UtilFunction.GetChild_AtMainGame("InGameWarpModePanel");
        if (null != inGameWarpModePanel)
        {
            NGUITools.SetActive(inGameWarpModePanel, false);
        }

        ResultPanelHandler result_panel = Global.UtilFunction.GetChild_AtMainGame("IngameResultPanel").GetComponent<ResultPanelHandler>();
        if (null != result_panel)
        {
            // The whole result panel is activated first and its three sub-panels are then switched
            // off; the reverse order would let the recursive activation re-enable them.
            result_panel.gameObject.SetActiveRecursively(true);
            result_panel.WarpRefreshpanel.SetActiveRecursively(false);
            result_panel.GameOverPanel.SetActiveRecursively(false);
            result_panel.GetPartsPanel.SetActiveRecursively(false);

            result_panel.ResultButtonEnable(true);
        }
    }
}
