/*
 * Plays m_audioResObj through the sound manager on Start and again on each OnSpawned message.
 */
using UnityEngine;

public class QSound : MonoBehaviour {

	public GameObject m_audioResObj = null;

	void StartSound()
	{
		if ( null != m_audioResObj )
			QSoundMgr.Get.Play( m_audioResObj, false );
	}

	void Start () 
	{
		StartSound();
	}

	void OnSpawned() 
	{
		StartSound();
	}
}
