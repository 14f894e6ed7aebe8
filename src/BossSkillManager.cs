using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds a boss's parts and skills and plays the skills in turn. InitSkillManager gives every
/// BossPartBehavior under the boss its ability (from the boss row's PartsIDs, matched by part
/// type) and builds the skill list: the boss row's own SkillIDs, fired from the boss, and each
/// part's SkillIDs, fired from the parts of that type. The boss's BossSkillFire components run the
/// skills: each takes, in order, the skills whose table SkillType matches its own (the first one
/// also takes the rest) and starts the next one SkillInterval seconds after the last ended. Skills
/// of a part type whose parts are all destroyed are passed over.
/// </summary>
public class BossSkillManager : MonoBehaviour
{
    /// <summary>
    /// Which skills a BossSkillFire runs, after the table's SkillType column: the main rotation,
    /// or sub skills that run beside it.
    /// </summary>
    public enum BOSS_SKILL_TYPE
    {
        Main,
        Sub,
    }

    public class sBossPartsInfo
    {
        public GameObject partsObj;
        public BossPartBehavior partsBehavior;
        public bool bDestoroy;
    }

    public class sSkillInfo
    {
        public BOSS_PARTS_TYPE partType;
        public int SkillID;
    }

    /// <summary>
    /// Seconds between the end of one skill and the start of the next on the same BossSkillFire.
    /// </summary>
    public float SkillInterval = 1.5f;

    ArrayList m_PartsList = new ArrayList();
    List<sSkillInfo> m_SkillList = new List<sSkillInfo>();

    BossSkillFire[] m_SkillFires = new BossSkillFire[0];
    int[] m_NextSkill = new int[0];
    float[] m_WaitTime = new float[0];

    public void InitSkillManager(QDataBossAbility data)
    {
        m_PartsList.Clear();
        m_SkillList.Clear();

        foreach (BossPartBehavior part in GetComponentsInChildren<BossPartBehavior>(true))
        {
            // Parts destroyed in an earlier life of this pooled boss come back.
            part.gameObject.SetActive(true);
            if (null == part.bossObject)
            {
                part.bossObject = gameObject;
            }

            int partsID = FindPartsID(data, part.PartsType);
            if (partsID != 0)
            {
                part.InitAbility(partsID);
            }

            sBossPartsInfo info = new sBossPartsInfo();
            info.partsObj = part.gameObject;
            info.partsBehavior = part;
            info.bDestoroy = false;
            m_PartsList.Add(info);

            if (null != part.m_PartsAblilty)
            {
                foreach (int skillID in part.m_PartsAblilty.SkillIDs)
                {
                    AddSkill(part.PartsType, skillID);
                }
            }
        }

        if (null != data && null != data.SkillIDs)
        {
            foreach (int skillID in data.SkillIDs)
            {
                AddSkill(BOSS_PARTS_TYPE.None, skillID);
            }
        }

        m_SkillFires = GetComponents<BossSkillFire>();
        m_NextSkill = new int[m_SkillFires.Length];
        m_WaitTime = new float[m_SkillFires.Length];
        for (int i = 0; i < m_WaitTime.Length; i++)
        {
            m_WaitTime[i] = SkillInterval;
        }
    }

    int FindPartsID(QDataBossAbility data, BOSS_PARTS_TYPE type)
    {
        if (null == data || null == data.PartsIDs)
        {
            return 0;
        }
        foreach (int partsID in data.PartsIDs)
        {
            QDataBossPartsAbility parts = QGameDataMgr.Get.FindBossPartsAbilityData(partsID);
            if (null != parts && parts.PartsType == type)
            {
                return partsID;
            }
        }
        return 0;
    }

    void AddSkill(BOSS_PARTS_TYPE type, int skillID)
    {
        if (skillID == 0 || m_SkillList.Exists(s => s.partType == type && s.SkillID == skillID))
        {
            return;
        }
        sSkillInfo skill = new sSkillInfo();
        skill.partType = type;
        skill.SkillID = skillID;
        m_SkillList.Add(skill);
    }

    public int GetParstCount()
    {
        return m_PartsList.Count;
    }

    public sBossPartsInfo GetPartsInfo(int index)
    {
        return (sBossPartsInfo)m_PartsList[index];
    }

    public ArrayList GetPartObjectList()
    {
        return m_PartsList;
    }

    /// <summary>
    /// Sent upwards by a part's BossPartDamageHandler when the part is destroyed.
    /// </summary>
    void OnPartDestroyed(string partName)
    {
        foreach (sBossPartsInfo info in m_PartsList)
        {
            if (!info.bDestoroy && info.partsObj.name == partName)
            {
                info.bDestoroy = true;
                return;
            }
        }
    }

    /// <summary>
    /// Run by the boss every frame of its fight.
    /// </summary>
    public void UpdateSkill(float deltaTime)
    {
        for (int i = 0; i < m_SkillFires.Length; i++)
        {
            BossSkillFire fire = m_SkillFires[i];
            if (!fire.IsEnd())
            {
                continue;
            }
            m_WaitTime[i] -= deltaTime;
            if (m_WaitTime[i] > 0f)
            {
                continue;
            }

            sSkillInfo skill = NextSkill(i);
            if (null != skill)
            {
                fire.FireSkill(skill);
            }
            m_WaitTime[i] = SkillInterval;
        }
    }

    sSkillInfo NextSkill(int fireIndex)
    {
        for (int n = 0; n < m_SkillList.Count; n++)
        {
            int index = (m_NextSkill[fireIndex] + n) % m_SkillList.Count;
            sSkillInfo skill = m_SkillList[index];
            if (IsFireSkill(fireIndex, skill) && HasLiveParts(skill.partType))
            {
                m_NextSkill[fireIndex] = index + 1;
                return skill;
            }
        }
        return null;
    }

    bool IsFireSkill(int fireIndex, sSkillInfo skill)
    {
        QDataBossSkill data = QGameDataMgr.Get.FindBossSkillData(skill.SkillID);
        if (null == data)
        {
            return false;
        }
        if (data.SkillType == (int)m_SkillFires[fireIndex].SkillType)
        {
            return true;
        }
        // The first BossSkillFire also runs the skills no other one takes.
        if (fireIndex != 0)
        {
            return false;
        }
        foreach (BossSkillFire fire in m_SkillFires)
        {
            if (data.SkillType == (int)fire.SkillType)
            {
                return false;
            }
        }
        return true;
    }

    bool HasLiveParts(BOSS_PARTS_TYPE type)
    {
        if (type == BOSS_PARTS_TYPE.None)
        {
            return true;
        }
        foreach (sBossPartsInfo info in m_PartsList)
        {
            if (info.partsBehavior.PartsType == type && !info.bDestoroy)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Ends the running skills and what they spawned; the rotation starts again SkillInterval
    /// after the next UpdateSkill.
    /// </summary>
    public void StopSkill()
    {
        for (int i = 0; i < m_SkillFires.Length; i++)
        {
            m_SkillFires[i].SkillDestroy();
            m_SkillFires[i].CancelInvokeSkill();
            m_WaitTime[i] = SkillInterval;
        }
    }
}
