/*
 * Drives a player ship's main gun each frame. Once set to the play state, Update adds up time,
 * picks an interval from the attack type (normal, risk, super) and the fire type (straight or
 * laser), and calls Shot. Straight weapons spawn a pooled bullet per shot, set its sprite,
 * collider, damage and direction, and may spawn a muzzle effect. Laser weapons keep one beam
 * object parented to this transform; it is created once and torn down whenever firing stops. Start
 * finds the main ship from scene-specific global state, swaps in DarkSoul weapon data when that
 * part is installed, and precomputes the super and risk damage that SetInstanceBulletDamage reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class Weapon: UnityEngine.MonoBehaviour
{
	#region private type
	public enum WEAPON_STATE
	{
		STATE_NONE,
		STATE_PLAY,
		STATE_DEAD
	}
	#endregion
	#region private values
	/// <summary>
	/// Seconds added up since the last automatic shot; Update sets it back to 0 when it reaches the
	/// interval.
	/// </summary>
	private float fireUpdateTime;
	private List<GameObject> effectList = new List<GameObject>();
	#endregion
	#region public values
	/// <summary>
	/// Used both for the bullet's rotation and for its sideways spawn offset in InstantiateBullet.
	/// </summary>
	public Vector3 targetDir = new Vector3(0, 0, 1);

	public float directionDegree;
	// 발사 간격
	public float fireIntervalLaser = 0.06f;
	/// <summary>
	/// GetFireInterval picks one of these six values by attack type and by whether the weapon fires
	/// a laser.
	/// </summary>
	public float fireIntervalInRiskLaser = 0.08f;
	public float fireIntervalInSuperShotLaser = 0.09f;

	public float fireInterval = 1.0f;
	public float fireIntervalInRisk = 0.08f;
	public float fireIntervalInSuperShot = 0.09f;
	// true: 발사 버튼 누르면 계속 발사
	// false: 발사 버튼 누르면 한번만 발사
	public bool autoShot = true;
	/// <summary>
	/// Set after the single shot when autoShot is false; once true, Update only tears down the
	/// laser and returns, and nothing in this class clears it.
	/// </summary>
	private bool StopFire = false;

	public WEAPON_FIRE_TYPE weaponType; //Straight
	
	public WEAPON_ATTACK_TYPE WeaponAttackType;

	public bool onceShotEffect = false;
	/// <summary>
	/// With onceShotEffect on, this limits the muzzle effect to the first successful spawn; it is
	/// never reset here.
	/// </summary>
	private bool shotEffectFlag = false;
	
	/// <summary>
	/// Starts dead, so nothing fires until SetWeaponState(STATE_PLAY) is called.
	/// </summary>
	private WEAPON_STATE weaponState = WEAPON_STATE.STATE_DEAD;

	public int normalBulletPlayCount = 1;
	public int riskShotBulletPlayCount = 1;
	public int superShotBulletPlayCount = 1;
	/// <summary>
	/// PlayFireSound counts calls here and plays a risk or super sound when the count reaches that
	/// type's play count, e.g. a count of 3 plays it on every third call.
	/// </summary>
	private int bulletPlayCurrentCount = 0;
	
	public int weaponLevel;
	
	/// <summary>
	/// Filled in by calculateSuperShotAndRiskShotDamage; _debuffDamage is a percentage taken off
	/// the bonuses and off normal damage.
	/// </summary>
	private int _superShotDamage = 0;
	private int _riskShotDamage = 0;
	private int _debuffDamage = 0;
    public MainShipInfo _currentMainShip = null;
	public QDataUpGradeWeapon CurrentWeaponInfo { get; set; }  
	
	#endregion
	
	#region Private Method

	/// <summary>
	/// Requires _currentMainShip and CurrentWeaponInfo to be non-null; Start checks both first.
	/// With DarkSoul main-shot parts installed, the DarkSoul table entries for the ship's parts
	/// level are used; otherwise the ship's own data is used.
	/// </summary>
	private void calculateSuperShotAndRiskShotDamage() {
		QDataPlaneAbility mainPlaneAbility;
		QDataUpGradeAbility detailAbility;
		//다크소울메인샷 파츠인 경우.
		if(_currentMainShip.HasInstalledDarkSoulMainShotParts() == true) {
			mainPlaneAbility = QGameDataMgr.Get.FindPlaneAbilityData(MAIN_PLANE_TYPE.DarkSoul1);
			detailAbility = QGameDataMgr.Get.FindUpgradeAbilityData(MAIN_PLANE_TYPE.DarkSoul1, _currentMainShip.Ability.Detail.PartsLevel);
			_debuffDamage = _currentMainShip.DarkSoulMainShotPartsDebuffValue();
		}
		else {
			mainPlaneAbility = _currentMainShip.Detail;
			detailAbility = _currentMainShip.Ability.Detail;
			_debuffDamage = 0;
		}
		// Percent bonus with truncation: SuperShotDamage 100, SuperShotAtkBonus 20,
		// AddSuperShotDamage 10 and debuff 5 give 100 + (int)(100 * 25 * 0.01) = 125.
		_superShotDamage = detailAbility.SuperShotDamage + (int)((float)detailAbility.SuperShotDamage * (mainPlaneAbility.SuperShotAtkBonus + detailAbility.AddSuperShotDamage - _debuffDamage) * 0.01f);
		_riskShotDamage = CurrentWeaponInfo.BulletDamage + (int)((float)CurrentWeaponInfo.BulletDamage * (mainPlaneAbility.RiskShotDamage + detailAbility.AddRiskDamage - _debuffDamage) * 0.01f);
	}

	private QDataInGameItem SupershotItem {
		get {
			return QGameDataMgr.Get.FindInGameItemData(11);
		}
	}
	private void Start ()
	{
		// Each scene gets the ship from a different global; the tutorial scene leaves weaponType
		// at its serialized value.
		if (Application.loadedLevelName == "MainGameScene")
		{
			if ( _currentMainShip == null )
			{
				_currentMainShip = Global.PlayerInfo.GameInfo.CurrentMainShip;
			}

			weaponType = weaponFireType();
	        // Subscribed only in the main game scene; only DeleteDelegate removes these handlers.
	        Global.PlayerInfo.GameInfo.OnBossAppeared += OnBossAppeared;
	        Global.PlayerInfo.GameInfo.OnBossDisappeared += OnBossDisappeared;
		}
		else if (Application.loadedLevelName == "RenewalLobbyScene")
		{
			if ( _currentMainShip == null )
			{
				_currentMainShip = Global.PlayerInfo.CurrentMainShip;
			}

			if ( _currentMainShip != null )
				weaponType = weaponFireType();
		}
		else if (Application.loadedLevelName == "TutorialGameScene") {
			if ( _currentMainShip == null )
			{
				_currentMainShip = Global.PlayerInfo.GameInfo.CurrentMainShip;
			}
		}
		// Without ship or weapon data, both damages stay 0 and the DarkSoul swap is skipped, so
		// CurrentWeaponInfo must be set before Start runs.
		if ( _currentMainShip == null || CurrentWeaponInfo == null )
			return;
		if ( _currentMainShip.HasInstalledDarkSoulMainShotParts() == true ) {
			// Swapped before the damage calculation so that risk damage is based on the DarkSoul
			// BulletDamage at the same parts level.
			CurrentWeaponInfo = QGameDataMgr.Get.FindDarkSoulWeaponData(CurrentWeaponInfo.PartsLevel);
		}
		calculateSuperShotAndRiskShotDamage();
	}
	#endregion
	
	/// <summary>
	/// Soul-group ships, and any ship with DarkSoul main-shot parts, fire a laser; all others fire
	/// straight.
	/// </summary>
	private Weapon.WEAPON_FIRE_TYPE weaponFireType() {
		if(Global.UtilFunction.GetPlayerGroup(_currentMainShip.Detail.PlaneType) == MAIN_PLANE_GROUP.Soul) {
			return WEAPON_FIRE_TYPE.Laser;
		}else if( _currentMainShip.HasInstalledDarkSoulMainShotParts() )
        {
            return WEAPON_FIRE_TYPE.Laser;
        }
        return WEAPON_FIRE_TYPE.Straight;
	}
	public void DeleteDelegate() {
        Global.PlayerInfo.GameInfo.OnBossAppeared -= OnBossAppeared;
        Global.PlayerInfo.GameInfo.OnBossDisappeared -= OnBossDisappeared;
	}
	
	#region Laser Bullet Delegates
    /// <summary>
    /// Both events only drop the beam; if the weapon is still playing, the next Shot creates it
    /// again.
    /// </summary>
    void OnBossAppeared(int bossID)
    {
        EnableLaserBullet(false);
    }
    void OnBossDisappeared()
    {
        EnableLaserBullet(false);
    }
	#endregion

	private void ChangeTexture( GameObject bulletInstance )
	{
		//spinHack
		tk2dSprite sprite = bulletInstance.GetComponentInChildren<tk2dSprite>();
		// A risk shot appends "risk" to the weapon data's bullet sprite name.
		if (sprite && CurrentWeaponInfo != null ) {
			string spriteName = CurrentWeaponInfo.Bullet;
			if (WeaponAttackType == WEAPON_ATTACK_TYPE.RiskShot)
				spriteName += "risk";
			//spinhack (dirty, but it was failing to show the bullet)
			sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
			sprite.transform.position = new Vector3(sprite.transform.position.x, -1.0f, sprite.transform.position.z);
		}
	}


	/// <summary>
	/// The one live beam; null means there is none, which is how EnableLaserBullet decides whether
	/// to create it.
	/// </summary>
	private GameObject InstanceLaserBullet;
	private GameObject LaserSoundObject;

	public GameObject LaserMainBullet;
	/// <summary>
	/// The prefab depends on the attack type. The beam is parented here so it follows the muzzle,
	/// its box collider width (x) comes from ColliderSize except for super shots, and then damage,
	/// interval and attack type are set into it. These values are fixed at creation, so changing
	/// WeaponAttackType while a beam exists changes nothing until the beam is destroyed and created
	/// again.
	/// </summary>
	private void CreateLaserBullet()
	{

		if ( WeaponAttackType != WEAPON_ATTACK_TYPE.SuperShot )
		{
			LaserMainBullet = Global.PrefabMgr.preloader.LaserMainBullet;
		}
		else
		{
			LaserMainBullet = Global.PrefabMgr.preloader.SuperShotLaserMainBullet;
		}

		if(null == LaserMainBullet)
		{
			Debug.Log("Laser MainBullet is Null");
		}

	
		InstanceLaserBullet = Global.PrefabMgr.EnemySpawn( LaserMainBullet.transform );

			
		if(null != InstanceLaserBullet)
		{
			InstanceLaserBullet.transform.position = transform.position;
			InstanceLaserBullet.transform.parent = this.transform; 				// 탄의 부모를 이 객체로 하고 
			InstanceLaserBullet.transform.localEulerAngles = new Vector3(0, 0, 0); // 탄의 방향을 이 객체와 동일하게 설정
		}

		QDataUpGradeWeapon weaponInfo =CurrentWeaponInfo;
		if( null != weaponInfo )
		{
			if( WeaponAttackType != WEAPON_ATTACK_TYPE.SuperShot )
			{
				BoxCollider collider = InstanceLaserBullet.GetComponent<BoxCollider>();			// 충돌 박스 크키 설정
				collider.size = new Vector3(weaponInfo.ColliderSize, collider.size.y, collider.size.z);
			}

			SetInstanceBulletDamage(InstanceLaserBullet);
		}

		if(null != InstanceLaserBullet)
		{
			PlayerLaserMainBullet laserMainBullet = InstanceLaserBullet.GetComponent<PlayerLaserMainBullet>();
			if(laserMainBullet != null)
			{
				laserMainBullet.InitMainLaserBullet(CurrentWeaponInfo, GetFireInterval(), WeaponAttackType);
			}
		}		
	}
		
	/// <summary>
	/// true creates a beam and sound only when none exists, so calling Shot every interval is
	/// cheap. false destroys the beam and any looping sound and clears the references so the next
	/// call creates a new beam.
	/// </summary>
	private void EnableLaserBullet(bool isShot)
	{
		if( isShot )
		{
			if( null == InstanceLaserBullet)
			{
				CreateLaserBullet();
				PlayFireSound();
			}
		}
		else
		{
			if(null != InstanceLaserBullet)
				Destroy(InstanceLaserBullet);

			if(null != LaserSoundObject)
			{
				Destroy(LaserSoundObject);
				LaserSoundObject = null;
			}
			InstanceLaserBullet = null;
		}
	}
	private void Update ()
	{
			
		// Each of these guards turns the beam off and returns before the timer advances.
		if (weaponState != WEAPON_STATE.STATE_PLAY) {
			EnableLaserBullet(false);
			return;
		}
		
		if (StopFire) {
			EnableLaserBullet(false);
			return;
		}
		
		if(null != Global.PlayerInfo.GameInfo && true == Global.PlayerInfo.GameInfo.IsStreamMode) {
			EnableLaserBullet(false);	
			return;
		}
		
		// The weapon goes dead only when HP is 0 or less and ghost-mode time is used up; the
		// firing code below still runs for this frame.
		if (weaponState == WEAPON_STATE.STATE_PLAY) {
			GameObject player = GameObject.FindWithTag("Player");
			if (null != player) {
				DamageInfo playerDamageInfo = player.GetComponent<DamageInfo>();
				if ((null != playerDamageInfo) && (playerDamageInfo.CurrentHp <= 0) && (0.0f >= Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.GhostModeTime)) {
					Debug.Log(weaponState + ", WeaponState -> <DEAD>");
					weaponState = WEAPON_STATE.STATE_DEAD;
				}
			}
		}
		
		fireUpdateTime += Time.deltaTime;
		float fireInterval_ = GetFireInterval();
		
		// Any time beyond the interval is dropped because the timer is set to 0 rather than
		// reduced; with fireInterval 1.0 at 60 fps, a shot comes about every 60 frames.
		if (fireUpdateTime >= fireInterval_ && autoShot ) {
			fireUpdateTime = 0;
			Shot();
		}
		else if( autoShot == false)
		{
			Shot();
			StopFire = true;
		}
	}

	private float GetFireInterval()
	{

		float fireIntervalTimer = 0;
		if (WeaponAttackType == WEAPON_ATTACK_TYPE.RiskShot) {
			if(weaponType == WEAPON_FIRE_TYPE.Laser) {
				fireIntervalTimer = fireIntervalInRiskLaser;
			}else {
				fireIntervalTimer = fireIntervalInRisk;
			}
		}else if (WeaponAttackType == WEAPON_ATTACK_TYPE.SuperShot) {
			if(weaponType == WEAPON_FIRE_TYPE.Laser) {
				fireIntervalTimer = fireIntervalInSuperShotLaser;
			}else {
				fireIntervalTimer = fireIntervalInSuperShot;
			}
		}else {
			if(weaponType == WEAPON_FIRE_TYPE.Laser)
			{
				fireIntervalTimer = fireIntervalLaser;
			}
			else
			{
				fireIntervalTimer = fireInterval;
			}
		}

		return fireIntervalTimer;
	}
	
	/// <summary>
	/// Does nothing if the bullet has no DamageInfo, and needs CurrentWeaponInfo to be non-null.
	/// Normal damage loses the debuff percent, e.g. 200 with debuff 10 gives 180. In-game parts
	/// then add a percentage: SuperShotDamage for super shots, MainShotDamage for normal and risk
	/// shots.
	/// </summary>
	private void SetInstanceBulletDamage(GameObject bullet)
	{
		DamageInfo instanceBulletDamageInfo = bullet.GetComponent<DamageInfo>();
		if(instanceBulletDamageInfo)
		{
			int weaponDamage;
			if (WeaponAttackType == WEAPON_ATTACK_TYPE.SuperShot) {
				weaponDamage = _superShotDamage;
			}
			else if (WeaponAttackType == WEAPON_ATTACK_TYPE.RiskShot) {
				weaponDamage = _riskShotDamage;
			}
			else {
				weaponDamage = CurrentWeaponInfo.BulletDamage - (int)((float)CurrentWeaponInfo.BulletDamage * (float)_debuffDamage * 0.01f);
			}

			// Parts Load
			if (null != Global.PlayerInfo.GameInfo && null != Global.PlayerInfo.GameInfo.InGamePartsInfo) {
				if (WeaponAttackType == WEAPON_ATTACK_TYPE.SuperShot) {
					float rate = Global.PlayerInfo.GameInfo.InGamePartsInfo.SuperShotDamage * 0.01f;
					weaponDamage += (int)((float)weaponDamage * rate);
				}
				else {
					float rate = Global.PlayerInfo.GameInfo.InGamePartsInfo.MainShotDamage * 0.01f;
					weaponDamage += (int)((float)weaponDamage * rate);
				}
			}

			instanceBulletDamageInfo.damage = weaponDamage;
			// Scaled the same way: a rate of 2.0 with MainShotBPChargeRate 50 becomes 3.0.
			float BPChargeRate = CurrentWeaponInfo.BombChargeMain;
			if (null != Global.PlayerInfo.GameInfo && null != Global.PlayerInfo.GameInfo.InGamePartsInfo)
				BPChargeRate += BPChargeRate * (Global.PlayerInfo.GameInfo.InGamePartsInfo.MainShotBPChargeRate * 0.01f);
			instanceBulletDamageInfo.BPChargeRate = BPChargeRate;
		}
	}
	
	public void SetWeaponState( WEAPON_STATE state ){
		if (weaponState == state)
			return;
		
		weaponState = state;
	}
	
	public void Shot(){

		// Lasers return early, so they get no muzzle effect and no per-shot sound apart from the
		// one played when the beam is created.
		if(weaponType == WEAPON_FIRE_TYPE.Laser)
		{
			EnableLaserBullet(true);
			return;
		}
		InstantiateBullet();
		
		if(null != shotEffect )
		{
			// The effect spawns on every shot unless onceShotEffect is set; it is placed under
			// this object's parent, not under this object, at the muzzle pose.
			if((onceShotEffect == false) ||
			   (onceShotEffect == true && shotEffectFlag == false)){				
				try{
					GameObject effect = Global.PrefabMgr.ParticleSpawn(shotEffect.transform);
					if (null != effect) {
						effect.transform.parent = transform.parent;
						effect.transform.position = transform.position;
						effect.transform.rotation = transform.rotation;
						
						shotEffectFlag = true;
					}
				}catch(MissingReferenceException e){
					Debug.LogWarning(e.Message);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns any listed effects to the pool and destroys a looping laser sound that is still
	/// playing; the boss handlers are left to DeleteDelegate.
	/// </summary>
	void OnDestroy(){
		foreach (var effect in effectList) {
			if (null != effect) {
				Global.PrefabMgr.Despawn(effect);
			}
		}
		
		if (null != LaserSoundObject) {
			Destroy(LaserSoundObject);
		}
	}
	
	private GameObject shotEffect {
		get {
			return Global.PrefabMgr.preloader.PlayerMuzzleEffect;
		}
	}
	
	/// <summary>
	/// Spawns the super or normal prefab from the pool and points it along targetDir. It is moved
	/// 200 times targetDir.x along x, e.g. targetDir.x 0.5 moves it 100 units, while the default
	/// (0,0,1) does not move it.
	/// </summary>
	private void InstantiateBullet(){
		
		PlayFireSound();
		
		Vector3 currentMuzzlePos = this.transform.position;
		Quaternion quat = Quaternion.LookRotation(targetDir);
		GameObject bullet = null;
		
		// 초필살기 발사
		if(WeaponAttackType == WEAPON_ATTACK_TYPE.SuperShot)
		{
			bullet = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.superShotBullet.transform);

			//spinhack
			tk2dSprite sprite = bullet.GetComponentInChildren<tk2dSprite>();
			if (sprite)
				sprite.transform.position = new Vector3(sprite.transform.position.x, -1.0f, sprite.transform.position.z);

		} else {
			// 일반 발사
			bullet = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.playerBullet.transform);
			ChangeTexture(bullet);
		}
		bullet.transform.rotation = quat;
		currentMuzzlePos.x += targetDir.x * 200;
		bullet.transform.position = new Vector3(currentMuzzlePos.x, currentMuzzlePos.y, currentMuzzlePos.z);
		
		QDataUpGradeWeapon weaponInfo = CurrentWeaponInfo;
		if(null != weaponInfo)
		{
			// The sphere collider radius comes from ColliderSize for every shot except super
			// shots; damage and BulletBase.dir are set only when weapon data exists.
			if(WeaponAttackType != WEAPON_ATTACK_TYPE.SuperShot)
			{
				SphereCollider collider = bullet.GetComponent<SphereCollider>();
				collider.radius = weaponInfo.ColliderSize;
			}
			SetInstanceBulletDamage(bullet);
			
			BulletBase bulletBase = bullet.GetComponent<BulletBase>();
			if(null != bulletBase)
			{
				bulletBase.dir = targetDir;
			}
		}
	}
	
	public enum WEAPON_ATTACK_TYPE {
		None,
		RiskShot,
		SuperShot
	}
	
	public enum WEAPON_FIRE_TYPE
	{
		Straight,
		Laser
	}
	/// <summary>
	/// The counter goes up on every call. For risk and super shots a laser stops and restarts its
	/// looping sound, and a straight weapon plays a one-shot clip if one is preloaded. Normal
	/// attacks start no sound here; a laser's looping sound is stopped.
	/// </summary>
	private void PlayFireSound() {
		bulletPlayCurrentCount++;
		if (WeaponAttackType == WEAPON_ATTACK_TYPE.RiskShot) {
			if (bulletPlayCurrentCount >= riskShotBulletPlayCount) {
				bulletPlayCurrentCount = 0;
				if(weaponType == WEAPON_FIRE_TYPE.Laser)
				{
					if(null != LaserSoundObject)
						Destroy(LaserSoundObject);
	
					if( null == LaserSoundObject )
					{
						LaserSoundObject = QSoundMgr.Get.Play("Sound/Sound/DarkSoulRiskSound", true);
					}
				}
				else if (null != Global.PrefabMgr.preloader.RiskShotFireSound) {
					QSoundMgr.Get.Play(Global.PrefabMgr.preloader.RiskShotFireSound, false);
				}
			}
		}else if (WeaponAttackType == WEAPON_ATTACK_TYPE.SuperShot) {
			if (bulletPlayCurrentCount >= superShotBulletPlayCount) {
				bulletPlayCurrentCount = 0;
				if(weaponType == WEAPON_FIRE_TYPE.Laser)
				{
					if(null != LaserSoundObject)
						Destroy(LaserSoundObject);
					
					if( null == LaserSoundObject )
					{		
						LaserSoundObject = QSoundMgr.Get.Play("Sound/Sound/DarkSoulSuperShotSound", true);
					}
				}else if (null != Global.PrefabMgr.preloader.SuperShotFireSound) {
					QSoundMgr.Get.Play(Global.PrefabMgr.preloader.SuperShotFireSound, false);
				}
			}
		}else{
			if(weaponType == WEAPON_FIRE_TYPE.Laser)
			{
				if( null != LaserSoundObject )
				{
					Destroy(LaserSoundObject);
					LaserSoundObject = null;
				}
			}
			
		}
	}

}
