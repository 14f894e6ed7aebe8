// The host's MainGameScene, its enemy side: enemy and boss prefabs, background, stream mode, sound.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainGameEnemies()
    {
        Preloader preloader = GameObject.Find("preloader").GetComponent<Preloader>();
        Transform prefabs = Prefabs();
        GameObject missile = EnemyShot("EnemyMissile", prefabs, typeof(EnemyMissileBehavior));

        // The spawner's enemies: the preloader's riders and floating wrecks by enemy id, the other kinds from its fields.
        preloader.Rider = new GameObject[6];
        preloader.RocketRider = new GameObject[6];
        preloader.floating = new GameObject[3];
        for (int i = 0; i < 6; i++)
        {
            preloader.Rider[i] = EnemyPrefab("Rider" + i, prefabs, typeof(RiderBehavior), missile);
            preloader.RocketRider[i] = EnemyPrefab("RocketRider" + i, prefabs, typeof(RoketRiderBehavior), missile);
            Make("Enemy_B_Missile", preloader.RocketRider[i].transform);
        }
        for (int i = 0; i < 3; i++) preloader.floating[i] = EnemyPrefab("Floating" + i, prefabs, typeof(BrokenPlaneBehavior), missile);
        SpawnEnemyMgr spawner = GameObject.Find("SpawnEnemyMgr").GetComponent<SpawnEnemyMgr>();
        SpawnPoints(spawner.transform);
        var kinds = new Dictionary<string, Type> {
            { "GuardMachineObject", typeof(GuardMachineBehavior) }, { "BeamChaserObject", typeof(BeamChaserBehavior) },
            { "ShorkMissileObject", typeof(ShorkMissileBehavior) }, { "BonusMissileObject", typeof(BounsMissileBehavior) },
            { "PowerUpRiderObject", typeof(RiderBehavior) }, { "DronObject", typeof(DronBehavior) }, { "TurtleObject", typeof(TurtleBehavior) },
            { "SupplyShipObject", typeof(SupplyShipBehavior) }, { "EscortAObject", typeof(EscortABehavior) }, { "EscortBObject", typeof(EscortBBehavior) },
            { "EscortHObject", typeof(EscortHBehavior) }, { "KillerBObject", typeof(KillerBBehavior) }, { "HuntingCObject", typeof(HuntingCBehavior) } };
        foreach (var kind in kinds)
            typeof(SpawnEnemyMgr).GetField(kind.Key).SetValue(spawner, EnemyPrefab(kind.Key, prefabs, kind.Value, missile));
        // The rushing missile of the later stages shows its warning effect (blank) where it will pass.
        spawner.ShorkMissileObject.GetComponent<ShorkMissileBehavior>().DangerParticle = Make("DangerParticle", prefabs);

        // Bosses: BossObjectList is indexed by the table's BossType; each fires its skills from ShotPos1.
        BossSpawner bossSpawner = GameObject.Find("BossSpawner").GetComponent<BossSpawner>();
        Make("Spawn Position", bossSpawner.transform).transform.position = new Vector3(0f, 0f, 900f);
        Make("Appear Position", bossSpawner.transform).transform.position = new Vector3(0f, 0f, 400f);
        bossSpawner.WarningPos = Make("WarningPos", bossSpawner.transform).transform;
        bossSpawner.BossWarning = Make("BossWarning", prefabs);
        bossSpawner.HellStageMotion = StageInfoPanel();
        BossHud();
        for (int i = 0; i < 6; i++) bossSpawner.BossObjectList.Add(BossPrefab("Boss" + i, prefabs));
        // BossType 6: the hunting mode's heavy gunner.
        GameObject heavyGunner = BossPrefab("Boss6", prefabs);
        heavyGunner.AddComponent<BossHeavyGunnerBehavior>();
        bossSpawner.BossObjectList.Add(heavyGunner);
        GameObject bossShot = EnemyShot("BossBullet", prefabs, typeof(MissileBullet));
        bossShot.GetComponent<MissileBullet>().m_speed = 200f;
        // The boss skills the table's AttackType names (BossSkillFire spawns preloader.m_<Name>Skill): each prefab
        // carries its Boss<Name>Skill, whose bullet fields get the boss bullet and other fields a blank effect.
        foreach (var field in typeof(Preloader).GetFields())
        {
            if (!field.Name.StartsWith("m_") || !field.Name.EndsWith("Skill")) continue;
            Type skill = typeof(Preloader).Assembly.GetType("Boss" + field.Name.Substring(2));
            GameObject prefab = skill == null ? Make(field.Name, prefabs) : Make(field.Name, prefabs, skill);
            if (skill != null)
                foreach (var f in skill.GetFields())
                    if (f.FieldType == typeof(GameObject))
                        f.SetValue(prefab.GetComponent(skill), f.Name.Contains("Bullet") ? bossShot : Make(f.Name, prefabs));
            field.SetValue(preloader, prefab);
        }
        preloader.m_boss_movement = Make("BossMovement", prefabs, typeof(BossMovementHandler));

        // The background: the stage's scrolling planes and the stream-mode ground (the beam of the warp start and
        // the plane's stream mode), with the coin dropper it starts.
        BackGroundControlMgr bg = Make("BackGroundControlMgr", null, typeof(BackGroundControlMgr)).GetComponent<BackGroundControlMgr>();
        bg.background = Make("Background", null, typeof(BackgroundControllerExtend)).GetComponent<BackgroundControllerExtend>();
        bg.background.targetMaterial = new Material(Shader.Find("Diffuse"));
        bg.background.textures = new Texture[] { new Texture2D(), new Texture2D() };
        bg.background.spriteSize = new Vector2(720f, 1280f);
        bg.background.bgAttachList = new List<GameObject> { null, null };
        bg.background.bgRandomOption = new List<bool> { false, false };
        bg.background.transform.position = new Vector3(0f, -100f, 0f);
        bg.streamGround = Make("StreamGround", bg.transform, typeof(StreamModePlane)).GetComponent<StreamModePlane>();
        bg.streamGround.targetMaterial = new Material(Shader.Find("Diffuse"));
        bg.streamGround.lights = new List<GameObject> { Make("Light", bg.streamGround.transform) };
        bg.streamGround.gameObject.SetActive(false);
        Make("StreamModeCoinDroper", null, typeof(StreamModeCoinDroper));
        preloader.HyperBoosterEffect = Make("HyperBoosterEffect", prefabs);
        // The plane's stream-mode sweep: a wide trigger that destroys the enemies it touches (PlayerBehavior
        // turns it on with GameInfo.IsStreamMode).
        foreach (GameObject plane in GameObject.Find("PlayerControlMgr").GetComponent<PlayerControlMgr>().playerPrefabList)
        {
            GameObject sweep = Make("StreamModeCollider", plane.transform, typeof(SphereCollider), typeof(StreamModeBehavior));
            sweep.GetComponent<SphereCollider>().isTrigger = true;
            sweep.GetComponent<SphereCollider>().radius = 120f;
        }
    }

    // The HUD's stage number (and in hunting mode the scrolling hunt banner), which the parts drop reads at a boss kill.
    static GameObject StageInfoPanel()
    {
        Transform hud = GameObject.Find("MainUICamera").transform.FindChild("Stretch/HUD");
        HUDStageInfoHandler stage = Make("StageInfoPanel", hud, typeof(HUDStageInfoHandler)).GetComponent<HUDStageInfoHandler>();
        Transform labels = Make("StageLabelPanel", stage.transform).transform;
        stage.CurrentStage = Make("CurrentStage", labels, typeof(UILabel)).GetComponent<UILabel>();
        stage.WarpStage = Make("WarpStage", labels, typeof(UILabel)).GetComponent<UILabel>();
        Make("TextPanel", stage.transform);
        Transform hell = Make("HellStagePanel", stage.transform).transform;
        stage.LabelPanel = Make("LabelPanel", hell, typeof(UIPanel), typeof(UIDraggablePanel)).GetComponent<UIDraggablePanel>();
        stage.LabelGrid = Make("LabelGrid", stage.LabelPanel.transform, typeof(UIGrid)).GetComponent<UIGrid>();
        stage.HellStageLabel = Make("HellStageLabel", stage.LabelGrid.transform, typeof(UILabel)).GetComponent<UILabel>();
        stage.HellStageLabel2 = Make("HellStageLabel2", stage.LabelGrid.transform, typeof(UILabel)).GetComponent<UILabel>();
        return stage.gameObject;
    }

    // The HUD's boss parts: the HP gauge and the stage bonus.
    static void BossHud()
    {
        Transform hud = GameObject.Find("MainUICamera").transform.FindChild("Stretch/HUD");
        // The boss HP gauge: the final boss's bar and the middle boss's, each with the parts BossHPGaugeBar looks up.
        BossHPGaugeBar gauge = Make("BossHPGaugeBar", hud, typeof(BossHPGaugeBar)).GetComponent<BossHPGaugeBar>();
        gauge.BossHPPanel = GaugePanel("BossHPPanel", gauge.transform);
        gauge.MiddleBossHPPanel = GaugePanel("MiddleBossHPPanel", gauge.transform);
        gauge.DecreaseSpriteObject = Make("DecreaseSprite", gauge.transform, typeof(UISlicedSprite));

        // The banner a stage boss's coming shows: the stage and the boss's name, slid in from the right edge and out again.
        GameObject banner = Make("BossAppearUI", hud, typeof(BossAppearUI));
        banner.tag = "BossAppearUI";
        banner.transform.localPosition = new Vector3(500f, 300f, 0f);
        foreach (string label in new[] { "StageLabel", "BossLabel" }) Make(label, banner.transform, typeof(UILabel));

        // The stage bonus a boss kill shows (and adds to the score).
        GameObject bonus = Make("IngameStageBonus", hud);
        Make("BonusText", bonus.transform, typeof(tk2dTextMesh));
        bonus.SetActive(false);
    }

    static GameObject GaugePanel(string name, Transform parent)
    {
        GameObject panel = Make(name, parent);
        foreach (string part in new[] { "BossHpGaugeSlider", "DamageSlider", "VirtualSlider" })
        {
            UISlider slider = Make(part, panel.transform, typeof(UISlider)).GetComponent<UISlider>();
            slider.foreground = Make("Foreground", slider.transform, typeof(UISlicedSprite)).transform;
        }
        foreach (string sprite in new[] { "GaugeForeground", "GaugeBackground" }) Make(sprite, panel.transform, typeof(UISlicedSprite));
        Make("VirtualForeground", panel.transform);
        foreach (string label in new[] { "BossInfoLabel", "LineCountLabel" }) Make(label, panel.transform, typeof(UILabel));
        return panel;
    }

    // The spawner's points on the 720 x 1280 field seen by the camera: enemies come in above the top edge
    // (SpawnTop1-5) or beside it (SpawnLeft/Right1-4), take their place in the upper half and leave through the
    // DisappearPos points beyond the edges; bezier courses bend within BezierMin-BezierMax.
    static void SpawnPoints(Transform spawner)
    {
        Vector3 Pos(float x, float z) { return new Vector3(x, 0f, z); }
        spawner.FindChild("AppearPoint").position = Pos(0f, 350f);
        spawner.FindChild("AppearPointOnBoss").position = Pos(0f, 200f);
        spawner.FindChild("BezierMax").position = Pos(300f, 500f);
        spawner.FindChild("BezierMin").position = Pos(-300f, 0f);
        spawner.FindChild("BezierCenter").position = Pos(0f, 250f);
        for (int i = 1; i <= 5; i++) spawner.FindChild("SpawnTop" + i).position = Pos(-480f + 160f * i, 750f);
        for (int i = 1; i <= 4; i++)
        {
            spawner.FindChild("SpawnLeft" + i).position = Pos(-450f, 600f - 150f * i);
            spawner.FindChild("SpawnRight" + i).position = Pos(450f, 600f - 150f * i);
        }
        // 01-08 along the bottom, 09-16 along the top, 17-24 down the left side, 25-32 down the right side.
        for (int i = 0; i < 8; i++)
        {
            spawner.FindChild(string.Format("DisappearPos{0:00}", i + 1)).position = Pos(-315f + 90f * i, -750f);
            spawner.FindChild(string.Format("DisappearPos{0:00}", i + 9)).position = Pos(-315f + 90f * i, 750f);
            spawner.FindChild(string.Format("DisappearPos{0:00}", i + 17)).position = Pos(-450f, 560f - 160f * i);
            spawner.FindChild(string.Format("DisappearPos{0:00}", i + 25)).position = Pos(450f, 560f - 160f * i);
        }
    }

    // An enemy shot (tag EnemyBullet, as the plane takes hits from).
    static GameObject EnemyShot(string name, Transform prefabs, Type kind)
    {
        GameObject shot = Make(name, prefabs, typeof(SphereCollider), typeof(Rigidbody), typeof(DamageInfo), kind);
        shot.tag = "EnemyBullet";
        shot.GetComponent<SphereCollider>().isTrigger = true;
        shot.GetComponent<SphereCollider>().radius = 10f;
        return shot;
    }

    // An enemy prefab as the spawner sets one up: table data, loot, damage, its behaviour with gun and shot.
    static GameObject EnemyPrefab(string name, Transform prefabs, Type behaviour, GameObject missile)
    {
        GameObject enemy = Make(name, prefabs, typeof(BoxCollider), typeof(Rigidbody), typeof(DamageInfo), typeof(EnemyInfo),
            typeof(RewardInfo), typeof(EnemyBehavior), typeof(EnemyDamageHandler), typeof(Animation), behaviour);
        enemy.tag = "Enemy";
        enemy.GetComponent<BoxCollider>().isTrigger = true;
        enemy.GetComponent<BoxCollider>().size = new Vector3(60f, 60f, 60f);
        enemy.GetComponent<EnemyDamageHandler>().targetRenderers = new Renderer[0];
        EnemyBaseBehavior b = enemy.GetComponent<EnemyBaseBehavior>();
        b.animComponent = enemy.GetComponent<Animation>();
        b.gunTransform = Make("Gun", enemy.transform).transform;
        b.missileObject = missile;
        b.missileList.Add(missile);
        b.missileList.Add(missile);
        return enemy;
    }

    // A boss prefab: its body takes hits, BossAttackBehavior flies and fights, the skill manager plays the table's skills.
    static GameObject BossPrefab(string name, Transform prefabs)
    {
        GameObject boss = Make(name, prefabs, typeof(BoxCollider), typeof(Rigidbody), typeof(DamageInfo), typeof(RewardInfo),
            typeof(EnemyBehavior), typeof(BossAttackBehavior), typeof(BossSkillManager), typeof(BossSkillFire), typeof(BossBGM));
        boss.GetComponent<BossBGM>().m_audioClip = new AudioClip { name = "BossBgm" };
        boss.tag = "Enemy";
        boss.GetComponent<BoxCollider>().isTrigger = true;
        boss.GetComponent<BoxCollider>().size = new Vector3(200f, 100f, 150f);
        Make("ShotPos1", boss.transform).transform.localPosition = new Vector3(0f, 0f, 80f);
        // Its death: rewards, the stage bonus and the next stage (the effects themselves are art, left out).
        BossDestroyEffect death = Make("DestroyEffect", boss.transform, typeof(BossDestroyEffect)).GetComponent<BossDestroyEffect>();
        death.bossObject = boss;
        death.destroyTimeList = new List<float>();
        death.destroyEffectList = new List<GameObject>();
        death.destroyPositionList = new List<GameObject>();
        return boss;
    }
}
