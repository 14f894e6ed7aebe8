/*
 * Button handler on the lobby warp mode panel. A click dispatches, through SendMessage on the same
 * GameObject, the method named by eventHandle: a warp start, a normal start or a back action. The
 * request object must be supplied through SetREQ_START first, because both start handlers fill it
 * in and pass it to the network helper.
 */
using UnityEngine;

public class LobbyWarpModeEventHandler : MonoBehaviour 
{
	public enum WarpEvent
	{
		OnWarpStart,
		OnNormalStart,
		OnBack	
	}
	
	REQ_START_V31 reqStart;	
	public WarpEvent eventHandle;
	
	public void SetREQ_START( REQ_START_V31 data )
	{
		this.reqStart = data;	
	}
	
	void OnClick()
	{
		// The enum member names match the handler methods below. Renaming either side stops
		// dispatch without an error, because DontRequireReceiver silences a missing receiver.
		SendMessage(eventHandle.ToString(), SendMessageOptions.DontRequireReceiver );
	}

	void OnWarpStart()
	{		
		// Mode is copied before the rest-time check, so the request carries it even when warp is
		// refused.
		reqStart.mode = SetupDataInfo.Get.ModeLevel;
		if( Global.UtilFunction.IsWarpRestTime() == true )
		{
			CommonMessageBox.Get.SendMsg( eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.Message_OK , null);
			return;
		}
		
		// The warp flag is 1 here with the best stage attached, and OnNormalStart sends it as 0.
		reqStart.warp = 1;
		reqStart.warpstage = Global.UtilFunction.GetBestWarpStage();
		
		Debug.Log("WarpStage : " + reqStart.warpstage);
		
		QUseNetworkHelper.Get.SendWarpCheckStart(reqStart);
	}
	
	void OnNormalStart()
	{
		reqStart.warp = 0;
		QUseNetworkHelper.Get.SendStart(reqStart);	
		
		// After a normal start, the loading popup is shown if found and the warp mode panel is
		// hidden.
		GameObject LoadingView = Global.UtilFunction.GetChild_AtLobby( "UILoadingView" );
		
		if( null != LoadingView )
		{
			UILoadingView script = LoadingView.GetComponent<UILoadingView>();
			if( null != script )
			{
				script.LoadingPop( string.Empty );	
			}
		}
		
		GameObject EventHandler = Global.UtilFunction.GetChild_AtLobby( "LobbyWarpModePanel" );	
		if( EventHandler != null)
		{			
			NGUITools.SetActive( EventHandler, false );			
		}
	}
	
	void OnBack()
	{
		GameObject EventHandler = Global.UtilFunction.GetChild_AtLobby( "LobbyWarpModePanel" );	
		if( EventHandler != null)
		{			
			NGUITools.SetActive( EventHandler, false );			
		}
	}
	
}
