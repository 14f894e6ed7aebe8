/*
 * Fires fans of bullets from consecutive shot points on the boss. Init stores the skill data and
 * parent. Start ends the skill if either is missing; otherwise PrepareShot attaches a charge
 * effect to the base shot point and starts FireBullet repeating after one second. Each FireBullet
 * call fires one bullet from each of PointCount points. After BulletCount calls the repeat stops
 * and the object is destroyed two seconds later. OnDestroy despawns every effect gathered in
 * effectList.
 */
using UnityEngine;
using System.Collections.Generic;						//리스트자료구조 컨테이너 사용이유로 등록

public class BossMultiwayshotSkill : MonoBehaviour
{
	public GameObject m_PhotonEffect;
	public GameObject m_PhotonBullet;
	public GameObject m_ShotEffect;
	
	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	private int m_BulletCount;
	/// <summary>
	/// Collects every spawned effect so OnDestroy can despawn them together.
	/// </summary>
	List<GameObject> effectList = new List<GameObject>();
	
	void Start () 
	{
		if (null == m_BossSkill || null == m_ParentObj)
		{
			EndSkill();
			return;
		}
		
		m_BulletCount = 0;
		
		PrepareShot();
	}
	
	public void Init(int SkillID, GameObject ParentObj) 
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = ParentObj;
	}
	
	void PrepareShot()
	{
		GameObject shotPos = Global.UtilFunction.GetChild(m_ParentObj,"ShotPos" + m_BossSkill.ShotPoint.ToString());
		if (null != shotPos)
		{
			GameObject midEffect = Global.PrefabMgr.Spawn(m_PhotonEffect.transform);
			
			if ( null != midEffect )
			{
				midEffect.transform.position = new Vector3(shotPos.transform.position.x, 0, shotPos.transform.position.z);
				midEffect.transform.parent = shotPos.transform;
				
				effectList.Add(midEffect);
			}
		}
		
		// Volley interval is SkillTime spread over BulletCount in hundredths, e.g. 1000 and 10
		// give one volley per second.
		InvokeRepeating("FireBullet", 1f, m_BossSkill.SkillTime / m_BossSkill.BulletCount / 100f);
	}
	
	void FireBullet()
	{
		// xDir cycles -0.3, 0, 0.3 with the volley count, so successive volleys aim left, straight
		// and right along -z.
		float xDir = -0.3f + ((m_BulletCount % 3) * 0.3f);
		
		for (int I=0;I<m_BossSkill.PointCount;I++)
		{
			// Uses points ShotPoint through ShotPoint+PointCount-1; missing points fire nothing.
			GameObject shotPos = Global.UtilFunction.GetChild(m_ParentObj,"ShotPos" + (m_BossSkill.ShotPoint + I).ToString());
			if (null != shotPos)
			{	
				GameObject fireEffect = Global.PrefabMgr.Spawn(m_ShotEffect.transform);
				
				if ( null != fireEffect )
				{
					fireEffect.transform.position = shotPos.transform.position;
					fireEffect.transform.parent = shotPos.transform;
					
					effectList.Add(fireEffect);
				}
				
				GameObject bullet = Global.PrefabMgr.EnemySpawn( m_PhotonBullet.transform );
				if ( null != bullet )
				{
					
					if (null != shotPos )
					{
						bullet.transform.position = shotPos.transform.position;
					}
					else
					{
						bullet.transform.position = transform.position;
					}
					
					MissileBullet missile = bullet.GetComponent<MissileBullet>();
					if ( null != missile )
					{
						missile.dir = new Vector3(xDir, 0, -1);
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
		
		++m_BulletCount;
		
		// Once BulletCount volleys have fired, repeating stops and the skill ends after a 2-second
		// grace.
		if ( m_BulletCount >= m_BossSkill.BulletCount )
		{
			CancelInvoke("FireBullet");
			Invoke("EndSkill", 2f);
		}
	}
	
	void EndSkill()
	{
		Destroy(gameObject);
	}
	
	void Update () 
	{
	}
	
	void OnDestroy()
	{
		foreach (GameObject effect in this.effectList )
		{
			if ( null != effect )
			{
				Global.PrefabMgr.Despawn(effect);
			}
		}
	}
}
