/*
 * Moves a bullet that first travels along firstDir for prepareTime, then flies forward while
 * weaving side to side on a sine wave, speeding up every frame. Hits land in bursts: each hit
 * disables the sphere collider, Update re-enables it once HitInterval has passed, and each hit's
 * damage is scaled by the time since the previous one. The bullet despawns after MaxHitCount hits
 * or when it leaves a box around the main camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrecendoBullet : BulletBase
{
    public float m_speed = 10.0f;

    public bool imotal = false;


    public float fAccelSpeed = 50.0f;

    public float SinForFrame = 0.002f;
    public float SinSpeed = 5.0f;

    public float prepareTime = 0.5f;

    float updateTime;
    private float height = 1600.0f;
    private float width = 1000.0f;

    public bool bLeft = false;

    public Vector3 firstDir = new Vector3(-1.0f, 0.0f, 0.0f);
    public List<string> friendTags;

    float sinUpdateTime = 0.0f;


    float HitCount;
    public float MaxHitCount = 5f;
    public float HitInterval = 0.2f;
    float preHitTime;

    int orgin_damage;

    protected override void Start()
    {
        dir = new Vector3(0.0f, 0.0f, 1.0f);
        sinUpdateTime = 0.0f;

        DamageInfo dmgInfo = this.gameObject.GetComponent<DamageInfo>();
        if (dmgInfo != null)
        {
            // Base damage is saved once so the per-hit multiplication in OnTriggerEnter never
            // compounds.
            orgin_damage = dmgInfo.damage;
        }
        
        
    }

    private float PrevUpdateTime;

    protected override void Update()
    {
        updateTime += Time.smoothDeltaTime;
        // Frames where smoothDeltaTime adds nothing are skipped entirely.
        if (updateTime == PrevUpdateTime)
            return;
        PrevUpdateTime = updateTime;

        Vector3 pos = this.transform.position;
        // Acceleration is multiplied by total elapsed time, so the speed gained per frame grows as
        // the bullet ages. Example: at 0.1 s with fAccelSpeed 50 the frame adds 5.
        m_speed = m_speed + fAccelSpeed * updateTime;
        if (updateTime > prepareTime)
        {
            sinUpdateTime += SinForFrame;
            float x = Mathf.Sin(Mathf.PI * sinUpdateTime);
            if (!bLeft)
            {
                // bLeft picks which side the weave starts toward.
                x = -x;
            }
            dir = new Vector3(x * SinSpeed, 0.0f, 1.0f);
            
            transform.Rotate(new Vector3(0, 1, 0) * dir.x);
            
            pos += dir * m_speed * Time.smoothDeltaTime;
        }
        else
        {
            pos += firstDir * m_speed * Time.smoothDeltaTime;
        }
        this.transform.position = pos;
       

        if (pos.z > height + Camera.mainCamera.transform.position.z)
        {
            Global.PrefabMgr.EnemyDespawn(gameObject);
        }
        else if (pos.x > width + Camera.mainCamera.transform.position.x
            || pos.x < -width + Camera.mainCamera.transform.position.x)
        {
            Global.PrefabMgr.EnemyDespawn(gameObject);
        }

        if (preHitTime + HitInterval < Time.time)
        {
            SphereCollider col = this.gameObject.GetComponent<SphereCollider>();
            if (null != col)
            {
                if (!col.enabled)
                    col.enabled = true;
            }
        }

    }

    protected override void OnTriggerEnter(Collider other)
    {
        foreach (string t in friendTags)
        {
            if (other.gameObject.CompareTag(t))
                return;
        }

        HitCount++;

        float hitDelay = Time.time - preHitTime;
        // Damage is multiplied by whole intervals since the last hit, and the first hit uses 1.
        // Example: HitInterval 0.2 and 0.5 s since the last hit gives double damage.
        int hit_multi_count = (int)(hitDelay / HitInterval);
        if (preHitTime == 0.0f)
            hit_multi_count = 1;
        preHitTime = Time.time;

        SphereCollider col = this.gameObject.GetComponent<SphereCollider>();
        if (null != col)
        {
            col.enabled = false;
        }

        DamageInfo dmgInfo = this.gameObject.GetComponent<DamageInfo>();
        if (null != dmgInfo)
        {
            dmgInfo.damage = orgin_damage * hit_multi_count;
        }

        if (HitCount >= MaxHitCount)
        {
            Global.PrefabMgr.EnemyDespawn(gameObject);
        }
    }
}
