/*
 * Spawns an instance of childPrefab under this object at Start and despawns it through the prefab
 * manager when this object is destroyed.
 */
using UnityEngine;

public class RecuseResourceBehavior : MonoBehaviour 
{
	public GameObject childPrefab;

	private GameObject recuseChild;

	// Use this for initialization
	void Start () 
	{
		if(null != childPrefab)
		{
			recuseChild = Global.PrefabMgr.EnemySpawn(childPrefab.transform);
			recuseChild.transform.parent = transform;
		}
	}

	void  OnDestroy()
	{
		if(null != recuseChild)
			Global.PrefabMgr.EnemyDespawn(recuseChild);
	}
}
