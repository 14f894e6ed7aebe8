/*
 * One boss part takes hits on the boss's behalf, keeps the boss inside the world bounds and fires
 * the part's skills. InitAbility reads the part's HP from game data. Collisions damage the part
 * through the inherited ProcessDamage and forward a scaled amount to the boss HP bar. ShotBullet
 * spawns a skill prefab and remembers it, so CancelSkill or DestroyShip can remove it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPartBehavior : EnemyBehavior
{ 
	public GameObject bossObject;

	public BOSS_PARTS_TYPE PartsType;
	public bool m_bLeft;
	public int m_PartShotIndex;
	public int m_execute_skill_id;
	public bool IsLeft {get{ return m_bLeft; } }
	public bool isImmortal;
	public QDataBossPartsAbility m_PartsAblilty {get;set;}
    public List<GameObject> bulletList;
    private GameObject m_CurrentBulletObj;
	DamageInfo bossDamageInfo;

    public void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Max HP comes from the parts data scaled by stage leveling; edit-mode levels of 2 or more use
    /// the edit-mode variant with that level. HP starts full and the part's damage is set to 1.
    /// Nothing changes if the ID has no data or there is no DamageInfo.
    /// </summary>
    public void InitAbility(int PastsID)
    {
        m_PartsAblilty = Global.GameDataMgr.FindBossPartsAbilityData(PastsID);
		if(m_PartsAblilty != null)
		{
			DamageInfo di = this.gameObject.GetComponent<DamageInfo>();
			if(null != di)
			{
				if (Global.BossSpawnEditMode_StageLevel < 2)
				{
					di.maxHp = SpawnEnemyMgr.Get.SpawnstageLeveling.AddBossPartsLevelingHp(m_PartsAblilty.HP);
				}
				else
				{
					di.maxHp = SpawnEnemyMgr.Get.SpawnstageLeveling.AddBossPartsLevelingHpforEditMode(m_PartsAblilty.HP, Global.BossSpawnEditMode_StageLevel);
				}

				di.currentHp = di.maxHp;
				di.damage = 1;
			}
		}
    }

    void Update()
    {
        Vector3 point;
        point = new Vector3();
        if (null != bossObject)
        {
            point = bossObject.transform.position;
        }
		Bounds sb = Global.WorldBound.GetBound();
        SphereCollider sc = this.gameObject.GetComponent<SphereCollider>();
        if (null != sc)
        {
            // Tests a point built from the boss position, not this part's: half the collider
            // radius, signed by the boss's x direction, plus the collider's x center. With radius
            // 4, direction -1, boss x 10 and center x 1, the point is at x 9. If it falls outside
            // the world bound, the boss turns around.
            float radius = sc.radius / 2.0f;
            if (null != bossObject)
            {
                BossAttackBehavior bab = bossObject.GetComponent<BossAttackBehavior>();
                if (null != bab)
                {
                    radius *= bab.moveDirection.x;
                    Vector3 myPoint = new Vector3(point.x + radius + sc.center.x, point.y, point.z);
                
					if ( Global.UtilFunction.OutOfBound(sb, myPoint) )
                    {
                        bab.change_move_direction();
                    }
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        CollisionRoutine(other);
    }

    /// <summary>
    /// The routine also runs on every stay frame, so an object inside the trigger is processed
    /// again each frame unless the hit-count check below rejects it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
		CollisionRoutine(other);
    }

    void CollisionRoutine(Collider other)
    {
        if (true == isImmortal)
        {
            return;
        }

        // bossObject is used below without a null check, so a null boss stops at this line.
        if (bossObject == null || !bossObject.active)
            return;

        if (bossDamageInfo == null)
        {
            bossDamageInfo = bossObject.GetComponent<DamageInfo>();
        }

        if (bossDamageInfo != null && bossDamageInfo.Imotal)
            return;

        DamageInfo p = other.GetComponent<DamageInfo>();
        DamageInfo d = this.gameObject.GetComponent<DamageInfo>();
        // A true result from the part's own hit-count check skips all damage for this contact.
        if (d != null && d.CheckHitCountBullet(other.gameObject))
            return;

        ProcessDamage(other);
        // The hitter's damage is scaled by fHurtRatio and truncated before it reaches the boss
        // bar: 15 at a ratio of 1.5 gives 22.
        ReceiveDamageHPBar(other);
        if (p != null)
        {
            p.DistanceAddDamage = 0;
        }
    }

    /// <summary>
    /// Works like the collider overload, but with a damage value from the caller; bossObject must
    /// be set.
    /// </summary>
    public void ReceiveDamageHPBar(int damage)
    {
        BossAttackBehavior bab = bossObject.GetComponent<BossAttackBehavior>();
		if (null != bab && null != bab.BossHpBar)
		{
			if (bossDamageInfo == null)
            {
                bossDamageInfo = bossObject.GetComponent<DamageInfo>();
            }

            if (bossDamageInfo != null && !bossDamageInfo.Imotal)
            {
                int new_damage = (int)(damage * Global.PlayerInfo.fHurtRatio);
                bab.BossHpBar.ReceiveDamage(new_damage, false);
            }
		}
    }
    
    private void ReceiveDamageHPBar(Collider other)
    {
        DamageInfo p = other.GetComponent<DamageInfo>();
        if (p != null)
        {
            BossAttackBehavior bab = bossObject.GetComponent<BossAttackBehavior>();
			if (null != bab && null != bab.BossHpBar)
			{
				if (bossDamageInfo == null)
                {
                    bossDamageInfo = bossObject.GetComponent<DamageInfo>();
                }

                if (bossDamageInfo != null && !bossDamageInfo.Imotal)
                {
                    int new_damage = (int)(p.damage * Global.PlayerInfo.fHurtRatio);
                    bab.BossHpBar.ReceiveDamage(new_damage, false);
                }
			}
        }
    }
	
    public void CancelSkill()
    {
        if (null != m_CurrentBulletObj)
        {            
            Destroy(m_CurrentBulletObj);
        }
        m_execute_skill_id = 0;
    }

	/// <summary>
	/// Turns off the collider, DamageInfo and this component, so the part takes no further trigger
	/// hits or Update calls. With BlindType 0, the part is also deactivated and its meshes hidden.
	/// Any skill object it launched is destroyed.
	/// </summary>
	protected void DestroyShip(bool despawn=true)
    {
        base.DestroyShip(false);

		if(null != base.collider)
			base.collider.enabled = false;

		DamageInfo di = this.GetComponent<DamageInfo>();
		if(null != di)
		{
			di.enabled = false;
		}

        if(m_PartsAblilty.BlindType == 0)
        {
            this.gameObject.active = false;
            MeshRenderer[] mrList = this.gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer mr in mrList)
                mr.enabled = false;
        }

        if (null != m_CurrentBulletObj)
        {
            Destroy(m_CurrentBulletObj);
        }

		this.enabled = false;

    }

    public void ShotBullet(int skillID, int index = 0)
    {
        // The skill ID is stored before the checks, so it stays set even when nothing is spawned.
        m_execute_skill_id = skillID;
		
		if(index >= bulletList.Count)
		{
			return;
		}
		
		QDataBossSkill skill = QGameDataMgr.Get.FindBossSkillData(skillID);
		if(skill == null)
		{
			return;
		}

		GameObject shot = Global.PrefabMgr.EnemySpawn(bulletList[index].transform);
		if(null == shot)
		{
			return;
		}
		// Kept so CancelSkill and DestroyShip can destroy the running skill.
		m_CurrentBulletObj = shot;

		// Every matching skill component on the prefab is initialized with the skill ID and this
		// part; only the vulcan spawner is searched for among the children.
		BossVulcanSpawner vulcanSpawner = shot.GetComponentInChildren<BossVulcanSpawner>();
		if(null != vulcanSpawner)
		{
			vulcanSpawner.SetBossSkill(skillID);
		}

		BossSpreadMissile spreadMissile = shot.GetComponent<BossSpreadMissile>();
		if(null != spreadMissile)
		{
			spreadMissile.Init(skillID, this.gameObject);
		}
		
		BossGuidMissileSpawner guidMissileSpawner = shot.GetComponent<BossGuidMissileSpawner>();
		if(null != guidMissileSpawner)
		{
			guidMissileSpawner.Init(skillID, this.gameObject);
		}

		BossRotationLaser rotationLaser = shot.GetComponent<BossRotationLaser>();
		if(null != rotationLaser)
		{
			rotationLaser.Init(skillID, this.gameObject);
		}

		BossCrossLaserSkill crossLaserSkill = shot.GetComponent<BossCrossLaserSkill>();
		if(null != crossLaserSkill)
		{
			crossLaserSkill.Init(skillID, this.gameObject);
		}

		BossWingBulletSkill wingBulletSkill = shot.GetComponent<BossWingBulletSkill>();
		if(null != wingBulletSkill)
		{
			wingBulletSkill.Init(skillID, this.gameObject);
		}
		
		BossBulletShotSkill bulletSkill = shot.GetComponent<BossBulletShotSkill>();
		if(null != bulletSkill)
		{
			// Bullet-shot skills are parented to this part's child named ShotPos plus
			// m_PartShotIndex (for example ShotPos2), so they follow it.
			GameObject pos = Global.UtilFunction.GetChild(this.gameObject, "ShotPos"+ m_PartShotIndex.ToString());

			shot.transform.position = pos.transform.position;
			shot.transform.parent = pos.transform;
			bulletSkill.Init(skillID, this.gameObject);
		}

		BossGatlingSkill gatlingSkill = shot.GetComponent<BossGatlingSkill>();
		if(null != gatlingSkill)
		{
			gatlingSkill.Init(skillID, this.gameObject);
		}

		BossFlameSkill flameSkill = shot.GetComponent<BossFlameSkill>();
		if(null != flameSkill)
		{
			flameSkill.Init(skillID, this.gameObject);
		}

		BossCircleShotSkill circleShot = shot.GetComponent<BossCircleShotSkill>();
		if(null != circleShot)
		{
			circleShot.Init(skillID, this.gameObject);
		}
    }
}
