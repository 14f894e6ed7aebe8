/*
 * An expanding player blast. On Start it damages every Enemy-tagged object whose collider edge is
 * within bomb_size. Each frame it grows a clearing radius from start_scale to start_scale +
 * bomb_size over bomb_time, turning enemy bullets inside it into Core items, then destroys itself.
 * For example, with bomb_time 0.7 and bomb_size 1000, at 0.35s percent_time is 500 and radius is
 * 600, and after 0.7s the object is destroyed.
 */
using UnityEngine;

public class PlayerClaymoreBomb : MonoBehaviour {

	public float bomb_size = 1000.0f;
	public float bomb_time = 0.7f;

	private float radius = 0.0f;
	private float start_scale = 100.0f;

	private float start_time = 0.0f;

	void Start () {
		start_time = Time.time;

		DamageEnemy();
	}
	
	void Update () 
	{
		float passed_time = Time.time - start_time;
		float percent_time = (passed_time / bomb_time) * bomb_size;

		if(percent_time > bomb_size)
		{
			Destroy(this.gameObject);
			return;
		}

		radius = start_scale + percent_time;
		
		CollisionCheck();
	}

	private void CollisionCheck() 
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag("EnemyBullet");
		
		for(int i = 0 ; i < targets.Length ; i++)
		{
			SphereCollider sphere = targets[i].GetComponentInChildren<SphereCollider>();

			float target_radius = 0;
			if ( null != sphere )
			{
				target_radius = sphere.radius;
			}

			// The distance is measured to the bullet's collider edge, meaning the centre distance
			// minus its first child SphereCollider radius. It is 0 when the bullet has no
			// SphereCollider.
			if((targets[i].transform.position - this.transform.position).magnitude- target_radius <= radius)
			{
				DropScoreItem(targets[i].transform.position);	
				targets[i].SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
			}
		}

	}

	private void DamageEnemy()
	{
		DamageInfo damageInfo = this.gameObject.GetComponent<DamageInfo>();
		if( null != damageInfo )
		{
			GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
			
			int index = 0;
			index = damageInfo.damage;
			damageInfo.damage = (int)( damageInfo.damage * Global.PlayerInfo.fHurtRatio );

			for(int i = 0 ; i < targets.Length ; i++)
			{
				SphereCollider sphere = targets[i].GetComponentInChildren<SphereCollider>();

				float target_radius = 0;
				if ( null != sphere )
				{
					target_radius = sphere.radius;
				}

				Vector3 target_pos = targets[i].transform.position - this.transform.position;
				if( ( target_pos.magnitude - target_radius ) <= bomb_size )
				{
					DamageInfo target_damage = targets[i].GetComponent<DamageInfo>();
					// Enemies without a DamageInfo on the tagged object itself are skipped.
					if( target_damage == null )
						continue;

					// BPChargeRate is overwritten before each hit and is not restored afterwards.
					damageInfo.BPChargeRate = Global.PlayerInfo.GameInfo.SubBPChargeRate;
					target_damage.OnDamage( damageInfo, targets[i].transform.position );
					
					Global.UtilFunction.ReceiveDamageBossHPBar(damageInfo.damage, targets[i] );
				}			
			}

			damageInfo.damage = index;
		}
	}

	private void DropScoreItem(Vector3 bulletPos)
	{
		INGAME_ITEM_ID item = INGAME_ITEM_ID.Core;
		RewardInfo.CreateItem(bulletPos, item);
	}
}
