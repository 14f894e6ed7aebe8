/*
 * Decides what a destroyed boss leaves behind. SetDropPartsList must run first: it hooks
 * OnBossDestroy to the boss-destroyed event and indexes the drop lists by StageID. On a kill,
 * OnBossDestroy picks heavy-gunner, hell or normal loot. It records that choice in
 * QGameDataMgr.PartsLootType and resolves a key for the drop list. Each listed ID either drops
 * that part directly or, if the parts table does not know it, triggers a roll in CheckCountPart.
 * That roll yields a B-grade part, a core pickup or nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// [기능 : 스테이지별 파츠 드랍확률를 계산한다]
/// </summary>
public class PartsDropMgr
{

    private GameObject StageInfoObject;

    public List<PartsDropList> PartsDropList = new List<PartsDropList>();
    /// <summary>
    /// The drop methods look lists up here by key rather than scanning PartsDropList.
    /// </summary>
    public Dictionary<int, PartsDropList> PartsDropDictionary = new Dictionary<int, PartsDropList>();
    public List<int> HeavyGunnerPartsDropList = new List<int>();
    
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void SetDropPartsList(List<PartsDropList> partsdroplist, List<int> gunnerdroplist = null)
    {
        // OnBossDestroy is the only path into the drop logic in this class. The hook is skipped
        // when GameInfo is null.
        if (Global.PlayerInfo.GameInfo != null)
            Global.PlayerInfo.GameInfo.OnBossDestoryed += OnBossDestroy;

        // The panel is cached only in the main game scene; GetCurrentStage finds it again when it
        // is missing.
        if (Application.loadedLevelName == "MainGameScene")
            StageInfoObject = Global.UtilFunction.GetChild_AtMainGame("StageInfoPanel");

        PartsDropList = partsdroplist;

        // A null list returns after the event hook, leaving the dictionary and gunner list as they
        // were.
        if (null == PartsDropList)
        {
            if (Application.loadedLevelName == "MainGameScene")
                Debug.Log("PartsDropList is Null. RES_START");
            return;
        }

        foreach (PartsDropList item in PartsDropList)
        {
            // Add throws when a StageID already exists, whether it comes from this list or from an
            // earlier call.
            PartsDropDictionary.Add(item.StageID, item);
        }


        // A null gunner list keeps the previous HeavyGunnerPartsDropList.
        if (null != gunnerdroplist)
        {
            HeavyGunnerPartsDropList = gunnerdroplist;
        }
    }

    void OnBossDestroy(GameObject targetObj)
    {
        // Hell-mode bosses are checked first, then ModeLevel 2 selects hell loot, and anything
        // else gets normal loot. PartsLootType is set before dropping because CheckCountPart reads
        // it to choose between the normal and hell range columns.
        if (Global.UtilFunction.IsHellModeBoss(targetObj))
        {
            QGameDataMgr.Get.PartsLootType = QGameDataMgr.PARTS_LOOT_TYPE.HeavyGunner;
            
            HeavyGunnerDropParts(targetObj.transform.position);
        }
        else if (SetupDataInfo.Get.ModeLevel == 2)
        {
            QGameDataMgr.Get.PartsLootType = QGameDataMgr.PARTS_LOOT_TYPE.Hell;
            

            // At 30 the handler returns before incrementing, so the count stops at 30 and that
            // kill drops nothing. Below 30 the count rises first, so the first hell boss uses key
            // 1.
            if (Global.PlayerInfo.GameInfo.HellBossCount == 30)
            {
                return;
            }

            Global.PlayerInfo.GameInfo.HellBossCount++;
            HellModeDropParts(Global.PlayerInfo.GameInfo.HellBossCount, targetObj.transform.position);
        }
        else
        {
            QGameDataMgr.Get.PartsLootType = QGameDataMgr.PARTS_LOOT_TYPE.Normal;
         
            int partsIndex = GetPartsListIndex(targetObj);
            CheckDropPartsList(partsIndex, targetObj.transform.position);
        }
    }

    public int GetCurrentStage()
    {
        int stageIndex = 0;

        // Uses the cached panel's handler. If there is none, it finds the panel again and retries
        // once, returning 0 when still no handler is found.
        HUDStageInfoHandler comp = (StageInfoObject != null) ? StageInfoObject.GetComponent<HUDStageInfoHandler>() : null;
        if (comp != null)
        {
            stageIndex = comp.GetCurrentStage();
        }
        else
        {
            StageInfoObject = Global.UtilFunction.GetChild_AtMainGame("StageInfoPanel");

            comp = StageInfoObject.GetComponent<HUDStageInfoHandler>();
            if (comp != null)
            {
                stageIndex = comp.GetCurrentStage();
            }
        
            else
            {
                Debug.LogError("OnBossDestroy(GameObject) : HUDStageInfoHandler is null, PartsDropMgr.cs");
            }
        }
        
        return stageIndex;
    }


    int GetPartsListIndex(GameObject bossObj)
    {
        // Stage N maps to key 2N when IsBoss is set and 2N-1 otherwise, so stage 3 gives 6 or 5.
        // Without a BossAttackBehavior the key stays 1.
        int partsIndex = 1;

        // current stage
        int currentStage = GetCurrentStage();
        BossAttackBehavior BossAttackComp = bossObj.GetComponent<BossAttackBehavior>();
        if(BossAttackComp != null)
        {
            if(BossAttackComp.IsBoss)
            {
                partsIndex = (currentStage*2);
            }
            else
            {
                partsIndex = (currentStage*2)-1;
            }
        }
        else
        {
            
        }

        return partsIndex;
    }

    
    void HeavyGunnerDropParts(Vector3 DropPosition)
    {

        // Every ID makes one drop attempt. An ID the parts table does not know rolls against the
        // loot table keyed by HellModeCurrentLevel instead.
        foreach (int id in HeavyGunnerPartsDropList)
        {
            if (QGameDataMgr.Get.FindPartsAbilityItem(id) == null)
            {
                CheckCountPart(Global.PlayerInfo.HellModeCurrentLevel, DropPosition);               // 파츠 등급별 횟수 보고 드랍
            }
            else
            {
                DropParts(id, DropPosition);                // 1개 파츠 드랍
            }
        }
    }

    /// <summary>
    /// 지옥모드 보스파츠 드랍
    /// </summary>
    /// <param name="stageKey"></param>
    /// <param name="DropPosition"></param>
    void HellModeDropParts(int stageKey, Vector3 DropPosition)
    {
        // A missing drop list for the key yields a single core pickup.
        if (PartsDropDictionary.ContainsKey(stageKey))
        {
            for (int index = 0; index < PartsDropDictionary[stageKey].PartsIDs.Count; index++)
            {
                int dropPartsID = PartsDropDictionary[stageKey].PartsIDs[index];
                
                if (QGameDataMgr.Get.FindPartsAbilityItem(dropPartsID) == null)
                {
                    // Builds the loot-table key from the hell level and the boss count, each
                    // zero-padded to two digits: level 3 and boss 7 give "1003007".
                    string stageLevel = string.Format("10{0:D2}0{1:D2}", Global.PlayerInfo.HellModeCurrentLevel, Global.PlayerInfo.GameInfo.HellBossCount);
                    CheckCountPart(int.Parse(stageLevel), DropPosition);                // 파츠 등급별 횟수 보고 드랍
                }
                else
                {
                    DropParts(dropPartsID, DropPosition);               // 1개 파츠 드랍                
                }
            }
        }
        else
        {
            DropCoin(DropPosition);
        }
    }

    /// <summary>
    /// 스테이지, 보스별 파츠랜덤 드랍함
    /// </summary>
    /// <param name="stageKey"></param>
    /// <param name="DropPosition"></param>
	void CheckDropPartsList(int stageKey, Vector3 DropPosition)
	{
        // Same flow as HellModeDropParts, but the roll for an unknown ID uses this stage key
        // directly.
        if (PartsDropDictionary.ContainsKey(stageKey))
        {
            for (int index = 0; index < PartsDropDictionary[stageKey].PartsIDs.Count; index++)
            {
                int dropPartsID = PartsDropDictionary[stageKey].PartsIDs[index];
                
                if (QGameDataMgr.Get.FindPartsAbilityItem(dropPartsID) == null)
                {
                    CheckCountPart(stageKey, DropPosition);               // 파츠 등급별 횟수 보고 드랍
                }
                else
                {
                    DropParts(dropPartsID, DropPosition);               // 1개 파츠 드랍                
                }
            }
        }
        else
        {
            DropCoin(DropPosition);
        }       
	}


    void CheckCountPart(int stageKey, Vector3 DropPosition)
    {
        QDataLootParts jsonItemData = QGameDataMgr.Get.FindLootParts(stageKey);         // 파츠 드랍 비율 Json데이터
        if(jsonItemData == null)
        {
            Debug.LogError("CheckCountPart() : QDataLootParts is null, PartsDropMgr.cs");
            return;
        }

        // Integer Random.Range excludes the upper bound, so Roll lies in 0..gold-1. A B-grade
        // result comes with chance Parts_B/gold, so Parts_B 20 with gold 100 gives 20%.
        int Roll = UnityEngine.Random.Range(0, jsonItemData.gold);                 // 레벨별 최대값에 따른 랜덤 수
        // B 등급이 나온 경우
        if (Roll < jsonItemData.Parts_B)
        {
            QDataPartsGradeValue jsonGradeData = QGameDataMgr.Get.FindPartsGradeValue(1);        // 스테이지별 등급별 파츠 랜덤 밤위 를 찾음
            if (jsonGradeData == null)
            {
                Debug.LogError("CheckCountPart() : QDataPartsGradeValue is null, PartsDropMgr.cs");
                return;
            }
                      
            int PartsRand = UnityEngine.Random.Range(0, jsonGradeData.RootMaxValue);       // 랜덤 비율 중 뽑히는 수

            // Collects every chance row of grade 1, the grade this branch treats as B.
            System.Collections.ArrayList chanceList = new System.Collections.ArrayList();
            DataTableType chanceTable = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePartsChance);
            foreach(KeyValuePair<int, object> item in chanceTable)
            {
                QDataPartsChance chanceData = (QDataPartsChance)item.Value;
                if(chanceData.PartsGrade == 1)
                {
                    chanceList.Add(chanceData);
                }
            }

            // Drops the first row whose half-open range [min, max) contains PartsRand. If no row's
            // range contains it, nothing drops, not even a core.
            foreach(QDataPartsChance item in chanceList)
            {
                // 일반모드/지옥모드
                int partsRangeMin = (QGameDataMgr.Get.PartsLootType == QGameDataMgr.PARTS_LOOT_TYPE.Normal) ? item.RootRangeMin : item.HellRootRangeMin;
                int partsRangeMax = (QGameDataMgr.Get.PartsLootType == QGameDataMgr.PARTS_LOOT_TYPE.Normal) ? item.RootRangeMax : item.HellRootRangeMax;

                if (partsRangeMin <= PartsRand && PartsRand < partsRangeMax)
                {
                    DropParts(item.PartsID, DropPosition);
                    break;
                }
            }
        }
        else
        {
            DropCoin(DropPosition);
        }
        return;
    }


    GameObject SpawnPartsObject(int PartsID)
    {
        // 파츠등급에 따른 파츠오브젝트 반환
        QDataPartsAbility jsonPartsComp = QGameDataMgr.Get.FindPartsAbilityItem(PartsID);
        if(jsonPartsComp != null)
        {
            // Grades without a case, and IDs the table does not know, fall back to the B-rank
            // prefab.
            switch (jsonPartsComp.GetPartsGrade())
            {
                case PARTS_GRADE.B:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.BRank_PartsObject.transform);
                case PARTS_GRADE.A:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.ARank_PartsObject.transform);
                case PARTS_GRADE.S:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.SRank_PartsObject.transform);
                case PARTS_GRADE.R:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.RRank_PartsObject.transform);
            }
        }
        
        // 기본 B등급
        return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.BRank_PartsObject.transform);
    }


    void DropParts(int PartsID, Vector3 DropPosition)
    {
        GameObject partsObject = SpawnPartsObject(PartsID);
        // The PartsID is stored on PartsBehavior so the spawned object carries which part it is. A
        // failed spawn or a missing component only logs an error.
        if (partsObject != null)
        {
            partsObject.transform.position = DropPosition;
            partsObject.transform.localRotation = Quaternion.identity;
            PartsBehavior partsComp = partsObject.GetComponent<PartsBehavior>();
            if (partsComp != null)
            {
                partsComp.PartsID = PartsID;
            }
            else
            {

                Debug.LogError("PartsObject : PartsBehavior is Null. PartsDropMgr.cs");
            }
        }
        else
        {
            Debug.LogError("Prelorder : PartsObject is Null. PartsDropMgr.cs");
        }
    }



    void DropCoin(Vector3 DropPosition)
    {
        GameObject dropObject = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.Core.transform);
        // Assumes the spawned core exists and has an ItemBehavior, whose InGameDataId is set to 1.
        dropObject.GetComponent<ItemBehavior>().InGameDataId = 1;
        dropObject.transform.position = DropPosition;
        dropObject.transform.localRotation = Quaternion.identity;        
    }
}
