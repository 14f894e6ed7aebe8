/*
 * Tracks kills per spawn group and awards an all-kill bonus once a whole group is destroyed.
 * AddEnemySweepItem is called for each kill: it stores the kill position and scores in shared
 * fields, then creates or advances the group's entry. When an entry's count reaches the group
 * size, AchieveEnemySweep plays a sound, shows a text effect and adds triple score, and
 * ShowScoreText follows 0.2 seconds later. EnemySweepList and RemoveSweepList are kept in step,
 * and each removal path drops an ID from both.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySweep : MonoBehaviour {

	public List<EnemySweepItem> EnemySweepList = new List<EnemySweepItem>();
	public List<int> RemoveSweepList = new List<int>();
	public Vector3 EnemyPos;
	public int EnemyScore;
	public int EnemyOriginScore;
	Vector3 ScorePos;
	int AddScore;
	public int TotalScoreBonus;//total of monster score bonus
		
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	bool IsExistSpawnID(int mSpawnID)
	{
		for(int i = 0; i < EnemySweepList.Count ; i++)
		{
			if(EnemySweepList[i].SpawnID == mSpawnID)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the position of the first entry with that ID, or 0 when none matches, so callers
	/// check IsExistSpawnID first.
	/// </summary>
	int FindIndexSpawnID(int mSpawnID)
	{
		for(int i = 0; i < EnemySweepList.Count ; i++)
		{
			if(EnemySweepList[i].SpawnID == mSpawnID)
				return i;
		}
		return 0;	//error
	}
	
	public void AddEnemySweepItem(int mSpawnID, int mEnemyMaxCount, Vector3 mEnemyPos, int mScore, int mOriginScore)
	{
		//add enemy object list in enemysweep	
		if(mSpawnID == 0)// if customdefine enemy not sweep 
		{
			return;
		}
		// These are stored before any early return and read by AchieveEnemySweep, so the last kill
		// of a group sets where the bonus text appears and how large the bonus is.
		EnemyPos = mEnemyPos;
		EnemyScore = mScore;
		EnemyOriginScore = mOriginScore;
		
		if(IsExistSpawnID(mSpawnID))
		{
			int i = FindIndexSpawnID(mSpawnID);
			// The entry is replaced by a copy with the count raised by one and moved to the end of
			// the list. For a group of 5, kills one to five give counts 1 to 5, and the fifth
			// triggers the bonus.
			EnemySweepItem Copy_EnemySweepItem = new EnemySweepItem();
			Copy_EnemySweepItem.SpawnID = EnemySweepList[i].SpawnID;
			Copy_EnemySweepItem.SweepCount = EnemySweepList[i].SweepCount + 1;
			Copy_EnemySweepItem.EnemyMaxCount = EnemySweepList[i].EnemyMaxCount;
			EnemySweepList.RemoveAt(i);
			EnemySweepList.Add(Copy_EnemySweepItem);

			if(SearchEnemySweep(Copy_EnemySweepItem))
			{
				AchieveEnemySweep(Copy_EnemySweepItem.SpawnID);
				int j = EnemySweepList.IndexOf(Copy_EnemySweepItem);
				// A completed group leaves both lists, so a later DeleteEnemySweepItem for that ID
				// finds nothing.
				RemoveSweepList.RemoveAt(RemoveSweepList.IndexOf(EnemySweepList[j].SpawnID));
				EnemySweepList.RemoveAt(j);
			}
		}
		else
		{
			EnemySweepItem mEnemySweepItem = new EnemySweepItem();
			mEnemySweepItem.SpawnID = mSpawnID;
			mEnemySweepItem.SweepCount = 1;
			mEnemySweepItem.EnemyMaxCount = mEnemyMaxCount;
			// Groups of three or fewer are never tracked, so they never give a bonus.
			if(mEnemySweepItem.EnemyMaxCount <= 3)//this enemy is not sweep
				return;
				
			EnemySweepList.Add(mEnemySweepItem);
			RemoveSweepList.Add(mSpawnID);
		}
			
		
	}
	
	bool SearchEnemySweep(EnemySweepItem esItem)
	{
		int position = EnemySweepList.IndexOf(esItem);
		if(EnemySweepList[position].SweepCount == EnemySweepList[position].EnemyMaxCount)
		{
			return true;
		}
		else
			return false;
	}
	
	public void DeleteEnemySweepItem(int mSpawnID)
	{
		for(int i = 0 ; i < EnemySweepList.Count ; i++)
		{
			if(EnemySweepList[i].SpawnID == mSpawnID)
			{
				EnemySweepList.RemoveAt(i);
				RemoveSweepList.RemoveAt(RemoveSweepList.IndexOf(mSpawnID));
				break;
			}
		}
	}
	
	
	void AchieveEnemySweep(int mSpawnID)
	{
		QSoundMgr.Get.Play("Sound/Sound/ComboSuccess_Obj");
		GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
		// Without a Player-tagged object only the sound plays; no count, effect or score is added.
		if(playerObj != null)
		{
			Global.PlayerInfo.GameInfo.AllKillCount++;
			
			//"ALL Kill" text effect
			GameObject obj = Global.PrefabMgr.ParticleSpawn( Global.PrefabMgr.preloader.EnemySweepText.transform );
			EnemyPos.z += 50;
			EnemyPos.y += 100;
			// X is pulled 75 units inward when it lies beyond ±300, so x = -350 becomes -275.
			if(EnemyPos.x < -300)
				EnemyPos.x += 75;
			else if(EnemyPos.x > 300)
				EnemyPos.x -= 75;
				
			if(null != obj)
				obj.transform.position = EnemyPos;
			
			PlayerBombInfo playerInfo = playerObj.GetComponent<PlayerBombInfo>();
			
			// With EnemyScore 100 and EnemyOriginScore 80, AddScore is 300, CurrentScore gains 300
			// and LevelBonusScore gains 300 - 240 = 60.
			AddScore = EnemyScore * 3;
			TotalScoreBonus += AddScore;
			
			Global.PlayerInfo.GameInfo.CurrentScore += AddScore;
			Global.PlayerInfo.GameInfo.LevelBonusScore += AddScore - EnemyOriginScore * 3;//for Stage Bonus NoHit Score.Because NoHitMovie has ScoreBonus.So we must sub OriginScore.
	
			EnemyPos.x += 65;
			EnemyPos.z -= 35;//Score text effect's position the down of AllKill text effect
			ScorePos = EnemyPos;
			// ShowScoreText reads ScorePos and AddScore when it runs, not when it was scheduled.
			Invoke("ShowScoreText", 0.2f);
		}
	}
	
	void ShowScoreText()
	{
		if(Global.PrefabMgr.preloader.InGameText == null)
			return;
		
		GameObject enemymark = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.InGameText.transform);
		enemymark.transform.position = ScorePos;
		enemymark.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		tk2dTextMesh textTrans = enemymark.GetComponentInChildren<tk2dTextMesh>();
		textTrans.text = string.Format("{0}",AddScore);
		textTrans.color = Color.cyan;
		textTrans.Commit();
	}
}
