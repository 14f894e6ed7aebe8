/*
 * Keeps instances of one prefab under a parent object, split into used and unused lists. AllocItem
 * reuses the oldest unused instance or instantiates a new one. Update moves used instances that
 * are null or whose AudioSource has stopped playing back to the unused list.
 */
using UnityEngine;
using System.Collections.Generic;

public class QSoundObjPool
{
	private GameObject m_prefeb;
	private GameObject m_parentObj;
	
	public List<GameObject>	m_listUsed = new List<GameObject>();
	public List<GameObject>	m_listUnused = new List<GameObject>();
	
	public void ChangeParentObj(GameObject childObj)
	{
		childObj.transform.parent = m_parentObj.transform;	
		childObj.transform.localPosition = Vector3.zero;	
		childObj.transform.localRotation = Quaternion.identity;
	}
	
	public void Init(GameObject parentObj, GameObject prefeb, int poolCount = 1)
	{
		m_parentObj = parentObj;
		m_prefeb = prefeb;
		
		for(int i = 0; i < poolCount; i++)
		{
			// Allocating and then freeing at once leaves poolCount ready instances: for poolCount
			// 3 that is three unused instances and an empty used list.
			FreeItem(AllocItem());
		}
	}
	
	private GameObject CreateItem()
	{
		GameObject resObj = Object.Instantiate(m_prefeb) as GameObject;

		ChangeParentObj(resObj);		
		GameObject.DontDestroyOnLoad(resObj);
		return resObj;
	}
	
	public GameObject AllocItem()
	{
		GameObject resObj = null;
		if (m_listUnused.Count == 0)
		{
			resObj = CreateItem();
		}
		else
		{
			resObj = m_listUnused[0];
			m_listUnused.RemoveAt(0);
		}
		m_listUsed.Add(resObj);
		return resObj;
	}
	
	public void FreeItem(GameObject itemObj)
	{
		if (null == itemObj)
			return;

		m_listUsed.Remove(itemObj);
		m_listUnused.Add(itemObj);
	}

		
	public void Update()
	{
		// Items are collected first and freed afterwards, because FreeItem removes them from
		// m_listUsed, which cannot change while it is being enumerated.
		List<GameObject> removeList = new List<GameObject>();
		foreach(GameObject soundObj in m_listUsed)
		{
			if (null == soundObj)
			{
				removeList.Add(soundObj);
				continue;
			}
			
			AudioSource audioSource = soundObj.GetComponent<AudioSource>();
			if (null == audioSource)
			{				
				continue;
			}			
			
			if (audioSource.isPlaying == false)
			{
				removeList.Add(soundObj);
			}
		}

		foreach(GameObject soundObj in removeList)
		{
			FreeItem(soundObj);
		}
	}
}
