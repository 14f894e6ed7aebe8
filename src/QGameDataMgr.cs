/*
 * Loads the game's encrypted data tables once and returns typed rows from them. The singleton Get
 * loads a prefab from Resources, takes its QGameDataMgr component and calls Init. Init decrypts
 * each usable slot of m_cryptData, where the slot number is the GAME_DATA_TYPE value, and parses
 * the text into a QGameDataTable stored under that type. Parsing calls back into the static
 * CreateTable factory to build one row object per CSV line. Init then sorts the parts rows into
 * lists by plane group and syncs player data. The Find methods choose a table, often by the
 * current mode level, and return a row either by key or by scanning the whole table.
 */
using UnityEngine;
using System.Collections;
using LitJson;

[System.Serializable]
public class QGameDataMgr : MonoBehaviour
{
	/// <summary>
	/// Set by SignDataUpdateDate to the local time, formatted as a culture-dependent string, and
	/// serialized with the component.
	/// </summary>
	public string m_lastUpdateDate;

	/// <summary>
	/// Maps GAME_DATA_TYPE to QGameDataTable and is filled only through AddTable during Init. Once
	/// this holds any table, Init returns early.
	/// </summary>
	private Hashtable m_tableGameData = new Hashtable();
	/// <summary>
	/// Serialized encrypted sources, one slot per GAME_DATA_TYPE value. Init and
	/// CheckCryptDataCount both assume exactly 40 slots, so a type whose integer value is 40 or
	/// more has no slot.
	/// </summary>
	public QDataByteArray[] m_cryptData = new QDataByteArray[40];

	private static QGameDataMgr m_instance = null;
	/// <summary>
	/// Loads and initializes the container the first time it is read, then returns the cached
	/// instance on every later read.
	/// </summary>
	public static QGameDataMgr Get {
		get {
			if (null == m_instance) {
				// If the prefab is not found, m_instance stays null and this read returns null.
				// The next read tries to load it again.
				GameObject obj = (GameObject)UnityEngine.Resources.Load("GameData/QGameDataContainer");
				if (null != obj) {
					// m_instance is assigned before Init runs, so any Get made during Init returns
					// this same instance instead of loading the prefab a second time.
					m_instance = obj.GetComponent<QGameDataMgr>();
					m_instance.Init();
					// Keeps the container, and with it every loaded table and parts group, alive
					// across scene loads.
					GameObject.DontDestroyOnLoad(obj);
				}
			}
			return m_instance;
		}
	}

	public void OnApplicationQuit()
	{
		// Clearing the static makes the next Get load the prefab and run Init again.
		m_instance = null;
	}

	public void Init()
	{
		// Repeated calls do nothing once tables exist, so the parts group lists are never filled
		// twice.
		if (m_tableGameData.Count > 0)
			return;

		GAME_DATA_TYPE type;
		int maxCount = 40;
		// Walks all 40 slots; an empty slot means that type has no table.
		for (int i = 0; i < maxCount; ++i) {
			if (null == m_cryptData[i])
				continue;

			// A slot that fails IsSafe is skipped without logging, so its type has no table, and a
			// later GetDataTable or FindData on it throws.
			if (m_cryptData[i].IsSafe() == true)
			{ 
				// The slot index becomes the type; for example, slot 5 is stored as
				// (GAME_DATA_TYPE)5.
				type = (GAME_DATA_TYPE)i;
				// The decrypted string is passed to the QGameDataTable constructor, which parses
				// it as CSV.
				AddTable(type, QSecurityUtil.Get.Decrypt(m_cryptData[i].GetData()));
			}
		}

        // Reads the ePartsAbility table loaded above, so it must come after the loop.
        CreatePartsBaseGroupList();
        // Runs last, after every table and parts group list is in place.
        Global.PlayerInfo.SyncLocalData();
	}

	void AddTable(GAME_DATA_TYPE eType, string assetText)
	{
		// Hashtable.Add throws on a duplicate type. Init never produces one, because each slot
		// index is different.
		m_tableGameData.Add(eType, new QGameDataTable(eType, assetText));
	}
	
	public void CheckCryptDataCount()
	{
		// Any length other than 40 is replaced by a new array of empty slots, which drops every
		// existing entry.
		if(m_cryptData.Length != 40)
		{
			m_cryptData = new QDataByteArray[40];
		}
	}

	public void SetGameData(GAME_DATA_TYPE eType, byte[] cryptData)
	{
		// The slot is created on first use. The type's integer value must be below the array
		// length, or indexing throws IndexOutOfRangeException.
		if(null == m_cryptData[(int)eType])
		{
			m_cryptData[(int)eType] = new QDataByteArray();
		}
		m_cryptData[(int)eType].SetData(cryptData);	
	}

	public void SignDataUpdateDate()
	{
		// Uses the device's local time.
		m_lastUpdateDate = System.DateTime.Now.ToString();
	}

	/// <summary>
	/// Called by QGameDataTable.Load once per data line; the result is stored under that line's
	/// key. Several types share a row class. A type with no case here returns null, and Load stores
	/// that null as the row value.
	/// </summary>
	public static object CreateTable(GAME_DATA_TYPE eType, QGameDataTable dataTable, ArrayList arrayData)
	{
		switch(eType){
		case GAME_DATA_TYPE.eBossAbility:
			return QDataBossAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eBossSkill:
			return QDataBossSkill.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eBossPartsAbility:
			return QDataBossPartsAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eEnemyAbility:
			return QDataEnemyAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eEnemyAppear:
			return QDataEnemyAppear.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eBossAppear:
			return QDataBossApper.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eLootItem:
			return QDataLootItem.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eLootZem:
			return QDataLootZem.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eInGameItem:
			return QDataInGameItem.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eStoreItem:
			return QDataStoreItem.Create(dataTable, arrayData);	
		case GAME_DATA_TYPE.ePlaneAbility:
			return QDataPlaneAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eUpgradeWeapon:
			return QDataUpGradeWeapon.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eWeaponAddShot:
			return QDataWeaponAddShot.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eUpgradeAbility:
			return QDataUpGradeAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eUpgradeBomb:
			return QDataUpGradeBomb.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eSubAbility:
			return QDataSubAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eUpgradeSub:
			return QDataUpGradeSub.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eStore:
			return QDataStore.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eUItext:
			return QDataUIText.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eMessage:
			return QDataMessage.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eSysMessage:
			return QDataSysMessage.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eInAppBilling:
			return QDataBilling.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eHelperTip:
			return QDataHelpTip.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eStageLeveling:
			return QDataStageLeveling.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eBossHPLineCount:
			return QDataBossHPLineCount.Create(dataTable, arrayData);
        case GAME_DATA_TYPE.ePartsAbility:
            return QDataPartsAbility.Create(dataTable, arrayData);

        case GAME_DATA_TYPE.eLootParts:
            return QDataLootParts.Create(dataTable, arrayData);
        case GAME_DATA_TYPE.ePartsGradeValue:
            return QDataPartsGradeValue.Create(dataTable, arrayData);        
		case GAME_DATA_TYPE.ePartsChance:
            return QDataPartsChance.Create(dataTable, arrayData);        
        case GAME_DATA_TYPE.eGachaGoldCapsule:
            return QDataGoldCapsule.Create(dataTable, arrayData);
        case GAME_DATA_TYPE.eGachaCapsuleChance:
            return QDataCapsuleChance.Create(dataTable, arrayData);

		// The hell tables reuse the row classes of their normal counterparts, so their CSV text
		// must carry the columns those classes read.
		case GAME_DATA_TYPE.eEnemyAppearHell:
			return QDataEnemyAppear.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eBossAppearHell:
			return QDataBossApper.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eHellStageLeveling:
			return QDataStageLeveling.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eHellEnemyAbility:
			return QDataEnemyAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eHellBossAbility:
			return QDataBossAbility.Create(dataTable, arrayData);
		case GAME_DATA_TYPE.eHellBossSkill:
			return QDataBossSkill.Create(dataTable, arrayData);

        // Both hell loot-parts types are parsed as QDataLootParts, the same class as eLootParts.
        case GAME_DATA_TYPE.eLootPartsHell:
            return QDataLootParts.Create(dataTable, arrayData);
        case GAME_DATA_TYPE.eLootPartsHellHeavyGunner:
            return QDataLootParts.Create(dataTable, arrayData);
		}
		return null;
	}

	public DataTableType GetDataTable(GAME_DATA_TYPE eType)
	{
		// The Hashtable gives null for a type Init did not load, and the next line then throws
		// NullReferenceException. Callers must ask only for loaded types.
		QGameDataTable tableGameData = (QGameDataTable)m_tableGameData[eType];
		// Returns the table's live dictionary, not a copy, so any change to it is seen by every
		// Find method.
		return tableGameData.m_containerData;
	}

	public object FindData(GAME_DATA_TYPE eType, int key)
	{
		// A missing table throws as in GetDataTable; a loaded table with no row for key returns
		// null.
		QGameDataTable tableGameData = (QGameDataTable)m_tableGameData[eType];
		return tableGameData.FindData(key);
	}

	public QDataBossAbility FindBossAbilityData(int index)
	{
		// ModeLevel 2 selects the hell table. FindBossSkillData, FindEnemyAbilityData and
		// FindStageLeveling(int) make the same choice.
		if (SetupDataInfo.Get.ModeLevel == 2)
			return (QDataBossAbility)FindData(GAME_DATA_TYPE.eHellBossAbility, index);
		return (QDataBossAbility)FindData(GAME_DATA_TYPE.eBossAbility, index);
	}
	public QDataBossSkill FindBossSkillData(int index)
	{
		if (SetupDataInfo.Get.ModeLevel == 2)
		{
			// FindStageLeveling also sees ModeLevel 2 here, so it reads the hell stage-leveling
			// table at the player's current hell level.
			QDataStageLeveling data = Get.FindStageLeveling(Global.PlayerInfo.HellModeCurrentLevel);
			if (data != null)
			{
				// The skill key is shifted by the level's BossAddLevelValue. For example, index 5
				// with BossAddLevelValue 3 reads hell skill row 8; with no leveling row the index
				// is unchanged.
				index += data.BossAddLevelValue;
			}
			return (QDataBossSkill)FindData(GAME_DATA_TYPE.eHellBossSkill, index);
		}

		// Outside hell mode, an edit-mode stage level above 1 takes precedence over the spawn
		// manager's progress.
		if (Global.BossSpawnEditMode_StageLevel > 1)
		{
			int stageLevel = Global.BossSpawnEditMode_StageLevel;
			QDataStageLeveling data = Get.FindStageLeveling(stageLevel);
			if (data != null)
			{
				index += data.BossAddLevelValue;
			}
            
		}
		else if (SpawnEnemyMgr.Get != null && SpawnEnemyMgr.Get.SpawnstageLeveling != null)
		{
			// Uses the spawn manager's all-clear stage index. A value of 1 or below, or a missing
			// manager or leveling object, leaves the index unshifted.
			int stageLevel = SpawnEnemyMgr.Get.SpawnstageLeveling.GetAllClearStageIndex();
			if (stageLevel > 1)
			{
				QDataStageLeveling data = Get.FindStageLeveling(stageLevel);
				if (data != null)
				{
					index += data.BossAddLevelValue;
				}
			}
		}
		// The key may have been shifted above; the normal skill table is read either way.
		return (QDataBossSkill)FindData(GAME_DATA_TYPE.eBossSkill, index);
	}
	public QDataBossPartsAbility FindBossPartsAbilityData(int index)
	{
		return (QDataBossPartsAbility)FindData(GAME_DATA_TYPE.eBossPartsAbility, index);
	}
	public QDataEnemyAbility FindEnemyAbilityData(int index)
	{
		if (SetupDataInfo.Get.ModeLevel == 2)
			return (QDataEnemyAbility)FindData(GAME_DATA_TYPE.eHellEnemyAbility, index);
		return (QDataEnemyAbility)FindData(GAME_DATA_TYPE.eEnemyAbility, index);
	}
	public QDataEnemyAppear FindEnemyAppearData(int index, ENEMY_APPEAR_TABLE_TYPE mAppearTableType)
	{
		// Every table type other than EnemyAppearHell, including unlisted values, reads the normal
		// enemy-appear table.
		switch(mAppearTableType)
		{
			case ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0:
				return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
			case ENEMY_APPEAR_TABLE_TYPE.EnemyAppearHell:
				return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppearHell, index);
			default:
				return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
		}
	}
	public QDataEnemyAppear FindEnemyAppearData(int index)
	{
		return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
	}
    public QDataEnemyAppear FindTutorialAppearData(int index, int tutorialNum)
    {
		return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
    }
	public QDataBossApper FindBossAppearData(int index)
	{
		// ModeLevel is read as MODE_LEVEL_TYPE. HELL reads key 1 of the hell boss-appear table;
		// every other mode reads the normal table at index.
		switch ((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel)
		{
			case MODE_LEVEL_TYPE.HELL:
				return (QDataBossApper)FindData(GAME_DATA_TYPE.eBossAppearHell, 1);
			default:
				return (QDataBossApper)FindData(GAME_DATA_TYPE.eBossAppear, index);
		}
	}
	
	public QDataLootItem FindLootItemData(int index)
	{
		return (QDataLootItem)FindData(GAME_DATA_TYPE.eLootItem, index);
	}
	public QDataLootZem FindLootZemData(int index)
	{
		return (QDataLootZem)FindData(GAME_DATA_TYPE.eLootZem, index);
	}
	public QDataInGameItem FindInGameItemData(int index)
	{
		return (QDataInGameItem)FindData(GAME_DATA_TYPE.eInGameItem, index);
	}
	public QDataStoreItem FindStoreItemData(int index)
	{
		return (QDataStoreItem)FindData(GAME_DATA_TYPE.eStoreItem, index);
	}
	public QDataStoreItem FindStoreItemData(STORE_RETURN_TYPE returnType, STOREITEM_VALUETYPE valueType)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eStoreItem);
		// Scans every row and returns the first one, in the dictionary's enumeration order, that
		// matches both fields, or null if none does. The scanning overloads below work the same
		// way.
		foreach (QDataStoreItem data in tableData.Values)
		{
			if (data.ValueType == valueType && data.ReturnType == returnType)
				return data;
		}

		return null;
	}
	public QDataPlaneAbility FindPlaneAbilityData(int index)
	{
		return (QDataPlaneAbility)FindData(GAME_DATA_TYPE.ePlaneAbility, index);
	}
	public QDataPlaneAbility FindPlaneAbilityData(MAIN_PLANE_TYPE planeType)
	{
		DataTableType tableData = Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);
		foreach (QDataPlaneAbility data in tableData.Values)
		{
			if (data.PlaneType == planeType)
				return data;
		}

		return null;
	}
	public QDataUpGradeWeapon FindUpgradeWeaponData(int index)
	{
		return (QDataUpGradeWeapon)FindData(GAME_DATA_TYPE.eUpgradeWeapon, index);
	}
	public QDataUpGradeWeapon FindUpgradeWeaponData(int planeId, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eUpgradeWeapon);
		// Matches on PlaneID and PartsLevel together.
		foreach (QDataUpGradeWeapon data in tableData.Values)
		{
			if (data.PlaneID == planeId && data.PartsLevel == level)
				return data;
		}
		
		return null;
	}
	public QDataUpGradeWeapon FindUpgradeWeaponData(MAIN_PLANE_TYPE planeType, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eUpgradeWeapon);
		foreach (QDataUpGradeWeapon data in tableData.Values)
		{
			if (data.PlaneType == planeType && data.PartsLevel == level)
				return data;
		}
		
		return null;
	}
	public QDataUpGradeWeapon FindDarkSoulWeaponData(int level)
	{
		// Dark-soul weapon levels are stored under MAIN_PLANE_TYPE.DarkSoul1.
		return FindUpgradeWeaponData(MAIN_PLANE_TYPE.DarkSoul1, level);
	}

	public QDataWeaponAddShot FindWeaponAddShotData(int index)
	{
		return (QDataWeaponAddShot)FindData(GAME_DATA_TYPE.eWeaponAddShot, index);
	}
	public QDataWeaponAddShot FindWeaponAddShotData(int planeId, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eWeaponAddShot);
		foreach (QDataWeaponAddShot data in tableData.Values)
		{
			// This table matches on Level rather than PartsLevel.
			if (data.PlaneID == planeId && data.Level == level)
				return data;
		}
		
		return null;
	}

	public QDataUpGradeAbility FindUpgradeAbilityData(int index)
	{
		return (QDataUpGradeAbility)FindData(GAME_DATA_TYPE.eUpgradeAbility, index);
	}
	public QDataUpGradeAbility FindUpgradeAbilityData(int planeId, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eUpgradeAbility);
		foreach (QDataUpGradeAbility data in tableData.Values)
		{
			if (data.PlaneID == planeId && data.PartsLevel == level)
				return data;
		}
		
		return null;
	}
	public QDataUpGradeAbility FindUpgradeAbilityData(MAIN_PLANE_TYPE planeType, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eUpgradeAbility);
		foreach (QDataUpGradeAbility data in tableData.Values)
		{
			if (data.PlaneType == planeType && data.PartsLevel == level)
				return data;
		}
		
		return null;
	}
	public QDataUpGradeBomb FindUpgradeBombData(int index)
	{
		return (QDataUpGradeBomb)FindData(GAME_DATA_TYPE.eUpgradeBomb, index);
	}
	public QDataUpGradeBomb FindUpgradeBombData(int planeId, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eUpgradeBomb);
		foreach (QDataUpGradeBomb data in tableData.Values)
		{
			if (data.PlaneID == planeId && data.PartsLevel == level)
				return data;
		}
		
		return null;
	}
	public QDataSubAbility FindSubAbilityData(int index)
	{
		return (QDataSubAbility)FindData(GAME_DATA_TYPE.eSubAbility, index);
	}
	public QDataSubAbility FindSubAbilityData(SUB_TYPE subType)
	{
		DataTableType tableData = Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);
		foreach (QDataSubAbility data in tableData.Values)
		{
			if (data.SubType == subType)
				return data;
		}
		
		return null;
	}
	public QDataUpGradeSub FindUpgradeSubData(int subId, int level)
	{
		DataTableType tableData = GetDataTable(GAME_DATA_TYPE.eUpgradeSub);
		foreach (QDataUpGradeSub data in tableData.Values)
		{
			// Matches on SubID and Level together.
			if (data.SubID == subId && data.Level == level)
				return data;
		}
		
		return null;
	}
	
	public QDataUpGradeSub FindUpgradeSubData(int index)
	{
		return (QDataUpGradeSub)FindData(GAME_DATA_TYPE.eUpgradeSub, index);
	}
	public QDataStore FindStoreData(int index)
	{
		return (QDataStore)FindData(GAME_DATA_TYPE.eStore, index);
	}
	
	public QDataUIText FindUIText(eUIText enumValue)
	{
		// The eUIText value is used directly as the row key.
		return (QDataUIText)FindData(GAME_DATA_TYPE.eUItext, (int)enumValue);
	}

	public QDataMessage FindMessage(int index)
	{
		return (QDataMessage)FindData(GAME_DATA_TYPE.eMessage, index);
	}
	public string FindMessageString(eMessage enumValue)
	{
		// The row is dereferenced directly, so an id with no row throws NullReferenceException
		// instead of returning null.
		return ((QDataMessage)FindData(GAME_DATA_TYPE.eMessage, (int)enumValue)).Context;
	}

	public QDataSysMessage FindSysMessage(int index)
	{
		return (QDataSysMessage)FindData(GAME_DATA_TYPE.eSysMessage, index);
	}
	public QDataBilling FindBilling(int index)
	{
		return (QDataBilling)FindData(GAME_DATA_TYPE.eInAppBilling, index);
	}
	public QDataHelpTip FindHelpTip(int index)
	{
		return (QDataHelpTip)FindData(GAME_DATA_TYPE.eHelperTip, index);
	}

	public QDataStageLeveling FindStageLeveling(int index)
	{
		// Uses the current ModeLevel to choose the table. The overload taking a MODE_LEVEL_TYPE
		// below ignores the current setting.
		if (SetupDataInfo.Get.ModeLevel == 2)
		return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eHellStageLeveling, index);
		return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eStageLeveling, index);
	}
	public QDataStageLeveling FindHellStageLeveling(int index)
	{
		return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eHellStageLeveling, index);
	}
	public QDataStageLeveling FindStageLeveling(int index, MODE_LEVEL_TYPE modetype)
	{
		switch (modetype)
		{
			case MODE_LEVEL_TYPE.HELL:
				return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eHellStageLeveling, index);
		}// if문 내에 인자만 잡아내고 나머지는 디폴트로.
		return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eStageLeveling, index);
	}
    public QDataBossHPLineCount FindBossHPLineCount(int index)
    {
        return (QDataBossHPLineCount)FindData(GAME_DATA_TYPE.eBossHPLineCount, index);
    }

    public QDataPartsAbility FindPartsAbilityItem(int index)
    {
        return (QDataPartsAbility)FindData(GAME_DATA_TYPE.ePartsAbility, index);
    }
    /// <summary>
    /// Sorts each parts-ability row into the list for its MainPlaneGroup. Common rows are split
    /// further into grades B, A, S and R. A row with any other group or grade goes into no list.
    /// The lists are only appended to, so a second run would duplicate every entry.
    /// </summary>
    private void CreatePartsBaseGroupList()
    {
        DataTableType tableData = GetDataTable(GAME_DATA_TYPE.ePartsAbility);
        foreach (QDataPartsAbility data in tableData.Values)
        {
            switch (data.MainPlaneGroup())
            {
                case MAIN_PLANE_GROUP.Saver:
                    saverPartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.SkyWing:
                    skyWingPartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.Claymore:
                    claymorePartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.SilverHawk:
                    silverHawkPartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.Angel:
                    angelPartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.Ghost:
                    ghostPartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.Soul:
                    soulPartsGroup.Add(data);
                    break;
                case MAIN_PLANE_GROUP.Common:
                    switch (data.GetPartsGrade())
                    {
                        case PARTS_GRADE.B:
                            commonPartsBGroup.Add(data);
                            break;
                        case PARTS_GRADE.A:
                            commonPartsAGroup.Add(data);
                            break;
                        case PARTS_GRADE.S:
                            commonPartsSGroup.Add(data);
                            break;
                        case PARTS_GRADE.R:
                            commonPartsRGroup.Add(data);
                            break;
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// Filled only by CreatePartsBaseGroupList. As field initializers, these run at construction,
    /// so the lists exist before Init even though they are declared below it.
    /// </summary>
    private ArrayList saverPartsGroup = new ArrayList();
    private ArrayList skyWingPartsGroup = new ArrayList();
    private ArrayList claymorePartsGroup = new ArrayList();
    private ArrayList silverHawkPartsGroup = new ArrayList();
    private ArrayList angelPartsGroup = new ArrayList();
    private ArrayList ghostPartsGroup = new ArrayList();
    private ArrayList soulPartsGroup = new ArrayList();
    private ArrayList commonPartsBGroup = new ArrayList();
    private ArrayList commonPartsAGroup = new ArrayList();
    private ArrayList commonPartsSGroup = new ArrayList();
    private ArrayList commonPartsRGroup = new ArrayList();

    /// <summary>
    /// Builds a new list in a fixed order: common grade R, then the plane group's own parts, then
    /// common S, A and B. A group with no case below gets only the common parts. Rows forbidden for
    /// the plane's group are then removed.
    /// </summary>
    public ArrayList CompatiablePartsList(int planeBaseGroup)
    {
        ArrayList resultData = new ArrayList();

        resultData.AddRange(commonPartsRGroup);        
        // The same mapped group chooses the list added here and is compared against each row's
        // forbidden group below.
        MAIN_PLANE_GROUP partBaseType = Global.UtilFunction.GetPartsBaseGroup(planeBaseGroup);
        switch (partBaseType)
        {
            case MAIN_PLANE_GROUP.Saver:
                resultData.AddRange(saverPartsGroup);
                break;
            case MAIN_PLANE_GROUP.SkyWing:
                resultData.AddRange(skyWingPartsGroup);    
                break;
            case MAIN_PLANE_GROUP.Claymore:
                resultData.AddRange(claymorePartsGroup);   
                break;
            case MAIN_PLANE_GROUP.SilverHawk:
                resultData.AddRange(silverHawkPartsGroup); 
                break;
            case MAIN_PLANE_GROUP.Angel:
                resultData.AddRange(angelPartsGroup);    
                break;
            case MAIN_PLANE_GROUP.Ghost:
                resultData.AddRange(ghostPartsGroup);   
                break;
            case MAIN_PLANE_GROUP.Soul:
                resultData.AddRange(soulPartsGroup);    
                break;
        }

        resultData.AddRange(commonPartsSGroup);       
        resultData.AddRange(commonPartsAGroup);
        resultData.AddRange(commonPartsBGroup);

        // Forbidden rows are collected first and removed afterwards, because removing from an
        // ArrayList while a foreach walks it throws InvalidOperationException.
        ArrayList restrictData = new ArrayList();
        foreach (QDataPartsAbility data in resultData)
        {
            // A row is dropped only when BaseGroupForbidden is nonzero and its forbidden group
            // equals this plane's group.
            if (0 != data.BaseGroupForbidden && data.MainPlaneGroupForbidden() == partBaseType)
            {
                restrictData.Add(data);
            }
        }

        foreach (QDataPartsAbility data in restrictData)
        {
            // CreatePartsBaseGroupList puts each row into at most one list, so one Remove per row
            // clears it from the result.
            resultData.Remove(data);
        }

        return resultData;
    }

    /// <summary>
    /// Concatenates the group lists into a new list in a fixed order, with no forbidden-group
    /// filtering.
    /// </summary>
    public ArrayList AllPartsList()
    {
        ArrayList resultData = new ArrayList();

        resultData.AddRange(commonPartsRGroup); 
        resultData.AddRange(saverPartsGroup);
        resultData.AddRange(skyWingPartsGroup);  
        resultData.AddRange(claymorePartsGroup);
        resultData.AddRange(silverHawkPartsGroup);
        resultData.AddRange(angelPartsGroup);
        resultData.AddRange(ghostPartsGroup);
        resultData.AddRange(commonPartsSGroup);       
        resultData.AddRange(commonPartsAGroup);
        resultData.AddRange(commonPartsBGroup);


        return resultData;
    }

    public enum PARTS_LOOT_TYPE
    {
        Normal,
        Hell,
        HeavyGunner,
    }

    /// <summary>
    /// Starts as Normal, the enum's zero value, until a caller sets it. It chooses which loot-parts
    /// table FindLootParts reads.
    /// </summary>
    public PARTS_LOOT_TYPE PartsLootType { get; set; }

    public QDataLootParts FindLootParts(int index)
    {
        QDataLootParts lootPartsData = null;
        switch (PartsLootType)
        {
            case PARTS_LOOT_TYPE.Normal:
                lootPartsData = (QDataLootParts)FindData(GAME_DATA_TYPE.eLootParts, index);
                break;
            case PARTS_LOOT_TYPE.Hell:
                lootPartsData = (QDataLootParts)FindData(GAME_DATA_TYPE.eLootPartsHell, index);
                break;
            case PARTS_LOOT_TYPE.HeavyGunner:
                lootPartsData = (QDataLootParts)FindData(GAME_DATA_TYPE.eLootPartsHellHeavyGunner, index);
                break;
        }

        return lootPartsData;
    }

    public QDataPartsGradeValue FindPartsGradeValue(int index)
    {
        return (QDataPartsGradeValue)FindData(GAME_DATA_TYPE.ePartsGradeValue, index);
    }

    public QDataPartsChance FindPartsChance(int index)
    {
        return (QDataPartsChance)FindData(GAME_DATA_TYPE.ePartsChance, index);
    }

    /// <summary>
    /// Reads the gacha capsule chance table by row key; a missing row returns null.
    /// </summary>
    public QDataCapsuleChance FindCapsuleChance(int index)
    {
        return (QDataCapsuleChance)FindData(GAME_DATA_TYPE.eGachaCapsuleChance, index);
    }

    public QDataGoldCapsule FindGoldCapsule(int index)
    {
        return (QDataGoldCapsule)FindData(GAME_DATA_TYPE.eGachaGoldCapsule, index);
    }

} // QGameDataMgr
