/*******************************
 * [File]		 QDataWinCountGift.cs
 * [Description] 특정 승리 횟수에 따른 보상 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Holds one reward row keyed by a win count: Create reads the ID, WinCount and the core and
/// crystal reward amounts, each as an int.
/// </summary>
[System.Serializable]
public class QDataWinCountGift  
{
	public int ID;
	public int WinCount;
	public int CoreReward;
	public int CrystalReward;
	
	public static QDataWinCountGift Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataWinCountGift data = new QDataWinCountGift();
		data.ID = dataTable.GetDataByInt( arrayData, "ID" );
		// Create does not check that WinCount values across rows are distinct or ordered.
		data.WinCount = dataTable.GetDataByInt( arrayData, "WinCount" );
		data.CoreReward = dataTable.GetDataByInt( arrayData, "CoreReward" );
		data.CrystalReward = dataTable.GetDataByInt( arrayData, "CrystalReward" );
		
		return data;
	}
}
