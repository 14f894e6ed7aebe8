/*
 * Unity passes false when the application resumes, so the network wait display is force-hidden on
 * resume.
 */
using UnityEngine;

public class ApplicationPauseEvent : MonoBehaviour {	
	void OnApplicationPause(bool focus) {
		 if ( ! focus )
        {
            WaitNetworkMgr.Get.HideForce();
        }
	}
}
