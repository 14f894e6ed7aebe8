/*
 * Enemy that turns through its handler every frame and once more just before firing, then fires
 * aimed missiles for AttackType 1 or the fixed spread for AttackType 2; any other type fires
 * nothing.
 */
using UnityEngine;

public class GuardMachineBehavior : EnemyBaseBehavior
{
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.MoveHandler.AngleRotate();
        base.Update();
    }

    public override void AfterSpawned()
    {
        base.AfterSpawned();
    }

    public override void TransformAttackReady()
    {
        Invoke("FireReady", 0.0f);
    }

    public override void FireReady()
    {
        Invoke("FireRocket", 0.0f);
    }

    public override void FireRocket()
    {
        base.MoveHandler.AngleRotate();
        if (AttackType == 1)
        {
            MissileTargetToPlayer();
        }
        else if (AttackType == 2)
        {
            MissileTargetToFixed();
        }

    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }
}
