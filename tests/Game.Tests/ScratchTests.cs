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
        Engine.RunFor(1.5f);
        GameObject enemy = Scenes.Make("Enemy", null, typeof(BoxCollider), typeof(Rigidbody));
        enemy.tag = "Enemy"; enemy.GetComponent<BoxCollider>().isTrigger = true;
        enemy.transform.position = plane.transform.position + new Vector3(0f, 0f, 100f);
        var lines = new System.Collections.Generic.List<string>();
        var risk = plane.GetComponentInChildren<RiskArea>();
        for (int i = 0; i < 10; i++) { Engine.Step(); lines.Add(risk + " " + risk.IsInRisk + " " + risk.transform.lossyScale + " " + risk.GetComponent<SphereCollider>().radius + " " + risk.transform.position + " " + plane.GetComponent<WeaponEquip>().WeaponActive + " " + plane.GetComponent<WeaponEquip>().RiskShot); }
        Log.AddRange(lines);
        System.IO.File.WriteAllLines("/tmp/scratch.log", Log);
    }
}
