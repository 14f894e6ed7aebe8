/*
 * Keeps this object parented to the Player-tagged object. On each Update, a parent without the
 * Player tag clears the flag, and the object re-attaches at zero local offset to whichever Player
 * it finds. NewUpdate instead follows the cached player's x and z at height m_vPosY.y.
 */
using UnityEngine;

public class SetLightSource : MonoBehaviour {

	public GameObject PlayerPlane;
	
	public Vector3 m_vPosY = new Vector3(0, 10, 221);

	private bool Parent_IsLive;

	void Start ()
	{
		PlayerPlane = GameObject.FindWithTag("Player");
	}
	
	public void ReInitPlayer()
	{
		PlayerPlane = GameObject.FindWithTag("Player");
	}
	
	void Update()
	{
		if(gameObject.transform.parent  != null && gameObject.transform.parent.tag != "Player")
		{
			Parent_IsLive = false;
		}
		
		if(!Parent_IsLive)
		{
			GameObject go = GameObject.FindWithTag("Player");
			if(go != null)
			{
				Parent_IsLive = true;
				
				gameObject.transform.parent = go.transform;
				gameObject.transform.localPosition = Vector3.zero;
			}
		}
	}
	
	public void NewUpdate()
	{
		if( PlayerPlane != null)
		{
			Vector3 pos = PlayerPlane.transform.position;
			pos.y = m_vPosY.y;
			gameObject.transform.position = pos;
		}
	}
}
