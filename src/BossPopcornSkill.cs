/*
 * Fires periodic bullet volleys from the boss's parts and side muzzles, then ends. Init loads the
 * skill data and parents this object to the boss at its position. Start finds children Object01 to
 * Object04, plays a sound, and repeats ShotBullet. Each volley fires from the ShotPos child of
 * every part that is not flagged destroyed, then from the boss's ShotPos1 to ShotPos4. After
 * SummonCount volleys the object is destroyed; OnDestroy then zeroes the boss's add_rotSpeed and
 * cancels pending calls.
 */
using UnityEngine;

public class BossPopcornSkill : MonoBehaviour 
{
	public GameObject m_bulletObject1;
	public GameObject m_bulletObject2;
	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	private int summon_count = 0;
	/// <summary>
	/// Start fills indices 0 to 3 with Object01 to Object04; ShotBullet uses the manager's part
	/// index, so part i fires from Object0(i+1).
	/// </summary>
	GameObject[] parts_object = new GameObject[4];
	public void Init( int SkillID, GameObject parentObj) {
		
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj	= parentObj;		
		this.gameObject.transform.position = m_ParentObj.transform.position;
		this.gameObject.transform.parent = m_ParentObj.transform;
	}
	void Start () 
	{
		if (null == m_BossSkill || null == m_ParentObj)
		{
			Destroy(gameObject);
			return;
		}
		
		for (int i = 1; i < 5; i++) {
			parts_object[i-1] = Global.UtilFunction.GetChild (m_ParentObj, "Object0" + i.ToString ());
		}
		
		QSoundMgr.Get.Play("Sound/Sound/PopconShot_Obj", false);
		// First volley after UseDelay hundredths, then one every SkillTime/SummonCount hundredths,
		// e.g. 100, 600 and 6 give a volley each second starting at 1 second.
		InvokeRepeating ("ShotBullet", (float)m_BossSkill.UseDelay/100f, (float)m_BossSkill.SkillTime/ m_BossSkill.SummonCount/100f);

	}
	void Update () 
	{

	}
	
	void ShotBullet()
	{
		BossSkillManager manager = m_ParentObj.GetComponent<BossSkillManager>();
		if (null != manager)
		{
			for (int i=0;i<manager.GetParstCount();i++)
			{
				BossSkillManager.sBossPartsInfo partsInfo = manager.GetPartsInfo(i);
				
				if (!partsInfo.bDestoroy)
				{			
					GameObject shotPos = Global.UtilFunction.GetChild(parts_object[i],"ShotPos");				
					
					if ( null != shotPos )
					{
						GameObject bullet = Global.PrefabMgr.EnemySpawn( m_bulletObject1.transform );
						if ( null != bullet )
						{
							bullet.transform.position = new Vector3(shotPos.transform.position.x,0f,shotPos.transform.position.z);
							
							MissileBullet missile = bullet.GetComponent<MissileBullet>();
							if ( null != missile )
							{
								// Bullets travel along the muzzle's forward axis, so aim follows
								// the shot point's rotation.
								missile.dir = shotPos.transform.forward;
								missile.m_speed = m_BossSkill.BulletSpeed;
							}
							
							DamageInfo damage = bullet.GetComponent<DamageInfo>();
							if ( null != damage )
							{
								damage.damage = m_BossSkill.Damage;
							}
						}
					}
				}
			}
		}
		
		//양옆 포구
		for (int i = 1; i < 5; i++) {
			GameObject shotPos = Global.UtilFunction.GetChild(m_ParentObj,"ShotPos" + i.ToString());
			if (null != shotPos)
			{
				GameObject bullet = Global.PrefabMgr.EnemySpawn( m_bulletObject2.transform );
				if ( null != bullet )
				{
					bullet.transform.position = new Vector3(shotPos.transform.position.x,0f,shotPos.transform.position.z);
					
					MissileBullet missile = bullet.GetComponent<MissileBullet>();
					if ( null != missile )
					{
						missile.dir = shotPos.transform.forward;
						missile.m_speed = m_BossSkill.BulletSpeed;
					}
					
					DamageInfo damage = bullet.GetComponent<DamageInfo>();
					if ( null != damage )
					{
						damage.damage = m_BossSkill.Damage;
					}
				}
			}
		}
		
		summon_count++;
		// SummonCount caps the volleys; the destroy also ends the InvokeRepeating through
		// OnDestroy.
		if (summon_count >= m_BossSkill.SummonCount)
		{
			Destroy(gameObject);
		}
	}
	void OnDestroy()
	{
		if (null != m_ParentObj)
		{
			BossAttackBehavior boss_beh = m_ParentObj.GetComponent<BossAttackBehavior>();
			if (null != boss_beh)
			{
				// Runs on every way the skill ends, so the boss's extra rotation is cleared along
				// with the skill.
				boss_beh.add_rotSpeed = 0.0f;
			}
		}
		CancelInvoke();
	}
}
