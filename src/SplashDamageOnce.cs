/*
 * One-shot explosion. SetInfo sizes the trigger sphere, and Enemy-tagged colliders that enter it
 * are damaged through their own or their root's DamageInfo. After 0.05 s the sphere is disabled
 * and the object is destroyed half a second later.
 */
using UnityEngine;

public class SplashDamageOnce : MonoBehaviour
{
		DamageInfo damageInfo;
		SphereCollider sphereCollider;

		public float BPChargeRate;
		public float radius = 100.0f;
		public int damage = 30;
		float updateTime;

		// Use this for initialization
		void Start ()
		{
				damageInfo = GetComponent <DamageInfo> ();
		}


		// Update is called once per frame
		void Update ()
		{
				updateTime += Time.deltaTime;

				if (updateTime > 0.05f) {
						if (sphereCollider != null) {
								sphereCollider.enabled = false;	
						}

						Destroy (gameObject, 0.5f);
				}
		}

		public void SetInfo (int inDamage, float inRadius)
		{
				damage = inDamage;
				radius = inRadius;
				sphereCollider = GetComponent <SphereCollider> ();

				if (sphereCollider != null) {
						sphereCollider.radius = this.radius;	
				}			
		}


		void OnTriggerEnter (Collider other)
		{
				// Without a DamageInfo on this object, triggers do nothing.
				if (damageInfo == null) {
						return;	
				}
		
				if (other.gameObject.tag == "Enemy") {
						DamageProcess (other.gameObject);
				}
		}

		void DamageProcess (GameObject obj)
		{
				DamageInfo di = obj.GetComponent <DamageInfo> ();
				if (di == null) {
						di = obj.transform.root.GetComponent <DamageInfo> ();
						if (di == null) {
								return;	
						}
				}
		
				damageInfo.damage = damage;
				damageInfo.BPChargeRate = BPChargeRate;
				int nTempDamage = 0;
				nTempDamage = damageInfo.damage;
				// The target takes damage scaled by fHurtRatio, but the boss HP bar gets the
				// unscaled value, and the base is zeroed afterwards; e.g. 30 at a ratio of 1.5
				// hits for 45 and reports 30.
				damageInfo.damage = (int)(damageInfo.damage * Global.PlayerInfo.fHurtRatio);
				di.OnDamage (damageInfo, obj.transform.position);
				damageInfo.damage = nTempDamage;
				Global.UtilFunction.ReceiveDamageBossHPBar (damageInfo.damage, obj);
				damageInfo.damage = 0;
		}


}
