/*******************************
 * [File]		 QDataAchievement.cs
 * [Description] 업적 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one achievement row and builds it from a data-table row: Create reads each column by name
/// through the QGameDataTable accessors and turns the Title_Type text into its enum.
/// </summary>
[System.Serializable]
public class QDataAchievement  
{
	public int AchievementID;
	public string Achievement_Name;
	public ACHIEVEMENT_TITLETYPE Title_Type;
	public int Value;
	public string Script;
	
	public static QDataAchievement Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataAchievement data = new QDataAchievement();
		data.AchievementID = dataTable.GetDataByInt( arrayData, "AchievementID" );
		data.Achievement_Name = dataTable.GetDataByString( arrayData, "Achievement_Name" );
		// Enum.Parse throws unless the cell is a name or number of ACHIEVEMENT_TITLETYPE, so an
		// empty or misspelled cell stops this row.
		data.Title_Type = (ACHIEVEMENT_TITLETYPE)Enum.Parse( typeof( ACHIEVEMENT_TITLETYPE ), dataTable.GetDataByString( arrayData,"Title_Type" ) );
		data.Value = dataTable.GetDataByInt( arrayData, "Value" );
		data.Script = dataTable.GetDataByString( arrayData, "Script" );
		
		
		return data;
	}
}
