/*
 * Picks and spawns bosses for a stage from the boss-appear table, walking a 1-based row index that
 * wraps after the last row. ProcessAppearLogic and ProcessAppear_NewHunttingModeLogic read the
 * current row and randomly choose BossCount distinct entries from its Champ or Boss list, skipping
 * names in a four-slot recent history. They spawn each choice through AppearBoss, then announce
 * the last one and advance the index. In hell mode both read row 1, and the hunting variant also
 * scales opponent attack and a boss ID offset by round counters. StartHellMode and
 * HellModeBossAppear schedule the heavy gunner's spawn and later re-entries, sharing the
 * heavygunner field and those counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSpawner : MonoBehaviour
{
	/// <summary>
	/// 1-based row of the boss-appear table used for the next appearance; Start moves it from 0 to
	/// 1, and add_next_index wraps it back to 1 after BossMaxCount.
	/// </summary>
	private int currentDataIndex;

	/// <summary>
	/// Row loaded by NextAppearData for currentDataIndex; hell mode overwrites it with row 1 before
	/// each appearance.
	/// </summary>
	private QDataBossApper appearData;
	/// <summary>
	/// Last non-champ row that spawned; ShowBossAppearUI shows nothing until it is set.
	/// </summary>
	private QDataBossApper preAppearData;

	private bool m_appeared;
	public bool Appeared { get { return m_appeared; } set { m_appeared = value; } }

	/// <summary>
	/// Number of bosses spawned by AppearBoss and not yet passed to destroy_boss;
	/// is_destroy_all_boss is true only at exactly zero.
	/// </summary>
	private int appear_boss_count = 0;

	public GameObject BossWarning;
	public GameObject HellStageMotion;

	public Transform WarningPos;
	public List<GameObject> BossObjectList = new List<GameObject>();

	/// <summary>
	/// Base boss ability ID for the hell-mode heavy gunner; SpawnHeavyGunner and CallHeavyGunner
	/// add a skill level offset to it.
	/// </summary>
	private int HellBigBossBaseId = 100601;

	public int BossMaxCount;

	/// <summary>
	/// Names of the last four spawned bosses, newest at index 0; a candidate whose name is listed
	/// here is skipped during selection. Allocated in Start, so selection needs Start to have run.
	/// </summary>
	private string[] PrevAppearBossName;

	bool isPlaying = false;
	
	//if HellMode On, Aboaut New HuntingMode
	private int HellModeRound_AboutATK;				//this one basic mechanics is open..
	/// <summary>
	/// These counters are reset by ReSetHellModeRoundCount; HellBossLvUpAdd is added to every boss
	/// ID chosen by ProcessAppear_NewHunttingModeLogic.
	/// </summary>
	private int HellModeRound_AboutSmallBossLv;
	private int HellModeRound_AboutBigBossSkillLv;
	private int HellBossLvUpAdd;

	private BossHeavyGunnerBehavior heavygunner;
	
	// Use this for initialization
	void Start ()
	{
		// Runs first so BossMaxCount holds the table row count before any index wrap is checked.
		SetBossAppearTableByModeLevel();
		
		// Moves the index from 0 to the first table row, 1.
		currentDataIndex++;
		NextAppearData();
		
		Global.PlayerInfo.GameInfo.OnPlayerPlay += OnPlayerPlays;
		Global.PlayerInfo.GameInfo.OnPlayerDied += OnPlayerDied;

		PrevAppearBossName = new string[4];
	}


	void SetBossAppearTableByModeLevel()
	{
		// Both cases do nothing, so the row count comes from the same table in every mode.
		switch(SetupDataInfo.Get.ModeLevel)
		{
		case (int)MODE_LEVEL_TYPE.NORMAL:
			break;
		case (int)MODE_LEVEL_TYPE.HELL:
			break;
		}
		
		DataTableType BossAppearTable = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eBossAppear);
		BossMaxCount = BossAppearTable.Count;
	}

	void OnPlayerPlays()
	{
		isPlaying = true;
	}
	
	void OnPlayerDied()
	{
		isPlaying = false;
	}

	void NextAppearData()
	{
		appearData = Global.GameDataMgr.FindBossAppearData(currentDataIndex);
	}

	public void PassBoss(int JumpCount)
	{
		// Unlike add_next_index, this does not wrap at BossMaxCount.
		currentDataIndex += JumpCount;
		NextAppearData();
	}

	public int get_data_index()
	{
		return currentDataIndex;
	}
	public void set_next_index(int idx)
	{
		// Indexes above BossMaxCount are ignored and the current row is kept.
		if (idx <= BossMaxCount)
		{
			currentDataIndex = idx;
			NextAppearData();
		}
	}
	
	public void add_next_index()
	{
		currentDataIndex++;
		// Example: with BossMaxCount 5, index 5 becomes 6 and is reset to 1.
		if (currentDataIndex > BossMaxCount)
		{
			currentDataIndex = 1;
		}
		
		NextAppearData();
		
	}

	// Update is called once per frame
	void Update ()
	{
		if (false == isPlaying)
			return;
	}


	public void enter_boss()
	{
		appear_boss_count++;
	}

	public void destroy_boss()
	{
		appear_boss_count--;
	}

	public bool is_destroy_all_boss()
	{
		if (appear_boss_count == 0)
			return true;

		return false;
	}


	/// <summary>
	/// Returns true when the boss's name is not in the history; a missing ability row returns
	/// false, so that entry is never picked.
	/// </summary>
	bool CheckPrevAppearBossName(int bossid)
	{
		bool bresult = true;
		QDataBossAbility bossAbility = Global.GameDataMgr.FindBossAbilityData(bossid);
		if (bossAbility == null)
		{
			Debug.LogError("Not Find BossAbility Data in BossSpawner");
			return false;
		}

		for (int i = 0; i < 4; i++) 
		{
			if (PrevAppearBossName[i] == bossAbility.BossName) 
			{
				bresult = false;
			}
		}

		return bresult;
	}

	void InsertPrevAppearBossName(int bossid, bool isChamp)
	{
		QDataBossAbility bossAbility = Global.GameDataMgr.FindBossAbilityData(bossid);
		if (bossAbility == null)
		{
			Debug.LogError("Not Find BossAbility Data in BossSpawner");
			return;
		}

		// Shifts the history one slot toward the end, dropping the oldest name at index 3.
		for (int i = 3; i >= 1; i--) 
		{
			PrevAppearBossName[i] = PrevAppearBossName[i-1];
		}
		PrevAppearBossName[0] = bossAbility.BossName;

		// Champ spawns also overwrite slot 2. Example: history [A,B,C,D] plus champ E gives
		// [E,A,E,C] instead of [E,A,B,C].
		if (isChamp) 
		{
			PrevAppearBossName[2] = bossAbility.BossName;
		}
	}


	void ReSetHellModeRoundCount()
	{
		HellModeRound_AboutATK = 0;							//this one basic mechanics is open..
		HellModeRound_AboutSmallBossLv = 0;
		HellModeRound_AboutBigBossSkillLv = 0;
		HellBossLvUpAdd = 0;
	}


	public void ProcessAppear_NewHunttingModeLogic()
	{
		PlayerInfo.NewHunttingModeAbility currentDifficultyInfo = null;
		if (SetupDataInfo.Get.ModeLevel == 2) //=Hell
		{
			// Hell mode draws from row 1 whatever currentDataIndex holds.
			appearData = Global.GameDataMgr.FindBossAppearData( 1 );
			currentDifficultyInfo = 
				Global.PlayerInfo.GetDic_NewHunttingModeAbilityContent (Global.PlayerInfo.NewHunttingMode_Difficulty);
			
			int minATK = currentDifficultyInfo.OpponentLowATK;
			int maxATK = currentDifficultyInfo.OpponentTopATK;
			int lvUpATK = currentDifficultyInfo.UpAtkByEveryRound;
			
			// Attack grows by lvUpATK per round and is clamped to maxATK; the counter increments
			// after use, so the first round uses minATK. Example: min 100, step 20, max 150 gives
			// 100, 120, 140, 150.
			int tmpCurAtk = minATK + (lvUpATK * HellModeRound_AboutATK);
			HellModeRound_AboutATK ++;
			if( tmpCurAtk > maxATK ) tmpCurAtk = maxATK;
			
			Global.PlayerInfo.NewHunttingMode_CurrentATK = tmpCurAtk;			
			Global.PlayerInfo.SetfHurtRatio(
				Global.PlayerInfo.GetCurrentShipsATK(), 
				Global.PlayerInfo.NewHunttingMode_CurrentATK);
			
			
			//Add Lv
			int tmpMinSmallLv;
			int tmpMaxSmallLv;
			
			tmpMinSmallLv = currentDifficultyInfo.SmallBossLowLv;
			tmpMaxSmallLv = currentDifficultyInfo.SmallBossTopLv;
			
			// The ID offset starts at SmallBossLowLv-1 and grows by one per round while the level
			// stays within SmallBossTopLv, then stops. Example: low 3, top 5 gives offsets 2, 3,
			// 4, 4.
			int tmpCurSmallLv = tmpMinSmallLv + HellModeRound_AboutSmallBossLv;
			if( tmpCurSmallLv <= tmpMaxSmallLv )
			{
				if( HellModeRound_AboutSmallBossLv == 0 )
				{
					HellBossLvUpAdd = tmpMinSmallLv-1;
				}
				else
				{
					HellBossLvUpAdd ++;
				}
			}

			HellModeRound_AboutSmallBossLv ++;
		}
		
		
		//Champ 중복체크
		bool bIsChamp = false;
		// The row counts as champ if any Champ entry is nonzero; selection then uses only Champ,
		// otherwise only Boss.
		for (int i = 0; i < appearData.Champ.Length; i++) 
		{
			if(appearData.Champ[i] != 0)
			{
				bIsChamp = true;
			}
		}
		//Step1 Get Boss Count
		bool[] temp;
		
		if (bIsChamp)
		{
			temp = new bool[appearData.Champ.Length];
		}
		else
		{
			temp = new bool[appearData.Boss.Length];
		}
		
		for (int i = 0; i < temp.Length; i++) 
		{
			temp[i] = false;
		}
		int count = 0;
		// Draws random slots until BossCount distinct ones with a nonzero ID and a name not in the
		// history are marked, so the loop ends only if the row has at least BossCount such
		// entries.
		while(count != appearData.BossCount)
		{
			int randomIndex = Random.Range(0,temp.Length);
			if(!temp[randomIndex])
			{
				if(bIsChamp)
				{
					if(appearData.Champ[randomIndex] != 0 && CheckPrevAppearBossName(appearData.Champ[randomIndex]))
					{
						temp[randomIndex] = true;
						count++;
					}
				}
				else
				{
					if(appearData.Boss[randomIndex] != 0 && CheckPrevAppearBossName(appearData.Boss[randomIndex]))
					{
						temp[randomIndex] = true;
						count++;
					}
				}
			}
		}
		int bossspawnID = 0;
		for (int i = 0; i < temp.Length; i++) 
		{
			if(temp[i])
			{
				if(bIsChamp)
				{
					// bossspawnID keeps the last spawned ID, which the warning, event and UI below
					// use.
					bossspawnID = appearData.Champ[i] + HellBossLvUpAdd;
				}
				else
				{
					bossspawnID = appearData.Boss[i] + HellBossLvUpAdd;
				}
				
				//BossSpawn
				BossAppearInfo bInfo;
				bInfo.BossID = bossspawnID;
				bInfo.StageLevel = 1;
				
				AppearBoss(bInfo);
				// Recorded after each spawn, so with several bosses the last one ends up in slot
				// 0.
				InsertPrevAppearBossName(bossspawnID,bIsChamp);
			}
		}

		Appeared = true;

		// Champ appearances skip the warning, the event and the UI, and leave preAppearData
		// unchanged.
		if (!bIsChamp) 
		{
			ShowWarning();
			preAppearData = appearData;
			if (Global.PlayerInfo.GameInfo.OnBossAppeared != null)
	        {	
	            Global.PlayerInfo.GameInfo.OnBossAppeared.Invoke(bossspawnID);
	        }
			
			ShowBossAppearUI(bossspawnID);
		}

		// Advances to the next table row, even in hell mode where row 1 is read anyway.
		add_next_index();
	}

	//Shooting
	public void ProcessAppearLogic()
	{
		// Same selection and spawn flow as the hunting variant, but with no attack scaling and no
		// boss ID offset.
		if (SetupDataInfo.Get.ModeLevel == 2) //=Hell
		{
			appearData = Global.GameDataMgr.FindBossAppearData( 1 );
		}
			
		
		//Champ 중복체크
		bool bIsChamp = false;
		for (int i = 0; i < appearData.Champ.Length; i++) 
		{
			if(appearData.Champ[i] != 0)
			{
				bIsChamp = true;
			}
		}
		//Step1 Get Boss Count
		bool[] temp;

		if (bIsChamp)
		{
			temp = new bool[appearData.Champ.Length];
		}
		else
		{
			temp = new bool[appearData.Boss.Length];
		}

		for (int i = 0; i < temp.Length; i++) 
		{
			temp[i] = false;
		}
		int count = 0;
		while(count != appearData.BossCount)
		{
			int randomIndex = Random.Range(0,temp.Length);
			if(!temp[randomIndex])
			{
				if(bIsChamp)
				{
					if(appearData.Champ[randomIndex] != 0 && CheckPrevAppearBossName(appearData.Champ[randomIndex]))
					{
						temp[randomIndex] = true;
						count++;
					}
				}
				else
				{
					if(appearData.Boss[randomIndex] != 0 && CheckPrevAppearBossName(appearData.Boss[randomIndex]))
					{
						temp[randomIndex] = true;
						count++;
					}
				}
			}
		}
		int bossspawnID = 0;
		for (int i = 0; i < temp.Length; i++) 
		{
			if(temp[i])
			{
				if(bIsChamp)
				{
					// IDs are used as stored in the row.
					bossspawnID = appearData.Champ[i];
				}
				else
				{
					bossspawnID = appearData.Boss[i];
				}
				//BossSpawn
				BossAppearInfo bInfo;
				bInfo.BossID = bossspawnID;
				bInfo.StageLevel = 1;

				AppearBoss(bInfo);
				InsertPrevAppearBossName(bossspawnID,bIsChamp);
			}
		}


		Appeared = true;

		if (!bIsChamp) 
		{
			ShowWarning();
			preAppearData = appearData;
			if (Global.PlayerInfo.GameInfo.OnBossAppeared != null)
	        {	
	            Global.PlayerInfo.GameInfo.OnBossAppeared.Invoke(bossspawnID);
	        }
			
			ShowBossAppearUI(bossspawnID);
		}


		add_next_index();
	}
	
	
	void ShowWarning()
	{
		Global.PrefabMgr.ParticleSpawn(BossWarning.transform, WarningPos.position, WarningPos.rotation);
	}
	
	
	/// <summary>
	/// Spawns the prefab at BossObjectList[BossType] as a child of this spawner at its local
	/// origin, sets HP and rewards from the ability row, and counts it in appear_boss_count.
	/// Returns null when the ability row is missing, the type is past the list, or the list entry
	/// is null; nothing is counted then.
	/// </summary>
	public GameObject AppearBoss(BossAppearInfo mData)
	{
		QDataBossAbility bossAbilityData = QGameDataMgr.Get.FindBossAbilityData(mData.BossID);
		if (bossAbilityData == null)
		{
			return null;
		}
		
		int type = (int)bossAbilityData.BossType;
		
		if (type >= BossObjectList.Count)
		{
			return null;
		}
		
		GameObject pBoss = BossObjectList[type] as GameObject;
		if(null != pBoss)
		{
			GameObject boss = Global.PrefabMgr.EnemySpawn(pBoss.transform);
			boss.transform.parent = gameObject.transform;
			boss.transform.localPosition = Vector3.zero;
			
				//for demonstration, Changed Zem Boss Position. Because, hide Zemboss to edge tree...
				if(!Global.PlayerInfo.isCompDemonstrationTut && type == 89) //89 == Boss_Enum.Boss.ZEMBOSS
				{
					transform.Translate(0, -80, 0);
				}

			
			BossAttackBehavior background = boss.GetComponent<BossAttackBehavior>();
			if(background)
			{
				Global.BossSpawnEditMode_StageLevel = mData.StageLevel;

				//Add HP with Stage Level
				DamageInfo damageInfo = boss.GetComponent<DamageInfo>();
				if(damageInfo)
				{
					// Every caller in this class passes StageLevel 1, so they take the regular
					// leveling HP path.
					if(mData.StageLevel > 1)
					{
						damageInfo.MaxHp = SpawnEnemyMgr.Get.SpawnstageLeveling.AddBossLevelingHPforEditMode(bossAbilityData.HP, mData.StageLevel);
					}
					else
					{
						damageInfo.MaxHp = SpawnEnemyMgr.Get.SpawnstageLeveling.AddBossLevelingHp(bossAbilityData.HP);
					}
				}

				background.BossAbility = bossAbilityData;
			}

			//Add CashItem Type
			RewardInfo rewardInfo = boss.GetComponent<RewardInfo>();
			if(rewardInfo)
			{
				rewardInfo.lootCount = bossAbilityData.LootCount;
				rewardInfo.LootItemId = bossAbilityData.BossID;
				rewardInfo.LootZemId = bossAbilityData.BossID;
				rewardInfo.Score = SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingScore( bossAbilityData.Score );
				rewardInfo.OriginScore = bossAbilityData.Score;
				// Normal mode sets the Zem drop rate to zero; other modes use the ability row's
				// rate.
				if(SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.NORMAL )
				{
					rewardInfo.lootZemRate = 0;
				}
				else
				{
					rewardInfo.lootZemRate = bossAbilityData.LootZem;
				}
				rewardInfo.lootItemRate = bossAbilityData.LootItem;
			}
			
			// Counted only after a successful spawn; destroy_boss must be called once per boss for
			// is_destroy_all_boss to return true.
			enter_boss();
			
			return boss;
		}
		
		return null;
	}
	
	
	void SetPlaying( bool playing )
	{
		isPlaying = playing;
	}
	
	void BossDisappeared()
	{
		Appeared = false;
	}



	//New 24 추가 보스 등장할 때, Type에 맞는 보스 이름 나오게끔
	void ShowBossAppearUI(int bossspawnID)
	{
		// Needs a prior non-champ appearance; the appearance paths set preAppearData just before
		// calling this.
		if (preAppearData != null) 
		{
			QDataBossAbility bossAbility = QGameDataMgr.Get.FindBossAbilityData(bossspawnID);
			if (bossAbility != null) 
			{
				GameObject bossAppearUIInstance = GameObject.FindGameObjectWithTag("BossAppearUI");
				if (null != bossAppearUIInstance) 
				{

					BossAppearUI bossAppearUI = bossAppearUIInstance.GetComponent<BossAppearUI>();
					if (null != bossAppearUI)
					{
						int stage = 0;
						// Hell mode shows the player's hell level, other modes the boss row's own
						// level.
						if(SetupDataInfo.Get.ModeLevel ==  (int)MODE_LEVEL_TYPE.HELL )	
						{
							stage = Global.PlayerInfo.HellModeCurrentLevel;
						}
						else
						{
							stage = bossAbility.Level;
						}
						bossAppearUI.Init( preAppearData.StageScript, bossAbility.BossName, stage );
					}
				}
			}
		}
	}



	/// <summary>
	/// Starts a hell run: resets round counters, announces the base ID at once, and spawns the
	/// heavy gunner three seconds later through Unity's name-based Invoke.
	/// </summary>
	public void StartHellMode()
	{
		ReSetHellModeRoundCount();
		
		if (Global.PlayerInfo.GameInfo.OnBossAppeared != null)
        {	
            Global.PlayerInfo.GameInfo.OnBossAppeared.Invoke(HellBigBossBaseId);
        }
		
		Appeared = true;

		Invoke("SpawnHeavyGunner",3.0f);
	}


	/// <summary>
	/// For later hell rounds: announces again and after three seconds runs CallHeavyGunner on the
	/// heavy gunner stored by SpawnHeavyGunner.
	/// </summary>
	public void HellModeBossAppear()
	{
		if (Global.PlayerInfo.GameInfo.OnBossAppeared != null)
			Global.PlayerInfo.GameInfo.OnBossAppeared.Invoke(HellBigBossBaseId);
		
		Appeared = true;
		Invoke("CallHeavyGunner",3.0f);
	}
	

	void CallHeavyGunner()
	{
		PlayerInfo.NewHunttingModeAbility currentDifficultyInfo = null;
		currentDifficultyInfo = 
			Global.PlayerInfo.GetDic_NewHunttingModeAbilityContent (Global.PlayerInfo.NewHunttingMode_Difficulty);
		
		int minBigBossSkillLv = currentDifficultyInfo.BigBossSkillLowLv;
		int maxBigBossSkillLv = currentDifficultyInfo.BigBossSkillTopLv;
		
		// Incremented before use, so the first call is one level above the spawn. Example with
		// base B, low 2, top 4: the spawn uses B+1, then calls give B+2, B+3 and stay at B+3.
		HellModeRound_AboutBigBossSkillLv ++ ;
		
		int tmpCurId = 	(HellBigBossBaseId - 1) + minBigBossSkillLv + HellModeRound_AboutBigBossSkillLv;
		
		if( tmpCurId > ( (HellBigBossBaseId - 1) + maxBigBossSkillLv) )
		{
			tmpCurId = ( HellBigBossBaseId - 1) + maxBigBossSkillLv;
		}
		
		Global.PlayerInfo.GameInfo.OnBossAppeared.Invoke(tmpCurId);
		
		//NewHuntingMode, Set Big Boss's Skill's Level(HP/ATK/LV)
		QDataBossAbility data = QGameDataMgr.Get.FindBossAbilityData(tmpCurId); 
		
		// With no stored heavy gunner only the event above is raised; skill setup and Enter are
		// skipped.
		if(heavygunner != null)
		{
			BossSkillManager bSkillManager = heavygunner.GetComponent<BossSkillManager>();
			if(bSkillManager != null)
			{
				bSkillManager.InitSkillManager(data);
				
				Debug.LogError("___________tmp_CurId:  " + tmpCurId);
			}
			
			Global.PlayerInfo.SetfHurtRatio(
				Global.PlayerInfo.GetCurrentShipsATK(), 
				Global.PlayerInfo.NewHunttingMode_CurrentATK);
		}

		if(heavygunner != null)
		{
			heavygunner.Enter();
		}
		
	}

	void SpawnHeavyGunner()
	{
		PlayerInfo.NewHunttingModeAbility currentDifficultyInfo = null;
		currentDifficultyInfo = 
			Global.PlayerInfo.GetDic_NewHunttingModeAbilityContent (Global.PlayerInfo.NewHunttingMode_Difficulty);
		
		int minBigBossSkillLv = currentDifficultyInfo.BigBossSkillLowLv;

		// Spawns at the lowest skill level: base plus BigBossSkillLowLv minus one.
		int tmpCurId = (HellBigBossBaseId + minBigBossSkillLv) - 1;

		Global.PlayerInfo.SetfHurtRatio(
			Global.PlayerInfo.GetCurrentShipsATK(), 
			Global.PlayerInfo.NewHunttingMode_CurrentATK);
		
		Debug.LogError("BossSpawnID:______________  " + tmpCurId);
		
		BossAppearInfo bInfo;
		bInfo.BossID = tmpCurId;
		bInfo.StageLevel = 1;
		
		GameObject heavyGunner = AppearBoss(bInfo);
		// Stored so later CallHeavyGunner calls re-initialize and re-enter the same object.
		heavygunner = heavyGunner.GetComponent<BossHeavyGunnerBehavior>();		

		if(heavygunner != null)
		{
			heavygunner.Init();

			if(HellStageMotion != null && SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
			{
				HellStageMotion.GetComponent<HUDStageInfoHandler>().HellStageBossMotion();
			}
		}
		else
		{
			Debug.LogError("BossSpawner.cs SpawnHeavyGunner(): HeavyGunner Doesn't have BossHeavyGunnerBehavior.cs");
		}
		if(Global.PlayerInfo.GameInfo.OnBossAppeared != null)
		{	
			Global.PlayerInfo.GameInfo.OnBossAppeared.Invoke(tmpCurId);
		}

		Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.HeavyGunnerEnter.transform, WarningPos.position, WarningPos.rotation);
		
		
		QSoundMgr.Get.Play("Sound/Sound/Hell_Boss_Appear_effect_Obj", false);
		QSoundMgr.Get.Play("Sound/Sound/BossCome_Obj", false);
	}
}
