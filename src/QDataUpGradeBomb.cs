/*******************************
 * [File]		 QDataUpGradeBomb.cs
 * [Description] 메인 폭탄 업그레이드
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One main bomb level, chained like QDataUpGradeWeapon. AddBombPower and AddBombTickDamage add to
/// the plane's bomb values, and ReduceBP lowers the plane's MaxBP.
/// </summary>
[System.Serializable]
public class QDataUpGradeBomb : QDataBase
{
	public int		PartsID;
	public int		PlaneID;
	public int		PartsLevel;
	public int		NextUpgrade;
	public int		RequireCore;
	public int[]	RequireCoreSale;
	public int		ATK;
	public int		AddBombPower;
	public int		AddBombTickDamage;
	public int		ReduceBP;

	public static QDataUpGradeBomb Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataUpGradeBomb data = new QDataUpGradeBomb();
		data.PartsID = dataTable.GetDataByInt( arrayData, "PartsID" );
		data.PlaneID = dataTable.GetDataByInt( arrayData, "PlaneID" );
		data.PartsLevel = dataTable.GetDataByInt( arrayData, "PartsLevel" );
		data.NextUpgrade = dataTable.GetDataByInt( arrayData, "NextUpgrade" );
		data.RequireCore = dataTable.GetDataByInt( arrayData, "RequireCore" );
		data.RequireCoreSale = SalePrices( data.RequireCore );
		data.ATK = dataTable.GetDataByInt( arrayData, "ATK" );
		data.AddBombPower = dataTable.GetDataByInt( arrayData, "AddBombPower" );
		data.AddBombTickDamage = dataTable.GetDataByInt( arrayData, "AddBombTickDamage" );
		data.ReduceBP = dataTable.GetDataByInt( arrayData, "ReduceBP" );

		return data;
	}
}
