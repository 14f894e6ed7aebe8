/*
 * Aims a boss turret at the player, then fires lasers from half of its shot positions. Init places
 * this object on the turret at y = 0 and parents it there. Start turns the turret toward the
 * player over UseDelay / 100 seconds and schedules FireLaser for when the turn ends. The object
 * destroys itself one second after firing. Init must run before Start.
 */
using UnityEngine;

public class BossRotationLaser : MonoBehaviour 
{
    public GameObject m_LaserBullet;

    private QDataBossSkill m_BossSkill;
    private GameObject m_turretObject;
    private GameObject m_CloneLaser;
    private float m_RoationInterval;
    private float m_fAngle;
    private bool m_bLeft;
	// Use this for initialization
	void Start () 
    {
        RotiontToPlayer();
	}

    public void Init(int SkillID, GameObject turrentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        if (null == m_BossSkill)
        {
            return;
        }

		BossPartBehavior behavior = turrentObj.GetComponent<BossPartBehavior>();
		if (null != behavior)
		{
            // The side picks which half of the shot positions FireLaser uses. Without a
            // BossPartBehavior it stays false, which selects the upper half.
            m_bLeft = behavior.IsLeft;
		}

        m_turretObject = turrentObj;
        m_RoationInterval = (float)m_BossSkill.UseDelay / 100.0f;

        transform.position = new Vector3(m_turretObject.transform.position.x, 0.0f, m_turretObject.transform.position.z);

        transform.parent = m_turretObject.transform;

    }

    // Update is called once per frame
	void Update () 
    {
        
		
	}

    void RotiontToPlayer()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
        if (null != go)
        {
            // The angle is measured from this object, which sits at the turret's x and z, to the
            // player, and FireLaser reuses it to aim the lasers.
            m_fAngle = Global.UtilFunction.ConstAngle(this.gameObject.transform.position, go.transform.position);
            iTween.RotateTo(m_turretObject, new Vector3(-90.0f, 0.0f, m_fAngle), m_RoationInterval);

            Invoke("FireLaser", m_RoationInterval);
        }
        else
        {
            DestroySelf();
        }
    }

	void FireLaser()
	{
		// With ShotPoint 1 and PointCount 4 the half is 2, so the left turret uses ShotPos1 and
		// ShotPos2 and the other uses ShotPos3 and ShotPos4. An odd count leaves the last position
		// unused.
		int halfPoint = m_BossSkill.PointCount / 2;

        int ShotPoint = m_BossSkill.ShotPoint;
		if (!m_bLeft)
		{
			ShotPoint = ShotPoint + halfPoint;
		}

		for (int i= ShotPoint; i< ShotPoint + halfPoint; i++)
		{
			string pos = "ShotPos" + i.ToString();
            GameObject obj = Global.UtilFunction.GetChild(m_turretObject, pos);

			// The field keeps only the most recent laser; it is used just within this loop.
			m_CloneLaser = (GameObject)Global.PrefabMgr.EnemySpawn(m_LaserBullet.transform);
			if (null != obj)
			{
				m_CloneLaser.transform.position = new Vector3(obj.transform.position.x, 0.0f, obj.transform.position.z);
			}
			else
			{
				m_CloneLaser.transform.position = transform.position;
			}

            m_CloneLaser.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * (180.0f + m_fAngle));

            DamageInfo damageInfo = m_CloneLaser.GetComponent<DamageInfo>();
            if (null != damageInfo)
			{
			    damageInfo.damage = m_BossSkill.Damage;
			}

            MissileBullet missileBullet = m_CloneLaser.GetComponent<MissileBullet>();
            if (null != missileBullet)
            {
				missileBullet.m_speed = m_BossSkill.BulletSpeed;
				missileBullet.dir = m_CloneLaser.transform.forward;
            }
		}

        Invoke("DestroySelf", 1.0f);
	}

    void DestroySelf()
    {
        Destroy(this.gameObject);
    }

	void OnDestroy()
	{
		// Drops any pending FireLaser or DestroySelf call if the object is destroyed earlier, for
		// example along with its parent turret.
		CancelInvoke();
	}
}
