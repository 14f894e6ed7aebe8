/*
 * Drives a boss dash as a chain of timed steps. DashReady backs the object off by 100 in z,
 * DashAttack charges it to z 0 with booster and trail effects attached, and DashReturn moves it
 * back to its appear position before EndSkill removes the skill. Each step schedules the next with
 * Invoke, and all movement is done with iTween MoveTo.
 */
using UnityEngine;
using System.Collections;

public class BossDashSkill : MonoBehaviour 
{
	public GameObject m_DashEffect;
	public GameObject m_DashBoosterEffect;

	private QDataBossSkill m_BossSkill;
	private GameObject m_DashObject;
	private GameObject[] m_CloneEffect = new GameObject[2];

	public void Init(int SkillID, GameObject DashObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_DashObject = DashObj;

	}

	// Use this for initialization
	void Start () 
	{
		// Init must set the skill data before the first frame, or the skill removes itself.
		if(null == m_BossSkill)
		{
			Destroy(gameObject);
			return;
		}

		DashReady();
	}

	void DashReady()
	{
		Vector3 tDashReadyPos = m_DashObject.transform.position;
		tDashReadyPos += new Vector3(0,0,100);

		Hashtable tHashTable = new Hashtable();
		tHashTable["time"] = 0.5f;
		tHashTable["position"] = tDashReadyPos;
		tHashTable["delay"] = 0.0f;
		tHashTable["easeType"] = "easeInOutQuad";
		iTween.MoveTo(m_DashObject, tHashTable);
		// The half-second wait matches the length of the wind-up tween.
		Invoke("DashAttack", 0.5f);
	}
	
	void DashAttack()
	{
		if(null != m_DashObject)
		{
			Vector3 tDestPos = m_DashObject.transform.position;
			tDestPos = new Vector3(tDestPos.x,tDestPos.y,0.0f);

			// SkillTime is in hundredths of a second: 150 gives a 1.5 s charge, and DashReturn
			// waits the same time.
			float tTime = m_BossSkill.SkillTime / 100.0f;

			Hashtable tHashTable = new Hashtable();
			tHashTable["time"] =  tTime;
			tHashTable["position"] = tDestPos;
			tHashTable["delay"] = 0.0f;
			tHashTable["easeType"] = "easeInOutQuad";
			
			iTween.MoveTo(m_DashObject, tHashTable);


			m_CloneEffect[0] = Global.PrefabMgr.Spawn(m_DashBoosterEffect.transform);
			m_CloneEffect[0].transform.position = m_DashObject.transform.position;
			m_CloneEffect[0].transform.parent = m_DashObject.transform;

			m_CloneEffect[1] = Global.PrefabMgr.Spawn(m_DashEffect.transform);
			// The dash effect is placed 150 behind the object in z, and both effects move with it
			// as children.
			m_CloneEffect[1].transform.position = new Vector3(m_DashObject.transform.position.x,m_DashObject.transform.position.y, m_DashObject.transform.position.z - 150);
			m_CloneEffect[1].transform.parent = m_DashObject.transform;

			Invoke("DashReturn", tTime);
		}
	}

	void DashReturn()
	{
		if(null != m_DashObject)
		{
			for (int i = 0; i < 2; i++)
			{
				if (m_CloneEffect[i] != null)
				{
					Global.PrefabMgr.Despawn(m_CloneEffect[i]);
				}
			}

			Vector3 tOriginPos = m_DashObject.transform.position;
			
			BossAttackBehavior tBossAttInfo = m_DashObject.GetComponent<BossAttackBehavior>();
			if(null != tBossAttInfo)
			{
				// Only z is restored; x and y stay where the dash ended. The return takes three
				// times as long as the charge, 4.5 s for SkillTime 150. Without a
				// BossAttackBehavior neither the return move nor EndSkill is scheduled.
				tOriginPos = new Vector3(tOriginPos.x,tOriginPos.y,tBossAttInfo.AppearPosition.position.z);
				
				float tTime = m_BossSkill.SkillTime / 100.0f;
				Hashtable tHashTable = new Hashtable();
				tHashTable["time"] = tTime * 3.0f;
				tHashTable["position"] = tOriginPos;
				tHashTable["delay"] = 0.0f;
				tHashTable["easeType"] = "easeInOutQuad";
				
				iTween.MoveTo(m_DashObject, tHashTable);
				Invoke("EndSkill", tTime * 3.0f);
			}
		}
	}
		
	void EndSkill()
	{
		Destroy(gameObject);
	}

	void Update () 
	{
	}

	/// <summary>
	/// Despawns any effect still referenced and cancels pending steps so that none of them run
	/// after the skill is gone.
	/// </summary>
	private void OnDestroy()
	{
		for (int i = 0; i < 2; i++)
		{
			if (m_CloneEffect[i] != null)
			{
				Global.PrefabMgr.Despawn(m_CloneEffect[i]);
			}
		}

		CancelInvoke();
	}
}
