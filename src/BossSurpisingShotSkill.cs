/*
 * Over the skill time, sprays ball bullets and crack bullets from one shot point at random angles,
 * split six to four. Init stores the skill record and parent; Start derives the two counts, starts
 * a repeating spawn for each spread over SkillTime/100 seconds, and schedules EndSkill just after
 * that span. Each spawner cancels its own repeat once it reaches its count, and EndSkill destroys
 * the object.
 */
using UnityEngine;

using LitJson;

public class BossSurpisingShotSkill : MonoBehaviour {

	
	public GameObject m_BallBullet;
	public GameObject m_CrackBullet;
	
	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	private int m_normalBulletCount;
	private int m_crackBulletCount;
	private int m_normalSummonCount;
	private int m_crackSummonCount;	
	
	// Use this for initialization
	void Start () 
	{
		if(m_BossSkill == null)
		{
			Object.Destroy(gameObject);
			return;
		}

		// 볼 6 : 금 4 비율
		float tempBulletCount = m_BossSkill.BulletCount / 10.0f;
		// Truncation puts the remainder in the crack group: BulletCount 10 gives 6 and 4,
		// BulletCount 7 gives 4.2 truncated to 4, then 3.
		m_normalBulletCount = (int)(tempBulletCount * 6.0f);
		m_crackBulletCount = m_BossSkill.BulletCount - m_normalBulletCount;
		
		// Each stream gets its own period so both spread across the skill time; e.g. SkillTime 600
		// with 6 balls spawns one every 1 s.
		InvokeRepeating("SummonNormalBullet", 0.0001f, m_BossSkill.SkillTime/100f/m_normalBulletCount);	
		InvokeRepeating("SummonCrackBullet", 0.0001f, m_BossSkill.SkillTime/100f/m_crackBulletCount);	
		
		// Runs 0.1 s past SkillTime/100, after both streams' last spawns, which fall before that
		// point.
		Invoke("EndSkill", m_BossSkill.SkillTime/100f + 0.1f);
	}
	
	/// <summary>
	/// 일반 궤적의 볼 스폰
	/// </summary>
	void SummonNormalBullet()
	{
		string temp;
		temp = "ShotPos"+m_BossSkill.ShotPoint.ToString();
		GameObject ShotPoint = Global.UtilFunction.GetChild(m_ParentObj, temp);
		
		GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BallBullet.transform);
		
		bullet.transform.position = ShotPoint.transform.position;
		bullet.transform.position = new Vector3(bullet.transform.position.x, 0.0f, bullet.transform.position.z);
		
		float angle = Random.Range(m_BossSkill.StartAngle, m_BossSkill.EndAngle );
		bullet.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * angle);
		
		MissileBullet mBullet = bullet.GetComponent<MissileBullet>();
		if(null != mBullet)
		{
			mBullet.m_speed = m_BossSkill.BulletSpeed;
			mBullet.dir = bullet.transform.forward;
		}
		
		DamageInfo info = bullet.GetComponent<DamageInfo>();
		if(null != info)
		{
			info.damage = m_BossSkill.Damage;
		}
		
		// The counter starts at zero by field default, so the repeat stops after exactly
		// m_normalBulletCount spawns.
		m_normalSummonCount++;
		if(m_normalSummonCount >= m_normalBulletCount)
		{
			CancelInvoke("SummonNormalBullet");
		}
	}
	
	/// <summary>
	/// 크랙 궤적인 탄환 스폰
	/// </summary>
	void SummonCrackBullet()
	{
		string temp;
		temp = "ShotPos"+m_BossSkill.ShotPoint.ToString();
		GameObject ShotPoint = Global.UtilFunction.GetChild(m_ParentObj, temp);
		
		GameObject bullet = Global.PrefabMgr.EnemySpawn(m_CrackBullet.transform);
		
		bullet.transform.position = ShotPoint.transform.position;
		bullet.transform.position = new Vector3(bullet.transform.position.x, 0.0f, bullet.transform.position.z);
		
		float angle = Random.Range(m_BossSkill.StartAngle, m_BossSkill.EndAngle );
		Transform transbullet = bullet.transform;
		transbullet.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * angle);
		
		MissileBullet mBullet = bullet.GetComponent<MissileBullet>();
		if(null != mBullet)
		{
			mBullet.m_speed = m_BossSkill.BulletSpeed;
			mBullet.dir = transbullet.forward;
		}
		
		DamageInfo info = bullet.GetComponent<DamageInfo>();
		if(null != info)
		{
			// Only crack bullets receive HP; ball bullets get damage alone.
			info.MaxHp = m_BossSkill.HP;
			info.CurrentHp = m_BossSkill.HP;
			info.damage = m_BossSkill.Damage;
		}
		
		m_crackSummonCount++;
		if(m_crackSummonCount >= m_crackBulletCount)
		{
			CancelInvoke("SummonCrackBullet");
		}
	}
	
	// 스킬 종료
	void EndSkill()
	{
		Object.Destroy(gameObject);
	}
	void SummonBullet()
	{		
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="SkillID">Skill ID.</param>
	public void Init(int SkillID, GameObject parentObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
