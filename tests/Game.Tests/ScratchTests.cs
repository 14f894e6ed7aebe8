using UnityEngine;
using Xunit;
public class ScratchTests : GameTest
{
    [Fact]
    public void Scratch()
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.PlayerInfo.nCurrentSelectStoryStageID = 1;
        QUseNetworkHelper.Get.SendWarpCheckStart(new REQ_START_V31 { mode = SetupDataInfo.Get.ModeLevel, warp = 1, warpstage = 1,
            main = Global.PlayerInfo.MainShipIdx, sub = Global.PlayerInfo.SubShipIdx });
        Engine.Run(2);
        GameObject plane = GameObject.FindWithTag("Player");
        var lines = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 60; i++) { Engine.Step(); lines.Add(Time.time + " " + plane.transform.parent + " " + plane.GetComponent<PlayerBombInfo>().EnableBomb); }
        Log.AddRange(lines);
        System.IO.File.WriteAllLines("/tmp/scratch.log", Log);
    }
}
