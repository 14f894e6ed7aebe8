using UnityEngine;

public class QPlane : MonoBehaviour {
	public Material targetMaterial;
	GameObject plane;
	// Use this for initialization
	void Awake () {
		// The material is copied so this plane's settings don't change the shared asset.
		plane = ObjectHelper.CreateMesh("plane", new Material(targetMaterial));		
		plane.transform.parent = gameObject.transform; 
		plane.transform.localPosition = Vector3.zero;
        // Unit scale keeps the mesh at its built 2x2 size relative to the parent.
        plane.transform.localScale = new Vector3(1, 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
	}	
}
