/*
 * Drives a fast straight-line strike. The missile is placed at its appear position with the exit
 * 2000 units further down z, turns to face -z, and shows a warning particle and sound. After one
 * second it flies toward the disappear position at 1600 units per second and despawns once past
 * it. This flight runs in Update on top of EnemyBaseBehavior's update, using the position read
 * from MoveHandler in Start. Touching the player despawns it with a particle at its own position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShorkMissileBehavior : EnemyBaseBehavior
{
    private float ShorkSpeed;
    private bool isShorkMove;
    private Vector3 mDisppaerPos;

    public GameObject DangerParticle;
    public List<string> friendTags;
    public GameObject destructParticle;


    public override void Start()
    {
        mDisppaerPos = MoveHandler.GetDisAppearPosition();
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (isShorkMove)
        {
            Vector3 dir = mDisppaerPos - transform.position;
            dir.Normalize();

            Vector3 pos = transform.position;
            pos = pos + (dir * ShorkSpeed * Time.smoothDeltaTime);

            transform.position = pos;

            // Checks z rather than distance, since the exit lies only in the -z direction. 2000
            // units at 1600 per second take about 1.25 s.
            if(transform.position.z < mDisppaerPos.z)
            {
                DespawnSelf();
            }
        }
    }

    public override void AfterSpawned()
    {
        if (MoveHandler != null)
        {
            ShorkSpeed = 1600;

            MoveHandler.SetSpeed(ShorkSpeed);
            MoveToDisappearPos();

        }
    }

    public override void MoveToDisappearPos()
    {
        transform.rotation = Quaternion.identity;
        transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

        GameObject o2;
        o2 = Global.PrefabMgr.EnemySpawn(DangerParticle.transform);
        // The warning sits at the missile's x, at height 200 and z 0, and is removed after one
        // second, matching the launch delay.
        o2.transform.position = new Vector3(transform.position.x, 200f, 0);
        Destroy(o2, 1.0f);

        // The shared SpawnMgr flag lets only the first missile play the warning; this code sets
        // the flag and does not clear it.
        if (Global.SpawnMgr.isShorkMissileSoundOn == false)
        {
            QSoundMgr.Get.Play("Sound/Sound/WarningMissile_Obj", false);
            Global.SpawnMgr.isShorkMissileSoundOn = true;
        }
        
        Invoke("ShorkMoveStart", 1);
    }

    public void ShorkMoveStart() { isShorkMove = true; }

    public override void SetMovePosition(Vector3 Appear, Vector3 Disappear, Vector3 Spawn)
    {
        AppearPosition = Appear;
        transform.position = AppearPosition;

        DisappearPosition = AppearPosition;
        DisappearPosition.z -= 2000f;

        if (MoveHandler != null)
        {
            MoveHandler.SetAppearPosition(AppearPosition);
            MoveHandler.SetDisAppearPosition(DisappearPosition);
        }
    }



    void OnTriggerEnter(Collider other)
    {
        if (false == other.gameObject.CompareTag("Player"))
            return;

        DestroyGameObject();
    }

    void DestroyGameObject()
    {
        Transform spawnTransform = GetComponent<Transform>();

        if (destructParticle != null)
        {
            GameObject particle = Global.PrefabMgr.ParticleSpawn(destructParticle.transform);
            if (null != particle)
            {
                particle.transform.position = spawnTransform.position;
                particle.transform.rotation = spawnTransform.rotation;
            }
        }

        Global.PrefabMgr.Despawn(gameObject);

    }

    void OnClearBullet()
    {
        Global.PrefabMgr.Despawn(gameObject);
    }
}
