/*******************************
 * [File]		 QDataTodayMission.cs
 * [Description] 오늘의 미션
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one daily mission row: Create reads MissionID and Value as ints and Subject and Script as
/// text from the named columns.
/// </summary>
[System.Serializable]
public class QDataTodayMission  
{
	public int MissionID; 
	public string Subject;
	public int Value;
	public string Script;
	
	public static QDataTodayMission Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataTodayMission data = new QDataTodayMission();
		data.MissionID = dataTable.GetDataByInt( arrayData, "MissionID" );
		data.Subject = dataTable.GetDataByString( arrayData ,  "Subject" );
		// Value is read straight from its column; Create applies no range check.
		data.Value = dataTable.GetDataByInt( arrayData, "Value" );
		data.Script = dataTable.GetDataByString( arrayData, "Script" );

		return data;
	}
}
