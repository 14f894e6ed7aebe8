/*
 * Deactivates this object tree on enable when the access token is null or empty.
 */
using UnityEngine;

public class GuestDeactivator : MonoBehaviour {
	void OnEnable() {

		if(string.IsNullOrEmpty(Global.AccountInfo.AccessToken)) {
			gameObject.SetActiveRecursively(false);
		}
	}

}
