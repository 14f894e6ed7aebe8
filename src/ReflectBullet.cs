using UnityEngine;

/// <summary>
/// Boss shot that bounces off the left and right edges of the screen, zigzagging down until it
/// leaves at the bottom or top.
/// </summary>
public class ReflectBullet : MissileBullet
{
	protected override void Move()
	{
		base.Move();

		Bounds bounds = Global.WorldBound.worldBound;
		Vector3 pos = transform.position;
		// Only a shot still heading outward turns, so it cannot stick to the edge.
		if ((pos.x < bounds.min.x && dir.x < 0f) || (pos.x > bounds.max.x && dir.x > 0f))
		{
			dir.x = -dir.x;
		}
	}
}
