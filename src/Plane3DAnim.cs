/*
 * Spins the object about its own Y axis at speed degrees per second while rotation is on;
 * switching it off starts an iTween back to zero rotation, taking longer the farther the object
 * has turned.
 */
using UnityEngine;

public class Plane3DAnim : MonoBehaviour
{
    private bool    IsRotation      = false;

    public float    speed = 10.0f;
    public float    EndAngle = 90.0f;

    public bool _IsRotation
    {
        get { return IsRotation; }
        set
        {
            // Each assignment of false calls Reset, even if rotation was already off.
            IsRotation = value;
            if (IsRotation == false)
                Reset();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_IsRotation == false)
            return;

        ApplyDelta(Time.deltaTime);
    }

    public void ApplyDelta(float delta)
    {
        float angel = delta * speed;
        transform.Rotate(new Vector3(0, 1, 0), angel);
    }

    void Reset()
    {
        float euler_y = transform.rotation.eulerAngles.y;

        //rotation리셋 시간 let speed = 180/x
        float resetTime = 2.0f;

        if (euler_y > 180.0f)
        {
            // Measures the shorter way back to zero, so 300 degrees counts as 60.
            euler_y = (360.0f - euler_y);
        }

        // Two seconds covers 180 degrees, so 90 degrees gives (90 / 180) * 2 = 1 second.
        resetTime = (euler_y / 180.0f) * resetTime;

        if (transform.rotation != Quaternion.identity)
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), resetTime);
    }
}
