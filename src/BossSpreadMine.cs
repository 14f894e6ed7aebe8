/*
 * Drops a timed series of mine bullets at random spots near the far Z edge of the screen bounds,
 * then removes itself. Init must run before Start: it loads the skill record and attaches this
 * object to the boss part. Start destroys the object if either is missing, otherwise it schedules
 * SummonMine on a fixed interval.
 */
using UnityEngine;
using LitJson;

// 넓은 범위의 미사일 스킬
public class BossSpreadMine : MonoBehaviour {
	
	public GameObject m_BulletObject;

	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	private int repeat_count; 					// 탄환 생성 개수
	
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="SkillID">Skill ID.</param>
	public void Init(int SkillID, GameObject parentObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;
		transform.position = m_ParentObj.transform.position;
		transform.parent = m_ParentObj.transform;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(m_BossSkill == null || null == m_ParentObj)
		{
			Object.Destroy(gameObject);
			return;
		}
		
		repeat_count = 0;
		
		// 주기동안 미사일 스폰
		InvokeRepeating("SummonMine", 0.0f, m_BossSkill.SkillTime/m_BossSkill.SummonCount/100.0f);
	}
	
	void SummonMine()
	{
		// 화면 범위 받아오기
		Bounds ScreenBound = Global.WorldBound.GetBound();
		float randomX = Random.Range(-300.0f, 300.0f);
		// Z stays within the top 200 units of the screen bounds.
		float randomZ = Random.Range(ScreenBound.max.z-200.0f, ScreenBound.max.z);
		
		GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);
		
		if(null != bullet)
		{
			bullet.transform.position = new Vector3(randomX, 0.0f, randomZ);
			
			SpreadMineBullet sc = bullet.GetComponent<SpreadMineBullet>();
			if(null != sc)
			{
				// 총알 스피드 설정
				sc.m_speed = m_BossSkill.BulletSpeed;
			}
			
			DamageInfo info = bullet.GetComponent<DamageInfo>();
			if(null != info)
			{
				info.damage = m_BossSkill.Damage;
				info.CurrentHp = m_BossSkill.HP;
				info.MaxHp = m_BossSkill.HP;
			}
		}
		
		repeat_count++;
		// The check follows the increment, so destruction happens on the call where the count
		// first exceeds SummonCount.
		if(repeat_count > m_BossSkill.SummonCount)
			Object.Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		CancelInvoke();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
