/*
 * An enemy missile that explodes when it touches the player and can be shot down by Missile-tagged
 * objects. It despawns when its animation stops, or through DestroyGameObject, which spawns a
 * particle at the hit object's transform and plays an explosion sound.
 */
using UnityEngine;

public class RocketMissileBehavior : MonoBehaviour {

	public GameObject destructParticle;	
	
	public Animation animObject;
	Transform hitPoint;
	
	
	void OnTriggerEnter(Collider other) {
		ProcessDamage(other);
	}
	
	/// <summary>
	/// Because Stay also calls ProcessDamage, an overlapping Missile deals damage again on each
	/// physics step while it stays inside.
	/// </summary>
	void OnTriggerStay(Collider other) {
		ProcessDamage(other);
	}
	
	void ProcessDamage(Collider other) {
		DamageInfo otherDamageInfo = other.GetComponent<DamageInfo>();
		
		if( other.gameObject.CompareTag("Player") ) {
			// hitPoint must be set before DestroyGameObject, which reads its position and
			// rotation.
			hitPoint = other.gameObject.transform;
			
			DestroyGameObject();
		}
		
		// Bullet과의 충돌?
		else if( other.gameObject.CompareTag("Missile") ) {
			hitPoint = other.gameObject.transform;
			
			DamageInfo thisDamageInfo = this.GetComponent<DamageInfo>();
			thisDamageInfo.OnDamage( otherDamageInfo );

			// The missile is removed once the hit leaves currentHp at or below zero.
			if( thisDamageInfo.currentHp <= 0 ) {
				DestroyGameObject();	
			}
		}
	}
	
	
	void Update() {
		if( null != animObject && !animObject.isPlaying) {
			Global.PrefabMgr.EnemyDespawn(gameObject);
		}
	}
	
	
	void DestroyGameObject() {
		if( this.destructParticle != null ) {
			GameObject p = Global.PrefabMgr.ParticleSpawn(this.destructParticle.transform);
			if( null != p) {
				p.transform.position = hitPoint.position;
				p.transform.rotation = hitPoint.rotation;
			}
		}

		QSoundMgr.Get.Play("Sound/Sound/MissileBoom_Obj", false);

		Global.PrefabMgr.EnemyDespawn(this.gameObject);
	}
	
	void AfterSpawned() {
	}
}
