// The host's MainGameScene: the objects the in-game code finds by name or tag, with the scene's own components,
// and the prefabs the code spawns from inspector fields, built from the project's components under an inactive
// "Prefabs" root (art left blank).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainGame()
    {
        GameObject cam = Make("MainCamera", null, typeof(Camera), typeof(QBgm));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 1000f, 0f);
        cam.GetComponent<QBgm>().m_audioClip = new AudioClip { name = "MainGameBgm" };
        Transform prefabs = Prefabs();
        Make("ObjectPool", null, typeof(SpawnPool));
        Preloader preloader = Make("preloader", null, typeof(Preloader)).GetComponent<Preloader>();
        FillPreloader(preloader, prefabs);

        // SpawnEnemyMgr first: GameController's Awake reads SpawnEnemyMgr.Get.
        GameObject spawner = Make("SpawnEnemyMgr", null, typeof(SpawnEnemyMgr), typeof(EnemySweep));
        spawner.GetComponent<SpawnEnemyMgr>().SweepMgr = spawner.GetComponent<EnemySweep>();
        spawner.GetComponent<SpawnEnemyMgr>().AddShorkMissileCount = new[] { 1, 2, 3 };
        var points = new List<string> { "AppearPoint", "AppearPointOnBoss", "BezierMax", "BezierMin", "BezierCenter" };
        for (int i = 1; i <= 5; i++) points.Add("SpawnTop" + i);
        for (int i = 1; i <= 4; i++) { points.Add("SpawnLeft" + i); points.Add("SpawnRight" + i); }
        for (int i = 1; i <= 32; i++) points.Add(string.Format("DisappearPos{0:00}", i));
        foreach (string p in points) Make(p, spawner.transform).transform.position = new Vector3(0f, 0f, 700f);
        // BossSpawner before GameController: its Start counts the boss rows that GameController's warp restore checks.
        GameObject boss = Make("BossSpawner", null, typeof(BossSpawner));
        boss.tag = "BossSpawner";
        Make("GameController", null, typeof(GameController));
        Make("PlayerSpawnPos", null).transform.position = new Vector3(0f, 0f, -300f);
        PlayerControlMgr players = Make("PlayerControlMgr", null, typeof(PlayerControlMgr)).GetComponent<PlayerControlMgr>();
        // The demonstration stage's planes come from ShowStageManager's Start, before the HUD's Starts look for the plane
        // (wired in BuildMainGameResult).
        Make("ShowStageManager", null, typeof(ShowStageManager));
        players.playerPrefabList = new List<GameObject>();
        // The plane's bomb: an explosion that hits the enemies and clears the enemy shots around the plane.
        GameObject bomb = Make("PlayerBomb", prefabs, typeof(DamageInfo), typeof(InstantBombDamage), typeof(PlayerBombExplosion));
        bomb.GetComponent<InstantBombDamage>().radius = 1000f;
        foreach (MAIN_PLANE_TYPE type in Enum.GetValues(typeof(MAIN_PLANE_TYPE)))
            players.playerPrefabList.Add(PlayerPlane(type, prefabs, bomb));

        Transform ui = Make("UIRoot", null).transform;
        Transform uiCam = Make("MainUICamera", ui, typeof(Camera)).transform;
        Transform hud = Make("HUD", Make("Stretch", uiCam).transform).transform;
        Make("IngameWarpStartPanel", hud, typeof(WarpStartPanelHandler));
        // The running score (a text mesh on its own object), the Core taken and the combo (text meshes on named children).
        Make("UIScoreView", hud, typeof(tk2dTextMesh), typeof(UIScoreView));
        Make("CoreLabel", Make("UICoreView", hud, typeof(UICoreView)).transform, typeof(tk2dTextMesh));
        Make("ComboNumber", Make("ComboUI", hud, typeof(UIPanel), typeof(ComboUI)).transform, typeof(tk2dTextMesh));
        GameObject common = Make("CommonPanel", uiCam);
        common.tag = "CommonPanel";
        MessageBox(common.transform);
        Make("UseNetworkHelper", null, typeof(QUseNetworkHelper));

        // The bomb buttons at the bottom of the HUD: the plane's super bomb (DaZhao, with DaZhaoMgr and the slow-time
        // panel it can switch to) and the air bomb, with their counters and buy panels.
        Transform bottom = Make("Anchor -Bottom", hud).transform;
        GameObject daZhaoObj = Make("DaZhao", bottom, typeof(PlayerBombEventHandler), typeof(DaZhaoMgr));
        PlayerBombEventHandler daZhao = daZhaoObj.GetComponent<PlayerBombEventHandler>();
        daZhao.CountDown_Num = Make("CountDown_Num", daZhao.transform, typeof(UILabel)).GetComponent<UILabel>();
        daZhao.HasCount = Make("HasCount", daZhao.transform, typeof(UILabel)).GetComponent<UILabel>();
        daZhao.m_pDaZhaodisableImg = Make("DisableImg", daZhao.transform);
        daZhao.m_pDaZhaoEnableHintImgRoot = Make("EnableHint", daZhao.transform);
        daZhao.Panel_BuyBomb = Make("Panel_BuyBomb", daZhao.transform);
        ItemEventHandler slow = Make("ItemEventPanel", bottom, typeof(ItemEventHandler)).GetComponent<ItemEventHandler>();
        slow.Slow_Button = Make("Slow_Button", slow.transform, typeof(UIButton));
        slow.Slow_Count = Make("Slow_Count", slow.transform);
        Make("SlowTimeCount", slow.Slow_Count.transform, typeof(UISlicedSprite));
        Make("SlowRemainTime", slow.Slow_Count.transform, typeof(UIFilledSprite));
        daZhaoObj.GetComponent<DaZhaoMgr>().BombButton = daZhaoObj;
        daZhaoObj.GetComponent<DaZhaoMgr>().ItemEventPanel = slow.gameObject;
        AHNormalBoom airBomb = Make("AirBomb", bottom, typeof(AHNormalBoom)).GetComponent<AHNormalBoom>();
        airBomb.CountDown_Num = Make("CountDown_Num", airBomb.transform, typeof(UILabel)).GetComponent<UILabel>();
        airBomb.HasCount = Make("HasCount", airBomb.transform, typeof(UILabel)).GetComponent<UILabel>();
        airBomb.m_pDaZhaoDisableImg = Make("DisableImg", airBomb.transform);
        airBomb.Panel_Buy = Make("Panel_Buy", airBomb.transform);
        BuildMainGameEnemies();
        BuildMainGameResult();
        BossStunnerHud(hud);
    }

    // The carried boss stunner's HUD part: its gauge (shown when a boss appears) fills over the item's cool time,
    // then its button shows while the boss fights.
    static void BossStunnerHud(Transform hud)
    {
        BossSpawner spawner = GameObject.Find("BossSpawner").GetComponent<BossSpawner>();
        GameObject panel = Make("BossStunnerPanel", hud, typeof(BossStunnerPanel));
        BossStunGauge gauge = Make("BossStunnerGauge", panel.transform, typeof(BossStunGauge)).GetComponent<BossStunGauge>();
        gauge.slider = Make("Slider", gauge.transform, typeof(UISlider)).GetComponent<UISlider>();
        gauge.slider.foreground = Make("Foreground", gauge.slider.transform, typeof(UISlicedSprite)).transform;
        BossStunnerButton button = Make("BossStunnerButton", panel.transform, typeof(BossStunnerButton)).GetComponent<BossStunnerButton>();
        gauge.spawner = button.spawner = spawner;
        gauge.stunnerButton = button.gameObject;
        button.gauge = gauge;
        gauge.gameObject.SetActive(false);
        button.gameObject.SetActive(false);
    }

    // A player plane prefab: the plane's own components as PlayerControlMgr, PlayerDirection and InputController find them.
    static GameObject PlayerPlane(MAIN_PLANE_TYPE type, Transform prefabs, GameObject bomb)
    {
        GameObject plane = Make("Player_" + type, prefabs, typeof(BoxCollider), typeof(Rigidbody), typeof(DamageInfo),
            typeof(PlayerBehavior), typeof(PlayerDirection), typeof(PlayerDamageHandler), typeof(WeaponEquip), typeof(SubWeaponEquip),
            typeof(InputController), typeof(PlayerBomb), typeof(PlayerBombInfo));
        plane.tag = "Player";
        plane.GetComponent<BoxCollider>().isTrigger = true;
        plane.GetComponent<BoxCollider>().size = new Vector3(40f, 40f, 40f);
        plane.GetComponent<DamageInfo>().isPlayer = true;
        plane.GetComponent<DamageInfo>().maxHp = 100;
        plane.GetComponent<PlayerBehavior>().planeType = type;
        PlayerBomb bombs = plane.GetComponent<PlayerBomb>();
        bombs.bombEffect = bombs.bombLazer = bombs.bombClaymore = bomb;
        WeaponEquip weapons = plane.GetComponent<WeaponEquip>();
        weapons.WeaponObject = Make("Weapon", prefabs, typeof(Weapon));
        weapons.WeaponPos = Make("WeaponPos", plane.transform).transform;
        weapons.WeaponPos.localPosition = new Vector3(0f, 0f, 30f);
        // The risk area: enemies and their shots inside it switch the main weapon to the risk shot (the
        // table's radius is in the plane model's units, a hundredth of the field's).
        GameObject risk = Make("RiskArea", plane.transform, typeof(SphereCollider), typeof(RiskArea));
        risk.GetComponent<SphereCollider>().isTrigger = true;
        risk.transform.localScale = new Vector3(100f, 100f, 100f);
        SubWeaponEquip subWeapons = plane.GetComponent<SubWeaponEquip>();
        subWeapons.GunPos = Make("GunPos", plane.transform).transform;
        subWeapons.SubGunPos = new Transform[4];
        for (int i = 0; i < 4; i++) subWeapons.SubGunPos[i] = Make("SubGunPos" + i, plane.transform).transform;
        subWeapons.Bullet = Bullet("SubBullet", prefabs, typeof(PlayerSubBullet));
        return plane;
    }

    // A player bullet (tag Missile, as enemies take hits from): flies along its dir and carries its damage.
    static GameObject Bullet(string name, Transform prefabs, Type kind)
    {
        GameObject bullet = Make(name, prefabs, typeof(SphereCollider), typeof(Rigidbody), typeof(DamageInfo), kind);
        bullet.tag = "Missile";
        bullet.GetComponent<SphereCollider>().isTrigger = true;
        Make("Sprite", bullet.transform, typeof(tk2dSprite));
        if (bullet.GetComponent<MissileBullet>() != null) bullet.GetComponent<MissileBullet>().m_speed = 1500f;
        if (bullet.GetComponent<PlayerSubBullet>() == null) return bullet;
        var visuals = new GameObject[4];
        for (int i = 0; i < 4; i++) visuals[i] = Make(name + "Visual" + i, prefabs);
        bullet.GetComponent<PlayerSubBullet>().BulletVisual = visuals;
        return bullet;
    }

    // The preloader's prefabs the player side spawns: bullets, items, parts, the entry and damage animations, the
    // sounds it plays; the effects are blank objects. Enemy, boss and boss-skill prefabs are the enemy side's.
    static void FillPreloader(Preloader p, Transform prefabs)
    {
        p.playerBullet = Bullet("PlayerBullet", prefabs, typeof(MissileBullet));
        p.superShotBullet = Bullet("SuperShotBullet", prefabs, typeof(MissileBullet));
        p.InGameText = Make("InGameText", prefabs);
        Make("Text", p.InGameText.transform, typeof(tk2dTextMesh));
        foreach (string item in new[] { "Zem1", "Zem2", "Zem3", "Zem4", "Core", "SuperShot", "DoubleCore", "PowerUp", "RecoveryHp",
            "ChargeBp", "DoubleScore", "Shield", "CallBombard", "ScoreBronze", "ScoreSilver", "ScoreGold" })
        {
            GameObject go = Make(item, prefabs, typeof(SphereCollider), typeof(ItemBehavior));
            go.GetComponent<SphereCollider>().isTrigger = true;
            go.GetComponent<SphereCollider>().radius = 20f;
            typeof(Preloader).GetField(item).SetValue(p, go);
        }
        // The parts a boss drops, one prefab per grade.
        foreach (string grade in new[] { "R", "S", "A", "B" })
        {
            GameObject go = Make(grade + "Rank_PartsObject", prefabs, typeof(SphereCollider), typeof(PartsBehavior));
            go.GetComponent<SphereCollider>().isTrigger = true;
            go.GetComponent<SphereCollider>().radius = 20f;
            typeof(Preloader).GetField(go.name).SetValue(p, go);
        }
        foreach (string anim in new[] { "PlayerAppearanceAnimation", "PlayerDamagedAnimation" })
        {
            GameObject go = Make(anim, prefabs, typeof(Animation));
            go.GetComponent<Animation>().clip = new AnimationClip { name = anim };
            typeof(Preloader).GetField(anim).SetValue(p, go);
        }
        // The sounds the code plays from the preloader: each an AudioSource with a blank clip.
        foreach (string sound in new[] { "RiskShotFireSound", "SuperShotFireSound", "GhostModeEnterSound", "PlayerHitSound", "ShieldNoDamageSound", "TimeShiftSound" })
        {
            GameObject go = Make(sound, prefabs, typeof(AudioSource));
            go.GetComponent<AudioSource>().clip = new AudioClip { name = sound };
            typeof(Preloader).GetField(sound).SetValue(p, go);
        }
        WingGuns(p, prefabs);
        foreach (var field in typeof(Preloader).GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(p) == null && !field.Name.StartsWith("Hyper")
                && !field.Name.StartsWith("m_") && !field.Name.StartsWith("Stream"))
                field.SetValue(p, Make(field.Name, prefabs));
    }
}
