/*
 * Guest login button that allows at most five plays per calendar day, counted in a JSON record
 * stored through DataSerializeMgr, then loads the main game scene.
 */
using UnityEngine;

public class GuestLoginEventHandler : MonoBehaviour {
	public CommonMessageBox	sysMsg = null;
	
	void OnEnable(){
	}

	void OnClick()
	{
        // 게스트 로그인 테스트 처리
        Global.AccountInfo.AccessToken = null;
        Global.PlayerInfo.GameInfo = null;
        GuestGameData userData;
        System.String jsonFormat = DataSerializeMgr.GetString("GuestGameData", string.Empty);
        if( string.IsNullOrEmpty(jsonFormat) )
        {
            userData = new GuestGameData() {lastPlayed=System.DateTime.Now };
        }
        else
        {
            userData = LitJson.JsonMapper.ToObject<GuestGameData>(jsonFormat);
        }

        // The counter resets when the stored date isn't today; for example, yesterday's record
        // with countPlayed 5 becomes 0 and allows play.
        if( userData.lastPlayed.Date != System.DateTime.Today.Date )
        {
            userData.countPlayed = 0;
            userData.lastPlayed = System.DateTime.Now;
        }

        // The limit is enforced only when sysMsg is assigned; without it, play continues and the
        // count keeps rising.
        if ( userData.countPlayed >= 5	&&
		     sysMsg 					)
        {
            sysMsg.SendMsg(eMessage.MSG_LoginGuestMassage,
                CommonMessageBox.MessageType.Message_OK, null );
            return;
        }
        
        // The play is counted and saved before the scene starts loading.
        userData.countPlayed++;
        DataSerializeMgr.SetString("GuestGameData", LitJson.JsonMapper.ToJson(userData));
		
		GameObject loadingObj = GameObject.Find("UILoadingView");
		// If no UILoadingView is in the scene, the scene is loaded directly with LoadLevel.
		UILoadingView script = loadingObj != null ? loadingObj.GetComponent<UILoadingView>() : null;
		if ( script != null )
		{
			script.LoadingPop("MainGameScene");
		}else{
	        Application.LoadLevel("MainGameScene");
	   	}
	}
}
