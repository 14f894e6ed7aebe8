/*
 * Sweeps a laser beam. Start sizes the box collider's width from ShotColliderSize, picks a side
 * from the sign of dir.x, and yaws a further 135 degrees (225 on the left). Each Update then eases
 * the rotation toward a nearly forward target. After DestroyTime seconds, ChangeState switches to
 * END, and the next Move returns the object to the prefab manager.
 */
using UnityEngine;

public class WiperLaserPlayerSubBullet : PlayerSubBullet
{
	private BoxCollider sCollider;

	private WIPERLASERBULLET_STATE WiperLaserBulletState;

	private float currentAngle;

	private float startAngle = 135f;

	private float endAngle = -15f;

	private bool isRight;

	public float SlerpSpeed = 3f;

	private Vector3 targetVector;

	public float DestroyTime = 1.3f;

	private float SlerpValue = 0.02f;

	private void Start()
	{
		// base.Start runs before Init, which reads ShotDamage, ShotColliderSize and dir as set by
		// the spawner.
		base.Start();

		Init();

		Invoke("ChangeState", DestroyTime);
	}

	private void Init()
	{
		DamageInfo info = base.gameObject.GetComponent<DamageInfo>();

		if (null != info)
		{
			info.damage = ShotDamage;
		}

		sCollider = base.gameObject.GetComponent<BoxCollider>();

		Vector3 SizeVector = sCollider.size;
		sCollider.size = new Vector3(ShotColliderSize, SizeVector.y, SizeVector.z);

		// A dir.x of exactly zero counts as the left side.
		isRight = dir.x > 0f ? true : false;

		if (isRight)
		{
			currentAngle = startAngle;
			targetVector = new Vector3(-SlerpValue, 0f, 1f);

			sCollider.center = new Vector3(sCollider.center.x, sCollider.center.y, sCollider.center.z);
		}
		else
		{
			currentAngle = 360f - startAngle;
			targetVector = new Vector3(SlerpValue, 0f, 1f);

			// On the left the collider centre is mirrored on x.
			sCollider.center = new Vector3(-sCollider.center.x, sCollider.center.y, sCollider.center.z);
		}

		base.gameObject.transform.Rotate(new Vector3(0f, 1f, 0f), currentAngle);
	}
	
	void colliderEnable()
	{
		// Flips the collider's enabled flag.
		sCollider.enabled = sCollider.enabled ? sCollider.enabled = false : sCollider.enabled = true;
	}

	protected override void Update()
	{
     	Move();
	}

	public override void Move()
	{
		switch (WiperLaserBulletState)
		{
			case WIPERLASERBULLET_STATE.WIPERLASERBULLET_START:
				Quaternion mRotation = Quaternion.LookRotation(targetVector, Vector3.up);

				// Slerp with a frame-scaled fraction eases in. With SlerpSpeed 3 at 60 fps, each
				// frame covers about 5% of the remaining angle.
				base.gameObject.transform.rotation = Quaternion.Slerp(base.gameObject.transform.rotation, mRotation, Time.smoothDeltaTime * SlerpSpeed);
				break;
			case WIPERLASERBULLET_STATE.WIPERLASERBULLET_WAIT:
				break;
			case WIPERLASERBULLET_STATE.WIPERLASERBULLET_BACK:
				break;
			case WIPERLASERBULLET_STATE.WIPERLASERBULLET_END:
				Global.PrefabMgr.EnemyDespawn(this.gameObject);
				break;
			default:
				break;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Returns early for any collider carrying one of friendTags.
		foreach (string tag in friendTags)
		{
			if (other.gameObject.CompareTag(tag))
			{
				return;
			}
		}
	}

	private void ChangeState()
	{
		WIPERLASERBULLET_STATE state = WIPERLASERBULLET_STATE.WIPERLASERBULLET_END;

		WiperLaserBulletState = state;
	}
}
