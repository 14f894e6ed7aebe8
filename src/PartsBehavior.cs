/*
 * Drives a pooled collectable part with the same movement modes as the in-game items, switched
 * through the updateLogic delegate. Awake starts it idle, OnSpawned launches it with friction and
 * gravity, and BounceItem makes it travel at a fixed speed off the world bounds. Each mode hands
 * over to MoveToPlayer once the player is within magnetic range. Collection by homing or trigger
 * contact passes PartsID to GameInfo.takePartsAbility, raises OnTakeParts and despawns the object.
 * Unlike items there is no category dispatch and no age delay before the magnet acts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PartsBehavior : MonoBehaviour {

	public Vector2 curVelocity;

	public float radius = 1f;
	public float rotateSpeed = 7f;
	Vector2 velocity = new Vector2(150f, 400f);
	public float gravityAcc = 20f;
	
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

	float life = 0f;

	/// <summary>
	/// The identifier handed to takePartsAbility when the part is collected.
	/// </summary>
	public int PartsID;

	GameObject visualObject;


	System.Action updateLogic;

	float magneticRange;
	float magneticSpeed = 1500f;

	bool _directDrop = false;
	public bool directDrop {
		get {
			return _directDrop;
		}
		set {
			_directDrop = value;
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
		// With the defaults the lateral speed lands between about -78 and 72, and the y speed,
		// applied along world z, lands between 9 and 400.
		curVelocity.x -= velocityMin + velocity.x/2;
		direction = UnityEngine.Random.Range(0f, 1f) > 0.5f ? 1 : -1;

		updateLogic = this.simulatePhysics;
		life = 0f;
	}

	private static float lastFxTime = 0f;
	private static Dictionary<string, float> lastFxSoundTime = new Dictionary<string, float>();

	void Update() {
		life += Time.smoothDeltaTime;

		if(this.updateLogic != null) {
			updateLogic();
		}
	}

	void defaultUpdateLogic () {

		// This reads GameInfo without a null check, unlike the item version, so GameInfo must
		// exist before a part becomes active.
		magneticRange = Global.PlayerInfo.GameInfo.MagneticRange;

		if (playerShip == null) playerShip = GameObject.FindGameObjectWithTag("Player");
			if(playerShip) {
			Vector2 a = new Vector2(playerShip.transform.position.x, playerShip.transform.position.z);
			Vector2 b = new Vector2(transform.position.x, transform.position.z);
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
		
		// Multiplies the velocity by (1 - Friction*dt) each frame to damp it toward zero.
		curVelocity += (-curVelocity) * Global.Friction*Time.smoothDeltaTime;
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


		
		// Parts that pass below the camera's lower z edge are removed without being collected.
		if(pos.z < Global.UtilFunction.CameraMinZ) {
			DespawnItem();
		}
		else {
			if (playerShip == null) return;
			if(!Global.PlayerInfo.GameInfo.CanTakeItems)
				return;
			
			Vector2 a = new Vector2(playerShip.transform.position.x, playerShip.transform.position.z);
			Vector2 b = new Vector2(transform.position.x, transform.position.z);
			// The magnet acts from the first frame after spawn, since this check has no age
			// condition.
			if((a - b).magnitude < magneticRange) {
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
		// The step is capped at the remaining distance, so the part lands on the player instead of
		// passing it.
		float speed = Mathf.Min(amount, distance);

		gameObject.transform.position += speed * direction;

		// Collection happens on the frame that begins within 10 units of the player, measured in
		// 3D.
		if(distance < 10) {
			TakeParts();
		}
	}

	void bounceItem() {
		playerShip = GameObject.FindGameObjectWithTag("Player");
		magneticRange = Global.PlayerInfo.GameInfo.MagneticRange;

		var simpleVelocity = new Vector3( curVelocity.x * direction, 0, curVelocity.y );
		// Normalising fixes the speed at 300 units per second whatever curVelocity's size.
		simpleVelocity.Normalize();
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
		// Reflects off the lower and upper z bounds as well, with the same 40-unit margin.
		if(pos.z < bound.min.z + 40) {
			pos.z = bound.min.z + 40;
			curVelocity.y = -curVelocity.y;
		} else if(pos.z > bound.max.z - 40) {
			pos.z = bound.max.z - 40;
			curVelocity.y = -curVelocity.y;
		}


		gameObject.transform.position = pos;

		

		float up;
		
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
		// An already homing part is still collected even when pickups are disabled.
		if(!Global.PlayerInfo.GameInfo.CanTakeItems && updateLogic != MoveToPlayer)
			return;
		
		if(other.gameObject.CompareTag("Player")) {
			TakeParts();
		}
	}
	/// <summary>
	/// Gives the ability, then raises the callback, then despawns, so listeners run while the
	/// object is still active.
	/// </summary>
	void TakeParts() {
		Global.PlayerInfo.GameInfo.takePartsAbility(PartsID);

		if(Global.PlayerInfo.GameInfo.OnTakeParts != null)
			Global.PlayerInfo.GameInfo.OnTakeParts();
		
		DespawnItem();
	}
	

	//아이템이 필요해질때까지 살아있을때 삭제되는거...
	void DespawnItem() {
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
	void MakeItemText(string text) {
	}
	
	public static void PlayTakeFx(Vector3 pos, GameObject soundObj) {
		// At most one take effect every 0.05 s across all parts, tracked in the static lastFxTime.
		if(Global.PrefabMgr.preloader.ItemTakeFx != null && lastFxTime + 0.05f < Time.time) {
			GameObject obj = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.ItemTakeFx.transform);
			if(null != obj) {
				obj.transform.position = pos;
				obj.transform.rotation = Quaternion.identity;
			}
			lastFxTime = Time.time;
		}

		if(soundObj != null) {
			if(lastFxSoundTime.ContainsKey(soundObj.name) == false) {
				lastFxSoundTime[soundObj.name] = 0f;
			}
			
			// Each sound name plays at most once every 0.05 s, a longer window than the item
			// version.
			if(lastFxSoundTime[soundObj.name] + 0.05f < Time.time) {
				QSoundMgr.Get.Play(soundObj, false);
				
				lastFxSoundTime[soundObj.name] = Time.time;
			}
		}
		
		
	}

	/// <summary>
	/// The bounce mode replaces the current one and starts on the next Update.
	/// </summary>
	void BounceItem() {
		updateLogic = bounceItem;
	}


}
