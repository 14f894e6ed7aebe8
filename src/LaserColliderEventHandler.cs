/*
 * Passes a clear-bullet message up to the parent object while that parent is active.
 */
using UnityEngine;

public class LaserColliderEventHandler : MonoBehaviour
{
	void OnClearBullet()
	{
		if( transform.parent != null && transform.parent.gameObject.active)
		{
			transform.parent.SendMessage("OnClearBullet");
		}
	}
}
