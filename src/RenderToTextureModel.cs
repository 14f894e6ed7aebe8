/*
 * Keeps one plane model as the child of this object and swaps it whenever a main or sub plane type
 * is set. The old model is removed even when plane3D is missing.
 */
using UnityEngine;

public class RenderToTextureModel : MonoBehaviour{

	public Plane3D plane3D;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetMainPlanePrefab(MAIN_PLANE_TYPE type)
	{
		RemovePrefab();
		if(null == plane3D){ return; }
		
		
		GameObject prefab = plane3D.GetMainShipPrefab(type);
		if(null != prefab){
			GameObject newObject = CreatePrefab(prefab);
		}
	}
	
	public void SetSubPlanePrefab(SUB_TYPE type)
	{
		RemovePrefab();
		if(null == plane3D){ return; }		
		
		GameObject prefab = plane3D.GetSubShipPrefab(type);
		if(null != prefab){
			GameObject newObject = CreatePrefab(prefab);
			newObject.transform.localScale = new Vector3(1.6f,1.6f,1.6f);
		}
	}
	
	
	GameObject CreatePrefab(GameObject prefab)
	{
		// The copy takes this object's layer so the same camera renders it, and it sits at the
		// parent's origin with no rotation.
		GameObject newObject = Instantiate(prefab) as GameObject;
		NGUITools.SetLayer(newObject, this.gameObject.layer);
		newObject.transform.parent = this.gameObject.transform;
		newObject.transform.localPosition = Vector3.zero;
		newObject.transform.localRotation = Quaternion.identity;
		return newObject;
	}
	
	void RemovePrefab()
	{
		// Children are detached before Destroy so they leave the hierarchy at once, even though
		// Destroy waits until the end of the frame.
		for(int i= this.gameObject.transform.childCount-1 ; i>=0 ; i--)
		{
			Transform child = this.gameObject.transform.GetChild(i);
			if(null != child){
				child.parent = null;
				Destroy(child.gameObject);
			}
			
		}	
	}
}
