/*******************************
 * [File]		 QDataBossApper.cs
 * [Description] Boss 출현정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Describes one boss spawn entry read from a data-table row. Create fills the scalar columns, then
/// loops over numbered columns to fill the fixed Champ and Boss arrays, and last reads the stage
/// text.
/// </summary>
[System.Serializable]
public class QDataBossApper 
{
	public int SpawnID;
	public int SpawnTime;
	public int Stage;
	public int BossLevel;
	public int BossCount;
	/// <summary>
	/// Five slots, matching the loop bound in Create; the initializer gives each instance its own
	/// array.
	/// </summary>
	public int[] Champ = new int[ 5 ];
	public int[] Boss = new int[ 10 ];
	public string StageScript;
	
	public static QDataBossApper Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataBossApper data = new QDataBossApper();
		data.SpawnID = dataTable.GetDataByInt( arrayData, "SpawnID" );
		data.SpawnTime = dataTable.GetDataByInt( arrayData, "SpawnTime" );
		data.Stage = dataTable.GetDataByInt( arrayData, "Stage" );
		data.BossLevel = dataTable.GetDataByInt( arrayData, "BossLevel" );
		data.BossCount = dataTable.GetDataByInt( arrayData, "BossCount" );
		// Column numbers start at 1 while indices start at 0: i = 0 reads "Champ1" and i = 4 reads
		// "Champ5".
		for ( int i = 0; i < 5; ++i )
			data.Champ[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "Champ{0}", i + 1 ) );
		
		// Same pattern over ten columns with no zero padding, so i = 0 reads "Boss1" and i = 9
		// reads "Boss10".
		for ( int i = 0; i < 10; ++i )
			data.Boss[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "Boss{0}", i + 1 ) );
		
		data.StageScript = dataTable.GetDataByString( arrayData, "StageScript" );

		return data;
	}
}
