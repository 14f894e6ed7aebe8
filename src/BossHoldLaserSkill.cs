/*
 * Runs a boss laser attack from two shot points chosen at random on the boss parts: it charges
 * them, fires lasers from them, and then removes itself. Init loads the skill data by ID and
 * copies the parts list. It picks the ShotPos4/ShotPos3 pair or the ShotPos2/ShotPos5 pair,
 * registers with a heavy-gunner behavior if the boss has one, and starts ReadyShot. ReadyShot
 * shows a one-second charge effect on each usable point and then invokes LaserShot. LaserShot
 * spawns a damaging laser on each point and schedules SkillDestroy. Skill timings are in
 * hundredths of a second and are scaled by 0.01.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossHoldLaserSkill :  MonoBehaviour {

	private BossSkillManager.sBossPartsInfo[] m_PartsInfo;
	private QDataBossSkill			m_BossSkill;
	private GameObject				m_ParentObj;

	private DamageInfo mBossDamageInfo;
	
	public GameObject WarningEffect;
	public GameObject Charge100Effect;
	public GameObject Charge200Effect;
	public GameObject LaserBullet;
	
	/// <summary>
	/// Filled only by SetLaserShotPos during Init; an entry is used only if its parent object is
	/// still active when charging and when firing.
	/// </summary>
	private List<GameObject> ShotPosObject = new List<GameObject>();
	private GameObject MainLaserPos;
	
	public void Init(int SkillID,GameObject parentObj,ArrayList parentObjList) 
	{
		m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
		m_ParentObj	= parentObj;
		mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();
		m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		for (int i=0;i<parentObjList.Count;i++)
		{
			m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}
		
		// The integer Random.Range excludes its upper bound, so this is an even 0-or-1 choice
		// between the two pairs.
		if (Random.Range(0,2) == 0)
		{
		    SetLaserShotPos("ShotPos4",null);
		    SetLaserShotPos("ShotPos3",null);
		}
		else
		{
		    SetLaserShotPos("ShotPos2",null);
		    SetLaserShotPos("ShotPos5",null);
		}
		
		PutInHeavyGunnerSkill();
		ReadyShot();
	}
	
	void ReadyShot()
	{		
		if (ShotPosObject.Count != 0)
		{
		    for (int i=0;i<ShotPosObject.Count;i++)
		    {
		        if (ShotPosObject[i] != null)
		        {
                    // A point whose part was deactivated after Init gets no effect, and it is
                    // skipped again in LaserShot.
                    if (!ShotPosObject[i].transform.parent.gameObject.active)
					    continue;
                    
            		GameObject _charge100Effect = Global.PrefabMgr.EnemySpawn(Charge100Effect.transform);
				    if (_charge100Effect != null)
				    {
					    _charge100Effect.transform.position = ShotPosObject[i].transform.position;
					    _charge100Effect.transform.parent = ShotPosObject[i].transform;
					    // The charge effect lives 1 second, the same as the Invoke delay below, so
					    // it vanishes as the laser fires.
					    Destroy(_charge100Effect,1.0f);
				    }
			    }
            }
            Invoke ("LaserShot",1.0f);
        }
    }
	
	void LaserShot()
	{
	    if (ShotPosObject.Count != 0)
	    {
		    for (int i=0;i<ShotPosObject.Count;i++)
		    {
		        if (ShotPosObject[i] != null)
		        {
                    if (!ShotPosObject[i].transform.parent.gameObject.active)
					    continue;
                    
            		GameObject _weapon = Global.PrefabMgr.EnemySpawn(LaserBullet.transform);
				    if (_weapon != null)
				    {
				        if (ShotPosObject[i] != null)
				        {
					        // y is flattened to 0 so the laser sits on the gameplay plane under
					        // the shot point.
					        _weapon.transform.position = new Vector3(ShotPosObject[i].transform.position.x,0.0f,ShotPosObject[i].transform.position.z);
					        _weapon.transform.parent = ShotPosObject[i].transform;
					        _weapon.transform.localRotation = ShotPosObject[i].transform.parent.gameObject.transform.rotation;
					        // Setting localEulerAngles replaces the localRotation assigned just
					        // above, so the laser ends at 90 degrees about X relative to the shot
					        // point.
					        _weapon.transform.localEulerAngles = new Vector3(90.0f,0.0f,0.0f);
                        }
					    DamageInfo weaponDamage = _weapon.GetComponentInChildren<DamageInfo>();
					    if (weaponDamage)
					    {
						    weaponDamage.damage = m_BossSkill.Damage;
					    }
					    // UseDelay sets the laser lifetime, e.g. 150 gives 1.5 seconds.
					    Destroy(_weapon,m_BossSkill.UseDelay * 0.01f);
				    }
                }
            }
        }
        // Scheduled even when no laser spawned, so the skill object is always removed, e.g.
        // SkillTime 300 removes it 3 seconds after firing.
        Invoke("SkillDestroy",m_BossSkill.SkillTime * 0.01f);
    }
    
    /// <summary>
    /// Parents this skill under the boss and hands it to BossHeavyGunnerBehavior; without that
    /// component the skill stays unparented.
    /// </summary>
    void PutInHeavyGunnerSkill()
    {
        BossHeavyGunnerBehavior bhg = m_ParentObj.GetComponent<BossHeavyGunnerBehavior>();
        if (bhg != null)
        {
            gameObject.transform.parent = m_ParentObj.transform;
            bhg.AddSkill(gameObject);
        }
    }
    
    /// <summary>
    /// With no Obj, scans the parts in order; the first part that has a child named ShotNumber ends
    /// the search, and the point is added only if that part is not flagged destroyed. With Obj,
    /// only that object is searched.
    /// </summary>
    void SetLaserShotPos(string ShotNumber,GameObject Obj = null)
	{
	    if (Obj == null)
	    {
		    foreach (BossSkillManager.sBossPartsInfo info in m_PartsInfo)
		    {
		        GameObject _shotPosObj = Global.UtilFunction.GetChild(info.partsObj,ShotNumber);
			    if (_shotPosObj != null)
			    {
			        if (!info.bDestoroy)
			        {
				        ShotPosObject.Add(_shotPosObj);
					}
			        return;
			    }
		    }
		}
		else
		{
			GameObject _bodyShotPosObj = Global.UtilFunction.GetChild(Obj,ShotNumber);
			if (_bodyShotPosObj != null)
			{
				ShotPosObject.Add(_bodyShotPosObj);
				return;
		    }
		}
	}

	void Start () 
	{
	    
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void SkillDestroy()
	{
	    // Clears any pending LaserShot or SkillDestroy before the object goes away.
	    CancelInvoke();
	    Destroy(gameObject);
	}
}
