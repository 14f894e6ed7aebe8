/*
 * A beam bullet that each frame places its "LaserTarget" child at dir times laser_length, so the
 * visible end stops at the nearest enemy it touches. The length starts at 20 and only shrinks
 * within this class.
 */
using UnityEngine;

public class LaserBehavior : BulletBase {
	float laser_length;
	public float speed = 5;
	// Use this for initialization
	protected override void Start() {
		Init();
		laser_length =20f;
	}
	
	// Update is called once per frame
	protected override void Update() {
		var target = transform.FindChild("LaserTarget");
		target.gameObject.transform.localPosition = dir * laser_length;
	}

	protected override void OnTriggerStay (Collider other)
	{
		if(other.gameObject.CompareTag("Enemy")) {
			Vector3 collisionPosition = other.ClosestPointOnBounds(transform.position);
            // The distance to the closest bounds point of the enemy becomes the new length only if
            // it is shorter.
            laser_length = Mathf.Min(laser_length, (collisionPosition - transform.position).magnitude); //다른적이랑 충돌했다면 짧아질 것이다
        }
	}
	protected override void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.CompareTag("Enemy")) {
            Vector3 collisionPosition = other.ClosestPointOnBounds(transform.position);
            laser_length = Mathf.Min(laser_length, (collisionPosition - transform.position).magnitude); //다른적이랑 충돌했다면 짧아질 것이다
        }
	}
}
