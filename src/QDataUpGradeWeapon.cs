/*******************************
 * [File]		 QDataUpGradeWeapon.cs
 * [Description] 메인 무기 업그레이드
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One main weapon level. PartsID is the row key; the ids of one plane are consecutive and
/// NextUpgrade is 0 on the last level. RequireCore is the cost of reaching this level.
/// </summary>
[System.Serializable]
public class QDataUpGradeWeapon : QDataBase
{
	public int				PartsID;
	public int				PlaneID;
	public MAIN_PLANE_TYPE	PlaneType;
	public int				PartsLevel;
	public int				NextUpgrade;
	public int				RequireCore;
	public int[]			RequireCoreSale;
	public int				ATK;
	public string			Bullet;
	public int				BulletDamage;
	public float			ColliderSize;
	public float			BombChargeMain;

	public static QDataUpGradeWeapon Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataUpGradeWeapon data = new QDataUpGradeWeapon();
		data.PartsID = dataTable.GetDataByInt( arrayData, "PartsID" );
		data.PlaneID = dataTable.GetDataByInt( arrayData, "PlaneID" );
		data.PlaneType = (MAIN_PLANE_TYPE)Enum.Parse( typeof( MAIN_PLANE_TYPE ), dataTable.GetDataByString( arrayData, "PlaneType" ) );
		data.PartsLevel = dataTable.GetDataByInt( arrayData, "PartsLevel" );
		data.NextUpgrade = dataTable.GetDataByInt( arrayData, "NextUpgrade" );
		data.RequireCore = dataTable.GetDataByInt( arrayData, "RequireCore" );
		data.RequireCoreSale = SalePrices( data.RequireCore );
		data.ATK = dataTable.GetDataByInt( arrayData, "ATK" );
		data.Bullet = dataTable.GetDataByString( arrayData, "Bullet" );
		data.BulletDamage = dataTable.GetDataByInt( arrayData, "BulletDamage" );
		data.ColliderSize = dataTable.GetDataByFloat( arrayData, "ColliderSize" );
		data.BombChargeMain = dataTable.GetDataByFloat( arrayData, "BombChargeMain" );

		return data;
	}
}
