/*
 * Fires a sweep of lasers across up to five named slots on a boss, one slot at a time, bouncing
 * back and forth along the row. Init gathers the slots into ShotPosObject, picks a random starting
 * end and schedules BulletCount ReadyShot calls with Invoke. Each ReadyShot shows a warning and a
 * charge effect on the slot under ReadyIndex and schedules a LaserShot one second later, which
 * fires from the slot under ShotIndex. Both cursors walk the same list through AddIndexCount, so
 * each shot lands on the slot that was warned one second earlier. Slots whose parent has been
 * hidden are dropped from the list as they are reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class BossConsecutiveLaserSkill : MonoBehaviour
{
    /// <summary>
    /// Copied from the ArrayList passed to Init; SetLaserShotPos searches these parts for the named
    /// slots.
    /// </summary>
    private BossSkillManager.sBossPartsInfo[] m_PartsInfo; 

    private QDataBossSkill m_BossSkill;
    
    private GameObject m_ParentObj;

    private DamageInfo mBossDamageInfo= null;

    private GameObject MainLaserPos = null;

    private int MaxShotCount = 0;

    /// <summary>
    /// ReadyIndex walks ahead to warn and ShotIndex follows one second behind to fire; each cursor
    /// has its own direction of +1 or -1, which AddIndexCount flips at the ends of the list.
    /// </summary>
    private int ReadyIndex = 0;
    private int ShotIndex = 0;

    private int DirectionReadyIndex = 0;
    private int DirectionShotIndex = 0;

    private enum LASER_STEP_TYPE
    {
    	NONE,
    	READY,
    	SHOT,
    }

    public GameObject WarningEffect;
    public GameObject Charge100Effect;
    public GameObject Charge200Effect;
    public GameObject LaserBullet;

	/// <summary>
	/// Slots in the order Init adds them, which fixes the sweep order; ReadyShot removes entries
	/// whose parent is inactive.
	/// </summary>
	private List<GameObject> ShotPosObject = new List<GameObject>();
    private bool isEnd = false;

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

        // The order of these calls sets the slot order in ShotPosObject; MainLaserPos is looked up
        // under the parent object itself rather than among the parts.
        SetLaserShotPos("ShotPos4");
        SetLaserShotPos("ShotPos2");
		SetLaserShotPos("MainLaserPos",m_ParentObj);
		SetLaserShotPos("ShotPos3");
        SetLaserShotPos("ShotPos5");

        MaxShotCount = m_BossSkill.BulletCount;

        // Must run after the slots are collected, because a downward start uses
        // ShotPosObject.Count - 1.
        InitDirection();

		AddLaser();

        // SkillTime and UseDelay are in hundredths of a second; the object lives two seconds past
        // SkillTime, so SkillTime 300 gives 5 s.
        Destroy(gameObject, (m_BossSkill.SkillTime * 0.01f) + 2.0f);

        PutInHeavyGunnerSkill();
    }

    /// <summary>
    /// When the parent has a BossHeavyGunnerBehavior, the skill is moved under the parent and
    /// registered with AddSkill; otherwise it stays where it was created.
    /// </summary>
    void PutInHeavyGunnerSkill()
    {
        BossHeavyGunnerBehavior tHeavyGunner = m_ParentObj.GetComponent<BossHeavyGunnerBehavior>();
        if (tHeavyGunner != null)
        {
            gameObject.transform.parent = m_ParentObj.transform;
            tHeavyGunner.AddSkill(gameObject);
        }
    }

    private void SetLaserShotPos(string ShotNumber,GameObject Obj = null)
    {
        // Without an object, only the first part that has a child of this name is used; if that
        // part is marked destroyed, no slot is added and later parts are not searched.
        if (Obj == null)
        {
            foreach (BossSkillManager.sBossPartsInfo tPartsInfo in m_PartsInfo)
            {
                GameObject tObj = Global.UtilFunction.GetChild(tPartsInfo.partsObj, ShotNumber);

                if (tObj != null)
                {
                    if (tPartsInfo.bDestoroy != true)
                    {
                        ShotPosObject.Add(tObj);
                    }

                    return;
                }
            }
        }
        else
        {
            GameObject tObj = Global.UtilFunction.GetChild(Obj, ShotNumber);


            if (tObj != null)
            {
                ShotPosObject.Add(tObj);
                return;
            }
        }

        return;
    }

    private void InitDirection()
    {
        // Range with integer bounds excludes the max, so this is 0 or 1: 1 starts at the first
        // slot going up, 0 starts at the last slot going down.
        int RandomDir = UnityEngine.Random.Range(0, 2);
        if (RandomDir > 0)
        {
            ReadyIndex = 0;
            ShotIndex = 0;
            DirectionReadyIndex = 1;
            DirectionShotIndex = 1;
        }
        else
        {
            ReadyIndex = ShotPosObject.Count - 1;
            ShotIndex = ShotPosObject.Count - 1;
            DirectionReadyIndex = -1;
            DirectionShotIndex = -1;
        }
    }

	private void AddLaser()
	{
		// With UseDelay 50 and BulletCount 3, ReadyShot runs at 0, 0.5 and 1.0 s.
		int Delay = m_BossSkill.UseDelay;
		for (int i = 0; i < MaxShotCount; ++i)
		{
			Invoke("ReadyShot",(Delay * i) * 0.01f );
		}
	}

    private void ReadyShot()
    {
        // A hidden part loses its slot; this step schedules no shot, so the shot cursor keeps
        // pointing at its slot after the list shrinks. A cursor on the removed slot going up
        // already points at the next one; going down, or past the end, it steps on.
        if (ShotPosObject[ReadyIndex].transform.parent.gameObject.active == false)
        {
            ShotPosObject.RemoveAt(ReadyIndex);

            if (ShotIndex > ReadyIndex)
            {
                ShotIndex--;
            }
            else if (ShotIndex == ReadyIndex && (DirectionShotIndex < 0 || ShotIndex >= ShotPosObject.Count))
            {
                ShotIndex = AddIndexCount(ShotIndex, LASER_STEP_TYPE.SHOT);
            }

            if (DirectionReadyIndex < 0 || ReadyIndex >= ShotPosObject.Count)
            {
                ReadyIndex = AddIndexCount(ReadyIndex, LASER_STEP_TYPE.READY);
            }
            
        }
        else
        {
            if (ShotPosObject[ReadyIndex] != null)
            {
                // The warning is placed at height 200 at the slot's x, with z set to 0.
                Vector3 tStartPos = new Vector3(ShotPosObject[ReadyIndex].transform.position.x, 200.0f, 0.0f);

                Global.PrefabMgr.ParticleSpawn(WarningEffect.transform, tStartPos, Quaternion.identity);

                GameObject tEffectObj = Global.PrefabMgr.EnemySpawn(Charge100Effect.transform);
                if (tEffectObj != null)
                {
                    tEffectObj.transform.position = ShotPosObject[ReadyIndex].transform.position;
                    tEffectObj.transform.parent = ShotPosObject[ReadyIndex].transform;
                    Destroy(tEffectObj, 1.0f);
                }

                // The one-second delay matches the lifetime of the charge effect, so the laser
                // fires as the charge ends.
                Invoke("LaserShot", 1.0f);

                ReadyIndex = AddIndexCount(ReadyIndex, LASER_STEP_TYPE.READY);
            }
        }
    }

	private void LaserShot()
	{
        GameObject m_CloneBullet = Global.PrefabMgr.EnemySpawn(LaserBullet.transform);

        if (m_CloneBullet != null)
        {
            if (ShotPosObject[ShotIndex] != null)
            {
                m_CloneBullet.transform.position = ShotPosObject[ShotIndex].transform.position;
                m_CloneBullet.transform.rotation = Quaternion.identity;
                m_CloneBullet.transform.parent = ShotPosObject[ShotIndex].transform;
            }

            DamageInfo damageInfo = m_CloneBullet.GetComponentInChildren<DamageInfo>();
            if(damageInfo != null)
            {
                damageInfo.damage = m_BossSkill.Damage;
            }
            
            // The laser object is removed 0.3 s after it appears; if the spawn returns null,
            // nothing fires and ShotIndex does not move.
            Destroy(m_CloneBullet, 0.3f);

            ShotIndex = AddIndexCount(ShotIndex, LASER_STEP_TYPE.SHOT);
        }
	}

    /// <summary>
    /// Steps a cursor back and forth along ShotPosObject, bouncing at the ends and flipping that
    /// cursor's direction. With five slots, starting at 0 and going up, the sequence is
    /// 0,1,2,3,4,3,2,1,0,1. With zero or one slot the index comes back unchanged.
    /// </summary>
    private int AddIndexCount(int index,LASER_STEP_TYPE stepType)
    {
        if (ShotPosObject.Count == 0)
        {
            return index;
        }
        else if (ShotPosObject.Count == 1)
        {
            return index;
        }


        int tAddValue = 0;
        switch (stepType)
        {
            case LASER_STEP_TYPE.READY: tAddValue = DirectionReadyIndex; break;
            case LASER_STEP_TYPE.SHOT: tAddValue = DirectionShotIndex; break;
        }

        if (tAddValue > 0)
        {
            // The >= also catches an index left past the end after a removal; the result is Count
            // - 2, floored at 0.
            if (index >= ShotPosObject.Count - 1)
            {
                switch (stepType)
                {
                    case LASER_STEP_TYPE.READY: DirectionReadyIndex *= -1; break;
                    case LASER_STEP_TYPE.SHOT: DirectionShotIndex *= -1; break;
                }

                return Mathf.Max(0, ShotPosObject.Count - 2);
            }

            return Mathf.Min(++index, ShotPosObject.Count - 1);
        }
        else
        {
            // At the bottom the direction flips and the next index is 1, clamped to Count - 1.
            if (index <= 0)
            {
                switch (stepType)
                {
                    case LASER_STEP_TYPE.READY: DirectionReadyIndex *= -1; break;
                    case LASER_STEP_TYPE.SHOT: DirectionShotIndex *= -1; break;
                }

                return Mathf.Min(++index, ShotPosObject.Count - 1);
            }

            return Mathf.Max(--index, 0);
        }
    }

	/// <summary>
	/// Cancels the pending ReadyShot and LaserShot calls so none of them run while the object is
	/// being destroyed.
	/// </summary>
	private void SkillDestroy()
	{
		CancelInvoke ();
		Destroy (gameObject);
	}
}
