/*
 * Turns the object about Y in two ways. While Global.PlayerInfo.isPlaneFavorActive is set, Update
 * rotates it by horizontal mouse movement, where one full screen width of drag equals 180 degrees.
 * After EnableStaticRotate(true), OnStaticRotate turns it at RotateSpeed each frame until it
 * reaches the next of the stops 0, 120 and 240. It then snaps the object to that stop, clears its
 * flags and Global.PlayerInfo.isPlaneFavorKeepPosition, and calls
 * HangarUIManager.OnPlaneRotateComplete. A drag since the last stop sets bDynamicEnable, which
 * picks the target from the angle's sector rather than from lastAngles.
 */
using UnityEngine;

public class PlaneFavorControl : MonoBehaviour
{
    /// <summary>
    /// Only the _RotateType setter recomputes RotateDirection from this, and the initial
    /// RotateDirection of 1 matches the Clockwise default.
    /// </summary>
    private Rotate_Type RotateType = Rotate_Type.Clockwise;
    private Vector3 eulerAngles = new Vector3();
    private Vector3 v3_rotate = new Vector3();
    private float fpausetime = 0.0f;
    private bool isRotateEnd = false;
    private bool isStaticRotateStart = false;
    private float MaxRotateAngles = 180.0f;
    /// <summary>
    /// Sector 1, 2 or 3 (0-120, 120-240, 240-360), taken once at the start of a static turn that
    /// follows a drag.
    /// </summary>
    private int RotatePoint = 1;
    /// <summary>
    /// Screen width in pixels, used as the divisor for drag distance; Awake reads it again.
    /// </summary>
    private float Pixel_distance = Screen.width;

    public float RotateSpeed = 120;
    /// <summary>
    /// Sign of the per-frame step: +1 for Clockwise, -1 for Anti_clockwise; the _RotateType setter
    /// overwrites any value set directly.
    /// </summary>
    public int RotateDirection = 1;
    /// <summary>
    /// The stop last snapped to; only 0, 120 and 240 have cases in the no-drag stepping.
    /// </summary>
    public int lastAngles = 0;

    private bool bStaticEnable  = false;
    /// <summary>
    /// Set on the first frame of a drag and cleared only when a static turn finishes, so any drag
    /// switches the next static turn to sector-based stops.
    /// </summary>
    private bool bDynamicEnable = false;

    /// <summary>
    /// Stays true until a drag's first frame, and turns true again when favor mode ends, so each
    /// new drag starts from the current mouse position with zero accumulated angle.
    /// </summary>
    private bool IsFirstGetPos = true;
    public float LastPressPos_x;
    public float currentPos_x;
    public float LastEulerAngles;
    /// <summary>
    /// Running total of drag rotation in degrees since the drag began.
    /// </summary>
    public float DynamicRotateAngles;

    public enum Rotate_Type
    {
        Clockwise = 0,
        Anti_clockwise = 1,
    }

    public Rotate_Type _RotateType
    {
        get 
        { 
            return RotateType; 
        }
        set
        {
            RotateType = value;
            UpdateRotateInfo();
        }
    }

    void UpdateRotateInfo()
    {
        if (RotateType == Rotate_Type.Clockwise)
        {
            RotateDirection = 1;
        }
        else
        {
            RotateDirection = -1;
        }
    }

	// Use this for initialization
	void Start ()
    {
	
	}

    void Awake()
    {
        MaxRotateAngles = 180.0f;
        Pixel_distance = Screen.width;

        v3_rotate.Set(0, 0, 0);
    }

	// Update is called once per frame
	void Update ()
    {
        if (Global.PlayerInfo.isPlaneFavorActive)
        {
            if (IsFirstGetPos)
            {
                // Seeding the last position with the current one makes the first frame's delta
                // zero, so the object does not jump.
                LastPressPos_x = Input.mousePosition.x;
                DynamicRotateAngles = 0;
                IsFirstGetPos = false;
                bDynamicEnable = true;
            }
            currentPos_x = Input.mousePosition.x;

            // Example: with a 1000-pixel screen and the mouse moving from 600 to 500, (600 - 500)
            // / 1000 = 0.1, and 0.1 * 180 = 18 degrees. Moving the mouse right gives a negative
            // angle.
            float RotateByPixel = (LastPressPos_x - currentPos_x) / Pixel_distance;
            // Only the movement since the previous frame is applied, so the rotation follows the
            // drag step by step.
            LastPressPos_x = currentPos_x;

            v3_rotate.y = MaxRotateAngles * RotateByPixel;
            DynamicRotateAngles += v3_rotate.y;
            gameObject.transform.Rotate(v3_rotate);
        }
        else
        {
            if (!IsFirstGetPos)
            {
                IsFirstGetPos = true;
            }
        }

        // Runs every frame whatever the drag state; it does nothing until EnableStaticRotate(true)
        // has been called.
        OnStaticRotate();
	}

    public void EnableStaticRotate(bool active)
    {
        bStaticEnable = active;
    }

    void OnStaticRotate()
    {
        if (!bStaticEnable)
            return;

        // Local Euler Y, read back in the range 0 to 360.
        eulerAngles = gameObject.transform.localEulerAngles;

        if (!isStaticRotateStart)
        {
            // An angle exactly on 0, 120 or 240 meets none of these tests, so RotatePoint keeps
            // its earlier value (1 at first). For example, 150 gives sector 2.
            if (eulerAngles.y < 120 && eulerAngles.y > 0)
            {
                RotatePoint = 1;
            }
            if (eulerAngles.y < 240 && eulerAngles.y > 120)
            {
                RotatePoint = 2;
            }
            if (eulerAngles.y < 360 && eulerAngles.y > 240)
            {
                RotatePoint = 3;
            }

            isStaticRotateStart = true;
		}

        if (bDynamicEnable)
        {
            // Example step: 120 degrees per second at 1/60 s per frame is 2 degrees per frame,
            // clockwise when RotateDirection is 1.
            v3_rotate.y = RotateDirection * RotateSpeed * Time.deltaTime;
            gameObject.transform.Rotate(v3_rotate);
            eulerAngles = gameObject.transform.localEulerAngles;

            switch (RotatePoint)
            {
                case 1:
                    if (RotateType == Rotate_Type.Clockwise)
                    {
                        // Clockwise from sector 1, the turn ends once the angle passes 120.
                        if (eulerAngles.y > 120.0f)
                        {
                            eulerAngles.y = 120.0f;
                            lastAngles = 120;
                            isRotateEnd = true;
                        }
                    }
                    else
                    {
                        // Anticlockwise from sector 1, the angle goes below 0 and wraps into the
                        // 240-360 range, which marks arrival at 0.
                        if (eulerAngles.y > 240.0f && eulerAngles.y < 360.0f)
                        {
                            eulerAngles.y = 0.0f;
                            lastAngles = 0;
                            isRotateEnd = true;
                        }
                    }
                    break;

                case 2:
                    if (RotateType == Rotate_Type.Clockwise)
                    {
                        // Sector 2 turns clockwise to 240, or anticlockwise back down to 120.
                        if (eulerAngles.y > 240.0f)
                        {
                            eulerAngles.y = 240.0f;
                            lastAngles = 240;
                            isRotateEnd = true;
                        }
                    }
                    else
                    {
                        if (eulerAngles.y < 120.0f)
                        {
                            eulerAngles.y = 120.0f;
                            lastAngles = 120;
                            isRotateEnd = true;
                        }
                    }
                    break;

                case 3:
                    if (RotateType == Rotate_Type.Clockwise)
                    {
                        // Clockwise from sector 3, the angle passes 360 and wraps to a small
                        // value. The upper bound of 240 separates that wrap from angles still
                        // inside sector 3.
                        if (eulerAngles.y > 0.0f && eulerAngles.y < 240.0f)
                        {
                            eulerAngles.y = 0.0f;
                            lastAngles = 0;
                            isRotateEnd = true;
                        }
                    }
                    else
                    {
                        // Anticlockwise from sector 3, the turn ends when the angle falls below
                        // 240.
                        if (eulerAngles.y < 240.0f)
                        {
                            eulerAngles.y = 240.0f;
                            lastAngles = 240;
                            isRotateEnd = true;
                        }
                    }
                    break;
            }

            // All flags are cleared, so the next EnableStaticRotate captures a fresh sector and
            // only a new drag selects sector mode again. Writing eulerAngles snaps the object
            // exactly onto the stop.
            if (isRotateEnd == true)
            {
                isRotateEnd = false;
                bStaticEnable = false;
                bDynamicEnable = false;
                isStaticRotateStart = false;
                transform.localEulerAngles = eulerAngles;
                // Releases the rotation pinning that PlaneFavorKeepRotation.Update applies while
                // this flag is set.
                Global.PlayerInfo.isPlaneFavorKeepPosition = false;

                HangarUIManager.Get.OnPlaneRotateComplete();
            }
        }
        else
        {
            // With no drag, the turn steps between fixed stops starting from lastAngles.
            v3_rotate.y = RotateDirection * RotateSpeed * Time.deltaTime;
            gameObject.transform.Rotate(v3_rotate);
            eulerAngles = gameObject.transform.localEulerAngles;

            if (RotateType == Rotate_Type.Clockwise)
            {

                // Clockwise order of stops: 0 to 120, 120 to 240, 240 to 0.
                switch (lastAngles)
                {
                    case 0:
                        if (eulerAngles.y > 120.0f)
                        {
                            eulerAngles.y = 120.0f;
                            lastAngles = 120;
                            isRotateEnd = true;
                        }
                        break;

                    case 120:
                        if (eulerAngles.y > 240.0f)
                        {
                            eulerAngles.y = 240.0f;
                            lastAngles = 240;
                            isRotateEnd = true;
                        }
                        break;

                    case 240:
                        // Starting at exactly 240, the angle is not below 240, so the turn keeps
                        // going. Once it wraps past 360 to a value such as 2, it snaps to 0.
                        if (eulerAngles.y > 0.0f && eulerAngles.y < 240.0f)
                        {
                            eulerAngles.y = 0.0f;
                            lastAngles = 0;
                            isRotateEnd = true;
                        }
                        break;
                }
            }
            else
            {
                // Anticlockwise order of stops: 0 to 240, 240 to 120, 120 to 0.
                switch (lastAngles)
                {
                    case 0:
                        // The first step from 0 wraps to about 358, which is not below 240, so the
                        // turn runs until the angle drops under 240.
                        if (eulerAngles.y < 240.0f)
                        {
                            eulerAngles.y = 240.0f;
                            lastAngles = 240;
                            isRotateEnd = true;
                        }
                        break;

                    case 240:
                        if (eulerAngles.y < 120.0f)
                        {
                            eulerAngles.y = 120.0f;
                            lastAngles = 120;
                            isRotateEnd = true;
                        }
                        break;

                    case 120:
                        // From 120 the angle falls through the 0-120 range and then wraps to near
                        // 360, and that wrap marks arrival at 0.
                        if (eulerAngles.y > 240.0f && eulerAngles.y < 360.0f)
                        {
                            eulerAngles.y = 0.0f;
                            lastAngles = 0;
                            isRotateEnd = true;
                        }
                        break;
                }
            }

            if (isRotateEnd == true)
            {
                isRotateEnd = false;
                bStaticEnable = false;
                bDynamicEnable = false;
                isStaticRotateStart = false;
                transform.localEulerAngles = eulerAngles;
                Global.PlayerInfo.isPlaneFavorKeepPosition = false;

                HangarUIManager.Get.OnPlaneRotateComplete();
            }
        }
    }

    /// <summary>
    /// Steps between the fixed stops from lastAngles, like the no-drag branch above. On finishing,
    /// however, it clears only bStaticEnable and leaves bDynamicEnable and isStaticRotateStart
    /// unchanged.
    /// </summary>
    void OnRotate()
    {
        if (!bStaticEnable)
                return;

        v3_rotate.y = RotateDirection * RotateSpeed * Time.deltaTime;
        gameObject.transform.Rotate(v3_rotate);
        
        eulerAngles = gameObject.transform.localEulerAngles;
        if (RotateType == Rotate_Type.Clockwise)
        {
            switch (lastAngles)
            {
                case 0:
                    if (eulerAngles.y > 120.0f)
                    {
                        eulerAngles.y = 120.0f;
                        lastAngles = 120;
                        isRotateEnd = true;
                    }
                    break;

                case 120:
                    if (eulerAngles.y > 240.0f)
                    {
                        eulerAngles.y = 240.0f;
                        lastAngles = 240;
                        isRotateEnd = true;
                    }
                    break;

                case 240:
                    if (eulerAngles.y > 0.0f && eulerAngles.y < 240.0f)
                    {
                        eulerAngles.y = 0.0f;
                        lastAngles = 0;
                        isRotateEnd = true;
                    }
                    break;
            }
        }
        else
        {
            switch (lastAngles)
            {
                case 0:
                    if (eulerAngles.y < 240.0f)
                    {
                        eulerAngles.y = 240.0f;
                        lastAngles = 240;
                        isRotateEnd = true;
                    }
                    break;

                case 240:
                    if (eulerAngles.y < 120.0f)
                    {
                        eulerAngles.y = 120.0f;
                        lastAngles = 120;
                        isRotateEnd = true;
                    }
                    break;

                case 120:
                    if (eulerAngles.y > 240.0f && eulerAngles.y < 360.0f)
                    {
                        eulerAngles.y = 0.0f;
                        lastAngles = 0;
                        isRotateEnd = true;
                    }
                    break;
            }
        }

        if (isRotateEnd == true)
        {
            isRotateEnd = false;
            bStaticEnable = false;
            transform.localEulerAngles = eulerAngles;
            Global.PlayerInfo.isPlaneFavorKeepPosition = false;

            HangarUIManager.Get.OnPlaneRotateComplete();
        }
    }
}
