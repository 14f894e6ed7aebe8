// In game, part 1: the game scene as the lobby's warp start opens it; the plane, shots, bombs, items, damage.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
    // The offline login, then the warp start of story stage 1 as the lobby sends it; it loads MainGameScene.
    static GameObject StartGame()
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.PlayerInfo.nCurrentSelectStoryStageID = 1;
        QUseNetworkHelper.Get.SendWarpCheckStart(new REQ_START_V31 { mode = SetupDataInfo.Get.ModeLevel, warp = 1, warpstage = 1,
            main = Global.PlayerInfo.MainShipIdx, sub = Global.PlayerInfo.SubShipIdx });
        Engine.Run(2);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
        return GameObject.FindWithTag("Player");
    }

    // An enemy as the spawner sets one up: its table row gives HP and score.
    static GameObject Enemy(int enemyId, Vector3 pos)
    {
        GameObject enemy = Scenes.Make("Enemy", null, typeof(BoxCollider), typeof(Rigidbody), typeof(DamageInfo), typeof(EnemyInfo),
            typeof(RewardInfo), typeof(EnemyBehavior), typeof(EnemyDamageHandler));
        enemy.tag = "Enemy";
        enemy.transform.position = pos;
        enemy.GetComponent<BoxCollider>().isTrigger = true;
        enemy.GetComponent<EnemyDamageHandler>().targetRenderers = new Renderer[0];
        enemy.GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 80f);
        QDataEnemyAbility ability = QGameDataMgr.Get.FindEnemyAbilityData(enemyId);
        enemy.GetComponent<EnemyInfo>().EnemyAbility = ability;
        enemy.GetComponent<RewardInfo>().Score = enemy.GetComponent<RewardInfo>().OriginScore = ability.Score;
        return enemy;
    }

    [Fact]
    public void ThePlaneOfTheChosenShipEntersAndFires()
    {
        GameObject plane = StartGame();
        Engine.RunFor(3f);
        System.IO.File.WriteAllLines("/tmp/game10.log", Log);
        Assert.NotNull(plane);
        Assert.Equal(Global.PlayerInfo.CurrentMainShip.Detail.PlaneType, plane.GetComponent<PlayerBehavior>().planeType);
        Assert.Null(plane.transform.parent);
        Assert.Equal(Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail, plane.GetComponentInChildren<Weapon>().CurrentWeaponInfo);
    }

    [Fact]
    public void AShotTakesTheTableDamageAndAKillAddsScoreAndCombo()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        int damage = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail.BulletDamage;
        GameObject enemy = Enemy(201, plane.transform.position + new Vector3(0f, 0f, 300f));
        DamageInfo hp = enemy.GetComponent<DamageInfo>();
        Engine.Step();
        long score = Global.PlayerInfo.GameInfo.CurrentScore;
        int maxHp = hp.MaxHp, combo = Global.PlayerInfo.GameInfo.Combo;
        Assert.True(RunUntil(() => hp.CurrentHp < maxHp, 2f));
        System.IO.File.WriteAllLines("/tmp/game10.log", Log);
        Assert.Equal(maxHp - damage, hp.CurrentHp);
        Assert.True(RunUntil(() => hp.CurrentHp <= 0, 5f));
        Engine.Step();
        Assert.Equal(score + 100, Global.PlayerInfo.GameInfo.CurrentScore);
        Assert.Equal(combo + 1, Global.PlayerInfo.GameInfo.Combo);
    }

    [Fact]
    public void TheAirBombClearsEnemyBulletsAndSpendsStockThenAsksToBuy()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        Global.PlayerInfo.GameInfo.SetSlowChance(1);
        GameObject shot = Scenes.Make("EnemyShot", null, typeof(SphereCollider), typeof(DamageInfo), typeof(MissileBullet));
        shot.tag = "EnemyBullet";
        shot.transform.position = new Vector3(200f, 0f, 400f);
        shot.GetComponent<MissileBullet>().m_speed = 0f;
        Engine.Step();

        GameObject button = GameObject.Find("UIRoot/MainUICamera/Stretch/AirBomb");
        UICamera.Notify(button, "OnClick", null);
        Engine.Step();
        Assert.True(shot == null || !shot.activeInHierarchy);
        Assert.Equal(0, Global.PlayerInfo.GameInfo.GetSlowChance());
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.RiskShield));
        Assert.Contains(Object.FindObjectsOfType<ItemBehavior>(), i => i.gameObject.activeInHierarchy);

        // None left: after the cooldown a click asks the SDK, which answers unpaid, and no bomb is given.
        Engine.RunFor(10.5f);
        UICamera.Notify(button, "OnClick", null);
        Engine.Run(3);
        System.IO.File.WriteAllLines("/tmp/game10.log", Log);
        Assert.Equal(0, Global.PlayerInfo.GameInfo.GetSlowChance());
        Assert.False(button.GetComponent<AHNormalBoom>().m_bLockNormalBoomClick);
        Assert.StartsWith("The item could not be bought.", GameObject.Find("UIRoot/MainUICamera/CommonPanel/CommonMessageBox/EmptyMessageBox/Message").GetComponent<UILabel>().text);
    }
}
