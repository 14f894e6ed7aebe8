/*******************************
 * [File]		 QDataBossSkill.cs
 * [Description] Boss 스킬정보
 ************************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds one boss skill row read by Create from a data-table row: most columns are integers, two
/// are parsed into enums by name, and the two angles and the bullet speed are read as floats.
/// Fields are filled in declaration order, one column each.
/// </summary>
[System.Serializable]
public class QDataBossSkill  
{	
	public int			SkillID;
	public int			SkillType;
	public BOSS_PARTS_TYPE	DestroyParts;
	public int			MoveType;
	public BOSS_ATTACK_TYPE AttackType;
	public int			Damage;
	public int			UseCount;
	public int			UseDelay;
	public int			BulletCount;
	public int			SummonCount;
	public int			SummonLevel;
	public int			SkillTime;
	public int			AbnormalValue;
	public int			AbnormalTime;
	public int			HP;
	public int			AddSpeed;
	public float		StartAngle;
	public float		EndAngle;
	public float		BulletSpeed;
	public int			ShotPoint;
	public int			PointCount;
	
	public static QDataBossSkill Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataBossSkill data = new QDataBossSkill();
		data.SkillID = dataTable.GetDataByInt( arrayData, "SkillID" );
		data.SkillType = dataTable.GetDataByInt( arrayData, "SkillType" );
		// Enum.Parse throws on an empty or unknown name, so every row needs valid DestroyParts and
		// AttackType cells.
		data.DestroyParts = (BOSS_PARTS_TYPE)Enum.Parse( typeof( BOSS_PARTS_TYPE ), dataTable.GetDataByString( arrayData, "DestroyParts" ) );
		data.MoveType = dataTable.GetDataByInt( arrayData, "MoveType" );
		data.AttackType = (BOSS_ATTACK_TYPE)Enum.Parse( typeof( BOSS_ATTACK_TYPE ), dataTable.GetDataByString( arrayData, "AttackType" ) );
		// The field is Damage but the column is "SkillDamage"; renaming either side means changing
		// this string too.
		data.Damage = dataTable.GetDataByInt( arrayData, "SkillDamage" );
		data.UseCount = dataTable.GetDataByInt( arrayData, "UseCount" );
		data.UseDelay = dataTable.GetDataByInt( arrayData, "UseDelay" );
		data.BulletCount = dataTable.GetDataByInt( arrayData, "BulletCount" );
		data.SummonCount = dataTable.GetDataByInt( arrayData, "SummonCount" );
		data.SummonLevel = dataTable.GetDataByInt( arrayData, "SummonLevel" );
		data.SkillTime = dataTable.GetDataByInt( arrayData, "SkillTime" );
		data.AbnormalValue = dataTable.GetDataByInt( arrayData, "AbnormalValue" );
		data.AbnormalTime = dataTable.GetDataByInt( arrayData, "AbnormalTime" );
		data.HP = dataTable.GetDataByInt( arrayData, "HP" );
		data.AddSpeed = dataTable.GetDataByInt( arrayData, "AddSpeed" );
		// These three go through GetDataByFloat, while the int fields around them go through
		// GetDataByInt.
		data.StartAngle = dataTable.GetDataByFloat( arrayData, "StartAngle" );
		data.EndAngle = dataTable.GetDataByFloat( arrayData, "EndAngle" );
		data.BulletSpeed = dataTable.GetDataByFloat( arrayData, "BulletSpeed" );
		data.ShotPoint = dataTable.GetDataByInt( arrayData, "ShotPoint" );
		data.PointCount = dataTable.GetDataByInt( arrayData, "PointCount" );
		
		return data;
	}
}
