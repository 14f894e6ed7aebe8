/*
 * Runs a timed bomb area that lasts SpawnTime seconds. Its damage comes from the current main ship
 * plus its bomb, its sphere collider switches on and off every SpawnDamageTickTime, and bullets
 * are cleared every half second. A living player who enters the area gets a SuperShot buff.
 */
using UnityEngine;

public class PlayerDarkSoulBomb : MonoBehaviour 
{			
	private SphereCollider mCollider;
	private DamageInfo mDamageInfo;
	private InstantBombDamage mbombDamage;

	public GameObject HitParticle;
	public float SpawnTime = 5.0f;
	public float SpawnColliderSize = 300.0f;
	public float SpawnDamageTickTime = 0.1f;
	private int  dir = 1;

    public float AreaSuperShotDuration = 1.0f; // 영역에서슈퍼샷처리.
	
	void OnSpawned() {
	}
	
	void Start() 
	{
		mDamageInfo = gameObject.GetComponent<DamageInfo>();
		mCollider = gameObject.GetComponent<SphereCollider>();
		mbombDamage = gameObject.GetComponent<InstantBombDamage>();
		
		if(mbombDamage != null)
		{
			mbombDamage.Clear();
		}

		if(mDamageInfo != null)
		{
			mDamageInfo.damage = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.BombTicDamage + Global.PlayerInfo.GameInfo.CurrentMainShip.Bomb.Detail.AddBombTickDamage;
		}


        InvokeRepeating("ClearBullet", 0.5f, 0.5f);
        InvokeRepeating("colliderEnable", SpawnDamageTickTime, SpawnDamageTickTime);
		// With SpawnTime at 5, toggling stops and the collider is left off at 4.5 s, half a second
		// before Despawn at 5 s.
		Invoke("colliderOff", SpawnTime - 0.5f);
		Invoke("Despawn", SpawnTime);


	}
    
	
	void colliderEnable()
	{
		if(mCollider != null)
		{
			// Each call flips the collider, so with 0.1 s it is on for one interval and off for
			// the next.
			mCollider.enabled = mCollider.enabled?false:true;
		}
	}

	void colliderOff()
	{
        CancelInvoke("colliderEnable");
		if(mCollider != null)
		{
			mCollider.enabled = false;
		}
	}


	void Despawn()
	{
        // This cancels ClearBullet and any repeat still running before the object is destroyed.
        CancelInvoke();
		Destroy(gameObject);
	}
	
	void Shork()
	{
		// The direction flips every frame, so the object jitters left and right with almost no net
		// drift.
		dir *= -1;
		
		this.transform.Translate(new Vector3(1*dir, 0, 0) * Time.smoothDeltaTime);
	}
	
	void ClearBullet()
	{
		if(mbombDamage != null)
		{
			mbombDamage.ClearBullet();
		}
	}
	

    void Update()
    {
		Shork();
    }

    void OnTriggerEnter( Collider other ) 
    {	
		if ( other.gameObject.tag == "Player" ) 
	  	{
		    DamageInfo _DamageInfo = other.gameObject.GetComponent<DamageInfo>();
		    // #pf. 영역에들어오면슈퍼샷 발동.
            if (null != _DamageInfo && _DamageInfo.CurrentHp <= 0)
            {
                return;
            }

            BuffInfo buff = BuffInfo.AddBuff(other.gameObject, BuffInfo.Buff_Type.SuperShot);
            // The duration is set to the larger of the buff's current duration and
            // AreaSuperShotDuration, so it is never lowered here.
            buff.duration = Mathf.Max(buff.duration, AreaSuperShotDuration);
		}
	}
}
