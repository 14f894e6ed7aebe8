/*******************************
 * [File]		 QDataStoreItem.cs
 * [Description] 상점 아이템 정보
 ********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one store item row: Create reads ID, name, damage, value and cooltime as ints, parses
/// UseType, ValueType and ReturnType by enum name, and copies two script strings.
/// </summary>
[System.Serializable]
public class QDataStoreItem  
{	
	public int					ItemID;
	public string 				ItemName;
	public STOREITEM_USETYPE	UseType;
	public int					Damage;
	public STOREITEM_VALUETYPE ValueType;
	public int					Value;
	public int 					Cooltime;
	public STORE_RETURN_TYPE	ReturnType;
	public string 				ScriptDetail;
	public string 				OutStoreScript;
	
	public static QDataStoreItem Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataStoreItem data = new QDataStoreItem();
		data.ItemID = dataTable.GetDataByInt( arrayData, "ItemID" );
		data.ItemName = dataTable.GetDataByString( arrayData, "ItemName" );
		// Each of the three Enum.Parse calls throws on text outside its enum, so one bad type cell
		// fails the whole row.
		data.UseType = (STOREITEM_USETYPE)Enum.Parse( typeof( STOREITEM_USETYPE ), dataTable.GetDataByString( arrayData,  "UseType" )) ;
		data.Damage = dataTable.GetDataByInt( arrayData, "Damage" );
		data.ValueType = (STOREITEM_VALUETYPE)Enum.Parse( typeof( STOREITEM_VALUETYPE ), dataTable.GetDataByString( arrayData, "ValueType" ) );
		data.Value = dataTable.GetDataByInt( arrayData, "Value" );
		data.Cooltime = dataTable.GetDataByInt( arrayData, "Cooltime" );
		data.ReturnType = (STORE_RETURN_TYPE)Enum.Parse( typeof( STORE_RETURN_TYPE ), dataTable.GetDataByString( arrayData, "ReturnType" ) );
		data.ScriptDetail = dataTable.GetDataByString( arrayData, "ScriptDetail" );
		// ScriptDetail and OutStoreScript come from separate text columns and both are read with
		// GetDataByString.
		data.OutStoreScript = dataTable.GetDataByString( arrayData , "OutStoreScript" );
		
		return data;
	}
}
