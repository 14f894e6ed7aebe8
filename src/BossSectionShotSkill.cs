/*
 * Fires a fan of BulletCount bullets from each of PointCount consecutive shot positions on the
 * boss in one burst, then destroys the skill object. Init must supply the skill data before Start.
 */
using UnityEngine;

public class BossSectionShotSkill : MonoBehaviour 
{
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
		for (int i= m_BossSkill.ShotPoint; i< m_BossSkill.ShotPoint + m_BossSkill.PointCount ;i++)
		{
			string pos = "ShotPos" + i.ToString();
			// Looked up once per position. When it is missing, that position's bullets start at
			// this object's position.
			GameObject ShotPosObj = Global.UtilFunction.GetChild(m_ParentObj, pos);
			for (int j= 0; j< m_BossSkill.BulletCount; j++)
			{
				GameObject obj = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
				DamageInfo damageInfo = obj.GetComponent<DamageInfo>();
				if (null != damageInfo)
				{
					damageInfo.damage = m_BossSkill.Damage;
				}

				if (null != ShotPosObj)
				{
					obj.transform.position = ShotPosObj.transform.position;
				}
				else
				{
					obj.transform.position = transform.position;
				}
                obj.transform.position = new Vector3(obj.transform.position.x, 0.0f, obj.transform.position.z);

				// Bullets fan out 10 degrees apart. With 3 bullets the first position fires at 0,
				// 10 and 20 degrees, and every later position mirrors this to 0, -10 and -20.
				int xAngle = j * 10;
				if(i != m_BossSkill.ShotPoint)
				{
					xAngle = -xAngle; 
				}
				obj.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * xAngle);

				MissileBullet missileBullet = obj.GetComponent<MissileBullet>();
				if (null != missileBullet)
				{
                    // Bullets fly opposite to their rotated forward axis.
                    missileBullet.dir = -obj.transform.forward;
					missileBullet.m_speed = m_BossSkill.BulletSpeed;
				}
			}		
		}

		Destroy(this.gameObject);
    }

	// Update is called once per frame
	void Update () 
    {
        
	}
}
