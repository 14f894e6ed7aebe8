using UnityEngine;

/// <summary>
/// The flame shield a BossFlameShieldSkill puts around its boss. It burns the player on contact
/// with its DamageInfo's damage and ends when its time is over or when the player's shots have
/// broken it (its DamageInfo sends OnHitDestroy); either way it tells the skill, which removes
/// it.
/// </summary>
public class BossFlameShield : MonoBehaviour
{
    GameObject m_SkillObj;
    bool m_bEnd;

    public void Init(GameObject boss, GameObject skillObj)
    {
        m_SkillObj = skillObj;
        m_bEnd = false;
    }

    public void Shield_TimeOver()
    {
        EndShield();
    }

    void OnHitDestroy()
    {
        EndShield();
    }

    void EndShield()
    {
        if (m_bEnd)
            return;

        m_bEnd = true;
        if (null != m_SkillObj)
        {
            m_SkillObj.SendMessage("DestroyShield", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Burn(other);
    }

    void OnTriggerStay(Collider other)
    {
        Burn(other);
    }

    void Burn(Collider other)
    {
        if (m_bEnd || false == other.gameObject.CompareTag("Player"))
            return;

        DamageInfo player = other.GetComponent<DamageInfo>();
        DamageInfo shield = GetComponent<DamageInfo>();
        if (null != player && null != shield)
        {
            player.OnDamage(shield);
        }
    }
}
