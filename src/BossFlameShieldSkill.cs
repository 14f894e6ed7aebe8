/*
 * Puts a timed flame shield on the boss. Start flags the boss's BossAttackBehavior as shielded,
 * spawns the shield under the boss with HP and damage from the skill data, and records when it
 * expires. Update tells the shield once that its time is over. OnDestroy clears the flag and
 * despawns the shield, and DestroyShield is the public way to end the skill.
 */
using UnityEngine;

// 불장판
public class BossFlameShieldSkill : MonoBehaviour
{
    public GameObject m_ShieldObject;
    private QDataBossSkill m_BossSkill;

    private GameObject m_ParentObj;
    private GameObject clone_Shield_obj;

    /// <summary>
    /// Absolute Time.time at which the shield expires.
    /// </summary>
    private float endTime;
    /// <summary>
    /// Cleared after the time-over call, so that call is sent only once.
    /// </summary>
    bool bUpate = true;

    // Use this for initialization
    public void Init(int SkillID,GameObject parentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);

        m_ParentObj = parentObj;
        transform.position = m_ParentObj.transform.position;
        transform.parent = m_ParentObj.transform;
    }
    void Start()
    {
        if (m_BossSkill == null || null == m_ParentObj)
        {
            Destroy(gameObject);
            return;
        }

        BossAttackBehavior bossAttack = m_ParentObj.GetComponent<BossAttackBehavior>();
        if(bossAttack != null)
        {
            bossAttack.m_bShield = true;
        }

        clone_Shield_obj = Global.PrefabMgr.EnemySpawn(m_ShieldObject.transform);
        if (null == clone_Shield_obj)
        {
            Destroy(gameObject);
            return;
        }
        BossFlameShield g = clone_Shield_obj.GetComponent<BossFlameShield>();
        // The shield receives both the boss and this skill object.
        if (null != g) g.Init(m_ParentObj,gameObject);
        clone_Shield_obj.transform.position = m_ParentObj.transform.position;        
       clone_Shield_obj.transform.parent = m_ParentObj.transform;

      DamageInfo damageInfo = clone_Shield_obj.GetComponent<DamageInfo>();
        if (damageInfo != null)
        {
            // Current and max HP are both set from the skill data, so the shield starts at full
            // HP.
            damageInfo.CurrentHp = m_BossSkill.HP;
            damageInfo.MaxHp = m_BossSkill.HP;            
            damageInfo.damage = (int)m_BossSkill.Damage;
        }

        // AbnormalTime is divided by 100 to get seconds; for example, 500 gives a shield lasting 5
        // seconds.
        endTime = (Time.time) + (m_BossSkill.AbnormalTime / 100.0f);
        bUpate = true;
    }

    void Update()
    {
        if (!bUpate) return;
        if (endTime <= Time.time)
        {
            if (null != clone_Shield_obj)
            {
                BossFlameShield t = clone_Shield_obj.GetComponent<BossFlameShield>();
                // Running out of time only notifies the shield; this skill object stays until it
                // is destroyed.
                if (null != t) t.Shield_TimeOver();
            }
            bUpate = false;
        }
    }

    public void DestroyShield()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {

        BossAttackBehavior bossAttack = m_ParentObj.GetComponent<BossAttackBehavior>();
        if (bossAttack != null)
        {
            // Clears the shield flag set in Start, however the skill ends.
            bossAttack.m_bShield = false;
        }

        Global.PrefabMgr.EnemyDespawn(clone_Shield_obj);
    }
}
