using UnityEngine;

public class GameInfoFactory {
    /// <summary>
    /// The tutorial scene wins first. Next, an empty access token means a guest run, and otherwise
    /// it is a normal stage run.
    /// </summary>
    public static GameInfo Create() {
        if (Application.loadedLevelName == "TutorialGameScene")
        {
            return createTutorialGame();
        }

        if (string.IsNullOrEmpty(Global.AccountInfo.AccessToken))
        {
            return createGuestGame();
        }

        return createStageGame();
    }

    private static GameInfo createTutorialGame() {
        Debug.Log("createTutorialGame");
        GameInfo gameInfo = new GameInfo();

        //튜토리얼은 앤젤로그렉 기본 무장
        gameInfo.CurrentMainShip = new MainShipInfo(PlayerInfoHelper.CreateMainShip(0, MAIN_PLANE_TYPE.SkyWing2, 1, 1, 1));
        Debug.Log("createTutorialGame : CurrentMainShip Set ");
        
        return gameInfo;
    }

    private static GameInfo createGuestGame() {
        Debug.Log("createGuestGame");
        GameInfo gameInfo = new GameInfo();

        // Unlike the tutorial, the guest ship is assigned directly without a copy.
        gameInfo.CurrentMainShip = PlayerInfoHelper.CreateMainShip(1, MAIN_PLANE_TYPE.Saver1, 1, 1, 1);
        // The guest plays the first stage's boss row with the guest ship as the player's current ship.
        Global.PlayerInfo.CurrentMainShip = gameInfo.CurrentMainShip;
        Global.PlayerInfo.playerBestContinueInfo.bossIndex.Set(Global.PlayerInfo.GetSpecialStageBossID(1));
        // The story mode's record holds the furthest stage's boss, as a login's InitWarpInfo sets it (a give-up reports it).
        Global.PlayerInfo.PlayerBestContinueInfoForMode[1].bossIndex.Set(Global.PlayerInfo.GetSpecialStageBossID(Global.PlayerInfo.nPassMaxStoryStageID));

        return gameInfo;
    }

    private static GameInfo createStageGame() { return new GameInfo(); }
}
