/*
 * Forwards trigger enter and stay events, and OnClearBullet, to target by SendMessage, using the
 * configured method names. Nothing is sent when target is null or inactive, and an empty name
 * skips that event.
 */
using UnityEngine;

public class TriggerDelegate : MonoBehaviour {
	public GameObject target;
	public string triggerEnter;
	public string triggerStay;
	
	void OnTriggerEnter(Collider other) {		
		if(target == null || !target.active) {
			return;
		}

		if (triggerEnter.Length != 0) {						
			// RequireReceiver makes Unity log an error when no component on target has the named
			// method.
			target.SendMessage(triggerEnter, other, SendMessageOptions.RequireReceiver);
		}
	}
	
	void OnTriggerStay(Collider other) {		
		if(target == null || !target.active) {
			return;
		}

		if (triggerStay.Length != 0) {						
			target.SendMessage(triggerStay, other, SendMessageOptions.RequireReceiver);
		}
	}
	
	void OnClearBullet() {
		if(target == null || !target.active) {
			return;
		}
		
		target.SendMessage("OnClearBullet");
	}
	
}
