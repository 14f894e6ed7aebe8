/*
 * Plays sound effects through pooled objects. Get builds a persistent host that owns a
 * QSoundObjPoolMgr, and Update lets the pool reclaim finished sounds. Both Play overloads fetch an
 * object from the pool and start its AudioSource. When setup data disables effects, nothing is
 * fetched and null is returned.
 */
using UnityEngine;

public class QSoundMgr : MonoBehaviour 
{
	public QSoundObjPoolMgr	m_poolMgr = new QSoundObjPoolMgr(); 
	
	private static QSoundMgr m_instance = null; 
    public static QSoundMgr Get
    {
		get
		{
			if (null == m_instance)
			{
				GameObject resObj = new GameObject("QSoundManager");
				m_instance = resObj.AddComponent<QSoundMgr>();	
				// The pool gets its parent here, right after the component is created and before
				// any sound can be fetched.
				m_instance.m_poolMgr.SetParentObj(resObj);
				
				GameObject.DontDestroyOnLoad(resObj);
			}
			return m_instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		m_instance = null;		
		GameObject.Destroy(this.gameObject);
	}
	
	public void Update() 
	{
		m_poolMgr.Update();
	}

	/// <summary>
	/// With no AudioSource or no clip, this logs and returns without playing, yet Play still
	/// returns the object to its caller.
	/// </summary>
	void _PlaySound(GameObject soundObj, bool isLoop)
	{
		if (null == soundObj)
			return;
		AudioSource audioSource = soundObj.GetComponent<AudioSource>();
		if (null == audioSource)
		{
			Debug.Log("AudioSource not find. " + soundObj.name);
			return;
		}			
		if (null == audioSource.clip)
		{
			Debug.Log("AudioSource clip is null. " + soundObj.name);
			return;
		}
		
		audioSource.loop = isLoop;
		audioSource.Play();
	}
	public GameObject Play(string strSoundObjName, bool isLoop = false) 
	{
		if(false == SetupDataInfo.Get.IsSoundEffectEnable())
			return null;
		
		GameObject soundObj = m_poolMgr.GetSound(strSoundObjName);				
		if (null == soundObj)
			return null;
		
		_PlaySound(soundObj, isLoop);
		return soundObj;
	}

	public GameObject Play(GameObject sourceSoundObj, bool isLoop = false) 
	{
		if(false == SetupDataInfo.Get.IsSoundEffectEnable())
			return null;
		
		if (null == sourceSoundObj) {
			Debug.Log("soundObj is null");
			return null;
		}
		
		GameObject soundObj = m_poolMgr.GetSound(sourceSoundObj);				
		if (null == soundObj)
			return null;
		
		_PlaySound(soundObj, isLoop);
		return soundObj;
	}
	
	public void SetEnable(bool isEnable)
	{
	}

	public bool IsEnable()
	{
		return SetupDataInfo.Get.IsSoundEffectEnable();
	}
}
