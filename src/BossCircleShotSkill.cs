/*
 * Spins a turret object a full turn per second and fires one bullet from its shot point at a fixed
 * interval until BulletCount bullets are out. It then resets the turret's rotation and destroys
 * itself. Init has to set the skill data before Start.
 */
using UnityEngine;

/// <summary>
/// 보스 원형 발사 스킬. 회전하면서 발사.
/// </summary>
public class BossCircleShotSkill : MonoBehaviour 
{
	public GameObject m_BulletObj;

	GameObject m_RotObj;
	QDataBossSkill m_BossSkill;

	float m_ShotInterval;
	float m_updateTime;
	
	int m_ShotBulletCount;

	void Start() 
	{
		if(m_BossSkill == null)
		{
			Destroy(gameObject);
			return;
		}

		m_updateTime = 0;
		// E.g. SkillTime 300 and BulletCount 30 give 0.1 seconds between shots.
		m_ShotInterval = (m_BossSkill.SkillTime) / m_BossSkill.BulletCount / 100f;	// 쏘고 나서의 간격.

	}

	void DestroySkill()
	{
		m_RotObj.transform.rotation = Quaternion.identity;
		Destroy(gameObject);
	}

	public void Init(int SkillID, GameObject RotObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_RotObj = RotObj;
	}
	
	void Update() 
	{
		m_RotObj.transform.Rotate(new Vector3(0, 360 * Time.smoothDeltaTime, 0));
		m_updateTime += Time.smoothDeltaTime;
		if(m_updateTime > m_ShotInterval)
		{
			ShotBullet();
			m_updateTime = 0;
		}
	}

	void ShotBullet()
	{
		GameObject bulletObj = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);

		string PointNum = "ShotPos" + m_BossSkill.ShotPoint;
		GameObject BulletPoint = Global.UtilFunction.GetChild(m_RotObj, PointNum);
		bulletObj.transform.position = BulletPoint.transform.position;
		bulletObj.transform.position = new Vector3(bulletObj.transform.position.x, 0f, bulletObj.transform.position.z);

		DamageInfo info = bulletObj.GetComponent<DamageInfo>();
		if (null != info)
		{
			info.damage = m_BossSkill.Damage;
		}

		// Headings step by 540 / BulletCount from 90 degrees; e.g. 30 bullets step 18 degrees and
		// cover one and a half turns. The headings do not depend on the turret's own rotation.
		float fAngle = 540 / m_BossSkill.BulletCount;

		MissileBullet bullet = bulletObj.GetComponent<MissileBullet>();
		if (null != bullet)
		{
			Transform bulletTransForm = bulletObj.transform;
			bulletTransForm.Rotate(new Vector3(0, 1, 0), 90 + m_ShotBulletCount * fAngle);
			bullet.dir = bulletTransForm.forward;
			bullet.m_speed = m_BossSkill.BulletSpeed;
		}

		m_ShotBulletCount++;
		if(m_ShotBulletCount >= m_BossSkill.BulletCount)
		{
			DestroySkill();
		}
	}


}
