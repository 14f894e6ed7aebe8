/*******************************
 * [File]		 QDataWeaponAddShot.cs
 * [Description] 메인 무기 추가샷
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// The extra shot a main plane fires at one weapon level; rows are found by PlaneID and Level.
/// SupportShotID and SupportShotLevel name another plane's row for the R-grade add shot.
/// </summary>
[System.Serializable]
public class QDataWeaponAddShot
{
	public int						PlaneID;
	public MAIN_PLANE_TYPE			PlaneType;
	public int						Level;
	public PLAYER_SUBWEAPON_TYPE	ShotType;
	public int						ShotCount;
	public int						ShotDamage;
	public int						DistanceDamage;
	public float					ShotCooltime;
	public float					ColliderSize;
	public string					ShotFX;
	public int						SupportShotID;
	public int						SupportShotLevel;

	public static QDataWeaponAddShot Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataWeaponAddShot data = new QDataWeaponAddShot();
		data.PlaneID = dataTable.GetDataByInt( arrayData, "PlaneID" );
		data.PlaneType = (MAIN_PLANE_TYPE)Enum.Parse( typeof( MAIN_PLANE_TYPE ), dataTable.GetDataByString( arrayData, "PlaneType" ) );
		data.Level = dataTable.GetDataByInt( arrayData, "Level" );
		data.ShotType = (PLAYER_SUBWEAPON_TYPE)Enum.Parse( typeof( PLAYER_SUBWEAPON_TYPE ), dataTable.GetDataByString( arrayData, "ShotType" ) );
		data.ShotCount = dataTable.GetDataByInt( arrayData, "ShotCount" );
		data.ShotDamage = dataTable.GetDataByInt( arrayData, "ShotDamage" );
		data.DistanceDamage = dataTable.GetDataByInt( arrayData, "DistanceDamage" );
		data.ShotCooltime = dataTable.GetDataByFloat( arrayData, "ShotCooltime" );
		data.ColliderSize = dataTable.GetDataByFloat( arrayData, "ColliderSize" );
		data.ShotFX = dataTable.GetDataByString( arrayData, "ShotFX" );
		data.SupportShotID = dataTable.GetDataByInt( arrayData, "SupportShotID" );
		data.SupportShotLevel = dataTable.GetDataByInt( arrayData, "SupportShotLevel" );

		return data;
	}
}
