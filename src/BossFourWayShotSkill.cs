/*
 * Fires one volley of straight missiles from a run of boss shot positions after a delay. Start
 * skips the attack and destroys the object when an object named "BossMovementHandler(Clone)" is
 * found in the scene. Otherwise ShotBullet runs after UseDelay, and the object is destroyed
 * SkillTime after the volley.
 */
using UnityEngine;

// 4방향 샷
public class BossFourWayShotSkill : MonoBehaviour
{
    public GameObject m_BulletObject;

    private QDataBossSkill m_BossSkill;
    private GameObject m_ParentObj;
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

        // GameObject.Find only finds active objects by name, so only an active handler blocks the
        // attack.
        if (GameObject.Find("BossMovementHandler(Clone)") == null)
        {
            // UseDelay is divided by 100 to get seconds, so 150 means a 1.5-second wait.
            Invoke("ShotBullet", m_BossSkill.UseDelay / 100.0f);
        }
        else
        {
            Destroy(gameObject);
        }
    }

   void ShotBullet()
   {
       QSoundMgr.Get.Play("Sound/Sound/FlameShot_Obj", false);

       // Covers PointCount positions starting at ShotPoint; for example, ShotPoint 1 and
       // PointCount 4 use ShotPos1 to ShotPos4, and any missing one is skipped.
       for ( int i = m_BossSkill.ShotPoint; i < m_BossSkill.ShotPoint + m_BossSkill.PointCount ; i++)
       {
           string Name = "ShotPos" + i;
           GameObject ShotPos = Global.UtilFunction.GetChild(m_ParentObj , Name);
           if (null != ShotPos)
           {
               GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);
               if (null != bullet)
               {
                   bullet.transform.position = ShotPos.transform.position;
                   // Height is flattened to 0 so bullets travel on the ground plane while keeping
                   // the shot position's heading.
                   bullet.transform.position = new Vector3(bullet.transform.position.x, 0.0f, bullet.transform.position.z);
                   bullet.transform.rotation = ShotPos.transform.rotation;
                   MissileBullet missle = bullet.GetComponent<MissileBullet>();
                   if (null != missle)
                   {
                       // The missile flies along the forward direction it took from the shot
                       // position.
                       missle.dir = bullet.transform.forward;                       
                       missle.m_speed = m_BossSkill.BulletSpeed;
                   }

                   DamageInfo damageInfo = bullet.GetComponent<DamageInfo>();
                   if (null != damageInfo)
                   {
                       damageInfo.damage = (int)m_BossSkill.Damage;
                   }
               }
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
        Destroy(gameObject);
        
    }

    void OnDestroy()
    {
    }
}
