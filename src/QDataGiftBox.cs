/*******************************
 * [File]		 QDataGiftBox.cs
 * [Description] 선물 상자 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one gift box row: Create reads ID, name, count and reward value, parses RewardType by enum
/// name, reads the two rates as floats and the two periods as ints, then the icon and script text.
/// </summary>
[System.Serializable]
public class QDataGiftBox  
{	
	public int 					GiftID;
	public string 				GiftName;
	public int					Count;
	public GIFTBOX_REWARDTYPE	RewardType;
	public int					RewardValue;
	public float				NormalRate;
	public int					NormalPeriod;
	public float				SpecialRate;
	public int					SpecialPeriod;
	public string 				Icon_Resource;
	public string 				Script;
	
	public static QDataGiftBox Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataGiftBox data = new QDataGiftBox();
		data.GiftID = dataTable.GetDataByInt( arrayData, "GiftID" );
		data.GiftName = dataTable.GetDataByString( arrayData, "GiftName" );
		data.Count = dataTable.GetDataByInt( arrayData, "Count" );
		// Throws when the RewardType cell is not a GIFTBOX_REWARDTYPE name or number, which aborts
		// building this row.
		data.RewardType = (GIFTBOX_REWARDTYPE)Enum.Parse( typeof( GIFTBOX_REWARDTYPE), dataTable.GetDataByString( arrayData, "RewardType" ) ) ;
		data.RewardValue = dataTable.GetDataByInt( arrayData, "RewardValue" );
		// Rates go through GetDataByFloat and periods through GetDataByInt, so only the Rate
		// fields can hold fractions.
		data.NormalRate = dataTable.GetDataByFloat( arrayData, "NormalRate" );
		data.NormalPeriod = dataTable.GetDataByInt( arrayData, "NormalPeriod" );
		data.SpecialRate = dataTable.GetDataByFloat( arrayData, "SpecialRate" );
		data.SpecialPeriod = dataTable.GetDataByInt( arrayData, "SpecialPeriod" );
		data.Icon_Resource = dataTable.GetDataByString( arrayData, "Icon_Resource" );
		data.Script = dataTable.GetDataByString( arrayData, "Script" );
		
		return data;
	}
}
