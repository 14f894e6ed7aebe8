/*******************************
 * [File]		 QDataUpGradeAbility.cs
 * [Description] 메인 날개(어빌리티) 업그레이드
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One main ability (wing) level, chained like QDataUpGradeWeapon: consecutive ids per plane,
/// NextUpgrade 0 on the last level, RequireCore the cost of reaching this level.
/// </summary>
[System.Serializable]
public class QDataUpGradeAbility : QDataBase
{
	public int				PartsID;
	public int				PlaneID;
	public MAIN_PLANE_TYPE	PlaneType;
	public int				PartsLevel;
	public int				NextUpgrade;
	public int				RequireCore;
	/// <summary>
	/// RequireCore less each sale percent, set in Create; e.g. 250 gives 238, 225, 200, 175 and
	/// 125, the 5 percent step rounding 12.5 down to 12.
	/// </summary>
	public int[]			RequireCoreSale;
	public int				ATK;
	public int				AddRiskDamage;
	public int				SuperShotDamage;
	public int				AddSuperShotDamage;
	/// <summary>
	/// Held as an int and read with the int getter, unlike the float time fields of the plane rows.
	/// </summary>
	public int				SuperShotTime;

	public static QDataUpGradeAbility Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataUpGradeAbility data = new QDataUpGradeAbility();
		data.PartsID = dataTable.GetDataByInt( arrayData, "PartsID" );
		data.PlaneID = dataTable.GetDataByInt( arrayData, "PlaneID" );
		// Only PlaneType goes through Enum.Parse; a name matching no MAIN_PLANE_TYPE member throws
		// and Create returns nothing.
		data.PlaneType = (MAIN_PLANE_TYPE)Enum.Parse( typeof( MAIN_PLANE_TYPE ), dataTable.GetDataByString( arrayData, "PlaneType" ) );
		data.PartsLevel = dataTable.GetDataByInt( arrayData, "PartsLevel" );
		data.NextUpgrade = dataTable.GetDataByInt( arrayData, "NextUpgrade" );
		data.RequireCore = dataTable.GetDataByInt( arrayData, "RequireCore" );
		// Computed once from the RequireCore read on the line above; a later change to RequireCore
		// does not update this array.
		data.RequireCoreSale = SalePrices( data.RequireCore );
		data.ATK = dataTable.GetDataByInt( arrayData, "ATK" );
		data.AddRiskDamage = dataTable.GetDataByInt( arrayData, "AddRiskDamage" );
		data.SuperShotDamage = dataTable.GetDataByInt( arrayData, "SuperShotDamage" );
		data.AddSuperShotDamage = dataTable.GetDataByInt( arrayData, "AddSuperShotDamage" );
		data.SuperShotTime = dataTable.GetDataByInt( arrayData, "SuperShotTime" );

		return data;
	}
}
