/*
 * Aims a turret object at the player and fires one stun bullet from it, then removes itself. Init
 * supplies the skill record and the object to rotate. Start turns the turret over 0.1 s and
 * schedules ShotBullet after the same delay, so the shot leaves once the turn is done. With no
 * tagged player, the skill object is destroyed in Start, or the bullet is destroyed at firing
 * time.
 */
using UnityEngine;

using LitJson;

public class BossStunShotSkill : MonoBehaviour 
{
	public GameObject m_StunBullet;
	
	private QDataBossSkill m_BossSkill;
	private GameObject m_RotaionObj;
	private float m_fAngle;
		
	// Use this for initialization
	void Start () 
	{
		if(m_BossSkill == null)
		{
			Object.Destroy(gameObject);
			return;
		}
		RotationTurret();
	}
	
	void RotationTurret()
	{
		GameObject Playerobj = GameObject.FindGameObjectWithTag("Player");
		if(null != Playerobj)
		{
			m_fAngle = Global.UtilFunction.ConstAngle(m_RotaionObj.transform.position, Playerobj.transform.position);
			iTween.RotateTo( m_RotaionObj , new Vector3(-90,0,m_fAngle) , 0.1f );
			
			Invoke("ShotBullet", 0.1f);
		}
		else
			Object.Destroy(gameObject);
	}
	
	public void Init(int SkillID, GameObject RotObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_RotaionObj = RotObj;
	}
	
	void ShotBullet()
	{
		GameObject StunBullet = Global.PrefabMgr.EnemySpawn(m_StunBullet.transform);

		string temp = "ShotPos"+m_BossSkill.ShotPoint;
		GameObject ShotPoint = Global.UtilFunction.GetChild(m_RotaionObj, temp);
		
		if(null != ShotPoint)
			StunBullet.transform.position = ShotPoint.transform.position;
		else
			StunBullet.transform.position = gameObject.transform.position;
		
		DamageInfo info = StunBullet.GetComponent<DamageInfo>();
		if(null != info)
		{
			info.damage = m_BossSkill.Damage;
		}
		
		BossBulletStun bossStun = StunBullet.GetComponent<BossBulletStun>();
		if(null != bossStun)
		{
			bossStun.m_speed = m_BossSkill.BulletSpeed;
			// AbnormalTime is scaled by 1/100, e.g. 250 gives a 2.5 s stun.
			bossStun.stunTime = m_BossSkill.AbnormalTime/100.0f;
			GameObject Playerobj = GameObject.FindGameObjectWithTag("Player");
			if(null != Playerobj)
			{
				Transform bulletTransform = StunBullet.transform;
				bulletTransform.Rotate(new Vector3(0.0f, 1.0f, 0.0f), m_fAngle);
				// The bullet turns by the angle computed for the turret and travels opposite its
				// forward axis.
				bossStun.dir = -bulletTransform.forward;
			}
			else
			{
				Object.Destroy(StunBullet);
			}
		}
		Object.Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
