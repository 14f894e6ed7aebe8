/*
 * Fires one volley of bullets from a range of named shot points on the boss, then removes itself
 * within the same call. Init picks FireBullet when the parent's z is below 500 and
 * FireBulletToPlayer otherwise. Both spawn the same fan of bullets; the second also sets an
 * acceleration and a sine step and turns AutoSetting off. Nothing is fired when no object is
 * tagged Player.
 */
using UnityEngine;

public class BossCrescendoShotSkill : MonoBehaviour 
{
	public GameObject m_BulletObj;
	
	private QDataBossSkill m_BossSkill;
	
	private GameObject m_ParentObj;
	private GameObject m_PlayerObj;
	
	void Start()
	{

	}
	
	void Update()
	{
		// Removes the skill object if Init never set the skill data or the parent is gone.
		if(null == m_BossSkill || null == m_ParentObj)
		{
			Destroy(gameObject);
			return;
		}
    }

	public void Init(int SkillID, GameObject parentObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;
		
		m_PlayerObj = GameObject.FindWithTag("Player");

		if (m_PlayerObj != null)
		{
			if (500.0f > m_ParentObj.transform.position.z)
			{
				FireBullet();
			}
			else
			{
				FireBulletToPlayer();
			}
		}
		// The skill destroys itself right after firing; the bullets go on as separate objects.
		Destroy(gameObject);
	}

	private void FireBulletToPlayer()
	{
		// Range with integer bounds excludes 4, so angle is 1, 2 or 3 and the z part of firstDir
		// is 0.2, 0.4 or 0.6.
		int angle = UnityEngine.Random.Range(1, 4);
		bool bIsLeft = false;

		// Each point spawns 2 * HflBullet + 1 bullets with identical settings: BulletCount 5 gives
		// j from -2 to 2, which is five bullets, and BulletCount 4 gives three.
		int HflBullet = (m_BossSkill.BulletCount - 1) / 2;
		for (int i = m_BossSkill.ShotPoint; i < m_BossSkill.ShotPoint + m_BossSkill.PointCount; i++)
		{
			// Even-numbered points send their bullets left (x -1) and odd-numbered points send
			// them right.
			bIsLeft = (i % 2 == 0) ? true : false;

			string tTarget = "ShotPos" + i.ToString();

			GameObject tPos = Global.UtilFunction.GetChild(m_ParentObj, tTarget);
			
			// This moves the shot point child itself to y 0, so the change stays on the boss model
			// after the skill is gone.
			tPos.transform.position = new Vector3(tPos.transform.position.x, 0, tPos.transform.position.z);

			for (int j = -HflBullet; j <= HflBullet; j++)
			{
				GameObject m_CloneBullet = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);

				if (tPos != null)
				{
					m_CloneBullet.transform.position = tPos.transform.position;
				}
				else
				{
					m_CloneBullet.transform.position = transform.position;
				}
				
				m_CloneBullet.transform.position = new Vector3(m_CloneBullet.transform.position.x,0,m_CloneBullet.transform.position.z);

				BossCrescendoBullet tBulletInfo = m_CloneBullet.GetComponent<BossCrescendoBullet>();
				if (null != tBulletInfo)
				{
					tBulletInfo.m_speed = m_BossSkill.BulletSpeed;
					tBulletInfo.fAccelSpeed = m_BossSkill.AddSpeed;
					// The acceleration and sine values are set only on this path; FireBullet
					// leaves the bullet's own values in place.
					tBulletInfo.SinForFrame = 0.0005f;
					if (bIsLeft)
					{
						tBulletInfo.firstDir = new Vector3(-1,0,0.2f * angle);
					}
					else
					{
						tBulletInfo.firstDir = new Vector3(1,0,0.2f * angle);
					}
					tBulletInfo.bLeft = bIsLeft;
					tBulletInfo.AutoSetting = false;
				}

				DamageInfo tDammageInfo = m_CloneBullet.GetComponent<DamageInfo>();
				if (null != tDammageInfo)
				{
					tDammageInfo.damage = m_BossSkill.Damage;
					// Each bullet gets the skill's HP as both its max and its current health.
					tDammageInfo.MaxHp = m_BossSkill.HP;
					tDammageInfo.CurrentHp = m_BossSkill.HP;
				}
			}
		}
	}

	private void FireBullet()
	{
		int angle = UnityEngine.Random.Range(1, 4);
		bool bIsLeft = false;

		int HflBullet = (m_BossSkill.BulletCount - 1) / 2;
		for (int i = m_BossSkill.ShotPoint; i < m_BossSkill.ShotPoint + m_BossSkill.PointCount; i++)
		{
			bIsLeft = (i % 2 == 0) ? true : false;

			string tTarget = "ShotPos" + i.ToString();

            GameObject tPos = Global.UtilFunction.GetChild(m_ParentObj, tTarget);

            if (tPos != null)
            {
                tPos.transform.position = new Vector3(tPos.transform.position.x, 0, tPos.transform.position.z);
            }

			for (int j = -HflBullet; j <= HflBullet; j++)
			{
				GameObject m_CloneBullet = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);

				if (tPos != null)
				{
					m_CloneBullet.transform.position = tPos.transform.position;
				}
				else
				{
					m_CloneBullet.transform.position = transform.position;
				}
				
                m_CloneBullet.transform.position = new Vector3(m_CloneBullet.transform.position.x,0, m_CloneBullet.transform.position.z);

				BossCrescendoBullet tBulletInfo = m_CloneBullet.GetComponent<BossCrescendoBullet>();
				if (null != tBulletInfo)
				{
					tBulletInfo.m_speed = m_BossSkill.BulletSpeed;
					if (bIsLeft)
					{
						tBulletInfo.firstDir = new Vector3(-1,0,0.2f * angle);
					}
					else
					{
						tBulletInfo.firstDir = new Vector3(1,0,0.2f * angle);
					}
					tBulletInfo.bLeft = bIsLeft;
				}

				DamageInfo tDammageInfo = m_CloneBullet.GetComponent<DamageInfo>();
				if (null != tDammageInfo)
				{
					tDammageInfo.damage = m_BossSkill.Damage;
					tDammageInfo.MaxHp = m_BossSkill.HP;
					tDammageInfo.CurrentHp = m_BossSkill.HP;
				}
			}
		}
	}
}
