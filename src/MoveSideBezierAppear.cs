using UnityEngine;

/// <summary>
/// Side squadron in formation on curves: the members share one spawn point, so each sets off after
/// its slot delay, flies to its place in the formation, holds there and then leaves along its
/// curve, again one slot delay after the one before.
/// </summary>
public class MoveSideBezierAppear : MoveBezier
{
    public MoveSideBezierAppear(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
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

    public override void SetMovePattern(SPAWNPOSITION_PATTERN Pattern, int SpawnIndex)
    {
        base.SetMovePattern(Pattern, SpawnIndex);
        SetDelayTime(SpawnIndex);
    }
}
