using UnityEngine;

/// <summary>
/// Side squadron in formation: the members share one spawn point, so each sets off after its slot
/// delay and first flies to its own place in the formation, holds there and then crosses the
/// screen like MoveSideBeeLine (which fires its one shot).
/// </summary>
public class MoveSideBeeLineAppear : MoveSideBeeLine
{
    public MoveSideBeeLineAppear(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        bFireOnAppear = false;
    }

    public override void MoveTo(float DeltaTime)
    {
        base.MoveTo(DeltaTime);
        UpdateAppearRotation();
    }

    public override void MoveToAppear()
    {
        // Nothing moves until the owner's DelayMoveFunc starts the appear move.
        eState = ENEMY_MOVESTATE.NONE;
        Owner.Invoke("DelayMoveFunc", MoveDelayTime);
    }
}
