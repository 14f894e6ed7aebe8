using UnityEngine;

/// <summary>
/// Supply ship and escort formations: they fly into place, keep shooting every fire delay while
/// they hold there and stop when they leave. Escorts B and H send themselves off earlier (after
/// 5 and 15 seconds); StayTime is the latest the formation stays.
/// </summary>
public class MoveSupplyFormAppear : MoveBeeLine
{
    public MoveSupplyFormAppear(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        StayTime = 20f;
        bFireOnAppear = false;
    }

    public override void MoveToAppear()
    {
        base.MoveToAppear();
        RepeatFire();
    }

    public override void MoveToDisAppear()
    {
        StopFire();
        base.MoveToDisAppear();
    }
}
