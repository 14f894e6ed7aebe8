/*
 * Draws editor gizmos for the global world bound on the ground plane. It draws a faint outline
 * just below y 0 and an 8 by 8 grid, with the middle line red for the x divisions and green for
 * the z divisions.
 */
using UnityEngine;

public class ScreenSim : MonoBehaviour {
	public Camera targetCamera;
	public Vector2 aspect;
	public WorldBound world;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.2f);
		var bound = Global.WorldBound.GetBound();
		Gizmos.DrawLine(new Vector3(bound.min.x, -0.1f, bound.min.z), new Vector3(bound.min.x, -0.1f, bound.max.z));
		Gizmos.DrawLine(new Vector3(bound.max.x, -0.1f, bound.min.z), new Vector3(bound.max.x, -0.1f, bound.max.z));		
		Gizmos.DrawLine(new Vector3(bound.min.x, -0.1f, bound.min.z), new Vector3(bound.max.x, -0.1f, bound.min.z));
		Gizmos.DrawLine(new Vector3(bound.min.x, -0.1f, bound.max.z), new Vector3(bound.max.x, -0.1f, bound.max.z));
			
	for(int i = 1; i < 8; i++)
			{
				Gizmos.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.2f + 0.2f * ((i+1)%2));
				if(i == 4){
					Gizmos.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.2f + 0.2f * ((i+1)%2));
				}
				// Each step is one eighth of the bound's width: for a width of 800, lines sit at
				// min.x + 100, + 200 and so on up to + 700.
				Gizmos.DrawLine(new Vector3(bound.min.x + i * bound.size.x / 8.0f, 0, bound.min.z), 
				                new Vector3(bound.min.x + i * bound.size.x / 8.0f, 0, bound.max.z));
			}
				
			for(int i = 1; i < 8; i++)
			{
				Gizmos.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.2f + 0.2f * ((i+1)%2));
				if(i == 4){
					Gizmos.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.2f + 0.2f * ((i+1)%2));
				}
				Gizmos.DrawLine(new Vector3(bound.min.x, 0, bound.min.z + i * bound.size.z / 8.0f), 
				                new Vector3(bound.max.x, 0, bound.min.z + i * bound.size.z / 8.0f));
			}
	}
}
