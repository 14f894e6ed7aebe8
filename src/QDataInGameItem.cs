/*******************************
 * [File]		 QDataInGameItem.cs
 * [Description] 인게임 아이템 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one in-game item row: Create copies the ID, name, two integer values, buff time and script
/// text by column name and parses Category into INGAME_ITEM_CATEGORY.
/// </summary>
[System.Serializable]
public class QDataInGameItem  
{	
	public int 					ItemID;
	public string 				ItemName;
	public int					PercentValue;
	public int					IntValue;
	public INGAME_ITEM_CATEGORY Category;
	public int 					BuffTime;
	public string 				ItemScript;
	
	public static QDataInGameItem Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataInGameItem data = new QDataInGameItem();
		data.ItemID = dataTable.GetDataByInt( arrayData, "ItemID" );
		data.ItemName = dataTable.GetDataByString( arrayData, "ItemName" );
		data.PercentValue = dataTable.GetDataByInt( arrayData, "PercentValue" );
		data.IntValue = dataTable.GetDataByInt( arrayData, "IntValue" );
		// A Category cell that is empty or names no enum member makes Enum.Parse throw, so the row
		// is not built.
		data.Category = (INGAME_ITEM_CATEGORY)Enum.Parse( typeof( INGAME_ITEM_CATEGORY ), dataTable.GetDataByString( arrayData, "Category" ) );
		data.BuffTime = dataTable.GetDataByInt( arrayData, "BuffTime" );
		data.ItemScript = dataTable.GetDataByString( arrayData, "ItemScript" );
		
		return data;
	}
}
