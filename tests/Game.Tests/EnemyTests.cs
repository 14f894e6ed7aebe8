// In game, part 2: enemy waves from the appear tables, bosses and their skills, stage progression, hunting mode,
// stream mode.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    // The offline login, then a start as the lobby sends it (story mode 1, hunting mode 2); it loads MainGameScene.
    static GameObject StartGame(int mode = 1)
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.PlayerInfo.nCurrentSelectStoryStageID = 1;
        Global.PlayerInfo.OnUpdateHurtRatio(Global.PlayerInfo.CurrentMainShip.Idx);
        QUseNetworkHelper.Get.SendWarpCheckStart(new REQ_START_V31 { mode = mode, warp = 1, warpstage = 1,
            main = Global.PlayerInfo.MainShipIdx, sub = Global.PlayerInfo.SubShipIdx });
        Engine.Run(2);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
        return GameObject.FindWithTag("Player");
    }

    static EnemyBaseBehavior[] Enemies()
    {
        return Object.FindObjectsOfType<EnemyBaseBehavior>().Where(e => e.gameObject.activeInHierarchy).ToArray();
    }

    static BossAttackBehavior Boss()
    {
        return Object.FindObjectsOfType<BossAttackBehavior>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheFirstRowSpawnsItsEnemiesAtItsTimeAndPlacesAndTheyFlyOnScreen()
    {
        StartGame();
        float start = Time.time;
        QDataEnemyAppear row = QGameDataMgr.Get.FindEnemyAppearData(1, ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0);
        Assert.True(RunUntil(() => Enemies().Length > 0, 5f));
        Assert.Equal(row.SpawnTime * 0.01f, Time.time - start, 1);

        // One enemy per filled slot of the top squadron, each at its own top spawn point, with its table row.
        EnemyBaseBehavior[] enemies = Enemies().OrderBy(e => e.transform.position.x).ToArray();
        Assert.Equal(row.Enemy.Count(id => id != 0), enemies.Length);
        Transform spawner = GameObject.Find("SpawnEnemyMgr").transform;
        for (int i = 0; i < enemies.Length; i++)
        {
            Assert.Equal(spawner.FindChild("SpawnTop" + (i + 1)).position, enemies[i].transform.position);
            Assert.Equal(row.Enemy[i], enemies[i].GetEnemyPrefabNum());
            Assert.Equal(QGameDataMgr.Get.FindEnemyAbilityData(row.Enemy[i]).HP, enemies[i].GetComponent<DamageInfo>().MaxHp);
        }

        // The move pattern brings them down from above the screen to their appear line.
        EnemyBaseBehavior first = enemies[0];
        Assert.True(first.transform.position.z > Global.WorldBound.worldBound.max.z);
        Assert.True(RunUntil(() => first.transform.position.z <= spawner.FindChild("AppearPoint").position.z + 1f, 3f));
        Assert.True(Global.UtilFunction.ContainsCamera(first.transform.position, 0f));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    [Fact]
    public void TheStagesBossComesWithItsTableHpAndFiresItsSkill()
    {
        StartGame();
        Assert.True(RunUntil(() => Boss() != null, 10f));
        BossAttackBehavior boss = Boss();
        QDataBossApper appear = QGameDataMgr.Get.FindBossAppearData(1);
        Assert.Contains(boss.BossAbility.BossID, appear.Boss);
        Assert.Equal(boss.BossAbility.HP, boss.GetComponent<DamageInfo>().MaxHp);
        Assert.StartsWith("Boss" + boss.BossAbility.BossType + "(Clone)", boss.name);

        // Once it has flown in, its table skill fires: a spread of bullets carrying the skill's damage.
        QDataBossSkill skill = QGameDataMgr.Get.FindBossSkillData(boss.BossAbility.SkillIDs[0]);
        Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("EnemyBullet").Any(b => b.name.StartsWith("BossBullet")), 10f));
        GameObject[] shots = GameObject.FindGameObjectsWithTag("EnemyBullet").Where(b => b.name.StartsWith("BossBullet")).ToArray();
        Assert.Equal((skill.BulletCount - 1) / 2 * 2 + 1, shots.Length);
        Assert.All(shots, s => Assert.Equal(skill.Damage, s.GetComponent<DamageInfo>().damage));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    [Fact]
    public void DestroyingTheBossEndsItsStageAndTheWavesGoOn()
    {
        StartGame();
        Assert.True(RunUntil(() => Boss() != null && Boss().IsBossWarState(), 15f));
        BossAttackBehavior boss = Boss();
        BossSpawner spawner = GameObject.Find("BossSpawner").GetComponent<BossSpawner>();
        Assert.True(spawner.Appeared);
        long score = Global.PlayerInfo.GameInfo.CurrentScore;
        int bonus = SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingScore(boss.Score * 2);

        // A player shot strong enough to finish it.
        GameObject shot = Scenes.Make("Shot", null, typeof(SphereCollider), typeof(Rigidbody), typeof(DamageInfo));
        shot.tag = "Missile";
        shot.GetComponent<SphereCollider>().isTrigger = true;
        shot.GetComponent<DamageInfo>().damage = boss.GetComponent<DamageInfo>().MaxHp;
        shot.transform.position = boss.transform.position;
        Assert.True(RunUntil(() => !spawner.Appeared, 15f));
        Object.Destroy(shot);

        Assert.True(Global.PlayerInfo.GameInfo.IsWinPass);
        Assert.Equal(bonus.ToString(), GameObject.Find("IngameStageBonus/BonusText").GetComponent<tk2dTextMesh>().text);
        Assert.True(Global.PlayerInfo.GameInfo.CurrentScore >= score + bonus);
        Assert.Equal(2, spawner.get_data_index());
        // The waves go on from the next stage's rows.
        Assert.True(RunUntil(() => Enemies().Any(e => e.GetEnemySpawnID() > 3), 5f));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }
}
