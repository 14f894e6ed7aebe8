using UnityEngine;

/// <summary>
/// Fires two fan volleys, the second mirrored, from every shot point in range.
/// </summary>
public class BossWipeshotSkill : MonoBehaviour {

	public GameObject m_BulletObjet;
	
	public GameObject m_LeftEffect;
	public GameObject m_RightEffect;
	
	private GameObject m_ParentObj = null;
	private QDataBossSkill m_BossSkill = null;
	private float m_AddAngle;
	private float m_StartAngle;
	private int m_ShotTimes;
	
	// Use this for initialization
	void Start ()
	{
		//발사 할것이 없을 경우 지운다
		if(m_BossSkill == null)
		{
			Destroy(this.gameObject);
			return ;
		}
		
		//발사 횟수
		m_ShotTimes = 0;
		m_StartAngle = m_BossSkill.StartAngle;
		// Example: start angle 0, end angle 90, BulletCount 6 gives a 15 degree step; bullets sit
		// at 0 to 75, so the end angle itself is never reached.
		m_AddAngle = (m_BossSkill.EndAngle - m_BossSkill.StartAngle ) / m_BossSkill.BulletCount;

		FireBullet();
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	public void Init(int SkillID , GameObject parentObj)
	{
		//스킬 정보 읽기
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		
		m_ParentObj = parentObj;
	}
	
	/// <summary>
	/// 보스 방사형 탄막 발사!
	/// </summary>
	private void FireBullet()
	{
		for(int j = m_BossSkill.ShotPoint; j < (m_BossSkill.ShotPoint+m_BossSkill.PointCount); j++)
		{
			string ShotPos = "ShotPos";
			ShotPos += j.ToString();


			//발사 포지션
			GameObject ShotPosObj = Global.UtilFunction.GetChild(m_ParentObj , ShotPos);

			// The first volley uses the left effect and the mirrored second volley uses the right
			// one.
			if(m_ShotTimes == 0)
			{
				GameObject goParticle = Global.PrefabMgr.ParticleSpawn(m_LeftEffect.transform);
				if(null != goParticle)
				{
					goParticle.transform.position = ShotPosObj.transform.position;				
				}
			}
			else
			{
				GameObject goParticle = Global.PrefabMgr.ParticleSpawn(m_RightEffect.transform);
				if(null != goParticle)
				{
					goParticle.transform.position = ShotPosObj.transform.position;				
				}
			}
			  

			for(int k = 0; k < m_BossSkill.BulletCount; k++)
			{
				#region : 총알 발사


				GameObject go = Global.PrefabMgr.EnemySpawn(m_BulletObjet.transform);
				if(null != go)
				{
					go.transform.position = ShotPosObj.transform.position;		
					//총알의 높이를 0 으로 맞춘다
					go.transform.position = new Vector3(go.transform.position.x , 0 , go.transform.position.z);

					//같은 수만큼 나눠서 발사 각만큼 회전 시킨뒤 날린다
					go.transform.Rotate(new Vector3(0.0f , 1.0f , 0.0f) * (m_StartAngle + m_AddAngle * k));

					//속도 지정
					MissileBullet bullet = go.GetComponent<MissileBullet>();
					if(null != bullet)
					{
						bullet.m_speed = m_BossSkill.BulletSpeed;
						
						//자신의 방향으로 날림
						bullet.dir = -go.transform.forward;
					}

					//총알 데미지 지정
					DamageInfo bulletDamageInfo = go.GetComponent<DamageInfo>();
					if(null != bulletDamageInfo)
					{
						bulletDamageInfo.damage = m_BossSkill.Damage;
					}
				}
				#endregion
			}
		}
		
		//방사형탄막은 좌우로 양분되어 있으니까 여기서 하나를 더 발사해준다.
		m_StartAngle = -m_StartAngle;
		// Negating the step mirrors the second fan onto the other side.
		m_AddAngle = -m_AddAngle;
		++m_ShotTimes;

		//2번 발사하면
		if(m_ShotTimes >= 2)
		{
			//스킬 종료
			Destroy(this.gameObject);
		}
		else
		{
			//시간차 만큼 스킬 발사 해준다
			Invoke("FireBullet" , m_BossSkill.UseDelay / 2 / 100f);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
