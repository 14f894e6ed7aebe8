using UnityEngine;

/// <summary>
/// Beam chaser: it comes in from the side to its post and fires its beam by itself (its owner
/// schedules the shot), holds two seconds and then leaves through the owner's
/// DelayBeamChaserDisAppear and MoveToDisAppearPosByDelay.
/// </summary>
public class MoveSideBeeLineBeamChaser : MoveBeeLine
{
    public MoveSideBeeLineBeamChaser(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        StayTime = 0f;
        bFireOnAppear = false;
    }

    public override void MoveToDisAppear()
    {
        Owner.Invoke("DelayBeamChaserDisAppear", 2f);
    }
}
