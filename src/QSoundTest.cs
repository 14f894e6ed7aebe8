/*
 * Replays m_audioResObj through the sound manager each time the summed frame time passes
 * m_playDelay, then restarts the count from zero.
 */
using UnityEngine;

public class QSoundTest : MonoBehaviour {


	public GameObject m_audioResObj = null;
	public float m_playDelay = 1.0f;
	private float m_currentTime = 0.0f;

	void Update () 
	{
		m_currentTime += Time.deltaTime;
		if ( m_currentTime > m_playDelay )
		{
			m_currentTime = 0.0f;

			if ( null != m_audioResObj )
				QSoundMgr.Get.Play( m_audioResObj, false );
		}
	}
}
