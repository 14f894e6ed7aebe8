/*
 * Wraps one AudioSource on its own GameObject and runs a linear volume fade by hand. FadeAudio
 * sets the start, end and speed, and Update, which the owner must call each frame, steps the
 * volume until it passes the end value. Looping clips survive scene loads, while one-shot clips
 * destroy their object after the clip's length.
 */
using UnityEngine;

public class QBgmObj
{
	private GameObject m_gameObj;
	
	float m_startVolume;
	float m_currentVolume;
	float m_fadeTime = 1.0f;
	
	bool 	m_isFading;
	float 	m_endVolume = 1.0f;
	float 	m_fadeSpeed = 1.0f;
	
	public bool IsEqualAudio(AudioClip clip)
	{
		return (clip == GetAudioClip());
	}
	AudioSource GetAudioSource()
	{
		if (null == m_gameObj)
			return null;
		
		return m_gameObj.GetComponent<AudioSource>();
	}
	
	AudioClip GetAudioClip()
	{
		AudioSource audioSource = GetAudioSource();
		if (null == audioSource)
		{
			return null;
		}
		
		return audioSource.clip;
	}
	
	public bool Play(AudioClip audioClip, bool isLoop, bool isFadeIn)
	{					
		if (null == audioClip)
			return false;
		
		// 중복 플레이 결과 Stop시키지 않는다.
		if (audioClip == GetAudioClip())
			return true;
		
		AudioSource oldSource = GetAudioSource();
		// Only a looping previous source is destroyed here, because a one-shot one was already
		// scheduled to destroy itself after its clip length.
		if (null != oldSource && oldSource.loop)
		{
			GameObject.Destroy(m_gameObj);
		}
		
		m_gameObj = new GameObject("Audio: " + audioClip.ToString());
		AudioSource audioSource = m_gameObj.AddComponent<AudioSource>();
		audioSource.clip = audioClip;
		audioSource.loop = isLoop;
		audioSource.Play();
		
		if (isFadeIn)
		{
			FadeAudio(true);
		}
		
		if (isLoop)
		{			
			GameObject.DontDestroyOnLoad(m_gameObj);
		}
		else
		{		
			GameObject.Destroy(m_gameObj, audioClip.length);
		}
		
		return true;
	}
	public void Stop(bool isFadeOut)
	{		
		if (isFadeOut)
		{
			FadeAudio(false);
			// Destruction waits m_fadeTime, which is exactly the time a full fade takes at speed
			// 1/m_fadeTime, so the fade-out can finish first.
			GameObject.Destroy(m_gameObj, m_fadeTime);			
		}
		else
		{
			GameObject.Destroy(m_gameObj);
		}
	}
	public void Pause()
	{
		AudioSource audioSource = GetAudioSource();
		if (null != audioSource)
		{
			audioSource.Pause();
		}
	}
	
	public bool IsSafeObj()
	{
		if (GetAudioClip() == null)
		{
			return false;
		}
		return true;
	}
	public void Update()
	{
		// Update 처리		
		if (IsSafeObj() == false)
		{
			return;
		}
		
		if (m_isFading)
		{		
			float offset = m_fadeSpeed * Time.deltaTime;
						
			if (m_endVolume > m_startVolume)
			{
				m_currentVolume += offset;
				
				if (m_currentVolume > m_endVolume)
				{
					m_isFading = false;
				}
			}
			else
			{
				m_currentVolume -= offset;
				
				if (m_currentVolume < m_endVolume)
				{
					m_isFading = false;
				}
			}

			// The last step can overshoot, for example 0.99 + 0.02 = 1.01, and Mathf.Lerp clamps
			// its t to 0..1, so the volume stays in range.
			GetAudioSource().volume = Mathf.Lerp(0.0f, 1.0f, m_currentVolume);
		}
	}
	
	void FadeAudio(bool isFadeIn)
	{
		// 페이드 인이면 점점 커져야 하니 0부터 
		m_startVolume = isFadeIn ? 0.0f : 1.0f;
		
		m_endVolume = isFadeIn ? 1.0f : 0.0f;
		
		m_currentVolume = m_startVolume;
		// m_fadeSpeed는 몇초에 걸쳐서 fade 하는지를 결정한다. 
		m_fadeSpeed = 1.0f / m_fadeTime;
		
		m_isFading = true;
	}
}
