/*
 * A stun projectile flies along the inherited dir. When it touches an object with one of
 * enemyTags, it removes itself, sends that object OnPlayerStun with stunTime, and attaches a
 * pooled hit effect to it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class BossBulletStun : BulletBase
{
    public List<string> friendTags;
    public List<string> enemyTags;
    public float m_speed = 10.0f;
    public float m_maxHeight = 100.0f;
    public GameObject m_StartEffect;
    public GameObject hitEffect;
    public float stunTime = 3.0f;

    // Use this for initialization
    protected override void Start()
    {
        Init();

        // Init from the base class runs first; the start effect is then placed at the bullet's
        // current position.
        GameObject effect = Global.PrefabMgr.ParticleSpawn(m_StartEffect.transform);
        if (null != effect)
            effect.transform.position = this.transform.position;

        // With more than one child, the first child and its child named plane are reset to no
        // local rotation.
        if (this.transform.childCount > 1)
        {
            Transform rootBillCloud = transform.GetChild(0);
            rootBillCloud.localRotation = Quaternion.identity;
			
			Transform plane = rootBillCloud.FindChild("plane");
			if(null != plane)
				plane.transform.localRotation = Quaternion.identity;
        }
    }

    // Update is called once per frame
    override protected void Update()
    {
        Vector3 pos = this.transform.position;
        // The position step uses dir as set by BulletBase and runs before base.Update.
        pos += dir * m_speed * Time.smoothDeltaTime;
        this.transform.position = pos;

        base.Update();
    }

    protected override void OnTriggerEnter(Collider other)
    {
        foreach (string str in enemyTags)
        {
            if (other.gameObject.CompareTag(str))
            {
                Global.PrefabMgr.EnemyDespawn(this.gameObject);

                other.gameObject.SendMessage("OnPlayerStun", stunTime);
                if (null != hitEffect)
                {
                    GameObject effect = Global.ObjectPool.GetObject(hitEffect, new Vector3(0, 0, 0), Quaternion.identity);
                    effect.transform.localPosition = new Vector3(0, 0, 0);

                    effect.transform.position = other.gameObject.transform.position;
                    // The position is copied before parenting. Assigning transform.parent keeps
                    // the world position, so the effect starts on the target and then follows it.
                    effect.transform.parent = other.gameObject.transform;
                }
                // Stops after the first matching tag, so one contact is handled once.
                break;
            }
        }
    }
}
