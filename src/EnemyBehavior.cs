using UnityEngine;

/// <summary>
/// Makes an enemy (or a boss part, see BossPartBehavior) take hits from the player's shots. A
/// touching collider tagged "Missile" that carries a DamageInfo deals its damage, with the
/// distance bonus of sub weapons, to this object's DamageInfo; that one reports OnDamaged or
/// OnHitDestroy to the damage handlers. A hit on a boss body also goes to the boss HP bar.
/// </summary>
public class EnemyBehavior : MonoBehaviour
{
    public GameObject destructParticle;

    protected DamageInfo myDamageInfo;

    public virtual void Start()
    {
        myDamageInfo = GetComponent<DamageInfo>();
    }

    void OnTriggerEnter(Collider other)
    {
        ProcessDamage(other);
    }

    void OnTriggerStay(Collider other)
    {
        ProcessDamage(other);
    }

    protected void ProcessDamage(Collider other)
    {
        if (false == other.gameObject.CompareTag("Missile"))
            return;

        DamageInfo attacker = other.GetComponent<DamageInfo>();
        if (myDamageInfo == null)
        {
            myDamageInfo = GetComponent<DamageInfo>();
        }
        if (attacker == null || myDamageInfo == null)
            return;

        Vector3 hitPos = other.ClosestPointOnBounds(transform.position);
        attacker.DistanceRevisionDamage(hitPos);
        myDamageInfo.OnDamage(attacker, hitPos);

        if (GetComponent<BossAttackBehavior>() != null)
        {
            Global.UtilFunction.ReceiveDamageBossHPBar(attacker.damage, gameObject);
            attacker.DistanceAddDamage = 0;
        }
    }

    /// <summary>
    /// Shows the destruct particle where the ship is and, unless told otherwise, returns it to the
    /// pool.
    /// </summary>
    protected void DestroyShip(bool despawn = true)
    {
        if (destructParticle != null)
        {
            GameObject particle = Global.PrefabMgr.ParticleSpawn(destructParticle.transform);
            if (null != particle)
            {
                particle.transform.position = transform.position;
                particle.transform.rotation = transform.rotation;
            }
        }

        if (despawn)
        {
            Global.PrefabMgr.EnemyDespawn(gameObject);
        }
    }
}
