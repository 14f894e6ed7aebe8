/*******************************
 * [File]		 QDataSNSMessage.cs
 * [Description] SNS 메세지 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System.Runtime;

/// <summary>
/// Holds one SNS message row: Create reads ID, name, type and context, then three numbered
/// value-type columns.
/// </summary>
[System.Serializable]
public class QDataSNSMessage 
{
	public int MessageID;
	public string MessageName;
	public int MessageType;
	public string Context;
	/// <summary>
	/// ValueType0 to ValueType2 are separate fields, not an array, and their column numbers start
	/// at 0, unlike the numbered columns of the other tables.
	/// </summary>
	public int ValueType0;
	public int ValueType1;
	public int ValueType2;
	
	public static QDataSNSMessage Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataSNSMessage data = new QDataSNSMessage();
		data.MessageID = dataTable.GetDataByInt( arrayData, "MessageID" );
		data.MessageName = dataTable.GetDataByString( arrayData, "MessageName" );
		data.MessageType = dataTable.GetDataByInt( arrayData, "MessageType" );
		data.Context = dataTable.GetDataByString( arrayData, "Context" );
		data.ValueType0 = dataTable.GetDataByInt( arrayData, "ValueType0" );
		data.ValueType1 = dataTable.GetDataByInt( arrayData, "ValueType1" );
		data.ValueType2 = dataTable.GetDataByInt( arrayData, "ValueType2" );
		
		return data;
	}
}
