/*
 * Drives the boss's SpecialWeapon: Init stores skill data and parent, Start destroys this object
 * if either is missing, otherwise warns and prepares the shot, and FireLaser shoots with the skill
 * damage two seconds later, then destroys this object.
 */
using UnityEngine;

public class BossLaserSkill :  MonoBehaviour {	
	private QDataBossSkill	m_BossSkill;
	private GameObject		m_ParentObj;
	
	void Start()
	{
		if (null == m_BossSkill || null == m_ParentObj)
		{
			Destroy(gameObject);
			return;
		}
		
		PrepareLaser();
	}

	public void Init(int SkillID, GameObject ParentObj) 
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = ParentObj;
	}

	void Update()
	{
	}
	
	void PrepareLaser()
	{
		SpecialWeapon weapon = m_ParentObj.GetComponent<SpecialWeapon>();
		if (weapon)
		{
			weapon.Warnig();
			weapon.PrepareShot();
			Invoke("FireLaser", 2.0f);
		}
	}
	
	void FireLaser()
	{
		SpecialWeapon weapon = m_ParentObj.GetComponent<SpecialWeapon>();
		if (weapon)
		{
			weapon.Shot(m_BossSkill.Damage);
			
			Destroy(gameObject);
		}
	}
	void OnDestroy()
	{
		CancelInvoke();
	}
}
