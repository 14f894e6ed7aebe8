// Shared set-up of the in-game tests: a game started as the lobby starts one, and the shots the tests fire.
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class InGameTest : GameTest
{
    // The offline login, then story stage 1 (mode 1) or a hunt (mode 2) as the lobby's warp start sends it, with the
    // stage's hurt ratio; it loads MainGameScene. setUp: what the lobby leaves on the player before the start.
    protected static GameObject StartStage(int mode = 1, System.Action setUp = null)
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.FavorDataMng.GetData();
        if (setUp != null) setUp();
        Global.PlayerInfo.nCurrentSelectStoryStageID = 1;
        SetupDataInfo.Get.ModeLevel = mode;
        Global.PlayerInfo.OnUpdateHurtRatio(Global.PlayerInfo.CurrentMainShip.Idx);
        QUseNetworkHelper.Get.SendWarpCheckStart(new REQ_START_V31 { mode = SetupDataInfo.Get.ModeLevel, warp = 1, warpstage = 1,
            main = Global.PlayerInfo.MainShipIdx, sub = Global.PlayerInfo.SubShipIdx });
        Engine.Run(2);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
        return GameObject.FindWithTag("Player");
    }

    // From the lobby as a player plays it: the offline login, the story map's first stage, its start button; it loads
    // MainGameScene. demoPlayed: whether the demonstration stage has been played (its intro pictures are seen).
    protected static void StartStoryFromLobby(bool demoPlayed)
    {
        PlayerInfo player = Global.PlayerInfo;
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = player.UserID = "test" });
        Global.FavorDataMng.GetData();
        player.isCompDemonstrationTut = demoPlayed;
        player.isCompDemonstrationTut_New = player.isCompUpgradeTutorial = true;
        Engine.LoadScene("RenewalLobbyScene");
        Engine.RunFor(1f);
        foreach (string button in new[] { "CommonTopMenuPrefab/ControlGrid/StoryModeButton", "PanelStoryRoot/story01/Checkbox",
            "PanelStoryRoot/m_StoryInfoMsgBox/Button_Start", "CommonTopMenuPrefab/StoreStartButton" })
            Typed("click " + button);
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene", 30f));
    }

    // A guest game as the login's guest button starts it (no access token), until its plane is there.
    protected static GameObject StartGuestGame()
    {
        Engine.LoadScene("LoginScene");
        Engine.Step();
        Typed("click UIRoot/Camera/GuestButton");
        Assert.True(RunUntil(() => GameObject.FindWithTag("Player") != null, 5f));
        return GameObject.FindWithTag("Player");
    }

    // An enemy shot (tag EnemyBullet) flying down at the plane with the given damage.
    protected static GameObject EnemyShotAt(GameObject plane, int damage)
    {
        GameObject shot = Scenes.Make("EnemyShot", null, typeof(SphereCollider), typeof(DamageInfo), typeof(MissileBullet));
        shot.tag = "EnemyBullet";
        shot.GetComponent<SphereCollider>().isTrigger = true;
        shot.GetComponent<SphereCollider>().radius = 10f;
        shot.transform.position = plane.transform.position + new Vector3(0f, 0f, 150f);
        shot.GetComponent<MissileBullet>().dir = new Vector3(0f, 0f, -1f);
        shot.GetComponent<MissileBullet>().m_speed = 300f;
        shot.GetComponent<DamageInfo>().damage = damage;
        return shot;
    }

    // A story stage's champ comes first: finished as it fights; then the stage's boss, returned once it fights.
    protected static BossAttackBehavior StageBoss()
    {
        BossAttackBehavior boss = null;
        System.Func<bool, bool> fighting = isBoss => (boss = Object.FindObjectsOfType<BossAttackBehavior>().FirstOrDefault(b =>
            b.gameObject.activeInHierarchy && b.IsBoss == isBoss && b.IsBossWarState())) != null;
        Assert.True(RunUntil(() => fighting(false), 15f));
        GameObject shot = FinishingShot(boss.gameObject);
        Assert.True(RunUntil(() => boss.GetComponent<DamageInfo>().CurrentHp <= 0, 1f));
        Object.Destroy(shot);
        Assert.True(RunUntil(() => fighting(true), 15f));
        return boss;
    }

    // A player shot (tag Missile) strong enough to finish the given target, where it is.
    protected static GameObject FinishingShot(GameObject target)
    {
        GameObject shot = Scenes.Make("Shot", null, typeof(SphereCollider), typeof(Rigidbody), typeof(DamageInfo));
        shot.tag = "Missile";
        shot.GetComponent<SphereCollider>().isTrigger = true;
        shot.GetComponent<DamageInfo>().damage = target.GetComponent<DamageInfo>().MaxHp;
        shot.transform.position = target.transform.position;
        return shot;
    }
}
