/*
 * A pooled pickup that moves itself each frame through the swappable delegate updateLogic. Awake
 * starts it in an idle state that only waits for the player to come within magnetic range.
 * OnSpawned switches it to a launch-and-fall simulation, and BounceItem switches it to
 * constant-speed travel that reflects off the world bounds. Each of these modes hands over to
 * MoveToPlayer, which homes in and calls TakeItem; OnTriggerEnter can also call TakeItem on
 * contact. TakeItem applies the effect for the item data's category, raises GameInfo.OnTakeItem
 * and despawns the object through the prefab manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemBehavior : MonoBehaviour {

	/// <summary>
	/// Planar velocity: x is lateral and is multiplied by direction when applied, and y drives
	/// world z, not world y.
	/// </summary>
	public Vector2 curVelocity;

	public float radius = 1f;
	public float rotateSpeed = 7f;
	/// <summary>
	/// Upper limits of the random launch speed that OnSpawned rolls for x and y.
	/// </summary>
	Vector2 velocity = new Vector2(150f, 400f);
	public float gravityAcc = 20f;
	
	/// <summary>
	/// Either 1 or -1, chosen at spawn, so half of all items mirror their lateral launch.
	/// </summary>
	int direction;

	public GameObject itemTakeFx;
	GameObject playerShip;

	Bounds bound {
		get {
			return Global.WorldBound.worldBound;
		}
	}
	public GameObject soundClipObj;
	public int velocityMin = 3;

	/// <summary>
	/// Seconds since OnSpawned, summed from smoothDeltaTime; it gates magnet pickup and ScoreItem
	/// homing.
	/// </summary>
	float life = 0f;

	public int InGameDataId;
	/// <summary>
	/// Each read does a fresh lookup by InGameDataId; an unknown id logs an error and yields null,
	/// so every caller that dereferences it depends on the id being valid.
	/// </summary>
	public QDataInGameItem IngameItemData {
		get {
			QDataInGameItem data = QGameDataMgr.Get.FindInGameItemData(InGameDataId);
			if(data != null) {
				return data;
			}
			else {
				Debug.LogError("Item(" + name + ") is null:" + InGameDataId);
			}
			return null;
		}
	}
	GameObject visualObject;


	/// <summary>
	/// The movement mode run by Update; each mode replaces it to change state, and the change takes
	/// effect on the next frame.
	/// </summary>
	System.Action updateLogic;

	float magneticRange;
	/// <summary>
	/// Homing speed in world units per second, used by MoveToPlayer.
	/// </summary>
	float magneticSpeed = 1500f;

	bool _directDrop = false;
	public bool directDrop {
		get {
			return _directDrop;
		}
		set {
			_directDrop = value;
			// OnSpawned overwrites curVelocity completely, so this straight drop along negative z
			// only holds if it is set after spawning.
			if(directDrop == true) {
				curVelocity.x = 0f;
				curVelocity.y = -1000f;
			}
		}
	}

	void Awake () {
		updateLogic = this.defaultUpdateLogic;
	}

	void OnSpawned() {
		curVelocity = new Vector2( UnityEngine.Random.Range(0f, velocity.x), UnityEngine.Random.Range(9f, velocity.y) );
		// Centres the lateral roll: with the defaults, x = Random(0,150) - (3 + 75), giving
		// roughly -78 to 72, while y stays between 9 and 400.
		curVelocity.x -= velocityMin + velocity.x/2;
		direction = UnityEngine.Random.Range(0f, 1f) > 0.5f ? 1 : -1;

		updateLogic = this.simulatePhysics;
		life = 0f;
	}

	/// <summary>
	/// Static, so the effect and sound throttles in PlayTakeFx are shared by every item instance.
	/// </summary>
	private static float lastFxTime = 0f;
	private static Dictionary<string, float> lastFxSoundTime = new Dictionary<string, float>();

	void Update() {
		life += Time.smoothDeltaTime;

		if(this.updateLogic != null) {
			updateLogic();
		}
	}

	void defaultUpdateLogic () {
		// Only this mode guards against a missing GameInfo; magneticRange then keeps its last
		// value, which is 0 until first set, so no homing starts.
		if(Global.PlayerInfo.GameInfo != null ) {
			magneticRange = Global.PlayerInfo.GameInfo.MagneticRange;
		}

		if (playerShip == null) playerShip = GameObject.FindGameObjectWithTag("Player");
			if(playerShip) {
			Vector2 a = new Vector2(playerShip.transform.position.x, playerShip.transform.position.z);
			Vector2 b = new Vector2(transform.position.x, transform.position.z);
			// Distance is measured on the XZ plane only, ignoring height.
			if ((a - b).magnitude < magneticRange) {
				updateLogic = MoveToPlayer;
			}
		}


	}

	void simulatePhysics() {
		if (playerShip == null) playerShip = GameObject.FindGameObjectWithTag("Player");
		magneticRange = Global.PlayerInfo.GameInfo.MagneticRange;
		
		Vector3 simpleVelocity = new Vector3( curVelocity.x * direction, 0, curVelocity.y );
		gameObject.transform.position = gameObject.transform.position + simpleVelocity * Time.smoothDeltaTime;
		
		// Scales the velocity by (1 - Friction*dt) each frame; for example Friction 2 at dt 0.02
		// keeps 96 percent.
		curVelocity += (-curVelocity) * Global.Friction*Time.smoothDeltaTime;
		// Gravity is applied to the component that becomes world z, scaled by gravityAcc.
		curVelocity.y += Global.Gravity*Time.smoothDeltaTime*gravityAcc;
		
		var pos = gameObject.transform.position;
		
		//  screen wall bounce
		if(pos.x < bound.min.x + 40) {
			pos.x = bound.min.x + 40;
			curVelocity.x = -curVelocity.x;
		} else if(pos.x > bound.max.x - 40) {
			pos.x = bound.max.x - 40;
			curVelocity.x = -curVelocity.x;
		}
		gameObject.transform.position = pos;


		//여기에 로지컬하게 돌게하고싶은것.
		float up;
		switch(IngameItemData.Category) {
		//동전만
		case(INGAME_ITEM_CATEGORY.Core):
			gameObject.transform.RotateAroundLocal (Vector3.forward, rotateSpeed * Time.smoothDeltaTime);
			break;
		//ScoreItem
		case(INGAME_ITEM_CATEGORY.ScoreItem):
			// Score items home in after 0.7 s whatever the distance, so they are always collected
			// unless they leave the screen first.
			if(life > 0.7f)
				updateLogic = MoveToPlayer;
			break;
		}
		// Items that fall below the camera's lower z edge are despawned without effect.
		if(pos.z < Global.UtilFunction.CameraMinZ) {
			DespawnItem();
		}
		else {
			if (playerShip == null) return;
			if(!Global.PlayerInfo.GameInfo.CanTakeItems)
				return;
			
			Vector2 a = new Vector2(playerShip.transform.position.x, playerShip.transform.position.z);
			Vector2 b = new Vector2(transform.position.x, transform.position.z);
			// The 0.7 s delay stops a freshly launched item being pulled in before its launch arc
			// shows.
			if((a - b).magnitude < magneticRange && life > 0.7f) {
				updateLogic = MoveToPlayer;
			}
		}
	}


	void MoveToPlayer() {
	
		if (playerShip == null) playerShip = GameObject.FindGameObjectWithTag("Player");
		if(playerShip == null) {
			updateLogic = simulatePhysics;
			return;
		}
		
		Vector3 direction = playerShip.transform.position - transform.position;		// direction to be travelled.
		float distance = direction.magnitude;
		
		direction.Normalize();
		
		float amount = magneticSpeed*Time.smoothDeltaTime;
		// Capping the step at the remaining distance means the item never overshoots; for example
		// at 1500 units/s and dt 0.016 it moves 24 units per frame.
		float speed = Mathf.Min(amount, distance);

		gameObject.transform.position += speed * direction;

		// The distance is the 3D gap measured before this frame's step, so pickup fires on the
		// frame that starts within 10 units.
		if(distance < 10) {
			TakeItem(playerShip);
		}
	}

	void bounceItem() {
		playerShip = GameObject.FindGameObjectWithTag("Player");
		magneticRange = Global.PlayerInfo.GameInfo.MagneticRange;

		var simpleVelocity = new Vector3( curVelocity.x * direction, 0, curVelocity.y );
		simpleVelocity.Normalize();
		// Only the direction of curVelocity is used here; the item travels at a fixed 300 units
		// per second.
		gameObject.transform.position = gameObject.transform.position + simpleVelocity * 300 * Time.smoothDeltaTime;
		
		var pos = gameObject.transform.position;
		
		//  screen wall bounce
		if(pos.x < bound.min.x + 40) {
			pos.x = bound.min.x + 40;
			curVelocity.x = -curVelocity.x;
		} else if(pos.x > bound.max.x - 40) {
			pos.x = bound.max.x - 40;
			curVelocity.x = -curVelocity.x;
		}
		// Unlike simulatePhysics, this mode also reflects off the lower and upper z bounds.
		if(pos.z < bound.min.z + 40) {
			pos.z = bound.min.z + 40;
			curVelocity.y = -curVelocity.y;
		} else if(pos.z > bound.max.z - 40) {
			pos.z = bound.max.z - 40;
			curVelocity.y = -curVelocity.y;
		}


		gameObject.transform.position = pos;

		

		//여기에 로지컬하게 돌게하고싶은것.
		float up;
		switch(IngameItemData.Category) {
		//동전만
		case(INGAME_ITEM_CATEGORY.Core):
			gameObject.transform.RotateAroundLocal (Vector3.forward, rotateSpeed * Time.smoothDeltaTime);
			
			break;
		//ScoreItem
		case(INGAME_ITEM_CATEGORY.ScoreItem):
			// Bouncing score items wait 1 s rather than 0.7 s before homing.
			if(life > 1f)
				updateLogic = MoveToPlayer;
			break;
		}
		if(pos.z < Global.UtilFunction.CameraMinZ) {
			DespawnItem();
		}
		else {
			if (playerShip == null) return;
			if(!Global.PlayerInfo.GameInfo.CanTakeItems)
				return;
			
			Vector2 a = new Vector2(playerShip.transform.position.x, playerShip.transform.position.z);
			Vector2 b = new Vector2(transform.position.x, transform.position.z);
			if((a - b).magnitude < magneticRange) {
				updateLogic = MoveToPlayer;
			}
		}
	}


	
	void OnTriggerEnter( Collider other ) {
		// A disabled pickup state is ignored once the item is already homing, so an item pulled in
		// earlier is still collected on contact.
		if(!Global.PlayerInfo.GameInfo.CanTakeItems && updateLogic != MoveToPlayer)
			return;
		
		if(other.gameObject.CompareTag("Player")) {
			TakeItem(other.gameObject);
		}
	}
	void TakeItem(GameObject player) {
		// An unhandled category throws before OnTakeItem or despawn run, leaving the item in play.
		switch(IngameItemData.Category) {
		case(INGAME_ITEM_CATEGORY.Core):
			TakeCore(player);
			break;
		case(INGAME_ITEM_CATEGORY.SuperShot):
			AttachSupershotBuff(player);
			break;
		case(INGAME_ITEM_CATEGORY.DoubleCore):
			AttachDoubleCoreBuff(player);
			break;
		case(INGAME_ITEM_CATEGORY.DoubleScore):
			AttachDoubleScoreBuff(player);
			break;
		case(INGAME_ITEM_CATEGORY.Shield):
			AttachShieldBuff(player);
			break;
		case(INGAME_ITEM_CATEGORY.BPCharger):
			ChargeBp(player);
			break;
		case(INGAME_ITEM_CATEGORY.CallBombard):
			CallBombard(player);
			break;
		case(INGAME_ITEM_CATEGORY.LifeUp):
			RecoveryHp(player);
			break;
		case(INGAME_ITEM_CATEGORY.PowerUp):
			PowerUp(player);
			break;
		case(INGAME_ITEM_CATEGORY.ScoreItem):
			ScoreUp();
			break;
		
		default:
            throw new Exception(string.Format("Not implement: New Item({0})", IngameItemData.Category));
		}


		if(Global.PlayerInfo.GameInfo.OnTakeItem != null)
			Global.PlayerInfo.GameInfo.OnTakeItem();
		
		DespawnItem();
	}
	void AttachSupershotBuff(GameObject target) {
		float _buffTime;
		// BuffTime and the ship bonuses are in milliseconds; for example 5000 + 1000 ms plus
		// bonuses of 500 and 500 ms gives 7 s.
		_buffTime = (IngameItemData.BuffTime + Global.PlayerInfo.GameInfo.CurrentMainShip.Ability.Detail.SuperShotTime)*0.001f;
		float _timeBonus_item = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.ItemTimeBonus*0.001f;
		float _timeBonus_shield = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.SuperShotTimeBonus*0.001f;
		_buffTime = _buffTime + _timeBonus_item+ _timeBonus_shield;

		
		var s = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.SuperShot);
		// Mathf.Max keeps a longer duration already on the returned buff instead of shortening it.
		s.duration = Mathf.Max(s.duration, (float)_buffTime);
		
		Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.SuperShotTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void PowerUp(GameObject target) {
		target.BroadcastMessage("OnPowerUp");

		WeaponEquip weaponEquip = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponEquip>();
		// The pickup effect and sound play only while the weapon is not at its power-up limit.
		if(null != weaponEquip && ((!weaponEquip.GetMaxPowerUpItem))){
			PlayTakeFx(this.transform.position, soundClipObj);
		}

	}
	void ChargeBp(GameObject target) {
		var bombInfo = target.GetComponent<PlayerBombInfo>();
		
		// Truncates to an int; for example a maximum of 30 at 33 percent gives 9.9, which becomes
		// 9.
		int bp = (int)(bombInfo.maxBombPoint * (IngameItemData.PercentValue * 0.01f));
		bombInfo.Increase(bp);
		
		Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.BombChargeTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		MakeItemText("ChargeBp");
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void CallBombard(GameObject target) {
		target.SendMessage("OnAirBombing", SendMessageOptions.DontRequireReceiver);
		
		if(Global.PrefabMgr.preloader.CallBombardTextEffect) {
			Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.CallBombardTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		}
		MakeItemText("CallBombard");
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void RecoveryHp(GameObject target) {
		var damageInfo = target.GetComponent<DamageInfo>();
		if(damageInfo) {
			damageInfo.CurrentHp += IngameItemData.IntValue;
		}
		
		Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.HPRecoveryTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void ScoreUp() {
		Global.PlayerInfo.GameInfo.CurrentScore += IngameItemData.IntValue;
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void AttachDoubleCoreBuff(GameObject target) {
		var s = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.DoubleCore);
		s.duration = Mathf.Max(s.duration, (float)IngameItemData.BuffTime*0.001f);
		// PercentValue is a percentage, so 100 becomes a factor of 1.0; Max keeps a stronger
		// existing value.
		s.percentage = Math.Max(s.percentage, (float)IngameItemData.PercentValue*0.01f);
		
		Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.DoubleCoreTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		MakeItemText("Double Core");
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void AttachDoubleScoreBuff(GameObject target) {
		var s = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.DoubleScore);
		s.duration = Mathf.Max(s.duration, (float)IngameItemData.BuffTime*0.001f);
		s.percentage = Math.Max(s.percentage, (float)IngameItemData.PercentValue*0.01f);
		
		if(Global.PrefabMgr.preloader.DoubleScoreTextEffect) {
			Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.DoubleScoreTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		}
		MakeItemText("Double Score");
		PlayTakeFx(this.transform.position, soundClipObj);
	}
	void AttachShieldBuff(GameObject target) {
		float _buffTime;
		_buffTime = IngameItemData.BuffTime*0.001f;
		float _timeBonus_item = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.ItemTimeBonus*0.001f;
		float _timeBonus_shield = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.ShieldTimeBonus*0.001f;
		_buffTime = _buffTime + _timeBonus_item + _timeBonus_shield;

		var bufInfos = target.GetComponents<BuffInfo>();
		bool hasShieldBuff = false;
		// The first shield of any of the three kinds is extended instead of stacking a new one.
		foreach(var buff in bufInfos) {
			if(buff.buffType == BuffInfo.Buff_Type.ItemShield || 
			   buff.buffType == BuffInfo.Buff_Type.RiskShield ||
			   buff.buffType == BuffInfo.Buff_Type.RiskControlShield) {
				hasShieldBuff = true;
				
				buff.CheckShieldBuff();
				buff.duration = Mathf.Max(buff.duration, (float)_buffTime);
				break;
			}
		}
		
		if(false == hasShieldBuff) {
			var buff = BuffInfo.AddBuff(target, BuffInfo.Buff_Type.ItemShield);
			buff.duration = Mathf.Max(buff.duration, _buffTime);
		}
		
		if(Global.PrefabMgr.preloader.ShieldTextEffect) {
			Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.ShieldTextEffect.transform, gameObject.transform.position, Quaternion.identity);
		}
		MakeItemText("shield");
		PlayTakeFx(this.transform.position, soundClipObj);
	}


	void TakeCore(GameObject target) {
		if(IngameItemData == null)
			return;

		int add = IngameItemData.IntValue;
		

		// A DoubleCore buff doubles the amount before both the core total and the level bonus are
		// updated.
		if(BuffInfo.HasBuff(target, BuffInfo.Buff_Type.DoubleCore)) {
			add *= 2;
		}

		Global.PlayerInfo.GameInfo.TakeCore += add;
		Global.PlayerInfo.GameInfo.LevelBonusCore += SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingBonusCore(add);

		MakeItemText(string.Format("{0} core", add));
		PlayTakeFx(this.transform.position, soundClipObj);
	}


	//아이템이 필요해질때까지 살아있을때 삭제되는거...
	void DespawnItem() {
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
	void MakeItemText(string text) {
	}
	
	public static void PlayTakeFx(Vector3 pos, GameObject soundObj) {
		// At most one take effect every 0.05 s across all items, so mass pickups don't flood
		// particles.
		if(Global.PrefabMgr.preloader.ItemTakeFx != null && lastFxTime + 0.05f < Time.time) {
			GameObject obj = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.ItemTakeFx.transform);
			if(null != obj) {
				obj.transform.position = pos;
				obj.transform.rotation = Quaternion.identity;
			}
			lastFxTime = Time.time;
		}

		if(soundObj != null) {
			// Sounds are throttled per object name, so distinct objects sharing a name also share
			// one 0.02 s window.
			if(lastFxSoundTime.ContainsKey(soundObj.name) == false) {
				lastFxSoundTime[soundObj.name] = 0f;
			}
			
			if(lastFxSoundTime[soundObj.name] + 0.02f < Time.time) {
				QSoundMgr.Get.Play(soundObj, false);
				
				lastFxSoundTime[soundObj.name] = Time.time;
			}
		}
		
		
	}

	void BounceItem() {
		// Switches this item to the bounce mode from the next frame onward.
		updateLogic = bounceItem;
	}


}
