/*******************************
 * [File]		 QDataEventRewardTYpe.cs
 * [Description] 이벤트 Type 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one row of reward display data: Create copies an integer MID and five text columns, among
/// them atlas and resource names, from the same-named columns of the data-table row.
/// </summary>
[System.Serializable]
public class QDataEventRewardTYpe  
{	
	public int			MID;
	public string 		IDName;
	public string		AtlasName;
	public string 		ResourceName;
	public string 		Context;
	public string 		Script;

	
	public static QDataEventRewardTYpe Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataEventRewardTYpe data = new QDataEventRewardTYpe();
		// Only MID is read as a number; every other field goes through GetDataByString with no
		// conversion.
		data.MID = dataTable.GetDataByInt( arrayData, "MID" );
		data.IDName = dataTable.GetDataByString( arrayData, "IDName" );
		data.AtlasName = dataTable.GetDataByString( arrayData, "AtlasName" );
		data.ResourceName = dataTable.GetDataByString( arrayData, "ResourceName" );
		data.Context = dataTable.GetDataByString( arrayData, "Context" );
		data.Script = dataTable.GetDataByString( arrayData, "Script" );
		
		return data;
	}

}
