/*******************************
 * [File]		 QDataBossHPLineCount.cs
 * [Description] Boss HPLine 정보
 ***********************************/


using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Holds one row pairing a stage level with one integer per mode, each copied by Create from the
/// column of the same name in the data-table row.
/// </summary>
[System.Serializable]
public class QDataBossHPLineCount 
{
	public int StageLV;
	public int ModeEasy;
	public int ModeNormal; 
	
	public static QDataBossHPLineCount Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataBossHPLineCount data = new QDataBossHPLineCount();
		data.StageLV = dataTable.GetDataByInt( arrayData, "StageLV" );
		data.ModeEasy = dataTable.GetDataByInt( arrayData, "ModeEasy" );
		data.ModeNormal = dataTable.GetDataByInt( arrayData, "ModeNormal" );

		return data;
	}
}
