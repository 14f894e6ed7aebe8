/*
 * Plays a warning sound when a boss appears, then after m_delayTime seconds hands m_audioClip to
 * the background music manager. Start or OnSpawned asks for the sequence, Update counts the delay,
 * and ChangeState does the work for each state.
 */
using UnityEngine;

public class BossBGM : MonoBehaviour 
{
	public AudioClip	m_audioClip = null;
	private float 		m_currentTime = 0.0f;
	private eBgmState 	m_state  = eBgmState.eNone;

	public float 		m_delayTime = 2.0f;

	enum eBgmState
	{
		eNone		= 0,
		ePlayReq	= 1,
		ePlay		= 2,
		eEnd		= 3,
		eMax		= 4,
	};

	private void PlayBGM()
	{
		if ( null != m_audioClip )
			QBgmMgr.Get.Play( m_audioClip );

		ChangeState( eBgmState.eEnd );
	}

	void Start () 
	{
		ChangeState( eBgmState.ePlayReq );
	}

	void OnSpawned()
	{
		ChangeState( eBgmState.ePlayReq );
	}

	void Update () 
	{
		if ( eBgmState.ePlayReq == m_state )
		{
			m_currentTime += Time.deltaTime;
			// The test is strict, so with the default 2.0 the switch happens on the first frame
			// whose summed time is above 2.0.
			if ( m_delayTime < m_currentTime )
				ChangeState( eBgmState.ePlay );
		}
	}

	private void ChangeState( eBgmState state )
	{
		// Asking again for the current state does nothing, so a second request while waiting does
		// not replay the warning sound.
		if ( m_state == state )
			return;

		m_state = state;

		switch( m_state )
		{
			case eBgmState.ePlayReq:
				if( SetupDataInfo.Get.ModeLevel != 2 )
				{
					QBgmMgr.Get.Stop( true );
				}
				
				QSoundMgr.Get.Play("Sound/Sound/BossCome_Obj", false);

			break;

			case eBgmState.ePlay:
				if( SetupDataInfo.Get.ModeLevel != 2 )
				{
					PlayBGM();
				}
			break;

			case eBgmState.eEnd:
			break;

			default:
			break;
		}
	}
}
