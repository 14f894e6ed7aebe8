/*
 * Keeps the state of one game run: score, kills, combos, boss counts, item flags and use counters,
 * chosen ships, continue snapshots and collected parts, with many counters held in SafeInt,
 * SafeInt64, SafeFloat or SafeBoolean fields behind properties. Several setters have side effects:
 * CurrentScore raises HighScore, each nonzero Kill assignment advances Combo and MaxCombo, the
 * ship index setters look ships up in Global.PlayerInfo.Inventory, and IsStreamMode toggles the
 * player's colliders. Item chances are worked out on each read from store data and inventory
 * quantities, minus the use counters. MakeFinishWarpRequest gathers these values, the totals from
 * CalculateTotalScore and CalculateTotalCore, and a fresh continue snapshot into one
 * REQ_FINISH_V31. The constructor sets CurrentMainShipIdx, which runs an inventory lookup, so
 * Global.PlayerInfo.Inventory must exist when a GameInfo is built.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class GameInfo {
    public string StartCode { get; set; }

    private SafeBoolean enemyShotBullet = new SafeBoolean();
    public bool EnemyShotBullet {
        get {
            // Reads as true when the wrapper reports IsHacked, and otherwise only when Get()
            // returns 1. IsStreamMode sets it to the opposite of stream mode, and the constructor
            // starts it at true.
            return (enemyShotBullet.IsHacked == true) ? true : (enemyShotBullet.Get() == 1) ? true : false;
        }
        set {
            enemyShotBullet.Set(value);
        }
    }

    private SafeBoolean _streamModeValue = new SafeBoolean();
    private bool _streamMode {
        get {
            // Unlike EnemyShotBullet, an IsHacked wrapper only logs an error here, and the
            // GetSafty() reading is still returned.
            if( true == _streamModeValue.IsHacked ){
                Debug.LogError( "Hacked" );
            }
            return (_streamModeValue.GetSafty() == 1) ? true : false;
        }
        set {
            _streamModeValue.Set(value);
        }
    }
    public bool IsStreamMode {
        get {
            return _streamMode;
        }
        set {
            // The flag is stored first so that the next line reads the new value, which makes
            // EnemyShotBullet false in stream mode. The scene steps after it return early if the
            // Player object, its PlayerBehavior or the stream collider object is missing. In that
            // case the flag stays set but the colliders are left as they were.
            _streamMode = value;
            EnemyShotBullet = !_streamMode;
            GameObject player = GameObject.FindWithTag( "Player" );
            if( null == player ){
                return;
            }
            PlayerBehavior player_behavior = player.GetComponent<PlayerBehavior>();
            if( null == player_behavior ){
                return;
            }
            {
                // In stream mode the player's BoxCollider is disabled and the stream-mode collider
                // object is activated with all its children. Leaving stream mode reverses both.
                BoxCollider bc = player.GetComponent<BoxCollider>();
                if( bc != null ){
                    bc.enabled = (_streamMode == true) ? false : true;
                }
            }
            GameObject stream_collider = player_behavior.GetStreamModeColiderObject();
            if( null == stream_collider ){
                return;
            }
            stream_collider.SetActiveRecursively( _streamMode );
        }
    }
    
    private SafeInt64 levelbonusScore = new SafeInt64();
    public long LevelBonusScore
    {
        get { return levelbonusScore.Get(); }
        set { levelbonusScore.Set(value); }
    }

    private SafeFloat levelbonusCore = new SafeFloat();
    public float LevelBonusCore
    {
        get { return levelbonusCore.Get(); }
        set { levelbonusCore.Set(value); }
    }
    
    private SafeInt64 currentScore = new SafeInt64();
    public long CurrentScore
    {
        get { return currentScore.Get(); }
        set { currentScore.Set(value); 
            // After each assignment HighScore is at least CurrentScore. For example, HighScore 900
            // and a new score of 1200 make both 1200, while a lower score leaves HighScore
            // untouched.
            if (HighScore < CurrentScore)
                HighScore = CurrentScore;
        }
    }

    private SafeInt64 highscore = new SafeInt64();
    public long HighScore
    {
        get { return highscore.Get(); }
        set {
            highscore.Set(value); }
    }
    
    private SafeInt takecore = new SafeInt();
    public int TakeCore
    {
        get { return takecore.Get(); }
        set { takecore.Set(value); }
    }
    
    internal SafeInt shootingDown = new SafeInt();

    public int Kill {
        get {
            return shootingDown.Get();
        }
        // Any nonzero assignment counts as one more combo step, whatever the difference. Going
        // from 4 to 5 takes Combo from 2 to 3 and MaxCombo to max(old MaxCombo, 3). Assigning 0,
        // as the constructor does, stores the count and returns before the combo is touched.
        // MaxCombo is forced to 0 when the combo wrapper reports IsHacked.
        set {
            shootingDown.Set( value );
            
            if(Kill==0)
                return;

            Combo++;

            MaxCombo = combo.IsHacked == true ? 0 : Mathf.Max(MaxCombo, Combo);
        }
    }

    private SafeInt combo = new SafeInt();
    public int Combo
    {
        get { return combo.Get(); }
        set { combo.Set(value); }
    }

    private SafeInt maxcombo = new SafeInt();
    public int MaxCombo
    {
        get { return maxcombo.Get(); }
        set { maxcombo.Set(value); }
    }

    private SafeInt bosskill = new SafeInt();
    public int BossKill
    {
        get { return bosskill.Get(); }
        set { bosskill.Set(value); }
    }

    private SafeInt middlebosskill = new SafeInt();
    public int MiddleBossKill
    {
        get { return middlebosskill.Get(); }
        set { middlebosskill.Set(value); }
    }





    /// <summary>
    /// Sent as boss_kill in the finish request for every mode except hell.
    /// </summary>
    private SafeInt inGamebosskill = new SafeInt();
    public int InGamebosskill
    {
        get { return inGamebosskill.Get(); }
        set { inGamebosskill.Set(value); }
    }

    public float GameTime { get; set; }
    

    //아이템 사용체크
    Dictionary<STOREITEM_VALUETYPE, SafeBoolean> activeStoreItems = new Dictionary<STOREITEM_VALUETYPE,SafeBoolean>();
    /// <summary>
    /// Each store and loot item type maps to an on/off flag. IsActive indexes these maps directly,
    /// so a missing type throws KeyNotFoundException. The constructor seeds every enum value with
    /// false so that every lookup finds an entry. ActiveItem adds an entry on first use and
    /// overwrites it after that.
    /// </summary>
    Dictionary<LootItemType, SafeBoolean> activeInGameItems = new Dictionary<LootItemType, SafeBoolean>();
    public bool IsActive(STOREITEM_VALUETYPE valueType) {
        return (activeStoreItems[valueType].GetSafty() == 1) ? true : false;
    }

    public void ActiveItem(STOREITEM_VALUETYPE valueType, bool active)
    {
        if (!activeStoreItems.ContainsKey(valueType))
        {
            activeStoreItems.Add(valueType, new SafeBoolean());
        }
        activeStoreItems[valueType].Set(active);
    }
    public bool IsActive(LootItemType itemType)
    {
        return (activeInGameItems[itemType].GetSafty() == 1) ? true : false;
    }
    public void ActiveItem(LootItemType lootItemType, bool active)
    {
        if (!activeInGameItems.ContainsKey(lootItemType))
        {
            activeInGameItems.Add(lootItemType, new SafeBoolean());
        }
        activeInGameItems[lootItemType].Set(active);
    }

    private int currentMainShipIdx;
    public int CurrentMainShipIdx
    {
        get { return currentMainShipIdx; }
        set { 
            // The index is stored even when the lookup fails. In that case CurrentMainShip becomes
            // null; otherwise it holds a new MainShipInfo built from the ship the inventory found.
            currentMainShipIdx = value;

            MainShipInfo temp = Global.PlayerInfo.Inventory.FindMainShip(currentMainShipIdx);
            if (temp != null)
            {
                CurrentMainShip = new MainShipInfo(temp);
            }
            else {
                CurrentMainShip = null;
            }
        }
    }
    public MainShipInfo CurrentMainShip { get; set; }
    public int NextWeaponId
    {
        // CurrentMainShip must be set; this returns the NextUpgrade value recorded on the equipped
        // weapon's detail.
        get { return CurrentMainShip.Weapon.Detail.NextUpgrade; }
    }
    public int PrevWeaponId
    {
        get {
            // Looks up upgrade data for the ship's plane one parts level below the weapon's
            // current level, and returns that row's PartsID or 0 when there is none. For example,
            // a weapon at PartsLevel 3 looks up level 2.
            QDataUpGradeWeapon partLevelData = QGameDataMgr.Get.FindUpgradeWeaponData(CurrentMainShip.Detail.PlaneID, CurrentMainShip.Weapon.Detail.PartsLevel - 1);

            if(partLevelData != null)
                return partLevelData.PartsID;

            return 0;
        }
    }
    public SubShipInfo CurrentSubShip { get;  private set; }
    private int currentSubShipIdx;
    public int CurrentSubShipIdx
    {
        get { return currentSubShipIdx; }
        set { 
            currentSubShipIdx = value;
            // Unlike the main ship, the result of FindSubShip is assigned as returned, with no
            // MainShipInfo-style wrapping.
            CurrentSubShip = Global.PlayerInfo.Inventory.FindSubShip(currentSubShipIdx);
        }
    }

    private float _MagneticRange;
    public float MagneticRange
    {
        get
        {
            // The base range is scaled by the parts bonus, read as a percentage. Base 2 with
            // InGamePartsInfo.MagneticRange 50 gives 2 + 2 × 0.5 = 3. Without InGamePartsInfo the
            // base value is returned unchanged.
            float _AdvantageMagneticRate = 0.0f;
            if (InGamePartsInfo != null)
                _AdvantageMagneticRate = InGamePartsInfo.MagneticRange * 0.01f;
                
            return  _MagneticRange + _MagneticRange * _AdvantageMagneticRate;
        }
        set
        {
            _MagneticRange = value;
        }
    }

    public int GoldDropRateWhenBossDestroy = 0;
    public int SilverDropRateWhenBomb = 0;

    public float DefaultBPChargeRate = 0.0f;
    public float SubBPChargeRate = 0.0f; //버튼누를때 올라가는 치지량
    public float AddShotChargeRate = 0.0f; //연사시 올라가는 치지량

    /// <summary>
    /// Hooks for other game code. An unassigned delegate field is null, so callers must check for
    /// null before invoking. The typed ones pass a GameObject, an int or a bool to subscribers.
    /// </summary>
    public System.Action OnTakeItem;
    public System.Action OnTakeParts;
    public System.Action OnUseBomb;
    public System.Action OnUseSlowTime;
    public System.Action OnUseBossStunner;
    public System.Action OnBeginRiskShot;
    public System.Action OnDelayTime;
    public System.Action<GameObject> OnEnemyDestroyed;
    public System.Action<GameObject> OnBossDestoryed;
    public System.Action OnPlayerDamaged;
    public System.Action OnPlayerDied;
    public System.Action OnPlayerPlay;
    public System.Action OnContinueGame;
    public System.Action OnGameOver;
    public System.Action OnGameClear;
    public System.Action<int> OnBossAppeared;
    public System.Action OnBossDisappeared;
    public System.Action OnBombFullCharge;
    public System.Action OnBombEmpty;
    public System.Action OnBombDisable;
    public System.Action OnEndBossStun;
    public System.Action OnEndHyperBooster;
    public System.Action<bool> OnPause;
    public System.Action<bool> OnPauseNoUI;
    public System.Action UpdateActiveItem;
    public System.Action<bool> UseActiveItem;
    public System.Action OnFightTutorialActive;
    public System.Action OnSmallBossBegin;
    public System.Action OnSmallBossFinish;
    public System.Action OnFinalBossBegin;
    public System.Action OnFirstSafeShield;
    public System.Action OnRebirth;
    public System.Action<int> OnShowStageTalk;
    public System.Action<int> OnShowStageUseBomb;
    public System.Action OnShowStageChangePlane;
    public System.Action BuyDaZhaoInGame;
    public System.Action BuyNormalBomeInGame;
    public System.Action BuyFuHuoYuanJiInGame;
    public System.Action BuyFuHuoNextPlaneInGame;

    public GameInfo.Result GameResult;

    public bool IsWinPass;
    public float fLastHP;
    public float fLastMaxHP;

    private SafeInt usebosssutnner = new SafeInt();
    public int UseBossStunner
    {
        get { return usebosssutnner.Get(); }
        set { usebosssutnner.Set(value); }
    }

    public int BossStunChance
    {
        get
        {
            // Owned BossStunner quantity minus UseBossStunner, or 0 when the store data or
            // inventory entry is missing. Unlike BombChance it is not clamped, so 2 owned and 3
            // used gives -1.
            QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner);
            if (data == null)
                return 0;

            ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
            if (info == null)
                return 0;

            return info.Quantity - UseBossStunner;
        }
    }
    private List<MAIN_PLANE_TYPE> usedMainShip = new List<MAIN_PLANE_TYPE>();
    /// <summary>
    /// ContinueCount, the plane bonus percentages and the finish request's flight string are all
    /// derived from this list. An entry that appears twice counts twice in each of them.
    /// </summary>
    public List<MAIN_PLANE_TYPE> UsedMainShip { get { return usedMainShip; } set { usedMainShip = value; } }

    public bool CanTakeItems { get; set; }
    
    public bool CanUseBomb { get; set; }
    private int continue_max = 1;
    public int ContinueMax
    {
        // Continues are capped both by continue_max and by one fewer than the available main
        // ships. For example, 3 available ships and continue_max 1 give min(2, 1) = 1, and a
        // single ship gives 0.
        get { return System.Math.Min(Global.PlayerInfo.Inventory.AvalidMainShipCount - 1, continue_max); }
        set { continue_max = value; }
    }
    
    public int ContinueChance
    {
        // For example, ContinueMax 1 and two ships used give 1 − 1 = 0 continues left.
        get { return ContinueMax - ContinueCount; }
    }
    public int ContinueCount
    {
        // The first ship used does not count as a continue, so one ship gives 0 and three give 2.
        // An empty list also gives 0 through the Max.
        get { return System.Math.Max(0, UsedMainShip.Count - 1); }
    }
    private SafeInt usedplayerbomb = new SafeInt();
    public int UsedPlayerBomb
    {
        get { return usedplayerbomb.Get(); }
        set { usedplayerbomb.Set(value); }
    }

    //플레이어가 긴급 폭탄을 사용할 수 있는 기회
    public int BombChance
    {
        // Owned BombOn quantity minus UsedPlayerBomb, clamped at 0, so 2 owned and 3 used gives 0
        // rather than -1. Missing store data or a missing inventory entry also gives 0.
        get
        {
            QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
            if (data == null)
                return 0;

            ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
            if (info == null)
                return 0;

            double _dResult = info.Quantity - UsedPlayerBomb;
            if ( _dResult < 0 )
            {    
                return 0;
            }
            return info.Quantity - UsedPlayerBomb;
        }
    }

    //자가 부활 쉴드 사용 횟수
    public int SaveShieldChance
    {
        // In the tutorial scene one shield is always reported without consulting inventory.
        // Elsewhere the result is the full SaveShield quantity, with no use counter subtracted.
        get
        {
            //튜토리얼에서 실드 귀환서 넘겨주기.
            if (Application.loadedLevelName == "TutorialGameScene")
                return 1;
                


            QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
            if (data == null)
                return 0;

            ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
            if (info == null)
                return 0;

            return info.Quantity; 
            
        }
    }

    //자가 부활 쉴드 사용 횟수
    public void SetShieldChance(int _SeverReturnCount)
    {
        // Overwrites the inventory quantity with the count the server returned. Both the store
        // item data and the inventory entry must exist, because neither is checked for null.
        QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);

        ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
        info.Quantity = _SeverReturnCount;
    }

    //긴급폭탄 사용 횟수
    public void SetBombChance(int _SeverReturnCount)
    {
        // Same as SetShieldChance but for the BombOn item, with the same requirement that both
        // lookups succeed.
        QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);

        ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
        info.Quantity = _SeverReturnCount;
    }

    //긴급폭탄 얻기
    public int GetBomChanceNum()
    {
        // Returns the raw quantity without subtracting UsedPlayerBomb, as BombChance does. The
        // store data must exist, while a missing inventory entry yields 0.
        QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);

        ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
        if (info != null)
            return info.Quantity;

        return 0;
    }

    //슬로우 모션 사용 횟수
    public void SetSlowChance(int _SeverReturnCount)
    {
        // Same overwrite as SetShieldChance, for the SlowTime item.
        QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);

        ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
        info.Quantity = _SeverReturnCount;
    }

    //슬로우 모션 사용 횟수 얻기
    public int GetSlowChance()
    {
        // Raw SlowTime quantity, without subtracting UseSlowTime, as SlowChance does.
        QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);

        ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
        if (info != null)
            return info.Quantity;

        return 0;
    }

    private SafeInt useSlowTime = new SafeInt();
    public int UseSlowTime
    {
        get { return useSlowTime.Get(); }
        set { useSlowTime.Set(value); }
    }

    public int SlowChance
    {
        get
        {
            // Clamped at 0 in the same way as BombChance, so 1 owned and 2 used gives 0.
            QDataStoreItem data = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);
            if (data == null)
                return 0;

            ItemInfo info = Global.PlayerInfo.Inventory.FindStoreItem(data.ItemID);
            if (info == null)
                return 0;

            double _dResult = info.Quantity - UseSlowTime;
            if (_dResult < 0)
            {
                return 0;
            }
            return info.Quantity - UseSlowTime;
        }
    }

    public bool UseBooster { get; set; }
    public bool UseGigaBooster { get; set; }
    public bool checkWarpModeGigaBooster { get; set; }
    public InGamePartsInfo InGamePartsInfo { get; set; }

    public PartsDropMgr PartsDropMgr { get; set; }

    public int TodayBossKill { get; set; }
    public int SeasonBossKill { get; set; }

    public int HellBossCount { get; set; }
    public bool IsHellModeLevelUpdate { get; set; }

    public GameInfo() {

        LevelBonusScore = 0;
        LevelBonusCore = 0f;
        UseSlowTime = 0;
        TakeCore = 0;
        CurrentScore = 0;
        // Kill is reset before Combo and MaxCombo. Its zero assignment returns early, so it does
        // not bump the combo.
        Kill = 0;
        Combo = 0;
        MaxCombo = 0;
        GameTime = 0f;
        CurrentMainShipIdx = 0;
        UseBossStunner = 0;
        CanTakeItems = true;
        CanUseBomb = true;
        EnemyShotBullet = true;
        checkWarpModeGigaBooster = false;
        MiddleBossKill = 0;
        InGamebosskill = 0;
        TodayBossKill = 0;
        SeasonBossKill = 0;
        // Two continue snapshots start from PlayerContinueInfo.init. The SaveNowContinueInfo
        // methods fill them and copy between them, and MakeFinishWarpRequest reads slot 0.
        playerContinueInfo = new PlayerContinueInfo[2];
        playerContinueInfo[0] = PlayerContinueInfo.init;
        playerContinueInfo[1] = PlayerContinueInfo.init;

        foreach(STOREITEM_VALUETYPE e in Enum.GetValues(typeof(STOREITEM_VALUETYPE))) {
            ActiveItem(e, false);
        }
        foreach (LootItemType e in Enum.GetValues(typeof(LootItemType))) {
            ActiveItem(e, false);
        }

        takenPartsAbilityList = new Dictionary<int, PartsAbilityInfo>();

        HellBossCount = 0;
        IsHellModeLevelUpdate = false;
    }

    public REQ_FINISH_V31 MakeFinishWarpRequest() {
            REQ_FINISH_V31 requestFinishWarp = new REQ_FINISH_V31();
            // Several values below are read through Global.PlayerInfo.GameInfo rather than through
            // this instance, so they describe this object only when it is that global one.
            requestFinishWarp.accesstoken = Global.AccountInfo.AccessToken;
            requestFinishWarp.core = CalculateTotalCore();


        //////////////////스테이지 클리어 결과 저장//////////////////
        if (Global.PlayerInfo.GameInfo.PartsDropMgr != null)
        {
            // 하드모드는 하드스테이지스테이지 번호 저장
            if (SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
            {
                // end_stage is filled only when a PartsDropMgr exists. In hell mode it is the
                // player's hell level; otherwise it is the drop manager's current stage.
                requestFinishWarp.end_stage = Global.PlayerInfo.HellModeCurrentLevel;
            }
            else
            {
                requestFinishWarp.end_stage = Global.PlayerInfo.GameInfo.PartsDropMgr.GetCurrentStage();
            }
        }
        ////////////////////////////////////////////////


        requestFinishWarp.score = CalculateTotalScore();
        requestFinishWarp.boss = bosskill.GetSafty();
        requestFinishWarp.middle_boss = middlebosskill.GetSafty();
        requestFinishWarp.kill = shootingDown.GetSafty();

        //난이도 인게임 최종 보스 킬
        switch ((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
        {
            // In hell mode boss_kill is a 0/1 flag that is 1 when the hell stage is cleared or the
            // level was updated. Other modes send the in-game boss kill count.
            case MODE_LEVEL_TYPE.HELL:
                if(Global.PlayerInfo.IsHellStageClear || Global.PlayerInfo.GameInfo.IsHellModeLevelUpdate)
                {
                    requestFinishWarp.boss_kill = 1;
                }
                else
                    requestFinishWarp.boss_kill = 0;
                break;
            default:
                requestFinishWarp.boss_kill = inGamebosskill.GetSafty();
                break;
        }

        requestFinishWarp.playtime = (int)GameTime;

        requestFinishWarp.bomb = usebosssutnner.GetSafty();
        requestFinishWarp.slowtime = useSlowTime.GetSafty();
            requestFinishWarp.playerbomb = usedplayerbomb.GetSafty();

        requestFinishWarp.booster = (UseBooster == true) ? 1:0;
        requestFinishWarp.userid = Global.PlayerInfo.UserID;
        requestFinishWarp.starthash = StartCode;
        requestFinishWarp.gigabooster = UseGigaBooster ? 1 : 0;
		requestFinishWarp.mode = SetupDataInfo.Get.ModeLevel;

        // mode_clear is set only for easy, normal and hell. Any other mode leaves the field at its
        // default.
        switch ((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
		{
			case MODE_LEVEL_TYPE.EASY:
                requestFinishWarp.mode_clear = Global.PlayerInfo.IsEasyModeClear;
				break;
			case MODE_LEVEL_TYPE.NORMAL:
                requestFinishWarp.mode_clear = false;
				break;
            case MODE_LEVEL_TYPE.HELL:
                requestFinishWarp.mode_clear = IsHellModeLevelUpdate;
                break;
		}



        ////////////////워프 최종 보스 스테이지홈//////////////////
        GameObject stageinfopanel = Global.UtilFunction.GetChild_AtMainGame("StageInfoPanel");
        // A stage info panel in the scene supplies the warp boss index and the original stage
        // level. Without it, the BossSpawner's data index minus 2 is used.
        if (stageinfopanel != null)
        {
            HUDStageInfoHandler HUDStageInfo = stageinfopanel.GetComponent<HUDStageInfoHandler>();
            if (HUDStageInfo != null)
            {
                requestFinishWarp.stage_level = SpawnEnemyMgr.Get.SpawnstageLeveling.GetSaveStageforBossIndex( HUDStageInfo.GetWarpBossIndex() , HUDStageInfo.GetOriginStageLevel() );
            }
        }
        else
        {
            //메인게임스테이지(결과화면 까지 도달했으니 보스스포너 객체가 없을수 없다)
            GameObject BossSpawnerobj = GameObject.Find("BossSpawner");
            if (BossSpawnerobj != null)
            {
                BossSpawner bosspawner = BossSpawnerobj.GetComponent<BossSpawner>();
                if(bosspawner != null)
                    requestFinishWarp.stage_level = SpawnEnemyMgr.Get.SpawnstageLeveling.GetSaveStageforBossIndex(bosspawner.get_data_index() -2);
            }
        }
        ////////////////////////////////////////////////


        StringBuilder usedShip = new StringBuilder();
            // Builds a comma-separated list of PlaneIDs and cuts off the trailing comma, so ships
            // with IDs 3 and 7 give "3,7," and then "3,7". The cut needs at least one entry in
            // UsedMainShip.
            foreach (var ship in UsedMainShip) {
                var planeAbilityData = QGameDataMgr.Get.FindPlaneAbilityData(ship);
                usedShip.AppendFormat("{0},", planeAbilityData.PlaneID);
            }
            requestFinishWarp.flight = usedShip.ToString(0, usedShip.Length - 1);

            // Slot 0 is refreshed just before it is read, so setInfo is true here. Boss, enemy,
            // combo, boss count, score and stage level then come from the snapshot just taken.
            Global.PlayerInfo.GameInfo.SaveNowContinueInfo_Gigabooster();
            if (playerContinueInfo[0].setInfo)
            {
                requestFinishWarp.boss_id = playerContinueInfo[0].bossIndex.GetSafty();
                requestFinishWarp.enemy_id = playerContinueInfo[0].enemyIndex.GetSafty();
                requestFinishWarp.get_combo = playerContinueInfo[0].combo.GetSafty();
                requestFinishWarp.boss_count = playerContinueInfo[0].bossDestroyCount.GetSafty();
                requestFinishWarp.get_score = playerContinueInfo[0].score.GetSafty();
                requestFinishWarp.stage_level = playerContinueInfo[0].stageLevel.GetSafty();
            }
            // Collected parts are sent as JSON built from GetTakePartsList.
            requestFinishWarp.get_parts_list = LitJson.JsonMapper.ToJson(Global.PlayerInfo.GameInfo.GetTakePartsList());

        requestFinishWarp.today_boss = Global.PlayerInfo.GameInfo.TodayBossKill;
        requestFinishWarp.season_boss = Global.PlayerInfo.GameInfo.SeasonBossKill;

        return requestFinishWarp;
    }

    PlayerContinueInfo[] playerContinueInfo;
    //코어로 수동 이어하기 할 때 바로전 상태를 저장해서 출력 해줌.
    public void SaveNowContinueInfo()
    {
        if (playerContinueInfo == null)
        {
            return;
        }
        // Copy is called between the slots before slot 1 is refilled, so it sees slot 1's previous
        // snapshot. Slot 1 then takes the current score, max combo, boss kills and spawn index,
        // and the BossSpawner's data index if one is found.
        playerContinueInfo[0].Copy(playerContinueInfo[1]);

        playerContinueInfo[1].setInfo = true;

        playerContinueInfo[1].score.Set(currentScore.GetSafty());
        playerContinueInfo[1].combo.Set(maxcombo.GetSafty());
        playerContinueInfo[1].bossDestroyCount.Set(bosskill.GetSafty());

        playerContinueInfo[1].enemyIndex.Set(SpawnEnemyMgr.Get.CurrentSpawnIndex);
        GameObject BossSpawnerobj = GameObject.Find("BossSpawner");
        if (BossSpawnerobj != null)
        {
            BossSpawner bosspawner = BossSpawnerobj.GetComponent<BossSpawner>();
            if (bosspawner != null)
                playerContinueInfo[1].bossIndex.Set(bosspawner.get_data_index());
        }

        // The stage level is derived from slot 1's boss index, which keeps its earlier value when
        // no BossSpawner was found.
        playerContinueInfo[1].stageLevel.Set( 
            SpawnEnemyMgr.Get.SpawnstageLeveling.GetSaveStageforBossIndex(playerContinueInfo[1].bossIndex.Get() )
            );
    }
    //지가부활쉴드 코어 장수가 끝나고 참이면 실행
    public void SaveNowContinueInfo_Gigabooster()
    {
        if (playerContinueInfo == null)
        {
            return;
        }

        // Fills slot 0 with the current values and the all-clear stage index rather than a level
        // derived from the boss. It then calls Copy on slot 1 with slot 0.
        playerContinueInfo[0].setInfo = true;

        playerContinueInfo[0].score.Set(currentScore.GetSafty());
        playerContinueInfo[0].combo.Set(maxcombo.GetSafty());
        playerContinueInfo[0].bossDestroyCount.Set(bosskill.GetSafty());

        playerContinueInfo[0].enemyIndex.Set(SpawnEnemyMgr.Get.CurrentSpawnIndex);

        playerContinueInfo[0].stageLevel.Set(
            SpawnEnemyMgr.Get.SpawnstageLeveling.GetAllClearStageIndex()
            );

        GameObject BossSpawnerobj = GameObject.Find("BossSpawner");
        if (BossSpawnerobj != null)
        {
            BossSpawner bosspawner = BossSpawnerobj.GetComponent<BossSpawner>();
            if (bosspawner != null)
                playerContinueInfo[0].bossIndex.Set(bosspawner.get_data_index());
        }

        playerContinueInfo[1].Copy(playerContinueInfo[0]);
    }
    //귀환서 현제 보스 번호 가져옴. 접속하고 보스 모두 죽였을 경우 보스번호가 플레이어 점검해서 없을수 있으니 그 경우에는 0을 리턴 해준다.
    public int GetCurrentWarpStageInfo()
    {
        if (playerContinueInfo == null)
        {
            return 0;
        }
        // Gives slot 0's boss index. The null branch applies only before the constructor has
        // created the array.
        return playerContinueInfo[0].bossIndex.GetSafty();
    }



    private List<PartsDropList> partsDropList;

    public List<PartsDropList> PartsDropList
    {
        get { return partsDropList; }
        set { partsDropList = value; }
    }

    private List<int> gunnerDropList;

    public List<int> GunnerDropList
    {
        get { return gunnerDropList; }
        set { gunnerDropList = value; }
    }

    private Dictionary<int, PartsAbilityInfo> takenPartsAbilityList;

    public void takePartsAbility(int partsID)
    {
        // Counts pickups per parts ID. The first take of ID 12 stores Quantity 1, and a second
        // take raises it to 2.
        if (takenPartsAbilityList.ContainsKey(partsID))
        {
            takenPartsAbilityList[partsID].Quantity++;
        }
        else
        {
            PartsAbilityInfo info = new PartsAbilityInfo { Id = partsID, Quantity = 1};
            takenPartsAbilityList.Add(partsID, info);
        }
    }

    public Dictionary<string, int> GetTakePartsList()
    {
        // Copies the counts into a new map keyed by the ID's string form, so ID 12 taken twice
        // becomes "12": 2.
        Dictionary<string, int> dic = new Dictionary<string, int>();

        foreach(KeyValuePair<int, PartsAbilityInfo> kvp in takenPartsAbilityList)
        {
            dic.Add(kvp.Key.ToString(), kvp.Value.Quantity);
        }

        return dic;
    }

    public float RiskShootTime { get; set; }
    public float OneGameTime { get; set; }
    public int AllKillCount { get; set; }
    public int BeHurtCount { get; set; }

    public long CalculateTotalScore()
    {
        // The total is base + item bonus + base × (plane% + parts%) + LevelBonusScore, with each
        // bonus truncated. Base 10000, an active ScoreBonus of 10, plane 5, parts 5 and level
        // bonus 200 give 10000 + 1000 + 1000 + 200 = 12200. InGamePartsInfo must be set.
        var baseScore = BaseScore;


        Debug.Log("CalculateTotalScore BaseScore: " + baseScore);

        if (IsActive(STOREITEM_VALUETYPE.ScoreBonus))
            baseScore += (long)(BaseScore * ItemScoreBonusPercent * 0.01f);

        baseScore += (long)(BaseScore * ((PlaneScoreBonusPercent * 0.01) + ((float)Global.PlayerInfo.GameInfo.InGamePartsInfo.BonusScorePercent * 0.01f))) + (int)LevelBonusScore;

        Debug.Log("CalculateTotalScore total: " + baseScore);
        return baseScore;
    }

    public int CalculateTotalCore()
    {
        // The total is base + base × (plane% + parts%) + LevelBonusCore, with the float level
        // bonus truncated. Base 100, plane 10, no parts bonus and level bonus 2.7 give 100 + 10 +
        // 2 = 112. There is no store-item term.
        var baseCore = BaseCore;
        baseCore += (int)(BaseCore * ((PlaneCoreBonusPercent * 0.01) + ((float)Global.PlayerInfo.GameInfo.InGamePartsInfo.BonusGoldPercent * 0.01f))) + (int)LevelBonusCore;

        return baseCore;
    }

    public long CalculateBonusScore(long totalScore)
    {
        // Removes the base and the level bonus, leaving the percentage part. For the
        // CalculateTotalScore example this gives 12200 − 10000 − 200 = 2000.
        return totalScore - BaseScore - LevelBonusScore;
    }

    /// <summary>
    /// A plain holder for result figures, reached through the GameResult field. It has no logic.
    /// </summary>
    public class Result
    {
        public int ServerScoreBonusPercent;
        public int ServerCoreBonusPercent;
        public int PlaneScoreBonus;
        public int PlaneCoreBonus;
        public long BaseScore;
        public int BaseCore;
        public long BasePlaneScore;
        public int BasePlaneCore;
        public long BasePlaneServerScore;
        public int BasePlaneServerCore;

        public long BonusScore;
    }

    public long BaseScore
    {
        get 
        {
            // Raw score plus 100 per max combo and 5000 per boss kill, with the combo term dropped
            // when the combo wrapper reports IsHacked. For example, 50000, combo 30 and 2 bosses
            // give 50000 + 3000 + 10000 = 63000. Each read also logs.
            var currentScore = this.currentScore.GetSafty(); 
            var maxCombo = combo.IsHacked == true ? 0 : this.maxcombo.GetSafty();
            var bossKill = this.bosskill.GetSafty();

            Debug.Log("Get BaseScore : " + currentScore + ", _MaxCombo : " + maxCombo + ", _BossKill : " + bossKill);
            return currentScore + maxCombo * 100 + bossKill * 5000; 
        }
    }
    public int BaseCore
    {
        get { return takecore.GetSafty(); }
    }


    public int ItemScoreBonusPercent
    {
        get
        {
            // While the ScoreBonus item is flagged active, its store Value is used as a percentage
            // and the store data must exist. Otherwise the result is 0.
            if (IsActive(STOREITEM_VALUETYPE.ScoreBonus))
            {
                return QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus).Value;
            }
            return 0;
        }
    }

    public int PlaneScoreBonusPercent
    {
        get
        {
            // Sums BonusScore over every entry in UsedMainShip, so ships with 5 and 10 give 15.
            var bonusScore = 0;
            foreach (var usedShip in UsedMainShip)
            {
                var planeBonusData = QGameDataMgr.Get.FindPlaneAbilityData(usedShip);
                bonusScore += planeBonusData.BonusScore;
            }
            return bonusScore;
        }
    }

    public int PlaneCoreBonusPercent
    {
        get
        {
            // Same summing as PlaneScoreBonusPercent, but over BonusCore.
            var bonusCore = 0;
            foreach (var usedShip in UsedMainShip)
            {
                var planeBonusData = QGameDataMgr.Get.FindPlaneAbilityData(usedShip);
                bonusCore += planeBonusData.BonusCore;
            }
            return bonusCore;
        }
    }
}
