/*
 * Moves a boss bullet: for prepareTime seconds it drifts along firstDir at half speed, then it
 * accelerates and steers either on a sine sway toward negative z or once toward the player. Each
 * frame it despawns when it leaves a box around the main camera and re-enables its sphere collider
 * after the hit interval.
 */
using UnityEngine;

public class BossCrescendoBullet : BulletBase 
{
	public  float m_speed = 10.0f;
	public float fAccelSpeed = 50.0f;

	public float SinForFrame = 0.002f;
	public float SinSpeed = 1.0f;
	public float prepareTime = 0.3f;

	private float updateTime = 0.0f;
	private float height = 1600.0f;
	private float width = 1000.0f;

	public Vector3 firstDir = new Vector3( -1.0f , 0 , 0); 

	private float sinUpdateTime = 0.0f;
	private float preHitTime = 0;
	private float HitInterval = 0.2f;

	public bool bLeft = false;
	public bool AutoSetting = true;

	private GameObject m_PlayerObj;

	bool	IsTargetSetting = false;

	private float PrevUpdateTime = 0.0f;

	protected override void Start()
	{
		sinUpdateTime = 0.0f;
		Init();

		if(AutoSetting == false)
		{
			m_PlayerObj = GameObject.FindWithTag("Player");
		}
		
	}
	
	
	/// <summary>
	/// Picks a sway amplitude. Random.Range(1,100) gives 1 to 99, which is scaled to 0.01 to 0.99,
	/// and is added to an integer from 2 to 6, so SinSpeed ends between 2.01 and 6.99.
	/// </summary>
	public void	RandShotData()
	{
		float fTemp = Random.Range(1,100) * 0.01f;
		SinSpeed = Random.Range( 2, 7 ) + fTemp;
	}
	
	
	protected override  void Update ()
	{
		updateTime += Time.smoothDeltaTime;

		// Skips the frame when no time was added, as with a zero smoothed delta.
		if(updateTime == PrevUpdateTime)
			return;

		PrevUpdateTime = updateTime;

		Vector3 newPosition = this.transform.position;

		if( updateTime > prepareTime )
		{ 
			// Speed grows each frame by fAccelSpeed times the total elapsed time, so at 0.5 s with
			// the default 50 it gains 25 per frame.
			m_speed += fAccelSpeed * updateTime;

			if(AutoSetting)
			{
				// With the default step of 0.002 per frame, the sine completes one full sway in
				// 1000 frames; bLeft false mirrors it.
				sinUpdateTime += SinForFrame;
				float s = Mathf.Sin( Mathf.PI * sinUpdateTime ); 

				if( !bLeft )
					s *= -1;

				dir = new Vector3( s * SinSpeed , 0 , -1 ) ;
			}
			else
			{
				// The direction is fixed once, toward the player or toward the world origin if
				// none was found.
				if(IsTargetSetting == false)
				{
					if(null != m_PlayerObj)
					{
						Vector3 vTemp = m_PlayerObj.transform.position - this.transform.position;
						vTemp.Normalize();
						dir = vTemp;	

						IsTargetSetting = true;
					}
					else 
					{									
						Vector3 vTemp = new Vector3(0,0,0) - this.transform.position;
						vTemp.Normalize();
						dir = vTemp;

						IsTargetSetting = true;
					}
				}
				
			}


			transform.Rotate(new Vector3(0, 1, 0) * dir.x);
			newPosition += dir * m_speed * Time.smoothDeltaTime ;	
		}
		else
		{
			newPosition += firstDir * m_speed / 2.0f * Time.smoothDeltaTime;
		}
		
		transform.position = newPosition;

		if(newPosition.z > height + Camera.main.transform.position.z)
		{
			Global.PrefabMgr.EnemyDespawn( this.gameObject );
		}
		else if(newPosition.x > width + Camera.main.transform.position.x 
			|| newPosition.x < -width + Camera.main.transform.position.x )
		{
			Global.PrefabMgr.EnemyDespawn( this.gameObject );
		}


		if( (preHitTime + HitInterval) < Time.time )
		{
			SphereCollider Coll = this.gameObject.GetComponent<SphereCollider>() as SphereCollider; 
			if(null != Coll)
			{
				if(Coll.enabled == false)
					Coll.enabled = true;
				
				
			}
		}

		base.Update();
	}
}
