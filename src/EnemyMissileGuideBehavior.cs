/*
 * Homing missile that travels on its current targetDir until guidStartTime has passed. It then
 * steers toward the player at changeAngle degrees per second, speeds up by accelSpeed per second,
 * and is destroyed after lifeTime seconds. MoveGuideMissile does all of this each frame, keeping
 * the heading in currentAngle (degrees about y) and rebuilding targetDir and the rotation from it.
 * On touching the player it passes its own DamageInfo to the player's and despawns with a
 * particle.
 */
using UnityEngine;

public class EnemyMissileGuideBehavior : EnemyMissileBehavior
{

    private GameObject targetObject;
    private GameObject player;

    private float updateTime;
    private float currentLifeTime;

    private bool guid;

    public float currentAngle;

    private float rotAngle;

    public float lifeTime = 2f;
    public float guidStartTime = 0.5f;
    public float accelSpeed = 10f;
    public float changeAngle = 90f;

    void Start()
    {
        AfterSpawned();
    }

    void Update()
    {
        MoveGuideMissile();

        if (Global.UtilFunction.ContainsCamera(transform.position, 40f) == false)
        {
            Global.PrefabMgr.Despawn(gameObject);
        }
    }

    /// <summary>
    /// Hides the base setup: speed is set without the FastBullet bonus and targetDir is not
    /// recomputed. Until guidance starts, the missile keeps whatever direction targetDir already
    /// holds.
    /// </summary>
    public void AfterSpawned()
    {
        curSpeed = missileSpeed;

        InitAngle();
    }

    /// <summary>
    /// Resets the timers and guidance, so it has to run before MoveGuideMissile. A zero or negative
    /// guidStartTime locks onto the player at once.
    /// </summary>
    public void InitAngle()
    {
        currentAngle = transform.eulerAngles.y;
        player = GameObject.FindWithTag("Player");

        updateTime = 0;

        targetObject = null;
        guid = false;
        currentLifeTime = 0;

        if (guidStartTime <= 0)
        {
            SeekTarget();
        }
    }

    /// <summary>
    /// Wraps by one turn only: -30 becomes 330 and 400 becomes 40.
    /// </summary>
    float GetRealAngle(float angle)
    {
        float realAngle = angle;
        if (realAngle > 360)
        {
            realAngle -= 360;
        }
        else if (realAngle < 0)
        {
            realAngle += 360;
        }

        return realAngle;
    }

    void SeekTarget()
    {
        targetObject = player;
    }

    void MoveGuideMissile()
    {
        updateTime += Time.smoothDeltaTime;

        if (false == guid)
        {
            if (guidStartTime < updateTime)
            {
                updateTime = 0f;
                guid = true;
                SeekTarget();
            }
        }

        if (guid)
        {
            curSpeed += accelSpeed * Time.smoothDeltaTime;
        }

        if (null != targetObject)
        {
            targetDir = targetObject.transform.position - transform.position;

            float targetAngle = StreamModePlane.GetAngle(new Vector2(targetDir.x, targetDir.z));

            float realAngle = GetRealAngle(currentAngle - targetAngle);

            // Maps the difference to -180..180 so the turn goes the short way. Heading 90 with
            // target 300 gives 150, so it turns down; heading 60 with target 90 gives 330, which
            // becomes -30, so it turns up.
            if (realAngle > 180)
            {
                realAngle = -(360f - realAngle);
            }

            // Each frame turns a full step of changeAngle times frame time; for example, 90 at
            // 0.02 s is 1.8 degrees.
            if (realAngle > 0.0f)
            {
                rotAngle = changeAngle * Time.smoothDeltaTime;
                currentAngle += -changeAngle * Time.smoothDeltaTime;
            }
            else
            {
                rotAngle = -changeAngle * Time.smoothDeltaTime;
                currentAngle += changeAngle * Time.smoothDeltaTime;
            }

            // Heading 0 points along +z and 90 along +x, matching a rotation about y.
            float dirAngle = Mathf.PI / 180.0f * currentAngle;
            targetDir.x = Mathf.Sin(dirAngle);
            targetDir.y = 0;
            targetDir.z = Mathf.Cos(dirAngle);
            targetDir.Normalize();
        }


        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(0, 1, 0) * currentAngle);


        Vector3 pos = transform.position;
        pos += targetDir * curSpeed * Time.smoothDeltaTime;
        transform.position = pos;

        currentLifeTime += Time.smoothDeltaTime;
        if (currentLifeTime >= lifeTime)
        {
            Destroy(gameObject);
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
        DamageInfo damageInfoOther = other.GetComponent<DamageInfo>();

        if (false == other.gameObject.CompareTag("Player"))
            return;

        hitPoint = other.gameObject.transform;

        DamageInfo damageInfo = GetComponent<DamageInfo>();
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
