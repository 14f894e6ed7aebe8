/*******************************
 * [File]		 QDataLinkList.cs
 * [Description] URL List
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one row of URL settings for a server: Create reads the numeric ID and the Server name,
/// then six URL strings, each from the column of the same name.
/// </summary>
[System.Serializable]
public class QDataLinkList 
{
	public int ID;
	public string Server;
	public string CouponBrowserURL;
	public string ServiceCheckURL;
	public string DirectBillingURL;
	public string WebWemeURL;
	public string AuthURL_Mobile;
	public string GameURL_Mobile;

	public static QDataLinkList Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataLinkList data = new QDataLinkList();
		data.ID = dataTable.GetDataByInt( arrayData, "ID" );
		data.Server = dataTable.GetDataByString( arrayData, "Server" );
		// No URL is checked or parsed here; each field takes what GetDataByString returns for its
		// column.
		data.CouponBrowserURL = dataTable.GetDataByString( arrayData, "CouponBrowserURL");
		data.ServiceCheckURL = dataTable.GetDataByString( arrayData, "ServiceCheckURL" );
		data.DirectBillingURL = dataTable.GetDataByString( arrayData, "DirectBillingURL" );
		data.WebWemeURL = dataTable.GetDataByString( arrayData, "WebWemeURL" );
		data.AuthURL_Mobile = dataTable.GetDataByString( arrayData, "AuthURL_Mobile" );
		data.GameURL_Mobile = dataTable.GetDataByString( arrayData, "GameURL_Mobile" );
		
		return data;
	}

}
