/*
 * Spins the boss parts passed to Init while they fire bullets in turn, then swings them back and
 * ends. Init records the parts, works out the time between shots from SkillTime and BulletCount,
 * shows a one-second ready effect and sets a fallback end timer. Update waits out the same
 * one-second preparation, then on each frame turns every live part and calls ShotBullet whenever
 * the shot timer passes the interval. Once any part has fired BulletCount bullets, the parts ease
 * back toward the original facing and DestroySkill runs two seconds later, restoring rotations and
 * letting the boss move again. Boss death or the loss of every part also ends the skill.
 */
using UnityEngine;
using System.Collections;

public class BossDoubleSpinShotSkill : MonoBehaviour 
{
	public GameObject m_BulletObj;

	private GameObject m_ParentObj;
    private BossSkillManager.sBossPartsInfo[] m_PartsInfo;
	private QDataBossSkill m_BossSkill;

	/// <summary>
	/// Seconds between shots, derived in Init.
	/// </summary>
	private float m_ShotInterval;
	private float m_updateTime;
	private float m_rotSpeed;
	private float m_prepareUpdateTime;
	/// <summary>
	/// Bullets fired so far by each part, indexed like m_PartsInfo.
	/// </summary>
	private int[] m_ShotBulletCount;
	private bool isSkillEnd = false;
	private DamageInfo mBossDamageInfo = null;
	
	private float m_rotationUpdateTime = 0.0f;

	private Quaternion m_qRotation;

	private bool m_ShotEnd = false;
	/// <summary>
	/// The skill object's forward at Init; the parts turn back to its yaw when shooting ends.
	/// </summary>
	private Vector3 m_OriginAngleVector;
	/// <summary>
	/// Matches the one-second ready effect from SpawnParticle.
	/// </summary>
	private float m_prepareTime = 1.0f;

    public GameObject ReadyEffect;
    /// <summary>
    /// One slot per part, so SpawnParticle expects at most two parts.
    /// </summary>
    private GameObject[] m_CloneReadyEffect = new GameObject[2];

	void Start()
	{
		// Init must run before the first frame, or the skill removes itself.
		if (null == m_BossSkill)
		{
			Destroy(gameObject);
			return;
		}
	}

	void DestroySkill()
	{
        for (int i = 0; i < m_PartsInfo.Length; i++)
        {
            if (m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
            {
                // Live parts snap back to the identity rotation, and SetMove(true) lets the boss
                // move again.
                m_PartsInfo[i].partsObj.transform.rotation = Quaternion.identity;
            }
        }

		BossAttackBehavior tBossAttInfo = m_ParentObj.GetComponent<BossAttackBehavior>();
		if (tBossAttInfo != null)
		{
			tBossAttInfo.SetMove(true);
		}

		Destroy(gameObject);
	}
	
	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;

        m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
        m_ShotBulletCount = new int[parentObjList.Count];
        m_rotSpeed = m_BossSkill.BulletCount * 2;

		m_OriginAngleVector = transform.forward;

		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();

        for (int i = 0; i < parentObjList.Count; i++)
		{
            m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}
		
		m_updateTime = 0.0f;
      
		// SkillTime is in hundredths of a second, and 300 of them are left out of the shooting
		// span: SkillTime 500 with BulletCount 20 gives 200 / 20 * 0.01 = 0.1 s between shots.
		m_ShotInterval = (m_BossSkill.SkillTime - 300) / m_BossSkill.BulletCount * 0.01f;
		SpawnParticle();

        // Parts 0 and 1 are both read, so at least two parts are expected; if both are already
        // destroyed the skill removes itself.
        if (m_PartsInfo[0].bDestoroy && m_PartsInfo[1].bDestoroy)
        {
            Destroy(gameObject);
        }

		// Fallback end one second after SkillTime, in case shooting has not finished the skill by
		// then.
		Invoke("DestroyDoubleSpinSkill", (m_BossSkill.SkillTime + 100) * 0.01f );
	}

	void SpawnParticle()
	{
        if (!m_PartsInfo[0].bDestoroy || !m_PartsInfo[1].bDestoroy)
        {
            // The sound plays once if either part is alive.
            QSoundMgr.Get.Play("Sound/Sound/SpinGatling_Obj",false);
        }

        for (int i = 0; i < m_PartsInfo.Length; i++)
		{
			if (!m_PartsInfo[i].bDestoroy)
			{
                if (ReadyEffect != null)
                {
                    GameObject tEffect = Global.PrefabMgr.Spawn(ReadyEffect.transform);
                    // The ready effect sits at height 100 over the part, follows it, and is
                    // despawned after one second.
                    tEffect.transform.position = new Vector3(m_PartsInfo[i].partsObj.transform.position.x, 100.0f, m_PartsInfo[i].partsObj.transform.position.z);
                    tEffect.transform.parent = m_PartsInfo[i].partsObj.transform;
                    m_CloneReadyEffect[i] = tEffect;
                }
			}
		}

        if (m_CloneReadyEffect[0] != null || m_CloneReadyEffect[1] != null)
        {
            Invoke("DespawnParticle", 1.0f);
        }
		
	}

	void DespawnParticle()
	{
        for (int i = 0; i < m_PartsInfo.Length; i++)
        {
            if (m_CloneReadyEffect[i] != null)
            {
                Global.PrefabMgr.Despawn(m_CloneReadyEffect[i]);
                m_CloneReadyEffect[i] = null;
            }
        }
	}
	
	/// <summary>
	/// Adds smoothed frame time until the total exceeds m_prepareTime, then returns true on every
	/// later call.
	/// </summary>
	bool IsPassPrepareTime()
	{
		if (m_prepareUpdateTime > m_prepareTime)
		{
			return true;
		}
		
		m_prepareUpdateTime += Time.smoothDeltaTime;
		return false;
	}

	/// <summary>
	/// Returns true and resets the timer whenever the timer has not passed m_ShotInterval; the
	/// timer only grows on calls that return false. All parts share it within a frame.
	/// </summary>
	bool RotationInterval()
	{
		if (m_ShotInterval >= m_rotationUpdateTime)
		{
			m_rotationUpdateTime = 0.0f;
			return true;
		}
		
		m_rotationUpdateTime += Time.smoothDeltaTime;
		return false;
	}
	
	void Update()
	{
		if (IsPassPrepareTime())
		{
			for (int i = 0; i < m_PartsInfo.Length; i++)
			{
				if (m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
				{
					if (m_ShotEnd)
					{
						// Only the yaw of the original facing is kept, and the part slerps toward
						// it at five times the frame time.
						Quaternion tDestRotation = Quaternion.LookRotation(m_OriginAngleVector, Vector3.up);
						tDestRotation.eulerAngles = new Vector3(0, tDestRotation.eulerAngles.y, 0);

						m_PartsInfo[i].partsObj.transform.rotation = Quaternion.Slerp(m_PartsInfo[i].partsObj.transform.rotation, tDestRotation,
																						    Time.smoothDeltaTime * 5.0f);
					}
					else
					{
						if (RotationInterval())
						{
							// Each turn aims 720 / BulletCount degrees past the current yaw, 36
							// for BulletCount 20, and the slerp factor grows with BulletCount,
							// twice the frame time for 20.
							float tRotValue = 720 / m_BossSkill.BulletCount;

							Quaternion tDestRotation = m_PartsInfo[i].partsObj.transform.rotation;
							tDestRotation.eulerAngles = new Vector3(0, tDestRotation.eulerAngles.y + tRotValue, 0);

							m_PartsInfo[i].partsObj.transform.rotation = Quaternion.Slerp(m_PartsInfo[i].partsObj.transform.rotation, tDestRotation,
																							Time.smoothDeltaTime * (m_BossSkill.BulletCount * 0.1f));
						}
					}
				}
			}
			
			if (!m_ShotEnd)
			{
				m_updateTime += Time.smoothDeltaTime;
				if (m_updateTime > m_ShotInterval)
				{
					ShotBullet();

					m_updateTime = 0.0f;
				}
			}
		}

		// These checks run every frame, during preparation as well.
		CheckBossDestroy();
		CheckPartsDestroy();
	}

	void ShotBullet()
	{
        for (int i = 0; i < m_PartsInfo.Length; i++)
        {
            if (m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
            {
                GameObject m_CloneBullet = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);

                // Part i fires from the child named ShotPos followed by i + ShotPoint, so part 1
                // with ShotPoint 2 uses ShotPos3.
                int tPosIndex = i + m_BossSkill.ShotPoint;
                string tTarget = "ShotPos" + tPosIndex;

                GameObject tPos = Global.UtilFunction.GetChild(m_PartsInfo[i].partsObj, tTarget);

                m_CloneBullet.transform.position = tPos.transform.position;
                m_CloneBullet.transform.position = new Vector3(m_CloneBullet.transform.position.x, 0, m_CloneBullet.transform.position.z);

                DamageInfo tDamageInfo = m_CloneBullet.GetComponent<DamageInfo>();
                if (null != tDamageInfo)
                {
                    tDamageInfo.damage = m_BossSkill.Damage;
                }

                MissileBullet tMissileInfo = m_CloneBullet.GetComponent<MissileBullet>();
                if (null != tMissileInfo)
                {
                    GameObject tMissilePos = Global.UtilFunction.GetChild(m_PartsInfo[i].partsObj, "Boss_Trinity_sub_cannon");
                    // The missile flies opposite to the forward of the part's cannon child, so its
                    // direction follows the spin.
                    tMissileInfo.dir = -(tMissilePos.transform.forward);
                    tMissileInfo.m_speed = m_BossSkill.BulletSpeed;
                }

                m_ShotBulletCount[i]++;

                // Shooting ends for all parts as soon as any one of them reaches BulletCount;
                // m_ShotEnd then stops further calls, so DestroySkill is scheduled once.
                if (m_ShotBulletCount[i] >= m_BossSkill.BulletCount)
                {
                    isSkillEnd = true;
                }
            }
        }
		
		if (isSkillEnd)
		{
			m_ShotEnd = true;
			Invoke("DestroySkill", 2.0f);
		}
	}

	void CheckBossDestroy()
	{
		// When the boss's HP reaches 0, every part is deactivated and destroyed along with the
		// skill.
		if (mBossDamageInfo.CurrentHp == 0)
		{
            for (int i = 0; i < m_PartsInfo.Length; i++)
            {
                if (m_PartsInfo[i].partsObj != null)
                {
                    m_PartsInfo[i].partsObj.SetActiveRecursively(false);
                    Destroy(m_PartsInfo[i].partsObj);
                }
            }
            
            Destroy(gameObject);
        }
	}

	void CheckPartsDestroy()
	{
		bool isAlive = false;
		for (int i = 0; i < m_PartsInfo.Length; i++)
		{
			if (!m_PartsInfo[i].bDestoroy)
			{
				isAlive = true;
			}
		}

		// When no part is left alive, the skill ends through DestroySkill.
		if (!isAlive)
		{
			DestroySkill();
		}
	}

	/// <summary>
	/// Target of the fallback Invoke set in Init.
	/// </summary>
	void DestroyDoubleSpinSkill()
	{
		DestroySkill();
	}
}
