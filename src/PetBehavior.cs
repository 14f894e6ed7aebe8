using UnityEngine;

public class PetBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Searched by tag every frame; if no Player exists the next line throws.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        base.gameObject.transform.position = player.transform.position;
	}
}
