/*
 * Hits every Enemy-tagged object except boss parts with a fixed 5000 damage, several times in a
 * row. When the target has a boss health bar, the hit is also passed to that bar. After the last
 * hit the object destroys itself.
 */
using UnityEngine;

public class PlayerBombBehavior : MonoBehaviour 
{
	DamageInfo bombDamage;

	int nHurtIndex = 0;
	int nHurtCount = 10;

	int nBombBaseDmg = 5000;

	// Use this for initialization
	void Start () 
	{
		// The first call comes at 0.1 s and then every 0.2 s. With nHurtCount at 10, hits land
		// from 0.1 to 1.9 s, and the eleventh call, near 2.1 s, stops the repeat and destroys the
		// object.
		InvokeRepeating("OnBombDamageProcess", 0.1f, 0.2f);
		bombDamage = gameObject.GetComponentInChildren<DamageInfo>();
		nHurtIndex = 0;
	}
	
	void OnBombDamageProcess () 
	{
		nHurtIndex = nHurtIndex + 1;
		if(nHurtIndex > nHurtCount)
		{
			CancelInvoke("OnBombDamageProcess");
			MonoBehaviour.Destroy(gameObject);
			return;
		}

		GameObject[] aStart = GameObject.FindGameObjectsWithTag("Enemy");
		for(int nLoop = 0; aStart.Length > nLoop; ++nLoop)
		{
			GameObject target = aStart[nLoop];
			BossPartDamageHandler pHandleBoss = target.GetComponent<BossPartDamageHandler>();//- BOSS 파츠가 여러개일수 있어서 제외함...
			if(pHandleBoss != null)
			{
				continue;
			}
			DamageInfo dmg = target.GetComponent<DamageInfo>();
			if(dmg != null)
			{
				// bombDamage is the one found in Start, and its object is passed as the damage
				// source.
				dmg.OnDamage(nBombBaseDmg, bombDamage.gameObject);
				BossAttackBehavior bossAtk = target.GetComponent<BossAttackBehavior>();
				if(bossAtk != null)
				{
					if(bossAtk.BossHpBar != null)
					{
						bossAtk.BossHpBar.ReceiveDamage(nBombBaseDmg, true);
					}
				}
			}
		}

	}
}
