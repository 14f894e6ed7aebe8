/*
 * Fires a burst of explosive bullets from one boss shot position toward random ground points, then
 * removes itself. Init places the object on the boss and parents it there. Start, which relies on
 * Init having run, fires all BulletCount bullets in the same frame and destroys the object.
 */
using UnityEngine;

// 폭탄
public class BossFireExplosionSkill : MonoBehaviour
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
        // If Init never set the skill data and parent, the object removes itself instead of
        // firing.
        if (m_BossSkill == null || null == m_ParentObj)
        {
            Destroy(gameObject);
            return;
        }

        Position_calculate();
    }
   void Position_calculate()
    {
        for (int i = 0; i < m_BossSkill.BulletCount; i++)
        {
            // Targets are raw world coordinates, not offsets from the boss: x within ±300 and z
            // from -50 to 500 on the ground plane.
            float postion_x = Random.Range(-300.0f, 300.0f);
            float postion_z = Random.Range(-50.0f, 500.0f);
            Vector3 target_pos = new Vector3(postion_x, 0.0f, postion_z);
            ShotBullet(target_pos);
        }
        Destroy(gameObject);
    }

   void ShotBullet(Vector3 target_pos)
   {      
       // The shot position name comes from ShotPoint, so ShotPoint 2 selects the child "ShotPos2".
       string Name = "ShotPos" + m_BossSkill.ShotPoint;
       GameObject ShotPos = Global.UtilFunction.GetChild(m_ParentObj, Name);       
       GameObject bullet = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);        
       if (null != bullet)
       {
           bullet.transform.position = new Vector3(ShotPos.transform.position.x, 0.0f, ShotPos.transform.position.z);
           ExplosionBullet Exbull = bullet.GetComponent<ExplosionBullet>();
           if (null != Exbull)
           {
               Exbull.target_position = target_pos;
               // Speed is fixed at 250; the skill data's BulletSpeed is not used here.
               Exbull.m_speed = 250;
           }
           
           DamageInfo damageInfo = bullet.GetComponent<DamageInfo>();
           if (null != damageInfo)
           {
               damageInfo.damage = (int)m_BossSkill.Damage;
           }
       }     
   }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
    }
}
