/*
 * Builds the set of enemy IDs that appear over a run of stage rows in the enemy appear table, and
 * keeps a pool of spawned, hidden enemy objects in step with that set. CheckEnemyID gathers the
 * IDs and CheckStageEnemyPrevToNext merges them into the previous set. EnemyLoad then despawns
 * objects whose ID left the set and spawns objects for IDs not yet pooled. Every ID below 200
 * collapses into ID 100, which spawns up to three floating pieces; other IDs map to prefabs by
 * enemy name, or by ID for riders. The lists and the pool persist between calls, so each call
 * starts from the previous stage's state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SpawnEnemyLoader 
{
	/// <summary>
	/// Pool of spawned instances keyed by enemy ID, one hidden instance per key.
	/// </summary>
	Hashtable EnemyObjectContainer = new Hashtable();
    QDataEnemyAppear AppearData;
	
	/// <summary>
	/// Loaded ID set; survives between calls, keeping old IDs in their order with new ones
	/// appended.
	/// </summary>
	List<int> StageEnemyList = new List<int>();
    /// <summary>
    /// Rebuilt on each CheckEnemyID call; holds no zeros and no duplicates.
    /// </summary>
    List<int> NextStageEnemyList = new List<int>();
	public SpawnEnemyLoader()
	{
	}
	
	// 현재스테이지, 현재 스테이지의 테이블타입, 다음 스테이지의 테이블 타입
	public void CheckEnemyID(int StageStartIndex, ENEMY_APPEAR_TABLE_TYPE AppearTableType, ENEMY_APPEAR_TABLE_TYPE NextAppearTableType)
	{
		NextStageEnemyList.Clear();
		// Reads consecutive rows until one whose first pattern value is 100, and that row's
		// enemies are included. A value of 99 switches the following rows to the next table type.
		// If a lookup returns null, the method returns before StageEnemyList or the pool is
		// touched.
		while(true)
		{
			AppearData = QGameDataMgr.Get.FindEnemyAppearData(StageStartIndex, AppearTableType);
			if(AppearData == null){	return;	}

			// For a row with IDs 3, 0, 150, 210, the list gains 100 once and then 210.
			for(int i = 0; i < AppearData.Enemy.Length; i++)
			{
				if(!NextStageEnemyList.Contains(AppearData.Enemy[i]) // 아예 없은 애 중
					&& AppearData.Enemy[i] != 0)		//빈칸은 제외
				{
					if(AppearData.Enemy[i] < 200)	// 적이면 전부 같은 100번 >>> 모델 적을 닮은 갑판층이 리스트에 추가됨
					{
						int tempEnemy = 100;
						if(!NextStageEnemyList.Contains(tempEnemy))	NextStageEnemyList.Add(tempEnemy);	//있으면 추가하지 않음
					}
					else //아이템
					{
						NextStageEnemyList.Add(AppearData.Enemy[i]); 	// 해당 적 리스트에 추가
					}
				}
			}
			
			// 다음스테이지 테이블이 이후 테이블인 경우 타입을 바꾼다. 
			if(AppearData.AppearPattern[0] == 99)
			{
				AppearTableType = NextAppearTableType;	
			}
			StageStartIndex++;
			
			if(AppearData.AppearPattern[0] == 100)  break;
		}
		
		CheckStageEnemyPrevToNext();
		// Must follow the merge, because spawning reads StageEnemyList while removal reads
		// NextStageEnemyList.
		EnemyLoad();
	}
	
	void CheckStageEnemyPrevToNext()
	{
		if(StageEnemyList.Count == 0)
		{
			for(int i = 0; i < NextStageEnemyList.Count; i++)
			{
				StageEnemyList.Add(NextStageEnemyList[i]);
			}
			return;
		}
		
		for(int i = 0; i < NextStageEnemyList.Count; i++)
		{
			if(!StageEnemyList.Contains(NextStageEnemyList[i]))
			{
				int tempNextStageEnemyList = NextStageEnemyList[i];
				StageEnemyList.Add(tempNextStageEnemyList);
			}
		}
		
		// The index advances only when nothing is removed, since Remove shifts later items down.
		// For example, an old set of {100, 210} and a next set of {210, 305} become {100, 210,
		// 305} and then {210, 305}.
		for(int i = 0; i < StageEnemyList.Count; )
		{
			if(!NextStageEnemyList.Contains(StageEnemyList[i]))
			{
				int tempStageEnemyList = StageEnemyList[i];
				StageEnemyList.Remove(tempStageEnemyList);
			}
			else i++;
		}
	}
	
	void EnemyLoad()
	{
		RemovePrevStageEnemyObject();
		SpawnNextStageEnemyObject();
	}
	
	void RemovePrevStageEnemyObject()
	{
		if(EnemyObjectContainer.Count == 0)
		{
			return;		
		}
		
		ICollection objkey = EnemyObjectContainer.Keys;
		System.Collections.IEnumerator objenum = objkey.GetEnumerator();
		int tempKey = 0;
		// Keys are collected first because removing from the Hashtable while enumerating its keys
		// would invalidate the enumerator.
		List<int> removeEnemy = new List<int>();

		while(objenum.MoveNext())
		{
			tempKey = (int)objenum.Current;
			if(!NextStageEnemyList.Contains(tempKey))
				removeEnemy.Add(tempKey);
		}
		
		for(int i = 0; i < removeEnemy.Count; i++)
		{
			int tempKeyNum = removeEnemy[i];
			GameObject tempRemoveEnemyObj = (GameObject)EnemyObjectContainer[removeEnemy[i]];
			EnemyObjectContainer.Remove(removeEnemy[i]);
			DestroyObject(tempRemoveEnemyObj);
		}
	}
	
	void DestroyObject(GameObject obj)
	{
		Global.PrefabMgr.Despawn(obj);
	}
	
	void SpawnNextStageEnemyObject()
	{
		// An empty pool spawns every listed ID; otherwise only IDs without a key are spawned, so
		// kept objects are reused.
		if(EnemyObjectContainer.Count == 0)
		{
			for(int i = 0; i < StageEnemyList.Count; i++)
			{
				SpawnEnemyObject(i);
			}
			
			return;
		}
		
		for(int i = 0; i < StageEnemyList.Count; i++)
		{
			if(!EnemyObjectContainer.ContainsKey(StageEnemyList[i]))
			{
				SpawnEnemyObject(i);
			}
		}
	}

	void SpawnEnemyObject(int idx)
	{
		GameObject tempMonster = FindEnemyObjectforID(StageEnemyList[idx]); 	
		
		if(tempMonster != null)
		{
			GameObject tempSpawnObj = Global.PrefabMgr.EnemySpawn(tempMonster.transform);
			// Parked at y 1000 and deactivated along with its children, so it stays hidden in the
			// pool.
			tempSpawnObj.transform.position = new Vector3(0f, 1000f, 0f);
			tempSpawnObj.gameObject.SetActiveRecursively(false);
			tempSpawnObj.gameObject.tag = null;

			// Hashtable.Add throws on an existing key; callers only reach this for IDs without
			// one.
			EnemyObjectContainer.Add(StageEnemyList[idx], tempSpawnObj);	// 해당 배경에 출현할 적 오브젝트를 컨테이너에 추가
		}
	}
	
	
	/// <summary>
	/// Adds up to three floating pieces under keys 100, 101 and 102; a null slot is skipped and its
	/// key stays absent.
	/// </summary>
	void AddBrokenPlane()
	{
		for(int i=0; i<3; ++i)
		{
			GameObject tempMonster = Global.PrefabMgr.preloader.floating[i];
			
			if(tempMonster != null)
			{
				
				GameObject tempSpawnObj = Global.PrefabMgr.EnemySpawn(tempMonster.transform);
				tempSpawnObj.transform.position = new Vector3(0f, 1000f, 0f);
				tempSpawnObj.gameObject.SetActiveRecursively(false);
				tempSpawnObj.gameObject.tag = null;
				
				
				EnemyObjectContainer.Add(100 + i, tempSpawnObj);	// 해당 배경에 출현할 적 오브젝트를 컨테이너에 추가
			}

		}
		
	}
	
	GameObject FindEnemyObjectforID(int id)
	{
		// ID 100 fills the pool itself and returns null, so SpawnEnemyObject adds nothing more for
		// it.
		if(100 == id)
		{
			AddBrokenPlane();
			return null;
		}
		else
		{
			// 아이디를 에너미 에빌리티 참조해서 모델명 가져오기
			QDataEnemyAbility EnemyData = GetEnemyAbility(id);
			// Rider names cover several prefabs, so the ID picks the model. Other names map to one
			// prefab each, and an unknown name yields null, so nothing spawns.
			if(EnemyData != null)
			{
				/* 라이더 구별 특수처리 */
				if(EnemyData.EnemyName == "Rider" || EnemyData.EnemyName == "RocketRider")
				{
					return GetEnemyPrefabforID(id);
				}
				else
				{
					return GetEnemyPrefabforName(EnemyData.EnemyName);	// 가져온 모델명으로 프리팹 가져오기
				}
			}
		}
		
		return null;
	}
	
	// 에너미 에빌리티 가져오기
	static Dictionary<string, int> gs;
	QDataEnemyAbility GetEnemyAbility(int EnemyIndex)
	{
		QDataEnemyAbility tempData = Global.GameDataMgr.FindEnemyAbilityData(EnemyIndex);
		
		if(tempData != null)
		{
			return tempData;
		}

		return null;
	}

	// 모델명으로 프리팹 찾기
	GameObject GetEnemyPrefabforName(string EnemyName)
	{
		switch(EnemyName)
		{
		case "GuardMachine":
			return 	SpawnEnemyMgr.Get.GuardMachineObject;
		case "BeamChaser":
			return 	SpawnEnemyMgr.Get.BeamChaserObject;
		case "ShorkMissile":
			return 	SpawnEnemyMgr.Get.ShorkMissileObject;
		case "BonusMissile":
			return 	SpawnEnemyMgr.Get.BonusMissileObject;
			
		case "PowerUpRider":
			return 	SpawnEnemyMgr.Get.PowerUpRiderObject;
		case "Dron":
			return 	SpawnEnemyMgr.Get.DronObject;
		case "Turtle":
			return 	SpawnEnemyMgr.Get.TurtleObject;
			
		case "SupplyShip":
			return 	SpawnEnemyMgr.Get.SupplyShipObject;
		case "Escort_A":
			return 	SpawnEnemyMgr.Get.EscortAObject;
		case "Escort_B":
			return 	SpawnEnemyMgr.Get.EscortBObject;
		}
		
		return null;
	}
	
	//IDList로 찾기
	GameObject GetEnemyPrefabforID(int EnemyID)
	{
		// IDs n and n+10 share a prefab, as do x05/x06 and x07/x08 within each hundred. For
		// example, 216 gives Rider[4], 317 gives RocketRider[5], and 299 gives Rider[0]; any other
		// ID gives null.
		if(EnemyID == 201 || EnemyID == 211 || EnemyID == 299) return Global.PrefabMgr.preloader.Rider[0];
		else if(EnemyID == 202 || EnemyID == 212) return Global.PrefabMgr.preloader.Rider[1];
		else if(EnemyID == 203 || EnemyID == 213) return Global.PrefabMgr.preloader.Rider[2];
		else if(EnemyID == 204 || EnemyID == 214) return Global.PrefabMgr.preloader.Rider[3];
		else if(EnemyID == 205 || EnemyID == 206 || EnemyID == 215 || EnemyID == 216) return Global.PrefabMgr.preloader.Rider[4];
		else if(EnemyID == 207 || EnemyID == 208 || EnemyID == 217 || EnemyID == 218) return Global.PrefabMgr.preloader.Rider[5];
		
		else if(EnemyID == 301 || EnemyID == 311) return Global.PrefabMgr.preloader.RocketRider[0];
		else if(EnemyID == 302 || EnemyID == 312) return Global.PrefabMgr.preloader.RocketRider[1];
		else if(EnemyID == 303 || EnemyID == 313) return Global.PrefabMgr.preloader.RocketRider[2];
		else if(EnemyID == 304 || EnemyID == 314) return Global.PrefabMgr.preloader.RocketRider[3];
		else if(EnemyID == 305 || EnemyID == 306 || EnemyID == 315 || EnemyID == 316) return Global.PrefabMgr.preloader.RocketRider[4];
		else if(EnemyID == 307 || EnemyID == 308 || EnemyID == 317 || EnemyID == 318) return Global.PrefabMgr.preloader.RocketRider[5];
		
		return null;
	}
	
}
