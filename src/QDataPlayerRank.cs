/*******************************
 * [File]		 QDataPlayerRank.cs
 * [Description] 랭킹보상
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one rank row: Create copies each field from the column of the same name, covering the
/// rank's ID, value and name, its MinScore to MaxScore range, display text and icon names, and two
/// reward sets, instant and keep, each with a type and core and crystal amounts.
/// </summary>
[System.Serializable]
public class QDataPlayerRank 
{	
	public int 				RankID;
	public int				RankValue;
	public string 			RankName;
	/// <summary>
	/// MinScore and MaxScore are read as given; Create does not check that MinScore is at most
	/// MaxScore or that ranges of different rows stay apart.
	/// </summary>
	public int				MinScore;
	public int				MaxScore;
	public string 			UI_Text;
	public string 			Icon_Atlas;
	public string 			Icon_Resource;
	public string 			Description;
	/// <summary>
	/// InstantReward_Type and KeepReward_Type stay plain ints; no enum parse is applied to them.
	/// </summary>
	public int				InstantReward_Type;
	public int 				Instant_Core;
	public int				Instant_Crystal;
	public int				KeepReward_Type;
	public int 				Keep_Core;
	public int 				Keep_Crystal;
	
	public static QDataPlayerRank Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataPlayerRank data = new QDataPlayerRank();
		data.RankID = dataTable.GetDataByInt( arrayData, "RankID" );
		data.RankValue = dataTable.GetDataByInt( arrayData, "RankValue" );
		data.RankName = dataTable.GetDataByString( arrayData, "RankName" );
		data.MinScore = dataTable.GetDataByInt( arrayData, "MinScore" );
		data.MaxScore = dataTable.GetDataByInt( arrayData, "MaxScore" );
		data.UI_Text = dataTable.GetDataByString( arrayData, "UI_Text" );
		data.Icon_Atlas = dataTable.GetDataByString( arrayData, "Icon_Atlas" );
		data.Icon_Resource = dataTable.GetDataByString( arrayData, "Icon_Resource" );
		data.Description = dataTable.GetDataByString( arrayData, "Description" );
		data.InstantReward_Type = dataTable.GetDataByInt( arrayData, "InstantReward_Type" );
		data.Instant_Core = dataTable.GetDataByInt( arrayData, "Instant_Core" );
		data.Instant_Crystal = dataTable.GetDataByInt( arrayData, "Instant_Crystal" );
		data.KeepReward_Type = dataTable.GetDataByInt( arrayData, "KeepReward_Type" );
		data.Keep_Core = dataTable.GetDataByInt( arrayData, "Keep_Core" );
		data.Keep_Crystal = dataTable.GetDataByInt( arrayData, "Keep_Crystal" );
		
		return data;
	}
}
