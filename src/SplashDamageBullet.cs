/*
 * Area-damage bullet. On spawn it schedules SplashDamage once or repeatedly; each call scans
 * Enemy-tagged objects, keeps those that pass a circle, capsule or box test, and hits them through
 * their DamageInfo with this object's DamageInfo as the attacker. Update stops repeating ticks
 * after damageEndTime, and Despawn returns the object to the prefab manager after despawnTime.
 */
using UnityEngine;

public enum SplashDamageCheckPatern
{
		Circle,
		Capsule,
		Box
}

public enum SplashDamageType
{
		Instance,
		OverTime
}

public class SplashDamageBullet : MonoBehaviour
{
		DamageInfo damageInfo;
	
		public SplashDamageCheckPatern patern;
		public SplashDamageType damageType;
		public float radius = 100.0f;
		public float height = 200.0f;
		public int damage = 30;
		public float damageStartTime = 0.1f;
		public float damageTickTime = 0.1f;
		public float damageEndTime = 2.0f;
		public float despawnTime = 2.0f;
		float updateDamageTime;
	
		// Use this for initialization
		void Start ()
		{
				damageInfo = GetComponent <DamageInfo> ();
		}

		void OnSpawned()
		{
				Mathf.Min (damageStartTime, 0.1f);
				Mathf.Max (damageTickTime, 0.1f);

				if (null == damageInfo) {
						damageInfo = GetComponent <DamageInfo> ();
				}


				// Instance fires one hit after damageStartTime, while OverTime repeats every
				// damageTickTime; e.g. a start of 0.1, a tick of 0.1 and an end of 2.0 give about
				// twenty hits.
				if (damageType == SplashDamageType.Instance) {
						Invoke ("SplashDamage", damageStartTime);
				} else {
						InvokeRepeating ("SplashDamage", damageStartTime, damageTickTime);
				}

				updateDamageTime = damageEndTime;
				Invoke ("Despawn", despawnTime);
		}
	
		void SplashDamage ()
		{
				GameObject[] playerList = GameObject.FindGameObjectsWithTag ("Enemy");

				int nTemp = 0;
				nTemp = damageInfo.damage;
				// Needs a DamageInfo on this object. The value before scaling is kept in nTemp and
				// written back after the loop.
				damageInfo.damage = (int)(damageInfo.damage * Global.PlayerInfo.fHurtRatio);
	
				foreach (GameObject dst in playerList) {
						if (!CheckPosition (dst)) {
								continue;
						}

						DamageInfo di = dst.GetComponent <DamageInfo> ();
						if (null == di) {
								continue;	
						}

						// The damage field is written again for each target from this bullet's
						// damage, scaled by the player's hurt ratio.
						damageInfo.damage = (int)(damage * Global.PlayerInfo.fHurtRatio);
						damageInfo.BPChargeRate = Global.PlayerInfo.GameInfo.AddShotChargeRate;
						di.OnDamage (damageInfo, dst.transform.position);
						Global.UtilFunction.ReceiveDamageBossHPBar (damageInfo.damage, dst);
				}

				damageInfo.damage = nTemp;
		}

		bool CheckPosition (GameObject dst)
		{
				if (null == dst) {
						return false;	
				}

				switch (patern) {
				case SplashDamageCheckPatern.Circle: 
						return CheckCirlce (dst);
				case SplashDamageCheckPatern.Capsule: 
						return CheckCapsule (dst);
				case SplashDamageCheckPatern.Box: 
						return CheckBox (dst);			

				default:
						return false;	
				}

		}

		/// <summary>
		/// Treats the target as a disc whose radius is the child sphere's local radius, else the
		/// child box's full diagonal, else 0. The target is hit when the centre distance minus that
		/// radius is at most radius, e.g. 120 - 30 = 90 &lt;= 100.
		/// </summary>
		bool CheckCirlce (GameObject dst)
		{
				SphereCollider sph = dst.GetComponentInChildren <SphereCollider> ();
				float dstRadius = 0;
				if (null != sph) {
						dstRadius = sph.radius;
				}else {
						BoxCollider box = dst.GetComponentInChildren <BoxCollider> (); 
						if (box!= null) {
								dstRadius = box.size.magnitude;
						}
				}

				Vector3 dist = dst.transform.position - transform.position;

				if (dist.magnitude - dstRadius > radius) {
						return false;	
				}

				return true;
		}

		/// <summary>
		/// Tests a strip running along +z: the x offset must be below radius plus half the sphere
		/// radius, and the target must lie ahead in z, either within height or with its near edge
		/// within it. E.g. with radius 100, height 200 and sphere radius 40, a target 210 ahead
		/// fails the first test but passes the second, since 190 &lt; 200. With a box, the box
		/// diagonal alone is the x limit.
		/// </summary>
		bool CheckCapsule (GameObject dst)
		{
				SphereCollider sph = dst.GetComponentInChildren <SphereCollider> ();
				float dstRadius = radius; 
				Vector3 pos = transform.position; 
				Vector3 dstPos = dst.transform.position;

				Vector3 dist = dstPos - pos;
					
				if (null != sph) {
						dstRadius += sph.radius / 2.0f;	

						if (Mathf.Abs (dist.x) < dstRadius) {
								// 체크지점에 dst가 충돌체의 중심보다 뒤에있고 
								// 충돌체의 꼬리보다 앞에 있으면 쏠 수 있다. 
								if ((dstPos.z > pos.z && dstPos.z < pos.z + height)) {
										return true;
								} 
								// 충돌체의 중심과 꼬리가 dst의 절반위에 위치하면, 쏠 수 있다. 
								else if (dstPos.z > pos.z &&
										 (dstPos.z - (sph.radius / 2.0f) < pos.z + height)) {
										return true;
								}
						}
				} else {
						BoxCollider box = dst.GetComponentInChildren <BoxCollider> (); 
					
						if (null != box) {
								dstRadius = box.size.magnitude;

								if (Mathf.Abs (dist.x) < dstRadius) {
										// 체크지점에 dst가 충돌체의 중심보다 뒤에있고 
										// 충돌체의 꼬리보다 앞에 있으면 쏠 수 있다. 
										if (dstPos.z > pos.z && dstPos.z < pos.z + height) {
												return true;
										} else if (dstPos.z > pos.z) {
												if (dstPos.z - (box.size.z / 2.0f) < pos.z + height) {
														return true;	
												}
										}

								}
						} else {
								return false;
						}
				}
		
				return false;
		}

		/// <summary>
		/// Checks an axis-aligned x-z rectangle: x within plus or minus dstRadius, and z from
		/// dstRadius behind to height plus dstRadius ahead. A sphere adds its radius to radius,
		/// while a box replaces radius with its diagonal.
		/// </summary>
		bool CheckBox (GameObject dst)
		{
				SphereCollider sph = dst.GetComponentInChildren <SphereCollider> ();
				float dstRadius = radius;
				if (null != sph) {
						dstRadius += sph.radius;
				} else {
						BoxCollider box = dst.GetComponentInChildren <BoxCollider> (); 

						if (box != null) {
								dstRadius = box.size.magnitude;
						}
				}


				if ((dst.transform.position.x) < transform.position.x - dstRadius) {
						return false;	
				} else if ((dst.transform.position.x) > transform.position.x + dstRadius) {
						return false;	
				}

				if ((dst.transform.position.z) < transform.position.z - dstRadius) {
						return false;	
				} else if ((dst.transform.position.z) > transform.position.z + height + dstRadius) {
						return false;	
				}

				return true;
		}


		void Despawn ()
		{
				Global.PrefabMgr.EnemyDespawn (gameObject);
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (damageType == SplashDamageType.Instance) {
						return;
				}

				// Counts down from damageEndTime and cancels the ticks once it drops below zero. A
				// damageEndTime of zero or less skips the countdown, so the ticks keep running.
				if (updateDamageTime > 0) {
						updateDamageTime -= Time.deltaTime;
		
						if (updateDamageTime < 0) {
								CancelInvoke ("SplashDamage");
						}
				}
		}
}
