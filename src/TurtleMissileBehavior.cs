/*
 * Straight-flying missile from the turtle's ring attack. FireRotationTurret sets its speed and
 * direction, Start leaves them alone, and Update moves it until it leaves the camera view.
 */
using UnityEngine;

public class TurtleMissileBehavior : EnemyMissileBehavior
{

    void Start()
    {
    }

    void Update()
    {
        // Distance per frame is curSpeed times smoothed frame time.
        transform.position = transform.position + (targetDir * curSpeed * Time.smoothDeltaTime);

        if (Global.UtilFunction.ContainsCamera(transform.position, 40f) == false)
        {
            Global.PrefabMgr.Despawn(gameObject);
        }

    }

    public void FireRotationTurret(int mAttackCount, Vector3 mdir)
    {
        // Uses missileSpeed without the FastBullet bonus; the count argument is ignored.
        curSpeed = missileSpeed;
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
        // Passes this missile's DamageInfo to the player's, then despawns it with a particle at
        // the player's transform.
        damageInfoOther.OnDamage(damageInfo);

        DestroyGameObject();
    }

    void DestroyGameObject()
    {
        if(destructParticle != null)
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
