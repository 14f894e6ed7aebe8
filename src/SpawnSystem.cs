/*
 * Computes where enemy squadrons spawn and appear, and scales game values by a stage-leveling
 * table. SpawnPositionTable caches named child transforms of a root into a 50-slot array and picks
 * a spawn location from the pattern and squadron type. GetAppearPosition then hands that location
 * to SpawnEnemyType, which offsets it by formation shape and slot index 0 to 4. SpawnStageLeveling
 * keeps a cleared-stage index, clamped to the leveling table, and the leveling row loaded for it,
 * which every score, HP and missile method reads. Spawner maps numeric ids to inspector-assigned
 * enemy prefabs and can build a shuffled list of spawn-port numbers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
///   적 생성타입에 따른 좌표를 구해준다.
/// </summary>
public class SpawnEnemyType
{
	/// <summary>
	/// Base spacing for all formations. Depth offsets use it directly (90), while side-pattern x
	/// offsets use IntervalPosition+60, so slots sit 150 apart, for example -300, -150, 0, 150, 300
	/// in the horizontal line.
	/// </summary>
	int IntervalPosition = 90;
	public SpawnEnemyType()
	{
	}
	
	/////////////////////////////////// 좌표구하기 /////////////////////////////////////
	public Vector3 SetSpawnHorizontal( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern )
	{
		Vector3 vReturn = SpawnPostion;

		// LEFT and RIGHT patterns replace only x, keeping the spawn z, and lay slots 0 to 4 out at
		// appear x -300, -150, 0, +150, +300. Every other pattern keeps the spawn x and takes only
		// the appear z. An index outside 0 to 4 leaves x untouched.
		switch ( SpawnPositionPattern )
		{
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
			{
				switch ( SpawnIndex )
				{
					//  간격이 중심간 간격
					case 0: vReturn.x = ApperPosition.x-(IntervalPosition+60)*2; break;
					case 1: vReturn.x = ApperPosition.x-(IntervalPosition+60); break;
					case 2: vReturn.x = ApperPosition.x; break;
					case 3: vReturn.x = ApperPosition.x+(IntervalPosition+60); break;
					case 4: vReturn.x = ApperPosition.x+(IntervalPosition+60)*2; break;
				}
			}
			break;
			
			default:
				vReturn.z = ApperPosition.z;
					break;
		}

		return vReturn;
	}

	/// <summary>
	/// Side patterns put slot 0 at -150 and slot 4 at +150. Slots 1 to 3 sit at the appear x, with
	/// z shifted 0, -90 and +90 from the spawn z, giving a diamond.
	/// </summary>
	public Vector3 SetSpawnDiamond( Transform[] SpawnPosition, Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern )
	{
		Vector3 vReturn = SpawnPostion;

		switch ( SpawnPositionPattern )
		{
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
			{
				switch ( SpawnIndex )
				{
					case 0: vReturn.x = ApperPosition.x-(IntervalPosition+60); break;
					case 1: vReturn.x = ApperPosition.x;break;
					case 2: vReturn.x = ApperPosition.x; vReturn.z -= IntervalPosition; break;
					case 3: vReturn.x = ApperPosition.x; vReturn.z += IntervalPosition; break;
					case 4: vReturn.x = ApperPosition.x+(IntervalPosition+60); break;
				}
			}
			break;
			
			default:
				// This z only survives for an index outside 0 to 4, because each listed case
				// overwrites the whole vector.
				vReturn.z = ApperPosition.z;

				switch ( SpawnIndex )
				{
					// Top patterns ignore the incoming spawn position and read slots 3, 4 and 5 of
					// the table array, which InitSpawnPosition fills with SpawnTop2, SpawnTop3 and
					// SpawnTop4. The middle three slots share SpawnTop3 and differ only in z:
					// appear z, -90 and +90.
					case 0: vReturn = SpawnPosition[3].position; vReturn.z = ApperPosition.z; break;
					case 1: vReturn = SpawnPosition[4].position; vReturn.z = ApperPosition.z; break;
					case 2: vReturn = SpawnPosition[4].position; vReturn.z = (ApperPosition.z-IntervalPosition); break;
					case 3: vReturn = SpawnPosition[4].position; vReturn.z = (ApperPosition.z+IntervalPosition); break;
					case 4: vReturn = SpawnPosition[5].position; vReturn.z = ApperPosition.z; break;
				}
				break;
		}
		
		return vReturn;
	}
	
	/// <summary>
	/// Slot n moves n*90 back from the appear z, giving 0, -90, -180, -270 and -360 for slots 0 to
	/// 4, while x stays at the spawn x.
	/// </summary>
	public Vector3 SetSpawnRDiagonal( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex )
	{
		Vector3 vReturn = SpawnPostion;
		vReturn.z = ApperPosition.z;
		
		switch ( SpawnIndex )
		{
			case 0: break;
			case 1: vReturn.z-=IntervalPosition*1; break;
			case 2: vReturn.z-=IntervalPosition*2; break;
			case 3: vReturn.z-=IntervalPosition*3; break;
			case 4: vReturn.z-=IntervalPosition*4; break;
		}
		
		return vReturn;
	}
	
	/// <summary>
	/// This is the mirror of SetSpawnRDiagonal: slot 0 is deepest at -360 and slot 4 sits at the
	/// appear z.
	/// </summary>
	public Vector3 SetSpawnLDiagonal( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex )
	{
		Vector3 vReturn = SpawnPostion;
		vReturn.z = ApperPosition.z;

		switch ( SpawnIndex )
		{
			case 0: vReturn.z-=IntervalPosition*4; break;
			case 1: vReturn.z-=IntervalPosition*3; break;
			case 2: vReturn.z-=IntervalPosition*2; break;
			case 3: vReturn.z-=IntervalPosition*1; break;
			case 4: break;			
		}
		
		return vReturn;
	}

	/// <summary>
	/// The two end slots stay at the appear z and slots 1 to 3 move back 90.
	/// </summary>
	public Vector3 SetSpawnShapeU( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex )
	{
		Vector3 vReturn = SpawnPostion;
		vReturn.z = ApperPosition.z;

		switch ( SpawnIndex )
		{
			case 0: break;
			case 1: vReturn.z-=IntervalPosition; break;
			case 2: vReturn.z-=IntervalPosition; break;
			case 3: vReturn.z-=IntervalPosition; break;
			case 4: break;
		}

		return vReturn;
	}

	/// <summary>
	/// This is the inverse of the U shape: only slots 0 and 4 move back 90, and the middle three
	/// stay level.
	/// </summary>
	public Vector3 SetSpawnShapeDome( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex )
	{
		Vector3 vReturn = SpawnPostion;
		vReturn.z = ApperPosition.z;

		switch ( SpawnIndex )
		{
			case 0: vReturn.z-=IntervalPosition; break;
			case 1: break;
			case 2: break;
			case 3: break;
			case 4: vReturn.z-=IntervalPosition; break;
		}
		
		return vReturn;
	}

	public Vector3 SetSpawnShapeW( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern )
	{
		Vector3 vReturn = SpawnPostion;
		
		// On side patterns, x follows the horizontal-line spacing and odd slots move 90 back from
		// the incoming spawn z, not from the appear z. Top patterns set z to the appear z first,
		// then move odd slots back 90.
		switch ( SpawnPositionPattern )
		{
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
			{
				switch ( SpawnIndex )
				{
					case 0: vReturn.x=ApperPosition.x-(IntervalPosition+60)*2; break;
					case 1: vReturn.x=ApperPosition.x-(IntervalPosition+60); vReturn.z-=IntervalPosition; break;
					case 2: vReturn.x=ApperPosition.x; break;
					case 3: vReturn.x=ApperPosition.x+(IntervalPosition+60); vReturn.z-=IntervalPosition; break;
					case 4: vReturn.x=ApperPosition.x+(IntervalPosition+60)*2; break;
				}
			}
			break;
			
			default:
				vReturn.z = ApperPosition.z;

				switch ( SpawnIndex )
				{
					case 0: break;
					case 1: vReturn.z-=IntervalPosition; break;
					case 2: break;
					case 3: vReturn.z-=IntervalPosition; break;
					case 4: break;
				}
				break;
		}
		
		return vReturn;
	}

	public Vector3 SetSpawnShapeM( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern  )
	{
		Vector3 vReturn = SpawnPostion;
		
		// This is the opposite parity to the W shape: even slots 0, 2 and 4 move back 90 and odd
		// slots stay level, in both branches.
		switch ( SpawnPositionPattern )
		{
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
			{
				switch ( SpawnIndex )
				{
					case 0: vReturn.x=ApperPosition.x-(IntervalPosition+60)*2;  vReturn.z-=IntervalPosition; break;
					case 1: vReturn.x=ApperPosition.x-(IntervalPosition+60); break;
					case 2: vReturn.x=ApperPosition.x;vReturn.z-=IntervalPosition;  break;
					case 3: vReturn.x=ApperPosition.x+(IntervalPosition+60); break;
					case 4: vReturn.x=ApperPosition.x+(IntervalPosition+60)*2; vReturn.z-=IntervalPosition; break;
				}
			}
			break;
			
			default:
				vReturn.z = ApperPosition.z;

				switch ( SpawnIndex )
				{
					case 0: vReturn.z-=IntervalPosition; break;
					case 1: break;
					case 2: vReturn.z-=IntervalPosition; break;
					case 3: break;
					case 4: vReturn.z-=IntervalPosition; break;
				}
				break;
		}
		
		return vReturn;
	}

	/// <summary>
	/// Depth per slot is 0, -90, -180, -90, 0, so the middle slot is deepest.
	/// </summary>
	public Vector3 SetSpawnShapeV( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex )
	{
		Vector3 vReturn = SpawnPostion;
		vReturn.z = ApperPosition.z;

		switch ( SpawnIndex )
		{
			case 0: break;
			case 1: vReturn.z-=IntervalPosition; break;
			case 2: vReturn.z-=IntervalPosition*2;  break;
			case 3: vReturn.z-=IntervalPosition; break;
			case 4: break;
		}

		return vReturn;
	}

	/// <summary>
	/// Depth per slot is -180, -90, 0, -90, -180, so the middle slot is furthest forward.
	/// </summary>
	public Vector3 SetSpawnShapeA( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex )
	{
		Vector3 vReturn = SpawnPostion;
		vReturn.z = ApperPosition.z;

		switch ( SpawnIndex )
		{
			case 0: vReturn.z-=IntervalPosition*2; break;
			case 1: vReturn.z-=IntervalPosition; break;
			case 2: break;
			case 3: vReturn.z-=IntervalPosition; break;
			case 4: vReturn.z-=IntervalPosition*2; break;
		}

		return vReturn;
	}

	public Vector3 SetSpawnGroupM( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern  )
	{
		Vector3 vReturn = SpawnPostion;
		
		// Side x offsets are -150, -75, 0, +75, +150 (150/2 divides evenly). Slots 1 and 3 move 90
		// forward from the spawn z.
		switch ( SpawnPositionPattern )
		{
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
			{
				switch ( SpawnIndex )
				{
					case 0: vReturn.x=ApperPosition.x-(IntervalPosition+60); break;
					case 1: vReturn.x=ApperPosition.x-(IntervalPosition+60)/2; vReturn.z+=IntervalPosition;  break;
					case 2: vReturn.x=ApperPosition.x; break;
					case 3: vReturn.x=ApperPosition.x+(IntervalPosition+60)/2; vReturn.z+=IntervalPosition;  break;
					case 4: vReturn.x=ApperPosition.x+(IntervalPosition+60); break;
				}
			}
			break;
			
			default:
				vReturn.z = ApperPosition.z;

				switch ( SpawnIndex )
				{
					// Top-pattern x offsets are relative to the spawn x, not the appear x: +180,
					// +90, 0, -90, -180. Slots 0, 2 and 4 are then placed 180 behind the appear z.
					case 0: vReturn.x = (vReturn.x + IntervalPosition*2); vReturn.z = ApperPosition.z-(IntervalPosition*2); break;
					case 1: vReturn.x = (vReturn.x + IntervalPosition); break;
					case 2: vReturn.z = ApperPosition.z-(IntervalPosition*2); break;
					case 3: vReturn.x = (vReturn.x - IntervalPosition); break;
					case 4: vReturn.x = (vReturn.x - IntervalPosition*2); vReturn.z = ApperPosition.z-(IntervalPosition*2);  break;
				}
				break;
		}
		
		return vReturn;
	}
	
	public Vector3 SetSpawnGroupW( Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern )
	{
		Vector3 vReturn = SpawnPostion;
		
		// The side order runs from positive to negative x, the opposite of GroupM: +75 and 90
		// back, +150, 0, -150, then -75 and 90 back.
		switch ( SpawnPositionPattern )
		{
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT:
			{
				switch ( SpawnIndex )
				{
					case 0: vReturn.x=ApperPosition.x+(IntervalPosition+60)/2; vReturn.z-=IntervalPosition;  break;
					case 1: vReturn.x=ApperPosition.x+(IntervalPosition+60); break;
					case 2: vReturn.x=ApperPosition.x; break;
					case 3: vReturn.x=ApperPosition.x-(IntervalPosition+60); break;
					case 4: vReturn.x=ApperPosition.x-(IntervalPosition+60)/2; vReturn.z-=IntervalPosition;  break;
				}
			}
			break;
			
			default:
				vReturn.z = ApperPosition.z;

				switch ( SpawnIndex )
				{
					// On top patterns the outer slots move ±270 in x and 180 behind the appear z.
					// Slots 1 and 3 move only ±45, because IntervalPosition/2 is integer division
					// of 90.
					case 0: vReturn.z = (ApperPosition.z-IntervalPosition*2); vReturn.x = vReturn.x + IntervalPosition*3; break;
					case 1: vReturn.x = (vReturn.x + IntervalPosition/2); break;
					case 2: break;
					case 3: vReturn.x = (vReturn.x - IntervalPosition/2); break;
					case 4: vReturn.z = (ApperPosition.z-IntervalPosition*2); vReturn.x = vReturn.x - IntervalPosition*3; break;
				}
				break;
		}
		
		return vReturn;
	}

	///////////// 적 생성 ///////////////////
	
	//  디스럽터 전용(충돌오브젝트가 별개임)
	public Vector3 SetSpawnDisrupter( Vector3 SpawnPosition, Vector3 DisAppearPosition )
	{
		// The result takes x from the disappear position and z from the given position, with y
		// forced to 0.
		Vector3 vReturn = new Vector3( DisAppearPosition.x , 0 , SpawnPosition.z );
		return vReturn;
	}
	
	public Vector3 SetSpawnDisrupter( Vector3 SpawnPosition, Vector3 AppearPosition, Vector3 DisAppearPosition, SPAWNPOSITION_PATTERN SpawnPattern )
	{
		// Only the TOP pattern keeps the spawn x and uses the appear z. Every other pattern falls
		// through to the same x and z rule as the two-argument overload.
		if ( SpawnPattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TOP )
		{
			Vector3 vReturn = new Vector3( SpawnPosition.x , 0 , AppearPosition.z );
			return vReturn;
		}
			
		Vector3 vReturn2 = new Vector3( DisAppearPosition.x , 0 , SpawnPosition.z );
		return vReturn2;
	}
	
	public Vector3 SetSpawnBrokenPlane( Vector3 SpawnPosition )
	{
		// The position is returned unchanged; this type adds no formation offset.
		Vector3 vReturn = SpawnPosition;
		return vReturn;
	}

	public Vector3 SetDronSpawn( Vector3 SpawnPosition )
	{
		Vector3 vReturn = SpawnPosition;
		return vReturn;
	}
}

//////////////////////////////////////////////////////////////////
///   SpawnPositionTable
public class SpawnPositionTable
{
	/// <summary>
	/// The array has 50 slots: 0 is the appear point, 1 the boss appear point, 2–6 SpawnTop1–5,
	/// 7–10 SpawnLeft1–4, 11–14 SpawnRight1–4, 15–17 the Bezier max, min and center points, and
	/// 18–49 DisappearPos01–32.
	/// </summary>
	Transform[] SpawnPositionArray;      //적이 생성될 위치

	/// <summary>
	/// This shape calculator is shared by every GetAppearPosition call. The field has the same name
	/// as its type.
	/// </summary>
	SpawnEnemyType SpawnEnemyType;       //적 생성 타입

	public SpawnPositionTable()
	{
		SpawnEnemyType = new SpawnEnemyType();
	}

	/// <summary>
	/// This must run before any lookup, because GetSpawnPosition and SetSpawnDiamond index the
	/// array it fills. A child missing under tf leaves its slot null.
	/// </summary>
	public void InitSpawnPosition(Transform tf)
	{
		//  스폰들 초기화
		SpawnPositionArray = new Transform[50];
		SpawnPositionArray[0] = tf.FindChild("AppearPoint");																	//  적생성포인트
		SpawnPositionArray[1] = tf.FindChild("AppearPointOnBoss");																//  보스 적생성포인트
		SpawnPositionArray[2] = tf.FindChild("SpawnTop1");                 SpawnPositionArray[15] = tf.FindChild("BezierMax");			//  위쪽 스폰포인트1 맥스값
		SpawnPositionArray[3] = tf.FindChild("SpawnTop2");             SpawnPositionArray[16] = tf.FindChild("BezierMin");			//  위쪽 스폰포인트2 최소값
		SpawnPositionArray[4] = tf.FindChild("SpawnTop3");             SpawnPositionArray[17] = tf.FindChild("BezierCenter");			//  위쪽 스폰포인트3  중간 값
		SpawnPositionArray[5] = tf.FindChild("SpawnTop4");

		for (int i = 18; i <= 49; ++i)
		{
			// i-17 runs from 1 to 32, and the 00 format pads to two digits, so i=18 looks up
			// DisappearPos01 and i=49 looks up DisappearPos32.
			string DisappearIndex = string.Format("DisappearPos{0:00}", i-17);
			SpawnPositionArray[i] = tf.FindChild(DisappearIndex);
		}

		SpawnPositionArray[6] = tf.FindChild("SpawnTop5");
		SpawnPositionArray[7] = tf.FindChild("SpawnLeft1");   SpawnPositionArray[11] = tf.FindChild("SpawnRight1");					//  옆쪽 스폰포인트1
		SpawnPositionArray[8] = tf.FindChild("SpawnLeft2");   SpawnPositionArray[12] = tf.FindChild("SpawnRight2");					//  옆쪽 스폰포인트2
		SpawnPositionArray[9] = tf.FindChild("SpawnLeft3");   SpawnPositionArray[13] = tf.FindChild("SpawnRight3");					//  옆쪽 스폰포인트3
		SpawnPositionArray[10] = tf.FindChild("SpawnLeft4");   SpawnPositionArray[14] = tf.FindChild("SpawnRight4");					//  옆쪽 스폰포인트4
	}
	
	/// <summary>
	/// Index must be within 0 to 49 and its slot must have been found by InitSpawnPosition.
	/// </summary>
	public Vector3 GetSpawnPosition(int Index)
	{
		return SpawnPositionArray[Index].position;
	}

	public Vector3 GetSpawnLocation(SPAWNPOSITION_PATTERN Pattern, SQUADRON_TYPE squadronType, int Index)
	{
		// Missile squadrons take the first of five SpawnManager flags equal to 1 and set it to 2
		// so the next missile skips it. They then use the matching top point 2+i. With no flag at
		// 1, they fall through to the pattern switch.
		if (squadronType == SQUADRON_TYPE.SQUADRON_TYPE_MISSILE)
		{
			for(int i=0; i<5; i++)
			{
				if (Global.SpawnMgr.MissileRandomIndex[i] == 1)
				{
					Global.SpawnMgr.MissileRandomIndex[i] = 2;
					return GetSpawnPosition(2+i);
				}
			}
		}
		
		switch (Pattern)
		{
			// The integer overload of Random.Range excludes its maximum, so the left choice is
			// slot 7, 8 or 9 and the right choice is 11, 12 or 13.
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT: return GetSpawnPosition(UnityEngine.Random.Range(7, 10));
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT: return GetSpawnPosition(UnityEngine.Random.Range(11, 14));
			
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_GUARDMACHINE:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_BEAMCHASER:
			case SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TURTLE:
				// For these types, members with Index below 3 start from slot 8 or 9 on the left,
				// and the rest from slot 12 or 13 on the right.
				if (Index < 3)
					return GetSpawnPosition( UnityEngine.Random.Range(8, 10) );
				else
					return GetSpawnPosition( UnityEngine.Random.Range(12, 14) );
			// Top patterns map Index 0 to 4 onto SpawnTop1 to SpawnTop5 (slots 2 to 6).
			default: return GetSpawnPosition(2+Index);
		}
	}
	
	public Vector3 GetAppearPosition(SQUADRON_TYPE SpawnType, Vector3 AppearPosition , Vector3 SpawnPos , int SpawnIndex , Vector3 DisAppearPosition, SPAWNPOSITION_PATTERN SpawnPositionPattern)
	{
		// The squadron type selects the shape calculation. GuardMachine, BeamChaser and Turtle
		// pass the spawn position. The two Escort types pass the appear position instead. KillerB
		// and HuntingC use the pattern-aware overload.
		switch ( SpawnType )
		{
			case SQUADRON_TYPE.SQUADRON_TYPE_HORIZONTAL:		return SpawnEnemyType.SetSpawnHorizontal(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern );
			case SQUADRON_TYPE.SQUADRON_TYPE_DIAMOND:			return SpawnEnemyType.SetSpawnDiamond(SpawnPositionArray, AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
			case SQUADRON_TYPE.SQUADRON_TYPE_RDIAGONAL:			return SpawnEnemyType.SetSpawnRDiagonal(AppearPosition, SpawnPos, SpawnIndex);
			case SQUADRON_TYPE.SQUADRON_TYPE_LDIAGONAL:			return SpawnEnemyType.SetSpawnLDiagonal(AppearPosition, SpawnPos, SpawnIndex);
			case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEU:			return SpawnEnemyType.SetSpawnShapeU(AppearPosition, SpawnPos, SpawnIndex);
			case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEDOME:			return SpawnEnemyType.SetSpawnShapeDome(AppearPosition, SpawnPos, SpawnIndex);
			case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEW:			return SpawnEnemyType.SetSpawnShapeW(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
			case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEM:			return SpawnEnemyType.SetSpawnShapeM(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
			case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEV:			return SpawnEnemyType.SetSpawnShapeV(AppearPosition, SpawnPos, SpawnIndex);
			case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEA:	        return SpawnEnemyType.SetSpawnShapeA(AppearPosition, SpawnPos, SpawnIndex);
			case SQUADRON_TYPE.SQUADRON_TYPE_GROUPM:			return SpawnEnemyType.SetSpawnGroupM(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
			case SQUADRON_TYPE.SQUADRON_TYPE_GROUPW:			return SpawnEnemyType.SetSpawnGroupW(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
			case SQUADRON_TYPE.SQUADRON_TYPE_MISSILE:			return SpawnPos;
			case SQUADRON_TYPE.SQUADRON_TYPE_BROKENPLANE:		return SpawnEnemyType.SetSpawnBrokenPlane( SpawnPos );
			case SQUADRON_TYPE.SQUADRON_TYPE_DRON:				return SpawnEnemyType.SetDronSpawn( SpawnPos );
			case SQUADRON_TYPE.SQUADRON_TYPE_GUARDMACHINE:		return SpawnEnemyType.SetSpawnDisrupter( SpawnPos , DisAppearPosition );
			case SQUADRON_TYPE.SQUADRON_TYPE_BEAMCHASER:		    return SpawnEnemyType.SetSpawnDisrupter( SpawnPos , DisAppearPosition );
			case SQUADRON_TYPE.SQUADRON_TYPE_TURTLE:				return SpawnEnemyType.SetSpawnDisrupter( SpawnPos , DisAppearPosition );
			case SQUADRON_TYPE.SQUADRON_TYPE_ESCORT_B:				return SpawnEnemyType.SetSpawnDisrupter( AppearPosition , DisAppearPosition );
			case SQUADRON_TYPE.SQUADRON_TYPE_ESCORT_H:				return SpawnEnemyType.SetSpawnDisrupter( AppearPosition , DisAppearPosition );
			case SQUADRON_TYPE.SQUADRON_TYPE_KILLER_B:				return SpawnEnemyType.SetSpawnDisrupter( SpawnPos , AppearPosition , DisAppearPosition , SpawnPositionPattern );
            case SQUADRON_TYPE.SQUADRON_TYPE_HUNTING_C:				return SpawnEnemyType.SetSpawnDisrupter( SpawnPos , AppearPosition , DisAppearPosition , SpawnPositionPattern );

        }

        // A squadron type with no case returns the appear position unchanged.
        return AppearPosition;
	}
}

public class SpawnStageLeveling
{
    /// <summary>
    /// This index into the leveling table is clamped by CheckMaxStageLevel, and in non-hell modes
    /// it picks LevelingData.
    /// </summary>
    private int AllClearStageIndex = 0;
    /// <summary>
    /// This is the leveling row read by every Add* method and by GetCurrentStage. It is refreshed
    /// whenever the cleared index changes.
    /// </summary>
    private QDataStageLeveling LevelingData = null;

    /// <summary>
    /// Passing 0 lets SetAllClearStageIndex raise it to 1 in NORMAL mode, clamp it, and load
    /// LevelingData before any other method runs.
    /// </summary>
    public SpawnStageLeveling()
    {
        //  현재 갖고 있는 정보를 토대로 스테이지를 정해준다
        SetAllClearStageIndex(AllClearStageIndex);
    }

    public int GetAllClearStageIndex()
    {
        // Returns 1 regardless of AllClearStageIndex, and the boss-stage methods compare against
        // this value.
        return 1;
    }

    public int GetSaveStageforBossIndex(int index,int originStageLevel)
    {
        int stageLevel = 1;
        int StageRepeatNum = 20;      //  스테이지 하나가 체크하는 간격
        int apperStage = 0;

        QDataBossApper ApperData = Global.GameDataMgr.FindBossAppearData(index);
        if (ApperData != null)
        {
            apperStage = (int)ApperData.Stage;

            // For a positive stage, the loop yields the stage divided by 20 and rounded up. Stage
            // 45 gives 25, then 5, so level 3. Stage 40 gives 20, then 0, so level 2. Stage 20
            // stays at level 1.
            do
            {
                apperStage -= StageRepeatNum;

                if (0 < apperStage)
                    ++stageLevel;

            } while (0 < apperStage);

            //제트건 획득 시 1스테이지로 돌려쓰기
            if (GetAllClearStageIndex() == stageLevel)
                return stageLevel;
            else
            {
                // With GetAllClearStageIndex at 1, a computed level above 1 is returned only when
                // the boss stage is a multiple of 20. For example, stage 40 returns 2 and stage 45
                // returns 1.
                if (ApperData.Stage % StageRepeatNum == 0)   //  20스테이지 시 1스테이지로 돌려쓰기
                    return stageLevel;
                else
                    return GetAllClearStageIndex();
            }
        }
        // An index with no boss-appear data returns the same value as GetAllClearStageIndex.
        return GetAllClearStageIndex();
    }

    public int GetSaveStageforBossIndex(int index)
    {
        int stageLevel = 1;
        int StageRepeatNum = 20;      //  스테이지 하나가 체크하는 간격
        int apperStage = 0;

        QDataBossApper ApperData = Global.GameDataMgr.FindBossAppearData(index);
        if (ApperData != null)
        {
            // LevelAddValue shifts the stage before the loop, but the multiple-of-20 test below
            // still uses the raw stage. For Stage 40 with add 5, the loop yields 3, and 40 % 20 ==
            // 0, so 3 is returned. LevelingData must already be loaded.
            apperStage = (int)ApperData.Stage + LevelingData.LevelAddValue;

            do
            {
                apperStage -= StageRepeatNum;

                if (0 < apperStage)
                    ++stageLevel;

            } while (0 < apperStage);

            //제트건 획득 시 1스테이지로 돌려쓰기
            if (GetAllClearStageIndex() == stageLevel)
                return stageLevel;
            else
            {
                if (ApperData.Stage % StageRepeatNum == 0)   //  20스테이지 시 1스테이지로 돌려쓰기
                    return stageLevel;
                else
                    return GetAllClearStageIndex();
            }
        }
        return GetAllClearStageIndex();
    }

    //  실제 게임에 적용되는 스테이지 등급에 붙힌다.
    public int GetCurrentStage(int stage)
    {
        // Offsets a base stage number by the current row's LevelAddValue.
        return LevelingData.LevelAddValue + stage;
    }

    /// <summary>
    /// In NORMAL mode, an index of 0 is raised to 1. The clamp must run before the load, because
    /// the load looks the row up by this index.
    /// </summary>
    public void SetAllClearStageIndex(int idx)
    {
        //임시로 AllCLearStageIndex가 0일 때 1로 설정
        if (idx == 0 && SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.NORMAL)
            idx = 1;

        AllClearStageIndex = idx;
        CheckMaxStageLevel();
        SetStageLevelingData();
    }

    /// <summary>
    /// The same clamp-then-load order is kept before the BP penalty is applied to the player.
    /// </summary>
    public void AddAllClearStageIndex()
    {
        AllClearStageIndex += 1;
        CheckMaxStageLevel();
        SetStageLevelingData();

        AddLevelingMaxBP();
    }

    public void CheckMaxStageLevel()
    {
        DataTableType table;

        // Hell mode clamps against its own leveling table; every other mode uses the normal table.
        if (SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
            table = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eHellStageLeveling);
        else
            table = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStageLeveling);

        int tableArrayCount = table.Count;
        // Only the upper bound is enforced. With 30 rows, an index of 35 becomes 29.
        if (AllClearStageIndex >= tableArrayCount)
            AllClearStageIndex = tableArrayCount - 1;
    }

    public void SetStageLevelingData()
    {
        LevelingData = GetStageLevelingData();
    }

    public QDataStageLeveling GetStageLevelingData()
    {
        MODE_LEVEL_TYPE modeType = (MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel;
        switch (modeType)
        {
            // Hell mode looks up the player's hell-mode level instead of AllClearStageIndex, so
            // the clamp above does not limit that lookup.
            case MODE_LEVEL_TYPE.HELL:  return QGameDataMgr.Get.FindStageLeveling(Global.PlayerInfo.HellModeCurrentLevel);
        }

        return QGameDataMgr.Get.FindStageLeveling(AllClearStageIndex);
    }

    //
    //점수
    //
    public int AddLevelingScore(int score)
    {
        // The percentage uses integer math, multiplying before dividing so small rates still
        // count. Score 1000 with rate 15 and add 50 gives 1000 + 150 + 50 = 1200.
        int rateValue = score * LevelingData.PlayerScore_Rate / 100;
        return score + rateValue + LevelingData.PlayerScore_Add;
    }

    //
    //적 체력
    //
    public int AddEnemyLevelingHp(int EnemyHp)
    {
        // Integer math again, truncated: HP 333 at 10% adds 33 before the flat bonus.
        int rate = EnemyHp * LevelingData.EnemyHP_Rate / 100;
        return EnemyHp + rate + LevelingData.EnemyHP_Add;
    }

    public int AddBossLevelingHp(int BossHp)
    {
        // The rate is a percentage turned into a float, and the (int) cast truncates toward zero.
        // HP 5000 at 12% adds 600, plus BossHP_Add.
        return BossHp + (int)(BossHp * (LevelingData.BossHP_Rate * 0.01f)) + LevelingData.BossHP_Add;
    }

    //
    //보스 체력
    //
    public int AddBossLevelingHPforEditMode(int BossHp , int stagelevel)
    {
        // Edit mode reads the row for the given stage level directly rather than the cached
        // LevelingData. Levels below 2, or a level with no row, leave the HP unchanged.
        if (stagelevel < 2)
            return BossHp;

        QDataStageLeveling levelingData = QGameDataMgr.Get.FindStageLeveling(stagelevel);
        if (levelingData == null)
            return BossHp;

        return BossHp + (int)(BossHp * (levelingData.BossHP_Rate * 0.01f)) + levelingData.BossHP_Add;
    }

    //
    //보스 파츠 체력
    //
    public int AddBossPartsLevelingHp(int BossPartsHp)
    {
        return BossPartsHp + (int)(BossPartsHp * (LevelingData.BossPartsHP_Rate * 0.01f)) + LevelingData.BossPartsHP_Add;
    }

    public int AddBossPartsDestructLevelingDamage(int BossPartsDestructDamage)
    {
        // This scales by the parts-HP rate but adds only half the flat parts bonus, using integer
        // division, so an add of 25 contributes 12.
        return BossPartsDestructDamage + (int)(BossPartsDestructDamage * (LevelingData.BossPartsHP_Rate * 0.01f)) + (LevelingData.BossPartsHP_Add / 2);
    }

    public int AddBossPartsLevelingHpforEditMode(int BossPartsHp, int stagelevel)
    {
        if (stagelevel < 2)
            return BossPartsHp;

        QDataStageLeveling levelingData = QGameDataMgr.Get.FindStageLeveling(stagelevel);
        if (levelingData == null)
            return BossPartsHp;

        return BossPartsHp + (int)(BossPartsHp * (levelingData.BossPartsHP_Rate * 0.01f)) + levelingData.BossPartsHP_Add;
    }

    //
    //BP
    //
    public void AddLevelingMaxBP()
    {
        // The null check covers a player without PlayerBombInfo. An object tagged Player must
        // still exist for the call chain to reach GetComponent.
        PlayerBombInfo playerbombInfo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBombInfo>();

        if (playerbombInfo != null)
            playerbombInfo.AddBpPenalty();
    }

    //
    //적 탄속 및 사거리
    //
    public QDataEnemyAbility AddLevelingMissile(QDataEnemyAbility data)
    {
        // A fresh object is built, so the source data is left as is. Only AttackStart, AttackCool
        // and ShotSpeed are set from it.
        QDataEnemyAbility missilePrefab = new QDataEnemyAbility();

        // Start delay and cooldown shrink by a flat amount plus a percentage of the original
        // value. A cooldown of 2.0 with add 0.2 and rate 10 becomes 2.0 - 0.2 - 0.2 = 1.6.
        missilePrefab.AttackStart = data.AttackStart - LevelingData.EnemyShotStart_Add - (data.AttackStart * LevelingData.EnemyShotStart_Rate * 0.01f);
        missilePrefab.AttackCool = data.AttackCool - LevelingData.EnemyShotCool_Add - (data.AttackCool * LevelingData.EnemyShotCool_Rate * 0.01f);

        // Shot speed grows the same way, by flat add plus a percentage of the original. When
        // in-game parts info exists, the leveled speed is then cut by EnemyBulletSpeed percent, so
        // 10 at 20% becomes 8.
        missilePrefab.ShotSpeed = data.ShotSpeed + LevelingData.EnemyShotSpeed_Add + (data.ShotSpeed * LevelingData.EnemyShotSpeed_Rate * 0.01f);

        //  탄속 증가 업그레이드 로직
        if (Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.InGamePartsInfo != null)
            missilePrefab.ShotSpeed = missilePrefab.ShotSpeed - (missilePrefab.ShotSpeed * (Global.PlayerInfo.GameInfo.InGamePartsInfo.EnemyBulletSpeed * 0.01f));

        return missilePrefab;
    }

    public float AddLevelingBonusCore(int core)
    {
        // Only the bonus is returned, not core plus bonus: 100 cores at rate 10 with add 5 gives
        // 15.
        return (core * (LevelingData.PlayerCore_Rate * 0.01f)) + LevelingData.PlayerCore_Add;
    }


}

public class Spawner : MonoBehaviour {
	/// <summary>
	/// Marked Serializable so the nested prefab fields appear in the Unity inspector and can be
	/// assigned there.
	/// </summary>
	[Serializable]
	public class EnemyShipPrefabs {
		public GameObject enemy101;
		public GameObject enemy102;
		public GameObject enemy103;
		public GameObject enemy104;
		public GameObject enemy105;
		public GameObject enemy106;
		public GameObject enemy107;
		public GameObject enemy108;
		public GameObject enemy109;
		public GameObject enemy110;
		public GameObject enemy401;
		public GameObject enemy402;
		public GameObject enemy403;
		public GameObject enemy404;
		public GameObject enemy405;
	}

	public EnemyShipPrefabs enemyShips;
	public bool needRotation = false;
	/// <summary>
	/// Number of spawn ports shuffled by fillSpawningQueue. With 0, the queue gets no entries.
	/// </summary>
	public int spawnPointCount = 0;

	/// <summary>
	/// Maps enemy ids 101–110 and 401–405 to prefabs. It is filled in Start, and a field left
	/// unassigned is stored as null.
	/// </summary>
	private Dictionary<int, GameObject> shipPrefabs = new Dictionary<int, GameObject> ();
	/// <summary>
	/// Order in which spawn ports are used, built by fillSpawningQueue.
	/// </summary>
	private List<int> spawnPorts = new List<int>();

	public int currentSpawnIndex = 1;

	/// <summary>
	/// Start runs before the dictionary is read, so lookups made earlier find no keys.
	/// </summary>
	void Start () {
		// 적 기체 프리팹들을 번호별로 딕셔너리에 넣어줌
		shipPrefabs[101] = enemyShips.enemy101;
		shipPrefabs[102] = enemyShips.enemy102;
		shipPrefabs[103] = enemyShips.enemy103;
		shipPrefabs[104] = enemyShips.enemy104;
		shipPrefabs[105] = enemyShips.enemy105;
		shipPrefabs[106] = enemyShips.enemy106;
		shipPrefabs[107] = enemyShips.enemy107;
		shipPrefabs[108] = enemyShips.enemy108;
		shipPrefabs[109] = enemyShips.enemy109;
		shipPrefabs[110] = enemyShips.enemy110;
		shipPrefabs[401] = enemyShips.enemy401;
		shipPrefabs[402] = enemyShips.enemy402;
		shipPrefabs[403] = enemyShips.enemy403;
		shipPrefabs[404] = enemyShips.enemy404;
		shipPrefabs[405] = enemyShips.enemy405;
	}

	/// <summary>
    /// 생성된 Path에 대하여 생성될 위치를 결정함  
    /// </summary>

	private void fillSpawningQueue() {
		// 0 ~ 생성위치의 수만큼을 리스트에 넣어줌
		for (int i = 0; i < spawnPointCount; i++) {
			// The list is not cleared first, so each call appends another run of 0 to
			// spawnPointCount-1.
			spawnPorts.Add(i);
		}

		// Each of the spawnPointCount passes swaps two randomly chosen entries, possibly the same
		// one. The first spawnPointCount entries therefore stay a permutation of the port numbers.
		for (int i = 0; i < spawnPointCount; i++) {
			int source = UnityEngine.Random.Range(0, spawnPointCount);
			int target = UnityEngine.Random.Range(0, spawnPointCount);
			
			int temp = spawnPorts[target];
			spawnPorts[target] = spawnPorts[source];
			spawnPorts[source] = temp;
		}
	}
}
