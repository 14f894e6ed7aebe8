/*******************************
 * [File]		 QDataKaKaoSysMsg.cs
 * [Description] 카카오SDK 에러코드
 ***********************************/

using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Holds one error code row: Create reads the numeric ID and the code, code name and description as
/// text.
/// </summary>
[System.Serializable]
public class QDataKaKaoSysMsg 
{
	public int ID;
	public string CODE;
	public string CODE_NAME;
	public string DESCRIPTION;
	
	public static QDataKaKaoSysMsg Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataKaKaoSysMsg data = new QDataKaKaoSysMsg();
		data.ID = dataTable.GetDataByInt( arrayData, "ID" );
		// CODE is read as text, not as a number, even though the ID beside it is an int.
		data.CODE = dataTable.GetDataByString( arrayData, "CODE" );
		data.CODE_NAME = dataTable.GetDataByString( arrayData, "CODE_NAME" );
		data.DESCRIPTION = dataTable.GetDataByString( arrayData, "DESCRIPTION" );
		
		return data;
	}
}
