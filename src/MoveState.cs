using UnityEngine;

/// <summary>
/// Movement handler of one enemy, driven by its EnemyBaseBehavior (Update calls MoveToState).
/// The default course: the enemy flies from its spawn point into AppearPosition within
/// MoveAppearTime (slowing down as it arrives), holds there for StayTime, then leaves in a
/// straight line at MoveSpeed and despawns at DisappearPosition. The first shot is scheduled
/// StartFireDelayTime after the appear move starts.
/// Flags: bStateAppear means this base course moves the owner; a subclass clears it once its own
/// path takes over. bStateMove means the enemy is on its way out (set by MoveToDisAppear), which
/// is what the bezier and side courses wait for.
/// </summary>
public class MoveState
{
    protected EnemyBaseBehavior Owner;

    /// <summary>
    /// NONE stops the per-frame update (MoveToState) until a delayed start sets a state again.
    /// </summary>
    public ENEMY_MOVESTATE eState = ENEMY_MOVESTATE.NONE;

    protected Vector3 AppearPosition;
    protected Vector3 DisappearPosition;
    protected Vector3 SpawnPosition;
    protected SQUADRON_TYPE SquadronType;
    protected SPAWNPOSITION_PATTERN MovePattern;
    protected int SpawnIndex;

    protected float MoveSpeed = 400f;
    protected float MoveDelayTime;
    public float StartFireDelayTime;
    protected float FireDelayTime = 2f;
    /// <summary>
    /// Seconds the appear move takes; UpdateMoveAppearTime counts it down while moving.
    /// </summary>
    public float MoveAppearTime = 1f;
    public float UpdateMoveAppearTime;
    /// <summary>
    /// Seconds spent at AppearPosition before leaving.
    /// </summary>
    protected float StayTime = 4f;
    protected float UpdateStayTime;
    /// <summary>
    /// The shot scheduled when the appear move starts; a course that fires on its own clears it.
    /// </summary>
    protected bool bFireOnAppear = true;

    protected bool bStateAppear;
    protected bool bStateMove;
    bool bDisAppearByDelay;

    public MoveState(EnemyBaseBehavior Behavior)
    {
        Owner = Behavior;
    }

    /// <summary>
    /// Called every frame by the owner.
    /// </summary>
    public void MoveToState()
    {
        if (eState != ENEMY_MOVESTATE.NONE)
        {
            MoveTo(Time.deltaTime);
        }
    }

    /// <summary>
    /// The base course: the appear move, the stay and the straight exit. Subclasses add their own
    /// path and call this afterwards.
    /// </summary>
    public virtual void MoveTo(float DeltaTime)
    {
        if (bStateAppear == false)
        {
            return;
        }

        switch (eState)
        {
            case ENEMY_MOVESTATE.MOVE_APPEAR:
                // Covers 2 × DeltaTime / remaining time of the way each frame: it eases out and
                // reaches AppearPosition as the countdown runs out.
                UpdateMoveAppearTime -= DeltaTime;
                if (UpdateMoveAppearTime <= 0f)
                {
                    Owner.transform.position = AppearPosition;
                    eState = ENEMY_MOVESTATE.STAY_SHOOT;
                    UpdateStayTime = StayTime;
                }
                else
                {
                    float rate = Mathf.Min(1f, 2f * DeltaTime / (UpdateMoveAppearTime + DeltaTime));
                    Owner.transform.position = Owner.transform.position + (AppearPosition - Owner.transform.position) * rate;
                }
                break;

            case ENEMY_MOVESTATE.STAY_SHOOT:
                UpdateStayTime -= DeltaTime;
                if (UpdateStayTime <= 0f)
                {
                    // Waits from here on; the owner's exit (a subclass may skip it) takes over.
                    eState = ENEMY_MOVESTATE.STAY_WAIT;
                    Owner.MoveToDisappearPos();
                }
                break;

            case ENEMY_MOVESTATE.MOVE_DISAPPEAR:
                MoveToDestPosition(Owner.gameObject, DisappearPosition, MoveSpeed);
                if (CheckArrivePosition(Owner.transform.position, DisappearPosition, 10f))
                {
                    eState = ENEMY_MOVESTATE.NONE;
                    Owner.DespawnSelf();
                }
                break;
        }
    }

    /// <summary>
    /// Starts the appear move at once.
    /// </summary>
    public virtual void MoveToAppear()
    {
        StartAppear();
    }

    /// <summary>
    /// Starts the appear move of a straight course after its delay (the owner's DelayMoveFunc).
    /// </summary>
    public virtual void DelayBeeMoveToAppear()
    {
        StartAppear();
    }

    /// <summary>
    /// Starts the appear move of a bezier course after its delay (the owner's DelayMoveFunc).
    /// </summary>
    public void DelayBezierMoveToAppear()
    {
        StartAppear();
    }

    protected void StartAppear()
    {
        eState = ENEMY_MOVESTATE.MOVE_APPEAR;
        bStateAppear = true;
        if (bFireOnAppear)
        {
            bFireOnAppear = false;
            Owner.Invoke("EventFire", StartFireDelayTime);
        }
    }

    /// <summary>
    /// Fires every FireDelayTime from StartFireDelayTime on (once when no repeat time is set), for
    /// courses that keep shooting while on screen; StopFire ends it.
    /// </summary>
    protected void RepeatFire()
    {
        if (FireDelayTime > 0f)
        {
            Owner.InvokeRepeating("EventFire", StartFireDelayTime, FireDelayTime);
        }
        else
        {
            Owner.Invoke("EventFire", StartFireDelayTime);
        }
    }

    protected void StopFire()
    {
        Owner.CancelInvoke("EventFire");
    }

    /// <summary>
    /// Leaves for DisappearPosition.
    /// </summary>
    public virtual void MoveToDisAppear()
    {
        eState = ENEMY_MOVESTATE.MOVE_DISAPPEAR;
        bStateMove = true;
    }

    /// <summary>
    /// Lets MoveToDisAppearPosByDelay take the owner out (the owner invokes it by name after a
    /// delay); the base update stops meanwhile.
    /// </summary>
    public void DelayBeamChaserDisAppear()
    {
        eState = ENEMY_MOVESTATE.NONE;
        bDisAppearByDelay = true;
    }

    /// <summary>
    /// Called every frame by owners that leave by delay: once DelayBeamChaserDisAppear has run,
    /// it moves the owner out and despawns it at DisappearPosition.
    /// </summary>
    public void MoveToDisAppearPosByDelay()
    {
        if (bDisAppearByDelay == false)
        {
            return;
        }

        MoveToDestPosition(Owner.gameObject, DisappearPosition, MoveSpeed);
        if (CheckArrivePosition(Owner.transform.position, DisappearPosition, 10f))
        {
            bDisAppearByDelay = false;
            Owner.DespawnSelf();
        }
    }

    /// <summary>
    /// Turns the owner (yaw only) toward the player.
    /// </summary>
    public virtual void AngleRotate()
    {
        GameObject Target = GameObject.FindGameObjectWithTag("Player");
        if (Target == null)
        {
            return;
        }
        Vector3 dist = Target.transform.position - Owner.transform.position;
        dist.y = 0f;
        if (dist.magnitude < 0.001f)
        {
            return;
        }
        Quaternion lookrotation = Quaternion.LookRotation(dist.normalized, Vector3.up);
        Owner.transform.rotation = Quaternion.Slerp(Owner.transform.rotation, lookrotation, Time.smoothDeltaTime * 2f);
    }

    /// <summary>
    /// While the appear move runs the owner turns toward AppearPosition; while it holds there it
    /// turns back to face down the screen.
    /// </summary>
    public void UpdateAppearRotation()
    {
        if (bStateAppear == false)
        {
            return;
        }
        if (eState == ENEMY_MOVESTATE.MOVE_APPEAR)
        {
            RotationSlerpToPos(Owner.gameObject, AppearPosition, 5f, 0f);
        }
        else if (eState == ENEMY_MOVESTATE.STAY_SHOOT)
        {
            Owner.transform.rotation = Quaternion.Slerp(Owner.transform.rotation, Quaternion.AngleAxis(180f, Vector3.up), Time.smoothDeltaTime * 5f);
        }
    }

    /// <summary>
    /// Moves Obj toward DestPosition by Speed units per second, without passing it.
    /// </summary>
    public void MoveToDestPosition(GameObject Obj, Vector3 DestPosition, float Speed)
    {
        Vector3 way = DestPosition - Obj.transform.position;
        float step = Speed * Time.smoothDeltaTime;
        if (way.magnitude <= step)
        {
            Obj.transform.position = DestPosition;
        }
        else
        {
            Obj.transform.position = Obj.transform.position + way.normalized * step;
        }
    }

    /// <summary>
    /// Turns Obj (yaw only) toward Position plus Angle degrees, at rate Speed.
    /// </summary>
    public void RotationSlerpToPos(GameObject Obj, Vector3 Position, float Speed, float Angle)
    {
        Vector3 dir = Position - Obj.transform.position;
        dir.y = 0f;
        if (dir.magnitude < 0.001f)
        {
            return;
        }
        Quaternion look = Quaternion.LookRotation(dir.normalized, Vector3.up) * Quaternion.AngleAxis(Angle, Vector3.up);
        Obj.transform.rotation = Quaternion.Slerp(Obj.transform.rotation, look, Time.smoothDeltaTime * Speed);
    }

    public bool CheckArrivePosition(Vector3 CurrentPosition, Vector3 DestPosition, float Range)
    {
        return (DestPosition - CurrentPosition).magnitude <= Range;
    }

    /// <summary>
    /// Sets MoveDelayTime by the slot within its row of five and returns it.
    /// </summary>
    public virtual float SetMoveDelayTime(int SpawnIndex, float d0, float d1, float d2, float d3, float d4)
    {
        switch (SpawnIndex % 5)
        {
            case 0: MoveDelayTime = d0; break;
            case 1: MoveDelayTime = d1; break;
            case 2: MoveDelayTime = d2; break;
            case 3: MoveDelayTime = d3; break;
            case 4: MoveDelayTime = d4; break;
        }
        return MoveDelayTime;
    }

    /// <summary>
    /// Members of a squadron start one after another, a quarter second apart.
    /// </summary>
    public virtual void SetDelayTime(int SpawnIndex)
    {
        SetMoveDelayTime(SpawnIndex, 0f, 0.25f, 0.5f, 0.75f, 1f);
    }

    public virtual float SetStreamDelayTime(int SpawnIndex, int SpawnID)
    {
        return SetMoveDelayTime(SpawnIndex, 0f, 0.1f, 0.2f, 0.3f, 0.4f);
    }

    public virtual void SetMovePattern(SPAWNPOSITION_PATTERN Pattern, int SpawnIndex)
    {
        MovePattern = Pattern;
        this.SpawnIndex = SpawnIndex;
    }

    public void SetEnemyPosition(Vector3 Appear, Vector3 Disappear, Vector3 Spawn)
    {
        AppearPosition = Appear;
        DisappearPosition = Disappear;
        SpawnPosition = Spawn;
    }

    public virtual void SetAppearPosition(Vector3 Position)
    {
        AppearPosition = Position;
    }

    public virtual void SetDisAppearPosition(Vector3 Position)
    {
        DisappearPosition = Position;
    }

    public Vector3 GetDisAppearPosition()
    {
        return DisappearPosition;
    }

    public virtual void SetBezierPosition(Vector2[] Position)
    {
    }

    public void SetSquadronType(SQUADRON_TYPE type)
    {
        SquadronType = type;
    }

    public void SetSpeed(float Speed)
    {
        MoveSpeed = Speed;
    }

    public void SetFireDelayTime(float time)
    {
        FireDelayTime = time;
    }

    public float GetFireDelayTime()
    {
        return FireDelayTime;
    }

    public void SetAppearState(bool state)
    {
        bStateAppear = state;
    }

    public void SetbStateMove(bool state)
    {
        bStateMove = state;
    }
}
