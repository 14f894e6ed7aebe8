/*******************************
 * [File]		 QDataUIText.cs
 * [Description] UI Text
 ***********************************/


using UnityEngine;
using System.Collections;

/// <summary>
/// Holds one UI text row: Create copies MID as an int and IDName, Context and Description as
/// strings from the columns of the same names.
/// </summary>
[System.Serializable]
public class QDataUIText  
{
	public int MID;
	public string IDName;
	public string Context;
	public string Description;
	
	public static QDataUIText Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataUIText data = new QDataUIText();
		data.MID = dataTable.GetDataByInt( arrayData, "MID" );
		// Unlike the help tip table, IDName here is not parsed into an enum.
		data.IDName = dataTable.GetDataByString( arrayData, "IDName" );
		data.Context = dataTable.GetDataByString( arrayData, "Context" );
		data.Description = dataTable.GetDataByString( arrayData, "Description" );
		
		return data;
	}
}
