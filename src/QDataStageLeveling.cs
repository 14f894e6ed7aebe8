/*******************************
 * [File]		 QDataStageLeveling.cs
 * [Description] 난이도 영향 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one difficulty level row: Create reads twenty-one integer columns, each into the field of
/// the same name, in declaration order. Apart from LevelID and two level offsets, the fields come
/// in pairs, an _Add and a _Rate for each enemy, player and boss stat.
/// </summary>
[System.Serializable]
public class QDataStageLeveling  
{	
	public int 				LevelID;
	public int				LevelAddValue;
	public int				BossAddLevelValue;
	public int				EnemyHP_Add;
	public int				EnemyShotStart_Add;
	public int				EnemyShotCool_Add;
	public int				EnemyShotSpeed_Add;
	
	/// <summary>
	/// Rate fields are ints read with GetDataByInt just like the Add fields; nothing here divides
	/// or scales them.
	/// </summary>
	public int				EnemyHP_Rate;
	public int				EnemyShotStart_Rate;
	public int				EnemyShotCool_Rate;
	public int				EnemyShotSpeed_Rate;
	/// <summary>
	/// Player fields list their three _Add values before their three _Rate values, and Create reads
	/// them in that same order.
	/// </summary>
	public int				PlayerBPCharge_Add;
	public int				PlayerScore_Add;
	public int				PlayerCore_Add;
	public int				PlayerBPCharge_Rate;
	public int				PlayerScore_Rate;
	public int				PlayerCore_Rate;
	/// <summary>
	/// Boss fields keep the Add-then-Rate grouping for HP and part HP.
	/// </summary>
	public int 				BossHP_Add;
	public int				BossPartsHP_Add;
	public int 				BossHP_Rate;
	public int				BossPartsHP_Rate;

	
	public static QDataStageLeveling Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataStageLeveling	data = new QDataStageLeveling();
		// Each field name equals its column name, so a rename must change both the field and its
		// string here.
		data.LevelID = dataTable.GetDataByInt( arrayData, "LevelID" );
		data.LevelAddValue = dataTable.GetDataByInt( arrayData, "LevelAddValue" );
		data.BossAddLevelValue = dataTable.GetDataByInt( arrayData, "BossAddLevelValue" );
		data.EnemyHP_Add = dataTable.GetDataByInt( arrayData, "EnemyHP_Add" );
		data.EnemyShotStart_Add = dataTable.GetDataByInt( arrayData, "EnemyShotStart_Add" );
		data.EnemyShotCool_Add = dataTable.GetDataByInt( arrayData, "EnemyShotCool_Add" );
		data.EnemyShotSpeed_Add = dataTable.GetDataByInt( arrayData, "EnemyShotSpeed_Add" );
		data.EnemyHP_Rate = dataTable.GetDataByInt( arrayData, "EnemyHP_Rate" );
		data.EnemyShotStart_Rate = dataTable.GetDataByInt( arrayData, "EnemyShotStart_Rate" );
		data.EnemyShotCool_Rate = dataTable.GetDataByInt( arrayData, "EnemyShotCool_Rate" );
		data.EnemyShotSpeed_Rate = dataTable.GetDataByInt( arrayData, "EnemyShotSpeed_Rate" );
		data.PlayerBPCharge_Add = dataTable.GetDataByInt( arrayData, "PlayerBPCharge_Add" );
		data.PlayerScore_Add = dataTable.GetDataByInt( arrayData, "PlayerScore_Add" );
		data.PlayerCore_Add = dataTable.GetDataByInt( arrayData, "PlayerCore_Add" );
		data.PlayerBPCharge_Rate = dataTable.GetDataByInt( arrayData, "PlayerBPCharge_Rate" );
		data.PlayerScore_Rate = dataTable.GetDataByInt( arrayData, "PlayerScore_Rate" );
		data.PlayerCore_Rate = dataTable.GetDataByInt( arrayData, "PlayerCore_Rate" );
		data.BossHP_Add = dataTable.GetDataByInt( arrayData, "BossHP_Add" );
		data.BossPartsHP_Add = dataTable.GetDataByInt( arrayData, "BossPartsHP_Add" );
		data.BossHP_Rate = dataTable.GetDataByInt( arrayData, "BossHP_Rate" );
		data.BossPartsHP_Rate = dataTable.GetDataByInt( arrayData, "BossPartsHP_Rate" );
		
		return data;
	}
}
