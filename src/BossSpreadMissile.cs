/*
 * Fires missiles in volleys from one side's half of the boss part's shot points until a missile
 * total is reached, then removes itself. Init loads the skill record, derives the volley interval,
 * attaches to the part and reads which side it sits on. Update accumulates frame time and calls
 * Shot each time the interval passes.
 */
using UnityEngine;


// 무빙 방식의 스킬, 양쪽으로 미사일 차례대로 발사
public class BossSpreadMissile : MonoBehaviour  
{	
	public GameObject m_BulletObject;
	
	private GameObject m_ParentObj;
	
	private int m_ShotCount = 0;		// 발사횟수
	
	private float UpdateInterval = 0.0f;
	
	private int m_BulletCount = 10;		// 발사할 탄막 개수
	private float ShotInterval = 0.5f;	// 탄막 발사될 주기
	
	private QDataBossSkill m_BossSkill;
	
	/// <summary>
	/// Stays false when the parent has no BossPartBehavior, which selects the right-hand points.
	/// </summary>
	private bool m_bLeft;				// 해당 스킬을 발동시키는 파츠가 왼쪽인지 오른쪽인지 체크
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void Init(int SkillID, GameObject parentObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		
		if(null != m_BossSkill)
		{
			// Example: SkillTime 500 and BulletCount 10 give 5 / 10 = 0.5 s per volley.
			ShotInterval = m_BossSkill.SkillTime / 100.0f / m_BossSkill.BulletCount;
		}
		
		m_ParentObj = parentObj;
		
		gameObject.transform.position = m_ParentObj.transform.position;
		
		gameObject.transform.parent = m_ParentObj.transform;
		
		BossPartBehavior partBehavior = m_ParentObj.GetComponent<BossPartBehavior>();
		
		if(null != partBehavior)
		{
			m_bLeft = partBehavior.IsLeft;
		}
		
		m_BulletCount = m_BossSkill.BulletCount;
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateInterval += Time.deltaTime;
		if(UpdateInterval >= ShotInterval)
		{
			Shot();
			// Reset to zero rather than reduced by the interval, so time beyond the interval is
			// dropped.
			UpdateInterval = 0.0f;
		}
	}

	void Shot()
	{
		int PointCount = m_BossSkill.PointCount / 2;	// 한쪽에서 발사될 개수
		int StartPoint = m_BossSkill.ShotPoint;
		
		// 만일 오른쪽이면
		if(m_bLeft == false)
		{
			// The right side takes the upper half: ShotPoint 1 with PointCount 4 gives ShotPos1
			// and ShotPos2 on the left, ShotPos3 and ShotPos4 on the right.
			StartPoint += PointCount;
		}
		
		// 한쪽에서 발사될 총알 개수
		
		for(int i=StartPoint; i<StartPoint+PointCount; i++)
		{
			string StrPoint = "ShotPos"+i.ToString();
			GameObject SpawnPoint = Global.UtilFunction.GetChild(m_ParentObj, StrPoint);
			
			GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);
			if(null != bullet)
			{
				DamageInfo info = bullet.GetComponent<DamageInfo>();
				if(null != info)
				{
					info.MaxHp = m_BossSkill.HP;
					info.CurrentHp = m_BossSkill.HP;
					info.damage = m_BossSkill.Damage;
				}
				
				if(null != SpawnPoint)
				{
					bullet.transform.position = SpawnPoint.transform.position;
				}
				else
				{
					bullet.transform.position = gameObject.transform.position;
				}
				
				float angle = Random.Range(m_BossSkill.StartAngle, m_BossSkill.EndAngle);
				bullet.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * angle);
				
				BossRocketMissile missile = bullet.GetComponent<BossRocketMissile>();
				if(null != missile)
				{
					// 방향 설정하고
					missile.dir = bullet.transform.forward;
					missile.m_speed = m_BossSkill.BulletSpeed;
				}
				
				// Counts missiles, not volleys: two points per volley with BulletCount 10 ends
				// after five volleys.
				m_ShotCount++;
			}
		}
		
		if(m_ShotCount >= m_BulletCount)
			Object.Destroy(gameObject);
	}
}
