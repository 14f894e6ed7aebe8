/*
 * Fires one fan of bullets from each of the boss part's shot points, all heading toward negative
 * Z, then removes itself. Init stores the skill record and parent; Start destroys the object if no
 * record was found, otherwise fires once.
 */
using UnityEngine;
using LitJson;

// 볼륨이 넓은 방식의 총알 발사 스킬
public class BossSpreadShotSkill : MonoBehaviour {

	public GameObject m_BulletObj;
	
	private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
	
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="SkillID">Skill ID.</param>
	public void Init(int SkillID, GameObject ParetnObj)
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj = ParetnObj;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(m_BossSkill == null)
		{
			Object.Destroy(gameObject);
			return;
		}

		FireBullet();
	}
	
	void FireBullet()
	{
		Vector3 tempDir = new Vector3(0.0f, 0.0f, -1.0f);
		// The fan is symmetric around zero: BulletCount 5 gives j from -2 to 2 and X offsets -0.4,
		// -0.2, 0, 0.2, 0.4; an even count such as 4 gives only three bullets.
		int iBullet = (m_BossSkill.BulletCount-1)/2;
		
		for(int i=m_BossSkill.ShotPoint; i<m_BossSkill.ShotPoint+m_BossSkill.PointCount; ++i)
		{
			string temp = "ShotPos"+i.ToString();
			GameObject ShotPoint = Global.UtilFunction.GetChild(m_ParentObj, temp);
			if(ShotPoint != null)
				ShotPoint.transform.position = new Vector3(ShotPoint.transform.position.x, 0.0f, ShotPoint.transform.position.z);
			
			for (int j=-iBullet; j<= iBullet; ++j) 
			{
				tempDir.x = j*0.2f;
	
				GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BulletObj.transform);
				
				if(ShotPoint != null)
				{
					bullet.transform.position = ShotPoint.transform.position;
				}
				else
				{
					bullet.transform.position = transform.position;
				}
				bullet.transform.position = new Vector3(bullet.transform.position.x
						, 0.0f, bullet.transform.position.z);

				MissileBullet BulletScript = bullet.GetComponent<MissileBullet>();
				if(null != BulletScript)
				{
					// Vector3 is a struct, so each bullet keeps its own copy while tempDir changes
					// on the next pass.
					BulletScript.dir = tempDir;
				}
				
				DamageInfo info = bullet.GetComponent<DamageInfo>();
				if(null != info)
				{
					info.damage = m_BossSkill.Damage;
					info.MaxHp = m_BossSkill.HP;
					info.CurrentHp = m_BossSkill.HP;
				}
			}
		}
		
		Object.Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
