/*
 * Repeats a flame attack from the boss's "ShotPos" a set number of times. In each cycle Fire
 * spawns the flame at the shot position, and EndSkill swaps it for an off effect after SkillTime.
 * Delete_off_effect removes that effect a second later and counts the cycle. After SummonCount
 * cycles the repeating Fire is cancelled and the object destroys itself, and OnDestroy despawns
 * any flame or effect still out.
 */
using UnityEngine;

public class BossFlameSkill : MonoBehaviour
{
    public GameObject flame_bullet;
    public GameObject off_effect;

    private QDataBossSkill m_BossSkill;

    private GameObject parent_object;
    private GameObject clone_flame_bullet;
    private GameObject clone_off_effect;
    private GameObject shot_pos;
    /// <summary>
    /// Completed fire cycles, counted when each off effect is removed.
    /// </summary>
    private int bullet_count;
    // Use this for initialization
    public void Init(int SkillID,GameObject parentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        parent_object = parentObj;

    }
    void Start()
    {
        bullet_count = 0;
        // The repeat period covers the flame, the one-second off effect and a gap of UseDelay. For
        // example, UseDelay 200 and SkillTime 300 give 2 + 3 + 1 = 6 seconds: the flame runs 3
        // seconds, the effect 1, then 2 seconds idle before the next Fire.
        InvokeRepeating("Fire",0.0f,(m_BossSkill.UseDelay + m_BossSkill.SkillTime) / 100.0f + 1);
    }

    void Fire()
    {
        // The shot position is looked up again on every cycle. If it is missing no flame spawns,
        // but EndSkill is still scheduled below, so the cycle still counts.
        shot_pos = Global.UtilFunction.GetChild(parent_object,"ShotPos");

        if(null != shot_pos)
        {
            clone_flame_bullet = Global.PrefabMgr.EnemySpawn(flame_bullet.transform);
            if(null != clone_flame_bullet)
            {
                clone_flame_bullet.transform.position = shot_pos.transform.position;
                clone_flame_bullet.transform.rotation =  shot_pos.transform.rotation;
                // Parented to the shot position's parent, so the flame follows the boss part while
                // it lasts.
                clone_flame_bullet.transform.parent =  shot_pos.transform.parent;

                DamageInfo damageInfo = clone_flame_bullet.GetComponent<DamageInfo>();
                if (null != damageInfo)
                {
                    damageInfo.damage = (int)(m_BossSkill.Damage);
                }

                QSoundMgr.Get.Play("Sound/Sound/FireRotation_Obj", false);
            }
        }
        Invoke("EndSkill", m_BossSkill.SkillTime / 100.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void EndSkill()
    {
        Global.PrefabMgr.EnemyDespawn(clone_flame_bullet);
        clone_flame_bullet = null;
        clone_off_effect = Global.PrefabMgr.EnemySpawn(off_effect.transform);

        if(null != clone_off_effect && null != shot_pos)
        {
            // Uses shot_pos from the last Fire, when that Fire found one.
            clone_off_effect.transform.position = shot_pos.transform.position;
            clone_off_effect.transform.rotation = shot_pos.transform.rotation;
            clone_off_effect.transform.parent = shot_pos.transform.parent;
        }
        Invoke("Delete_off_effect", 1.0f);
    }

    void Delete_off_effect()
    {
        Global.PrefabMgr.EnemyDespawn(clone_off_effect);
        clone_off_effect = null;
        bullet_count++;
        // With SummonCount 1 the attack ends after the first cycle; the object is destroyed one
        // second after the last off effect.
        if (bullet_count >= m_BossSkill.SummonCount)
        {
            CancelInvoke("Fire");
            Invoke("DestroySelf", 1.0f);
        }
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Stops any pending Fire, EndSkill or cleanup calls once the object is being destroyed.
        CancelInvoke();
        if (clone_flame_bullet)
        {
            Global.PrefabMgr.EnemyDespawn(clone_flame_bullet);
            clone_flame_bullet = null;
        }
        if(clone_off_effect)
        {
            Global.PrefabMgr.EnemyDespawn(clone_off_effect);
            clone_off_effect = null;
        }
    }
}
