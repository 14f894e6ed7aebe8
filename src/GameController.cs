/*
 * Prepares the shared Global.PlayerInfo.GameInfo for a play session and reacts to its events.
 * Awake creates or resets per-run counters, copies the inspector tuning values and sets up parts
 * dropping. In warp mode it also restores score, combo, boss kills and stage from the saved
 * continue info. Start, which Unity runs after Awake, sets the magnet range and, in warp mode,
 * moves the boss and enemy spawners to their saved indexes. OnPlayerPlay and OnBossDestroy are
 * attached to GameInfo in Awake and update buffs and kill counters during play.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    // 1.5 배. 자석 값 변경시 수정
    public float defaultMagneticRange = 60;
    /// <summary>
    /// This value is replaced in Start by the MagneticRange store item value, and it reaches the
    /// player only through OnPlayerPlay.
    /// </summary>
    public float activeMagneticRange = 150;

	public float defaultBPChargeRate = 0.3f;
	public float subBPChargeRate = 0.3f;
	public float addshotBPChargeRate = 0.3f;

	// 파츠 드롭률
    public int SilverDropRateWhenBomb = 30;
    public int GoldDropRateWhenBossDestroy = 30;

    private float testWiperDestroyTime = 1.3f;
    private float testWiperSpeed = 3;

    void Awake()
    {
        Resources.UnloadUnusedAssets();
        Debug.Log("GameControllerAwake");

		Global.FlyDistance = 0;

		// An existing GameInfo is reused across scenes except in the tutorial scene; the lines
		// below reset the per-run fields in both cases.
		if (Global.PlayerInfo.GameInfo == null)
		{
			Global.PlayerInfo.GameInfo = GameInfoFactory.Create();

		}
		else if ( Application.loadedLevelName == "TutorialGameScene")
		{
			// 튜토리얼은 매번 초기화 필요
			Global.PlayerInfo.GameInfo = GameInfoFactory.Create();
		}
        Global.PlayerInfo.GameInfo.UsedMainShip.Clear();
        Global.PlayerInfo.GameInfo.UsedPlayerBomb = 0;

		Global.PlayerInfo.GameInfo.DefaultBPChargeRate = this.defaultBPChargeRate;
        Global.PlayerInfo.GameInfo.SubBPChargeRate = subBPChargeRate;
        Global.PlayerInfo.GameInfo.AddShotChargeRate = addshotBPChargeRate;

        Global.PlayerInfo.GameInfo.SilverDropRateWhenBomb = SilverDropRateWhenBomb;
        Global.PlayerInfo.GameInfo.GoldDropRateWhenBossDestroy = GoldDropRateWhenBossDestroy;
        
        // The boss callback is assigned, replacing any earlier one, while the play callback is
        // added to the event.
        Global.PlayerInfo.GameInfo.OnBossDestoryed = OnBossDestroy;

        Global.PlayerInfo.GameInfo.OnPlayerPlay += OnPlayerPlay;

        
        Global.PlayerInfo.GameInfo.InGamePartsInfo = new InGamePartsInfo();

		Global.PlayerInfo.GameInfo.PartsDropMgr = new PartsDropMgr();
        if (Global.PlayerInfo.GameInfo.PartsDropMgr != null)
        {
            // Only command mode passes the gunner drop list; every other mode passes null.
            if (SetupDataInfo.Get.ModeLevel == (int)EGameMode.CommandMode)
            {
                Global.PlayerInfo.GameInfo.PartsDropMgr.SetDropPartsList(Global.PlayerInfo.GameInfo.PartsDropList, Global.PlayerInfo.GameInfo.GunnerDropList);
            }
            else
            {
                Global.PlayerInfo.GameInfo.PartsDropMgr.SetDropPartsList(Global.PlayerInfo.GameInfo.PartsDropList, null);
            }
        }

		// 워프이거나, 거점탈환인 경우.
		if ( Global.PlayerInfo.warpMode)
		{
			// The saved combo count seeds shootingDown, Combo and MaxCombo alike.
			Global.PlayerInfo.GameInfo.CurrentScore = Global.PlayerInfo.playerBestContinueInfo.score.GetSafty();
			Global.PlayerInfo.GameInfo.shootingDown.Set( Global.PlayerInfo.playerBestContinueInfo.combo.GetSafty());
			Global.PlayerInfo.GameInfo.Combo = Global.PlayerInfo.playerBestContinueInfo.combo.GetSafty();
			Global.PlayerInfo.GameInfo.MaxCombo = Global.PlayerInfo.playerBestContinueInfo.combo.GetSafty();
			Global.PlayerInfo.GameInfo.BossKill = Global.PlayerInfo.playerBestContinueInfo.bossDestroyCount.GetSafty();
			SpawnEnemyMgr.Get.SpawnstageLeveling.SetAllClearStageIndex(Global.PlayerInfo.playerBestContinueInfo.stageLevel.GetSafty());
		}
	

		if(IsPlaneTutorialGamePlay())
		{
			Global.PlayerInfo.IsGamePlayLobbyTutorial = true;
		}
	}

	private bool IsPlaneTutorialGamePlay()
	{
		// True only in the main game scene while the lobby tutorial is on and its gameplay part
		// has not yet been flagged. Awake sets that flag, so a later check on the same PlayerInfo
		// returns false.
		if(Application.loadedLevelName == "MainGameScene" &&
			Global.PlayerInfo.IsLobbyTutorial == true &&
			Global.PlayerInfo.IsGamePlayLobbyTutorial == false
		  )
		{
			return true;
		}

		return false;
	}



	void Start () 
    {
        activeMagneticRange = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange).Value;

        // Clears both fast-bullet entries in the shared variable tables at the start of each
        // session.
        Global.Variables<int>()["FastBulletCommander"] = 0;
        Global.Variables<float>()["FastBullet"] = 0;

        // Every session starts at the default range; OnPlayerPlay may raise it.
        Global.PlayerInfo.GameInfo.MagneticRange = defaultMagneticRange;


		if ( Global.PlayerInfo.warpMode)
		{
			GameObject slave = GameObject.Find( "BossSpawner");
			if ( slave != null)
			{
				BossSpawner bs = slave.GetComponent<BossSpawner>();
				if ( bs != null)
				{
					// Needs a scene object named BossSpawner with that component; without either,
					// the boss index is not restored.
					bs.set_next_index(Global.PlayerInfo.playerBestContinueInfo.bossIndex.GetSafty());
				}
			}

			SpawnEnemyMgr.Get.SetAppearDataforIndex( Global.PlayerInfo.playerBestContinueInfo.enemyIndex.GetSafty());
			SpawnEnemyMgr.Get.CheckStageAppearEnemy();
		}
    }

    private void OnPlayerPlay()
    {
        // Records the ship type each time the player starts playing; Awake clears this list once
        // per session.
        Global.PlayerInfo.GameInfo.UsedMainShip.Add(Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.PlaneType);


        GameObject player = GameObject.FindGameObjectWithTag("Player");

		//stser를 한 경우에만 buff추가
        if (Global.PlayerInfo.GameInfo.SaveShieldChance > 0)
        {
            BuffInfo.AddBuff(player, BuffInfo.Buff_Type.CrisisManagement);
        }

        // Either an active magnet item or a VIP level of 2 or more grants the Magnetic buff and
        // the larger range.
        if (Global.PlayerInfo.GameInfo.IsActive(STOREITEM_VALUETYPE.MagneticRange) || Global.PlayerInfo.vipLevel >= 2)
        {
            BuffInfo.AddBuff(player, BuffInfo.Buff_Type.Magnetic);
            Global.PlayerInfo.GameInfo.MagneticRange = activeMagneticRange;
        }
    }

    /// <summary>
    /// Ignores objects that lack a BossAttackBehavior or its BossAbility.
    /// </summary>
    private void OnBossDestroy( GameObject boss)
    {
        BossAttackBehavior bab = boss.GetComponent<BossAttackBehavior>();

        if (bab == null)
        {
            return;
        }

        if(bab.BossAbility == null)
        {
            return;
        }

        // The today and season checks are independent, so one kill can count for both.
        if (Global.PlayerInfo.TodayBoss == bab.BossAbility.BossName)
        {
            Global.PlayerInfo.GameInfo.TodayBossKill += 1;
        }

        if (Global.PlayerInfo.SeasonBoss == bab.BossAbility.BossName)
        {
            Global.PlayerInfo.GameInfo.SeasonBossKill += 1;
        }

        // Full bosses add to both boss counters; any other ability counts as a middle boss.
        if (bab.BossAbility.IsBoss)
        {
		    Global.PlayerInfo.GameInfo.BossKill += 1;
            Global.PlayerInfo.GameInfo.InGamebosskill += 1;
        }
        else
        {
            Global.PlayerInfo.GameInfo.MiddleBossKill += 1;
        }
    }
}
