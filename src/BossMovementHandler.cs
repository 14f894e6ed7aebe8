/*
 * Tweens a given object to the fixed point (0, 0, 385) over move_time when the component starts,
 * and on destruction tweens it back to x 0, y 0 at its original z over recover_time. SetMovement
 * must run before Start.
 */
using UnityEngine;

public class BossMovementHandler : MonoBehaviour {

	GameObject handle_object;
	float recover_time;
	float move_time;
	Vector3 orgin_position;
	Vector3 move_position;
	bool bRotation;
	
	
	// Use this for initialization
	void Start () {
		iTween.MoveTo(handle_object, move_position, move_time);
	}
	
	public void SetMovement(GameObject obj, float moveTime, float recoverTime)
	{
		handle_object = obj;
		move_time = moveTime;
		recover_time = recoverTime;
		orgin_position = new Vector3(0.0f, 0.0f, obj.transform.position.z);
		move_position = new Vector3(0, 0.0f, 385f);
	}
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy()
	{
		if (handle_object != null)
			iTween.MoveTo(handle_object, orgin_position, recover_time);
	}
}
