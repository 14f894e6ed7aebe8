/*
 * An enemy move variant that stays at its appear spot. On appearing it starts repeated firing and
 * faces 180° about y, and AngleRotate turns it toward the player.
 */
using UnityEngine;

public class MoveDisrupterAppear : MoveBeeLine 
{
    public MoveDisrupterAppear(EnemyBaseBehavior Behavior) : base(Behavior)
    {
    }

	void Start () {
	}
	
    void Update()
    {
	}

    public override void MoveToAppear()
    {
        // The first EventFire call comes after StartFireDelayTime, and later calls repeat every
        // FireDelayTime.
        Owner.InvokeRepeating("EventFire", StartFireDelayTime, FireDelayTime);
        Quaternion Rotate = Quaternion.AngleAxis(180f, Vector3.up);
        Owner.transform.rotation = Rotate;
    }
    public override void MoveToDisAppear()
    {
    }

    public override void SetDelayTime(int SpawnIndex)
    {
        // This replaces the base delay handling with a single scheduled EventFire call.
        Owner.Invoke("EventFire", StartFireDelayTime);
    }

    public override void AngleRotate()
    {
        Vector3 CurrentPos = AppearPosition;
        // The player is looked up by tag on each call, and the method does nothing when none
        // exists.
        GameObject Target = GameObject.FindGameObjectWithTag("Player");
        if (Target == null)
        {
            return;
        }
        Vector3 dist = Target.transform.position - CurrentPos;
        dist.Normalize();
        Quaternion lookrotation = Quaternion.LookRotation(dist, Vector3.up);
        // Pitch and roll are zeroed, so the owner only yaws toward the player.
        lookrotation.eulerAngles = new Vector3(0f, lookrotation.eulerAngles.y, 0f);
        Owner.transform.rotation = Quaternion.Slerp(Owner.transform.rotation, lookrotation, Time.smoothDeltaTime * 2f);
    }
}
