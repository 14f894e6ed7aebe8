/*
 * Runs a timed boss attack in which the parts detach, sweep sideways while firing bullet bursts
 * along -z, then glide back and reattach. Init records the skill data, each part's starting x, a
 * sweep direction toward x 0, and a parent to restore later, then enters PartsMove. Each phase in
 * SkillAction schedules ChangeNextStateToAction, which loads mNextState and runs SkillAction
 * again, giving PartsMove, GatlingShot, ReturnToOrignPos, SkillEnd. While isMoveParts is set,
 * Update moves the parts and bounces them off a narrowed world bound. At any moment, boss HP of
 * exactly 0 destroys the parts and the skill.
 */
using UnityEngine;
using System.Collections;

public class BossMoveGatlingShotSkill :  MonoBehaviour {
	
	enum MoveGatlingState
	{
		None,
		PartsMove,
		GatlingShot,
		ReturnToOrignPos,
		SkillEnd,
	}
	
	private MoveGatlingState mState = MoveGatlingState.None;
	
	private BossSkillManager.sBossPartsInfo[] m_PartsInfo;
	private QDataBossSkill			m_BossSkill;
	private GameObject				m_ParentObj;
	
	/// <summary>
	/// The state entered when the pending ChangeNextStateToAction fires; each phase sets it before
	/// scheduling that call.
	/// </summary>
	private MoveGatlingState mNextState = MoveGatlingState.None;
	
	public GameObject mBullet;
	public GameObject ReadyEffect;
	
	private Vector3 mMoveDir;
	private float mSpeed = 100f;
	/// <summary>
	/// World x of each part at Init, indexed like m_PartsInfo; used as return targets and as the
	/// 360-unit sweep limits in CheckBound.
	/// </summary>
	private float[] orignXPos;
	private bool isMoveParts = false;
	
	/// <summary>
	/// Parent of the first part not flagged destroyed at Init, given back in SkillEnd to parts that
	/// are still detached.
	/// </summary>
	private Transform orignParent;
	private Vector3 orignParentPos;
	
	/// <summary>
	/// Holds one ready effect per part; only two slots, matching the fixed [0] and [1] checks used
	/// elsewhere.
	/// </summary>
	private GameObject[] m_CloneReadyEffect = new GameObject[2];
	
	private DamageInfo mBossDamageInfo;
	
	/// <summary>
	/// Counts volleys within one burst of Shot; reset to 0 when the burst ends.
	/// </summary>
	private int ShotCount = 0;

	private Bounds m_BulletBounds;
	
	void Start () 
	{

	}
	
	public void Init(int SkillID,GameObject parentObj,ArrayList parentObjList) 
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj	= parentObj;
		m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();

		m_BulletBounds = Global.WorldBound.GetBound();

		// Pulls both x edges in by 40 units, e.g. world x from -300 to 300 becomes -260 to 260.
		m_BulletBounds.max = new Vector3(m_BulletBounds.max.x-40f,m_BulletBounds.max.y,m_BulletBounds.max.z);
		m_BulletBounds.min = new Vector3(m_BulletBounds.min.x+40f,m_BulletBounds.min.y,m_BulletBounds.min.z);

		orignXPos = new float[parentObjList.Count];
		for (int i=0;i<parentObjList.Count;i++)
		{
			m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
			orignXPos[i] = m_PartsInfo[i].partsObj.transform.position.x;
		}

		// A boss left of x 0 sweeps right and one on the right sweeps left, so the sweep starts
		// toward the centre.
		if (m_ParentObj.transform.position.x < 0)
		{
			mMoveDir = new Vector3(1f,0f,0f);
		}
		else
		{
			mMoveDir = new Vector3(-1f,0f,0f);
		}
			
		for (int i=0;i<m_PartsInfo.Length;i++)
		{
			if (!m_PartsInfo[i].bDestoroy)
			{
				orignParent = m_PartsInfo[i].partsObj.transform.parent;
				break;
			}
		}
		
		// Unity defers Destroy to the end of the frame, so the state change and SkillAction below
		// still run this frame.
		if (m_PartsInfo[0].bDestoroy && m_PartsInfo[1].bDestoroy)
		{
		    Destroy(gameObject);
		}
		
		ChangeState(MoveGatlingState.PartsMove);
		SkillAction();
	}
	
	void Update () 
	{
		if (isMoveParts)
		{
			MoveParts();
			CheckBound();
		}
		CheckBossDestroy();
	}
	
	void ChangeState(MoveGatlingState state)
	{
		mState = state;
	}
	
	void ChangeNextStateToAction()
	{
		mState = mNextState;
		
		SkillAction();
	}
	
	void SkillAction()
	{
		switch (mState)
		{
		case MoveGatlingState.None:
			break;
		case MoveGatlingState.PartsMove:
		    SpawnParticle();
			// Stored so ReturnToOrignPos can tween the boss back to this x.
			orignParentPos = m_ParentObj.gameObject.transform.position;
			for (int i=0;i<m_PartsInfo.Length;i++)
			{
				// Detaching lets each part move on its own, apart from the boss transform.
				m_PartsInfo[i].partsObj.transform.parent = null;
			}
			isMoveParts = true;

			mNextState = MoveGatlingState.GatlingShot;
			Invoke ("ChangeNextStateToAction",1.5f);
			break;
		case MoveGatlingState.GatlingShot:
		    // Each GatlingShot starts a burst; e.g. UseDelay 50 starts one every 0.5 seconds,
		    // first after 0.5 seconds.
		    InvokeRepeating("GatlingShot",m_BossSkill.UseDelay * 0.01f,m_BossSkill.UseDelay * 0.01f);
	
			mNextState = MoveGatlingState.ReturnToOrignPos;
			// 350 hundredths are taken off, so SkillTime 1000 gives a 6.5-second firing phase.
			Invoke ("ChangeNextStateToAction",(m_BossSkill.SkillTime-350) * 0.01f);
			break;
		case MoveGatlingState.ReturnToOrignPos:
			BossAttackBehavior bossBehav = m_ParentObj.GetComponent<BossAttackBehavior>();
			// Stops the boss's own movement while pieces return; SkillEnd turns it back on.
			if (bossBehav != null)
				bossBehav.SetMove(false);
			ReturnParts(m_ParentObj,orignParentPos.x);		
			
			isMoveParts = false;
			CancelInvoke("GatlingShot");

			for (int i=0;i<m_PartsInfo.Length;i++)
			{
				ReturnParts(m_PartsInfo[i].partsObj,orignXPos[i]);
			}
			
			mNextState = MoveGatlingState.SkillEnd;
			Invoke ("ChangeNextStateToAction",1.5f);
			break;
		case MoveGatlingState.SkillEnd:
			for (int i=0;i<m_PartsInfo.Length;i++)
			{
				// Only parts that are still detached are reparented.
				if (m_PartsInfo[i].partsObj.transform.parent == null)
				{
					m_PartsInfo[i].partsObj.transform.parent = orignParent;
				}
			}
			BossAttackBehavior bossBehav2 = m_ParentObj.GetComponent<BossAttackBehavior>();
			if (bossBehav2 != null)
				bossBehav2.SetMove(true);
			Destroy(gameObject);
			break;
		default:
			break;
		}	
	}
	
	void SpawnParticle()
	{
	    // The sound plays if either of the first two parts is intact.
	    if (!m_PartsInfo[0].bDestoroy || !m_PartsInfo[1].bDestoroy)
	    {
		    QSoundMgr.Get.Play("Sound/Sound/MoveGatling_Obj", false);
	    }
		for (int i=0;i<m_PartsInfo.Length;i++)
		{
		    if (!m_PartsInfo[i].bDestoroy)
		    {
		        if (ReadyEffect != null)
		        {
			        GameObject _weapon = Global.PrefabMgr.Spawn(ReadyEffect.transform);
			        _weapon.transform.position = new Vector3(m_PartsInfo[i].partsObj.transform.position.x,100f,m_PartsInfo[i].partsObj.transform.position.z);
			        _weapon.transform.parent = m_PartsInfo[i].partsObj.transform;
			        m_CloneReadyEffect[i] = _weapon;
			    }
			}
		}
		if (m_CloneReadyEffect[0] != null || m_CloneReadyEffect[1] != null)
		{
		    Invoke("DespawnParticle",1.5f);
		}
	}
	
	void DespawnParticle()
	{
	    for (int i=0;i<m_PartsInfo.Length;i++)
		{
		    if (m_CloneReadyEffect[i] != null)
		    {
				Global.PrefabMgr.Despawn(m_CloneReadyEffect[i]);
				m_CloneReadyEffect[i] = null;
			}
		}
	}
	
	void GatlingShot()
	{
		Shot();
	}
	void Shot()
	{
		for (int i=0;i<m_PartsInfo.Length;i++)
		{
			if (m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
			{
				MissileBullet lunchMissile = Global.PrefabMgr.EnemySpawn(mBullet.transform).GetComponent<MissileBullet>();
				lunchMissile.m_speed = m_BossSkill.BulletSpeed;
				lunchMissile.dir = new Vector3(0f,0f,-1f);
				
				// Part i fires from child ShotPos(i + ShotPoint), e.g. ShotPoint 1 gives ShotPos1
				// on part 0 and ShotPos2 on part 1.
				int ShotPoint = i + m_BossSkill.ShotPoint;
				string POINT = "ShotPos" + ShotPoint.ToString();

				GameObject shotPos = Global.UtilFunction.GetChild(m_PartsInfo[i].partsObj,POINT);	
				lunchMissile.transform.position = new Vector3(shotPos.transform.position.x,0f,shotPos.transform.position.z);
				DamageInfo damage = lunchMissile.GetComponent<DamageInfo>();
				if (null != damage)
				{
					damage.damage = m_BossSkill.Damage;
				}	
			}
		}
		
		ShotCount++;
	
		// Shot re-invokes itself every 0.1 seconds while ShotCount is 3 or less, so each burst is
		// four volleys (counts 1 to 4) before the counter resets.
		if (ShotCount <= 3)
		{
			Invoke("Shot",0.1f);
		}
		else
		{
			ShotCount = 0;
		}
	}
	
	void MoveParts()
	{
		for (int i=0;i<m_PartsInfo.Length;i++)
		{
		    if (m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
		    {
				Vector3 pos = m_PartsInfo[i].partsObj.transform.position;

				// Speed is mSpeed plus AddSpeed per second, e.g. AddSpeed 20 moves 120 units per
				// second along the shared direction.
				pos += mMoveDir * (mSpeed+m_BossSkill.AddSpeed)* Time.smoothDeltaTime;
				m_PartsInfo[i].partsObj.transform.position = pos;
			}
		}
	}
	
	void ReturnParts(GameObject parts,float orignx)
	{
		if (parts != null && parts.active)
		{
			Vector3 pos = parts.transform.position;
			// Target keeps the current z, takes the recorded x, and forces y to 0; iTween eases
			// there over 0.5 seconds.
			pos = new Vector3(orignx,0f,parts.transform.position.z);

			Hashtable hash = new Hashtable();
			hash["time"] = 0.5f;
			hash["position"] = pos;
			hash["delay"] = 0.0f;
			hash["easeType"] = "easeInOutQuad";

			iTween.MoveTo(parts,hash);
		}
	}
		
	void CheckBossDestroy()
	{
	    // Acts only when HP is exactly 0.
	    if (mBossDamageInfo.CurrentHp != 0)
	    {
	        return;
	    }
		
		for (int i=0;i<m_PartsInfo.Length;i++)
		{
			if (null != m_PartsInfo[i].partsObj)
			{
				m_PartsInfo[i].partsObj.SetActiveRecursively(false);
				Destroy(m_PartsInfo[i].partsObj);
			}
		}
		
		Destroy(gameObject);
	}

	void CheckBound()
	{
		// At most one branch runs per frame, and any hit flips the single shared direction for all
		// parts. A part leaving the narrowed bound is nudged 5 units back toward the centre. With
		// one part destroyed, the survivor also turns around 360 units from its start: part 1 to
		// the left, part 0 to the right.
		if (!m_PartsInfo[0].bDestoroy && Global.UtilFunction.OutOfBound(m_BulletBounds,m_PartsInfo[0].partsObj.transform.position))
		{
			m_PartsInfo[0].partsObj.transform.position = new Vector3(m_PartsInfo[0].partsObj.transform.position.x+(m_PartsInfo[0].partsObj.transform.position.x > m_BulletBounds.center.x ? -5f : 5f),0f,m_PartsInfo[0].partsObj.transform.position.z);
			mMoveDir *= -1f;
		}
		else if (!m_PartsInfo[1].bDestoroy && Global.UtilFunction.OutOfBound(m_BulletBounds,m_PartsInfo[1].partsObj.transform.position))
		{
			m_PartsInfo[1].partsObj.transform.position = new Vector3(m_PartsInfo[1].partsObj.transform.position.x+(m_PartsInfo[1].partsObj.transform.position.x > m_BulletBounds.center.x ? -5f : 5f),0f,m_PartsInfo[1].partsObj.transform.position.z);
			mMoveDir *= -1f;
		}

		else if (m_PartsInfo[0].bDestoroy && m_PartsInfo[1].partsObj.transform.position.x < orignXPos[1] - 360f)
		{
			m_PartsInfo[1].partsObj.transform.position = new Vector3(m_PartsInfo[1].partsObj.transform.position.x+5f,0f,m_PartsInfo[1].partsObj.transform.position.z);
			mMoveDir *= -1f;
		}

		else if (m_PartsInfo[1].bDestoroy)
		{
			if (m_PartsInfo[0].partsObj.transform.position.x > orignXPos[0] + 360f)
			{
				m_PartsInfo[0].partsObj.transform.position = new Vector3(m_PartsInfo[0].partsObj.transform.position.x-5f,0f,m_PartsInfo[0].partsObj.transform.position.z);
				mMoveDir *= -1f;
			}
		}
	}	
}
