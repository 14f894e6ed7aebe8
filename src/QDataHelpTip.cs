/*******************************
 * [File]		 QDataHelpTip.cs
 * [Description] 게임 로딩 팁
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one loading tip row; Create reads MID and Context and turns the IDName text into an
/// eHelperTip value.
/// </summary>
[System.Serializable]
public class QDataHelpTip 
{
	public int MID;
	public eHelperTip IDName;
	public string Context;
	
	public static QDataHelpTip Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataHelpTip data = new QDataHelpTip();
		data.MID = dataTable.GetDataByInt( arrayData, "MID" );
		// Enum.Parse throws unless the text is an eHelperTip name or number.
		data.IDName = (eHelperTip)Enum.Parse( typeof( eHelperTip ), dataTable.GetDataByString( arrayData, "IDName" ) );
		data.Context = dataTable.GetDataByString( arrayData, "Context" );	
		
		return data;
	}
}
