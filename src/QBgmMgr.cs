/*
 * Owns the single looping-clip channel. Get creates a host object on first use and keeps it across
 * scene loads. Each Play swaps in a new QBgmObj and fades the previous one out. Update forwards
 * frames so that fades advance. The last requested clip is remembered even while playback is
 * disabled, so SetEnable(true) can start it later.
 */
using UnityEngine;

public class QBgmMgr : MonoBehaviour 
{
	QBgmObj m_soundObj;
	AudioClip m_lastPlayClip;

	public QBgmMgr()
	{
		m_instance = this;
	}
	
	private static QBgmMgr m_instance = null; 
    public static QBgmMgr Get
    {
		get
		{
			if (null == m_instance)
			{
				GameObject resObj = new GameObject("QBgmMgr");
				m_instance = resObj.AddComponent<QBgmMgr>();
				
				GameObject.DontDestroyOnLoad(resObj);
			}
			return m_instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		m_instance = null;
	}
	
	void Update() 
	{
		if (m_soundObj != null)
		{
			m_soundObj.Update();
		}
	}
	
	public void PlayGameBGM()
	{
		GameObject mainCamera = GameObject.FindWithTag("MainCamera");
		if (null != mainCamera)
		{
			QBgm qBgm = mainCamera.GetComponent<QBgm>();
			qBgm.Play();
		}
	}
	
	public bool Play(AudioClip audioClip)
	{
		// Stored before the null check, so a null request also clears what SetEnable(true) would
		// replay.
		m_lastPlayClip = audioClip;
		if (null == audioClip) {
			Debug.Log("sound resource load fail audioClip == null");
			return false;
		}
		
		// 현재 플레이 중인 오디오와 같다면 업데이트 하지 않는다.
		if (m_soundObj != null && m_soundObj.IsEqualAudio(audioClip))
			return true;
		
		QBgmObj newAudio = new QBgmObj();
		// The old object is kept so it can fade out while the new one fades in. When setup data
		// disables playback, the new object never gets a clip, so nothing is heard until
		// SetEnable(true).
		QBgmObj prevAudio = m_soundObj;
		m_soundObj = newAudio;
		
		// Bgm 이 비활성중이면 실제 Sound Play 하지 않고 유메지로 다음 클립으로 이동만한다.
		if (SetupDataInfo.Get.IsBgmEnable())
			newAudio.Play(audioClip, true, true);
		
		// Fade Out
		if (prevAudio != null)
		{
			prevAudio.Stop(true);
		}
		
		return true;
	}
	public bool Play(string strSoundResName)
	{
		AudioClip audioClip = Resources.Load(strSoundResName) as AudioClip;				
		if (null == audioClip) {
			Debug.Log("sound resource load fail " + strSoundResName);
			return false;
		}
		
		return Play(audioClip);
	}
	public void Stop(bool isFadeOut)
	{
		if (m_soundObj != null)
		{
			m_soundObj.Stop(isFadeOut);
		}
	}
	public void Pause()
	{		
		if (m_soundObj != null)
		{
			m_soundObj.Pause();
		}
	}
	
	public void SetEnable(bool isEnable)
	{
		if (isEnable)
		{
			// Replays on the current object, which stays silent if Play ran while playback was
			// disabled.
			if (null != m_lastPlayClip && m_soundObj != null)
			{
				m_soundObj.Play(m_lastPlayClip, true, true);
			}
		}
		else
		{
			Stop(false);
			// Pause 시키면 다시 Play를 시길때 Pause 상태인 놈을 가져와서 재생시키므로 Pause를 사용하지 않고 처리하자
		}
	}
}
