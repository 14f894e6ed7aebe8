using UnityEngine;

/// <summary>
/// Turtle: like the guard machine, but it crawls in and out at half the pace.
/// </summary>
public class MoveSideBeeLineTurtle : MoveSideBeeLineGuardMachine
{
    public MoveSideBeeLineTurtle(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        MoveAppearTime = 2f;
        MoveSpeed = 200f;
    }
}
