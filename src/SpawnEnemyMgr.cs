/*
 * Drives enemy waves from the enemy-appear data table. Each Update, unless the player has died or
 * the tutorial scene is loaded, SpawnRoutine waits out the current row's SpawnTime and spawns up
 * to fifteen enemies in three groups of five. It then advances CurrentSpawnIndex, treating rows
 * whose first AppearPattern is 99 or 100 as boss markers: these call the BossSpawner and may
 * switch or restart the table. For each enemy, the shared fields hold the resolved position
 * pattern, disappear point and Bezier control points; the prefab comes from the ability data, and
 * EnemyInfo, RewardInfo and EnemyBaseBehavior are configured before AfterSpawned is broadcast. In
 * normal mode a separate timer fires growing shork-missile volleys through the boss-skill path,
 * and Start must follow Awake because it relies on the instance and leveling object created there.
 */
using UnityEngine;

/// <summary>
/// Reached through the static Get property; Awake stores the instance, so Get returns null until an
/// instance has woken and the most recent instance afterward.
/// </summary>
public class SpawnEnemyMgr : MonoBehaviour
{
    //싱글톤
    private static SpawnEnemyMgr m_instance = null;
    public static SpawnEnemyMgr Get
    {
        get
        {
            return m_instance;
        }
    }



    /// <summary>
    /// Overwritten in Start from SetupDataInfo.Get.ModeLevel, so the inspector value only matters
    /// until then; it chooses the appear table and the end-of-table behaviour in CheckClearForMode.
    /// </summary>
    public MODE_LEVEL_TYPE SpawnModeLevel = MODE_LEVEL_TYPE.NORMAL;
       

    /// <summary>
    /// Prefabs handed to Global.PrefabMgr.EnemySpawn by GetEnemyObjectByType for the matching
    /// SPAWN_ENEMY_TYPE; rider, rocket rider and broken plane types use the preloader arrays
    /// through GetEnemyPrefabIndex instead.
    /// </summary>
    public GameObject GuardMachineObject = null;
    public GameObject BeamChaserObject = null;
    public GameObject ShorkMissileObject = null;
    public GameObject BonusMissileObject = null;
    public GameObject PowerUpRiderObject = null;
    public GameObject DronObject = null;
    public GameObject TurtleObject = null;
    public GameObject SupplyShipObject = null;

    public GameObject EscortAObject = null;
    public GameObject EscortBObject = null;
    public GameObject EscortHObject = null;
    public GameObject KillerBObject = null;

    public GameObject HuntingCObject = null;
    

    public int AppearTableIndex;        //table로 접근할 index;
    private int NextAppearTableIndex;   //random Table
    /// <summary>
    /// Row currently waiting to be spawned; SpawnRoutine does nothing while it is null.
    /// </summary>
    private QDataEnemyAppear AppearData;

    public SpawnPositionTable SpawnTable;
    public EnemySweep SweepMgr;
    public SpawnEnemyBossSkill SpawnBossSkill;
    private GameObject mBossSpawner;
    public SpawnStageLeveling SpawnstageLeveling;
    /// <summary>
    /// Created in Start and used only by CheckStageAppearEnemy to load the enemies listed from
    /// EnemyLoadIndex on.
    /// </summary>
    private SpawnEnemyLoader SpawnLoader;
    /// <summary>
    /// Row from which CheckStageAppearEnemy looks ahead; SpawnRoutine sets it to the row after a
    /// 100 marker and SetAppearDataforIndex sets it to the jump target.
    /// </summary>
    private int EnemyLoadIndex;

    /// <summary>
    /// Seconds accumulated toward the current row's SpawnTime, scaled by Spawnspeed, and reset to
    /// zero after each spawned row.
    /// </summary>
    private float SpawnDeltaTime;
    /// <summary>
    /// Multiplier on the spawn timer: 2 halves the wait between rows and 0 stops the timer.
    /// </summary>
    public float Spawnspeed = 1f;
    private float SpawnIgnoreTime;
    /// <summary>
    /// 1-based row index into the appear table; Start sets it to 1 and SpawnRoutine pre-increments
    /// it each time a row is spawned.
    /// </summary>
    public int CurrentSpawnIndex;
    /// <summary>
    /// Number of rows in the active appear table, set by SetSpawnMaxCount; reaching it ends a full
    /// table pass in SpawnRoutine and bounds the wrap in the load-index helpers.
    /// </summary>
    private int SpawnMaxCount;
    /// <summary>
    /// Count of filled enemy slots in the row being spawned (tripled for drone rows), handed to
    /// every spawned enemy through SetEnemyMaxCount.
    /// </summary>
    private int SpawnIndexEnemyMaxCount;
    /// <summary>
    /// Scratch result of SetDisAppearPosition; the spawn methods read this field rather than the
    /// return value, and some branches leave it as the previous enemy set it.
    /// </summary>
    private Vector3 DisAppearPosition;
    /// <summary>
    /// Two random control points reused by every spawn; the same array is handed to each enemy, so
    /// a later SetBezierPosition call rewrites the values earlier callers were given.
    /// </summary>
    private Vector2[] BezierPosition = new Vector2[2];
    /// <summary>
    /// Pattern of the group being spawned, after any random pattern has been resolved to a concrete
    /// one.
    /// </summary>
    private SPAWNPOSITION_PATTERN SpawnPositionPattern;
    
    //boss skill test
    public bool testBossSS = false;
    /// <summary>
    /// Inspector toggles read by TestBossSkill; each fires one summon and then clears itself.
    /// </summary>
    public bool testBossSS2 = false;
    public bool testBossSS3 = false;
    public bool testBossSS4 = false;
    /// <summary>
    /// Five slots of 0 or 1 filled by SetRandomIndex, reset and shuffled together with
    /// BeamchaserRandomIndex.
    /// </summary>
    public int[] MissileRandomIndex;
    public int[] BeamchaserRandomIndex;

    //ShorkMissile
    private float ShorkMissileShootTime = 10.0f;    //stage당 비율
    /// <summary>
    /// Set by the OnPlayerDied event and cleared by OnPlayerPlay; while true, Update skips both
    /// missiles and spawning. It starts false, so spawning runs before any play event.
    /// </summary>
    private bool isPlayerDied = false;

    /// <summary>
    /// Table type used for every FindEnemyAppearData lookup in this class.
    /// </summary>
    public ENEMY_APPEAR_TABLE_TYPE AppearTableType;
    /// <summary>
    /// Table switched to at a 99 marker, derived from AppearTableType by
    /// SetRandomNextAppearTableType.
    /// </summary>
    public ENEMY_APPEAR_TABLE_TYPE NextAppearTableType;
    /// <summary>
    /// When true, SpawnRoutine returns before touching the timer, which freezes spawning on the
    /// current row.
    /// </summary>
    public bool StateComplete = false;

    /// <summary>
    /// Cleared each time SpawnEnemy spawns a row.
    /// </summary>
    public bool isShorkMissileSoundOn = false;
    /// <summary>
    /// Seconds of shork-missile time after which CheckStandardTime moves to the next count stage
    /// and restarts the timer.
    /// </summary>
    public float StandardTimeToSecond = 60f;
	/// <summary>
	/// Delay added after each volley, and also the restart delay after a stage change.
	/// </summary>
	public float AddShorkMissileShootTime = 10.0f;

    public void SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE mAppearTableType)
    {
        AppearTableType = mAppearTableType;
    }
    /// <summary>
    /// Normal tables 0 through 4 all lead back to table 0, while the easy and hell tables repeat
    /// themselves; any other type leaves NextAppearTableType as it was.
    /// </summary>
    public void SetRandomNextAppearTableType()
    {
        switch (AppearTableType)
        {
            //일반모드
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0:
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppear1:
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppear2:
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppear3:
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppear4:
                NextAppearTableType = ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0;
                break;
            //EASY모드
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppearEasy:
                NextAppearTableType = ENEMY_APPEAR_TABLE_TYPE.EnemyAppearEasy;
                break;
            //HELL모드
            case ENEMY_APPEAR_TABLE_TYPE.EnemyAppearHell:
                NextAppearTableType = ENEMY_APPEAR_TABLE_TYPE.EnemyAppearHell;
                break;

        }
    }
    /// <summary>
    /// Handlers subscribed in Start to the player play and died events.
    /// </summary>
    private void OnSpawnEnemy()
    {
        isPlayerDied = false;
    }
    private void OffSpawnEnemy()
    {
        isPlayerDied = true;
    }
    
    /// <summary>
    /// Creating SpawnstageLeveling here makes it available through Get to any Start that runs
    /// later, including InitAppearDataforModeLevel in hell mode.
    /// </summary>
    void Awake()
    {
        m_instance = this;
        SpawnstageLeveling = new SpawnStageLeveling();

    }

    /// <summary>
    /// The order of these steps matters. The random index arrays must exist before any
    /// SetRandomIndex call. The BossSpawner is looked up before InitAppearDataforModeLevel may
    /// start hell mode. SpawnMaxCount and AppearTableType are set before CheckStageAppearEnemy
    /// reads them.
    /// </summary>
    void Start()
    {

        Global.PlayerInfo.GameInfo.OnPlayerPlay += OnSpawnEnemy; //setup 
        Global.PlayerInfo.GameInfo.OnPlayerDied += OffSpawnEnemy; //over 
        AppearTableIndex = 0;
        NextAppearTableIndex = 0;

        MissileRandomIndex = new int[5];
        BeamchaserRandomIndex = new int[5];

        // BossSpawner is only searched for in the main game scene; elsewhere mBossSpawner stays
        // null, which InitAppearDataforModeLevel checks before starting hell mode.
        if (Application.loadedLevelName == "MainGameScene")
        {
            mBossSpawner = GameObject.Find("BossSpawner");
        }
        // Rows are 1-based; EnemyLoadIndex starts on the same row, so CheckStageAppearEnemy takes
        // its first-row branch.
        CurrentSpawnIndex = 1;


        EnemyLoadIndex = CurrentSpawnIndex;

        SpawnTable = new SpawnPositionTable();
        SpawnTable.InitSpawnPosition(transform);

        SpawnBossSkill = new SpawnEnemyBossSkill();
        SpawnLoader = new SpawnEnemyLoader();

        // ModeLevel is stored as an int in the setup data and is cast straight to the enum.
        SpawnModeLevel = (MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel;

        InitAppearDataforModeLevel();
        // Needs AddShorkMissileCount assigned in the inspector with at least one entry.
        InitShorkMissileSystem();

        // In warp mode the initial enemy load is skipped.
        if (!Global.PlayerInfo.warpMode)
        {
            CheckStageAppearEnemy();
        }
    }

    /// <summary>
    /// SpawnMaxCount becomes the row count of the chosen table; with a table of 40 rows, row 40 is
    /// the last before CheckClearForMode runs.
    /// </summary>
    public void SetSpawnMaxCount(GAME_DATA_TYPE mGameDataType = GAME_DATA_TYPE.eEnemyAppear)
    {
        DataTableType EenemyAppearData = QGameDataMgr.Get.GetDataTable(mGameDataType);
        SpawnMaxCount = EenemyAppearData.Count;
    }

    /// <summary>
    /// Hell mode first gives SpawnstageLeveling the player's hell level and starts the boss
    /// spawner's hell mode; normal and any other level use the standard table. Once the table type
    /// is set, the next table is derived from it and the row at CurrentSpawnIndex is loaded.
    /// </summary>
    public void InitAppearDataforModeLevel()
    {
        switch (SpawnModeLevel)
        {

            case MODE_LEVEL_TYPE.NORMAL:
                SetSpawnMaxCount();
                SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0);
                break;
            case MODE_LEVEL_TYPE.HELL:
                SpawnstageLeveling.SetAllClearStageIndex(Global.PlayerInfo.HellModeCurrentLevel);

                SetSpawnMaxCount(GAME_DATA_TYPE.eEnemyAppearHell);
                SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.EnemyAppearHell);

                if (mBossSpawner != null)
                    mBossSpawner.GetComponent<BossSpawner>().StartHellMode();

                break;
            default:
                SetSpawnMaxCount();
                SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0);
                break;

        }
        SetRandomNextAppearTableType();
        AppearData = QGameDataMgr.Get.FindEnemyAppearData(CurrentSpawnIndex, AppearTableType);
    }

    /// <summary>
    /// On the first row (EnemyLoadIndex 1) or in warp mode, a first row that is a 100 marker is
    /// stepped over, wrapping to 1 past SpawnMaxCount. Otherwise SetEnemyLoadIndex skips forward
    /// past the next 100 marker. The loader then checks enemies from the resulting row with both
    /// the current and the next table type.
    /// </summary>
    public void CheckStageAppearEnemy()
    {

        if (EnemyLoadIndex != 1 && !Global.PlayerInfo.warpMode)
        {
            SetEnemyLoadIndex();
        }
        else
        {
            QDataEnemyAppear LoadingAppearData = QGameDataMgr.Get.FindEnemyAppearData(EnemyLoadIndex, AppearTableType);
            if (LoadingAppearData != null)
            {
                if (LoadingAppearData.AppearPattern[0] == 100)
                {
                    EnemyLoadIndex++;
                    if (EnemyLoadIndex > SpawnMaxCount)
                    {
                        EnemyLoadIndex = 1;
                    }
                }
            }
        }


        SpawnLoader.CheckEnemyID(EnemyLoadIndex, AppearTableType, NextAppearTableType);
        
    }

    /// <summary>
    /// Each frame runs the shork-missile timer first (normal mode only, no boss out, not stream
    /// mode), then the inspector test summons, then the wave routine. mBossSpawner must have been
    /// found, since it is read here in every scene except the tutorial.
    /// </summary>
    void Update()
    {
        if (isPlayerDied)
            return;
        if (Application.loadedLevelName == "TutorialGameScene")
            return;
        if (!mBossSpawner.GetComponent<BossSpawner>().Appeared && !Global.PlayerInfo.GameInfo.IsStreamMode && SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.NORMAL)
            ShootShorkMissile();

        TestBossSkill();

        SpawnRoutine();
    }

    #region Jump Stage

    /// <summary>
    /// Moves straight to row TableIndex and calls PassBoss with JumpCount * 2, so a jump of 3
    /// passes 6. Unlike SetAppearDataforIndex, it keeps the spawn timer and the enemy count.
    /// </summary>
    public void JumpStage(int JumpCount, int TableIndex)
    {
        CurrentSpawnIndex = TableIndex;
        AppearData = QGameDataMgr.Get.FindEnemyAppearData(CurrentSpawnIndex, AppearTableType);

        BossSpawner BossSpawnMgr = mBossSpawner.GetComponent<BossSpawner>();
        if (null != BossSpawnMgr)
        {
            BossSpawnMgr.PassBoss(JumpCount * 2);
        }
    }

    /// <summary>
    /// Restarts spawning at the given row. The timer and enemy count are cleared so the row waits
    /// its full SpawnTime, and the look-ahead load index follows the jump.
    /// </summary>
    public void SetAppearDataforIndex(int index)
    {
        CurrentSpawnIndex = index;
        AppearTableIndex = 0;
        AppearData = QGameDataMgr.Get.FindEnemyAppearData(CurrentSpawnIndex, AppearTableType);
        SpawnDeltaTime = 0;
        SpawnIndexEnemyMaxCount = 0;

        EnemyLoadIndex = CurrentSpawnIndex;		//JumpStage 적정보 로딩할 Index초기화
    }
    #endregion

    #region LoadingFittingEnemy
    
    /// <summary>
    /// Walks forward from EnemyLoadIndex to the next row whose first pattern is 100 and stops one
    /// row after it, wrapping to 1 past SpawnMaxCount. With a start at row 5 and the marker at row
    /// 12, the loop ends on 12 and the index becomes 13, or 1 if the table has 12 rows. If the
    /// starting row is missing, nothing changes.
    /// </summary>
    private void SetEnemyLoadIndex()
    {
        

        QDataEnemyAppear LoadingAppearData = QGameDataMgr.Get.FindEnemyAppearData(EnemyLoadIndex, AppearTableType);
        if (LoadingAppearData == null)
            return;
    
		while (LoadingAppearData.AppearPattern[0] != 100)
        {
            EnemyLoadIndex++;
            LoadingAppearData = QGameDataMgr.Get.FindEnemyAppearData(EnemyLoadIndex, AppearTableType);
        }

        EnemyLoadIndex++;
        if (EnemyLoadIndex > SpawnMaxCount)
        {
            EnemyLoadIndex = 1;
        }
    }

    #endregion

    #region Spawning
    /// <summary>
    /// Spawns one row each time the timer reaches that row's SpawnTime. The timer does not advance
    /// while a boss is out or in stream mode, so spawning pauses then.
    /// </summary>
    void SpawnRoutine()
    {
        if (AppearData != null)
        {
            if (StateComplete) return;
            if (!mBossSpawner.GetComponent<BossSpawner>().Appeared && !Global.PlayerInfo.GameInfo.IsStreamMode)
            {
                //spawnTime 0.1f -> 1f
                float spawntime = AppearData.SpawnTime * 0.01f;
                // SpawnTime is in hundredths of a second: a value of 150 waits until
                // SpawnDeltaTime reaches 1.5.
                if (spawntime <= SpawnDeltaTime)
                {
                    if (SpawnEnemy(AppearData))
                    {
                        // The following row is loaded at once; if it is a boss marker it is
                        // handled below and stepped over, so it is never spawned as a wave.
                        AppearData = QGameDataMgr.Get.FindEnemyAppearData(++CurrentSpawnIndex, AppearTableType);

                        // First patterns 99 and 100 mark boss rows; both hand control to the boss
                        // spawner, and hell mode uses its own appear call.
                        if (AppearData.AppearPattern[0] == 99 || AppearData.AppearPattern[0] == 100)
                        {
                            BossSpawner BossSpawnMgr = mBossSpawner.GetComponent<BossSpawner>();
                            if (null != BossSpawnMgr)
                            {
                                if (SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
                                    BossSpawnMgr.HellModeBossAppear();
                                else
                                    BossSpawnMgr.ProcessAppearLogic();
                            }
                            // A 99 marker switches to the next table type and moves the index one
                            // extra row: with the marker at row 10, the pre-increment below lands
                            // on row 12.
                            if (AppearData.AppearPattern[0] == 99)
                            {
                                AppearTableIndex = NextAppearTableIndex;
                                SetAppearTableType(NextAppearTableType);
                                CurrentSpawnIndex++;
                            }

                            #region ForstageIndex 100
                            // A 100 marker keeps the table, recomputes the next table type and
                            // points the look-ahead loader at the marker row.
                            if (AppearData.AppearPattern[0] == 100)
                            {
                                AppearTableIndex = 0;
                                NextAppearTableIndex = 0;
                                SetRandomNextAppearTableType();

                                EnemyLoadIndex = CurrentSpawnIndex;     //적 정보 로딩할 Index초기화
                            }

                            // When CurrentSpawnIndex equals SpawnMaxCount here, CheckClearForMode
                            // may reset it to 0, so the pre-increment below restarts at row 1; in
                            // easy mode the index is left as it is.
                            if (SpawnMaxCount == CurrentSpawnIndex)
                            {                                
                                CheckClearForMode();
                            }

                            AppearData = QGameDataMgr.Get.FindEnemyAppearData(++CurrentSpawnIndex, AppearTableType);
                            if (AppearData == null)
                            {
                                AppearData = QGameDataMgr.Get.FindEnemyAppearData(CurrentSpawnIndex, AppearTableType);
                            }
                            #endregion
                        }
                        // Both are reset only after a row spawns, so the next row waits its own
                        // SpawnTime from zero.
                        SpawnDeltaTime = 0;
                        SpawnIndexEnemyMaxCount = 0;
                    }
                }
                else
                    SpawnDeltaTime += Time.smoothDeltaTime * Spawnspeed;

            }
        }
    }

    /// <summary>
    /// Runs when a full table pass ends. Normal and unknown levels go through AllClearStageLevel,
    /// hell restarts at row 0 directly, and easy keeps its index.
    /// </summary>
    public void CheckClearForMode()
    {
        switch (SpawnModeLevel)
        {
            case MODE_LEVEL_TYPE.EASY:
                break;
            case MODE_LEVEL_TYPE.NORMAL:
                AllClearStageLevel();
                break;
            case MODE_LEVEL_TYPE.HELL:
                CurrentSpawnIndex = 0;
                break;
            default:
                AllClearStageLevel();
                break;
        }

           
    }

    /// <summary>
    /// Sets CurrentSpawnIndex to 0 so that SpawnRoutine's pre-increment reloads row 1. The boss
    /// lookup before it needs appear data for the boss spawner's current data index.
    /// </summary>
    private void AllClearStageLevel()
    {
        BossSpawner BossSpawnMgr = mBossSpawner.GetComponent<BossSpawner>();

        if (null != BossSpawnMgr)
        {
            QDataBossApper BossApearData = Global.GameDataMgr.FindBossAppearData(BossSpawnMgr.get_data_index());
            int CurrentStage = SpawnEnemyMgr.Get.SpawnstageLeveling.GetCurrentStage(BossApearData.Stage);
            int LevelAddValue = SpawnstageLeveling.GetStageLevelingData().LevelAddValue;
        }

        CurrentSpawnIndex = 0;
    }

    /// <summary>
    /// Draws each control point uniformly inside the rectangle spanned by spawn table positions 16
    /// and 15, storing world z in the Vector2 y. The array returned is the shared BezierPosition
    /// field.
    /// </summary>
    public Vector2[] SetBezierPosition(SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        BezierPosition[0].x = UnityEngine.Random.Range(SpawnTable.GetSpawnPosition(16).x, SpawnTable.GetSpawnPosition(15).x);
        BezierPosition[0].y = UnityEngine.Random.Range(SpawnTable.GetSpawnPosition(16).z, SpawnTable.GetSpawnPosition(15).z);
        BezierPosition[1].x = UnityEngine.Random.Range(SpawnTable.GetSpawnPosition(16).x, SpawnTable.GetSpawnPosition(15).x);
        BezierPosition[1].y = UnityEngine.Random.Range(SpawnTable.GetSpawnPosition(16).z, SpawnTable.GetSpawnPosition(15).z);

        return BezierPosition;
    }

    /// <summary>
    /// Chooses where an enemy leaves to and stores the point in DisAppearPosition as well as
    /// returning it. Integer Random.Range excludes its upper bound, so (27, 32) picks table
    /// positions 27 to 31. Drones and the attack type take one of those attack points, broken
    /// planes fall straight to z -300, and other side-pattern squadrons without a disappear type
    /// keep the previous DisAppearPosition. Unhandled exit patterns return the field unchanged.
    /// </summary>
    public Vector3 SetDisAppearPosition(SPAWNPOSITION_PATTERN Patten, DISAPPEAR_TYPE DisappearType, SQUADRON_TYPE SquadronType, Vector3 SpawnPosition,int Index ,Vector3 mDisAppearPosition)
    {
        switch (DisappearType)
        {
            case DISAPPEAR_TYPE.DISAPPEAR_TYPE_NONE:        //end_position
                if ((SquadronType == SQUADRON_TYPE.SQUADRON_TYPE_KILLER_B)|| (SquadronType == SQUADRON_TYPE.SQUADRON_TYPE_HUNTING_C))
                {
                    if(Patten == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT || Patten == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT)
                    {
                        // Index is the enemy's slot across the whole row, so group 1 slot 2 gives
                        // 7 and table position 9; side patterns keep the spawn z, while other
                        // patterns take z from table position 0.
                        DisAppearPosition = SpawnTable.GetSpawnPosition(2 + Index);            //killerB,HuntingC는 end휘황테이블이 없으므로 spawn 테이블을 이용한다.
                        DisAppearPosition.z = SpawnPosition.z;
                        return DisAppearPosition;
                    }
                        DisAppearPosition = SpawnTable.GetSpawnPosition(0);
                        Vector3 SpawnTablePosition = DisAppearPosition;
                        
                        DisAppearPosition = SpawnTable.GetSpawnPosition(2 + Index);            //killerB,HuntingC는 end휘황테이블이 없으므로 spawn 테이블을 이용한다.
                        DisAppearPosition.z = SpawnTablePosition.z;
                        return DisAppearPosition;
                }
                else if (SquadronType == SQUADRON_TYPE.SQUADRON_TYPE_DRON)
                {
                    return DisAppearPosition = SpawnTable.GetSpawnPosition(UnityEngine.Random.Range(27, 32));

                }
                else if(SquadronType == SQUADRON_TYPE.SQUADRON_TYPE_BROKENPLANE)
                {
                    DisAppearPosition = new Vector3(SpawnPosition.x, 0, -300);
                    return DisAppearPosition;
                }
                else
                {
                    if (Patten == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT || Patten == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT)
                    {
                        return DisAppearPosition;
                    }
                    else
                    {
                        return DisAppearPosition = SpawnTable.GetSpawnPosition(2 + Index);
                    }
                }
            case DISAPPEAR_TYPE.DISAPPEAR_TYPE_ATTACK:      //attack_wait
                return DisAppearPosition = SpawnTable.GetSpawnPosition(UnityEngine.Random.Range(27, 32));
            // Exit points depend on the entry side: top uses 22 to 37, left 34 to 40, and right 18
            // to 24.
            case DISAPPEAR_TYPE.DISAPPEAR_TYPE_EXIT:        //out_position
                switch (Patten)
                {
                    case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TOP:
                        return DisAppearPosition = SpawnTable.GetSpawnPosition(UnityEngine.Random.Range(22, 38));
                    case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
                        return DisAppearPosition = SpawnTable.GetSpawnPosition(UnityEngine.Random.Range(34, 41));
                    case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
                        return DisAppearPosition = SpawnTable.GetSpawnPosition(UnityEngine.Random.Range(18, 25));
                    default:
                        break;
                }
                break;
        }
        return DisAppearPosition;
    }

    /// <summary>
    /// Random patterns become concrete ones. Adding 1 to the exclusive upper bound makes every enum
    /// value from LEFT to RIGHT, or from TOP to RIGHT, possible; fixed patterns pass through
    /// unchanged.
    /// </summary>
    public SPAWNPOSITION_PATTERN GetSpawnPositionPattern(SPAWNPOSITION_PATTERN Patten)
    {

        switch (Patten)
        {
            case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT_RIGHT_RANDOM:
                return (SPAWNPOSITION_PATTERN)UnityEngine.Random.Range((int)SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT, (int)SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT + 1);
            case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_ALL_RANDOM:
                return (SPAWNPOSITION_PATTERN)UnityEngine.Random.Range((int)SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TOP, (int)SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT + 1);
            default:
                return Patten;
        }

    }

    /// <summary>
    /// Spawns group IndexCount (0 to 2) of a row. The group's pattern, disappear type and squadron
    /// are read at IndexCount, while its enemies and move types sit in slots IndexCount*5 to
    /// IndexCount*5+4 of the fifteen-slot arrays. The first SetDisAppearPosition call uses index 0
    /// and a zero spawn position to set a point shared by the group.
    /// </summary>
    private void SpawnEnemyForIndex(int IndexCount, QDataEnemyAppear mAppearData)
    {
        SpawnPositionPattern = GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)mAppearData.SpawnPosition[IndexCount]);

        SetDisAppearPosition(SpawnPositionPattern, (DISAPPEAR_TYPE)mAppearData.DisappearType[IndexCount], (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], new Vector3(0,0,0), 0, DisAppearPosition);
        SetBezierPosition(SpawnPositionPattern);

        // A NONE pattern leaves the group unspawned.
        if (SpawnPositionPattern != SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_NONE)
        {
            Vector3 SpawnPosition = SpawnTable.GetSpawnLocation(SpawnPositionPattern, (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], 0);
            
            // ShapeM groups refresh the missile and beam chaser random slots using the row's enemy
            // count.
            if (mAppearData.AppearPattern[IndexCount] == (int)SQUADRON_TYPE.SQUADRON_TYPE_SHAPEM)
            {
                SetRandomIndex(SpawnIndexEnemyMaxCount);
            }

            for (int index = IndexCount * 5; index < 5 + (IndexCount * 5); index++)
            {
                int EnemyIndex = mAppearData.Enemy[index];
                // Enemy id 0 marks an empty slot.
                if (EnemyIndex == 0)
                {
                    continue;
                }

                // Killer B, hunting C and any non-side pattern give each enemy its own Bezier
                // points, spawn location (by slot within the group, 0 to 4) and disappear point;
                // other side-pattern groups share the group-wide values.
                if (mAppearData.AppearPattern[IndexCount] == (int)SQUADRON_TYPE.SQUADRON_TYPE_KILLER_B ||mAppearData.AppearPattern[IndexCount] == (int)SQUADRON_TYPE.SQUADRON_TYPE_HUNTING_C  || (SpawnPositionPattern != SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT && SpawnPositionPattern != SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT))
                {
                    SetBezierPosition(SpawnPositionPattern);
                    SpawnPosition = SpawnTable.GetSpawnLocation(SpawnPositionPattern, (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], index - (IndexCount * 5));
                    SetDisAppearPosition(SpawnPositionPattern, (DISAPPEAR_TYPE)mAppearData.DisappearType[IndexCount], (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], SpawnPosition, index, DisAppearPosition);
                }
                
                // The spawn index passed on is the row-wide slot, 0 to 14, which later feeds the
                // appear position and the move pattern.
                Spawn(EnemyIndex, SpawnPosition, index, (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], SpawnPositionPattern, (MOVE_TYPE)mAppearData.MoveType[index], (DISAPPEAR_TYPE)mAppearData.DisappearType[IndexCount], DisAppearPosition, BezierPosition);
            }

        }

    }

    /// <summary>
    /// Takes the spawn pattern from group 0 for all groups and reads the AppearData field rather
    /// than a parameter. For each of the three groups it finds the first filled slot and spawns
    /// that enemy five times at that slot's location, with spawn indices ctr*5 to ctr*5+4. The
    /// break then ends the group after that slot.
    /// </summary>
    private void SpawnDron()
    {
        SpawnPositionPattern = GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)AppearData.SpawnPosition[0]);

        SetDisAppearPosition(SpawnPositionPattern, (DISAPPEAR_TYPE)AppearData.DisappearType[0], (SQUADRON_TYPE)AppearData.AppearPattern[0], new Vector3(0, 0, 0), 0, DisAppearPosition);
        SetBezierPosition(SpawnPositionPattern);
        if (SpawnPositionPattern != SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_NONE)
        {
            for (int ctr = 0; ctr < 3; ctr++)
            {
                for (int SpawnIndex = 0 + (ctr * 5); SpawnIndex < 5 + (ctr * 5); SpawnIndex++)
                {
                    int EnemyIndex = AppearData.Enemy[SpawnIndex];
                    if (EnemyIndex != 0)
                    {
                        Vector3 SpawnPosition;

                        SpawnPosition = SpawnTable.GetSpawnLocation(SpawnPositionPattern, (SQUADRON_TYPE)AppearData.AppearPattern[ctr], SpawnIndex - (ctr * 5));
                        for (int i = 0; i < 5; i++)
                        {
                            Spawn(EnemyIndex, SpawnPosition, i + (ctr * 5), (SQUADRON_TYPE)AppearData.AppearPattern[ctr], SpawnPositionPattern,
                                (MOVE_TYPE)AppearData.MoveType[SpawnIndex], (DISAPPEAR_TYPE)AppearData.DisappearType[ctr], DisAppearPosition, BezierPosition);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears both five-slot arrays and marks the first count slots with 1. It then swaps every
    /// slot with a random one of the first four, applying each swap to both arrays so they end with
    /// the same layout. With count 2, the arrays start as 1,1,0,0,0 before the shuffle; a count
    /// above 5 or below 1 leaves all zeros.
    /// </summary>
    public void SetRandomIndex(int count)
    {
        for (int ctr = 0; ctr < 5; ctr++)
        {
            BeamchaserRandomIndex[ctr] = 0;
            MissileRandomIndex[ctr] = 0;
        }

        if (count <= 5)
        {
            for (int i = 0; i < count; i++)
            {
                BeamchaserRandomIndex[i] = 1;
                MissileRandomIndex[i] = 1;
            }
            for (int index = 0; index < 5; index++)
            {
                int RandomNum = Random.Range(0, 4);


                int temp = MissileRandomIndex[RandomNum];
                MissileRandomIndex[RandomNum] = MissileRandomIndex[index];
                MissileRandomIndex[index] = temp;

                temp = BeamchaserRandomIndex[RandomNum];
                BeamchaserRandomIndex[RandomNum] = BeamchaserRandomIndex[index];
                BeamchaserRandomIndex[index] = temp;

            }
        }
    }
    /// <summary>
    /// Counts the row's filled slots before spawning anything, so every enemy of the row receives
    /// the full count: 7 filled slots give 7, or 21 for a drone row. The count is added to
    /// SpawnIndexEnemyMaxCount, which callers reset to 0 beforehand, and the method always returns
    /// true.
    /// </summary>
    public bool SpawnEnemy(QDataEnemyAppear mAppearData)
    {
        for (int index = 0; index < 15; index++)
        {
            if (mAppearData.Enemy[index] != 0)
                SpawnIndexEnemyMaxCount += 1;
        }

        // A first pattern of 17 selects the drone path.
        if (mAppearData.AppearPattern[0] == 17) //ENEMY_TYPE_DRON
        {
            SpawnIndexEnemyMaxCount *= 3;
            SpawnDron();
        }
        else
        {
            for (int indexCount = 0; indexCount < 3; indexCount++)
            {
                SpawnEnemyForIndex(indexCount, mAppearData);
            }
        }

        isShorkMissileSoundOn = false;
        return true;
    }

    /// <summary>
    /// Maps rider, rocket rider and floating ids to preloaded prefabs. Ids that differ by 10, such
    /// as 201 and 211, share a prefab. Ids 101 to 105 pick one of the first three floating prefabs
    /// at random, and unknown ids fall back to Rider[0].
    /// </summary>
    private GameObject GetEnemyPrefabIndex(int EnemyIndex)
    {
        switch (EnemyIndex)
        {
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
                {
					return Global.PrefabMgr.preloader.floating[UnityEngine.Random.Range(0, 3)];
                }
            case 299:
            case 201:
            case 211:
                return Global.PrefabMgr.preloader.Rider[0];
            case 202:
            case 212:
                return Global.PrefabMgr.preloader.Rider[1];
            case 203:
            case 213:
                return Global.PrefabMgr.preloader.Rider[2];
            case 204:
            case 214:
                return Global.PrefabMgr.preloader.Rider[3];
            case 205:
            case 206:
            case 215:
            case 216:
                return Global.PrefabMgr.preloader.Rider[4];
            case 207:
            case 208:
            case 217:
            case 218:
                return Global.PrefabMgr.preloader.Rider[5];
            case 301:
            case 311:
                return Global.PrefabMgr.preloader.RocketRider[0];
            case 302:
            case 312:
                return Global.PrefabMgr.preloader.RocketRider[1];
            case 303:
            case 313:
                return Global.PrefabMgr.preloader.RocketRider[2];
            case 304:
            case 314:
                return Global.PrefabMgr.preloader.RocketRider[3];
            case 305:
            case 306:
            case 315:
            case 316:
                return Global.PrefabMgr.preloader.RocketRider[4];
            case 307:
            case 308:
            case 317:
            case 318:
                return Global.PrefabMgr.preloader.RocketRider[5];
            default:
                return Global.PrefabMgr.preloader.Rider[0];
        }
    }
    /// <summary>
    /// Builds one enemy: ability data from the id, an instance chosen by the ability's enemy type,
    /// then setup in CreateGameObject. It logs the row and id and returns null when the ability is
    /// missing or the type has no prefab case. The rotation turns the enemy 180 degrees about Y.
    /// </summary>
    public GameObject Spawn(int EnemyIndex, Vector3 SpawnPosision, int SpawnIndex, SQUADRON_TYPE SpawnType, SPAWNPOSITION_PATTERN SpawnPositionPattern, MOVE_TYPE MoveType, DISAPPEAR_TYPE DisappearType,Vector3 mDisAppearPos,Vector2[] mBezierPos)
    {
        Quaternion SpawnRotation = Quaternion.AngleAxis(180f, new Vector3(0, 1, 0));
         

        QDataEnemyAbility EnemyAbility = GetEnemyAbility(EnemyIndex);
        if (EnemyAbility == null)
        {
            Debug.LogError("EnemyAbility Not Found. CurrentSpawnIndex : " + CurrentSpawnIndex + ", EnemyID :" + EnemyIndex);
            return null;
        }

        GameObject SpawnEnemyObject = GetEnemyObjectByType((SPAWN_ENEMY_TYPE)EnemyAbility.EnemyType, EnemyIndex);
        if (SpawnEnemyObject == null)
        {
            Debug.LogError("SpawnEnemyObject Not Found. CurrentSpawnIndex : " + CurrentSpawnIndex + ", EnemyID :" + EnemyIndex);
            return null;
        }

        CreateGameObject(EnemyAbility, SpawnEnemyObject, SpawnPosision, SpawnRotation, SpawnIndex, SpawnType, SpawnPositionPattern, MoveType, mDisAppearPos, mBezierPos);
        
        return SpawnEnemyObject;
    }

    /// <summary>
    /// Only the broken plane, rider and rocket rider types consult the enemy id; the others use the
    /// matching inspector prefab, which must be assigned. Unknown types return null.
    /// </summary>
    public GameObject GetEnemyObjectByType(SPAWN_ENEMY_TYPE enemyType, int enemyIndex)
    {
        GameObject SpawnEnemyObject = null;

        switch (enemyType)
        {
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_BROKENPLANE:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(GetEnemyPrefabIndex(enemyIndex).transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_RIDER:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(GetEnemyPrefabIndex(enemyIndex).transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_ROCKET_RIDER:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(GetEnemyPrefabIndex(enemyIndex).transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_GUARDMACHINE:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(GuardMachineObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_BEAMCHASER:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(BeamChaserObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_SHORKMISSILE:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(ShorkMissileObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_BONUSMISSILE:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(BonusMissileObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_POWER_RIDER:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(PowerUpRiderObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_DRON:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(DronObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_TURTLE:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(TurtleObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_SUPPLYSHIP:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(SupplyShipObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_ESCORT_A:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(EscortAObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_ESCORT_B:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(EscortBObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_ESCORT_H:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(EscortHObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_KILLER_B:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(KillerBObject.transform);
                break;
            case SPAWN_ENEMY_TYPE.ENEMY_TYPE_HUNTING_C:
                SpawnEnemyObject = Global.PrefabMgr.EnemySpawn(HuntingCObject.transform);
                break;
            default:
                break;
        }

        return SpawnEnemyObject;
    }
    
    /// <summary>
    /// Positions the instance, then fills whichever components are present. Rewards get the leveled
    /// score, with the table score kept as OriginScore, and easy mode sets the zem drop rate to 0.
    /// Formation squadrons and non-side patterns get an appear position from the spawn table, while
    /// plain side entries appear where they spawn. AfterSpawned is broadcast last, so receivers see
    /// the finished setup.
    /// </summary>
    private GameObject CreateGameObject(QDataEnemyAbility EnemyAbility, GameObject TargetObject, Vector3 SpawnPosition, Quaternion Rotation, int SpawnIndex, SQUADRON_TYPE SpawnType, SPAWNPOSITION_PATTERN SpawnPositionPattern, MOVE_TYPE MoveType,Vector3 mDisAppearPos,Vector2[] mBezierPos)
    {
        TargetObject.transform.position = SpawnPosition;
        TargetObject.transform.rotation = Rotation;
        EnemyInfo enemyInfo = TargetObject.GetComponent<EnemyInfo>();
        if (enemyInfo != null)
        {
            enemyInfo.EnemyAbility = EnemyAbility;
        }

        RewardInfo rewardInfo = TargetObject.GetComponent<RewardInfo>();
        if (rewardInfo != null)
        {
            rewardInfo.lootCount = EnemyAbility.LootCount;
            rewardInfo.LootItemId = EnemyAbility.EnemyID;
            rewardInfo.LootZemId = EnemyAbility.EnemyID;
            rewardInfo.Score = SpawnstageLeveling.AddLevelingScore(EnemyAbility.Score);
            rewardInfo.OriginScore = EnemyAbility.Score;
            if (SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.EASY)
            {
                rewardInfo.lootZemRate = 0;
            }
            else
            {

                rewardInfo.lootZemRate = EnemyAbility.LootZem;
            }
            rewardInfo.lootItemRate = EnemyAbility.LootItem;
        }

        EnemyBaseBehavior enemyBaseBehavior = TargetObject.GetComponent<EnemyBaseBehavior>();
        if (enemyBaseBehavior != null)
        {
            Vector3 AppearPosition;
            if ((SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_KILLER_B) || (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_HUNTING_C) ||
                (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_HORIZONTAL) || (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_DIAMOND) ||
                (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_GROUPM) || (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_GROUPW) ||
                (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_SHAPEW) || (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_SHAPEM))
            {
                AppearPosition = SpawnTable.GetSpawnPosition(0);
                AppearPosition = GetAppearPosition(SpawnType, AppearPosition, SpawnPosition, SpawnIndex, mDisAppearPos,SpawnPositionPattern);
            }
            else if (SpawnPositionPattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT || SpawnPositionPattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT)
            {
                AppearPosition = SpawnPosition;                                                         //appear position = spawnPosition 으로 해서 intoposition으로 이동시키지 않게..	(디비: appear = none)
            }
            else
            {
                AppearPosition = SpawnTable.GetSpawnPosition(0);
                AppearPosition = GetAppearPosition(SpawnType, AppearPosition, SpawnPosition, SpawnIndex, mDisAppearPos, SpawnPositionPattern);
            }

            enemyBaseBehavior.SetMoveHandler(SpawnPositionPattern, MoveType, SpawnType);				//MoveHandler 셋
            // The ability is read through enemyInfo, so any enemy with EnemyBaseBehavior also
            // needs an EnemyInfo component.
            enemyBaseBehavior.SetMissileAbility(SpawnstageLeveling.AddLevelingMissile(enemyInfo.EnemyAbility));			
            
            enemyBaseBehavior.SetQuickShotTime(EnemyAbility.QuickshotTime);
            enemyBaseBehavior.SetEnemyPrefabNum(EnemyAbility.EnemyID);
            enemyBaseBehavior.SetEnemyLevel(EnemyAbility.Level);
            // CurrentSpawnIndex is still the row being spawned, because SpawnRoutine advances it
            // only after the whole row is done.
            enemyBaseBehavior.SetEnemySpawnID(CurrentSpawnIndex);
            enemyBaseBehavior.SetEnemyMaxCount(SpawnIndexEnemyMaxCount);
            enemyBaseBehavior.SetMissileType(EnemyAbility.AttackType, EnemyAbility.AttackCount);

            enemyBaseBehavior.SetSquadronType(SpawnType);
            enemyBaseBehavior.SetMoveType(MoveType);
            enemyBaseBehavior.SetMovePosition(AppearPosition, mDisAppearPos, SpawnPosition);								//movePosition 셋
            enemyBaseBehavior.SetMovePattern(SpawnPositionPattern, SpawnIndex);
            enemyBaseBehavior.SetBezierPosition(mBezierPos);
        }
        TargetObject.BroadcastMessage("AfterSpawned");

        return TargetObject;
    }

    private Vector3 GetAppearPosition(SQUADRON_TYPE SpawnType, Vector3 AppearPosition, Vector3 SpawnPos, int SpawnIndex,Vector3 DisAppearPosition,SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        return SpawnTable.GetAppearPosition(SpawnType, AppearPosition, SpawnPos, SpawnIndex, DisAppearPosition, SpawnPositionPattern);
    }
    /// <summary>
    /// Returns null for ids the game data does not know; Spawn logs that case.
    /// </summary>
    private QDataEnemyAbility GetEnemyAbility(int EnemyIndex)           //GameDataTable에서 불러오는듯
    {
        QDataEnemyAbility EnemyAbilityDB = Global.GameDataMgr.FindEnemyAbilityData(EnemyIndex);
        if (EnemyAbilityDB != null)
        {
            return EnemyAbilityDB;
        }
        return null;
    }
    #endregion

    #region BossSkill
    /// <summary>
    /// Dispatches a boss skill to SpawnEnemyBossSkill; skill types not listed here do nothing. The
    /// shork missile skill first refills the shared random slot arrays using SummonLevel.
    /// </summary>
    public void BossSkillSummon(BOSS_SKILL_TYPE SkillType, int SummonCount, int SummonLevel, bool isBoss)
    {
        switch (SkillType)
        {
            case BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNGUARDMACHINE:
                SpawnBossSkill.SpawnGuardMachine(SummonCount, SummonLevel, isBoss);
                break;
            case BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNRIDER:
                SpawnBossSkill.SpawnRider(SummonCount, SummonLevel, isBoss);
                break;
            case BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNSHIELDRIDER:
                SpawnBossSkill.SpawnShieldRider(SummonCount, SummonLevel, isBoss);
                break;
            case BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNSHORKMISSILE:
                SetRandomIndex(SummonLevel);
                SpawnBossSkill.SpawnShorkMissile(SummonCount, SummonLevel, isBoss);
                break;
            case BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNROCKETRIDER:
                SpawnBossSkill.SpawnRocketRider(SummonCount, SummonLevel, isBoss);
                break;
        }
    }

    /// <summary>
    /// Runs each inspector toggle once and clears it; toggle 3 sets the random slots for 3 before
    /// the summon sets them again.
    /// </summary>
    public void TestBossSkill()
    {
        if (testBossSS)
        {
            BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNGUARDMACHINE, 5, 1, false);
            testBossSS = false;
        }
        if (testBossSS2)
        {
            BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNRIDER, 5, 5, false);
            testBossSS2 = false;
        }
        if (testBossSS3)
        {
            SetRandomIndex(3);

            BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNSHORKMISSILE, 5, 3, false);
            testBossSS3 = false;
        }
        if (testBossSS4)
        {
            BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNROCKETRIDER, 5, 3, false);
            testBossSS4 = false;
        }
    }

    #endregion

    #region QuickShot For Rider

    /// <summary>
    /// A quick-shot time of 0 returns at once.
    /// </summary>
    public void CheckQuickShot(float mQuickShotTime, float mAppearTime)
    {
        if (mQuickShotTime == 0)
        {
            return;
        }
        else
        {
            float CheckTime = Time.time - mAppearTime;
        }

    }

    #endregion

    #region ShorkMissile

    /// <summary>
    /// Seconds counted by the shork missile timer, using smoothed frame time without Spawnspeed.
    /// </summary>
    private float CurrentTime;

    /// <summary>
    /// With no missiles in the current stage, it only counts time toward the next stage. Otherwise,
    /// once CurrentTime passes ShorkMissileShootTime, it fires ShorkMissileShootCount missiles and
    /// schedules the next shot AddShorkMissileShootTime later. With the defaults of 10 and 60,
    /// shots come near 10, 20, 30, 40, 50 and 60 seconds. The stage check only runs after a shot,
    /// so the shot just past 60 moves to the next stage and restarts both timers.
    /// </summary>
    private void ShootShorkMissile()
    {
        if (ShorkMissileShootCount <= 0)
        {
            CurrentTime += Time.smoothDeltaTime ;
            CheckStandardTime();
            return;
        }

        if (CurrentTime > ShorkMissileShootTime)
        {
            SetRandomIndex(ShorkMissileShootCount);
            // The summon count is 0; the volley size travels as the summon level.
            BossSkillSummon(BOSS_SKILL_TYPE.BOSS_SKILL_SPAWNSHORKMISSILE, 0, ShorkMissileShootCount, false);

            SetShorkMissileShootTime();

            CurrentTime += Time.smoothDeltaTime;
            CheckStandardTime();
        }
        else
        {
            CurrentTime += Time.smoothDeltaTime;
        }
    }

    /// <summary>
    /// Past StandardTimeToSecond, the count moves to the next stage and the timers restart from
    /// zero.
    /// </summary>
    private void CheckStandardTime()
    {
        if (CurrentTime > StandardTimeToSecond)
        {
            AddShorkMissileToStage();
            SetShorkMissileData();
        }
    }

    #region SHORK_MISSILE
    /**
    각 단계별 증가 Count
    */
    public int[] AddShorkMissileCount;
    /// <summary>
    /// Missiles per volley in the current stage, taken from AddShorkMissileCount.
    /// </summary>
    private int ShorkMissileShootCount;
    /**
     * delta타임 60초마다 shorkMissile 숫자 추가
     */

    private int stageIndex = 0;
    
    /// <summary>
    /// Starts at stage 0, so AddShorkMissileCount needs at least one entry.
    /// </summary>
    private void InitShorkMissileSystem()
    {
        ShorkMissileShootCount = AddShorkMissileCount[stageIndex];

    }
    /// <summary>
    /// Steps to the next stage, and past the last entry the count keeps its final value. With three
    /// entries the stages go 0, 1 and 2; stageIndex then becomes 3 with the count unchanged, and
    /// later calls return early.
    /// </summary>
    private void AddShorkMissileToStage()
    {
        if (stageIndex > AddShorkMissileCount.Length -1)
        {
            return;
        }
        stageIndex = stageIndex + 1;

        if (stageIndex < AddShorkMissileCount.Length)
        {
            ShorkMissileShootCount = AddShorkMissileCount[stageIndex];
        }
    }

    /**
	각 단계별 증가 Time*/
    private void SetShorkMissileShootTime()
    {
        // Each volley pushes the next one further back: with the defaults, 10 becomes 20, then 30.
        ShorkMissileShootTime += AddShorkMissileShootTime;
    }

    /**
	 각 변수의 Timer초기화 및 SetUp*/
    private void SetShorkMissileData()
    {
		ShorkMissileShootTime = AddShorkMissileShootTime;		//스테이지 넘어갈때 WARP 되는 Aspect에 따라서 ShorkMissile 발사 간격 달라지는 것 방지.
        CurrentTime = 0;
    }
    #endregion
    #endregion
}
