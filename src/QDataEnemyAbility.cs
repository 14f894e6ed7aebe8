/*******************************
 * [File]		 QDataEnemyAbility.cs
 * [Description] 적 능력치
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One enemy row. AttackStart and AttackCool are in hundredths of a second; they and ShotSpeed are
/// floats because stage leveling scales them by a percent. LootItem and LootZem are drop rates.
/// </summary>
[System.Serializable]
public class QDataEnemyAbility
{
	public int					EnemyID;
	public string				EnemyName;
	public SPAWN_ENEMY_TYPE		EnemyType;
	public int					Level;
	public int					HP;
	public int					Score;
	public int					BodyDamage;
	public int					Attack;
	public int					AttackType;
	public int					AttackCount;
	public float				AttackStart;
	public float				AttackCool;
	public float				ShotSpeed;
	public float				QuickshotTime;
	public int					LootCount;
	public int					LootItem;
	public int					LootZem;

	/// <summary>
	/// Fills a new row field by field from arrayData, asking dataTable for each value by its column
	/// name through the getter that matches the field's type; the first failing read throws and no
	/// row is returned.
	/// </summary>
	public static QDataEnemyAbility Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataEnemyAbility data = new QDataEnemyAbility();
		data.EnemyID = dataTable.GetDataByInt( arrayData, "EnemyID" );
		data.EnemyName = dataTable.GetDataByString( arrayData, "EnemyName" );
		// The EnemyType cell holds a SPAWN_ENEMY_TYPE member name as text; Enum.Parse in this form
		// is case-sensitive, and a name that matches no member throws instead of yielding a
		// default type.
		data.EnemyType = (SPAWN_ENEMY_TYPE)Enum.Parse( typeof( SPAWN_ENEMY_TYPE ), dataTable.GetDataByString( arrayData, "EnemyType" ) );
		data.Level = dataTable.GetDataByInt( arrayData, "Level" );
		data.HP = dataTable.GetDataByInt( arrayData, "HP" );
		data.Score = dataTable.GetDataByInt( arrayData, "Score" );
		data.BodyDamage = dataTable.GetDataByInt( arrayData, "BodyDamage" );
		data.Attack = dataTable.GetDataByInt( arrayData, "Attack" );
		data.AttackType = dataTable.GetDataByInt( arrayData, "AttackType" );
		data.AttackCount = dataTable.GetDataByInt( arrayData, "AttackCount" );
		// These four columns use the float getter, so a cell such as 1.5 keeps its fraction.
		data.AttackStart = dataTable.GetDataByFloat( arrayData, "AttackStart" );
		data.AttackCool = dataTable.GetDataByFloat( arrayData, "AttackCool" );
		data.ShotSpeed = dataTable.GetDataByFloat( arrayData, "ShotSpeed" );
		data.QuickshotTime = dataTable.GetDataByFloat( arrayData, "QuickshotTime" );
		// The three loot columns come in as plain ints; no rate conversion happens here, so
		// LootItem and LootZem keep the table's raw numbers.
		data.LootCount = dataTable.GetDataByInt( arrayData, "LootCount" );
		data.LootItem = dataTable.GetDataByInt( arrayData, "LootItem" );
		data.LootZem = dataTable.GetDataByInt( arrayData, "LootZem" );

		return data;
	}
}
