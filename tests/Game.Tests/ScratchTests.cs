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
        for (int i = 0; i < 200; i++) { Engine.Step(); var sb = Object.FindObjectsOfType<PlayerSubBullet>(); lines.Add((sb.Length > 0 ? sb[sb.Length-1].transform.position + " " + sb[sb.Length-1].gameObject.activeInHierarchy + " " + sb[sb.Length-1].dir + " " + sb[sb.Length-1].name + " sp " + sb[sb.Length-1].m_speed + " en " + sb[sb.Length-1].enabled + " sdt " + Time.smoothDeltaTime + " par " + sb[sb.Length-1].transform.parent: "") + " " + sb.Length + " " + Object.FindObjectsOfType<MissileBullet>().Length + " " + plane.transform.position); }
        Log.AddRange(lines);
        System.IO.File.WriteAllLines("/tmp/scratch.log", Log);
    }
}
