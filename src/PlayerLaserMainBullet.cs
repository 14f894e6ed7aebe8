using UnityEngine;

/// <summary>
/// Main laser of the laser planes: Weapon keeps one under its gun while firing and destroys it when
/// firing stops; Weapon also sets its width and damage. The laser strikes once per fire interval: its
/// collider is on for a single frame per interval, so each strike reaches what it covers as a new
/// contact.
/// </summary>
public class PlayerLaserMainBullet : MonoBehaviour
{
	private Collider laserCollider;
	private float hitInterval = 0.1f;
	private float nextHitTime;

	public void InitMainLaserBullet(QDataUpGradeWeapon weaponInfo, float fireInterval, Weapon.WEAPON_ATTACK_TYPE attackType)
	{
		hitInterval = fireInterval;
		nextHitTime = 0f;
	}

	void Start()
	{
		laserCollider = GetComponent<Collider>();
	}

	void Update()
	{
		if (null == laserCollider)
			return;

		nextHitTime -= Time.deltaTime;
		bool strike = nextHitTime <= 0f;
		if (strike)
			nextHitTime = hitInterval;

		laserCollider.enabled = strike;
	}
}
