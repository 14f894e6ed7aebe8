using UnityEngine;

/// <summary>
/// Enters from the side straight onto its curve (its appear point is its spawn point), one slot
/// delay after the one before, and shoots once the curve starts.
/// </summary>
public class MoveSideBezier : MoveBezier
{
    public MoveSideBezier(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
    }

    public override void MoveToAppear()
    {
        MoveToDisAppear();
        Owner.Invoke("EventFire", MoveDelayTime + StartFireDelayTime);
    }

    public override void SetMovePattern(SPAWNPOSITION_PATTERN Pattern, int SpawnIndex)
    {
        base.SetMovePattern(Pattern, SpawnIndex);
        SetDelayTime(SpawnIndex);
    }
}
