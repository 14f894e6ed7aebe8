// In game, part 1: the game scene as the lobby's warp start opens it; the plane, shots, bombs, items, damage, the sweep
// bonus, parts drops and carried items.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : InGameTest
{
    // Story stage 1 (carried: what the lobby's store leaves in the inventory before the start).
    static GameObject StartGame(System.Action carried = null)
    {
        GameObject plane = StartStage(1, carried);
        // The table's enemy waves are kept out: these tests place their own enemies.
        SpawnEnemyMgr.Get.enabled = false;
        return plane;
    }

    // An enemy as the spawner sets one up: its table row gives HP, score and loot slots (no gem or item roll here,
    // so a slot drops a core).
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
        enemy.GetComponent<RewardInfo>().lootCount = ability.LootCount;
        return enemy;
    }

    [Fact]
    public void ThePlaneOfTheChosenShipEntersAndFires()
    {
        GameObject plane = StartGame();
        Engine.RunFor(3f);
        Assert.NotNull(plane);
        Assert.Equal(Global.PlayerInfo.CurrentMainShip.Detail.PlaneType, plane.GetComponent<PlayerBehavior>().planeType);
        Assert.Null(plane.transform.parent);
        Assert.Equal(Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail, plane.GetComponentInChildren<Weapon>().CurrentWeaponInfo);
        // The wingmen's guns (the first wingman's rockets) fire their missiles too.
        Assert.Equal(2, plane.GetComponentsInChildren<WeaponChild>().Length);
        Assert.Contains(Object.FindObjectsOfType<GuidedBullet>(), m => m.gameObject.activeInHierarchy);
    }

    // A guest game (the login's guest button, no access token): the guest ship flies and fires; its pause has no hangar.
    [Fact]
    public void AGuestGamesPlaneFightsAndItsPauseHasNoHangar()
    {
        StartGuestGame();
        Assert.True(RunUntil(() => Object.FindObjectsOfType<MissileBullet>().Any(b => b.name.StartsWith("PlayerBullet")), 5f));
        Typed("key Escape");
        Assert.False(GameObject.FindWithTag("PausePanel").transform.FindChild("Button_Hangar").gameObject.activeSelf);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ThePlaneIsHeldByItsEntryThenFollowsADrag()
    {
        GameObject plane = StartGame();
        Engine.RunFor(0.5f);
        Assert.NotNull(plane.transform.parent);
        Assert.True(RunUntil(() => plane.transform.parent == null, 1f));
        Engine.Step();

        Vector3 start = plane.transform.position;
        Typed("touch 100 100 150 130");
        float speed = SetupDataInfo.Get.GetSpeed();
        Assert.Equal(start.x + 50f * speed, plane.transform.position.x, 2);   // the portrait screen: one to one
        Assert.Equal(start.z + 30f * speed, plane.transform.position.z, 2);
    }

    [Fact]
    public void AShotTakesTheTableDamageAndAKillAddsScoreAndCombo()
    {
        GameObject plane = StartGame(() => Global.PlayerInfo.CurrentSub = null);   // no wingman: the main shot hits first
        Engine.RunFor(1.5f);
        int damage = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail.BulletDamage;
        GameObject enemy = Enemy(201, plane.transform.position + new Vector3(0f, 0f, 300f));
        DamageInfo hp = enemy.GetComponent<DamageInfo>();
        Engine.Step();
        long score = Global.PlayerInfo.GameInfo.CurrentScore;
        int maxHp = hp.MaxHp, combo = Global.PlayerInfo.GameInfo.Combo;
        Assert.True(RunUntil(() => hp.CurrentHp < maxHp, 2f));
        Assert.Equal(maxHp - damage, hp.CurrentHp);
        Assert.True(RunUntil(() => hp.CurrentHp <= 0, 5f));
        Engine.Step();
        Assert.Equal(score + 100, Global.PlayerInfo.GameInfo.CurrentScore);
        Assert.Equal(combo + 1, Global.PlayerInfo.GameInfo.Combo);

        // It drops a core; flying onto it adds the core item's value.
        ItemBehavior core = Object.FindObjectsOfType<ItemBehavior>().Single(i => i.gameObject.activeInHierarchy);
        int cores = Global.PlayerInfo.GameInfo.TakeCore;
        FlyOnto(plane, core.gameObject);
        Assert.Equal(cores + QGameDataMgr.Get.FindInGameItemData((int)INGAME_ITEM_ID.Core).IntValue, Global.PlayerInfo.GameInfo.TakeCore);
        // The HUD reads them.
        Assert.Contains("UIScoreView [tk2dTextMesh, UIScoreView] @0,0,0 \"" + (score + 100) + "\"", Typed("tree UIRoot/MainUICamera/Stretch/HUD/UIScoreView"));
        Assert.Contains("CoreLabel [tk2dTextMesh] @0,0,0 \"" + Global.PlayerInfo.GameInfo.TakeCore + "\"", Typed("tree UIRoot/MainUICamera/Stretch/HUD/UICoreView"));
        Assert.Contains("ComboNumber [tk2dTextMesh] @0,0,0 \"" + (combo + 1) + "\"", Typed("tree UIRoot/MainUICamera/Stretch/HUD/ComboUI"));
    }

    [Fact]
    public void AnEnemyCloseByTurnsTheMainShotIntoTheStrongerRiskShot()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        QDataUpGradeWeapon weapon = Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail;
        MAIN_PLANE_TYPE type = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.PlaneType;
        int riskBonus = QGameDataMgr.Get.FindPlaneAbilityData(type).RiskShotDamage + QGameDataMgr.Get.FindUpgradeAbilityData(type, Global.PlayerInfo.GameInfo.CurrentMainShip.Ability.Detail.PartsLevel).AddRiskDamage;
        int riskDamage = weapon.BulletDamage + (int)(weapon.BulletDamage * riskBonus * 0.01f);
        // Narrow, off the add-shots' paths, and deep enough that no shot steps over it.
        GameObject enemy = Enemy(201, plane.transform.position + new Vector3(0f, 0f, 120f));
        enemy.GetComponent<BoxCollider>().size = new Vector3(20f, 20f, 100f);
        Engine.Step();
        enemy.GetComponent<DamageInfo>().MaxHp = 1000;
        Assert.True(RunUntil(() => plane.GetComponent<WeaponEquip>().RiskShot, 1f));
        Assert.Equal(Weapon.WEAPON_ATTACK_TYPE.RiskShot, plane.GetComponentInChildren<Weapon>().WeaponAttackType);
        Engine.RunFor(0.3f);

        DamageInfo hp = enemy.GetComponent<DamageInfo>();
        int last = hp.CurrentHp;
        Assert.True(RunUntil(() => hp.CurrentHp < last, 2f));
        Assert.Equal(last - riskDamage, hp.CurrentHp);
    }

    [Fact]
    public void AnAddShotTakesItsTableDamage()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        MainShipInfo ship = Global.PlayerInfo.GameInfo.CurrentMainShip;
        int damage = QGameDataMgr.Get.FindWeaponAddShotData(ship.Id, ship.Weapon.Detail.PartsLevel).ShotDamage;
        // Off the main shot's line, in the right-hand side shot's path.
        GameObject enemy = Enemy(201, plane.transform.position + new Vector3(60f, 0f, 300f));
        enemy.GetComponent<BoxCollider>().size = new Vector3(40f, 40f, 40f);
        DamageInfo hp = enemy.GetComponent<DamageInfo>();
        Engine.Step();
        int maxHp = hp.MaxHp;
        Assert.True(RunUntil(() => hp.CurrentHp < maxHp, 2f));
        Assert.Equal(maxHp - damage, hp.CurrentHp);
    }

    [Fact]
    public void AFullGaugeFiresThePlanesBombOnEnemiesAndTheirShots()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        PlayerBombInfo gauge = plane.GetComponent<PlayerBombInfo>();
        gauge.Increase(gauge.maxBombPoint);
        Assert.True(gauge.IsFull);
        GameObject enemy = Enemy(201, plane.transform.position + new Vector3(-200f, 0f, 500f));
        GameObject shot = Scenes.Make("EnemyShot", null, typeof(SphereCollider), typeof(DamageInfo), typeof(MissileBullet));
        shot.tag = "EnemyBullet";
        shot.GetComponent<MissileBullet>().m_speed = 0f;
        shot.transform.position = new Vector3(200f, 0f, 300f);
        int kills = Global.PlayerInfo.GameInfo.Kill;
        Engine.Step();

        UICamera.Notify(GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/DaZhao"), "OnClick", null);
        Engine.Run(3);
        Assert.True(shot == null);
        Assert.True(enemy == null);
        Assert.Equal(kills + 1, Global.PlayerInfo.GameInfo.Kill);
        Assert.Equal(0, gauge.Current);
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.RiskShield));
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

        GameObject button = GameObject.Find("UIRoot/MainUICamera/Stretch/HUD/Anchor -Bottom/AirBomb");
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
        Assert.Equal(0, Global.PlayerInfo.GameInfo.GetSlowChance());
        Assert.False(button.GetComponent<AHNormalBoom>().m_bLockNormalBoomClick);
        Assert.StartsWith("The item could not be bought.", GameObject.Find("UIRoot/MainUICamera/CommonPanel/CommonMessageBox/EmptyMessageBox/Message").GetComponent<UILabel>().text);
    }

    [Fact]
    public void APickedUpItemAppliesItsEffectUntilItsTimeEnds()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        float time = QGameDataMgr.Get.FindInGameItemData((int)INGAME_ITEM_ID.DoubleScore).BuffTime * 0.001f;
        GameObject item = TakeItem(plane, INGAME_ITEM_ID.DoubleScore);
        Assert.True(item == null);
        Assert.True(Global.PlayerInfo.GameInfo.IsActive(LootItemType.DoubleScore));

        Engine.RunFor(time - 0.5f);
        Assert.True(Global.PlayerInfo.GameInfo.IsActive(LootItemType.DoubleScore));
        Engine.RunFor(1f);
        Assert.False(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.DoubleScore));
        Assert.False(Global.PlayerInfo.GameInfo.IsActive(LootItemType.DoubleScore));
    }

    // A dropped item, which the player flies onto once it can be taken.
    static GameObject TakeItem(GameObject plane, INGAME_ITEM_ID id)
    {
        GameObject item = RewardInfo.CreateItem(plane.transform.position + new Vector3(0f, 0f, 100f), id);
        FlyOnto(plane, item);
        return item;
    }

    static void FlyOnto(GameObject plane, GameObject item)
    {
        Engine.RunFor(0.8f);
        Vector3 back = plane.transform.position;
        plane.transform.position = item.transform.position;
        Engine.Run(2);
        plane.transform.position = back;
        Engine.Step();
    }

    // An enemy shot flying down at the plane, with the damage of the enemy's table row.
    static int EnemyShot(GameObject plane, int enemyId)
    {
        int damage = QGameDataMgr.Get.FindEnemyAbilityData(enemyId).Attack;
        GameObject shot = EnemyShotAt(plane, damage);
        Engine.RunFor(1f);
        Assert.True(shot == null);
        return damage;
    }

    [Fact]
    public void AnEnemyShotTakesThePlanesHpAndAShieldStopsIt()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        // The warp start's beam keeps the plane safe while it lasts.
        Assert.True(RunUntil(() => !BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.StreamMode), 10f));
        DamageInfo hp = plane.GetComponent<DamageInfo>();
        int full = hp.CurrentHp, saveShields = Global.PlayerInfo.GameInfo.SaveShieldChance;
        Assert.True(saveShields > 0);
        Global.PlayerInfo.GameInfo.Combo = 5;

        // The first hit spends a carried save shield instead of HP.
        EnemyShot(plane, 201);
        Assert.Equal(full, hp.CurrentHp);
        Assert.Equal(saveShields - 1, Global.PlayerInfo.GameInfo.SaveShieldChance);
        Engine.RunFor(2f);

        Assert.Equal(full - EnemyShot(plane, 201), hp.CurrentHp);
        Assert.Equal(0, Global.PlayerInfo.GameInfo.Combo);
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.BeHurt_Shield));

        // Once the hit's own safety time is over, a shield item keeps the next shot off.
        Engine.RunFor(2f);
        TakeItem(plane, INGAME_ITEM_ID.Shield);
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.ItemShield));
        int left = hp.CurrentHp;
        EnemyShot(plane, 201);
        Assert.Equal(left, hp.CurrentHp);
    }

    // The table's first wave: when its last enemy falls, the sweep bonus of three times an enemy's score.
    [Fact]
    public void DestroyingAWholeTableWaveGivesTheSweepBonus()
    {
        StartGame();
        SpawnEnemyMgr.Get.enabled = true;
        QDataEnemyAppear row = QGameDataMgr.Get.FindEnemyAppearData(1, ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0);
        int count = row.Enemy.Count(id => id != 0), score = QGameDataMgr.Get.FindEnemyAbilityData(row.Enemy[0]).Score;
        System.Func<EnemyBaseBehavior[]> wave = () => Object.FindObjectsOfType<EnemyBaseBehavior>().Where(e => e.gameObject.activeInHierarchy).ToArray();
        Assert.True(RunUntil(() => wave().Length == count, 5f));
        EnemyBaseBehavior[] enemies = wave();
        Assert.All(enemies, e => Assert.Equal(count, e.GetEnemyMaxCount()));
        foreach (EnemyBaseBehavior e in enemies.Skip(1)) FinishingShot(e.gameObject);
        Engine.Run(2);
        Assert.Equal(0, Global.PlayerInfo.GameInfo.AllKillCount);
        long before = Global.PlayerInfo.GameInfo.CurrentScore;
        FinishingShot(enemies[0].gameObject);
        Engine.Run(2);
        Assert.Equal(1, Global.PlayerInfo.GameInfo.AllKillCount);
        Assert.Equal(score * 3, SpawnEnemyMgr.Get.SweepMgr.TotalScoreBonus);
        Assert.Equal(before + score + score * 3, Global.PlayerInfo.GameInfo.CurrentScore);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    // A power-up switches the main weapon to the next level's row.
    [Fact]
    public void APowerUpItemRaisesTheMainWeaponToTheNextLevel()
    {
        GameObject plane = StartGame();
        Engine.RunFor(1.5f);
        MainShipInfo ship = Global.PlayerInfo.GameInfo.CurrentMainShip;
        int level = ship.Weapon.Detail.PartsLevel, next = Global.PlayerInfo.GameInfo.NextWeaponId;
        Assert.NotEqual(ship.Weapon.Id, next);
        TakeItem(plane, INGAME_ITEM_ID.PowerUp);
        Assert.Equal(next, ship.Weapon.Id);
        Assert.Equal(level + 1, ship.Weapon.Detail.PartsLevel);
        Assert.Equal(ship.Weapon.Detail, plane.GetComponentInChildren<Weapon>().CurrentWeaponInfo);
    }

    // A magnet the lobby's store left in the inventory is active from the start, with the store table's range.
    [Fact]
    public void TheCarriedMagnetWidensTheRangeItemsFlyToThePlaneFrom()
    {
        GameObject plane = StartGame(() => Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, 1));
        Engine.RunFor(1.5f);
        float range = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange).Value;
        Assert.Equal(range, Global.PlayerInfo.GameInfo.MagneticRange);
        Assert.True(BuffInfo.HasBuff(plane, BuffInfo.Buff_Type.Magnetic));

        // A core the plane comes within the carried range of (beyond the default one) flies onto it.
        int cores = Global.PlayerInfo.GameInfo.TakeCore;
        GameObject core = RewardInfo.CreateItem(plane.transform.position + new Vector3(0f, 0f, 300f), INGAME_ITEM_ID.Core);
        Engine.RunFor(0.8f);
        Assert.True(core != null);
        plane.transform.position = core.transform.position + new Vector3(0f, 0f, -(range + 60f) / 2f);
        Assert.True(RunUntil(() => core == null, 0.5f));
        Assert.Equal(cores + QGameDataMgr.Get.FindInGameItemData((int)INGAME_ITEM_ID.Core).IntValue, Global.PlayerInfo.GameInfo.TakeCore);
    }

    // A killed boss drops the part its stage names; picked up, it goes to the game's loot list.
    [Fact]
    public void ABossDropsTheStagesPartWhichGoesToTheLootList()
    {
        StartGame();
        SpawnEnemyMgr.Get.enabled = true;
        // The server's start reply names the parts each boss of a stage drops (the offline reply names none).
        PartsDropMgr drops = Global.PlayerInfo.GameInfo.PartsDropMgr;
        for (int key = 1; key <= 2; key++)
            drops.PartsDropDictionary[key] = new PartsDropList { StageID = key, PartsIDs = new System.Collections.Generic.List<int> { 100101 } };
        BossAttackBehavior boss = null;
        Assert.True(RunUntil(() => (boss = Object.FindObjectsOfType<BossAttackBehavior>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.IsBossWarState())) != null, 15f));
        FinishingShot(boss.gameObject);
        PartsBehavior part = null;
        Assert.True(RunUntil(() => (part = Object.FindObjectsOfType<PartsBehavior>().FirstOrDefault(b => b.gameObject.activeInHierarchy)) != null, 3f));
        Assert.Equal(100101, part.PartsID);
        // The plane flies onto the part where it appears, before it drifts up past the plane's reach.
        GameObject plane = GameObject.FindWithTag("Player");
        plane.transform.position = part.transform.position;
        Engine.Run(2);
        Assert.Equal(1, Global.PlayerInfo.GameInfo.GetTakePartsList()["100101"]);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    // Boss stunner and hyper booster the lobby's store left in the inventory are active from the start; the stunner's
    // button comes with the boss, and a click with a full bomb gauge stuns the boss for the store table's time.
    [Fact]
    public void TheCarriedBossStunnerStunsTheBossForTheTablesTime()
    {
        GameObject plane = StartGame(() =>
        {
            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, 1);
            Global.PlayerInfo.Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, 1);
        });
        Assert.True(Global.PlayerInfo.GameInfo.IsActive(STOREITEM_VALUETYPE.BossStunner));
        Assert.True(Global.PlayerInfo.GameInfo.IsActive(STOREITEM_VALUETYPE.HyperBooster));
        SpawnEnemyMgr.Get.enabled = true;
        GameObject button = GameObject.Find("BossStunnerPanel").transform.FindChild("BossStunnerButton").gameObject;
        Assert.False(button.activeInHierarchy);
        BossAttackBehavior boss = StageBoss();
        Assert.True(RunUntil(() => button.activeInHierarchy, 1f));

        PlayerBombInfo bomb = plane.GetComponent<PlayerBombInfo>();
        bomb.Increase(bomb.maxBombPoint);
        UICamera.Notify(button, "OnClick", null);
        Engine.Step();
        Assert.True(BuffInfo.HasBuff(boss.gameObject, BuffInfo.Buff_Type.Stun));
        Assert.Equal(1, Global.PlayerInfo.GameInfo.UseBossStunner);
        Assert.True(bomb.Current < bomb.maxBombPoint / 2);   // spent (a hit of the same frame may add its point)
        Assert.False(button.activeInHierarchy);
        float time = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner).Value * 0.001f;
        Engine.RunFor(time - 0.3f);
        Assert.True(BuffInfo.HasBuff(boss.gameObject, BuffInfo.Buff_Type.Stun));
        Engine.RunFor(0.6f);
        Assert.False(BuffInfo.HasBuff(boss.gameObject, BuffInfo.Buff_Type.Stun));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }
}
