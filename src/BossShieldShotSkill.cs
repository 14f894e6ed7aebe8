/*
 * Plays a shot effect at the skill's position and, if a Player-tagged object exists, fires one
 * bullet aimed at it. It then destroys the skill object. Init must supply the skill data before
 * Start. With no player, only the effect appears.
 */
using UnityEngine;

public class BossShieldShotSkill : MonoBehaviour 
{
    public GameObject m_ShotEffect;
    public GameObject m_BulletObj;

    private GameObject m_ParentObj;
    private QDataBossSkill m_BossSkill;

	// Use this for initialization
	void Start () 
    {
		if(null == m_BossSkill)
		{
            Destroy(this.gameObject);
			return;
		}

		FireBullet();
	}

    public void Init(int SkillID, GameObject parentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        m_ParentObj = parentObj;
    }

	void FireBullet()
	{
		GameObject obj = Global.PrefabMgr.ParticleSpawn(m_ShotEffect.transform);
		if (null != obj)
		{
			obj.transform.position = transform.position;
		}

        GameObject go = GameObject.FindGameObjectWithTag("Player");
        if (null != go)
        {
            GameObject goBullet = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
            goBullet.transform.position = transform.position;
            // Clears the spawned bullet's rotation, so the yaw applied next starts from identity.
            goBullet.transform.localRotation = Quaternion.identity;
			// ConstAngle from this object to the player gives the yaw, and the bullet then travels
			// against its forward axis.
			float fAngle = Global.UtilFunction.ConstAngle(transform.position, go.transform.position);
			goBullet.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f), fAngle);
            MissileBullet missileBullet = goBullet.GetComponent<MissileBullet>();
            if (null != missileBullet)
            {
                missileBullet.m_speed = m_BossSkill.BulletSpeed;
                missileBullet.dir = -goBullet.transform.forward;
            }

            DamageInfo damageInfo = goBullet.GetComponent<DamageInfo>();
            if (null != damageInfo)
            {
                damageInfo.damage = m_BossSkill.Damage;
                // Gives the bullet 999999999 maximum and current hit points.
                damageInfo.MaxHp = 999999999;
                damageInfo.CurrentHp = 999999999;
            }
        }

        Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () 
    {
	}
}
