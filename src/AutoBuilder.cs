using UnityEngine;

public class AutoBuilder : MonoBehaviour {	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}		
	
	 /// <summary>
	 /// Empty, so anything that calls this by name gets no effect.
	 /// </summary>
	 void AutoBuild() {		
	}
}
