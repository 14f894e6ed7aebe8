/*******************************
 * [File]		 QDataMessage.cs
 * [Description] 메세지 table 
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one message row: Create reads MID, IDName, UIType and Context, then three choice strings
/// into Select.
/// </summary>
[System.Serializable]
public class QDataMessage 
{
	public int MID;
	public string IDName;
	public int UIType;
	public string Context;
	/// <summary>
	/// Three slots, matching the three Select columns read in Create.
	/// </summary>
	public string[] Select = new string[ 3 ];
	
	public static QDataMessage Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataMessage data = new QDataMessage();
		data.MID = dataTable.GetDataByInt( arrayData, "MID" );
		data.IDName = dataTable.GetDataByString( arrayData, "IDName" );
		data.UIType = dataTable.GetDataByInt( arrayData, "UIType" );
		data.Context = dataTable.GetDataByString(arrayData, "Context" );
		// Columns are zero-padded and start at 1: "Select01" goes to Select[0] and "Select03" to
		// Select[2].
		data.Select[ 0 ] = dataTable.GetDataByString( arrayData, "Select01" );
		data.Select[ 1 ] = dataTable.GetDataByString( arrayData, "Select02" );
		data.Select[ 2 ] = dataTable.GetDataByString( arrayData, "Select03" );

		return data;
	}
}
