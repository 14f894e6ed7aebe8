using UnityEngine;

/// <summary>
/// A drifting wreck: it goes straight from its spawn point to its exit below the screen without
/// stopping, slowly, and despawns there. Its owner calls MoveTo with 0, so the movement runs on
/// the frame time taken in MoveToDestPosition.
/// </summary>
public class MoveTopBeeLineBrokenPlan : MoveBeeLine
{
    public MoveTopBeeLineBrokenPlan(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        MoveSpeed = 200f;
    }

    public override void MoveToAppear()
    {
        MoveToDisAppear();
    }
}
