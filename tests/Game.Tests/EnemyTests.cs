// In game, part 2: enemy waves from the appear tables, bosses and their skills, stage progression, hunting mode,
// stream mode, the background and the boss music.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : InGameTest
{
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
        StartStage();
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
    public void EachEnemyFiresAtItsOwnTableShotSpeedWhenAnotherKindHasCome()
    {
        StartStage();
        // The first row's enemies (201) and then the second row's (301), of another shot speed, share the missile.
        float first = QGameDataMgr.Get.FindEnemyAbilityData(201).ShotSpeed;
        Assert.NotEqual(first, QGameDataMgr.Get.FindEnemyAbilityData(301).ShotSpeed);
        Assert.True(RunUntil(() => Enemies().Any(e => e.GetEnemyPrefabNum() == 301), 10f));
        Assert.True(RunUntil(() => Object.FindObjectsOfType<EnemyMissileBehavior>().Any(m => m.gameObject.activeInHierarchy && m.curSpeed == first), 5f));
    }

    [Fact]
    public void TheStagesChampThenItsBossComeWithTheirTableHpAndTheBossFiresItsSkill()
    {
        StartStage();
        Assert.True(RunUntil(() => Boss() != null, 10f));
        Assert.Contains(Boss().BossAbility.BossID, QGameDataMgr.Get.FindBossAppearData(1).Champ);
        Assert.Equal(Boss().BossAbility.HP, Boss().GetComponent<DamageInfo>().MaxHp);
        BossAttackBehavior boss = StageBoss();
        Assert.Contains(boss.BossAbility.BossID, QGameDataMgr.Get.FindBossAppearData(2).Boss);
        Assert.Equal(boss.BossAbility.HP, boss.GetComponent<DamageInfo>().MaxHp);
        Assert.StartsWith("Boss" + boss.BossAbility.BossType + "(Clone)", boss.name);
        // Its coming shows the banner with the stage and the boss's name.
        Assert.Equal("Stage 1", GameObject.Find("HUD/BossAppearUI/StageLabel").GetComponent<UILabel>().text);
        Assert.Equal(boss.BossAbility.BossName + " Lv." + boss.BossAbility.Level, GameObject.Find("HUD/BossAppearUI/BossLabel").GetComponent<UILabel>().text);

        // Once it has flown in, the HP gauge shows it in the table's number of lines, and its table skill fires: a spread of bullets carrying the skill's damage.
        Assert.True(RunUntil(() => boss.IsBossWarState(), 10f));
        Assert.Equal(boss.BossAbility.BossName + " Lv " + boss.BossAbility.Level, GameObject.Find("BossHPGaugeBar/BossHPPanel/BossInfoLabel").GetComponent<UILabel>().text);
        Assert.Equal("X" + QGameDataMgr.Get.FindBossHPLineCount(boss.BossAbility.Level).ModeNormal, GameObject.Find("BossHPGaugeBar/BossHPPanel/LineCountLabel").GetComponent<UILabel>().text);
        QDataBossSkill skill = QGameDataMgr.Get.FindBossSkillData(boss.BossAbility.SkillIDs[0]);
        Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("EnemyBullet").Any(b => b.name.StartsWith("BossBullet")), 10f));
        GameObject[] shots = GameObject.FindGameObjectsWithTag("EnemyBullet").Where(b => b.name.StartsWith("BossBullet")).ToArray();
        Assert.Equal((skill.BulletCount - 1) / 2 * 2 + 1, shots.Length);
        Assert.All(shots, s => Assert.Equal(skill.Damage, s.GetComponent<DamageInfo>().damage));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void DestroyingTheBossEndsItsStageAndTheWavesGoOn()
    {
        StartStage();
        BossAttackBehavior boss = StageBoss();
        BossSpawner spawner = GameObject.Find("BossSpawner").GetComponent<BossSpawner>();
        Assert.True(spawner.Appeared);
        long score = Global.PlayerInfo.GameInfo.CurrentScore;
        int bonus = SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingScore(boss.Score * 2);

        FinishingShot(boss.gameObject);
        Assert.True(RunUntil(() => !spawner.Appeared, 15f));

        Assert.True(Global.PlayerInfo.GameInfo.IsWinPass);
        Assert.Equal(bonus.ToString(), GameObject.Find("IngameStageBonus/BonusText").GetComponent<tk2dTextMesh>().text);
        Assert.True(Global.PlayerInfo.GameInfo.CurrentScore >= score + bonus);
        Assert.Equal(3, spawner.get_data_index());
        // The waves go on from the next stage's rows.
        Assert.True(RunUntil(() => Enemies().Any(e => e.GetEnemySpawnID() > 6), 5f));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    [Fact]
    public void HuntingModeReadsTheHellTables()
    {
        StartStage(2);
        Assert.Equal((int)MODE_LEVEL_TYPE.HELL, SetupDataInfo.Get.ModeLevel);

        // The hunt opens with the heavy gunner of the hell boss table, at the difficulty's low skill level.
        Assert.True(RunUntil(() => Boss() != null, 5f));
        BossAttackBehavior boss = Boss();
        int low = Global.PlayerInfo.GetDic_NewHunttingModeAbilityContent(Global.PlayerInfo.NewHunttingMode_Difficulty).BigBossSkillLowLv;
        Assert.Equal(100600 + low, boss.BossAbility.BossID);
        Assert.NotNull(boss.GetComponent<BossHeavyGunnerBehavior>());
        Assert.Equal(QGameDataMgr.Get.FindBossAbilityData(100600 + low).HP, boss.GetComponent<DamageInfo>().MaxHp);
        Assert.NotEqual(QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eBossAbility).Count, QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eHellBossAbility).Count);

        // Once it is down, the waves come from the hell appear table with the hell enemies' HP.
        Assert.True(RunUntil(() => boss.IsBossWarState(), 10f));
        FinishingShot(boss.gameObject);
        Assert.True(RunUntil(() => Enemies().Length > 0, 20f));
        QDataEnemyAppear row = QGameDataMgr.Get.FindEnemyAppearData(1, ENEMY_APPEAR_TABLE_TYPE.EnemyAppearHell);
        EnemyBaseBehavior enemy = Enemies()[0];
        Assert.Equal(row.Enemy[0], enemy.GetEnemyPrefabNum());
        Assert.Equal(QGameDataMgr.Get.FindEnemyAbilityData(row.Enemy[0]).HP, enemy.GetComponent<DamageInfo>().MaxHp);
        Assert.Equal(((QDataEnemyAbility)QGameDataMgr.Get.FindData(GAME_DATA_TYPE.eHellEnemyAbility, row.Enemy[0])).HP, enemy.GetComponent<DamageInfo>().MaxHp);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void StreamModeKeepsThePlaneSafeAndDestroysWhatItTouches()
    {
        GameObject plane = StartStage();
        Engine.RunFor(1f);
        DamageInfo hp = plane.GetComponent<DamageInfo>();
        int full = hp.CurrentHp;

        // The warp start's beam: the plane rides it untouchable until it fades.
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.StreamMode));
        GameObject bullet = Scenes.Make("EnemyShot", null, typeof(SphereCollider), typeof(DamageInfo), typeof(MissileBullet));
        bullet.tag = "EnemyBullet";
        bullet.GetComponent<SphereCollider>().isTrigger = true;
        bullet.GetComponent<DamageInfo>().damage = 50;
        bullet.GetComponent<MissileBullet>().m_speed = 0f;
        bullet.transform.position = plane.transform.position;
        Engine.Run(3);
        Assert.Equal(full, hp.CurrentHp);
        Object.Destroy(bullet);

        // The plane's own stream mode: enemy fire stops and the sweep destroys an enemy it meets, for the kill.
        Assert.True(RunUntil(() => Enemies().Length > 0, 5f));
        BackGroundControlMgr.Get.StartStreamMode(false);
        Assert.True(Global.PlayerInfo.GameInfo.IsStreamMode);
        Assert.False(Global.PlayerInfo.GameInfo.EnemyShotBullet);
        EnemyBaseBehavior enemy = Enemies()[0];
        int kills = Global.PlayerInfo.GameInfo.Kill;
        // Held in the plane's way (its own course would take it elsewhere).
        Assert.True(RunUntil(() =>
        {
            if (enemy == null || !enemy.gameObject.activeInHierarchy) return true;
            enemy.transform.position = plane.transform.position + new Vector3(0f, 0f, 100f);
            return false;
        }, 1f));
        Assert.Equal(kills + 1, Global.PlayerInfo.GameInfo.Kill);
        Assert.Equal(full, hp.CurrentHp);

        // It ends by itself once the ride is over.
        BackGroundControlMgr.Get.streamGround.FadeOut();
        Assert.True(RunUntil(() => !Global.PlayerInfo.GameInfo.IsStreamMode, 3f));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheBackgroundScrollsUnderTheWarpStartsBeam()
    {
        StartStage();
        Engine.RunFor(1f);
        BackGroundControlMgr bg = BackGroundControlMgr.Get;
        Assert.True(bg.streamGround.gameObject.activeInHierarchy);
        Transform first = bg.background.transform.GetChild(0);
        float z = first.position.z;
        Engine.Step();
        Assert.True(first.position.z < z);
        // The beam goes out by itself after its ride.
        Assert.True(RunUntil(() => !bg.streamGround.gameObject.activeInHierarchy, 8f));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    static bool Playing(string clip)
    {
        return Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
    }

    [Fact]
    public void TheBossBringsItsMusicWhenTheSettingsAllowMusic()
    {
        StartStage();
        SetupDataInfo.Get.SetBGM(false);
        try
        {
            Assert.True(RunUntil(() => Boss() != null, 10f));
            Engine.RunFor(2.5f);
            Assert.False(Playing("BossBgm"));
            // Turned back on in the settings, the music resumes with the boss track.
            SetupDataInfo.Get.SetBGM(true);
            Engine.Step();
            Assert.True(Playing("BossBgm"));
        }
        finally { SetupDataInfo.Get.SetBGM(true); }
    }
}
