/*
 * A spawned laser enemy whose lifetime is a chain of Invoke calls by method name. After a 0.5 s
 * delay it appears and warns, then after appearTime it shows and charges, after chargeTime it
 * fires, after laserDuration it leaves, and after disappearTime it despawns. Renaming any of these
 * methods breaks the chain, because Invoke looks them up by string.
 */
using UnityEngine;

public class LaserShooterBehavior : MonoBehaviour {
	public GameObject  appearParticle;
	public GameObject disappearParticle;
	public float chargeTime = 2.0f;
	public float  appearTime;
	public float  laserDuration;
	public float  disappearTime;
	public int    damage;
	private Renderer childRenderer;

	// Use this for initialization
	void Start () {
		//클라스와 모든 자식에 달린 렌더러에 접근
		childRenderer = this.GetComponentInChildren<Renderer>();

		//비활성화로 렌더링을 끔
		childRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void BeginAttack() {
		//activate renderer
		childRenderer.enabled = true;
		
		var weapon = this.gameObject.GetComponent<SpecialWeapon>();
		if(weapon) {
			weapon.LaserPosition = this.gameObject.transform;
			weapon.PrepareShot();
			// The later steps are scheduled only when a SpecialWeapon component is present.
			Invoke("OnLazerShot", chargeTime);
		}
	}
	void OnLazerShot() {
			var weapon = this.gameObject.GetComponent<SpecialWeapon>();
			if(weapon) {
				weapon.LaserPosition = this.gameObject.transform;
				weapon.Shot(damage);
				
				Invoke("TeleportOut", laserDuration);
			}
	}

	void DespawnSelf() {
		Global.PrefabMgr.EnemyDespawn(this.gameObject);
	}

	void OnSpawned() {
		// The renderer is fetched again here because pooled objects may be respawned without Start
		// running again.
		childRenderer = this.GetComponentInChildren<Renderer>();
		childRenderer.enabled = false;
		Invoke("TeleportIn", 0.5f);
	}
	
	void TeleportIn() {
		Global.PrefabMgr.ParticleSpawn(appearParticle.transform, transform.position, Quaternion.identity);
		var weapon = this.gameObject.GetComponent<SpecialWeapon>();
		if(weapon) {
			weapon.LaserPosition = this.gameObject.transform;
			weapon.Warnig();
		}
		
		Invoke("BeginAttack", appearTime);
	}

	void TeleportOut() {
		Global.PrefabMgr.ParticleSpawn(disappearParticle.transform, transform.position, Quaternion.identity);
		Invoke("DespawnSelf", disappearTime);
	}
}
