/*
 * Launches guided missiles from a run of boss shot positions all at once. Init places and parents
 * the object on the boss. Start takes each shot position from ShotPoint over PointCount that
 * exists and fires SummonCount missiles from it at random headings between StartAngle and
 * EndAngle. It then destroys itself in the same frame.
 */
using UnityEngine;

// 유도탄 스폰
public class BossGuidMissileSpawner : MonoBehaviour
{
    public GameObject m_GuidBullet;
    private QDataBossSkill m_BossSkill;
    
    private GameObject m_ParentObj;
    // Use this for initialization
    void Start()
    {
        if (m_BossSkill == null)
        {
            Destroy(gameObject);
            return;
        }

        for(int i= m_BossSkill.ShotPoint ; i < m_BossSkill.PointCount + m_BossSkill.ShotPoint ; i++ )
        {
             string Name = "ShotPos" + i;

                            GameObject ShotPos = Global.UtilFunction.GetChild(m_ParentObj , Name);

                            if( null != ShotPos)
                            {
                                // For example, PointCount 2 and SummonCount 3 launch up to 6
                                // missiles.
                                for (int j = 0; j < m_BossSkill.SummonCount; j++)
                                {
                                    // Float Random.Range includes both ends, so a heading can be
                                    // exactly StartAngle or EndAngle.
                                    float area = Random.Range(m_BossSkill.StartAngle,m_BossSkill.EndAngle);
                                    Shot(area,ShotPos.transform.position);
                                }
                            }
        }

        Destroy(gameObject);
    }

    public void Init(int SkillID,GameObject parentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        m_ParentObj = parentObj;
        transform.position = m_ParentObj.transform.position;
        transform.parent = m_ParentObj.transform;
    }

    void Shot(float angle, Vector3 Pos)
    {
        GameObject shot = Global.PrefabMgr.EnemySpawn(m_GuidBullet.transform);        
        shot.transform.position = Pos;
        BossGuidedBullet GuidedBullet = shot.GetComponent<BossGuidedBullet>();

        // The yaw is added to the spawned rotation. The same angle is handed to the missile as its
        // current angle, along with the resulting forward direction.
        shot.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * angle);
        if (GuidedBullet)
        {
            GuidedBullet.currentAngle = angle;
            GuidedBullet.dir = shot.transform.forward;
            GuidedBullet.m_speed = m_BossSkill.BulletSpeed;
        }

        DamageInfo damageInfo = shot.GetComponent<DamageInfo>();
        if (damageInfo)
        {
            damageInfo.damage = (int)(m_BossSkill.Damage);
            // Missiles also get current and max HP from the skill data.
            damageInfo.MaxHp = m_BossSkill.HP;
            damageInfo.CurrentHp = m_BossSkill.HP;
        }
    }

    void Update()
    {
    }
}
