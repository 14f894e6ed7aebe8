/*
 * Aims a turret at the player and, after a delay, fires a burst of bullets along that angle, then
 * removes itself. Init has to supply the skill data before Start runs.
 */
using UnityEngine;

/// <summary>
/// 보스 잔탄 발사 스킬. 보스.
/// </summary>
public class BossBulletShotSkill : MonoBehaviour 
{
	public GameObject m_BulletObj;
	QDataBossSkill m_BossSkill;
	GameObject m_RotaionObj;

	float m_fAngle;

	void Start() 
	{
		if(m_BossSkill == null)
		{
			Destroy(gameObject);
			return;
		}

		RotationTurrent();
	}

	void RotationTurrent()
	{
		GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
		if(null != playerObj)
		{
			m_fAngle = Global.UtilFunction.ConstAngle(gameObject.transform.position, playerObj.transform.position);
			// UseDelay is in hundredths of a second: 150 gives a 1.5 second turn. FireBullet is
			// invoked after the same time, so the bullets leave once the turret faces the player.
			iTween.RotateTo(m_RotaionObj, new Vector3(-90f, 0f, m_fAngle), m_BossSkill.UseDelay / 100f);
			Invoke("FireBullet", m_BossSkill.UseDelay / 100f);
		}
	}

	void FireBullet()
	{
		GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
		if(null != playerObj)
		{
			for (int i = 0; i < m_BossSkill.BulletCount; i++)
			{
				GameObject bulletObj = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
				bulletObj.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
				bulletObj.transform.Rotate(new Vector3(0, 1, 0), m_fAngle);

				MissileBullet bullet = bulletObj.GetComponent<MissileBullet>();
				// Each bullet gets its own speed between BulletSpeed - 100 and BulletSpeed, so a
				// burst fired at one angle spreads out along its path.
				float speed = Random.Range(m_BossSkill.BulletSpeed - 100f, m_BossSkill.BulletSpeed);
				if (null != bullet)
				{
					bullet.dir = -bulletObj.transform.forward;
					bullet.m_speed = speed;
				}
				DamageInfo info = bulletObj.GetComponent<DamageInfo>();
				if (null != info)
				{
					info.damage = m_BossSkill.Damage;
				}
			}
		}
		
		Destroy(gameObject);
	}

	public void Init(int SkillID, GameObject RotObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_RotaionObj = RotObj;
	}

	void Update() 
	{

	}
}
