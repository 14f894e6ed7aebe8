/*
 * Builds boss-summoned enemy waves and hands them to SpawnEnemyMgr. Each Spawn method picks
 * pattern, formation and exit numbers, fills up to five enemy and move types, and packs them with
 * BossSkill_SetSpawnEnemyType. It then resolves the spawn pattern and, for each enemy, gets a
 * location and an exit position and spawns any nonzero type. DisAppearPosition and BezierPosition
 * are fields shared across calls: each exit position is computed from the previous one, and the
 * Bezier points stay as the last rider wave set them.
 */
using UnityEngine;

public class SpawnEnemyBossSkill
{
	/// <summary>
	/// Passed into every SetDisAppearPosition call and overwritten with its result, so each enemy's
	/// exit can depend on the one before, even across waves.
	/// </summary>
	Vector3 DisAppearPosition;
	Vector2[] BezierPosition = new Vector2[2];
	
	public SpawnEnemyBossSkill()
	{
	}

	public void BossSp()
	{
	}
	
	/// <summary>
	/// Returns fresh data with only SpawnPattern set by this method, to 0.
	/// </summary>
	public SpawnEnemyData BossSkill_SetSpawnEnemyData()
	{
		SpawnEnemyData SpawnData = new SpawnEnemyData();
		SpawnData.SpawnPattern = 0;
		return SpawnData;
	}
	
	/// <summary>
	/// Element i of slot Index is stored at i + Index * 5, so slot 1 uses entries 5 to 9. EnemyType
	/// and MoveType need at least five entries.
	/// </summary>
	public QDataEnemyAppear BossSkill_SetSpawnEnemyType(int SpawnPattern, int SquadronType, int DisappearType, int[] EnemyType, int[] MoveType, int Index)
	{
		// A new record is made on each call, so this method fills only slot Index.
		QDataEnemyAppear DataEnemyAppear = new QDataEnemyAppear();
		DataEnemyAppear.SpawnPosition[Index] = SpawnPattern;
		DataEnemyAppear.AppearPattern[Index] = SquadronType;
		DataEnemyAppear.DisappearType[Index] = DisappearType;
		for(int i = 0 ; i < 5 ; i ++)
		{
			DataEnemyAppear.Enemy[i + Index * 5] = EnemyType[i];
			DataEnemyAppear.MoveType[i + Index * 5] = MoveType[i];
		}
		return DataEnemyAppear;
	}
	
	public void SpawnShorkMissile(int SummonCount, int SummonLevel, bool isBoss)
	{
		if(SummonLevel < 1)
			SummonLevel = 1;

		int SpawnPattern = 1;
		int SquadronType = 13;
		int DisappearType = 0;
		
		// A boss always summons one missile. Otherwise the count equals the level up to 5, so
		// level 3 gives three and level 7 gives one.
		int RandCount = 1;
		if(isBoss)
			RandCount = 1;
		else if(SummonLevel <= 5)
			RandCount = SummonLevel;
		
		int[] EnemyType = new int[5];
		int[] MoveType = new int[5];
		for(int i = 0 ; i < RandCount ; i ++)
		{
			EnemyType[i] = 601;
			MoveType[i] = 1;
		}
		
		int Index = 0;
		
		QDataEnemyAppear DataEnemyAppear = new QDataEnemyAppear();
		DataEnemyAppear = BossSkill_SetSpawnEnemyType(SpawnPattern, SquadronType, DisappearType, EnemyType, MoveType, Index);
		
		
		SPAWNPOSITION_PATTERN SpawnPosition = SpawnEnemyMgr.Get.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)DataEnemyAppear.SpawnPosition[Index]);
		// SetRandomIndex receives the wave size before the loop that places the enemies.
		SpawnEnemyMgr.Get.SetRandomIndex(RandCount);
		
		for(int i = 0 ; i < RandCount ; i ++)
		{
			int Type = DataEnemyAppear.Enemy[i];
			// Each missile takes a random formation slot from 0 to 3 rather than its own index.
			Vector3 SpawnLocation = SpawnEnemyMgr.Get.SpawnTable.GetSpawnLocation(SpawnPosition, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],  Random.Range(0, 4));
			DisAppearPosition = SpawnEnemyMgr.Get.SetDisAppearPosition(SpawnPosition, (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index],(SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],SpawnLocation, i, DisAppearPosition);
			// A zero type leaves that slot empty, though its location and exit are still computed.
			if(Type != 0)
			 	SpawnEnemyMgr.Get.Spawn(Type, SpawnLocation, i, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], SpawnPosition, (MOVE_TYPE)DataEnemyAppear.MoveType[i + Index * 5], (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index], DisAppearPosition,BezierPosition);
	
		}
	}
	
	public void SpawnGuardMachine(int SummonCount, int SummonLevel, bool isBoss)
	{
		if(SummonLevel < 1)
			SummonLevel = 1;
		
		// Only one set may exist: if an active clone with this name is found, nothing spawns.
		GameObject GuardMachine = GameObject.Find( "EnemyTemplate_Enemy_GuardMachine(Clone)");
		if( GuardMachine != null)
			return;
		
		int SpawnPattern = 6;
		int SquadronType = 14;

    
		int DisappearType = 0;
		
		int[] EnemyType = new int[5];
		int[] MoveType = new int[5];
		// Both machines share the type 1800 plus the level, so level 2 gives 1802.
		EnemyType[0] = 1800 + SummonLevel;
		MoveType[0] = 1;
		EnemyType[1] = 1800 + SummonLevel;
		MoveType[1] = 1;
		
		int Index = 0;
		
		QDataEnemyAppear DataEnemyAppear = new QDataEnemyAppear();
		DataEnemyAppear = BossSkill_SetSpawnEnemyType(SpawnPattern, SquadronType, DisappearType, EnemyType, MoveType, Index);
		
		
		SPAWNPOSITION_PATTERN SpawnPosition = SpawnEnemyMgr.Get.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)DataEnemyAppear.SpawnPosition[Index]);
		
		for(int i = 0 ; i < 2 ; i ++)
		{
			int Type = DataEnemyAppear.Enemy[i];
			Vector3 SpawnLocation = new Vector3();
			// The two machines use fixed spawn positions 10 and 14, with formation indices 0 and 4
			// for their exits.
			if(i == 0)
			{
				SpawnLocation = SpawnEnemyMgr.Get.SpawnTable.GetSpawnPosition(10);
				DisAppearPosition = SpawnEnemyMgr.Get.SetDisAppearPosition(SpawnPosition, (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index],(SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],SpawnLocation, 0, DisAppearPosition);
			}
			else if(i == 1)
			{
				SpawnLocation = SpawnEnemyMgr.Get.SpawnTable.GetSpawnPosition(14);
				DisAppearPosition = SpawnEnemyMgr.Get.SetDisAppearPosition(SpawnPosition, (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index],(SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],SpawnLocation, 4, DisAppearPosition);
			}
			if(Type != 0)
			 	SpawnEnemyMgr.Get.Spawn(Type, SpawnLocation, i , (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], SpawnPosition, (MOVE_TYPE)DataEnemyAppear.MoveType[i + Index * 5], (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index], DisAppearPosition,BezierPosition);
		}
	}
	
	public void SpawnRocketRider(int SummonCount, int SummonLevel, bool isBoss)
	{
		// Levels below 1 are raised to 1, so level 0 gives type 301 below.
		if(SummonLevel < 1)
			SummonLevel = 1;
		
		int SpawnPattern, SquadronType;
		// Each call picks one of two pattern and formation pairs, and one of two exit types, each
		// with even chance.
		if(UnityEngine.Random.Range(0,2) == 0)
		{
			SpawnPattern = 2;
			SquadronType = 4;
		}
		else
		{
			SpawnPattern = 3;
			SquadronType = 3;
		}
		
		int DisappearType;
		if(UnityEngine.Random.Range(0,2) == 0)
			DisappearType = 1;
		else
			DisappearType = 2;
		
		// SummonCount sets the wave size and must be at most five, the length of the type arrays.
		int RandCount = SummonCount;
		
		int[] EnemyType = new int[5];
		int[] MoveType = new int[5];
		for(int i = 0 ; i < RandCount ; i ++)
		{
			// The type is 300 plus the level, so level 4 gives 304.
			EnemyType[i] = 300 + SummonLevel;
			MoveType[i] = 2;
		}
		
		int Index = 0;
		
		QDataEnemyAppear DataEnemyAppear = new QDataEnemyAppear();
		DataEnemyAppear = BossSkill_SetSpawnEnemyType(SpawnPattern, SquadronType, DisappearType, EnemyType, MoveType, Index);
		
		
		SPAWNPOSITION_PATTERN SpawnPosition = SpawnEnemyMgr.Get.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)DataEnemyAppear.SpawnPosition[Index]);
		// One Bezier path is computed per wave and shared by every rider in it.
		BezierPosition = SpawnEnemyMgr.Get.SetBezierPosition(SpawnPosition);
		for(int i = 0 ; i < RandCount ; i ++)
		{
			int Type = DataEnemyAppear.Enemy[i];
			Vector3 SpawnLocation = SpawnEnemyMgr.Get.SpawnTable.GetSpawnLocation(SpawnPosition, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], i);
			DisAppearPosition = SpawnEnemyMgr.Get.SetDisAppearPosition(SpawnPosition, (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index],(SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],SpawnLocation, i, DisAppearPosition);
			// Riders use their own index as formation slot, so they take positions in formation
			// order.
			if(Type != 0)
		  	    SpawnEnemyMgr.Get.Spawn(Type, SpawnLocation, i, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], SpawnPosition, (MOVE_TYPE)DataEnemyAppear.MoveType[i + Index * 5], (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index], DisAppearPosition,BezierPosition);
		}
	}
	
	public void SpawnRider(int SummonCount, int SummonLevel, bool isBoss)
	{
		if(SummonLevel < 1)
			SummonLevel = 1;
		
		int SpawnPattern, SquadronType;
		if(UnityEngine.Random.Range(0,2) == 0)
		{
			SpawnPattern = 2;
			SquadronType = 4;
		}
		else
		{
			SpawnPattern = 3;
			SquadronType = 3;
		}
		
		int DisappearType;
		if(UnityEngine.Random.Range(0,2) == 0)
			DisappearType = 1;
		else
			DisappearType = 2;
		
		int RandCount = SummonCount;
		int[] EnemyType = new int[5];
		int[] MoveType = new int[5];
		for(int i = 0 ; i < RandCount ; i ++)
		{
			// The type is 200 plus the level, so level 2 gives 202.
			EnemyType[i] = 200 + SummonLevel;
			MoveType[i] = 2;
		}
		
		int Index = 0;
		
		QDataEnemyAppear DataEnemyAppear = new QDataEnemyAppear();
		DataEnemyAppear = BossSkill_SetSpawnEnemyType(SpawnPattern, SquadronType, DisappearType, EnemyType, MoveType, Index);
		
		
		SPAWNPOSITION_PATTERN SpawnPosition = SpawnEnemyMgr.Get.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)DataEnemyAppear.SpawnPosition[Index]);
		BezierPosition = SpawnEnemyMgr.Get.SetBezierPosition(SpawnPosition);
		for(int i = 0 ; i < RandCount ; i ++)
		{
			int Type = DataEnemyAppear.Enemy[i];
			Vector3 SpawnLocation = SpawnEnemyMgr.Get.SpawnTable.GetSpawnLocation(SpawnPosition, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], i);
			DisAppearPosition = SpawnEnemyMgr.Get.SetDisAppearPosition(SpawnPosition, (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index],(SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],SpawnLocation, i, DisAppearPosition);
			if(Type != 0)
		  	    SpawnEnemyMgr.Get.Spawn(Type, SpawnLocation, i, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], SpawnPosition, (MOVE_TYPE)DataEnemyAppear.MoveType[i + Index * 5], (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index], DisAppearPosition,BezierPosition);
		}
	}
	
	public void SpawnShieldRider(int SummonCount, int SummonLevel, bool isBoss)
	{
		if(SummonLevel < 1)
			SummonLevel = 1;
		
		int SpawnPattern, SquadronType;
		if(UnityEngine.Random.Range(0,2) == 0)
		{
			SpawnPattern = 2;
			SquadronType = 4;
		}
		else
		{
			SpawnPattern = 3;
			SquadronType = 3;
		}
		
		int DisappearType;
		if(UnityEngine.Random.Range(0,2) == 0)
			DisappearType = 1;
		else
			DisappearType = 2;
		
		int RandCount = SummonCount;
		int[] EnemyType = new int[5];
		int[] MoveType = new int[5];
		for(int i = 0 ; i < RandCount ; i ++)
		{
			// Same type as SpawnRider. What sets this wave apart is the shield on its second
			// rider.
			EnemyType[i] = 200 + SummonLevel;
			MoveType[i] = 2;
		}
		
		int Index = 0;
		
		QDataEnemyAppear DataEnemyAppear = new QDataEnemyAppear();
		DataEnemyAppear = BossSkill_SetSpawnEnemyType(SpawnPattern, SquadronType, DisappearType, EnemyType, MoveType, Index);
		
		
		SPAWNPOSITION_PATTERN SpawnPosition = SpawnEnemyMgr.Get.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)DataEnemyAppear.SpawnPosition[Index]);
		BezierPosition = SpawnEnemyMgr.Get.SetBezierPosition(SpawnPosition);
		for(int i = 0 ; i < RandCount ; i ++)
		{
			int Type = DataEnemyAppear.Enemy[i];
			Vector3 SpawnLocation = SpawnEnemyMgr.Get.SpawnTable.GetSpawnLocation(SpawnPosition, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], i);
			DisAppearPosition = SpawnEnemyMgr.Get.SetDisAppearPosition(SpawnPosition, (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index],(SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index],SpawnLocation, i, DisAppearPosition);
			if(Type != 0)
			{
		  	     GameObject RiderObject = SpawnEnemyMgr.Get.Spawn(Type, SpawnLocation, i, (SQUADRON_TYPE)DataEnemyAppear.AppearPattern[Index], SpawnPosition, (MOVE_TYPE)DataEnemyAppear.MoveType[i + Index * 5], (DISAPPEAR_TYPE)DataEnemyAppear.DisappearType[Index], DisAppearPosition,BezierPosition);
				// Only the rider at index 1 gets isBuffShield, so a wave of a single rider has no
				// shield.
				if(i == 1)
				{
					RiderBehavior rb = RiderObject.GetComponent<RiderBehavior>();
					rb.isBuffShield = true;
				}
			}
		}
	}
}
