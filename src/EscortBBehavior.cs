/*
 * Escort enemy that stays in place, turning through its handler, for MaxStayTime seconds after
 * Start, then switches the handler to moving and sends it to the disappear position once. Attacks
 * fire MissileTargetToFixed through a zero-delay Invoke chain.
 */
using UnityEngine;

public class EscortBBehavior : EnemyBaseBehavior
{
    private float StayTime = 0f;
    public float MaxStayTime = 5f;
    private bool isStay = true;

    public override void Start()
    {
        StayTime = Time.time;
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (isStay)
        {
            base.MoveHandler.AngleRotate();
            // The timer is measured from Start, not from AfterSpawned.
            if (Time.time - StayTime > MaxStayTime)
            {
                base.MoveHandler.SetbStateMove(true);
                base.MoveHandler.MoveToDisAppear();
                isStay = false;
            }
        }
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
        MissileTargetToFixed();
    }

    public override void MoveToDisappearPos()
    {
        base.MoveToDisappearPos();
    }
}
