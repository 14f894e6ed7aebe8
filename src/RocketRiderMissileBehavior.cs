/*
 * An enemy missile that explodes only on contact with the player. It spawns a particle at the
 * player's transform, plays a sound and despawns. It also despawns when its animation stops, or
 * quietly through Despawn when a bomb sends OnClearBullet.
 */
using UnityEngine;

public class RocketRiderMissileBehavior : MonoBehaviour
{

    public GameObject destructParticle;

    public Animation animObject;
    Transform hitPoint;


    void OnTriggerEnter(Collider other)
    {
        ProcessDamage(other);
    }

    void OnTriggerStay(Collider other)
    {
        ProcessDamage(other);
    }

    void ProcessDamage(Collider other)
    {
        DamageInfo otherDamageInfo = other.GetComponent<DamageInfo>();

        if (other.gameObject.CompareTag("Player"))
        {
            // hitPoint must be assigned before DestroyGameObject, which places the particle with
            // it.
            hitPoint = other.gameObject.transform;

            DestroyGameObject();
        }
    }

    void Update()
    {
        // Once the animation has finished, the missile is returned without any explosion.
        if (null != animObject && !animObject.isPlaying)
        {
            Global.PrefabMgr.EnemyDespawn(gameObject);
        }
    }


    void DestroyGameObject()
    {
        if (this.destructParticle != null)
        {
            GameObject p = Global.PrefabMgr.ParticleSpawn(this.destructParticle.transform);
            if (null != p)
            {
                p.transform.position = hitPoint.position;
                p.transform.rotation = hitPoint.rotation;
            }
        }

        QSoundMgr.Get.Play("Sound/Sound/MissileBoom_Obj", false);

        Global.PrefabMgr.EnemyDespawn(this.gameObject);
    }

    void AfterSpawned()
    {
    }

    /// <summary>
    /// The bomb's bullet clearing uses this path, so no particle or sound is played.
    /// </summary>
    private void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(this.gameObject);
    }
}
