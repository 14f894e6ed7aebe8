/*
 * Keeps a flame hit zone for despown_time seconds while toggling its capsule collider every
 * tick_time seconds. Despawn destroys the object, and OnDestroy then hands it to the prefab
 * manager.
 */
using UnityEngine;

public class SubFlameBullet : MonoBehaviour
{
	public float tick_time = 0.1f;

	public float despown_time = 2.0f;

	private float elasped_time;

	private CapsuleCollider collider;

	private int orgin_damage;

	private float preTriggerTime = 0f;

	private void Start()
	{
		collider = base.gameObject.GetComponent<CapsuleCollider>();

		elasped_time = 0f;

		DamageInfo info = base.gameObject.GetComponent<DamageInfo>();

		if (null != info)
		{
			orgin_damage = info.damage;
		}

		Invoke("Despawn", despown_time);
	}

	private void Update()
	{
		elasped_time += Time.smoothDeltaTime;

		if (elasped_time > tick_time && collider != null)
		{
			// The timer resets on each flip, so with tick_time 0.1 the collider spends roughly 0.1
			// seconds on and 0.1 seconds off.
			collider.enabled = collider.enabled ? false : true;

			elasped_time = 0f;
		}
	}

	private void Despawn()
	{
		Destroy(base.gameObject);
	}

	private void OnDestroy()
	{
		Global.PrefabMgr.EnemyDespawn(base.gameObject);
	}
}
