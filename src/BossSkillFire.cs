/*
 * Runs a boss's table-driven attacks by scheduling its own attack methods by name. FireSkill looks
 * up the skill's data row, adds its speed bonus to BossAttackBehavior.moveSpeed, and schedules the
 * method whose name equals the row's AttackType text. It schedules that method once, or repeatedly
 * every UseDelay/100 seconds when UseCount is above 1. Most attack methods spawn a prefab or
 * summon enemies, then call IsEndSkillInvoke, which counts steps in m_nCurrentStep and on the last
 * one stops the repetition so the attack can schedule EndFire after a delay. EndFire takes the
 * speed bonus back and sets the flag that IsEnd reports, while CancelInvokeSkill and SkillDestroy
 * stop a skill early. Start must run before FireSkill, since it fetches the sibling components the
 * attacks use.
 */
using UnityEngine;
using System.Collections;

//보스 스킬타입
public class BossSkillFire : MonoBehaviour {
    public BossSkillManager.BOSS_SKILL_TYPE SkillType;

    /// <summary>
    /// Id of the skill being run; FireSkill sets it, and the attacks pass it to the spawned
    /// object's Init or SetSkill and use it to look up part slots.
    /// </summary>
    private int m_SkillID;
    public int SkillID
    {
        get { return m_SkillID; }
        set { m_SkillID = value; }
    }

    /// <summary>
    /// Set true by FireSkill and false only by SkillDestroy; EndFire does not clear it, so it stays
    /// true after a skill ends normally.
    /// </summary>
    public bool m_bSkillExecute = false;
    /// <summary>
    /// Starts true so IsEnd reports no skill running; FireSkill clears it, and EndFire or
    /// CancelInvokeSkill sets it again.
    /// </summary>
    private bool m_bEndFire = true;
    /// <summary>
    /// Number of attack-method calls made in the current skill; IsEndSkillInvoke raises it and
    /// returns it to zero on the last call, and the early-stop paths zero it too.
    /// </summary>
    private int m_nCurrentStep;
    /// <summary>
    /// Part type taken from the skill request; parts_attack_skill fires only parts of this type.
    /// </summary>
    private BOSS_PARTS_TYPE m_eFirePart;

    /// <summary>
    /// Data row of the current skill; the attack methods read their timings, counts and damage from
    /// it.
    /// </summary>
    private QDataBossSkill m_SkillTable;

    private SpecialWeapon m_SpecialWeapon = null;

    private BossAttackBehavior m_AttackBehavior = null;

    private BossSkillManager m_SkillManager;

    /// <summary>
    /// Holds only the object spawned most recently; with several steps each new spawn overwrites
    /// it, so SkillDestroy removes only that last one. The summon, mine, zone and BulletShot
    /// attacks leave it at the null FireSkill set.
    /// </summary>
    private GameObject m_currentBulletObj; 
    /// <summary>
    /// Movement handler spawned by Parts_attack_FlameLoad, kept so destroy_boss_movement can remove
    /// it and reset the rotation bonus.
    /// </summary>
    private GameObject m_boss_movement = null;

    /// <summary>
    /// Name of the attack method FireSkill scheduled; cancelling just this name stops the
    /// repetition while other pending calls, such as a delayed parts_attack_skill, are kept.
    /// </summary>
    private string InvokeSkillName;
    /// <summary>
    /// Stops every pending call on this component, including any scheduled EndFire, and destroys
    /// the last spawned object. It leaves m_bEndFire, the step counter and the added move speed as
    /// they are; CancelInvokeSkill and EndFire are the methods that reset those.
    /// </summary>
    public void SkillDestroy()
    {
        CancelInvoke();

        if (m_currentBulletObj != null) {
            Destroy(m_currentBulletObj);
        }

        m_bSkillExecute = false;
    }

    /// <summary>
    /// Fetches the sibling components once. FireSkill reads m_AttackBehavior directly, so a
    /// BossAttackBehavior must sit on the same GameObject, and Mine and GuideMine do nothing
    /// without a SpecialWeapon.
    /// </summary>
    void Start()
    {
        m_nCurrentStep = 0;

        m_SpecialWeapon = gameObject.GetComponent<SpecialWeapon>();
        m_AttackBehavior = gameObject.GetComponent<BossAttackBehavior>();
        m_SkillManager = gameObject.GetComponent<BossSkillManager>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Starts one skill from the request: it stores the id and part, clears the end flag and the
    /// last spawned object, then schedules the attack. If no data row is found for the id, nothing
    /// is scheduled, so IsEnd keeps returning false until CancelInvokeSkill runs.
    /// </summary>
    public void FireSkill(BossSkillManager.sSkillInfo skillInfo)
    {
        m_currentBulletObj = null;
        m_bEndFire = false;
        m_SkillID = skillInfo.SkillID;
        m_bSkillExecute = true;

        m_eFirePart = skillInfo.partType;

        m_SkillTable = Global.GameDataMgr.FindBossSkillData(m_SkillID);
        if (m_SkillTable != null)
        {
            // 스킬 실행 중 스피드 상승
            float saveSpeed = m_AttackBehavior.moveSpeed + m_SkillTable.AddSpeed;
            // The bonus is added once per FireSkill call and removed once by EndFire; e.g.
            // moveSpeed 5 with AddSpeed 2 gives 7 during the skill and 5 again after it.
            m_AttackBehavior.moveSpeed = saveSpeed;

            // Invoke finds methods by name, so each AttackType value's text must match one of the
            // attack methods below, such as SpreadShot or Laser; otherwise no attack runs and
            // IsEnd stays false.
            InvokeSkillName = m_SkillTable.AttackType.ToString();

            if (m_SkillTable.UseCount > 1)
            {
                // UseDelay is in hundredths of a second: UseCount 3 with UseDelay 150 calls the
                // attack at 0.01, 1.51 and 3.01 s, and the third call's IsEndSkillInvoke cancels
                // the repetition.
                InvokeRepeating(InvokeSkillName, 0.01f, m_SkillTable.UseDelay / 100.0f);
            }
            else
            {
                // With UseCount 1 or less a single call is made; its IsEndSkillInvoke sees step 1
                // at or above UseCount and schedules the end at once.
                Invoke(InvokeSkillName, 0.01f);
            }
        }
    }

    /// <summary>
    /// Stops every pending Invoke on this component, including a scheduled EndFire, and marks the
    /// attack as ended, taking back the speed bonus of a skill that had not ended yet. It resets
    /// the step counter so the next skill counts from zero.
    /// </summary>
    public void CancelInvokeSkill()
    {
        CancelInvoke();

        m_nCurrentStep = 0;
        if (m_bEndFire == false && m_SkillTable != null)
        {
            EndFire();
        }
        m_bEndFire = true;
    }

    /// <summary>
    /// Reports m_bEndFire: true before any skill, and false from FireSkill until EndFire or
    /// CancelInvokeSkill runs.
    /// </summary>
    public bool IsEnd()
    {
        return m_bEndFire;
    }

    /// <summary>
    /// The only place the speed bonus from FireSkill is taken back, when the skill ends or is
    /// cancelled. It depends on m_SkillTable still holding the same skill's data.
    /// </summary>
    void EndFire()
    {
        // 스킬 종료 스피드 하락
        float saveSpeed = m_AttackBehavior.moveSpeed - m_SkillTable.AddSpeed;
        m_AttackBehavior.moveSpeed = saveSpeed;

        m_bEndFire = true;
    }

    #region SkillList

    //최종 레이져
    void Laser()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject Laser = Global.PrefabMgr.EnemySpawn(
           Global.PrefabMgr.preloader.m_LaserSkill.transform );

        // Spawns the laser prefab through the prefab manager and hands it the skill id, with the
        // boss as the second argument.
        BossLaserSkill LSkill = Laser.GetComponent<BossLaserSkill>();

        if (null != Laser) {
            LSkill.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = Laser;

        if (IsEndSkillInvoke() == true)
        {
            // Unlike most attacks, the end delay here is a fixed 4.5 s rather than SkillTime from
            // the table.
            Invoke("EndFire", 4.5f);
        }
    }

    /// <summary>
    /// Asks a scene object named LaserSpawner to spawn SummonCount lasers with the row's Damage. If
    /// no such object exists, the call neither spawns nor counts a step, so it schedules no
    /// EndFire.
    /// </summary>
    void SummonLaser()
    {
        GameObject objectSpawner = GameObject.Find("LaserSpawner");
        if (objectSpawner)
        {
            LaserSpawner spawner = objectSpawner.GetComponent<LaserSpawner>();
            spawner.SpawnEnemies(m_SkillTable.SummonCount, m_SkillTable.Damage);
            if (IsEndSkillInvoke() == true)
            {
                // SkillTime is in hundredths of a second like UseDelay: 250 ends the skill 2.5 s
                // after the last step.
                Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
            }
        }
    }

    /// <summary>
    /// Pattern shared by most spawn attacks: spawn the prefab, Init it with the skill id and the
    /// boss, remember it for SkillDestroy, and on the last step schedule EndFire after
    /// SkillTime/100 seconds.
    /// </summary>
    void SpreadShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject spreadShot = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_SpreadShotSkill.transform);

        BossSpreadShotSkill spreadSkill = spreadShot.GetComponent<BossSpreadShotSkill>();

        if (null != spreadSkill) {
            spreadSkill.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = spreadShot;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //파츠 공격
    void PartsAttack()
    {
        // Integer division drops the last two digits, so any id from 130300 to 130399 takes the
        // moving flame path instead of firing the parts at once.
        if (m_SkillID / 100 == 1303)
        {
            Parts_attack_FlameLoad();
        }
        else if (parts_attack_skill() == true)
        {
            // Reached only when at least one live part of m_eFirePart fired, so only then does the
            // step count toward the end.
            if (IsEndSkillInvoke() == true)
            {
                Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
            }
        }
        else
        {
            // No matching part is left, so the whole skill stops now, cancelling every pending
            // call, and ends without waiting for SkillTime.
            m_nCurrentStep = 0;
            CancelInvoke();

            EndFire();
        }
    }

    /// <summary>
    /// Moves the boss with a spawned BossMovementHandler for 3 s, then fires the matching parts
    /// through a delayed parts_attack_skill call. When the data row is missing, it only cleans up a
    /// handler left from an earlier step.
    /// </summary>
    void Parts_attack_FlameLoad()
    {
        QDataBossSkill parts_attackSkill = QGameDataMgr.Get.FindBossSkillData(m_SkillID);

        float fMoveTime = 3.0f;
        float fMoveTime2 = 2.0f;

        if(parts_attackSkill == null)
        {
            if(null != m_boss_movement)
            {
                Destroy(m_boss_movement);
                m_boss_movement = null;

                EndFire();
            }

            // With no row and no earlier handler, it returns without ending the skill or counting
            // a step.
            return;
        }

        // A repeated step replaces the handler of the step before.
        destroy_boss_movement();

         m_boss_movement = Global.PrefabMgr.Spawn(
           Global.PrefabMgr.preloader.m_boss_movement.transform );

        BossMovementHandler boss_move = m_boss_movement.GetComponent<BossMovementHandler>();
        if (null != boss_move)
        {
            // SetMovement gets 3 s and 2 s; the parts fire once the first 3 s have passed, through
            // the name-based Invoke.
            boss_move.SetMovement(gameObject, fMoveTime, fMoveTime2);
            Invoke("parts_attack_skill", fMoveTime);
        }
        else
        {
            // Without a handler component, the spawned object is dropped and the skill ends now,
            // with no step counted.
            Destroy(m_boss_movement);
            m_boss_movement = null;

            EndFire();
            return;
        }

        BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
        if(null != aBehavior)
        {
            // Sets an extra rotation speed of -20 on the boss while the handler is alive;
            // destroy_boss_movement puts it back to 0.
            aBehavior.add_rotSpeed = -20.0f;
        }

        if (IsEndSkillInvoke() == true)
        {
            // endTime = ((SkillTime + UseDelay)/100 + 1) * SummonCount; e.g. SkillTime 200,
            // UseDelay 100 and SummonCount 2 give (3 + 1) * 2 = 8 s. The first two values come
            // from this method's own lookup, and SummonCount comes from m_SkillTable.
            float endTime = (float)((parts_attackSkill.SkillTime + parts_attackSkill.UseDelay) / 100.0f + 1.0f) *
                 (m_SkillTable.SummonCount);

            Debug.Log("Flameload Partsattack endTime: " + endTime.ToString());
            // With endTime 8, the handler is removed at 8 + 3 = 11 s and the skill ends at 8 + 2 +
            // 3 = 13 s after this last step.
            Invoke("EndFire", endTime + fMoveTime2 + fMoveTime);
            Invoke("destroy_boss_movement", endTime + fMoveTime);
        }
    }

    /// <summary>
    /// Called directly at the start of each flame step and later through Invoke; the null check
    /// makes a second call do nothing, and the rotation bonus is reset only when a handler existed.
    /// </summary>
    void destroy_boss_movement()
    {
        if(m_boss_movement != null)
        {
            BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
            if (null != aBehavior)
            {
                aBehavior.add_rotSpeed = 0.0f;
            }

            Destroy(m_boss_movement);
            m_boss_movement = null;
        }
    }

    /// <summary>
    /// Fires every part whose type equals m_eFirePart and whose bDestoroy flag is false, so two
    /// live parts of that type both shoot. It returns true if at least one fired, and skips entries
    /// with a null partsBehavior.
    /// </summary>
    bool parts_attack_skill()
    {
        bool isRet = false;

        for (int i = 0; i < m_SkillManager.GetParstCount(); i++)
        {
            BossSkillManager.sBossPartsInfo partInfo = m_SkillManager.GetPartsInfo(i);
            if (partInfo.partsBehavior != null)
            {
                if (partInfo.partsBehavior.PartsType == m_eFirePart && partInfo.bDestoroy == false)
                {
                    // Picks which of the part's skill slots holds this skill id, so ShotBullet is
                    // told that slot.
                    int nIndex = GetPartsSkillIndex(partInfo.partsBehavior.m_PartsAblilty);

                    partInfo.partsBehavior.ShotBullet(m_SkillID, nIndex);

                    isRet = true;
                }
            }
        }

        return isRet;
    }

    //섹션샷
    void SectionShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject sectionShot = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_SectionShotSkill.transform );

        // Same spawn pattern as SpreadShot, with the section-shot prefab.
        BossSectionShotSkill spreadSkill = sectionShot.GetComponent<BossSectionShotSkill>();

        if (null != spreadSkill) {
            spreadSkill.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = sectionShot;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //추가 : 탑승자 소환
    void SummonRider()
    {
        // Hands the summon to SpawnEnemyMgr with the row's SummonCount and SummonLevel; nothing is
        // spawned here, so m_currentBulletObj stays null.
        SpawnEnemyMgr.Get.BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNRIDER, m_SkillTable.SummonCount, m_SkillTable.SummonLevel, true);

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //추가 : 회전샷
    void RotationTurret()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject rotSkill = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_RotTurretSkill.transform );

        m_currentBulletObj = rotSkill;

        // ShotPoint picks a child by name: ShotPoint 2 looks for ShotPos2 under the boss, and if
        // it is missing the turret is placed at the boss's own position.
        string shotpos = "ShotPos" + m_SkillTable.ShotPoint.ToString();
        GameObject ShotPos = Global.UtilFunction.GetChild(gameObject, shotpos);

        BossRotTurretSkill aBos = rotSkill.GetComponent<BossRotTurretSkill>();
        if(null != aBos)
        {
            aBos.SetSkill(m_SkillID);
        }

        if (null != ShotPos)
        {
            // This method copies only the position and sets no parent on the turret.
            rotSkill.transform.position = ShotPos.transform.position;
        }
        else
        {
            rotSkill.transform.position = transform.position;
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //추가 : 보호머신 소환
    void SummonGuard() {
        // Same summon path as SummonRider with the guard-machine type.
        SpawnEnemyMgr.Get.BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNGUARDMACHINE, m_SkillTable.SummonCount, m_SkillTable.SummonLevel, true);
        if (IsEndSkillInvoke() == true){
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //추가 : 보호탑승자 소환
    void SummonShieldRider()
    {
        SpawnEnemyMgr.Get.BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNSHIELDRIDER, m_SkillTable.SummonCount, m_SkillTable.SummonLevel, true);

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //추가 : 감속장
    void SlowZone()
    {
        GameObject objectSpawner = GameObject.Find("SlowZone");
        if (null != objectSpawner)
        {
            SlowZone zone = objectSpawner.GetComponent<SlowZone>();
            // The zone is given the same SkillTime/100 value that times EndFire below.
            zone.SetActive(m_SkillTable.SkillTime / 100.0f);
        }

        // The step counts even when no SlowZone object was found.
        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    //추가 : 반원샷
    void SemiCircleShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject LSkill = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_SemiCircleShotSkill.transform );

        BossSemiCircleShotSkill spreadSkill = LSkill.GetComponent<BossSemiCircleShotSkill>();

        if (null != spreadSkill) {
            spreadSkill.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = LSkill;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void Mine()
    {
        if (m_SpecialWeapon)
        {
            // Damage, SummonCount and HP come from the row; the last two arguments are 0 here,
            // where GuideMine passes 150 and the bullet speed.
            m_SpecialWeapon.CreateBomb(m_SkillTable.Damage, m_SkillTable.SummonCount, m_SkillTable.HP, 0f, 0); //HP:설치가능 시간

            if (IsEndSkillInvoke() == true)
            {
                Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
            }
        }
    }

    void DashAttack()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject dash = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_DashSkill.transform );

        m_currentBulletObj = dash;

        BossDashSkill dashSkill = dash.GetComponent<BossDashSkill>();

        if (null != dashSkill) {
            dashSkill.Init(m_SkillID, gameObject);
        }

        if (IsEndSkillInvoke() == true)
        {
            float fSkillTime = m_SkillTable.SkillTime / 100.0f;
            // The end delay is 4 × t + 0.5 s: SkillTime 100 gives t = 1 and EndFire after 4.5 s.
            fSkillTime = fSkillTime + fSkillTime * 3.0f + 0.5f;
            Invoke("EndFire", fSkillTime);
        }
    }

    void StunShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject stun = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_StunShotSkill.transform );

        BossStunShotSkill stunShot = stun.GetComponent<BossStunShotSkill>();

        if (null != stunShot) {
            // The stun shot's Init gets the boss's Turret child rather than the boss itself as its
            // second argument.
            GameObject turret = Global.UtilFunction.GetChild(gameObject, "Turret");

            stunShot.Init(m_SkillID, turret);
        }

        m_currentBulletObj = stun;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void MultiWayShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject multy = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_MultiwayShotSkill.transform );

        BossMultiwayshotSkill multyShot = multy.GetComponent<BossMultiwayshotSkill>();

        if (null != multyShot) {
            multyShot.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = multy;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void ShieldShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject shield = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_ShieldShotSkill.transform );

        BossShieldShotSkill shieldShot = shield.GetComponent<BossShieldShotSkill>();

        if (null != shieldShot) {
            shieldShot.Init(m_SkillID, gameObject);
        }

        string shotpos = "ShotPos" + m_SkillTable.ShotPoint.ToString();
        GameObject ShotPos = Global.UtilFunction.GetChild(gameObject, shotpos);
        // The shield is parented to the chosen ShotPos child, or to the boss if that child is
        // missing, so it follows the boss as it moves.
        if (null != ShotPos)
        {
            shield.transform.position = ShotPos.transform.position;
            shield.transform.parent = ShotPos.transform;
        }
        else
        {
            shield.transform.position = gameObject.transform.position;
            shield.transform.parent = gameObject.transform;
        }

        m_currentBulletObj = shield;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void BulletShot()
    {
        // Bullets are spawned only while an object tagged Player exists; the step is counted
        // either way.
        GameObject targetObj = GameObject.FindGameObjectWithTag("Player");

        if (null != targetObj)
        {
            // One bullet per shot point: ShotPoint 1 with PointCount 3 uses ShotPos1, ShotPos2 and
            // ShotPos3 under the Turret child, and PointCount 0 spawns none.
            for (int i = m_SkillTable.ShotPoint; i < m_SkillTable.ShotPoint + m_SkillTable.PointCount; ++i)
            {
                //2013-06-26 프리팹 매니져 사용
                GameObject bullet = Global.PrefabMgr.EnemySpawn(
                    Global.PrefabMgr.preloader.m_BulletShotSkill.transform );

                if (null != bullet)
                {
                    BossBulletShotSkill bulletShot = bullet.GetComponent<BossBulletShotSkill>();

                    if (null != bulletShot)
                    {
                        GameObject turret = Global.UtilFunction.GetChild(gameObject, "Turret");
                        GameObject point = Global.UtilFunction.GetChild(turret, "ShotPos" + i.ToString());

                        // Each bullet is placed at and parented to its point, and its Init gets
                        // the turret; m_currentBulletObj is not set, so SkillDestroy does not
                        // remove these bullets.
                        bullet.transform.position = point.transform.position;
                        bullet.transform.parent = point.transform;

                        bulletShot.Init(m_SkillID, turret);
                    }
                }
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void SurprisingShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject surprising = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_SurprisingShotSkill.transform );

        BossSurpisingShotSkill surprisingShot = surprising.GetComponent<BossSurpisingShotSkill>();

        if (null != surprisingShot) {
            surprisingShot.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = surprising;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void ReflectShot() {
        //2013-06-26 프리팹 매니져 사용
        GameObject reflect = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_ReflectShotSkill.transform );

        BossReflectShotSkill reflectShot = reflect.GetComponent<BossReflectShotSkill>();

        if (null != reflectShot) {
            reflectShot.Init(m_SkillID, gameObject);
        }

        m_currentBulletObj = reflect;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void CircleShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject circle = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_CircleShotSkill.transform );

        if(null != circle)
        {
            BossCircleShotSkill cicleSkill = circle.GetComponent<BossCircleShotSkill>();
            if(null != cicleSkill)
            {
                cicleSkill.Init(m_SkillID, gameObject);
            }
        }

        m_currentBulletObj = circle;

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void RollingAttack() {
        //2013-06-26 프리팹 매니져 사용
        GameObject rolling = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_RollingSkill.transform );

        m_currentBulletObj = rolling;

        if (null != rolling) {
            // Placed at the boss and given the boss's parent, so it sits beside the boss in the
            // hierarchy rather than under it.
            rolling.transform.position = transform.position;
            rolling.transform.parent = transform.parent;

            BossRollingAttackSkill rolAta = rolling.GetComponent<BossRollingAttackSkill>();
            if (null != rolAta) {
                rolAta.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true) {
            // Ends 3 s later than SkillTime alone: SkillTime 200 gives 5 s.
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f + 3f);
        }
    }

    /// <summary>
    /// Spawns nothing; it only counts the step and schedules the end, so the skill lasts for its
    /// UseCount, UseDelay and SkillTime timings alone.
    /// </summary>
    void BombardShot()
    {
        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void RearMultipleShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject rearMultiple = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_RearMultipleShotSkill.transform );

        m_currentBulletObj = rearMultiple;

        if (null != rearMultiple) {
            rearMultiple.transform.position = transform.position;
            rearMultiple.transform.parent = transform.parent;

            BossRearMultipleShotSkill rearMultipleShotSkill = rearMultiple.GetComponent<BossRearMultipleShotSkill>();
            if (null != rearMultipleShotSkill)
            {
                rearMultipleShotSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            // The end delay is 1 + 5 × SkillTime/100: SkillTime 100 gives 6 s.
            Invoke("EndFire", 1 + m_SkillTable.SkillTime / 100.0f * 5f);
        }
    }

    void WiperShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject wiper = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_WiperShotSkill.transform );

        m_currentBulletObj = wiper;

        if (null != wiper)
        {
            BossWipeshotSkill rearMultipleShotSkill = wiper.GetComponent<BossWipeshotSkill>();
            if(null != rearMultipleShotSkill)
            {
                rearMultipleShotSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void ShockMissile()
    {
        // Same summon path as SummonRider with the shock-missile type.
        SpawnEnemyMgr.Get.BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNSHORKMISSILE, m_SkillTable.SummonCount, m_SkillTable.SummonLevel, true);

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void FourWayShot() {
        // GameObject.Find searches the whole scene by name, so any object with that name blocks
        // this attack. The repetition then stops, the counter resets and EndFire is scheduled with
        // no delay instead of being called inline.
        if (null != GameObject.Find("BossMovementHandler(Clone)")) {
            CancelInvoke(InvokeSkillName);

            m_nCurrentStep = 0;

            Invoke("EndFire", 0);
            return;
        }

        //2013-06-26 프리팹 매니져 사용
        GameObject fourWayShot = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_FourWayShotSkill.transform );

        m_currentBulletObj = fourWayShot;

        if (null != fourWayShot)
        {
            BossFourWayShotSkill fourWayShotSkill = fourWayShot.GetComponent<BossFourWayShotSkill>();
            if (null != fourWayShotSkill)
            {
                fourWayShotSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void SpreadMine()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject spreadMine = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_SpreadMineSkill.transform );

        m_currentBulletObj = spreadMine;

        if (null != spreadMine)
        {
            BossSpreadMine spreadMineSkill = spreadMine.GetComponent<BossSpreadMine>();
            if (null != spreadMineSkill)
            {
                spreadMineSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void FireExplosion()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject fireExplosion = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_FireExplosionSkill.transform );

        m_currentBulletObj = fireExplosion;

        if (null != fireExplosion)
        {
            BossFireExplosionSkill fireExplosionSkill = fireExplosion.GetComponent<BossFireExplosionSkill>();
            if (null != fireExplosionSkill)
            {
                fireExplosionSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void SummonRocketRider() {
        SpawnEnemyMgr.Get.BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNROCKETRIDER, m_SkillTable.SummonCount, m_SkillTable.SummonLevel, true);

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void FirePillar()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject pillar = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_PillarSkill.transform );

        m_currentBulletObj = pillar;

        if (null != pillar)
        {
            BossFirePillarSkill pillarSkill = pillar.GetComponent<BossFirePillarSkill>();
            if (null != pillarSkill)
            {
                pillarSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            // A fixed 8 s end delay; the row's SkillTime is not used here.
            Invoke("EndFire", 8.0f);
        }
    }

    void PopcornSpinShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject popcorn = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_PopcornSkill.transform );

        m_currentBulletObj = popcorn;

        if (null != popcorn)
        {
            BossPopcornSkill popcornSkill = popcorn.GetComponent<BossPopcornSkill>();
            if (null != popcornSkill)
            {
                popcornSkill.Init(m_SkillID, gameObject);
            }
        }

        BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
        if (null != aBehavior)
        {
            // Adds a rotation speed of 70 to the boss; this method does not set it back.
            aBehavior.add_rotSpeed = 70.0f;
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f + 2f);
        }
    }

    void FlameShield()
    {
        BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
        // If the boss already has a shield, the attack ends immediately without spawning another,
        // and its repetition stops.
        if((aBehavior != null) && (aBehavior.m_bShield == true))
        {
            CancelInvoke(InvokeSkillName);

            m_nCurrentStep = 0;

            EndFire();

            return;
        }

        //2013-06-26 프리팹 매니져 사용
        GameObject flame = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_FlameShieldSkill.transform );

        m_currentBulletObj = flame;

        if (null != flame)
        {
            BossFlameShieldSkill pillarSkill = flame.GetComponent<BossFlameShieldSkill>();
            if (null != pillarSkill)
            {
                pillarSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
        }
    }

    void CrescendoShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject crescendoShot = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_CrescendoShotSkill.transform );

        m_currentBulletObj = crescendoShot;

        if (null != crescendoShot)
        {
            BossCrescendoShotSkill crescendoShotSkill = crescendoShot.GetComponent<BossCrescendoShotSkill>();
            if (null != crescendoShotSkill)
            {
                crescendoShotSkill.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            // SkillTime * 0.01f equals SkillTime / 100: 300 gives 3 s.
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void TripleDash()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject tripleDash = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_TripleDashAttackSkill.transform );

        m_currentBulletObj = tripleDash;

        if (null != tripleDash)
        {
            BossTripleDashAttackSkill tripleDashSkill = tripleDash.GetComponent<BossTripleDashAttackSkill>();
            if(null != tripleDashSkill)
            {
                // Init also gets the boss's part list from BossSkillManager.
                tripleDashSkill.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }

            // SetMove(false) is called only when the prefab spawned.
            BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
            if (aBehavior != null)
            {
                aBehavior.SetMove(false);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void MoveGatling()
    {
        // Copies the untyped part list into a typed array; the check below reads entries 0 and 1,
        // so the boss needs at least two parts.
        ArrayList partsObject = m_SkillManager.GetPartObjectList();
        BossSkillManager.sBossPartsInfo[] boss_parts = 
            new BossSkillManager.sBossPartsInfo[partsObject.Count];
        for (int i = 0; i < partsObject.Count; i++)
        {
            boss_parts[i] =  (BossSkillManager.sBossPartsInfo)partsObject[i];
        }

        // When both of the first two parts exist and are flagged destroyed, nothing spawns; on the
        // last step EndFire is scheduled with no delay, and otherwise the repetition simply goes
        // on.
        if (boss_parts[0].partsObj != null && boss_parts[1].partsObj != null &&
            boss_parts[0].bDestoroy == true && boss_parts[1].bDestoroy == true)
        {
            if (IsEndSkillInvoke() == true)
            {
                Invoke("EndFire", 0f);
            }

            return;
        }

        //2013-06-26 프리팹 매니져 사용
        GameObject moveGatling = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_MoveGatlingShotSkill.transform );

        m_currentBulletObj = moveGatling;

        if (null != moveGatling)
        {
            BossMoveGatlingShotSkill moveGatlingShotSkill = moveGatling.GetComponent<BossMoveGatlingShotSkill>();
            if (null != moveGatlingShotSkill)
            {
                moveGatlingShotSkill.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void SideDualShot()
    {
        ArrayList partsObject = m_SkillManager.GetPartObjectList();
        BossSkillManager.sBossPartsInfo[] boss_parts =
            new BossSkillManager.sBossPartsInfo[partsObject.Count];
        for (int i = 0; i < partsObject.Count; i++)
        {
            boss_parts[i] = (BossSkillManager.sBossPartsInfo)partsObject[i];
        }

        // Same two-part check as MoveGatling: with both of the first two parts destroyed, the side
        // shot is skipped.
        if (boss_parts[0].partsObj != null && boss_parts[1].partsObj != null &&
            boss_parts[0].bDestoroy == true && boss_parts[1].bDestoroy == true)
        {
            if (IsEndSkillInvoke() == true)
            {
                Invoke("EndFire", 0f);
            }

            return;
        }

        //2013-06-26 프리팹 매니져 사용
        GameObject sideDualShotSkill = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_SideDualShotSkill.transform );

        m_currentBulletObj = sideDualShotSkill;

        if (null != sideDualShotSkill)
        {
            BossSideDualShotSkill sideDualShot = sideDualShotSkill.GetComponent<BossSideDualShotSkill>();
            if (null != sideDualShot)
            {
                sideDualShot.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void BarricadeShot()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject barricadeSkill = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_BarricadeSkill.transform );

        m_currentBulletObj = barricadeSkill;

        if (null != barricadeSkill)
        {
            BossBarricadeSkill barricade = barricadeSkill.GetComponent<BossBarricadeSkill>();
            if (null != barricade)
            {
                barricade.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }

            // As in TripleDash, the boss's movement is switched off only when the barricade
            // spawned.
            BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
            if (aBehavior != null)
            {
                aBehavior.SetMove(false);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void MultiCrescendo()
    {
        // While an earlier instance is still in the scene, this call returns at once without
        // counting a step, so it does not move the skill toward its end.
        if (null != GameObject.Find("BossMultiCrescendoShotSkill(Clone)"))
        {
            return;
        }

        //2013-06-26 프리팹 매니져 사용
        GameObject multiCrescendoShotSkill = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_MultiCrescendoShotSkill.transform );

        m_currentBulletObj = multiCrescendoShotSkill;

        if (null != multiCrescendoShotSkill)
        {
            BossMultiCrescendoShotSkill multiCrescendo = multiCrescendoShotSkill.GetComponent<BossMultiCrescendoShotSkill>();
            if (null != multiCrescendo)
            {
                multiCrescendo.Init(m_SkillID, gameObject);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void DoubleSpin()
    {
        ArrayList partsObject = m_SkillManager.GetPartObjectList();
        BossSkillManager.sBossPartsInfo[] boss_parts =
            new BossSkillManager.sBossPartsInfo[partsObject.Count];
        for (int i = 0; i < partsObject.Count; i++)
        {
            boss_parts[i] = (BossSkillManager.sBossPartsInfo)partsObject[i];
        }

        // Same two-part check as MoveGatling, placed before the spin prefab is spawned.
        if (boss_parts[0].partsObj != null && boss_parts[1].partsObj != null &&
            boss_parts[0].bDestoroy == true && boss_parts[1].bDestoroy == true)
        {
            if (IsEndSkillInvoke() == true)
            {
                Invoke("EndFire", 0f);
            }

            return;
        }

        //2013-06-26 프리팹 매니져 사용
        GameObject doubleSpinShotSkill = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_DoubleSpinShotSkill.transform );

        m_currentBulletObj = doubleSpinShotSkill;

        if (null != doubleSpinShotSkill)
        {
            BossDoubleSpinShotSkill doubleSpinShot = doubleSpinShotSkill.GetComponent<BossDoubleSpinShotSkill>();
            if (null != doubleSpinShot)
            {
                doubleSpinShot.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }

            BossAttackBehavior aBehavior = gameObject.GetComponent<BossAttackBehavior>();
            if (aBehavior != null)
            {
                aBehavior.SetMove(false);
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void ConsecutiveLaser()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject ConsecutiveLaser = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_ConsecutiveLaserSkill.transform );

        m_currentBulletObj = ConsecutiveLaser;

        if (null != ConsecutiveLaser)
        {
            BossConsecutiveLaserSkill consecutiveLaser = ConsecutiveLaser.GetComponent<BossConsecutiveLaserSkill>();

            if (null != consecutiveLaser)
            {
                consecutiveLaser.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void ChaserLaser()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject chaserLaser = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_ChaserLaserSkill.transform );

        m_currentBulletObj = chaserLaser;

        if (null != chaserLaser)
        {
            BossChaserLaserSkill chaserLaserSkill = chaserLaser.GetComponent<BossChaserLaserSkill>();

            if (null != chaserLaserSkill)
            {
                chaserLaserSkill.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void DoubleWiperLaser()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject doubleWiperLaser = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_DoubleWiperLaserSkill.transform );

        m_currentBulletObj = doubleWiperLaser;

        if (null != doubleWiperLaser)
        {
            BossDoubleWiperLaserSkill doubleWiperLaserSkill = doubleWiperLaser.GetComponent<BossDoubleWiperLaserSkill>();

            if (null != doubleWiperLaserSkill)
            {
                doubleWiperLaserSkill.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void HoldLaser()
    {
        //2013-06-26 프리팹 매니져 사용
        GameObject holdLaser = Global.PrefabMgr.EnemySpawn(
            Global.PrefabMgr.preloader.m_HoldLaserSkill.transform );

        m_currentBulletObj = holdLaser;

        if (null != holdLaser)
        {
            BossHoldLaserSkill holdLaserSkill = holdLaser.GetComponent<BossHoldLaserSkill>();

            if (null != holdLaserSkill)
            {
                holdLaserSkill.Init(m_SkillID, gameObject, m_SkillManager.GetPartObjectList());
            }
        }

        if (IsEndSkillInvoke() == true)
        {
            Invoke("EndFire", m_SkillTable.SkillTime * 0.01f);
        }
    }

    void GuideMine()
    {
        if (m_SpecialWeapon != null)
        {
            // BulletSpeed is cast to int, dropping any fraction: 7.9 becomes 7.
            m_SpecialWeapon.CreateBomb(m_SkillTable.Damage, m_SkillTable.SummonCount, m_SkillTable.HP, 150, (int)m_SkillTable.BulletSpeed); 

            if (IsEndSkillInvoke() == true)
            {
                Invoke("EndFire", m_SkillTable.SkillTime / 100.0f);
            }
        }
    }
    #endregion

    /// <summary>
    /// Counts one attack call and reports whether it was the last. On the last call it cancels only
    /// InvokeSkillName, so calls already scheduled under other names still run, and the caller's
    /// EndFire is scheduled after this cancel so it is kept.
    /// </summary>
    bool IsEndSkillInvoke()
    {
        ++m_nCurrentStep;

        // Uses >= so UseCount 0 or 1 both end on the first call; with UseCount 2, the first call
        // returns false and the second returns true with the counter back at 0.
        if (m_nCurrentStep >= m_SkillTable.UseCount)
        {
            CancelInvoke(InvokeSkillName);

            m_nCurrentStep = 0;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Looks only at the first two entries of SkillIDs and returns the slot holding m_SkillID,
    /// falling back to slot 0 when neither matches; e.g. SkillIDs {500, 700} with m_SkillID 700
    /// gives 1.
    /// </summary>
    int GetPartsSkillIndex(QDataBossPartsAbility partsInfo)
    {
        for (int i = 0; i < 2; i++)
        {
            if (partsInfo.SkillIDs[i] == this.m_SkillID)
            {
                return i;
            }
        }

        return 0;
    }
}
