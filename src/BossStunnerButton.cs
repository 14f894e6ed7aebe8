/*
 * Fires the boss stunner on click: it stuns every BossAttackBehavior under the spawner for the
 * store item's Value in milliseconds and deals its Damage with the player as source. It then
 * resets the gauge, counts the use and raises OnUseBossStunner.
 */
using UnityEngine;

public class BossStunnerButton : MonoBehaviour {

    public BossSpawner spawner;
	public BossStunGauge gauge;
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClick()
	{
		GameObject player = GameObject.FindWithTag("Player");
		
		PlayerBombInfo bombInfo = (player != null) ? player.GetComponent<PlayerBombInfo>() : null;
		
		// If the bomb gauge is not full, one bomb chance is spent, and with none left the click
		// does nothing; a full gauge is reset instead.
		if (player != null)
		{
			if(bombInfo.IsFull == false)
			{
				if(Global.PlayerInfo.GameInfo.BombChance > 0)
					Global.PlayerInfo.GameInfo.UsedPlayerBomb ++; 
				else
					return;
				
			}
			else
			{
				bombInfo.Reset();
			}
		}
		
		QDataStoreItem storeItemData = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem,  STOREITEM_VALUETYPE.BossStunner);
		
        if (null == player)
            return;

        var bosses = spawner.GetComponentsInChildren<BossAttackBehavior>();
		
		foreach(var boss in bosses)
		{
			// bossstunner
            BuffInfo buff = BuffInfo.AddBuff(boss.gameObject, BuffInfo.Buff_Type.Stun);
			// AddBuff returns an existing stun, so a repeat use renews its duration rather than
			// stacking a second one.
			buff.duration = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner).Value  * 0.001f;
        
			DamageInfo hp = boss.gameObject.GetComponent<DamageInfo>();
			hp.OnDamage(storeItemData.Damage,player);
		}
		
		gauge.CoolTime = 0;
		
		Global.PlayerInfo.GameInfo.UseBossStunner ++;
	   
	   if(null != Global.PlayerInfo.GameInfo.OnUseBossStunner)
		{
			Global.PlayerInfo.GameInfo.OnUseBossStunner();
		}
		
		Debug.Log("BossStunnerButton");
	}
}
