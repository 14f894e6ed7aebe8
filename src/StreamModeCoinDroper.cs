/*
 * Singleton holding the isDrop switch that StreamModePlane turns on and off, together with the
 * world-bound X range and far Z edge read from Global.WorldBound at Start.
 */
using UnityEngine;

public class StreamModeCoinDroper : MonoBehaviour {
	public int DropCount = 1;
	public float dropTime = 0.5f;
		
#region Drop Time Variables
	float startPosZ;
	float minX; 
	float maxX;
	float lastDropTime;
#endregion
	
#region singletone
	private static StreamModeCoinDroper instance;
	public bool isDrop;
	
	/// <summary>
	/// Looks up the scene instance on first access and caches it; FindObjectOfType returns null
	/// when none exists, so the getter does too.
	/// </summary>
	public static StreamModeCoinDroper Get {
		get {
			if(instance == null) {
       			instance = FindObjectOfType(typeof(StreamModeCoinDroper)) as StreamModeCoinDroper;
			}
			return instance;
		}
	}
#endregion	
	
	// Use this for initialization
	void Start () {
		startPosZ = Global.WorldBound.worldBound.max.z;
		minX = Global.WorldBound.worldBound.min.x;
		maxX = Global.WorldBound.worldBound.max.x;
	}
	
	// Update is called once per frame
	void Update () {
		// Update returns early while isDrop is false.
		if(!isDrop) {
			return;
		}
	}
}
