/*
 * Fires repeated waves of crescendo bullets from the parent's shot points, alternating between two
 * base points. Init loads the skill data and fires the first wave at once. Each ShotCrescendo
 * spawns BulletCount bullets and sets their position, speed, acceleration, side, direction, damage
 * and HP. It then re-invokes itself every UseDelay hundredths of a second until SkillTime divided
 * by UseDelay waves have fired.
 */
using UnityEngine;
using System.Collections
; using System.Collections.Generic;

public class BossMultiCrescendoShotSkill : MonoBehaviour
{
	public GameObject m_BulletObj;
	
	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	
	
	private bool bLeft;
	private int Shot;
	
	private int ShotCount;
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Also catches a destroyed parent, since Unity's null check treats destroyed objects as
		// null.
		if (null == m_BossSkill || null == m_ParentObj)
		{
			Destroy(gameObject);
			return;
		}
	}
	
	
	public void Init(int SkillID, GameObject parentObj) 
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj	= parentObj;
		
		FireMultiCrescendo();
	}
	
	void FireMultiCrescendo()
	{
		Shot = m_BossSkill.ShotPoint;
		ShotCrescendo();
	}
	
	void ShotCrescendo()
	{
		for (int i=0;i<m_BossSkill.BulletCount;i++)
		{
			// The integer Random.Range excludes 10, so rand is 1 to 9 and the z part of the first
			// direction is 0.1 to 0.9.
			int rand = Random.Range(1,10);
			GameObject crescendo = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
			// Picks Shot, Shot+2 or Shot+4, e.g. Shot 3 gives ShotPos3, ShotPos5 or ShotPos7; a
			// missing point falls back to this object's position.
			int ShotPoint = (Random.Range(0,3) * 2) + Shot;
			string POINT = "ShotPos" + ShotPoint.ToString();
			
			GameObject shotPos = Global.UtilFunction.GetChild(m_ParentObj,POINT);			
			
			if (null != shotPos)
			{
				// This moves the shot point object itself onto y 0, not only the bullet.
				shotPos.transform.position = new Vector3(shotPos.transform.position.x,0f,shotPos.transform.position.z);
				crescendo.transform.position = shotPos.transform.position;
			}
			else
			{
				crescendo.transform.position = transform.position;
			}
			
			crescendo.transform.position = new Vector3(crescendo.transform.position.x,0f,crescendo.transform.position.z);
			
			BossCrescendoBullet cres = crescendo.GetComponent<BossCrescendoBullet>();
			if (null != cres)
			{
				cres.m_speed = m_BossSkill.BulletSpeed;
				cres.fAccelSpeed = m_BossSkill.AddSpeed;
				cres.RandShotData();
				// An even base point sends bullets toward -x and an odd one toward +x.
				bLeft = Shot % 2 == 0 ? true : false;
				if (bLeft)
				{
					cres.firstDir = new Vector3(-1,0,0.1f * rand);	
				}
				else
				{
					cres.firstDir = new Vector3(1,0,0.1f * rand);	
				}
				

				cres.bLeft = bLeft;
			}
			
			DamageInfo damage = crescendo.GetComponent<DamageInfo>();
			
			if (null != damage)
			{
				damage.damage = m_BossSkill.Damage;
				damage.MaxHp =  m_BossSkill.HP;
				damage.CurrentHp = m_BossSkill.HP;
			}
			
		}
		
		// Toggles between ShotPoint and ShotPoint+1, e.g. ShotPoint 2 gives waves from 2, 3, 2, 3,
		// so the side alternates each wave.
		Shot = Shot == m_BossSkill.ShotPoint ? m_BossSkill.ShotPoint+1 : m_BossSkill.ShotPoint;
		
		ShotCount++;
		
		// Wave count is SkillTime / UseDelay, e.g. 1000 and 300 give about 3 waves.
		if (ShotCount >= (m_BossSkill.SkillTime / m_BossSkill.UseDelay) )
		{
			Destroy(gameObject);
		}
		else
		{
			Invoke("ShotCrescendo",m_BossSkill.UseDelay * 0.01f);
		}
	}
}
