/*
 * Runs a timed boss attack as a chain of states. The body glides to the centre, its parts detach
 * and spread into a line, and the body fires alternating fans of bullets. Then everything glides
 * back and the parts are reattached. Each state moves objects through MoveParts and schedules
 * ChangeNextStateToAction with Invoke, which copies mNextState into mState and runs SkillAction
 * again. mCurrentDashObject is shared scratch state that has to be set before each MoveParts call.
 */
using UnityEngine;
using System.Collections;

// 보스 조립형 배리어 스킬. 보스
public class BossBarricadeSkill : MonoBehaviour
{
	/// <summary>
	/// Filled from the list passed to Init; BarricadeParts reads entries 0 and 1, so at least two
	/// parts are expected.
	/// </summary>
	BossSkillManager.sBossPartsInfo[] m_PartsInfo;
	QDataBossSkill m_BossSkill;
	GameObject m_ParentObj;
	/// <summary>
	/// World positions of each part taken at the start of BarricadeParts, indexed like m_PartsInfo;
	/// ReturnToOrignPos uses them as the return targets.
	/// </summary>
	Vector3[] orignPos;
	GameObject mCurrentDashObject;
	BarricadeState mState;
	BarricadeState mNextState;

	float m_AddAngle;	// 총알 하나마다 증가하는 각도.
	float m_StartAngle;	// 처음 발사 위치.
	float m_EndAngle;	// 마지막 발사 위치.
	int m_ShotTimes;	// 쏜 횟수.

	public GameObject m_BulletObjet;
	public GameObject m_LeftEffect;
	public GameObject m_RightEffect;

	/// <summary>
	/// Parent of part 0, recorded in Init; at SkillEnd every part still without a parent is put
	/// under it again.
	/// </summary>
	Transform orignParent;
	/// <summary>
	/// Centre point (0, 0, body z) computed in MoveCenter; ReturnToOrignPos sends the body to this
	/// same point.
	/// </summary>
	Vector3 orignParentPos;
	private DamageInfo mBossDamageInfo;

	private enum BarricadeState
	{
		None,
		MoveCenter,
		BarricadeParts,
		CircleShot,
		ReturnToOrignPos,
		SkillEnd,
	}

	void Start()
	{

	}

	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;
		m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();
		orignPos = new Vector3[parentObjList.Count];

		m_StartAngle = m_BossSkill.StartAngle;
		m_EndAngle = m_BossSkill.EndAngle;
		// Spacing between the bullets of one fan; e.g. StartAngle -60, EndAngle 60 and BulletCount
		// 5 give 30, so the bullets point at -60, -30, 0, 30 and 60.
		m_AddAngle = (m_BossSkill.EndAngle - m_BossSkill.StartAngle) / (m_BossSkill.BulletCount - 1);
		m_ShotTimes = 0;
		for (int i = 0; i < parentObjList.Count; i++)
		{
			m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}

		orignParent = m_PartsInfo[0].partsObj.transform.parent;

		ChangeState(BarricadeState.MoveCenter);
		SkillAction();
	}

	void Update()
	{
		CheckBossDestroy();
	}

	void ChangeState(BarricadeState state)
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
		case BarricadeState.None:
			break;
		case BarricadeState.MoveCenter:
			mCurrentDashObject = m_ParentObj;
			// 보스 본체의 z 위치는 변경하지 않는다.
			orignParentPos = new Vector3(0, 0, mCurrentDashObject.transform.position.z);
			MoveParts(orignParentPos);

			mNextState = BarricadeState.BarricadeParts;
			Invoke("ChangeNextStateToAction", 1f);
			break;

		case BarricadeState.BarricadeParts:
			// 파츠 이동 하기 전에 parent 를 없앤다.
			for (int i = 0; i < m_PartsInfo.Length; i++)
			{
				// Detached so each part can be placed on its own in world space and no longer
				// follows later moves of the body.
				m_PartsInfo[i].partsObj.transform.parent = null;
			}

			if (m_PartsInfo[0].bDestoroy == false || m_PartsInfo[1].bDestoroy == false)
			{
				QSoundMgr.Get.Play("Sound/Sound/TogetherShot_Obj", false);
			}

			for (int i = 0; i < m_PartsInfo.Length; i++)
			{
				orignPos[i] = m_PartsInfo[i].partsObj.transform.position;
				mCurrentDashObject = m_PartsInfo[i].partsObj;
				// Lines the parts up along x at i*200 - 100 while keeping each z: part 0 goes to
				// -100, part 1 to 100 and part 2 to 300.
				MoveParts(new Vector3(i * 200 - 100, 0, mCurrentDashObject.transform.position.z));
			}

			mNextState = BarricadeState.CircleShot;
			Invoke("ChangeNextStateToAction", 1f);
			break;

		case BarricadeState.CircleShot:
			// Fires a fan almost at once and again every 0.5 seconds, until ReturnToOrignPos
			// cancels the repetition two seconds later.
			InvokeRepeating("CircleShot", 0.01f, 0.5f);
			mNextState = BarricadeState.ReturnToOrignPos;
			Invoke("ChangeNextStateToAction", 2f);
			break;

		case BarricadeState.ReturnToOrignPos:
			// 쏘고 있는 것 취소.
			CancelInvoke("CircleShot");

			mCurrentDashObject = m_ParentObj;
			MoveParts(orignParentPos);

			for (int i = 0; i < m_PartsInfo.Length; i++)
			{
				mCurrentDashObject = m_PartsInfo[i].partsObj;
				MoveParts(orignPos[i]);
			}
			mNextState = BarricadeState.SkillEnd;
			Invoke("ChangeNextStateToAction", 1f);
			break;

		case BarricadeState.SkillEnd:
			for (int i = 0; i < m_PartsInfo.Length; i++)
			{
				if (m_PartsInfo[i].partsObj.transform.parent == null)
				{
					m_PartsInfo[i].partsObj.transform.parent = orignParent;
				}
			}

			BossAttackBehavior behavior = m_ParentObj.GetComponent<BossAttackBehavior>();
			if (null != behavior)
			{
				behavior.SetMove(true);
			}

			// Destroying the skill object also ends any Invoke calls still pending on it.
			Object.Destroy(gameObject);
			break;
		}
	}

	// m_StartAngle 부터 m_EndAngle 까지 총알마다 m_AddAngle 을 더해가며 발사.
	void CircleShot()
	{
		// Each volley spawns BulletCount bullets at the body's ShotPos child chosen by ShotPoint,
		// flattened to y 0.
		int ShotPoint = m_BossSkill.ShotPoint;
		string ShotPos = "ShotPos" + ShotPoint.ToString();
		GameObject shotPointObj = Global.UtilFunction.GetChild(m_ParentObj, ShotPos);

		GameObject obj;
		if (m_ShotTimes == 0)
		{
			// Only the first volley of the skill uses the left effect; every later one uses the
			// right effect.
			obj = Global.PrefabMgr.ParticleSpawn(m_LeftEffect.transform);
		}
		else
		{
			obj = Global.PrefabMgr.ParticleSpawn(m_RightEffect.transform);
		}
		if (null != obj)
		{
			obj.transform.position = shotPointObj.transform.position;
		}

		for (int i = 0; i < m_BossSkill.BulletCount; ++i)
		{
			GameObject bulletObj = Global.PrefabMgr.EnemySpawn(m_BulletObjet.transform);

			if (null != bulletObj)
			{
				bulletObj.transform.position = shotPointObj.transform.position;
				bulletObj.transform.position = new Vector3(bulletObj.transform.position.x, 0f, bulletObj.transform.position.z);
				bulletObj.transform.Rotate(new Vector3(0, 1, 0) * (m_StartAngle + m_AddAngle * i));

				MissileBullet bullet = bulletObj.GetComponent<MissileBullet>();
				if (null != bullet)
				{
					bullet.m_speed = m_BossSkill.BulletSpeed;
					bullet.dir = bulletObj.transform.forward;
				}
				DamageInfo info = bulletObj.GetComponent<DamageInfo>();
				if (null != info)
				{
					info.damage = m_BossSkill.Damage;
				}
			}
		}

		// Mirroring the angles makes the next volley fan out on the other side; e.g. 0 to 90 in
		// steps of 30 becomes 0 to -90 in steps of -30.
		m_StartAngle = -m_StartAngle;
		m_EndAngle = -m_EndAngle;
		m_AddAngle = -m_AddAngle;
		m_ShotTimes++;
	}


	void CircleShot1()
	{
		int ShotPoint = m_BossSkill.ShotPoint;
		string ShotPos = "ShotPos" + ShotPoint.ToString();
		GameObject shotPointObj = Global.UtilFunction.GetChild(m_ParentObj, ShotPos);

		GameObject obj;
		if (m_ShotTimes == 0)
		{
			obj = Global.PrefabMgr.ParticleSpawn(m_LeftEffect.transform);
		}
		else
		{
			obj = Global.PrefabMgr.ParticleSpawn(m_RightEffect.transform);
		}
		if (null != obj)
		{
			obj.transform.position = shotPointObj.transform.position;
		}

		for (int i = 0; i < m_BossSkill.BulletCount; ++i)
		{
			GameObject bulletObj = Global.PrefabMgr.EnemySpawn(m_BulletObjet.transform);

			if (null != bulletObj)
			{
				bulletObj.transform.position = shotPointObj.transform.position;
				bulletObj.transform.position = new Vector3(bulletObj.transform.position.x, 0f, bulletObj.transform.position.z);
				bulletObj.transform.Rotate(new Vector3(0, 1, 0) * (m_AddAngle * i));

				MissileBullet bullet = bulletObj.GetComponent<MissileBullet>();
				if (null != bullet)
				{
					bullet.m_speed = m_BossSkill.BulletSpeed;
					bullet.dir = -bulletObj.transform.forward;
				}
				DamageInfo info = bulletObj.GetComponent<DamageInfo>();
				if (null != info)
				{
					info.damage = m_BossSkill.Damage;
				}
			}
		}

		m_StartAngle = -m_StartAngle;
		m_AddAngle = -m_AddAngle;
		m_ShotTimes++;
	}

	void MoveParts(Vector3 MovePos)
	{
		if (mCurrentDashObject != null && mCurrentDashObject.active == true)
		{
			Vector3 movePosition = MovePos; 
			
			Hashtable moveHash = new Hashtable();
			moveHash["time"] = 0.5f;
			moveHash["position"] = movePosition;
			moveHash["delay"] = 0f;
			moveHash["easeType"] = "easeInOutQuad";
			// iTween glides the object to the world position over 0.5 seconds, which is shorter
			// than the one-second waits between states.
			iTween.MoveTo(mCurrentDashObject, moveHash);
		}
	}

	void CheckBossDestroy()
	{
		// Only an HP of exactly zero starts the teardown, in which the parts are deactivated and
		// destroyed together with the skill object.
		if (mBossDamageInfo.CurrentHp == 0)
		{
			// 파츠들 제거. 
			for (int i = 0; i < m_PartsInfo.Length; i++)
			{
				if (m_PartsInfo[i].partsObj != null)
				{
					m_PartsInfo[i].partsObj.SetActiveRecursively(false);
					Destroy(m_PartsInfo[i].partsObj);
				}
			}

			Destroy(gameObject);
		}
		else
		{
			return;
		}
	}

}
