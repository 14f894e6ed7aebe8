/*
 * Flies a missile in a straight line toward where the player stood when it was set up. It is
 * removed through the prefab manager once it leaves the camera view or touches the player.
 * AfterSpawned fixes speed and direction; Start calls it only when DataAutoSetting is true,
 * otherwise the spawner must call it.
 */
using UnityEngine;

public class EnemyMissileBehavior : MonoBehaviour
{
    public float missileSpeed;
    public float curSpeed;
    public Vector3 targetPos;
    public Vector3 targetDir;
    public Transform hitPoint;
    public GameObject destructParticle;

    public Vector3 LastPlayerVector;

    public float minSpeed = 150f;
    public float maxSpeed = 250f;

    public bool DataAutoSetting = true;


    void Start()
    {
        if(DataAutoSetting)
        {
            AfterSpawned();
        }
    }

    void Update()
    {
        // Moves by speed times smoothed frame time, so curSpeed is in units per second.
        transform.position = transform.position + (targetDir * curSpeed * Time.smoothDeltaTime);

        if (Global.UtilFunction.ContainsCamera(transform.position, 40f) == false)
        {
            Global.PrefabMgr.Despawn(gameObject);
        }

    }

    public virtual void AfterSpawned()
    {
        curSpeed = missileSpeed;

        // Example: missileSpeed 200 with FastBullet 0.5 gives curSpeed 300.
        if (Global.Variables<int>()["FastBulletCommander"] != 0)
        {
            curSpeed += curSpeed * Global.Variables<float>()["FastBullet"];
        }

        GameObject target = GameObject.FindGameObjectWithTag("Player");
        if (target == null)
        {
            // With no player found, the missile heads along negative z.
            targetPos = -Vector3.forward;
            targetDir = targetPos.normalized;
        }
        else
        {
            targetPos = target.transform.position - gameObject.transform.position;
            targetDir = targetPos.normalized;
        }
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
        if (false == other.gameObject.CompareTag("Player"))
            return;

        // The hit particle is placed at the player's transform, not the missile's.
        hitPoint = other.gameObject.transform;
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

    /// <summary>
    /// Removes the missile without the destruction particle.
    /// </summary>
    virtual protected void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(gameObject);
    }
}
