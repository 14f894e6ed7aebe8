/*
 * Drives the boss stunner cooldown gauge. The cooldown length comes from store item data in
 * milliseconds, is reduced by a parts percentage, and is recomputed at Start and each time game
 * info raises OnPlayerPlay. Update advances CoolTime and shows the button when charged or the
 * slider while charging, but only while a non-hell-mode boss is in its war state; the stunner
 * button sets CoolTime back to zero.
 */
using UnityEngine;

public class BossStunGauge : MonoBehaviour
{
	public float CoolTime ;
	public GameObject stunnerButton;
    public BossSpawner spawner;
	public UISlider slider; 
	
	private float dataTime;

	// Use this for initialization
	void Start () {
		SetBossStunnerCoolTime();
		
		if(Global.PlayerInfo.GameInfo != null)
			Global.PlayerInfo.GameInfo.OnPlayerPlay += SetBossStunnerCoolTime;
	}

	void OnDestroy () {
		// Unsubscribes so the event no longer reaches a destroyed gauge.
		if(Global.PlayerInfo.GameInfo != null)
			Global.PlayerInfo.GameInfo.OnPlayerPlay -= SetBossStunnerCoolTime;
	}
	
	void SetBossStunnerCoolTime()
	{
		// Example: Cooltime 30000 becomes 30 s; with BossStunnerCoolTime 20 the next line leaves
		// 30 - 6 = 24 s.
		dataTime  = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem,  STOREITEM_VALUETYPE.BossStunner).Cooltime * 0.001f;
		
		if(Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.InGamePartsInfo != null)
		{
			dataTime -= (dataTime * (Global.PlayerInfo.GameInfo.InGamePartsInfo.BossStunnerCoolTime * 0.01f)) ;
			// Starting CoolTime at the full length makes the gauge charged right away.
			CoolTime = dataTime;
			if((Global.PlayerInfo.GameInfo.BossStunChance > 0) && (false == transform.parent.gameObject.active) && IsAppearBoss())
			{
				transform.parent.gameObject.SetActiveRecursively(true);
				stunnerButton.SetActiveRecursively(true);
				slider.gameObject.SetActiveRecursively(false);
			}
		}
	}

	bool IsAppearBoss()
    {
		if(null != spawner)
		{
			bool isActive = false;
			var bosses = spawner.GetComponentsInChildren<BossAttackBehavior>();
			if(null != bosses)
			{
				foreach(var boss in bosses)
				{
					// Overwritten each pass until a boss in its war state is found.
					isActive = boss.IsBoss;
					if(isActive)
					{
						isActive = boss.IsBossWarState();
						if(Global.UtilFunction.IsHellModeBoss(boss.gameObject))
							isActive = false;
						if(isActive)
							break;
					}
				}
			}
			return isActive;
		}
		return false;
    }
	// Update is called once per frame
	void Update () {
		CoolTime += Time.smoothDeltaTime;
		// Fill is clamped to 1 once CoolTime passes dataTime.
		slider.sliderValue = Mathf.Min(CoolTime, dataTime) / dataTime ;
		
		if(null != spawner)
		{
            stunnerButton.SetActiveRecursively(dataTime < CoolTime && IsAppearBoss());
            slider.gameObject.SetActiveRecursively(CoolTime < dataTime && IsAppearBoss());
		}
	}
	
	public void RunningOut()
	{
		stunnerButton.SetActiveRecursively(false);
		slider.gameObject.SetActiveRecursively(false);
	}

}
