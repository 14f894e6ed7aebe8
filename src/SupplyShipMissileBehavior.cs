/*
 * Straight-flying missile used by the supply ship's fan attack. FireRotationTurret sets its speed
 * and direction, Start leaves them alone, and Update moves it until it leaves the camera view.
 */
using UnityEngine;

public class SupplyShipMissileBehavior : EnemyMissileBehavior
{

    void Start()
    {
    }

    void Update()
    {
        transform.position = transform.position + (targetDir * curSpeed * Time.smoothDeltaTime);

        if (Global.UtilFunction.ContainsCamera(transform.position, 40f) == false)
        {
            Global.PrefabMgr.Despawn(gameObject);
        }

    }

    public void FireRotationTurret(int mAttackCount, Vector3 mdir)
    {
        // Uses maxSpeed (250 by default), not missileSpeed; the count argument is ignored.
        curSpeed = maxSpeed;
        targetDir = mdir;
    }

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
        DamageInfo damageInfoOther = other.GetComponent<DamageInfo>();

        if (false == other.gameObject.CompareTag("Player"))
            return;

        hitPoint = other.gameObject.transform;

        DamageInfo damageInfo = GetComponent<DamageInfo>();
        // The player's DamageInfo receives this missile's own, then the missile despawns with a
        // particle at the player's transform.
        damageInfoOther.OnDamage(damageInfo);

        DestroyGameObject();
    }

    void DestroyGameObject()
    {
        if (destructParticle != null)
        {
            GameObject particle = Global.PrefabMgr.ParticleSpawn(destructParticle.transform);
            if (null != particle)
            {
                particle.transform.position = hitPoint.position;
                particle.transform.rotation = hitPoint.rotation;
            }
        }

        Global.PrefabMgr.Despawn(gameObject);

    }
}
