/*
 * Reacts to hits on the player ship. OnDamaged places a hit particle, shows the screen effect and
 * grants a timed BeHurt_Shield buff. It also resets the combo, fires OnPlayerDamaged and shakes
 * the camera. Update counts down two short timers that throttle the hit effect and hit sounds.
 * DestroyShip disables the RiskArea, spawns the destruction particle, switches the ship to the
 * dead state and plays the death sound.
 */
using UnityEngine;

[AddComponentMenu("Game/Damage/PlayerDamageHandler")]
public class PlayerDamageHandler : MonoBehaviour {

   
    private DamageInfo MyDamage { get; set; }	
	private ScreenEffect playerHitScreenEffect = null;
	private float latestHitTime = 0.0f;
    private float latestHitSoundTime = 0.0f;
	private float imotalTime = 2.0f;
	private float imotalUpdateTime = 0.0f;

	public Renderer	targetRenderer;

	void Start () {
		MyDamage = GetComponent<DamageInfo>();
		setupFx();
	}

	void Update () {
        // Both timers count down to 0 and stay there. PlayEffect and PlaySound act only once their
        // timer has reached 0.
        latestHitTime = System.Math.Max(latestHitTime - Time.smoothDeltaTime, 0.0f);
        latestHitSoundTime = System.Math.Max(latestHitSoundTime - Time.smoothDeltaTime, 0.0f);
	}

	void OnHitDestroy()
	{
		DestroyShip();
	}

	/// <summary>
	/// 피격이펙트
	/// </summary>
	/// <param name="hitPos">피격지점 벡터</param>
	public void PlayEffect(Vector3 hitPos)
	{
        if (0.0f < latestHitTime)
		{
			return;
		}
        // Allows at most one hit effect every 0.1 s; PlaySound separately limits sounds to one
        // every 0.05 s.
        latestHitTime = 0.1f;

        if (null != Global.PrefabMgr.preloader.PlayerHitParticle)
        {
            GameObject particle = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.PlayerHitParticle.transform);
            if (null != particle)
            {
                particle.transform.position = hitPos;
            }
		}

        PlaySound(Global.PrefabMgr.preloader.PlayerHitSound);
		
	}

    public void PlaySound(GameObject soundObj)
    {
        if (null == soundObj)
            return;

        if (0.0f < latestHitSoundTime)
            return;
        latestHitSoundTime = 0.05f;

        QSoundMgr.Get.Play(soundObj);
    }



	private void	OnDamaged(DamageInfo.DamageResult damageResult)
	{
		if (null == damageResult)
		{
			return;
		}
		
		
		// 파티클
		if (null != Global.PrefabMgr.preloader.PlayerHitParticle)
		{

			
			Collider collider = damageResult.attacker.GetComponent<Collider>();
			if(collider)
			{
				// Casts from the ship's position toward the attacker, against the attacker's own
				// collider, to find the surface point where the effect is placed.
				Ray ray = new Ray(gameObject.transform.position, (damageResult.attacker.transform.position - gameObject.transform.position).normalized);
                RaycastHit hit = new RaycastHit();
				collider.Raycast(ray, out hit, 100.0f);
				PlayEffect(hit.point);
			}		
		}
		
		// 피격 fx 구현
		if( null != playerHitScreenEffect){
			playerHitScreenEffect.gameObject.SetActiveRecursively(true);
			playerHitScreenEffect.OnEffect();
		}

			// HitSafetyTime is in milliseconds, so 1500 gives a 1.5 s shield buff.
			BuffInfo buffInfo = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.BeHurt_Shield);
			buffInfo.duration = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.HitSafetyTime * 0.001f;   // 무적보호시간 관련

		Global.PlayerInfo.GameInfo.Combo = 0;

		if (null != Global.PlayerInfo.GameInfo.OnPlayerDamaged)
        {
			Global.PlayerInfo.GameInfo.OnPlayerDamaged();
        }

        iTween.ShakePosition(Camera.main.gameObject, new Vector3(6.5f,6.5f,6.5f),1.0f);
	}


	private void	OnNoDamaged()
	{
		// The blocked-hit sound plays only while a RiskControlShield buff is active, and it still
		// goes through the 0.05 s throttle.
		if (true == BuffInfo.HasBuff(this.gameObject, BuffInfo.Buff_Type.RiskControlShield))
	    {		
	        if ( null != Global.PrefabMgr.preloader.ShieldNoDamageSound )
	        {
                PlaySound(Global.PrefabMgr.preloader.ShieldNoDamageSound);
	        }
	
		}
	}
	
	
	void DestroyShip()
	{
		RiskArea riskArea = GetComponentInChildren<RiskArea>();
		if (riskArea)
		{
			riskArea.enabled = false;
		}

		if (null != Global.PrefabMgr.preloader.PlayerDestructParticle)
        {
            GameObject particle = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.PlayerDestructParticle.transform);
            if (null != particle)
            {
                particle.transform.position = transform.position;
                particle.transform.rotation = Quaternion.identity;
            }
        }

        // SetState is sent by name, so every component on this object that has that method
        // receives STATE_DEAD.
        gameObject.SendMessage("SetState", PlayerBehavior.PLAY_STATE.STATE_DEAD);
        QSoundMgr.Get.Play("Sound/Sound/PlayerDie_Obj");
	}


	
	private void	setupFx()
	{
		playerHitScreenEffect = FindObjectOfType(typeof(ScreenEffect)) as ScreenEffect;

		if( null != playerHitScreenEffect){
			playerHitScreenEffect.gameObject.SetActiveRecursively(false);
		}
		
		// Moving BusterFx under the renderer makes it follow the renderer's transform rather than
		// this object's.
		Transform busterFx = transform.Find("BusterFx"); 
		if( busterFx && targetRenderer)
		{
			busterFx.parent = targetRenderer.transform; 
		}
		
		
		
	}
	
	private void	updateImotal()
	{
		if (null != MyDamage)
		{
			if (0 < imotalUpdateTime)
			{
				imotalUpdateTime -= Time.smoothDeltaTime;
				MyDamage.Imotal = true;
			}
			else
			{
				MyDamage.Imotal = false;
			}
		}
	}
}
