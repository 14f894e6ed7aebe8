/*
 * Straight-flying missile whose aim point can be offset to one side of the player. Start does
 * nothing here, so speed and direction come from AfterSpawned(dir). That method aims at the player
 * and, for a non-zero dir, moves the aim point through TargetSetDistance. Contact with the player
 * applies this missile's DamageInfo to the player's and despawns it with a particle.
 */
using UnityEngine;

public class EnemyMissileLevelingBehavior : EnemyMissileBehavior
{
    void Start()
    {
    }

    void Update()
    {
        // Same straight motion and off-camera despawn as the base Update.
        transform.position = transform.position + (targetDir * curSpeed * Time.smoothDeltaTime);

        if (Global.UtilFunction.ContainsCamera(transform.position, 40f) == false)
        {
            Global.PrefabMgr.Despawn(gameObject);
        }

    }


    public void AfterSpawned(float dir)
    {
        curSpeed = missileSpeed;

        if (Global.Variables<int>()["FastBulletCommander"] != 0)
        {
            curSpeed += curSpeed * Global.Variables<float>()["FastBullet"];
        }

        GameObject target = GameObject.FindGameObjectWithTag("Player");
        if (target == null)
        {
            targetPos = -Vector3.forward;
            targetDir = targetPos.normalized;
        }
        else
        {
            targetPos = target.transform.position - gameObject.transform.position;
            targetDir = targetPos.normalized;
        }

        // A dir of 0 keeps the direct aim at the player; otherwise its sign chooses the side of
        // the offset.
        if (dir != 0f)
        {
            if (target != null)
            {
                TargetSetDistance(dir, target);
            }
        }
    }

    void TargetSetDistance(float dir, GameObject target)
    {
        // Exactly -1 or 1 doubles every offset; any other non-zero value keeps single offsets.
        int distanceScale = 1;
        if (dir == -1f || dir == 1f)
        {
            distanceScale = 2;
        }

        Vector3 tempPos = new Vector3();
        Vector3 mPosition = gameObject.transform.position;
        Vector3 pPosition = target.transform.position;

        float tmpX = 0;

        float tmpZ = 0;

        // tmpX and tmpZ are absolute distances to the player along x and along z.
        if (mPosition.x < pPosition.x)
        {
            tmpX = pPosition.x - mPosition.x;
        }
        else
        {
            tmpX = mPosition.x - pPosition.x;
        }
        
        if (mPosition.z < pPosition.z)
        {
            tmpZ = pPosition.z - mPosition.z;
        }
        else
        {
            tmpZ = mPosition.z - pPosition.z;
        }
        

        // When far away along z, the aim moves 200 units sideways along x (400 when doubled); a
        // negative dir moves it toward -x.
        if (tmpZ > 300f)
        {
            if (dir < 0f)
            {
                tempPos = new Vector3(target.transform.position.x - 200 * distanceScale, target.transform.position.y, target.transform.position.z);
            }
            else
            {
                tempPos = new Vector3(target.transform.position.x + 200 * distanceScale, target.transform.position.y, target.transform.position.z);
            }
        }
        else
        {
            // Near along x, the offset goes along z when also near in z, else along x; far along
            // x, it goes along z. Each offset is 75 units, or 150 doubled.
            if (tmpX < 100f)
            {
                if (tmpZ < 100f)
                {
                    if(dir < 0f)
                    {
                        // A negative dir puts the aim on the +z side of the player.
                        tempPos = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z + 75 * distanceScale);
                    }
                    else
                    {
                        tempPos = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z - 75 * distanceScale);
                    }
                }
                else
                {
                    if (dir < 0f)
                    {
                        tempPos = new Vector3(target.transform.position.x - 75 * distanceScale, target.transform.position.y, target.transform.position.z);
                    }
                    else
                    {
                        tempPos = new Vector3(target.transform.position.x + 75 * distanceScale, target.transform.position.y, target.transform.position.z);
                    }
                }
            }
            else
            {
                if (dir < 0f)
                {
                    tempPos = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z + 75 * distanceScale);
                }
                else
                {
                    tempPos = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z - 75 * distanceScale);
                }
            }
        }

        // Example: missile at (0,0,500), player at the origin, dir -1. tmpZ 500 > 300, so the aim
        // is (-400,0,0) and targetDir is (-400,0,-500) normalised.
        targetPos = tempPos - gameObject.transform.position;
        targetDir = targetPos.normalized;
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
        // particle.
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
