/*
 * Sends one fire pillar down a lane along the z axis. Start picks one of five spawn regions under
 * a "LaserSpawner" object to get the x position, and Fire_Pillar spawns the pillar far up the z
 * axis. Update then moves it toward negative z each frame. Three seconds after it passes the end
 * line the skill destroys itself, and OnDestroy despawns the pillar.
 */
using UnityEngine;

// 함꼐붙는 불장판
public class BossFirePillarSkill : MonoBehaviour
{
    public GameObject m_BulletObject;
    private QDataBossSkill m_BossSkill;
    private GameObject m_ParentObj;
    GameObject clone_bullet;
    Vector3 start_pos;
    Vector3 end_pos;
    /// <summary>
    /// Pillar speed in units per second. The trip from z 795 to z -100 covers 895 units, about 2.2
    /// seconds at 400.
    /// </summary>
    float move_speed = 400;
    CapsuleCollider collider;
    bool bMove;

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

        GameObject spawner = GameObject.Find("LaserSpawner");
        if (spawner)
        {
            // Integer Random.Range excludes the maximum, so this picks Spawn1 to Spawn5.
            int spawn_point = Random.Range(1, 6);
            GameObject region = Global.UtilFunction.GetChild(spawner, "Spawn" + spawn_point.ToString());
            // Falls back to the boss x when the chosen region child is missing; with no
            // LaserSpawner at all, no pillar is spawned.
            float spawn_pos = m_ParentObj.transform.position.x;

            if (null != region)
                spawn_pos = region.transform.position.x;
            Fire_Pillar(spawn_pos);
        }       
    }

    void Fire_Pillar(float x_pos)
    {
        
        start_pos = new Vector3(x_pos, 0.0f, 795.0f);
        end_pos = new Vector3(x_pos, 0.0f, -100.0f);   
        clone_bullet = Global.PrefabMgr.EnemySpawn(m_BulletObject.transform);
        if (null != clone_bullet)
        {
            clone_bullet.transform.position = start_pos;
            collider = clone_bullet.GetComponent<CapsuleCollider>();
            // Movement starts only when the spawn succeeded.
            bMove = true;

            DamageInfo damageInfo = clone_bullet.GetComponent<DamageInfo>();
            if (null != damageInfo)
            {
                damageInfo.damage = (int)(m_BossSkill.Damage);
            }
        }
        QSoundMgr.Get.Play("Sound/Sound/FireWall_Obj", false);
    }

    void end_pillar()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Despawns the pillar together with the skill object, so the pillar does not outlive it.
        Global.PrefabMgr.EnemyDespawn(clone_bullet);
    }

    // Update is called once per frame
    void Update()
    {
        if (bMove && clone_bullet)
        {
            Vector3 position = clone_bullet.transform.position;
            position += (new Vector3(0.0f, 0.0f, -1.0f)) * move_speed * Time.smoothDeltaTime;
            clone_bullet.transform.position = position;
            // Past the end line the pillar keeps moving at the slower speed of 250 until
            // end_pillar destroys this object.
            if (position.z <= end_pos.z)
            {
                move_speed = 250;
                Invoke("end_pillar", 3.0f);
            }
        }
    }
}
