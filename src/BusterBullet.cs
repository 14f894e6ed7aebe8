/*
 * Moves a projectile straight along dir and explodes it when its lifetime runs out or it touches
 * an object tagged Enemy that is not in friendTags. The explosion spawns the busterBullet prefab
 * at this position, passes damage, radius and BPChargeRate to its SplashDamageOnce, and despawns
 * this bullet.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BusterBullet : BulletBase
{
    public float m_speed = 10.0f;
    public float m_maxHeight = 1024.0f;

    public float lifeTime = 2.1f;
    public float explosionTime = 2.0f;

    private float updateLifeTime;

    public GameObject busterBullet;
    
    public int damage;
    public float radius;

    public List<string> friendTags;

    public float BPChargeRate;//Buffer Percent Charge Rate

    protected override void Start()
    {
        Transform plane = this.transform.FindChild("SimplePlane");
        if (plane)
        {
            plane.localRotation = Quaternion.identity;
            Transform plane2 = plane.FindChild("plane");
            plane2.transform.localRotation = Quaternion.identity;
        }

    }

    void OnSpawned()
    {
        // Restores the full lifetime, so an instance that goes through OnSpawned again starts a
        // fresh timer.
        updateLifeTime = lifeTime;
    }
    protected override void Update()
    {
        Vector3 pos = this.transform.position;
        pos += dir * m_speed * Time.smoothDeltaTime;
        this.transform.position = pos;

        updateLifeTime -= Time.deltaTime;
        if (updateLifeTime <= 0)
        {
            Explosion();
            return;
        }



        // 월드 좌표 기준 Height로
        if (m_maxHeight < 0.0f)
        {
            // The sign of m_maxHeight picks the direction: a negative limit despawns below it, a
            // positive one above it; this despawn skips the explosion.
            if (pos.z < m_maxHeight)
            {
                Global.PrefabMgr.EnemyDespawn(gameObject);
            }
        }
        else
        {
            if (pos.z > m_maxHeight)
            {
                Global.PrefabMgr.EnemyDespawn(gameObject);
            }
        }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        // Friendly tags are checked first and win even over the Enemy tag.
        foreach (string t in friendTags)
        {
            if (other.gameObject.CompareTag(t))
                return;
        }

        if (other.gameObject.tag == "Enemy")
        {
            Explosion();
        }

    }

    void Explosion()
    {
        if (null != busterBullet)
        {
            GameObject go = Global.PrefabMgr.EnemySpawn(busterBullet.transform);
            go.transform.position = transform.position;
            SplashDamageOnce splashDmg = go.GetComponent<SplashDamageOnce>();
            if (null != splashDmg)
            {
                splashDmg.BPChargeRate = BPChargeRate;
                splashDmg.SetInfo(damage, radius);
            }
        }
        Global.PrefabMgr.EnemyDespawn(this.gameObject);
    }
}
