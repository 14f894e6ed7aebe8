/*
 * Fires BulletCount bullets at once from one shot position, spread evenly from StartAngle to
 * EndAngle, then destroys the skill object. Init must supply the skill data before Start.
 */
using UnityEngine;

public class BossSemiCircleShotSkill : MonoBehaviour {

	public GameObject m_BulletObj;

    private QDataBossSkill m_BossSkill;
    private GameObject m_ParentObj;

    public void Init(int SkillID, GameObject ParetnObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = ParetnObj;
    }

	void Start () 
	{
        if (null == m_BossSkill)
        {
            Destroy(this.gameObject);
            return;
        }

        FireBullet();
	}

    void FireBullet()
    {
        // Dividing by BulletCount - 1 makes both end angles used. StartAngle -60, EndAngle 60 and
        // 5 bullets give a 30 degree step, so the yaws are -60, -30, 0, 30 and 60.
        float fDistanceAngle = (m_BossSkill.EndAngle - m_BossSkill.StartAngle ) / (m_BossSkill.BulletCount - 1);

		string pos = "ShotPos" + m_BossSkill.ShotPoint.ToString();
        GameObject ShotPosObj = Global.UtilFunction.GetChild(m_ParentObj, pos);

        for(int i=0; i< m_BossSkill.BulletCount; i++)
        {
			GameObject obj = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
			DamageInfo damageInfo = obj.GetComponent<DamageInfo>();
			if (null != damageInfo)
			{
				damageInfo.damage = m_BossSkill.Damage;
			}

            MissileBullet missileBullet = obj.GetComponent<MissileBullet>();
            // A bullet without a MissileBullet is still spawned and given damage, but it keeps its
            // spawn position and rotation.
            if (null != missileBullet)
            {
                if (null != ShotPosObj)
                {
                    obj.transform.position = ShotPosObj.transform.position;
                }
                else
                {
                    obj.transform.position = transform.position;
                }

                obj.transform.position = new Vector3(obj.transform.position.x, 0.0f, obj.transform.position.z);

                obj.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * (m_BossSkill.StartAngle + fDistanceAngle * i));

                missileBullet.m_speed = m_BossSkill.BulletSpeed;
                // The bullet moves along its rotated forward axis, so the yaw computed above is
                // its heading.
                missileBullet.dir = obj.transform.forward;
            }
        }

        Destroy(this.gameObject);
    }

	// Update is called once per frame
	void Update () 
    {
        
	}
}
