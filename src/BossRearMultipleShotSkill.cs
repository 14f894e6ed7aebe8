/*
 * Runs a boss dash-and-strafe attack as a timed chain. The boss parent tweens back 100 units on z,
 * then charges to z = 0. It sprays BulletCount bullets from one shot position while a child named
 * Gatling spins, then retreats to its appearance depth, and the skill object destroys itself. Each
 * stage schedules the next with Invoke, and Update fires and spins only while the flags set in
 * FireReady are true. Init must run before Start, or Start finds no skill data and destroys the
 * object at once.
 */
using UnityEngine;
using System.Collections;

public class BossRearMultipleShotSkill : MonoBehaviour 
{
    public GameObject m_BulletObject;

    private QDataBossSkill m_BossSkill;
	private GameObject m_ParentObj;
    private GameObject m_GatlingObj;

    enum GATLING_DIR
    {
        LEFT,
        RIGHT,
    }

    private GATLING_DIR m_GatlingDir;
    private int m_ShotCounts;
    private float m_fAddAngle;
    private float m_ShotInterval;
    private float m_UpdateTime;

    private float m_RotUpateTime;

    private bool m_bSpinObj;
    private bool m_bShot;


    public void Init(int SkillID, GameObject ParentObj)
    {
        m_BossSkill = QGameDataMgr.Get.FindBossSkillData(SkillID);
        m_ParentObj = ParentObj;
    }

	void Start () 
    {
        if (null == m_BossSkill)
        {
            Destroy(this.gameObject);
            return;
        }


        m_bSpinObj = false;
        m_GatlingObj = Global.UtilFunction.GetChild(m_ParentObj, "Gatling");
        m_bShot = false;
        // Angle step per shot. With StartAngle 0, EndAngle 90 and 10 bullets this is 9 degrees,
        // and a LEFT pick below flips it to -9 so the sweep runs the mirrored way.
        m_fAddAngle = (m_BossSkill.EndAngle - m_BossSkill.StartAngle) / m_BossSkill.BulletCount;
        // Random.Range with ints excludes 100, so the remainder is 0 or 1, choosing LEFT or RIGHT
        // about evenly.
        m_GatlingDir = (GATLING_DIR)(Random.Range(0, 100) % 2);
        if (GATLING_DIR.LEFT == m_GatlingDir)
        {
            m_fAddAngle = -m_fAddAngle;
        }


        // SkillTime divided by 100 gives seconds, spread over the bullets. SkillTime 300 with 10
        // bullets fires every 0.3 seconds, so the burst lasts as long as the charge.
        m_ShotInterval = ((float)m_BossSkill.SkillTime / 100.0f) / (float)m_BossSkill.BulletCount;

        m_UpdateTime = 0.0f;

        m_RotUpateTime = 0.0f;

        DashReady();
	}

    void DashReady()
    {
        Vector3 position = m_ParentObj.transform.position;
        position += new Vector3(0.0f, 0.0f, 100.0f);

        Hashtable ht = new Hashtable();
        ht["time"] = 0.5f;
        ht["position"] = position;
        ht["delay"] = 0.0f;
        ht["easeType"] = "easeInOutQuad";
        iTween.MoveTo(m_ParentObj, ht);
        // The delay matches the 0.5 second tween, so the charge starts from the pulled-back
        // position.
        Invoke("DashAttack", 0.5f);
    }

    void DashAttack()
    {
        Vector3 position = m_ParentObj.transform.position;
        position = new Vector3(position.x, position.y, 0.0f);

        float fTime = (float)m_BossSkill.SkillTime / 100.0f;

        Hashtable ht = new Hashtable();
        ht["time"] = fTime;
        ht["position"] = position;
        ht["delay"] = 0.0f;
        ht["easeType"] = "easeInOutQuad";
        iTween.MoveTo(m_ParentObj, ht);        

        // Firing waits until the charge tween, which takes the same fTime, has finished.
        Invoke("FireReady", fTime);
    }

    void FireReady()
    {
        m_bShot = true;
        m_bSpinObj = true;
    }

    void FireBullet()
    {
        float fStartAngle = m_BossSkill.StartAngle;
        if (GATLING_DIR.LEFT == m_GatlingDir)
        {
            // Mirrors the start angle for LEFT, to pair with the step that Start negated.
            fStartAngle = -m_BossSkill.StartAngle;
        }

        string pos = "ShotPos" + m_BossSkill.ShotPoint.ToString();
        GameObject ShotPosObj = Global.UtilFunction.GetChild(m_ParentObj, pos);
        if (null != ShotPosObj)
        {
            GameObject obj = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);
            if (null != obj)
            {
                obj.transform.position = ShotPosObj.transform.position;
                // Flattens the bullet onto y = 0 whatever the height of the shot position.
                obj.transform.position = new Vector3(obj.transform.position.x, 0.0f, obj.transform.position.z);
                // The yaw for shot n is start plus n steps. With start 10 and step 9, the fourth
                // shot (n = 3) faces 37 degrees, or -37 when LEFT.
                obj.transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f) * (fStartAngle + m_ShotCounts * m_fAddAngle));

                MissileBullet missileBullet = obj.GetComponent<MissileBullet>();
                if (null != missileBullet)
                {
                    // Bullets travel opposite to their rotated forward axis.
                    missileBullet.dir = -obj.transform.forward;
                    missileBullet.m_speed = m_BossSkill.BulletSpeed;
                }

                DamageInfo damageInfo = obj.GetComponent<DamageInfo>();
                if (null != damageInfo)
                {
                    damageInfo.damage = m_BossSkill.Damage;
                }

            }
        }

        // Counts the shot even when no shot position or bullet was found, so the burst still ends
        // after BulletCount attempts.
        m_ShotCounts++;
        if (m_ShotCounts >= m_BossSkill.BulletCount)
        {
            m_bShot = false;
            m_bSpinObj = false;
            DashReturn();
        }
    }

    void DashReturn()
    {
        BossAttackBehavior behavior = m_ParentObj.GetComponent<BossAttackBehavior>();
        if (null != behavior)
        {
            Vector3 position = m_ParentObj.transform.position;
            position = new Vector3(position.x, position.y, behavior.AppearPosition.position.z);

            float fTime = (float)m_BossSkill.SkillTime / 100.0f;

            Hashtable ht = new Hashtable();
            // The retreat takes three times the charge time. EndSkill is scheduled only when the
            // parent has a BossAttackBehavior to supply the return depth.
            ht["time"] = 3.0f * fTime;
            ht["position"] = position;
            ht["delay"] = 0.0f;
            ht["easeType"] = "easeInOutQuad";
            iTween.MoveTo(m_ParentObj, ht);

            Invoke("EndSkill", 3.0f * fTime);
        }
    }

    void EndSkill()
    {
        Destroy(this.gameObject);
    }
	// Update is called once per frame
	void Update () 
    {
        if (m_bShot)
        {
            m_UpdateTime += Time.smoothDeltaTime;
            if(m_UpdateTime >= m_ShotInterval)
            {
                FireBullet();
                // Resets to zero rather than subtracting the interval, so any time past the
                // interval in the firing frame is dropped.
                m_UpdateTime = 0.0f;
            }
        }

        if (m_bSpinObj)
        {
            m_RotUpateTime += Time.smoothDeltaTime;
            // Rebuilds the rotation from identity each frame using total elapsed time, giving one
            // full turn per second around z without accumulating.
            m_GatlingObj.transform.rotation = Quaternion.identity;
            m_GatlingObj.transform.Rotate(new Vector3(0.0f, 0.0f, 360.0f * m_RotUpateTime));
        }
	}
}
