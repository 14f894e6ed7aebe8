/*
 * Deals one delayed burst of area damage. Start schedules SplashDamage after damageTime seconds
 * and Despawn after 2 seconds. SplashDamage hits every Enemy-tagged object in range by passing
 * this object's DamageInfo, refreshed with damage and the sub charge rate.
 */
using UnityEngine;

public class SphereSplashSubBullet : MonoBehaviour
{
	private DamageInfo damageInfo;

	public float radius = 100.0f;

	public int damage = 30;

	public float damageTime = 0.1f;

	private void Start() 
	{
		damageInfo = GetComponent<DamageInfo>();

		Invoke("SplashDamage", damageTime);

		Invoke("Despawn", 2.0f);
	}

	private void Update()
	{
	
	}

	private void SplashDamage()
	{
		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

		foreach (GameObject enemy in enemys)
		{
			if (!CheckPosition(enemy))
			{
				continue;
			}

			DamageInfo enemyDamageInfo = enemy.GetComponent<DamageInfo>();

			if (null == enemyDamageInfo)
			{
				continue;
			}

			damageInfo.damage = damage;
			damageInfo.BPChargeRate = Global.PlayerInfo.GameInfo.SubBPChargeRate;

			enemyDamageInfo.OnDamage(damageInfo);
		}
	}

	private bool CheckPosition(GameObject dst)
	{
		if (null == dst)
		{
			return false;
		}

		SphereCollider sCollider = dst.GetComponentInChildren<SphereCollider>();

		float enemyRadius = 0f;
		if (null != sCollider)
		{
			enemyRadius = sCollider.radius;
		}

		// Distance is measured to the enemy sphere's surface. An enemy centred 120 units away with
		// a sphere radius of 25 gives 95, which is within the default radius of 100.
		float distance = (dst.transform.position - transform.position).magnitude - enemyRadius;

		if (distance > radius)
		{
			return false;
		}

		return true;
	}

	private void Despawn()
	{
		Global.PrefabMgr.EnemyDespawn(base.gameObject);
	}
}
