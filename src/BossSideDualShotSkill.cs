/*
 * Runs a timed boss attack as a state machine. The boss is tweened to x = 0 and its two side parts
 * are detached and pushed 100 units outward. The parts then sweep toward negative z and back while
 * firing sideways bursts, and are tweened back and reattached. Init starts the chain, and each
 * phase schedules the next through Invoke("ChangeNextStateToAction"), except the sweep phases,
 * which MoveToDir advances from Update. CheckBossDestroy removes everything as soon as the boss HP
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class BossSideDualShotSkill : MonoBehaviour
{
	private enum SideDualShotState
	{
		None,
		MoveCenter,
		MovePartsSide,
		MovePartsUnderShot,
		MovePartsUpShot,
		ReturnToOrignPos,
		SkillEnd,
	}
	
	private SideDualShotState		mState;
	private float					mMoveSpeed = 200f;
	
	/// <summary>
	/// Copied from parentObjList in Init; indices 0 and 1 are read directly in several places.
	/// </summary>
	private BossSkillManager.sBossPartsInfo[] m_PartsInfo;
	
	private QDataBossSkill			m_BossSkill;
	private GameObject				m_ParentObj;
	
	private Vector3[]				orignPos;
	private GameObject				mCurrentDashObject;
	
	/// <summary>
	/// Besides naming the next phase, MoveToDir reads this as the current sweep phase, because it
	/// still holds the last state that ChangeNextStateToAction applied.
	/// </summary>
	private SideDualShotState		mNextState;
	
	private bool					isMoveParts;
	private bool					isReturnOrignAngle;
	
	private Vector3					mMoveDir;
	
	public GameObject				mBullet;
	
	private Transform				orignParent;
	private Vector3					orignParentPos;
	
	private DamageInfo				mBossDamageInfo;
	
	private int						ShotCount;
	
	private Vector3					m_OriginAngleVector;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		
		m_ParentObj = parentObj;
		
		m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];

		// Heading the guns turn back to in ReturnToOrignPos, taken from the skill object when Init
		// runs.
		m_OriginAngleVector = transform.forward;

		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();

		orignPos = new Vector3[parentObjList.Count];		
		
		for(int i = 0; i < parentObjList.Count; i++)
		{
			m_PartsInfo[i] = ((BossSkillManager.sBossPartsInfo)(parentObjList[i]));
		}
		
		// Parts found with no parent at SkillEnd are reattached here, so this must be read before
		// MovePartsSide detaches them.
		orignParent = m_PartsInfo[0].partsObj.transform.parent;
		
		// When both parts are already destroyed the skill object is removed and the state
		// machine below does not start.
		if(m_PartsInfo[0].bDestoroy && m_PartsInfo[1].bDestoroy)
		{
			Destroy(gameObject);
			return;
		}
		
		ChangeState(SideDualShotState.MoveCenter);
		SkillAction();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isMoveParts)
		{
			MoveToDir();
		}
		
		if(isReturnOrignAngle) 
		{
			for(int i = 0; i < m_PartsInfo.Length; i++)
			{
				AngleRotateGunParts(i, m_OriginAngleVector);
			}
		}
		
		CheckBossDestroy();
	}
	
	void ChangeState(SideDualShotState state)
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
		switch(mState)
		{
		case SideDualShotState.None:
			break;
		case SideDualShotState.MoveCenter:
			
			BossAttackBehavior bossMove = m_ParentObj.GetComponent<BossAttackBehavior>();
			if(bossMove != null)
			{
				bossMove.SetMove(false);
			}
			
			mCurrentDashObject = m_ParentObj;
			// Center target keeps the boss's z and zeroes x and y; ReturnToOrignPos tweens the
			// boss back to this same point.
			orignParentPos = new Vector3(0, 0, mCurrentDashObject.transform.position.z);
			MoveParts(orignParentPos);
			
			mNextState = SideDualShotState.MovePartsSide;
			// The one-second wait outlasts the 0.5 s tween in MoveParts, so the move finishes
			// before the next phase.
			Invoke("ChangeNextStateToAction", 1f);
			
			break;
		case SideDualShotState.MovePartsSide:
			if(!m_PartsInfo[0].bDestoroy || !m_PartsInfo[1].bDestoroy)
			{
				QSoundMgr.Get.Play("Sound/Sound/symmetryShot_Obj", false);
			}
			
			for(int i = 0; i < m_PartsInfo.Length; i++)
			{
				// Detached so the parts move in world space while the boss is allowed to move
				// again below.
				m_PartsInfo[i].partsObj.transform.parent = null;
			}
			
			for(int i = 0; i < m_PartsInfo.Length; i++)
			{
				orignPos[i] = m_PartsInfo[i].partsObj.transform.position;
				
				mCurrentDashObject = m_PartsInfo[i].partsObj;
				
				// Offset is i * 200 - 100: part 0 goes to x - 100 and part 1 to x + 100.
				MoveParts(new Vector3(mCurrentDashObject.transform.position.x + (i * 200 - 100), 0, mCurrentDashObject.transform.position.z));
			}
			
			BossAttackBehavior bossMoveOff = m_ParentObj.GetComponent<BossAttackBehavior>();
			if(bossMoveOff != null)
			{
				bossMoveOff.SetMove(true);
			}
			
			mNextState = SideDualShotState.MovePartsUnderShot;
			Invoke("ChangeNextStateToAction", 1f);
			
			break;
		case SideDualShotState.MovePartsUnderShot:
			mMoveDir = new Vector3(0f, 0.0f, -1.0f);
			isMoveParts = true;
			// UseDelay is scaled by 0.01 into seconds, so UseDelay 150 starts a burst every 1.5 s.
			InvokeRepeating("SidePartsShot", m_BossSkill.UseDelay * 0.01f, m_BossSkill.UseDelay * 0.01f);
			break;
		case SideDualShotState.MovePartsUpShot:
			// Only the direction flips; isMoveParts and the repeating shot stay as the under-shot
			// phase set them.
			mMoveDir = new Vector3(0f, 0.0f, 1.0f);
			break;
		case SideDualShotState.ReturnToOrignPos:
			CancelInvoke("SidePartsShot");
			isMoveParts = false;
			// Update now turns the guns back toward m_OriginAngleVector on every frame until this
			// object is destroyed.
			isReturnOrignAngle = true;
			
			BossAttackBehavior bossAttackBehavior = m_ParentObj.GetComponent<BossAttackBehavior>();
			if(bossAttackBehavior != null)
			{
				bossAttackBehavior.SetMove(false);
			}
			
			mCurrentDashObject = m_ParentObj;
			MoveParts(orignParentPos);
			
			for(int i = 0; i < m_PartsInfo.Length; i++)
			{
				mCurrentDashObject = m_PartsInfo[i].partsObj;
				MoveParts(orignPos[i]);
			}
			
			mNextState = SideDualShotState.SkillEnd;
			Invoke("ChangeNextStateToAction", 1f);
			
			break;
		case SideDualShotState.SkillEnd:
			for(int i = 0; i < m_PartsInfo.Length; i++)
			{
				if(m_PartsInfo[i].partsObj.transform.parent == null)
				{
					m_PartsInfo[i].partsObj.transform.parent = orignParent;
				}
			}
			
			BossAttackBehavior bossAttackBehaviorOn = m_ParentObj.GetComponent<BossAttackBehavior>();
			if(bossAttackBehaviorOn != null)
			{
				bossAttackBehaviorOn.SetMove(true);
			}
		
			Destroy(gameObject);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Tweens whatever mCurrentDashObject holds, so callers set that field first. A null or
	/// inactive object is left where it is.
	/// </summary>
	void MoveParts(Vector3 MovePos)
	{
		if(mCurrentDashObject != null)
		{
			if(mCurrentDashObject.active)
			{
				Vector3 temp = MovePos;
				
				Hashtable ht = new Hashtable();
        		ht["time"] = 0.5f;
        		ht["position"] = temp;
				ht["delay"] = 0f;
				ht["easeType"] = "easeInOutQuad";
				iTween.MoveTo(mCurrentDashObject, ht);
        	}
		}
	}
	
	void MoveToDir()
	{
		for(int i = 0; i < m_PartsInfo.Length; i++)
		{
			if(m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
			{
				Vector3 v3 = m_PartsInfo[i].partsObj.transform.position;
				// Speed is (200 + AddSpeed) units per second, scaled by the smoothed frame time.
				v3 += mMoveDir * (mMoveSpeed + m_BossSkill.AddSpeed) * Time.smoothDeltaTime;
		
				m_PartsInfo[i].partsObj.transform.position = v3;
				
				// Gun yaw follows the sign of the part's x, pointing along +x or -x.
				AngleRotateGunParts(i, new Vector3(v3.x, 0, 0));
			}
		}
		
		for(int i = 0; i < m_PartsInfo.Length; i++)
		{
			if(m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
			{
				// Only the first qualifying part triggers a switch; break stops a second part from
				// repeating it in the same frame.
				if(m_PartsInfo[i].partsObj.transform.position.z < -100f && mNextState == SideDualShotState.MovePartsUnderShot)
				{
					mNextState = SideDualShotState.MovePartsUpShot;
					ChangeNextStateToAction();
					break;
				}
				else if(m_PartsInfo[i].partsObj.transform.position.z > orignPos[i].z && mNextState == SideDualShotState.MovePartsUpShot)
				{
					// Both parts snap to their recorded z with y = 0, so they line up before the
					// return tween.
					m_PartsInfo[0].partsObj.transform.position = new Vector3(m_PartsInfo[0].partsObj.transform.position.x, 0, orignPos[0].z);
					m_PartsInfo[1].partsObj.transform.position = new Vector3(m_PartsInfo[1].partsObj.transform.position.x, 0, orignPos[1].z);
					mNextState = SideDualShotState.ReturnToOrignPos;
					ChangeNextStateToAction();
					break;
				}
			}
		}
	
		if(!m_PartsInfo[0].partsObj.active && !m_PartsInfo[1].partsObj.active)
		{
			mNextState = SideDualShotState.SkillEnd;
			// Delay 0 runs the end on a later call instead of inside this loop.
			Invoke("ChangeNextStateToAction", 0f);
		}
	}
	
	void SidePartsShot()
	{
		// Movement pauses for the whole burst and resumes when Shot finishes.
		isMoveParts = false;
		Invoke("Shot", 0.5f);
	}
	
	void Shot()
	{
		for(int i = 0; i < m_PartsInfo.Length; i++)
		{
			if(m_PartsInfo[i].partsObj.active && !m_PartsInfo[i].bDestoroy)
			{
				MissileBullet 	ShotObj = Global.PrefabMgr.EnemySpawn(mBullet.transform).GetComponent<MissileBullet>();
				
				ShotObj.m_speed = m_BossSkill.BulletSpeed;
				
				// Part 0 fires along +x and part 1 along -x; the 90 or -90 degree yaw below
				// matches this.
				ShotObj.dir = new Vector3(-i * 2 + 1, 0, 0);
				// Part 0 uses the ShotPoint index and part 1 uses the next index, as the child
				// "ShotPos" + number.
				int shotPoint = i + m_BossSkill.ShotPoint;
				string pointName = "ShotPos" + shotPoint;
				GameObject findObj = Global.UtilFunction.GetChild(m_PartsInfo[i].partsObj, pointName);
				
				ShotObj.transform.position = new Vector3(findObj.transform.position.x, 0, findObj.transform.position.z);
				float EulY = (-i * 2 + 1) * 90;
				ShotObj.transform.Rotate(new Vector3(0, 1, 0) * EulY);
			
				DamageInfo dInfo = ShotObj.GetComponent<DamageInfo>();
				if(null != dInfo)	{	dInfo.damage = m_BossSkill.Damage;	}
			}
		}
		
		ShotCount++;
		
		// The check comes after the increment, so BulletCount 3 gives four volleys 0.1 s apart:
		// counts 1 to 3 pass, and count 4 resets.
		if(ShotCount <= m_BossSkill.BulletCount)
		{
			Invoke("Shot", 0.1f);	
		}
		else
		{
			ShotCount = 0;
			isMoveParts = true;
		}
	}
	
	void AngleRotateGunParts(int partsNum, Vector3 targetPos)
	{
		targetPos.Normalize();							// 정규화 시킨다.

        Quaternion targetRotation = Quaternion.LookRotation(targetPos, Vector3.up);		// targetpos방향의 LookRotation 값을 targetRotation으로 한다.

        Transform GunTransform = m_PartsInfo[partsNum].partsObj.transform.FindChild("Boss_Trinity_sub_cannon");
		
		// Keeps only the yaw, so the cannon turns flat around y.
		targetRotation.eulerAngles = new Vector3(0, targetRotation.eulerAngles.y, 0);
		
		if(GunTransform != null)
		{
			// A step of smoothDeltaTime * 5 moves only part of the way each frame, which gives a
			// gradual turn.
			GunTransform.transform.rotation = Quaternion.Slerp(GunTransform.transform.rotation, targetRotation, Time.smoothDeltaTime * 5);
		}
	}
	
	void CheckBossDestroy()
	{
		// Triggers only at exactly zero; the parts are deactivated before Destroy because Destroy
		// takes effect later in the frame.
		if(mBossDamageInfo.CurrentHp == 0)
		{
			for(int i = 0; i < m_PartsInfo.Length; i++)
			{
				if(m_PartsInfo[i].partsObj != null)
				{
					m_PartsInfo[i].partsObj.SetActiveRecursively(false);
					Destroy(m_PartsInfo[i].partsObj);	
				}
			}
			
			Destroy(gameObject);	
		}
	}
}
