/*
 * Picks a clip when the object wakes: in MainGameScene on HELL mode it uses m_hellMode_audioClip,
 * and otherwise m_audioClip. It hands the clip to QBgmMgr, and an unassigned clip stops the
 * current one with a fade instead.
 */
using UnityEngine;

public class QBgm : MonoBehaviour 
{
	public AudioClip m_audioClip;
	public AudioClip m_hellMode_audioClip;
	
	public void Play()
	{
		if( Application.loadedLevelName=="MainGameScene" )
		{
			if( SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL )	PlayAudio( m_hellMode_audioClip );
			else														PlayAudio( m_audioClip );
		}
		else															PlayAudio( m_audioClip );
	}
	
	void PlayAudio( AudioClip audioClip )
	{
		if( audioClip )	QBgmMgr.Get.Play(audioClip);
		else			QBgmMgr.Get.Stop(true);
	}
	
	void Awake()
	{
		Play();
	}
}
