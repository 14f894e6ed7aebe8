/*
 * A straight-line enemy move that skips the appear phase: it waits out MoveDelayTime, schedules
 * one shot, and then flies toward DisappearPosition while turning, despawning on arrival.
 */
using UnityEngine;

public class MoveSideBeeLine : MoveBeeLine
{
    /// <summary>
    /// Makes sure the fire call is scheduled only once per instance.
    /// </summary>
    bool isShoot = true;

    public MoveSideBeeLine(EnemyBaseBehavior Behavior) : base(Behavior)
    {
    }

    public override void MoveToAppear()
    {
        // Enables moving at once instead of running the base appear movement.
        bStateMove = true;
    }

    public override void MoveTo(float DeltaTime)
    {
        if (bStateMove)
        {
            bStateAppear = false;
            if (MoveDelayTime <= 0f)
            {
                if (isShoot)
                {
                    isShoot = false;
                    // The shot is scheduled on the first frame the delay reaches zero.
                    Owner.Invoke("EventFire", StartFireDelayTime);
                }

                MoveToDestPosition(Owner.gameObject, DisappearPosition, MoveSpeed);
                RotationSlerpToPos(Owner.gameObject, AppearPosition, 3f, 180.0f);

                // Within 10 units of the target, the owner despawns and the state drops to NONE.
                if (CheckArrivePosition(Owner.gameObject.transform.position, DisappearPosition, 10f))
                {
                    Owner.DespawnSelf();
                    eState = ENEMY_MOVESTATE.NONE;
                }
            }
            else
            {
                MoveDelayTime -= DeltaTime;
            }
        }

        base.MoveTo(DeltaTime);
    }

    public override void SetMovePattern(SPAWNPOSITION_PATTERN Pattern, int SpawnIndex)
    {
        base.SetMovePattern(Pattern, SpawnIndex);
        // The delay is set after the base pattern setup.
        SetDelayTime(SpawnIndex);
    }

    public override void SetDelayTime(int SpawnIndex)
    {
        base.SetDelayTime(SpawnIndex);
    }

}
