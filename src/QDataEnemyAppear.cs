/*******************************
 * [File]		 QDataEnemyAppear.cs
 * [Description] 인게임 적 출현 정보
 ***********************************/


using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Describes one enemy spawn wave from a data-table row: Create reads the ID and a float spawn
/// time, then fills three parallel three-slot arrays and two parallel fifteen-slot arrays from
/// numbered columns.
/// </summary>
[System.Serializable]
public class QDataEnemyAppear 
{
	public int SpawnID;
	public float SpawnTime;
	public int[] AppearPattern = new int[ 3 ];
	public int[] SpawnPosition = new int[ 3 ];
	public int[] DisappearType = new int[ 3 ];
	public int[] Enemy = new int[ 15 ];
	public int[] MoveType = new int[ 15 ];
	
	public static QDataEnemyAppear Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataEnemyAppear data = new QDataEnemyAppear();
		data.SpawnID = dataTable.GetDataByInt( arrayData, "SpawnID" );
		data.SpawnTime = dataTable.GetDataByFloat( arrayData, "SpawnTime" );
		// One pass fills AppearPattern, SpawnPosition and DisappearType at the same index, so slot
		// i of each comes from columns ending in i + 1.
		for ( int i = 0 ; i < 3 ; ++i )
		{
			data.AppearPattern[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "AppearPattern{0}", i + 1 ) );
			data.SpawnPosition[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "SpawnPosition{0}", i + 1 ) );
			data.DisappearType[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "DisappearType{0}", i + 1 ) );
		}

		for ( int i = 0 ; i < 15 ; ++i )
		{
			// The {0:00} format pads to two digits: i = 0 reads "Enemy01" and "Move01", i = 14
			// reads "Enemy15" and "Move15".
			data.Enemy[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "Enemy{0:00}", i + 1 ) );
			data.MoveType[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "Move{0:00}", i + 1 ) );
		}
		
		return data;
	}
}
