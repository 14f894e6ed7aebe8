/*
 * A homing boss bullet flies straight for guidStartTime seconds, then locks onto the Player-tagged
 * object. From then on it speeds up by accelSpeed per second and turns toward the target by
 * changeAngle degrees per second. InitAngle resets the homing state and restores the start speed,
 * so the bullet can be relaunched. The object is destroyed after lifeTime seconds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class BossGuidedBullet : BulletBase
{
    // 적용시킬 taget list
    public List<string> friendTags;
    public List<string> enemyTags;

    public float m_speed = 10.0f;
    public float m_maxHeight = 100.0f;
    public float lifeTime = 2.0f;
    public float guidStartTime = 0.5f;
    public float accelSpeed = 10f;
    public float changeAngle = 90;

    private Transform child_transform = null;
    private GameObject targetObject = null;
    private GameObject player;
    private float updateTime;
    private float currentLifeTime;
    private bool guid = false;
    
    public float currentAngle;
    
    private float oldSpeed;

    // Use this for initialization
    protected override void Start()
    {
        Init();
        // Every InitAngle resets m_speed to the speed it had when Start ran.
        oldSpeed = m_speed;
        InitAngle();
    }
    
    public void InitAngle()
    {
        player = GameObject.FindWithTag("Player");
        updateTime = 0;
        targetObject = null;
        guid = false;
        currentLifeTime = 0;
        m_speed = oldSpeed;
        if (guidStartTime <= 0.0f)
            SeekTarget();
    }

    /// <summary>
    /// Adds or subtracts a single 360, which brings any input from -360 to 720 into the range 0 to
    /// 360.
    /// </summary>
    private float GetRealAngle(float angle)
    {
        float realAngle = angle;
        if (realAngle > 360)
        {
            realAngle -= 360;
        }
        else if (realAngle < 0)
        {
            realAngle += 360;
        }

        return realAngle;
    }

    // Update is called once per frame
    override protected void Update()
    {
        updateTime += Time.smoothDeltaTime;
        if (false == guid && guidStartTime < updateTime)
        {
            updateTime = 0;
            guid = true;
            SeekTarget();
        }

        if (true == guid)
            m_speed += accelSpeed * Time.smoothDeltaTime;

        if (null != targetObject)
        {
            dir = targetObject.transform.position - transform.position;
            float targetAngle = StreamModePlane.GetAngle(new Vector2(dir.x, dir.z));
            // Maps the difference into -180..180. With current 10 and target 350, the difference
            // is -340, wrapped to 20, so the bullet turns negative toward 350 across 0. With
            // target 30, the difference wraps to 340 and is folded to -20, so it turns positive.
            float gap = GetRealAngle(currentAngle - targetAngle);
            if (gap > 180)
            {
                gap = -(360 - gap);
            }
            if (gap > 0)
            {
                // Each frame turns by a fixed step rather than snapping to the target angle.
                currentAngle += -changeAngle * Time.smoothDeltaTime;
            }
            else
            {
                currentAngle += changeAngle * Time.smoothDeltaTime;
            }

            // The direction is rebuilt from the angle with x = sin and z = cos, so 0 degrees
            // points along +z and 90 along +x.
            float radian = Mathf.Deg2Rad * currentAngle;
            dir.x = Mathf.Sin(radian);
            dir.y = 0;
            dir.z = Mathf.Cos(radian);
            dir.Normalize();
        }
        
        // The rotation is set from scratch each frame, so the model's yaw matches currentAngle
        // even when there is no target.
        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(0f, 1f, 0f) * currentAngle);

        Vector3 pos = this.transform.position;
        pos += dir * m_speed * Time.smoothDeltaTime;
        transform.position = pos;

		currentLifeTime += Time.smoothDeltaTime;
		if(currentLifeTime >= lifeTime)
		{
			Destroy(this.gameObject);
		}
	}

    private void SeekTarget()
    {
        //target 서치..
        targetObject = player;
    }
}
