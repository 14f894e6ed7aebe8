/*
 * Summons a turret prefab and slides it 350 units toward -z over one second. It then removes the
 * turret, fires a ring of BulletCount bullets from where it arrived, and destroys itself. SetSkill
 * must be called before Start. The turret is spawned inactive, and Update reactivates it on a
 * later frame.
 */
using UnityEngine;
using System.Collections;

public class BossRotTurretSkill : MonoBehaviour 
{
    public GameObject m_RotationObj;    //회전하면서 발사하는 총
    public GameObject m_BallBullet;     //총알 오브젝트

    private GameObject m_SummonObj;     //리틀보스
    private QDataBossSkill m_BossSkill;

	void Start () 
    {
        if (null == m_BossSkill)
        {
            Destroy(this.gameObject);
            return;
        }

        SummonRoationTurret();
	}

    public void SetSkill(int SkillID)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
    }

	void SummonRoationTurret()
	{
		m_SummonObj = (GameObject)Global.PrefabMgr.EnemySpawn(m_RotationObj.transform);
		m_SummonObj.SetActiveRecursively(false);
        m_SummonObj.transform.position = new Vector3(transform.position.x, 0.0f, transform.position.z);
		// The tween target lies 350 units toward -z from the flattened spawn point, and FireBullet
		// spawns the ring at the same offset.
		Vector3 position = m_SummonObj.transform.position + new Vector3(0.0f, 0.0f, -350.0f);

		
		float time = 1.0f;

		Hashtable ht = new Hashtable();
		ht["time"] = time; 
		ht["position"] = position;
		ht["delay"] = 0.0001f;
		ht["easeType"] = "easeInOutQuad";
		
		iTween.MoveTo(m_SummonObj, ht);
		
		Invoke("FireBullet", time);
	}

	void FireBullet()
	{
		Destroy(m_SummonObj);
		
		// Spaces the bullets evenly around a full circle, so 8 bullets are 45 degrees apart.
		float Angle = 360.0f / m_BossSkill.BulletCount;

        // This is a reference to this object's own transform, so each Rotate below turns this
        // object and the yaw accumulates across iterations. The first bullet already points one
        // step in, and after the last one the object has turned a full 360 degrees.
        Transform originTrans = transform;

		for (int i= 0; i< m_BossSkill.BulletCount; i++)
		{
			GameObject clone = (GameObject)Global.PrefabMgr.EnemySpawn(m_BallBullet.transform);
            DamageInfo damageInfo = clone.GetComponent<DamageInfo>();
            if (null != damageInfo)
            {
                damageInfo.damage = m_BossSkill.Damage;
            }

			MissileBullet missileBullet = clone.GetComponent<MissileBullet>();
			if (null != missileBullet)
			{
                // Only bullets with a MissileBullet are moved to the ring centre and given a
                // heading and speed.
                clone.transform.position = new Vector3(originTrans.position.x, 0.0f, originTrans.position.z) + new Vector3(0.0f, 0.0f, -350.0f);
                originTrans.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * Angle);
				missileBullet.m_speed = m_BossSkill.BulletSpeed;
                missileBullet.dir = originTrans.forward;
			}		
		}

		Destroy(this.gameObject);
	}


	// Update is called once per frame
	void Update () 
    {
        if (null != m_SummonObj && !m_SummonObj.active)
        {
            m_SummonObj.SetActiveRecursively(true);
        }
	}

	void OnDestroy()
	{
		Destroy(m_SummonObj);
	}
}
