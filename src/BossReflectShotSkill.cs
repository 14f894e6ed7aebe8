/*
 * Fires one ReflectBullet from each of PointCount consecutive shot positions on the boss in a
 * single burst, then destroys the skill object. Init must supply the skill data before Start, or
 * nothing is fired.
 */
using UnityEngine;

public class BossReflectShotSkill : MonoBehaviour 
{
    public GameObject m_BulletObj;	
	private GameObject m_ParentObj;
	private QDataBossSkill m_BossSkill;

	public void Init(int SkillID, GameObject parentObj)
	{
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;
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
        float fStartAngle = -45.0f;
        for (int i= m_BossSkill.ShotPoint; i< m_BossSkill.ShotPoint + m_BossSkill.PointCount;i++)
        {
            GameObject obj = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
            string pos = "ShotPos" + i.ToString();
			GameObject ShotPosObj = Global.UtilFunction.GetChild(m_ParentObj, pos);
			if (null != ShotPosObj)
			{
				obj.transform.position = ShotPosObj.transform.position;
			}
			else
			{
				// Falls back to the skill object's own position when the boss has no child with
				// that shot position name.
				obj.transform.position = this.gameObject.transform.position;
			}

            obj.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f), fStartAngle);
            ReflectBullet bullet = obj.GetComponent<ReflectBullet>();
            if (null != bullet)
            {
                bullet.dir = -obj.transform.forward;
                bullet.m_speed = m_BossSkill.BulletSpeed;
            }

            // Alternates the yaw, so successive positions fire at -45, 45, -45 degrees and so on,
            // each bullet moving against its forward axis.
            fStartAngle = -fStartAngle;

			DamageInfo damageInfo = obj.GetComponent<DamageInfo>();
			if (null != damageInfo)
			{
                damageInfo.damage = m_BossSkill.Damage;
			}
        }

        Destroy(this.gameObject);
    }

	// Update is called once per frame
	void Update () 
    {
	}
}
