/*
 * On trigger contact with an Enemy-tagged collider, sends OnHitDestroy with the player as
 * attacker. Colliders that carry a TriggerDelegate pass it up the parent chain instead.
 */
using UnityEngine;

public class StreamModeBehavior : MonoBehaviour {

	public GameObject streamModeDestroyEffect;
	private GameObject player;

	void Start () {
		// The player is looked up only once. If none exists at Start, the attacker stays null.
		player = GameObject.FindWithTag("Player");
	}
	
	void Update () {

	}	

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Enemy") {
			DamageInfo.DamageResult damageResult = new DamageInfo.DamageResult(){attacker = player, hitPosition = new Vector3(0,0,0)};
			if(other.GetComponent<TriggerDelegate>() != null) {
                other.SendMessageUpwards("OnHitDestroy", damageResult, SendMessageOptions.DontRequireReceiver);
			} else {
                other.SendMessage("OnHitDestroy", damageResult, SendMessageOptions.DontRequireReceiver);
			}
		}	
	}
}
