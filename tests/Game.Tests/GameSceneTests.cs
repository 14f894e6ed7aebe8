// In game, part 1: the game scene as the lobby's warp start opens it; the plane, shots, bombs, items, damage.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
    static void StartGame()
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.PlayerInfo.nCurrentSelectStoryStageID = 1;
        QUseNetworkHelper.Get.SendWarpCheckStart(new REQ_START_V31 { mode = SetupDataInfo.Get.ModeLevel, warp = 1, warpstage = 1,
            main = Global.PlayerInfo.MainShipIdx, sub = Global.PlayerInfo.SubShipIdx });
        Engine.Step();
    }

    [Fact]
    public void PlaneIsCreatedForTheChosenShip()
    {
        StartGame();
        Engine.RunFor(3f);
        System.IO.File.WriteAllLines("/tmp/game10.log", Log);
        GameObject plane = GameObject.FindWithTag("Player");
        Assert.NotNull(plane);
    }
}
