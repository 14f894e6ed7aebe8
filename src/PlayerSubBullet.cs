using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the add-shot (sub weapon) bullets that SubWeaponEquip fires: it carries the shot data
/// SubWeaponEquip fills in after spawning, takes the shot damage into its DamageInfo, and by default
/// flies along dir at m_speed until it touches an enemy (unless it penetrates) or leaves the screen.
/// Enemies take the damage in their own hit handling.
/// </summary>
public class PlayerSubBullet : BulletBase
{
	public float m_speed = 1000.0f;
	public bool penetrate = false;
	public List<string> friendTags = new List<string>();
	public GameObject hitEffect;

	/// <summary>
	/// One visual per level tier; SubWeaponEquip spawns the entry for the current tier into the
	/// bullet.
	/// </summary>
	public GameObject[] BulletVisual;

	[HideInInspector] public GameObject mParentPlaneObj;
	[HideInInspector] public PLAYER_SUBWEAPON_TYPE ShotType;
	[HideInInspector] public int ShotDamage;
	[HideInInspector] public float ShotColliderSize;
	[HideInInspector] public int ShotBulletCount;
	[HideInInspector] public int ShotIndex;

	protected DamageInfo damageInfo;
	protected bool isHit;

	protected override void Start()
	{
		Init();

		damageInfo = GetComponent<DamageInfo>();
		if (null != damageInfo)
		{
			damageInfo.damage = ShotDamage;
			damageInfo.BPChargeRate = Global.PlayerInfo.GameInfo.AddShotChargeRate;
		}
	}

	void OnSpawned()
	{
		isHit = false;
	}

	protected override void Update()
	{
		// A bullet that hit is removed one frame later, so the enemy still gets the contact.
		if (isHit)
		{
			Global.PrefabMgr.Despawn(gameObject);
			return;
		}

		Move();

		// The farther from the player, the larger the hit (DamageInfo.DistanceRevisionDamage).
		if (null != damageInfo)
			damageInfo.DistanceRevisionDamage(transform.position);

		base.Update();
	}

	public virtual void Move()
	{
		transform.position = transform.position + dir.normalized * m_speed * Time.smoothDeltaTime;
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if (isHit || penetrate)
			return;

		foreach (string tag in friendTags)
		{
			if (other.gameObject.CompareTag(tag))
				return;
		}

		if (!other.gameObject.CompareTag("Enemy"))
			return;

		isHit = true;

		if (null != hitEffect)
		{
			GameObject effect = Global.PrefabMgr.ParticleSpawn(hitEffect.transform);
			if (null != effect)
				effect.transform.position = transform.position;
		}
	}
}
