using UnityEngine;
using System.Collections;

/// <summary>
/// 보스모함의 날개부품 3개 동시 돌진 공격
/// </summary>
public class BossTripleDashAttackSkill : MonoBehaviour {
	
	/// <summary>
	/// Steps run in declaration order; each state schedules the next with Invoke, so the whole
	/// skill takes 1 + 2 + 1 + 2 + 3 = 9 seconds from Init to SkillEnd.
	/// </summary>
	private enum TripleDashState
	{
		None = 0 , //아무 상태도 아닌 상태
		FirstPartsDash , // 첫 번째 부품 대쉬 상태
		SecondPartsDash , // 두 번째 부픔 대쉬 상태
		PartsReturn , //양쪽 부품 리턴 상태
		BossDash , //보스 대쉬 상태
		BossReturn , //보스 리턴 상태
		SkillEnd , // 스킬 공격 모두 끝난 상태
	}
	
	//스킬 단계 확인
	private TripleDashState mState = TripleDashState.None;
	
	//부품 정보
	private BossSkillManager.sBossPartsInfo[] m_PartsInfo = null;
	//보스 스킬 정보
	private QDataBossSkill m_BossSkill = null;
	
	//보스 날개 본체
	private GameObject m_ParentObj = null;
	
	//원래 z 포지션
	private float orignZPos = 0;
	//원래 부모
	private Transform orignParent = null;
	
	private GameObject mCurrentDashObject = null;
	//다음 상태
	private TripleDashState mNextState = TripleDashState.None;
	//보스 체력
	private DamageInfo mBossDamageInfo = null;

	//대쉬 이펙트
	public GameObject m_DashEffect;
	public GameObject m_DashBoosterEffect;
	
	/// <summary>
	/// Holds pairs: a booster effect at index i and a sky-side effect at i + 1, filled from the
	/// first empty slot.
	/// </summary>
	private GameObject[] m_CloneEffect = new GameObject[6];
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	public void Init(int SkillID , GameObject parentObj , ArrayList parentObjList)
	{
		//스킬 정보 읽기
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		
		// The boss object must carry a DamageInfo, because Update reads its HP every frame from
		// the first frame on.
		m_ParentObj = parentObj;
		
		//부품 정보 카피
		m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		
		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();
		
		for(int i = 0; i < parentObjList.Count; ++i)
		{
			m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];	
		}
		
		//원래 z포지션 , 원래 parent 정보 저장
		for(int i = 0; i < m_PartsInfo.Length; ++i)
		{
			// The first surviving part supplies the shared z position and parent that every part
			// is restored to at SkillEnd.
			if(!m_PartsInfo[i].bDestoroy)
			{
				orignZPos = m_PartsInfo[i].partsObj.transform.position.z;
				orignParent = m_PartsInfo[i].partsObj.transform.parent;
				break;
			}
		}
		
		for(int i = 0; i < parentObjList.Count; ++i)
		{
			// Parts are detached so they can tween in world space independently of the boss;
			// SkillEnd uses a null parent to find which ones to put back.
			m_PartsInfo[i].partsObj.transform.parent = null;
		}
		
		ChangeState(TripleDashState.FirstPartsDash);
		SkillAction();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//부모가 죽으면 날개 삭제 해준다
		CheckBossDestroy();
	}
	
	private void ChangeState(TripleDashState state)
	{
		mState = state;
	}
	
	/// <summary>
	/// 다음상태로 변경
	/// </summary>
	private void ChangeNextStateToAction()
	{		
		mState = mNextState;
		
		SkillAction();
	}
	
	/// <summary>
	/// 상태별 액션 처리
	/// </summary>
	private void SkillAction()
	{
		switch(mState)
		{
		case TripleDashState.FirstPartsDash:
			{
				// A destroyed part skips its dash, but the state timer still advances so the boss
				// dash stays on schedule.
				if(!m_PartsInfo[0].bDestoroy)
				{
					QSoundMgr.Get.Play("Sound/Sound/TwinRush_Obj" , false);
					mCurrentDashObject = m_PartsInfo[0].partsObj;
					DashReady();
				}
			}
			mNextState = TripleDashState.SecondPartsDash;
			Invoke("ChangeNextStateToAction" , 1.0f);
			break;
		case TripleDashState.SecondPartsDash:
			{
				if(!m_PartsInfo[1].bDestoroy)
				{
					QSoundMgr.Get.Play("Sound/Sound/TwinRush_Obj" , false);
					mCurrentDashObject = m_PartsInfo[1].partsObj;
					DashReady();
				}
			}
			mNextState = TripleDashState.PartsReturn;
			// The second part gets 2 seconds (0.5 windup plus 1 dash, with slack) before both
			// parts return.
			Invoke("ChangeNextStateToAction" , 2.0f);
			break;
		case TripleDashState.PartsReturn:
			{
				if(!m_PartsInfo[0].bDestoroy)
				{
					// Each surviving part despawns one effect pair in turn; DespawnDashEffect
					// clears the first filled pair it finds.
					mCurrentDashObject = m_PartsInfo[0].partsObj;
					
					//돌진 이펙트 despawn
					DespawnDashEffect();
					
					DashReturn();
				}
				if(!m_PartsInfo[1].bDestoroy)
				{
					mCurrentDashObject = m_PartsInfo[1].partsObj;
					
					//돌진 이펙트 despawn
					DespawnDashEffect();
					
					DashReturn();
				}
			}
			mNextState = TripleDashState.BossDash;
			Invoke("ChangeNextStateToAction" , 1.0f);
			break;
		case TripleDashState.BossDash:
			{
				QSoundMgr.Get.Play("Sound/Sound/BossRush_Obj" , false);
				mCurrentDashObject = m_ParentObj;
				DashReady();
			}
			mNextState = TripleDashState.BossReturn;
			Invoke("ChangeNextStateToAction" , 2.0f);
			break;
		case TripleDashState.BossReturn:
			{
				//돌진 이펙트 despawn
				DespawnDashEffect();
				
				DashReturn();
			}
			mNextState = TripleDashState.SkillEnd;
			Invoke("ChangeNextStateToAction" , 3.0f);
			break;
		case TripleDashState.SkillEnd:
			{
				//원래 처럼 복구
				for(int i = 0; i < m_PartsInfo.Length; ++i)
				{
					//부품의 parent가 null 인것으로 응용 처리
					if(null == m_PartsInfo[i].partsObj.transform.parent)
					{
						// y is reset to 0 so restored parts sit back on the play plane after the
						// dash tweens.
						m_PartsInfo[i].partsObj.transform.position = 
						new Vector3(m_PartsInfo[i].partsObj.transform.position.x , 
									0 , 
									orignZPos);
						m_PartsInfo[i].partsObj.transform.parent = orignParent;
					}
				}
				
				//보스 이동 재개
				BossAttackBehavior bossAttack = m_ParentObj.GetComponent<BossAttackBehavior>();
				if(null != bossAttack)
				{
					bossAttack.SetMove(true);		
				}

				// Destroying this object ends the skill; any pending Invoke on it is dropped with
				// it.
				Destroy(this.gameObject);
			}
			break;
		}
	}
		
	/// <summary>
	/// 돌진 준비
	/// </summary>
	private void DashReady()
	{
		// Inactive or missing objects are skipped, so a dead part neither moves nor spawns
		// effects.
		if(null != mCurrentDashObject && true == mCurrentDashObject.active)
		{
			//타겟 위치
			Vector3 vec = mCurrentDashObject.transform.position;
			// The windup pulls the object 100 units up in z before the charge toward the player
			// side.
			vec += new Vector3(0 , 0 , 100.0f);
			
			Hashtable args = new Hashtable();
			args["time"] = 0.5f;            //움직이는 시간
			args["position"] = vec;     //목표 위치
			args["delay"] = 0.0f;              //딜레이 !
			args["easeType"] = "easeInOutQuad"; //trans*
			
			iTween.MoveTo(mCurrentDashObject , args);
			
			// The delay matches the 0.5 second windup tween, so the charge starts where the windup
			// ends.
			Invoke("DashAttack" , 0.5f);
		}
	}
	
	/// <summary>
	/// 돌진
	/// </summary>
	private void DashAttack()
	{
		if(null != mCurrentDashObject && true == mCurrentDashObject.active)
		{
			//타겟 위치
			//z 위치 -50 까지 내려간다
			Vector3 targetVec = mCurrentDashObject.transform.position;
			// The charge always ends at z = -50 whatever the starting point, so the dash length
			// depends on the windup position.
			targetVec = new Vector3(targetVec.x , targetVec.y , -50.0f);
			
			float tempTime = 1.0f;
			
			Hashtable args = new Hashtable();
			args["time"] = tempTime;            //움직이는 시간
			args["position"] = targetVec;     //목표 위치
			args["delay"] = 0.0f;              //딜레이 !
			args["easeType"] = "easeInOutQuad"; //trans*
			
			iTween.MoveTo(mCurrentDashObject , args);
			
			//돌진 이펙트
			SpawnDashEffect();
		}
	}
	
	/// <summary>
	/// 돌진 복귀
	/// </summary>
	private void DashReturn()
	{
		if(null != mCurrentDashObject && true == mCurrentDashObject.active)
		{
			//타겟 위치
			Vector3 vec = mCurrentDashObject.transform.position;
			
			BossAttackBehavior behavior = mCurrentDashObject.GetComponent<BossAttackBehavior>();
			if(null != behavior)
			{
				// The boss returns to its appear position z; wing parts, which have no
				// BossAttackBehavior, return to the saved original z.
				vec = new Vector3(vec.x , vec.y , 
								  behavior.AppearPosition.position.z);
			}
			else
			{
				vec = new Vector3(vec.x , vec.y , orignZPos);
			}
			
			float tempTime = 1.0f;
			//돌아오는 이동 속도
			float tempReturnTime = 3.0f;
			
			Hashtable args = new Hashtable();
			// The return takes 1 × 3 = 3 seconds, longer than the 1 second charge.
			args["time"] = tempTime * tempReturnTime;            //움직이는 시간
			args["position"] = vec;     //목표 위치
			args["delay"] = 0.0f;              //딜레이 !
			args["easeType"] = "easeInOutQuad"; //trans*
			
			iTween.MoveTo(mCurrentDashObject , args);
		}
	}
	
	/// <summary>
	/// 대쉬 이펙트 소환
	/// </summary>
	private void SpawnDashEffect()
	{
		// Only even slots start a pair; i + 1 is written alongside i, so pairs occupy slots 0-1,
		// 2-3 and 4-5.
		for(int i = 0; i < m_CloneEffect.Length; ++i)
		{
			if(null == m_CloneEffect[i])
			{
				//불 이펙트
				m_CloneEffect[i] = Global.PrefabMgr.Spawn(m_DashBoosterEffect.transform);
				m_CloneEffect[i].transform.position = mCurrentDashObject.transform.position;
				m_CloneEffect[i].transform.parent = mCurrentDashObject.transform;
				
				//하늘쪽 이펙트
				m_CloneEffect[i + 1] = Global.PrefabMgr.Spawn(m_DashEffect.transform);
				m_CloneEffect[i + 1].transform.position = new Vector3(mCurrentDashObject.transform.position.x , 
																		mCurrentDashObject.transform.position.y , 
																		mCurrentDashObject.transform.position.z - 150);	
				m_CloneEffect[i + 1].transform.parent = mCurrentDashObject.transform;
				break;
			}
		}
	}
	
	/// <summary>
	/// 대쉬 이펙트 지우기
	/// </summary>
	private void DespawnDashEffect()
	{
		for(int i = 0; i < m_CloneEffect.Length; ++i)
		{
			if(null != m_CloneEffect[i])
			{
				//불 이펙트
				if(null != m_CloneEffect[i])
				{
					Global.PrefabMgr.Despawn(m_CloneEffect[i]);
					m_CloneEffect[i] = null;
				}
			
				//하늘쪽 이펙트
				if(null != m_CloneEffect[i + 1])
				{	
					Global.PrefabMgr.Despawn(m_CloneEffect[i + 1]);
					m_CloneEffect[i + 1] = null;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// 죽으면 날개 조각도 사라진다
	/// </summary>
	private void CheckBossDestroy()
	{
		//아직 죽지 않았다.
		if(0 != mBossDamageInfo.CurrentHp)
			return;
		
		// Parts are destroyed even if the state machine is mid-step, because the boss HP reaching
		// exactly 0 ends the skill.
		for(int i = 0; i < m_PartsInfo.Length; ++i)
		{
			if(null != m_PartsInfo[i].partsObj)
			{
				//날개 부품 사라지게
				m_PartsInfo[i].partsObj.SetActiveRecursively(false);
				Destroy(m_PartsInfo[i].partsObj);
			}
		}
		
		//날개 스킬 사라지게
		Destroy(this.gameObject);
	}
}
