/*
 * Sweeps a fan of bullets from half of a boss part's shot positions over SkillTime. Init records
 * whether the part is on the left. Start splits the angle range and SkillTime across BulletCount
 * volleys, and Update fires a volley each interval. FireBullet turns each volley one step further
 * and destroys the object after the last one.
 */
using UnityEngine;

public class BossGatlingSkill : MonoBehaviour
{
    public GameObject m_BulletObject;

    private QDataBossSkill m_BossSkill;

    private GameObject m_ParentObj;
    /// <summary>
    /// Left parts use the lower half of the shot positions and mirrored angles.
    /// </summary>
    private bool m_bLeft = false;
    private float m_fAddAngle = 0.0f;
    private float m_ShotInterval = 0.0f;
    private float m_UpdateTime = 0.0f;
    private int m_ShotCount = 0;

    void Start()
    {
        if (m_BossSkill == null || null == m_ParentObj)
        {
            Destroy(gameObject);
            return;
        }

        // Angle step per volley; for example, StartAngle -30, EndAngle 30 and BulletCount 6 give
        // 10 degrees, negated on the left side.
        m_fAddAngle = (m_BossSkill.EndAngle - m_BossSkill.StartAngle) / m_BossSkill.BulletCount;
        if (m_bLeft)
            m_fAddAngle = -m_fAddAngle;

        // With SkillTime 300 and BulletCount 6, a volley comes every 0.5 seconds.
        m_ShotInterval = (m_BossSkill.SkillTime / 100.0f) / (float)m_BossSkill.BulletCount; 
        m_UpdateTime = 0.0f;
    }

    // Use this for initialization
    public void Init(int SkillID,GameObject parentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        m_ParentObj = parentObj;
        transform.position = m_ParentObj.transform.position;
        BossPartBehavior partBehavior = m_ParentObj.GetComponent<BossPartBehavior>();
        if (null != partBehavior)
        {
            m_bLeft = partBehavior.IsLeft;
        }
    }

    private void FireBullet() 
    {
        // Integer division: PointCount 4 gives 2 positions per side, and with an odd count the
        // last position is never used.
        int cnt = m_BossSkill.PointCount / 2;
        int shotPoint = m_BossSkill.ShotPoint;
        float fAngle = m_BossSkill.StartAngle;
        if (false == m_bLeft)
            shotPoint += cnt;
        else
            fAngle = -m_BossSkill.StartAngle;

        for (int i = shotPoint; i < shotPoint + cnt; ++i)
        {
            string Name = "ShotPos" + i;

            GameObject ShotPos = Global.UtilFunction.GetChild(m_ParentObj, Name);
            if (null != ShotPos)
            {
                GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);
                if (null != bullet)
                {
                    bullet.transform.position = ShotPos.transform.position;
                    bullet.transform.position = new Vector3(bullet.transform.position.x, 0.0f, bullet.transform.position.z);

                    // The yaw for volley k is the start angle plus k steps. With the numbers
                    // above, that runs -30, -20 up to 20 on the right and 30, 20 down to -20 on
                    // the left.
                    bullet.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * (fAngle + m_ShotCount * m_fAddAngle));

                    MissileBullet missle = bullet.GetComponent<MissileBullet>();
                    if (null != missle)
                    {
                        missle.dir = bullet.transform.forward;
                        missle.m_speed = m_BossSkill.BulletSpeed;
                    }

                    DamageInfo damageInfo = bullet.GetComponent<DamageInfo>();
                    if (null != damageInfo)
                    {
                        damageInfo.damage = (int)(m_BossSkill.Damage);
                    }
                }
            }
        }

        m_ShotCount++;
        // Destroys the object once BulletCount volleys have been fired.
        if (m_ShotCount >= m_BossSkill.BulletCount)
            Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        m_UpdateTime += Time.smoothDeltaTime;
        if (m_UpdateTime >= m_ShotInterval)
        {
            FireBullet();
            // Resetting to 0 rather than subtracting the interval drops any overshoot, so the real
            // spacing can run slightly longer than m_ShotInterval.
            m_UpdateTime = 0.0f;
        }
    }
}
