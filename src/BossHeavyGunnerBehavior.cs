using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hell-mode heavy gunner, on the same object as its BossAttackBehavior. Its laser skills put
/// themselves under it with AddSkill; they are removed when a new round starts (Enter, after the
/// spawner has given the skill manager the round's stronger skills) and when the heavy gunner is
/// destroyed or leaves.
/// </summary>
public class BossHeavyGunnerBehavior : MonoBehaviour
{
    List<GameObject> m_SubSkills = new List<GameObject>();

    public void Init()
    {
        ClearSkill();
    }

    /// <summary>
    /// A new round: what the last round's skills left is removed and the rotation starts over
    /// with the skills the manager holds now.
    /// </summary>
    public void Enter()
    {
        ClearSkill();
        BossSkillManager manager = GetComponent<BossSkillManager>();
        if (null != manager)
        {
            manager.StopSkill();
        }
    }

    public void AddSkill(GameObject skill)
    {
        m_SubSkills.Add(skill);
    }

    void ClearSkill()
    {
        foreach (GameObject skill in m_SubSkills)
        {
            if (null != skill)
            {
                Destroy(skill);
            }
        }
        m_SubSkills.Clear();
    }

    void OnHitDestroy()
    {
        ClearSkill();
    }

    void DespawnSelf()
    {
        ClearSkill();
    }
}
