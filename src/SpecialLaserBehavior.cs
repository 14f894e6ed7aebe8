/*
 * A laser whose damage collider is snapped to y = 0 and z = 0 at Start. A PrepareLaser message
 * turns the collider off, turns it on after delay, and off again after duration. For example,
 * delay 1 and duration 0.5 make it active from 1s to 1.5s after the message.
 */
using UnityEngine;

public class SpecialLaserBehavior : MonoBehaviour {
	public float delay;
	public float duration;
	public Collider damageCollider;

	int dir = 1;

	// Use this for initialization
	void Start () {
		if( null != damageCollider )
		{
			Vector3 position = damageCollider.transform.position;
			position.y = 0.0f;
			position.z = 0.0f;

			damageCollider.transform.position = position;
		}
	}
	
	void PrepareLaser() {
		TriggerOff();
		Invoke("TriggerOn", delay);
	}

	void TriggerOn () {
		if( null != damageCollider ) {
			damageCollider.enabled = true;
		}
		Invoke("TriggerOff", duration);
	}
	
	void TriggerOff() {
	if( null != damageCollider ) {
			damageCollider.enabled = false;
		}
	}
	
	void Update () {
		if( Application.loadedLevelName == "TutorialGameScene" ) 
		{
			// In the tutorial scene dir flips every frame, so x moves by -1 then +1, shaking in
			// place.
			dir *= -1;
			transform.position = new Vector3(transform.position.x+dir,transform.position.y,transform.position.z);
		}

		if ( null == damageCollider )
			OnClearBullet();		
	}
	
	void OnDrawGizmos()
	{

	}

	void OnClearBullet()
	{
		Global.PrefabMgr.Despawn( this.gameObject );
	}
}
