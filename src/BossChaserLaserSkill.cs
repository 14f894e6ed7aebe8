/*
 * Fires one laser from each intact shot point on the boss parts in a shuffled order. Each laser is
 * preceded by a warning line and a one-second charge, and after it fires its turret swings toward
 * the player. Init gathers the points and starts ReadyShot, ReadyShot schedules LaserShot, and
 * LaserShot calls CheckNextShot. CheckNextShot either schedules the next ReadyShot or, after the
 * last point, ChaseEnd. AddIndex marks the point being fired, ChaseIndex the turret that Update is
 * steering, and ReturnIndex the next turret that ReturnTurret turns back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 보스 추적용 레이저 발사. 발사 포인트마다 1 번씩 발사 후 종료.
/// </summary>
public class BossChaserLaserSkill : MonoBehaviour 
{
	BossSkillManager.sBossPartsInfo[] m_PartsInfo;
	QDataBossSkill m_BossSkill;
	GameObject m_ParentObj;
	private DamageInfo mBossDamageInfo;

	GameObject MainLaserPos;
	public GameObject WarningEffect;
	public GameObject Charge100Effect;
	public GameObject Charge200Effect;
	public GameObject LaserBullet;

	List<GameObject> ShotPosObject = new List<GameObject>();
	int AddIndex = 0;
	/// <summary>
	/// Starts at -1 so no turret is steered before the first laser fires; CheckNextShot advances it
	/// in step with AddIndex.
	/// </summary>
	int ChaseIndex = -1;
	int ReturnIndex = 0;
	bool isEnd = false;

	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = parentObj;
		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();
		
		m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		for (int i = 0; i < parentObjList.Count; i++)
		{
			m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}

		// 보스 파츠의 발사 포인트를 찾아서 거기서 발사하도록 함.
		SetLaserShotPos("ShotPos4");
		SetLaserShotPos("ShotPos2");
		SetLaserShotPos("ShotPos3");
		SetLaserShotPos("ShotPos5");

		// ShotPosObject 는 정해진 순서대로 발사하기 때문에 순서를 섞어준다.
		RandomShotPos();

		PutInHeavyGunnerSkill();
		ReadyShot();
	}

	// 있는 순서 랜덤하게.
	void RandomShotPos()
	{
		for (int i = 0; i < ShotPosObject.Count; i++)
		{
			// Swaps each slot with a randomly chosen one, so the firing order differs between
			// uses.
			int swap = Random.Range(0, ShotPosObject.Count - 1);
			GameObject temp = ShotPosObject[i];
			ShotPosObject[i] = ShotPosObject[swap];
			ShotPosObject[swap] = temp;
		}
	}

	// 보스의 서브 스킬인 경우에는. BossHeavyGunnerBehavoir 의 리스트에 추가해서 읽어들이도록 함.
	void PutInHeavyGunnerSkill()
	{
		BossHeavyGunnerBehavior behavior = m_ParentObj.GetComponent<BossHeavyGunnerBehavior>();
		if(behavior != null)
		{
			gameObject.transform.parent = m_ParentObj.transform;
			behavior.AddSkill(gameObject);
		}
	}

	// 보스 파츠로부터 발사 포인트를 찾아냄.(영역으로 분류.)
	void SetLaserShotPos(string ShotNumber, GameObject Obj = null)
	{
		if(Obj == null)
		{
			// 가지고 있는 보스 파츠들을 순회하면서 ShotNumber 와 같은 오브젝트를 찾는다.
			foreach(var info in m_PartsInfo)
			{
				GameObject ShotObj = Global.UtilFunction.GetChild(info.partsObj, ShotNumber);
				// The search stops at the first part that has the child, even when that part is
				// destroyed and the point is therefore left out.
				if(ShotObj != null)
				{
					// 파츠가 파괴된 상태가 아니면 리스트에 추가.
					if(info.bDestoroy == false)
					{
						ShotPosObject.Add(ShotObj);
					}
					break;
				}
			}
		}
		else
		{
			// With an explicit object, the point is added without checking whether its part is
			// destroyed.
			GameObject ShotObj = Global.UtilFunction.GetChild(Obj, ShotNumber);
			if(ShotObj != null)
			{
				ShotPosObject.Add(ShotObj);
			}
		}

		return;
	}


	void Update()
	{
		if(isEnd == true)
		{
			return;
		}

		ChaseTurret();
	}

	// 각 발사 포인트로 부터 1 초의 선딜 후 발사함.
	void ReadyShot()
	{
		if(ShotPosObject.Count == 0)
		{
			return;
		}
		if(ShotPosObject.Count - 1 < AddIndex)
		{
			CheckNextShot();
			return;
		}

		if(ShotPosObject[AddIndex] != null)
		{
			// 보스의 몸체가 파괴된 상태라면 스킬사용 중지.
			if (!ShotPosObject[AddIndex].transform.parent.gameObject.active)
			{
				CheckNextShot();
				return;
			}

			QSoundMgr.Get.Play("Sound/Sound/WarningMissile_Obj", false);

			// 경고 가이드 라인.
			if (null != Global.PrefabMgr.preloader.LineWarningEffect)
			{
				GameObject effect2 = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.LineWarningEffect.transform);
				if (null != effect2)
				{
					// The warning line is raised to y 200 above the shot point and removed after
					// one second, matching the charge time before LaserShot.
					effect2.transform.position = new Vector3(ShotPosObject[AddIndex].transform.position.x, 200, ShotPosObject[AddIndex].transform.position.z);
					if (null != effect2.transform.GetChild(0))
					{
						effect2.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, 0);
					}
					effect2.transform.rotation = new Quaternion(0f, ShotPosObject[AddIndex].transform.rotation.y, 0f, 1f);
					GameObject.Destroy(effect2,1);
				}
			}

			GameObject ChargingEffect = Global.PrefabMgr.EnemySpawn(Charge100Effect.transform);
			if(ChargingEffect != null)
			{
				ChargingEffect.transform.position = ShotPosObject[AddIndex].transform.position;
				ChargingEffect.transform.parent = ShotPosObject[AddIndex].transform;
				Destroy(ChargingEffect, 1f);
			}
			Invoke("LaserShot", 1f);
		}
	}

	void LaserShot()
	{
		if(ShotPosObject[AddIndex] != null)
		{
			// 보스의 몸체가 파괴된 상태라면 스킬사용 중지.
			if (!ShotPosObject[AddIndex].transform.parent.gameObject.active)
			{
				CheckNextShot();
				return;
			}

			GameObject LaserBulletObj = Global.PrefabMgr.EnemySpawn(LaserBullet.transform);
			if(LaserBulletObj != null)
			{
				if(ShotPosObject[AddIndex] != null)
				{
					LaserBulletObj.transform.position = new Vector3(ShotPosObject[AddIndex].transform.position.x, 0f, ShotPosObject[AddIndex].transform.position.z);
					// The laser is parented to the shot point, so when ChaseTurret rotates that
					// turret the beam sweeps with it for its two-second life.
					LaserBulletObj.transform.parent = ShotPosObject[AddIndex].transform;
					LaserBulletObj.transform.localRotation  = ShotPosObject[AddIndex].transform.parent.gameObject.transform.rotation;
					LaserBulletObj.transform.localEulerAngles = new Vector3(90f, 0, 0);
				}
				DamageInfo info = LaserBulletObj.GetComponentInChildren<DamageInfo>();
				if (info)
				{
					info.damage = m_BossSkill.Damage;
				}

				// CheckNextShot runs right after firing, so the next point's warning starts
				// UseDelay hundredths of a second later (e.g. 100 gives one second) while this
				// beam is still live.
				CheckNextShot();
				// Two seconds matches the laser's lifetime; each call turns back the next turret
				// in ReturnIndex order, which follows the firing order.
				Invoke("ReturnTurret", 2);
				Destroy(LaserBulletObj, 2f);
			}
		}
	}
	
	void ReturnTurret()
	{
		if(ReturnIndex < 0)
		{
			return;
		}
		if(ReturnIndex >= ShotPosObject.Count)
		{
			return;
		}
		
		if(ShotPosObject[ReturnIndex] != null)
		{
			iTween.RotateTo(ShotPosObject[ReturnIndex].transform.parent.gameObject, new Vector3(-90, 0, 0), 5f);
			ReturnIndex++;
		}
	}

	void CheckNextShot()
	{
		// After the last point ChaseIndex still advances, so that turret is steered until ChaseEnd
		// runs two seconds later.
		if(AddIndex == ShotPosObject.Count - 1)
		{
			ChaseIndex++;
			Invoke("ChaseEnd",2f);
		}
		else
		{
			AddIndex++;
			ChaseIndex++;
			Invoke("ReadyShot", m_BossSkill.UseDelay * 0.01f);
		}
	}


	void ChaseTurret()
	{
		if(ChaseIndex < 0)
		{
			return;
		}
		if(ChaseIndex >= ShotPosObject.Count)
		{
			return;
		}
		
		GameObject playerObj = GameObject.FindWithTag("Player");
		if(playerObj == null)
		{
			return;
		}

		// Steering acts on the shot point's parent, the turret body.
		Vector3 ChasePlayerDir = playerObj.transform.position - ShotPosObject[ChaseIndex].transform.parent.gameObject.transform.position;
		ChasePlayerDir.Normalize();

		float Direct = 0f;
		// Turns toward the side of the turret's facing the player is on: about BulletSpeed
		// degrees a second, not stopping when aimed.
		Vector3 Facing = ShotPosObject[ChaseIndex].transform.parent.gameObject.transform.up;
		// Side is the y component of the cross product of Facing and the player direction; e.g.
		// Facing (0,0,1) and direction (1,0,0) give 1, so Direct is +1.
		float Side = Facing.z * ChasePlayerDir.x - Facing.x * ChasePlayerDir.z;
		if(Side > 0)
		{
			Direct = +1f;
		}
		else
		{
			Direct = -1f;
		}

		ShotPosObject[ChaseIndex].transform.parent.gameObject.transform.Rotate(new Vector3(0f, 0f, Direct)
		                                                                       * m_BossSkill.BulletSpeed * Time.smoothDeltaTime);
	}

	void ChaseEnd()
	{
		// Setting -1 stops ChaseTurret before all turrets turn back to (-90, 0, 0) over five
		// seconds.
		ChaseIndex = -1;
		
		for (int TurretCnt = 0; TurretCnt < ShotPosObject.Count; ++TurretCnt)
		{
			if(ShotPosObject[TurretCnt] != null)
			{
				iTween.RotateTo(ShotPosObject[TurretCnt].transform.parent.gameObject, new Vector3(-90, 0, 0), 5f);
			}
		}

		Destroy(gameObject, 2f);
	}

	/// <summary>
	/// 스킬 사용 중지하도록 함.
	/// </summary>
	void SkillDestroy()
	{
		// ReadyShot() callback 중지.
		CancelInvoke();
		// isEnd stops Update from steering, and the CancelInvoke above drops every pending
		// ReadyShot, LaserShot, ReturnTurret and ChaseEnd call; ChaseEnd is then run directly.
		isEnd = true;

		// 추적 중지 및 정리.
		ChaseEnd();

		Destroy(gameObject, 2f);
	}
}
