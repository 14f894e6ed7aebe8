/*******************************
 * [File]		 QDataSysMessage.cs
 * [Description] 시스템 메세지
 *********************************/

using UnityEngine;
using System.Collections;
using System.Runtime;

/// <summary>
/// Holds one system message row, with Create copying the MID number and the IDName and Context text
/// from their columns.
/// </summary>
[System.Serializable]
public class QDataSysMessage 
{
	public int MID;
	public string IDName;
	public string Context;
	
	public static QDataSysMessage Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataSysMessage data = new QDataSysMessage();
		data.MID = dataTable.GetDataByInt( arrayData, "MID" );
		// IDName stays a string here, with no enum parse.
		data.IDName = dataTable.GetDataByString( arrayData, "IDName" );
		data.Context = dataTable.GetDataByString( arrayData, "Context" );

		return data;
	}
}
