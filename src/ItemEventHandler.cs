/*
 * Runs the slow-time item. UseSlowItem starts a state machine that Update advances: SLOW_START
 * lowers Time.timeScale to MinTimeScale, SLOW_IN drains a five-step gauge, SLOW_OUT raises the
 * scale back to 1, and SLOW_END clears Slow_Active. Pause and death events save, restore or reset
 * the time scale around that cycle.
 */
using UnityEngine;

public class ItemEventHandler : MonoBehaviour {
	public GameObject Slow_Count;
	public GameObject Slow_Button;
	private bool Slow_Active;
	private float Slow_MaxCoolTime;
	private float Slow_CoolTime;
	private GameObject SlowItemsoundObj;
	private bool OnUseItem;
	private string SlowCountSpriteName = "TIMESLOW_INGAME_GAUGE";
	private UISlicedSprite SlowCountSprite;
	private UIFilledSprite SlowRemainSprite;

	private float ChangeCountSpriteTime;
	private float DecreaseCountValue;
	private int ChangeCountIndex;
	/// <summary>
	/// The floor of the slowdown; SlowInTime and SlowOutTime below set how fast the scale ramps
	/// into and out of it.
	/// </summary>
	private float MinTimeScale = 0.25f;
	
	private float PrevTimeScaleValue;

	private enum UseItemState
	{
		SLOW_NONE = 0,
		SLOW_START,
		SLOW_IN,
		SLOW_OUT,
		SLOW_END,
	};
	
	private UseItemState SlowState = UseItemState.SLOW_NONE;
	private UseItemState SlowNextState = UseItemState.SLOW_NONE;
	
	private float SlowInTime = 0.5f;
	private float SlowOutTime = 2.0f;
	
	private float SlowZoneTime = 5.0f;


	void Start () {
		CheckItemActive(STOREITEM_VALUETYPE.SlowTime,Slow_Button);
		SetSlowItem();
		Global.PlayerInfo.GameInfo.OnPause += SetTimeScaleValue;
        Global.PlayerInfo.GameInfo.OnPlayerPlay += OnPlayerPlay;
		Global.PlayerInfo.GameInfo.OnPlayerDied += OnPlayerDied;
	}  

    void OnPlayerPlay() {
    }

	void OnPlayerDied() {

		OnUseItem = false;

		// If a slow is running, its sound stops and time returns to full speed; SLOW_END then lets
		// the next Update end the item.
		if(Slow_Active == true)
		{
			if(SlowItemsoundObj != null)
			{
				Destroy(SlowItemsoundObj);
				SlowItemsoundObj = null;
			}
			
            Time.timeScale = 1.0f;
			Slow_Count.SetActiveRecursively(false);
			SlowState = UseItemState.SLOW_END;
		}
	}

	private void CheckItemActive(STOREITEM_VALUETYPE ItemType, GameObject ItemObject)
	{
	}

	void Update()
	{
		ActiveSlowItem();
	}

	private void SetSlowItem()
	{
		PrevTimeScaleValue = 0.0f;
		
		// The store cooldown is in milliseconds and is then cut by the parts percentage. For
		// example, 30000 ms gives 30 s, and a TimeShiftCoolTime of 20 leaves 24 s.
		Slow_MaxCoolTime = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime).Cooltime*0.001f;

		if (Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.InGamePartsInfo != null) {
			Slow_MaxCoolTime -= Slow_MaxCoolTime * (Global.PlayerInfo.GameInfo.InGamePartsInfo.TimeShiftCoolTime * 0.01f);
		}

		Slow_CoolTime = Slow_MaxCoolTime;
		SlowState = UseItemState.SLOW_NONE;
		Slow_Count.SetActiveRecursively(false);
		CheckItemActive(STOREITEM_VALUETYPE.SlowTime,Slow_Button);

        if(Global.PlayerInfo.GameInfo.UpdateActiveItem != null) {
            Global.PlayerInfo.GameInfo.UpdateActiveItem();
        }

	}

	private void SetSlowTimeCountUI()
	{
		SlowCountSprite = Global.UtilFunction.GetChild(Slow_Count,"SlowTimeCount").GetComponent<UISlicedSprite>();
		// Sprite names run from TIMESLOW_INGAME_GAUGE5 down to TIMESLOW_INGAME_GAUGE1 as the gauge
		// empties.
		SlowCountSprite.spriteName = SlowCountSpriteName+"5";

		SlowRemainSprite = Global.UtilFunction.GetChild(Slow_Count, "SlowRemainTime").GetComponent<UIFilledSprite>();
		SlowRemainSprite.fillAmount = 1;
		
		ChangeCountIndex = 5;
		DecreaseCountValue = 0.2f;
		// Thresholds start at 0.8 and fall by 0.2, so the sprite changes once per fifth of the
		// gauge.
		ChangeCountSpriteTime = 1.0f - DecreaseCountValue;
		Slow_Count.SetActiveRecursively(true);
	}

	private void UpdateSlowTimeCountUI()
	{
		// Fill drops each frame by smoothDeltaTime / (SlowZoneTime * MinTimeScale), which is
		// smoothDeltaTime / 1.25. It is clamped at the next threshold so the equality test below
		// can hit it exactly. At a time scale of 0.25, the gauge lasts about 5 real seconds.
		SlowRemainSprite.fillAmount = Mathf.Max(ChangeCountSpriteTime, (SlowRemainSprite.fillAmount - (Time.smoothDeltaTime/(SlowZoneTime*MinTimeScale))) );
		
		if(SlowRemainSprite.fillAmount == ChangeCountSpriteTime)
		{
			ChangeCountIndex--;
			ChangeCountSpriteTime -= DecreaseCountValue;

			// Reaching the fifth threshold hides the gauge and starts the ramp back to normal
			// speed.
			if(ChangeCountIndex == 0)
			{
				Slow_Count.SetActiveRecursively(false);
				SlowState = UseItemState.SLOW_OUT;
			}
			else
			{
				SlowCountSprite.spriteName = SlowCountSpriteName+ChangeCountIndex.ToString();
			}
		}
	}

	public void UseSlowItem()
    {
		GameObject player = GameObject.FindWithTag("Player");
		PlayerBombInfo bombInfo = player.GetComponent<PlayerBombInfo>();
		if (player != null) {
		}

		if (null != player) {
			DamageInfo damageInfo = player.GetComponent<DamageInfo>();
			if (null != damageInfo) {
				// A player with no HP left cannot trigger the item.
				if (damageInfo.CurrentHp <= 0) {
					return;
				}
			}
		}
        
		// A second use while a slow is running is ignored.
		if(Slow_Active == false)
		{
			Slow_CoolTime = 0.0f;
			Slow_Active = true;
			SlowState = UseItemState.SLOW_START;
			if (Global.PrefabMgr.preloader.TimeShiftSound != null) {
				SlowItemsoundObj = QSoundMgr.Get.Play(Global.PrefabMgr.preloader.TimeShiftSound,false);
			}

            GameObject go = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.SlowItemEffect.transform);
            if (null != go) {
                go.transform.position = new Vector3(0, 0, 350);
            }

			SetSlowTimeCountUI();
			if (Global.PlayerInfo.GameInfo != null) {
                if (Global.PlayerInfo.GameInfo.OnUseSlowTime != null) {
                    Global.PlayerInfo.GameInfo.OnUseSlowTime();
                }

                if (Global.PlayerInfo.GameInfo.UpdateActiveItem != null)
                {
                    Global.PlayerInfo.GameInfo.UpdateActiveItem();
                }
			}
		}
    }

	private void SetTimeScaleValue(bool IsPause)
	{
		// During a slow, the current scale is saved on pause and put back on resume. A stored 0
		// means nothing was saved, and the slot is cleared after each resume.
		if(IsPause == true)
		{
			
			if(Slow_Active == true)
			{
				PrevTimeScaleValue = Time.timeScale;
			}
		}
		else
		{
			if(Slow_Active == true)
			{
				if(PrevTimeScaleValue != 0.0f)
				{
					Time.timeScale = PrevTimeScaleValue;
				}
				
				PrevTimeScaleValue = 0.0f;
			}
		}
	}

	private void ActiveSlowItem()
	{
		if(Slow_Active == true)
		{
			switch(SlowState)
			{
			case UseItemState.SLOW_NONE : break;
			case UseItemState.SLOW_START :
				// The ramp is skipped while the time scale is 0, so it does not move the scale off
				// 0.
				if (Time.timeScale == 0) {
					return;
				}
				// Each frame lowers the scale by smoothDeltaTime / SlowInTime, for example 0.04
				// for a 0.02 step. It is clamped at MinTimeScale so the equality check can fire.
				Time.timeScale = Mathf.Max(MinTimeScale, Time.timeScale - (Time.smoothDeltaTime/SlowInTime));
				
				if(Time.timeScale == MinTimeScale)
				{
					SlowState = UseItemState.SLOW_IN;
				}
				break;

			case UseItemState.SLOW_IN :
				UpdateSlowTimeCountUI();
				break;

			case UseItemState.SLOW_OUT :
				if (Time.timeScale == 0) {
					return;
				}
				// The way back is slower at smoothDeltaTime / SlowOutTime, for example 0.01 per
				// 0.02 step, and is clamped at 1.
				Time.timeScale = Mathf.Min(1, (Time.timeScale + (Time.smoothDeltaTime/SlowOutTime)));

				if(Time.timeScale == 1)
				{
					SlowState = UseItemState.SLOW_END;
				}
				break;   

			case UseItemState.SLOW_END :
				// Setting Slow_Active to false stops further state updates until the next
				// UseSlowItem.
				EndItem();
				SlowState = UseItemState.SLOW_NONE;
				break;
			}
		}
	}

	private void ChangeState()
	{
		SlowState = SlowNextState;
	}

	private void EndItem()
	{
		Slow_Active = false;
	}
}
