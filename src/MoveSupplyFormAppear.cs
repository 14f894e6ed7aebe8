using UnityEngine;

/// <summary>
/// Supply ship and escort formations: the guard machine's course (fly into place, keep shooting
/// every fire delay while holding there, stop when leaving), held for up to 20 seconds. Escorts B
/// and H send themselves off earlier (after 5 and 15 seconds); StayTime is the latest the
/// formation stays.
/// </summary>
public class MoveSupplyFormAppear : MoveSideBeeLineGuardMachine
{
    public MoveSupplyFormAppear(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
        StayTime = 20f;
    }
}
