using UnityEngine;

public class PlayerShadow : MonoBehaviour {

	private GameObject		followObject = null;
	private Vector3			position = Vector3.zero;
	private Transform		followTransform = null;
	
	public Material			targetMaterial = null;
	private GameObject plane = null;
	public bool	inverse = false;
	private bool inverted = false;
	
	
	// Use this for initialization
	void Start () {
		// The offset from the parent is taken once at Start and then kept in world space, so the
		// parent's rotation does not turn it.
		followObject = transform.parent.gameObject;
		if(followObject) {
			followTransform = followObject.GetComponent<Transform>();	
		}
		
		if(followTransform)
		{
			position = transform.position - followTransform.position;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(null != followTransform)
		{
			transform.position = followTransform.position + position;
			
			if(inverse != inverted){
				// Turns the shadow 180° whenever inverse changes, so it stays inverted while
				// inverse is on.
				transform.Rotate(Vector3.up*180);
				inverted = inverse;
			}
		}
	}
	
}
