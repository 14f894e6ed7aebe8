using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Straight shot shared by the boss skills and the player's wing and vulcan guns: it flies along dir
/// (or its own facing when no dir was given) at m_speed and ends on the first target it touches. A shot
/// tagged EnemyBullet targets the player and deals its DamageInfo to it; any other shot targets
/// enemies, which take the damage in their own hit handling. Tags in friendTags are passed through.
/// </summary>
public class MissileBullet : BulletBase
{
	public float m_speed = 10.0f;
	public List<string> friendTags = new List<string>();
	public GameObject hitEffect;

	protected bool isHit;

	protected override void Start()
	{
		Init();
	}

	protected virtual void OnSpawned()
	{
		isHit = false;
	}

	protected override void Update()
	{
		// A shot that hit is removed one frame later, so the target still gets the contact.
		if (isHit)
		{
			Global.PrefabMgr.Despawn(gameObject);
			return;
		}

		Move();
		base.Update();
	}

	protected virtual void Move()
	{
		Vector3 moveDir = (dir == Vector3.zero) ? transform.forward : dir;
		transform.position = transform.position + moveDir * m_speed * Time.smoothDeltaTime;
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if (isHit)
			return;

		foreach (string tag in friendTags)
		{
			if (other.gameObject.CompareTag(tag))
				return;
		}

		bool enemyShot = gameObject.CompareTag("EnemyBullet");
		if (!other.gameObject.CompareTag(enemyShot ? "Player" : "Enemy"))
			return;

		if (enemyShot)
			DamagePlayer(other.gameObject);

		EndShot();
	}

	protected void DamagePlayer(GameObject player)
	{
		DamageInfo target = player.GetComponent<DamageInfo>();
		DamageInfo mine = GetComponent<DamageInfo>();
		if (null != target && null != mine)
			target.OnDamage(mine, transform.position);
	}

	protected void EndShot()
	{
		isHit = true;

		if (null != hitEffect)
		{
			GameObject effect = Global.PrefabMgr.ParticleSpawn(hitEffect.transform);
			if (null != effect)
				effect.transform.position = transform.position;
		}
	}
}
