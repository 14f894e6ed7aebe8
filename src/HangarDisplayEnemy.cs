/*
 * Moves the object back and forth along x at 100 units per second, reversing direction every 3
 * seconds with a repeating invoke. SetEnemyDisplay switches movement; turning it on snaps the
 * object to its start position, reverses at once and tags it Enemy. Turning it off tags it
 * Untagged and freezes it in place.
 */
using UnityEngine;

public class HangarDisplayEnemy : MonoBehaviour {
	private Vector3 StartPos;
	private Vector3 Direction = Vector3.right;
	private float Speed = 100.0f;
	private bool IsMoving = true;

	// Use this for initialization
	void Start () {
		StartPos = gameObject.transform.position;
		if (IsMoving)
			InvokeRepeating("UpdatePosition", 3.0f, 3.0f);
	}

	public void SetEnemyDisplay(bool moving)
	{
		if (IsMoving == moving)
			return;

		IsMoving = moving;
		if(IsInvoking("UpdatePosition"))
			CancelInvoke("UpdatePosition");

		if (IsMoving)
		{
			gameObject.transform.position = StartPos;
			InvokeRepeating("UpdatePosition", 0.0f, 3.0f);
			gameObject.tag = "Enemy";
		}
		else
		{
			gameObject.tag = "Untagged";
		}
	}

	void UpdatePosition()
	{
		Direction *= -1;
	}

	// Update is called once per frame
	void Update ()
	{
		if (IsMoving == false)
			return;

		// Example: at 60 fps each frame moves about 1.67 units.
		gameObject.transform.position += (Direction * Time.deltaTime * Speed);
	}
}
