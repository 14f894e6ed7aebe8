/*
 * A straight-line move state that keeps MoveState's base behaviour and serves as the parent of the
 * side and disrupter variants.
 */
using UnityEngine;

public class MoveBeeLine : MoveState 
{
    public MoveBeeLine(EnemyBaseBehavior Behavior) : base(Behavior)
    {
	}

    public override void MoveToAppear()
    {
        base.MoveToAppear();
    }
}
