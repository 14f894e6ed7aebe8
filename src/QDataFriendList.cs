/*******************************
 * [File]		 QDataFriendList.cs
 * [Description] 친구 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Holds one friend entry from a data-table row; Create reads the two IDs, the flag and the profile
/// from their named columns.
/// </summary>
[System.Serializable]
public class QDataFriendList 
{	
	public int 	FriendID;
	public string AccountID;
	public int IsFriend;
	public string FriendProfile;

	public static QDataFriendList Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataFriendList data = new QDataFriendList();
		data.FriendID = dataTable.GetDataByInt( arrayData, "FriendID" );
		data.AccountID = dataTable.GetDataByString( arrayData, "AccountID" );
		// IsFriend is read as a plain int; no bool conversion happens here.
		data.IsFriend = dataTable.GetDataByInt( arrayData, "IsFriend" );
		data.FriendProfile = dataTable.GetDataByString( arrayData, "FriendProfile" );
		
		return data;
	}
}
