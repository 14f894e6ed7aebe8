/*
 * Makes the boss spin in place, roll around the play area bouncing off the world bounds, and
 * finally glide back to where it started. Init records the start position and a random diagonal
 * heading, and Start attaches an effect to the boss. After 2 seconds EnableMove lets Update move
 * the boss for SkillTime / 100 seconds. EndSkill then stops it and tweens it home over 0.5
 * seconds, before DestroySelf removes the effect and this object. Until EndSkill, Update spins the
 * boss at 360 degrees per second around y.
 */
using UnityEngine;
using System.Collections;

public class BossRollingAttackSkill : MonoBehaviour 
{
    public GameObject m_RollingEffect;

    private GameObject m_RollingObj;
    private QDataBossSkill m_BossSkill;
    private float m_fMoveSpeed;
    private Vector3 m_StartPos;
    private bool m_bMove;
    private bool m_bRotation;
    private GameObject m_CloneEffect;

    Bounds bound
    {
        get
        {
            return Global.WorldBound.worldBound;
        }
    }

    Vector3 m_Dir;

    public void Init(int SkillID, GameObject Obj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        m_RollingObj = Obj;

        if (null == m_RollingObj)
        {
            return;
        }

        m_StartPos = m_RollingObj.transform.position;

        float x = Random.Range(0.1f, 0.8f);
        // Integer Random.Range excludes 3, so this is 1 or 2, mapped below to +1 or -1.
        int sign = Random.Range(1, 3);
        if (sign == 2)
            sign = -1;

        Vector3 vTemp = new Vector3(x * sign, 0.0f, x * sign);
        // Both axes share x and sign, so after normalizing the heading is always (0.707, 0, 0.707)
        // or its opposite, and the random x has no effect on the result.
        m_Dir = vTemp.normalized;
    }

	void Start () 
    {
        if (null == m_BossSkill || null == m_RollingObj )
        {
            Destroy(this.gameObject);
            return;
        }

        m_bMove = false;
        m_bRotation = true;
        BossAttackBehavior behavior = m_RollingObj.GetComponent<BossAttackBehavior>();
        if (null != behavior)
        {
            // Without a BossAttackBehavior the speed keeps its default of 0, so the boss spins but
            // never moves.
            m_fMoveSpeed = behavior.moveSpeed;
            Debug.Log("RollingAttack Speed:: " +  m_fMoveSpeed.ToString());

        }

        m_CloneEffect = Global.PrefabMgr.Spawn(m_RollingEffect.transform);
        if (null != m_CloneEffect)
        {
            m_CloneEffect.transform.position = m_RollingObj.transform.position;
            m_CloneEffect.transform.parent = m_RollingObj.transform;
        }


        Invoke("EnableMove", 2.0f);
    }

    void EnableMove()
    {
        m_bMove = true;

        Invoke("EndSkill", (float)m_BossSkill.SkillTime/100.0f);
    }

    void EndSkill()
    {
        if (null == m_RollingObj)
            return;

        m_bMove = false;
        m_bRotation = false;

        // Clears the spin so the boss heads home facing its default orientation.
        m_RollingObj.transform.rotation = Quaternion.identity;

        Hashtable ht = new Hashtable();

        ht["time"] = 0.5f; 
		ht["position"] = m_StartPos;
		ht["delay"] = 0.0001f;
        ht["easeType"] = "easeInOutQuad";

        iTween.MoveTo(m_RollingObj, ht);

        Invoke("DestroySelf", 0.5f);

    }

    void DestroySelf()
    {
        Global.PrefabMgr.EnemyDespawn(m_CloneEffect);
        Destroy(this.gameObject);
    }
	// Update is called once per frame
	void Update () 
    {
        if (null == m_RollingObj)
            return;

        if (m_bRotation)
		    m_RollingObj.transform.Rotate(new Vector3(0.0f, 360.0f * Time.smoothDeltaTime, 0.0f));

		if (m_bMove)
		{
            Vector3 position = m_RollingObj.transform.position;
            // The position is advanced first, then clamped to the bounds below.
            position = position + m_Dir * m_fMoveSpeed * Time.smoothDeltaTime;
            Vector3 vMoveCheck = position;

            bool bCheckMove_x = false;
            bool bCheckMove_z = false;

            if(vMoveCheck.x < bound.min.x)
            {
                vMoveCheck.x = bound.min.x;
                bCheckMove_x = true;
            }
            else if(vMoveCheck.x > bound.max.x)
            {
                vMoveCheck.x = bound.max.x;
                bCheckMove_x = true;
            }

            if (vMoveCheck.z < bound.min.z)
            {
                vMoveCheck.z = bound.min.z;
                bCheckMove_z = true;
            }
            else if (vMoveCheck.z > bound.max.z)
            {
                vMoveCheck.z = bound.max.z;
                bCheckMove_z = true;
            }

            // Reflects the heading on each axis that hit a wall. If x passed bound.max.x, the boss
            // is placed on max.x and its x direction flips, so the next frame moves it back
            // inside.
            if(bCheckMove_x)
            {
                m_Dir.x = -m_Dir.x;
            }

            if(bCheckMove_z)
            {
                m_Dir.z = -m_Dir.z;
            }

            m_RollingObj.transform.position = vMoveCheck;
		}
	}

    void OnDestroy()
    {
        Global.PrefabMgr.Despawn(m_CloneEffect);
    }

}
