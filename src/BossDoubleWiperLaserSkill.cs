/*
 * Runs one twin-laser sweep attack for a boss and then removes itself. Init picks one of two pairs
 * of shot positions at random and fills ShotPosObject with those found on intact parts. It then
 * turns their turret parents to a starting angle with warning lines, registers with a heavy-gunner
 * boss if one is present, and starts the charge effect. One second later LaserShot spawns a laser
 * at each active shot position and sets IsWiper, so for the next two seconds Update swings the
 * turrets back and forth. SkillDestroy then stops pending invokes, sets isEnd and turns the
 * turrets back before the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 광선 수선물
public class BossDoubleWiperLaserSkill : MonoBehaviour
{
    /// <summary>
    /// Shot positions taken from boss parts. Each entry's transform parent is the turret that gets
    /// rotated, and that parent's active flag decides whether the position fires.
    /// </summary>
    private List<GameObject> ShotPosObject = new List<GameObject>();

    private BossSkillManager.sBossPartsInfo[] m_PartsInfo;
    /// <summary>
    /// Degrees swept in one direction before the sweep reverses.
    /// </summary>
    private float MoveAngle = 45;
    /// <summary>
    /// Degrees swept since the last reversal; reset to 0 on each reversal.
    /// </summary>
    private float AddAngle = 0;
    private float startAngle = 0;
    /// <summary>
    /// Sign of the sweep rotation about the turret's z axis; flipped by ChangeDirection.
    /// </summary>
    private float dir = 1;
    /// <summary>
    /// Set by SkillDestroy; once true, Update no longer sweeps.
    /// </summary>
    private bool isEnd = false;
    /// <summary>
    /// True only during the two-second firing window started by LaserShot.
    /// </summary>
    private bool IsWiper = false;
    
    private QDataBossSkill m_BossSkill;

    private GameObject m_ParentObj;

	private DamageInfo mBossDamageInfo;

	private GameObject MainLaserPos;
    public GameObject WarningEffect;
	//100충전
	public GameObject Charge100Effect;
	//200충전
	public GameObject Charge200Effect;
	
    public GameObject LaserBullet;

    public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        m_ParentObj = parentObj;
        mBossDamageInfo = m_ParentObj.GetComponent<DamageInfo>();

        m_PartsInfo = new BossSkillManager.sBossPartsInfo[parentObjList.Count];

        for (int i = 0; i < parentObjList.Count; i++ )
        {
            m_PartsInfo[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
        }

        // Random.Range with int arguments excludes the upper bound, so this picks 0 or 1 with even
        // odds. ShotPosObject must be filled before ReadyTurret runs, because ReadyTurret only
        // rotates turrets already in the list.
        if (Random.Range(0, 2) == 0)
        {
            SetLaserShotPos("ShotPos4");
            SetLaserShotPos("ShotPos3");
            // In this branch the turrets start at -30 and first sweep in the positive direction;
            // the other branch mirrors it with +30 and a negative sweep.
            dir = 1;
            ReadyTurret(-30.0f);
            startAngle = 330.0f;
        }
        else
        {
            SetLaserShotPos("ShotPos2");
            SetLaserShotPos("ShotPos5");
            dir = -1;
            ReadyTurret(30.0f);
            startAngle = 30.0f;
        }

        IsWiper = false;

        PutInHeavyGunnerSkill();
        // LaserShot follows one second later, the same time ReadyTurret gives the turrets to reach
        // the start angle.
        ReadyShot();
    }

    private void ReadyTurret(float fAngle)
    {
        QSoundMgr.Get.Play("Sound/Sound/WarningMissile_Obj", false);

        for (int i = 0; i < ShotPosObject.Count; i++)
        {
            // iTween turns the turret parent to x -90 with the given z angle over one second.
            iTween.RotateTo(ShotPosObject[i].transform.parent.gameObject, new Vector3(-90.0f, 0.0f, fAngle), 1.0f);

            if (null != Global.PrefabMgr.preloader.LineWarningEffect)
            {
                GameObject gob = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.LineWarningEffect.transform);
                // The warning line is placed at height 200 over the shot position and given only
                // its yaw. It is then parented so it follows the turret while it turns.
                gob.transform.position = new Vector3(ShotPosObject[i].transform.position.x, 200.0f, ShotPosObject[i].transform.position.z);
                gob.transform.parent = ShotPosObject[i].transform;
                gob.transform.eulerAngles = new Vector3(0.0f, ShotPosObject[i].transform.eulerAngles.y, 0.0f);

                Destroy(gob, 1.0f);
            }
        }
    }

    private void ReadyShot()
    {
        // Returns before LaserShot is scheduled when no shot position was found.
        if(ShotPosObject.Count == 0)
        {
            return;    
        }

        for (int i = 0; i < ShotPosObject.Count; i++)
        {
            if (ShotPosObject[i] == null)
            {
                continue;
            }

            // A turret whose parent object is inactive gets no charge effect; LaserShot applies
            // the same check.
            if (!ShotPosObject[i].transform.parent.gameObject.active)
            {
                continue;
            }
            
            GameObject gob = Global.PrefabMgr.EnemySpawn(Charge100Effect.transform);
            if (gob != null)
            {
                gob.transform.position = ShotPosObject[i].transform.position;
                gob.transform.parent = ShotPosObject[i].transform;
                Destroy(gob, 1.0f);
            }
        }
        
        Invoke("LaserShot", 1.0f);
    }

    private void LaserShot()
    {
        if (ShotPosObject.Count == 0)
        {
            Invoke("SkillDestroy", 2.0f);
            return;
        }

        for (int i = 0; i < ShotPosObject.Count; i++)
        {
            if (ShotPosObject[i] == null)
            {
                continue;
            }

            if(!ShotPosObject[i].transform.parent.gameObject.active)
            {
                continue;
            }

            GameObject gob = Global.PrefabMgr.EnemySpawn(LaserBullet.transform);
            if (gob != null)
            {
                if (ShotPosObject[i] != null)
                {
                    // The laser is placed at ground height 0 and parented to the shot position, so
                    // it turns with the turret during the sweep.
                    gob.transform.position = new Vector3(ShotPosObject[i].transform.position.x, 0.0f, ShotPosObject[i].transform.position.z);
                    gob.transform.parent = ShotPosObject[i].transform;

                    gob.transform.localRotation = ShotPosObject[i].transform.parent.gameObject.transform.rotation;

                    // The laser ends up with a local rotation of (90, 0, 0) relative to the shot
                    // position.
                    gob.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
                }
                
                DamageInfo laserDmg = gob.GetComponentInChildren<DamageInfo>();
                if (laserDmg) 
                {
                    // Damage comes from the skill data, truncated to int.
                    laserDmg.damage = (int)m_BossSkill.Damage;        
                }
                // Each laser lives two seconds, the same length as the sweep window.
                Destroy(gob, 2.0f);
            }
        }

        IsWiper = true;
        Invoke("CancelWiper", 2.0f);

        // CancelWiper and SkillDestroy are both due after two seconds. SkillDestroy sets isEnd, so
        // the sweep stops whichever of them runs first.
        Invoke("SkillDestroy", 2.0f);
    }

    void CancelWiper()
    {
        IsWiper = false;
    }
    
    // 보스 스킬을 땅군에 넣기
    private void PutInHeavyGunnerSkill()
    {
        BossHeavyGunnerBehavior bossHeavyGunnerBehavior = m_ParentObj.GetComponent<BossHeavyGunnerBehavior>();

        if (bossHeavyGunnerBehavior != null)
        {
            // Parenting under the boss makes the skill object move with it. Without a
            // BossHeavyGunnerBehavior the object is left where it is.
            this.gameObject.transform.parent = m_ParentObj.transform;
            bossHeavyGunnerBehavior.AddSkill(this.gameObject);
        }
    }

    private void SetLaserShotPos(string ShotNumber, GameObject Obj = null)
    {
        if (Obj == null)
        {
            // Parts are searched in order, and the search stops at the first part with a child of
            // this name. That position is added only if the part isn't flagged as destroyed, so a
            // destroyed part yields no laser instead of falling through to a later match.
            foreach (BossSkillManager.sBossPartsInfo mPartsInfo in m_PartsInfo)
            {
                GameObject ShotPos = Global.UtilFunction.GetChild(mPartsInfo.partsObj, ShotNumber);

                if (ShotPos != null)
                {
                    if (!mPartsInfo.bDestoroy)
                    {
                        ShotPosObject.Add(ShotPos);
                    }

                    return;
                }
            }
        }
        else
        {
            // With an explicit object, only that object is searched and no destroyed flag is
            // checked.
            GameObject ShotPos = Global.UtilFunction.GetChild(Obj, ShotNumber);

            if (ShotPos != null)
            {
                ShotPosObject.Add(ShotPos);
                return;
            }
        }
    }

    void Start()
    {
    }       

    // Update is called once per frame
    void Update()
    {
        if(isEnd)
        {
            return;
        }

        WiperTurret();
    }

    void ChangeDirection()
    {
        dir *= -1;
    }

    void WiperTurret()
    {
        if(!IsWiper)
        {
            return;
        }

        if (ShotPosObject.Count == 0)
        {
            return;
        }

        for (int i = 0; i < ShotPosObject.Count; i++)
        {
            // Each turret turns BulletSpeed degrees per second about its local z axis. For
            // example, with BulletSpeed 90, AddAngle reaches 45 after half a second, so the sweep
            // reverses roughly every half second inside the two-second window.
            ShotPosObject[i].transform.parent.gameObject.transform.Rotate(new Vector3(0.0f, 0.0f, dir) * m_BossSkill.BulletSpeed * Time.smoothDeltaTime);
        }

        AddAngle += m_BossSkill.BulletSpeed * Time.smoothDeltaTime;

        // Any overshoot past MoveAngle is dropped when AddAngle resets to 0.
        if(AddAngle >= MoveAngle)
        {
            ChangeDirection();
            AddAngle = 0.0f;
        }
    }

    void WiperEnd()
    {
        for (int i = 0; i < ShotPosObject.Count; i++)
        {
            if (ShotPosObject[i] != null)
            {
                // Turrets ease back to a z angle of 0 over five seconds, which is longer than the
                // two seconds left before this object is destroyed.
                iTween.RotateTo(ShotPosObject[i].transform.parent.gameObject, new Vector3(-90.0f, 0.0f, 0.0f), 5.0f);
            }
        }

        Destroy(gameObject, 2.0f);
    }

    private void SkillDestroy()
    {
        // CancelInvoke with no arguments drops every pending Invoke on this component, including a
        // CancelWiper that is still waiting.
        CancelInvoke();
        isEnd = true;
        WiperEnd();
        Destroy(gameObject, 2.0f);
    }
}
