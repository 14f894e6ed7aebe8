/*
 * Counts repeated kills per spawn ID within a five-second window and calls AchieveEnemySweep when
 * an ID reaches five. A first kill adds an entry with count 1, queues the ID in RemoveSweepList
 * and schedules DeleteEnemySweepData five seconds later. That call drops the entry for the oldest
 * queued ID, if it is still present, and dequeues it, so entries expire first-in, first-out.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySweepold : MonoBehaviour 
{
	public List<EnemySweepData> EnemySweepList = new List<EnemySweepData>();
	public List<int> RemoveSweepList = new List<int>();
	
	const int MaxSweepCount = 5;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void AddEnemySweepData(int mSpawnId)
	{
		if(!SearchSpawnID(mSpawnId))//if false SpawnID is not add SpawnID List
		{
			// EnemySweepData is a struct, so the list holds copies and a count is changed by
			// replacing the entry.
			EnemySweepData mEnemySweepData;
			mEnemySweepData.SpawnID = mSpawnId;
			mEnemySweepData.Count = 1;
			EnemySweepList.Add(mEnemySweepData);
			RemoveSweepList.Add(mSpawnId);
			
			Invoke("DeleteEnemySweepData", 5.0f);
		}
		else//if true SpawnID is second, third...in SpawnID List
		{
			EnemySweepCountPlus(mSpawnId);
		}
	}
	
	public bool SearchSpawnID(int mSpawnId)
	{
		foreach(EnemySweepData ESweepData in EnemySweepList)
		{
			if(ESweepData.SpawnID == mSpawnId)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool SearchEnemySweep(EnemySweepData mEsData)
	{
		if(mEsData.Count == MaxSweepCount)
		{
			return true;
		}
		else
			return false;
	}
	
	public void EnemySweepCountPlus(int mSpawnId)
	{
		bool IsAchieveEnemySweep;
		for(int i=0; i<EnemySweepList.Count ; i++)
		{
			if(EnemySweepList[i].SpawnID == mSpawnId)
			{
				EnemySweepData mEnemySweepData;
				mEnemySweepData.SpawnID = mSpawnId;
				mEnemySweepData.Count = EnemySweepList[i].Count+1;
				// Adding the copy before RemoveAt(i) works because i lies below the old end, so
				// the copy ends up last, where the check reads it. The fifth kill of an ID removes
				// its entry.
				EnemySweepList.Add(mEnemySweepData);
				EnemySweepList.RemoveAt(i);
				IsAchieveEnemySweep = SearchEnemySweep(EnemySweepList[EnemySweepList.Count-1]);
				if(IsAchieveEnemySweep)
				{
					AchieveEnemySweep();
					EnemySweepList.RemoveAt(EnemySweepList.Count-1);
				}
				break;
			}
		}
	}
	
	public void DeleteEnemySweepData()
	{
		for(int i=0;i<EnemySweepList.Count;i++)
		{
			if(EnemySweepList[i].SpawnID == RemoveSweepList[0])
			{
				EnemySweepList.RemoveAt(i);
				break;
			}
		}
		RemoveSweepList.RemoveAt(0);
	}
	
	public void AchieveEnemySweep()
	{
	}
}
