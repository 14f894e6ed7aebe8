/*
 * Adds knockback to a MissileBullet on the same object: on touching a non-friendly collider it
 * cuts the missile speed to a tenth and pushes the object back along negative z by knockbackPos.
 * Update then regains OrignSpeed per second until the speed is no longer below its starting value.
 */
using UnityEngine;

public class HitBackBullet : MonoBehaviour {

    public float knockbackPos = 20.0f;

    MissileBullet mMissile;

    float OrignSpeed;

    void Start()
    {
        mMissile = this.gameObject.GetComponent<MissileBullet>();

        OrignSpeed = mMissile.m_speed;
    }

    void Update()
    {
        if (mMissile == null)
        {
            mMissile = this.gameObject.GetComponent<MissileBullet>();
        }
        if (mMissile != null && mMissile.m_speed < OrignSpeed)
        {
            // Example: a starting speed of 100 drops to 10 on a hit and recovers in about 0.9 s.
            mMissile.m_speed += OrignSpeed * Time.smoothDeltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (mMissile != null)
        {
            foreach (string t in mMissile.friendTags)
            {
                if (other.gameObject.CompareTag(t))
                    return;
            }
        }

        if (mMissile != null)
        {
            mMissile.m_speed /= 10.0f;
        }

        gameObject.transform.position = gameObject.transform.position + new Vector3(0, 0, -knockbackPos);
    }
}
