/*
 * Shows the player's hit points as six sprites named Life1 to Life6; Init finds the Player's
 * DamageInfo one frame later and Update redraws only when CurrentHp changes.
 */
using UnityEngine;
using System.Collections;

public class HPBar : MonoBehaviour {
    DamageInfo damageInfo;
    UISprite[] hpBarSprite = new UISprite[6];
    int	oldHp = 0;


    void Start () 
	{
        for (int i = 0; i < 6; i++)
        {
            hpBarSprite[i] = transform.FindChild(string.Format("Life{0}", i + 1)).GetComponent<UISprite>();
        }

        StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		yield return new WaitForEndOfFrame();

		GameObject Player = GameObject.FindWithTag("Player");
		if (null != Player)
		{
			damageInfo = Player.GetComponent<DamageInfo>();
		}
		else
		{
			Debug.LogError("Not found Player");
		}
	}

	void Update () 
	{
		if (damageInfo && damageInfo.CurrentHp != oldHp)
		{
			oldHp = damageInfo.CurrentHp;

            for (int i = 0; i < hpBarSprite.Length; ++i )
            {
                // Sprite i shows while i is below the HP: CurrentHp 4 lights sprites 0 to 3, and
                // HP above 6 lights all six.
                hpBarSprite[i].enabled = (i < damageInfo.CurrentHp);
            }
		}
	}
}
