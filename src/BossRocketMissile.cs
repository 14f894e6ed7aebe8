using UnityEngine;

public class BossRocketMissile : BulletBase 
{
	private Transform hitPoint;

	public float m_speed = 10;           //총알 속도.
	
	public float m_accelrateSpeed = 1000;    //가속도.
	
    // Use this for initialization
	protected override void Start () 
	{
		Init ();
	}

    // Update is called once per frame
	protected override void Update () 
	{
		
		Vector3 pos = this.transform.position;
			
		// Speed rises by 1000 per second by default, so after 0.5 seconds it is 10 + 500 = 510.
		m_speed += m_accelrateSpeed * Time.smoothDeltaTime;
		
		pos += dir * m_speed * Time.smoothDeltaTime;
		
		transform.position = pos;		
		
		// Movement is applied before the base Update runs.
		base.Update ();
	}
}
