/*
 * Supply ship enemy that fires a fan of missiles back along -z and is turned to face 180 degrees
 * about y every frame after the base update. The attack chain TransformAttackReady, FireReady and
 * FireRocket passes along through zero-delay Invoke calls and ends in MissileTargetToFixed.
 */
using UnityEngine;

public class SupplyShipBehavior : EnemyBaseBehavior
{
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        transform.rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));
    }

    public override void AfterSpawned()
    {
        base.AfterSpawned();
    }

    public override void TransformAttackReady()
    {
        Invoke("FireReady",0);
    }

    public override void FireReady()
    {
        Invoke("FireRocket", 0);
    }

    public override void FireRocket()
    {
        MissileTargetToFixed();
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }

    public override void MissileTargetToFixed()
    {
        float rate = 30;

        gunTransform.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        // Integer halves always give an odd count: AttackCount 3 fires at -1, 0, 1, and
        // AttackCount 4 fires five at -2..2, each 30 degrees apart.
        for (int i = -AttackCount / 2; i <= AttackCount / 2; i++)
        {
            GameObject enemyMissile = Global.PrefabMgr.EnemySpawn(missileList[0].transform);
            ApplyMissileSpeed(enemyMissile);

            Vector3 missilePosition = new Vector3(gunTransform.transform.position.x, 000f, gunTransform.transform.position.z);
            enemyMissile.transform.position = missilePosition;

            if (i != 0)
            {
                rate = 30 * i;
                gunTransform.transform.Rotate(new Vector3(0, 1, 0) * rate);
            }

            // The gun is reset to identity around each turn, so i = -2 gives dir (0.87, 0, -0.5)
            // and i = 0 gives (0, 0, -1).
            Vector3 dir = -gunTransform.transform.forward;
            gunTransform.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            enemyMissile.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);

            enemyMissile.GetComponent<DamageInfo>().damage = 1;

            enemyMissile.GetComponent<SupplyShipMissileBehavior>().FireRotationTurret(AttackCount, dir);
        }

        PlayAnim(AnimationSet.Attack_ReadyBack);
    }
}
