using UnityEngine;

/// <summary>
/// Boss shell lobbed at target_position: it passes over everything on the way, and on arrival it
/// bursts, hurting the player when within explosionRadius.
/// </summary>
public class ExplosionBullet : MissileBullet
{
	public Vector3 target_position;
	public float explosionRadius = 60.0f;

	protected override void Move()
	{
		Vector3 toTarget = target_position - transform.position;
		toTarget.y = 0f;
		float step = m_speed * Time.smoothDeltaTime;
		if (toTarget.magnitude > step)
		{
			transform.position = transform.position + toTarget.normalized * step;
			return;
		}

		transform.position = new Vector3(target_position.x, transform.position.y, target_position.z);

		GameObject player = GameObject.FindWithTag("Player");
		if (null != player)
		{
			Vector3 offset = player.transform.position - transform.position;
			offset.y = 0f;
			if (offset.magnitude <= explosionRadius)
				DamagePlayer(player);
		}

		EndShot();
	}

	protected override void OnTriggerEnter(Collider other)
	{
	}
}
