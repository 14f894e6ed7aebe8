/*
 * Turret enemy that spins through MoveHandler.AngleRotate each frame and fires a ring of missiles.
 * LateDestroyTime seconds after Start it destroys itself, spawning the destruction particle from
 * its EnemyBehavior component and despawning 0.3 seconds later. Attack calls pass along through
 * zero-delay Invoke calls to MissileTargetToFixed.
 */
using UnityEngine;

public class TurtleBehavior : EnemyBaseBehavior
{
    public float LateDestroyTime = 5;


    private void SelfDestroyTurtle()
    {
        GameObject particle = Global.PrefabMgr.ParticleSpawn(GetComponent<EnemyBehavior>().destructParticle.transform);
        if (null != particle){particle.transform.position = gameObject.transform.position;}

        Invoke("DespawnSelf", 0.3f);
    }

    public override void Start()
    {
        base.Start();
        Invoke("SelfDestroyTurtle", LateDestroyTime);
    }

    public override void Update()
    {
        MoveHandler.AngleRotate();


        base.Update();
    }

    public override void AfterSpawned()
    {
        base.AfterSpawned();
    }

    public override void TransformAttackReady()
    {
        Invoke("FireReady", 0);
    }

    public override void FireReady()
    {
        Invoke("FireRocket", 0);
    }

    public override void FireRocket()
    {
        MoveHandler.AngleRotate();
        MissileTargetToFixed();
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }


    public override void MissileTargetToFixed()
    {
        // Integer division, so AttackCount must be non-zero. 8 gives 45 degrees for a full ring,
        // while 7 gives 51, leaving a 3-degree gap.
        float rate = 360 / AttackCount;

        EnemyInfo enemyInfo = gameObject.GetComponent<EnemyInfo>();

        for (int i = 1; i <= AttackCount; i++)
        {
            GameObject enemyMissile = Global.PrefabMgr.EnemySpawn(missileList[0].transform);
            ApplyMissileSpeed(enemyMissile);

            Vector3 missilePosition = new Vector3(gunTransform.transform.position.x, 000f, gunTransform.transform.position.z);
            enemyMissile.transform.position = missilePosition;

            // The gun turns before each shot and is not reset, so the next volley starts where
            // this one ended.
            gunTransform.transform.Rotate(new Vector3(0, 1, 0) * rate);


            Vector3 dir = gunTransform.transform.forward;
            enemyMissile.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

            // Missile damage comes from the enemy's appearance data when EnemyInfo exists, else it
            // is 1.
            if(enemyInfo != null)
            {
                enemyMissile.GetComponent<DamageInfo>().damage = enemyInfo.DataEnemyAppear.Attack;
            }
            else
            {
                enemyMissile.GetComponent<DamageInfo>().damage = 1;
            }

            enemyMissile.GetComponent<TurtleMissileBehavior>().FireRotationTurret(AttackCount, dir);
        }

        gunTransform.transform.Rotate(gunTransform.forward);
    }
}
