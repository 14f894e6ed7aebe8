/*
 * Hands out sound objects from one pool per source prefab, creating pools on demand. Pools are
 * keyed by prefab in m_containerPoolByObject, and the string map caches a resource path against
 * that same pool, so a path is loaded through Resources only once. SetParentObj must come before
 * the first pool is made, since each pool receives the parent when it is created. Update forwards
 * to every pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class QSoundObjPoolMgr
{
	private GameObject m_parentObj = null;
	public Dictionary<string, QSoundObjPool> m_containerPoolByString = new Dictionary<string, QSoundObjPool>();
	public Dictionary<GameObject, QSoundObjPool> m_containerPoolByObject = new Dictionary<GameObject, QSoundObjPool>();
	
	public void SetParentObj(GameObject parentObj)
	{
		m_parentObj = parentObj;
	}
	
    public GameObject GetSound(string strSoundObjName)
    {
		QSoundObjPool pool = null;
		// On a miss the prefab is loaded, its pool found or made, and the path cached. A failed
		// load returns null and caches nothing, so the load is tried again on the next call.
		if( m_containerPoolByString.TryGetValue(strSoundObjName, out pool) == false)
		{
			GameObject sourceSoundObj = Resources.Load(strSoundObjName) as GameObject;
			if(null == sourceSoundObj)
			{
				Debug.Log("sound resource load fail " + strSoundObjName);
				return null;
			}
			
			if(m_containerPoolByObject.TryGetValue(sourceSoundObj, out pool) == false)
			{
				pool = AddNewPool(sourceSoundObj);
			}
			if(null == pool)
			{
				Debug.Log("soundObjPool find fail " + strSoundObjName);
				return null;
			}
			else
			{
				m_containerPoolByString.Add(strSoundObjName, pool);
			}
		}
		
		if(pool == null)
		{
			Debug.Log("soundObjPool is null");
			return null;
		}
		
		return pool.AllocItem();
    }
	
	public GameObject GetSound(GameObject sourceSoundObj)
	{
		if(null == sourceSoundObj)
		{
			Debug.Log("sourceSoundObj is null");
			return null;
		}
		
		QSoundObjPool pool = null;
		
		if(m_containerPoolByObject.TryGetValue(sourceSoundObj, out pool) == false)
		{
			pool = AddNewPool(sourceSoundObj);
		}
		
		if(pool == null)
		{
			Debug.Log("soundObjPool is null");
			return null;
		}
		
		return pool.AllocItem();
	}
	
	private QSoundObjPool AddNewPool(GameObject sourceSoundObj)
	{
		QSoundObjPool pool = new QSoundObjPool();
		if(null == pool)
		{
			Debug.Log("QSoundObjPool new fail " + sourceSoundObj.name);
			return null;
		}
		
		pool.Init(m_parentObj, sourceSoundObj, 1);
		m_containerPoolByObject.Add(sourceSoundObj, pool);
		
		
		return pool;
	}
	
	public void Update()
	{
		foreach(KeyValuePair<GameObject, QSoundObjPool> iter in m_containerPoolByObject)
		{
			iter.Value.Update();
		}
	}
}
