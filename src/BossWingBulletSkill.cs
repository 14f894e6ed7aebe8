using UnityEngine;

/// <summary>
/// Fires aimed bullets from one wing's half of the boss's shot points, then removes itself at once.
/// </summary>
public class BossWingBulletSkill : MonoBehaviour {

	public GameObject	m_BulletObjet;	

	//보스모함
	private GameObject m_ParentObj = null;
	
	//사용 중인 스킬 정보
	private QDataBossSkill m_BossSkill = null;
	
	//왼쪽인가 .
	private bool	m_bLeft = false;
	
	// Use this for initialization
	void Start () 
	{
		//발사 할것이 없을 경우 지운다
		if(m_BossSkill == null)
		{
			// Init must run before Start; without skill data there is nothing to fire.
			Destroy(this.gameObject);
			return ;
		}
		
		ShotBullet ();
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	public void Init(int SkillID , GameObject parentObj)
	{
		//스킬 정보 읽기
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		
		m_ParentObj = parentObj;
		
		BossPartBehavior part = m_ParentObj.GetComponent<BossPartBehavior>();
		if(null != part)
		{
			m_bLeft = part.IsLeft;
		}
	}
	
	//총알 발사 하기
	private void ShotBullet()
	{
		//한쪽에서 사용할 포인트 수
		int shotPoint = m_BossSkill.PointCount/2;
		// Points are split in half: with ShotPoint 2 and PointCount 6, the left wing uses ShotPos2
		// to ShotPos4 and the right wing uses ShotPos5 to ShotPos7.
		int startPoint = m_BossSkill.ShotPoint;
		
		//좌측이 아닐경우 , 우측 포인트로 이동
		if(m_bLeft == false)
		{
			startPoint += shotPoint;
		}
		
		//총알 발사
		for(int j = startPoint; j < (startPoint + shotPoint); j++)
		{
			string ShotPos = "ShotPos"; 
			ShotPos += j.ToString();
			
			
			//발사 포지션
			GameObject ShotPosObj = Global.UtilFunction.GetChild(m_ParentObj , ShotPos);
			
			//하나의 포인트에서 가능한 총알 여러개 발사
			for(int k = 0; k < m_BossSkill.BulletCount; ++k)
			{
				GameObject goPlayer = GameObject.FindGameObjectWithTag("Player");	//플레이어 찾음

				GameObject go = Global.PrefabMgr.EnemySpawn(m_BulletObjet.transform);
				if(null != go)
				{
					go.transform.position = ShotPosObj.transform.position;		
					//총알의 높이를 0 으로 맞춘다
					go.transform.position = new Vector3(go.transform.position.x , 0 , go.transform.position.z);
					
					//타겟 지정이 되어 있으면 회전 설정
					if(null != goPlayer)
					{
						// Each bullet is turned toward the player; dir is set opposite to forward,
						// matching the bullet prefab's facing.
						float rot = Global.UtilFunction.ConstAngle(go.transform.position , goPlayer.transform.position);
						go.transform.Rotate(new Vector3(0 , 1 , 0) * rot);
						
						//속도 지정
						MissileBullet bullet = go.GetComponent<MissileBullet>();
						if(null != bullet)
						{
							// Speeds vary within the last 100 units below BulletSpeed, so a volley
							// from one point spreads out along its path.
							bullet.m_speed = Random.Range(m_BossSkill.BulletSpeed - 100f , m_BossSkill.BulletSpeed);
							bullet.dir = -go.transform.forward;
						}
						
						//총알 데미지 지정
						DamageInfo bulletDamageInfo = go.GetComponent<DamageInfo>();
						if(null != bulletDamageInfo)
						{
							bulletDamageInfo.damage = m_BossSkill.Damage;
						}
					}
					else
					{
						// With no player present, spawned bullets are removed rather than left
						// unaimed.
						Destroy(go);
					}
				}
			}
		}

		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
