using UnityEngine;

/// <summary>
/// Guard machine: it comes in from the side to its post, shoots every fire delay while it holds
/// there (its owner keeps it turned to the player) and stops shooting when it leaves.
/// </summary>
public class MoveSideBeeLineGuardMachine : MoveBeeLine
{
    public MoveSideBeeLineGuardMachine(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        StayTime = 5f;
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
