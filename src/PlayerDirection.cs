/*
 * Drives the player craft's scripted motion and life cycle in the main game scene as a per-frame
 * state machine. Start subscribes to the damage, death and continue events, plays the appearance
 * animation and may show the warp panel, and Update then dispatches on the current state every
 * frame. Event handlers mostly set a state and stamp WaitTime; CheckPlayerState waits on Time.time
 * differences before advancing, so Damaged returns to None after 0.5 s and Destroy reaches
 * GameOver after 1.2 s. One-shot animations parent the craft under a spawned animation object and
 * unparent it once the clip length has passed. Leaving the field and game over both disable the
 * gameplay components and unsubscribe the handlers before the object is destroyed.
 */
using UnityEngine;

/// <summary>
/// Phases dispatched by CheckPlayerState; WarpTest has no case and falls to the default, and None,
/// WaitTag and HyperMode do nothing there either.
/// </summary>
public enum PlayerDirectionState
{
	None,
	Start,
	WarpStart,
	WarpTest,
	Damaged,
	tryTag,
	WaitTag,
	Out,
	Destroy,
	GameOver,
	AnimationTest,
	GhostMode,
	HyperMode,
}

public class PlayerDirection : MonoBehaviour 
{
	/// <summary>
	/// Sideways part of the exit direction: OutPlayer sets +0.5 when the craft is right of x = 0
	/// and -0.5 otherwise.
	/// </summary>
	private float disappeardir = 0.5f;
	private PlayerDirectionState playerDirectionState;
	/// <summary>
	/// Time.time stamp taken when damage, tagging or destruction begins; ChangePlayerStage measures
	/// its delays from it.
	/// </summary>
	private float WaitTime;
	/// <summary>
	/// World bound widened in Start; ExitBattleFieldPlayer destroys the craft once it leaves this
	/// box.
	/// </summary>
	private Bounds m_Bounds;
	/// <summary>
	/// Countdown of the warp fly-in in seconds, reset to 2 each time the warp ends.
	/// </summary>
	private float WarpTime = 2f;
	/// <summary>
	/// Clip length of the current rider animation, compared with the time elapsed since
	/// AnimationTime.
	/// </summary>
	private float EndAnimationTime;
	private float AnimationTime;
	/// <summary>
	/// While true, SetRiderAnimation ignores new requests; only QuitRiderAnimation clears it.
	/// </summary>
	private bool isAnimation;
	private Animation anim;
	private GameObject GhostObj;
	/// <summary>
	/// Warp speed boost that grows during the first 0.3 s of the warp and then decays, clamped at
	/// 0.
	/// </summary>
	private float AddForceTime;
	/// <summary>
	/// True until the first rider animation ends; that end switches the state from Start to None
	/// once.
	/// </summary>
	private bool isStart = true;
	
	/// <summary>
	/// Position before ResetBasePos moves the craft; v3DestPos holds the target of the latest
	/// result-stage move.
	/// </summary>
	private Vector3 v3OldPos;
	private Vector3 v3DestPos;
		
	/// <summary>
	/// Does nothing outside the main game scene. The handlers subscribed here are removed again in
	/// OutPlayer and GameOver.
	/// </summary>
	private void Start () 
	{
		if( Application.loadedLevelName != "MainGameScene" )
			return;
		
		if( Application.loadedLevelName == "MainGameScene" )
		{
			Global.PlayerInfo.GameInfo.OnContinueGame += SuccessTagPlayer;
			Global.PlayerInfo.GameInfo.OnPlayerDamaged += DamagedPlayer;
			Global.PlayerInfo.GameInfo.OnPlayerDied += TagPlayer;
		}
		
		m_Bounds = Global.WorldBound.GetBound();
		// Widened by 100 units on x and z so the craft flies well clear of the field before it is
		// destroyed; a max.x of 400, for example, becomes 500.
		m_Bounds.max = new Vector3(m_Bounds.max.x + 100f, m_Bounds.max.y, m_Bounds.max.z + 100f);
		m_Bounds.min = new Vector3(m_Bounds.min.x - 100f, m_Bounds.min.y, m_Bounds.min.z - 100f);
		
		// While the appearance animation runs, the Start case re-applies the local rotation each
		// frame; Update switches to None once that clip ends.
		playerDirectionState = PlayerDirectionState.Start;
		
		StartPlayer();		
		// Only shows the warp panel; the warp motion itself runs only while the state is
		// WarpStart.
		WarpStart();
	}	
	
	/// <summary>
	/// Sets the state with no side effects; WaitTime is not restamped, so a timed state entered
	/// this way counts from the last stamp.
	/// </summary>
	public void SetPlayerDirectionState(PlayerDirectionState state)
	{
		playerDirectionState = state;
	}
	
	
	
	private void Update()
	{
		if( Application.loadedLevelName != "MainGameScene" )
			return;
		
		CheckPlayerState();

		
		
		// Checked every frame after the state dispatch, whatever the state.
		if( isAnimation && Time.time - AnimationTime > EndAnimationTime )
		{
			QuitRiderAnimation();			
			if( isStart == true )
			{
				isStart = false;
				playerDirectionState = PlayerDirectionState.None;	
			}
		}
	}
	
	private void CheckPlayerState()
	{
		
		switch(playerDirectionState)
		{
			case PlayerDirectionState.None:
				break;
			
			case PlayerDirectionState.Start:
				// isContinueAppear is consumed once: the craft is placed at local z -300 under its
				// animation parent and the flag is cleared.
				if(Global.PlayerInfo.isContinueAppear == true)
				{
					this.transform.localPosition = new Vector3(0f, 0f, -300f);
					Global.PlayerInfo.isContinueAppear = false;;
				}
				else
				{ 
				}
				this.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);			
				break;
			
			case PlayerDirectionState.WarpStart:
				MovementWarpStart();
				break;
			
			case PlayerDirectionState.Damaged:
				// Returns to normal play 0.5 s after the stamp taken in DamagedPlayer.
				ChangePlayerStage(0.5f, PlayerDirectionState.None);

				break;
			
			case PlayerDirectionState.tryTag:
				// After 0.5 s the state becomes WaitTag, and the wait effect is spawned once in
				// ChangePlayerStage.
				ChangePlayerStage(0.5f, PlayerDirectionState.WaitTag);
				break;
			
			case PlayerDirectionState.WaitTag:
				break;
			
			case PlayerDirectionState.Out:
				ExitBattleFieldPlayer();
				break;
			
			case PlayerDirectionState.Destroy:
				// Runs on every frame of the 1.2 s Destroy wait, not only once.
				if(Global.PlayerInfo.GameInfo.UseActiveItem != null)
					Global.PlayerInfo.GameInfo.UseActiveItem(false);
			
				ChangePlayerStage(1.2f, PlayerDirectionState.GameOver);
				break;
			
			case PlayerDirectionState.GameOver:
				GameOver();
				break;
			
			case PlayerDirectionState.AnimationTest:
				if( isAnimation && Time.time - AnimationTime > EndAnimationTime)
				{
					QuitRiderAnimation();
				}
				break;
			
			case PlayerDirectionState.GhostMode:
				ChangeGhostColor();
				break;
			
			case PlayerDirectionState.HyperMode:
				break;
			
			default:
				break;
		}
	}
	
	/// <summary>
	/// Warp fly-in lasting 2 s. While parented, the first 0.3 s push the craft forward in local
	/// space with a growing boost, then it drifts back with a decaying boost plus a fixed 1.2 units
	/// per frame. Without a parent the warp ends at once. At 60 fps the first frame moves it
	/// (0.0167 + 0.0014) × 800 ≈ 14.4 units forward.
	/// </summary>
	private void MovementWarpStart()
	{
		GameObject checking = this.gameObject;
		if( checking.transform.parent != null )
		{
			checking = checking.transform.parent.gameObject;
		}
		else
		{
			WarpTime = 2f;
			AddForceTime = 0f;
			playerDirectionState = PlayerDirectionState.None;
			return;
		}
		
		WarpTime -= Time.deltaTime;
		
		
		// WarpTime above 1.7 covers the first 0.3 s of the 2 s countdown.
		if(WarpTime > 1.7f)
		{
			AddForceTime += Time.deltaTime / 3;
			this.transform.localPosition += Vector3.forward * (Time.deltaTime + AddForceTime/4) * 800;
		}
		else
		{
			AddForceTime -= Time.deltaTime / 3;
			if(AddForceTime < 0)
			{AddForceTime = 0;}
			
			Vector3 velo = - Vector3.forward * (Time.deltaTime + AddForceTime/2) * 350;
			velo.z -= 1.2f;
			
			this.transform.localPosition += velo;
		}
		
		// 종료
		if(WarpTime < 0)
		{
			WarpTime = 2f;
			AddForceTime = 0f;
			playerDirectionState = PlayerDirectionState.None;
		}
	}
	
	private void SetWarpModeState()
	{
		playerDirectionState = PlayerDirectionState.WarpStart;
	}
	
	private void WarpStart()
	{
		// The intro panel is looked up and shown only when warp mode is on.
		if(Global.PlayerInfo.warpMode)
		{
			WarpStartPanelHandler warpStart = GameObject.Find("IngameWarpStartPanel").GetComponent<WarpStartPanelHandler>();
			if(warpStart != null)
			{
				warpStart.ShowWarpStart();
			}
		}
	}
	
	public void StartPlayer()
	{
		SetRiderAnimation( Global.PrefabMgr.preloader.PlayerAppearanceAnimation, WrapMode.Once );
	}
	
	/// <summary>
	/// Handler for OnPlayerDamaged; the stamp makes the Damaged state last 0.5 s. The animation is
	/// skipped if another rider animation is still running.
	/// </summary>
	public void DamagedPlayer()
	{
		playerDirectionState = PlayerDirectionState.Damaged;
		SetRiderAnimation( Global.PrefabMgr.preloader.PlayerDamagedAnimation , WrapMode.Once);
		WaitTime = Time.time;
		SpawnDamageEffect();
	}
	
	/// <summary>
	/// Handler for OnPlayerDied. With no continue chances left, or when RemainPlane returns true,
	/// DestroyPlayer runs after 1 s; otherwise the craft enters the tag sequence, drops its item
	/// and waits for the continue event.
	/// </summary>
	public void TagPlayer()
	{
		Debug.Log(this.gameObject.name);
		if(Global.PlayerInfo.GameInfo.ContinueChance <= 0 || RemainPlane() )
		{
			Invoke("DestroyPlayer", 1f);
			SetRiderAnimation( Global.PrefabMgr.preloader.PlayerDamagedAnimation , WrapMode.Once );
			return;
		}
		
		playerDirectionState = PlayerDirectionState.tryTag;
		SetRiderAnimation( Global.PrefabMgr.preloader.PlayerDamagedAnimation , WrapMode.Once );
		this.gameObject.GetComponent<PlayerBehavior>().DropItem();
		WaitTime = Time.time;
		SpawnDamageEffect();
	}
	
	#region private func TagPlayer()
	/// <summary>
	/// Returns the negation of the dialog's SLevelPlaneCheck, and true when the panel or its
	/// component is absent, which sends TagPlayer down the destroy path.
	/// </summary>
	private bool RemainPlane()
	{
		GameObject continuePanel = Global.UtilFunction.GetChild_AtMainGame("ContinuePanel");
		if(continuePanel != null)
		{
			ContinueGameDialog continueGameDialog = continuePanel.GetComponent<ContinueGameDialog>();
			if(continueGameDialog != null)
			{
				return !continueGameDialog.SLevelPlaneCheck();	
			}
		}
		
		return true;
	}
	
	private void WaitTag()
	{
		SpawnWaitTagEffect();
	}
	
	private void OpenContinueUI()
	{
		GameObject ContinueObj = GameObject.Find("ContinuePanel");
		if( ContinueObj != null )
		{
			ContinueGameDialog A = ContinueObj.GetComponent<ContinueGameDialog>();
			A.ShowDialog();
		}
	}
	
	/// <summary>
	/// OnContinueGame handler: the tagged craft flies out of the field instead of being destroyed.
	/// </summary>
	private void SuccessTagPlayer()
	{
		OutPlayer();
	}
	#endregion
	
	#region private func StrikePlayer()
	/// <summary>
	/// The weapon-state broadcast always happens; the rest runs only when an enter sound is set. It
	/// spawns an effect 10 units above the craft and parented to it, a message particle removed
	/// after 5 s, plays the sound, and picks the child mesh to fade by plane type.
	/// </summary>
	public void OnGhostMode()
	{
		this.gameObject.BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_PLAY, SendMessageOptions.DontRequireReceiver);
		if(Global.PrefabMgr.preloader.GhostModeEnterSound)
		{
			GameObject ghostEffect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GhostModeEffect.transform);
			if(ghostEffect != null)
			{
				Vector3 pos = this.gameObject.transform.position;
				pos.y += 10f;
				ghostEffect.transform.position = pos;
				ghostEffect.transform.parent = this.gameObject.transform;
			}
			
			GameObject Particle = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.GhostModeMessageParticle.transform);
			if(null != Particle){
				Particle.transform.position = new Vector3( -300 , 0 , 0);
				Particle.transform.Rotate( new Vector3(0,1,0) * -90);
				Destroy( Particle , 5.0f);
			}
			
			QSoundMgr.Get.Play(Global.PrefabMgr.preloader.GhostModeEnterSound, false);
			
			string object_name = null;
			switch( this.gameObject.GetComponent<PlayerBehavior>().planeType )
			{
			case MAIN_PLANE_TYPE.Ghost1:
				object_name = "Rider_10";
				break;
			case MAIN_PLANE_TYPE.Ghost2:
				object_name = "Rider_10_S";
				break;
			case MAIN_PLANE_TYPE.Ghost3:
				object_name = "Rider_10_R";
				break;
			case MAIN_PLANE_TYPE.Ghost4:
				object_name = "Rider_10_R2";
				break;
			}
			// A plane type outside Ghost1 to Ghost4 has no ghost mesh to fade.
			Transform ghostMesh = (object_name != null) ? this.gameObject.transform.FindChild( object_name ) : null;
			GhostObj = (ghostMesh != null) ? ghostMesh.gameObject : null;
			if( GhostObj == null )
			{
				Debug.LogError("Not find GhostMesh");
			}
			playerDirectionState = PlayerDirectionState.GhostMode;
		}
	}
	
	/// <summary>
	/// Darkens each colour channel by 0.01 per frame and keeps alpha; once red reaches 0 the state
	/// returns to None. From white this takes about 100 frames.
	/// </summary>
	private void ChangeGhostColor()
	{
		if( GhostObj == null )
		{
			return;
		}
		
		if( GhostObj.renderer.material.color.r <= 0f )
		{
			playerDirectionState = PlayerDirectionState.None;
			return;
		}
		
		Color old = GhostObj.renderer.material.color;
		GhostObj.renderer.material.color = new Color( old.r - 0.01f, old.g - 0.01f, old.b - 0.01f, old.a);
	}
	#endregion
	
	/// <summary>
	/// Takes the craft out of play. It retags it, disables its collider and gameplay components,
	/// and unsubscribes the events so later damage or death no longer reaches it. State Out then
	/// moves it away each frame, toward the side it is already on.
	/// </summary>
	public void OutPlayer()
	{
		this.gameObject.tag = "Missile";
		BoxCollider box = GetComponent<BoxCollider>();
		if(box != null)
		{
			box.enabled = false;
		}
		this.gameObject.GetComponent<PlayerBehavior>().enabled = false;
		this.gameObject.GetComponent<WeaponEquip>().enabled = false;
		this.gameObject.GetComponent<InputController>().enabled = false;
		this.gameObject.GetComponent<SubWeaponEquip>().enabled = false;
		this.gameObject.GetComponent<PlayerBomb>().enabled = false;
		this.gameObject.GetComponent<PlayerBombInfo>().enabled = false;
		this.gameObject.GetComponent<DamageInfo>().enabled = false;
		this.gameObject.GetComponent<PlayerDamageHandler>().enabled = false;
		
		Global.PlayerInfo.GameInfo.OnContinueGame -= SuccessTagPlayer;
		Global.PlayerInfo.GameInfo.OnPlayerDamaged -= DamagedPlayer;
		Global.PlayerInfo.GameInfo.OnPlayerDied -= TagPlayer;
		
		playerDirectionState = PlayerDirectionState.Out;
		
		if(this.transform.position.x > 0)
		{
			disappeardir = 0.5f;	
		}
		else
		{
			disappeardir = -0.5f;
		}
	}
	
	private void ExitBattleFieldPlayer()
	{
		// Moves along (±0.5, 0, -1) at 150 units per second; the vector is not normalised, so the
		// speed is about 168. At 60 fps each frame goes 1.25 units sideways and 2.5 back.
		this.transform.position = this.transform.position + new Vector3(disappeardir, 0f, -1f) * 150f * Time.smoothDeltaTime;
		if( Global.UtilFunction.OutOfBound(m_Bounds, this.transform.position) )
		{
			playerDirectionState = PlayerDirectionState.None;
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Called through Invoke from TagPlayer; starts the 1.2 s Destroy wait that leads to GameOver.
	/// </summary>
	public void DestroyPlayer()
	{
		WaitTime = Time.time;
		playerDirectionState = PlayerDirectionState.Destroy;
		SpawnDamageEffect();	// 플레이어 파괴 이펙트 -> GameOver 연출 추가로 플레이어 파괴는 GameOver 함수에서 하도록 수정
	}
	
	/// <summary>
	/// Spawns the game-over particle at the craft and plays the death sound. It then disables the
	/// components and unsubscribes as OutPlayer does, raises OnRebirth and destroys the craft.
	/// </summary>
	private void GameOver()
	{
		GameObject particle = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.PlayerDestroyGameOverParticle.transform);
		if(particle != null)
		{
			particle.transform.position = this.transform.position;
		}
		
		QSoundMgr.Get.Play("Sound/Sound/PlayerDie2_Obj", false);
		
		this.gameObject.GetComponent<PlayerBehavior>().enabled = false;
		this.gameObject.GetComponent<WeaponEquip>().enabled = false;
		this.gameObject.GetComponent<InputController>().enabled = false;
		this.gameObject.GetComponent<SubWeaponEquip>().enabled = false;
		this.gameObject.GetComponent<PlayerBomb>().enabled = false;
		this.gameObject.GetComponent<PlayerBombInfo>().enabled = false;
		this.gameObject.GetComponent<DamageInfo>().enabled = false;
		this.gameObject.GetComponent<PlayerDamageHandler>().enabled = false;

		Global.PlayerInfo.GameInfo.OnContinueGame -= SuccessTagPlayer;
		Global.PlayerInfo.GameInfo.OnPlayerDamaged -= DamagedPlayer;
		Global.PlayerInfo.GameInfo.OnPlayerDied -= TagPlayer;
		
		if(Global.PlayerInfo.GameInfo.OnRebirth != null)
			Global.PlayerInfo.GameInfo.OnRebirth();
		
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Advances to nextState once more than MaxWaitTime seconds have passed since WaitTime. With
	/// WaitTime 10.0 and MaxWaitTime 0.5 it advances on the first frame after 10.5. Entering
	/// WaitTag spawns the wait effect just once, because no case calls this again from WaitTag.
	/// </summary>
	private void ChangePlayerStage(float MaxWaitTime, PlayerDirectionState nextState)
	{
		if( (Time.time - WaitTime) > MaxWaitTime)
		{
			playerDirectionState = nextState;
				
			if(playerDirectionState == PlayerDirectionState.WaitTag)
			{
				WaitTag();
			}
		}
	}
	
	/// <summary>
	/// Spawns AnimationObj and makes the craft its child, so the animation carries the craft.
	/// isAnimation is set before the null checks. The clip length and start time are recorded for
	/// Update's end check.
	/// </summary>
	private void SetRiderAnimation(GameObject AnimationObj, WrapMode wrapMode = WrapMode.Once)
	{
		if(isAnimation == true)
		{
			return;
		}
		
		isAnimation = true;
		
		if(AnimationObj == null)
		{
			return;
		}
		
		GameObject PlayerAppearance = Global.PrefabMgr.EnemySpawn(AnimationObj.transform);
		if(PlayerAppearance == null)
		{
			return;
		}
		
		this.transform.parent = PlayerAppearance.transform;
		anim = this.transform.parent.GetComponent<Animation>();
		if(anim == null)
		{
			return;
		}
		anim.wrapMode = wrapMode;
		anim.Stop();
		anim.Play();
		
		string name = anim.clip.name;
		EndAnimationTime = anim[name].length;
		Debug.Log("Animaition Length : " + anim[name].length);
		AnimationTime = Time.time;
	}
	
	/// <summary>
	/// Does nothing when the craft has no parent. Otherwise it detaches the craft, destroys the
	/// animation object and clears isAnimation.
	/// </summary>
	private void QuitRiderAnimation()
	{
		if(this.transform.parent == null)
		{
			return;
		}
		
		GameObject animationObj = this.transform.parent.gameObject;
		this.transform.parent = null;
		this.transform.rotation = new Quaternion(0f , 0f, 0f, 0f);
		
		isAnimation = false;
		
		Destroy(animationObj);
		
		// 비행기 높이가 이상해지는 현상에 대해서 대비
		this.transform.position = new Vector3(this.transform.position.x, 0f ,this.transform.position.z);
	}
	
	
	#region private func SpawnParticle
	/// <summary>
	/// Parents the wait-tag particle to the craft so it follows it and goes when the craft is
	/// destroyed.
	/// </summary>
	private void SpawnWaitTagEffect()
	{
		GameObject particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.PlayerWaitTagEffectParticle.transform);
		if(particle != null)
		{
			particle.transform.parent = this.transform;
			particle.transform.position = this.transform.position;
		}
	}
	/// <summary>
	/// Shared by damage, tagging and destruction; returns early when no effect prefab is set.
	/// </summary>
	private void SpawnDamageEffect()
	{
		if( Global.PrefabMgr.preloader.PlayerDestroySetEffectParticle == null )
			return;
		
		GameObject effect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.PlayerDestroySetEffectParticle.transform);
		if(effect != null)
		{
			effect.transform.parent = this.gameObject.transform;
			effect.transform.position = this.transform.position;
			
			Destroy(effect, 1f);	// 플레이어 사라지는 이펙트 보이려면 빼기
		}
	}
	#endregion
	
	// for game result stage
	public void PlaneEnterStage( float fTime, float fDistance )
	{
		// Faces the craft forward, then eases it fDistance units along z at height 0 over fTime
		// seconds.
		this.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0,0,0) );
		v3DestPos = new Vector3(this.gameObject.transform.position.x, 0 , this.gameObject.transform.position.z + fDistance);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", v3DestPos, "easetype", iTween.EaseType.easeInOutSine, "time", fTime));
	}
	/// <summary>
	/// Moves linearly back to the PlayerSpawnPos object's position over fTime seconds.
	/// </summary>
	public void ResetBasePos( float fTime )
	{
		this.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0,0,0) );
		v3OldPos = this.gameObject.transform.position;
		v3DestPos 	= GameObject.Find("PlayerSpawnPos").transform.position;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", v3DestPos, "easetype", iTween.EaseType.linear, "time", fTime));
	}
	/// <summary>
	/// Banks 30 degrees about z and flies linearly 500 units left and 300 back at height 0;
	/// RightLeaveStage mirrors this to the right.
	/// </summary>
	public void LeftLeaveStage( float fTime )
	{
		this.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0,0,30) );
		v3DestPos = new Vector3(this.gameObject.transform.position.x - 500, 0 , this.gameObject.transform.position.z - 300);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", v3DestPos, "easetype", iTween.EaseType.linear, "time", fTime));
		
	}
	public void RightLeaveStage( float fTime )
	{
		this.gameObject.transform.rotation = Quaternion.Euler( new Vector3(0,0,-30) );
		v3DestPos = new Vector3(this.gameObject.transform.position.x + 500, 0 , this.gameObject.transform.position.z - 300);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", v3DestPos, "easetype", iTween.EaseType.linear, "time", fTime));
	}
}
