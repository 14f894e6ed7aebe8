using UnityEngine;

/// <summary>
/// Flies down from the top into its place, turned along its way, holds there while it shoots and
/// then leaves in a straight line.
/// </summary>
public class MoveTopBeeLine : MoveBeeLine
{
    public MoveTopBeeLine(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
    }

    public override void MoveTo(float DeltaTime)
    {
        base.MoveTo(DeltaTime);
        UpdateAppearRotation();
    }
}
