using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class QGameDataSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
