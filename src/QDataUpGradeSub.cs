/*******************************
 * [File]		 QDataUpGradeSub.cs
 * [Description] 보조기 업그레이드
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One sub plane level. UpgradeID is the row key; the ids of one sub are consecutive (the client
/// asks for LevelId + 1) and NextUpgrade is 0 on the last level.
/// </summary>
[System.Serializable]
public class QDataUpGradeSub : QDataBase
{
	public int		UpgradeID;
	public int		SubID;
	public SUB_TYPE	SubType;
	public int		Level;
	public int		NextUpgrade;
	public int		RequireCore;
	public int[]	RequireCoreSale;
	public int		ATK;
	public int		ShotDamage;
	public float	Shot_Cool;
	public float	ShotSpeed;
	public string	ShotFx;
	public float	ColliderSize;
	public float	BombChargeSub;

	/// <summary>
	/// Builds one level row by reading each field from the column of the same name, so renaming a
	/// field or a table column breaks the match.
	/// </summary>
	public static QDataUpGradeSub Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataUpGradeSub data = new QDataUpGradeSub();
		data.UpgradeID = dataTable.GetDataByInt( arrayData, "UpgradeID" );
		data.SubID = dataTable.GetDataByInt( arrayData, "SubID" );
		// Enum.Parse throws ArgumentException when the cell text is not a SUB_TYPE member name,
		// and it matches case-sensitively.
		data.SubType = (SUB_TYPE)Enum.Parse( typeof( SUB_TYPE ), dataTable.GetDataByString( arrayData, "SubType" ) );
		data.Level = dataTable.GetDataByInt( arrayData, "Level" );
		data.NextUpgrade = dataTable.GetDataByInt( arrayData, "NextUpgrade" );
		data.RequireCore = dataTable.GetDataByInt( arrayData, "RequireCore" );
		// This has to stay after RequireCore is read, because SalePrices works from
		// data.RequireCore; moved above the read, it would price the sales from 0.
		data.RequireCoreSale = SalePrices( data.RequireCore );
		data.ATK = dataTable.GetDataByInt( arrayData, "ATK" );
		data.ShotDamage = dataTable.GetDataByInt( arrayData, "ShotDamage" );
		// The four float columns (Shot_Cool, ShotSpeed, ColliderSize, BombChargeSub) go through
		// GetDataByFloat, while the rest use the int or string readers.
		data.Shot_Cool = dataTable.GetDataByFloat( arrayData, "Shot_Cool" );
		data.ShotSpeed = dataTable.GetDataByFloat( arrayData, "ShotSpeed" );
		data.ShotFx = dataTable.GetDataByString( arrayData, "ShotFx" );
		data.ColliderSize = dataTable.GetDataByFloat( arrayData, "ColliderSize" );
		data.BombChargeSub = dataTable.GetDataByFloat( arrayData, "BombChargeSub" );

		return data;
	}
}
