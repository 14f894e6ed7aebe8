/*
 * Moves the owner along a four-point Bezier path in the xz plane over LifeTime seconds, after
 * MoveDelayTime counts down, and banks it into turns. The endpoints come from SetAppearPosition
 * and SetDisAppearPosition, and the two inner points come from SetBezierPosition, so all three
 * must be called before moving. When the time runs out, the owner despawns and the state stops.
 */
using UnityEngine;

public class MoveBezier : MoveState
{
    protected float MoveDeltaTime;
    protected Vector3 CurrentPosition;
    protected float LifeTime = 3f;
    /// <summary>
    /// The heading from the previous frame, in degrees, used to measure the turn rate.
    /// </summary>
    protected float CurrentAngle = 180f;

    protected BezierCurve Bezier = new BezierCurve();
    protected Vector2[] BezierPosition = new Vector2[4];

    public MoveBezier(EnemyBaseBehavior Behavior) : base(Behavior)
    {
    }

    public override void MoveTo(float DeltaTime)
    {
        if (bStateMove)
        {
            bStateAppear = false;
            if (MoveDelayTime <= 0f)
            {
                if (MoveDeltaTime <= LifeTime)
                {
                    // The path parameter, normalised to time. Example: MoveDeltaTime 1.5 with
                    // LifeTime 3 gives 0.5.
                    float l = MoveDeltaTime / LifeTime;
                    Vector2 newPos = Bezier.ComputeBezier4(BezierPosition[0], BezierPosition[1], BezierPosition[2], BezierPosition[3], l);

                    // The curve's y component maps to world z, while the owner keeps its current
                    // height.
                    Owner.transform.position = new Vector3(newPos.x, Owner.transform.position.y, newPos.y);

                    Vector3 vel = Owner.transform.position - CurrentPosition;

                    // 초기 y축 방향을 향하도록 함으로써 시작 방향을 보면서 진행되는 좌표계로 만들기 위해 회전

                    float angle = Mathf.Atan2(vel.x, vel.z) * Mathf.Rad2Deg;
                    // The heading change is turned into a roll of -25 times the change, clamped to
                    // ±120. Example: a 2° turn gives -50°.
                    float deltaAngle = (angle - CurrentAngle) * -25f;
                    if (deltaAngle < -120f)
                    {
                        deltaAngle = -120f;
                    }
                    else if (deltaAngle > 120f)
                    {
                        deltaAngle = 120f;
                    }

                    // Yaw to the travel heading, then roll about local z; Slerp at 5 times the
                    // delta eases into it.
                    Quaternion iq = Quaternion.AngleAxis(angle, new Vector3(0, 1, 0));
                    iq *= Quaternion.AngleAxis(deltaAngle, new Vector3(0, 0, 1));
                    Owner.transform.rotation = Quaternion.Slerp(Owner.transform.rotation, iq, Time.smoothDeltaTime * 5f);

                    CurrentPosition = Owner.transform.position;
                    CurrentAngle = angle;
                }
                else
                {
                    Owner.DespawnSelf();
                    bStateMove = false;
                }

                // The timer advances after evaluation, so the first moving frame uses parameter 0.
                MoveDeltaTime += DeltaTime;
            }
            else
            {
                MoveDelayTime -= DeltaTime;
            }
        }

        base.MoveTo(DeltaTime);
    }

    /// <summary>
    /// Brings an angle into [-180, 180]. Example: 270 becomes -90.
    /// </summary>
    public float WrapAngle(float angle)
    {
        while (angle > 180f)
        {
            angle -= 360f;
        }

        while (angle < -180f)
        {
            angle += 360f;
        }

        return angle;
    }


    public override void SetAppearPosition(Vector3 Position)
    {
        base.SetAppearPosition(Position);
        BezierPosition[0].x = Position.x;
        BezierPosition[0].y = Position.z;

        CurrentPosition = Position;
    }
    public override void SetDisAppearPosition(Vector3 Position)
    {
        base.SetDisAppearPosition(Position);
        BezierPosition[3].x = Position.x;
        BezierPosition[3].y = Position.z;
    }
    public override void SetBezierPosition(Vector2[] Position)
    {
        // Position[0] becomes control point 1 and Position[1] becomes control point 2, so the
        // array needs at least two entries.
        BezierPosition[1].x = Position[0].x;
        BezierPosition[1].y = Position[0].y;
        BezierPosition[2].x = Position[1].x;
        BezierPosition[2].y = Position[1].y;
    }

}
