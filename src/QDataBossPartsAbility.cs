/*******************************
 * [File]		 QDataBossPartsAbility.cs
 * [Description] Boss Parts 별 능력치 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds the stats of one boss part built from a data-table row; Create copies integer and text
/// columns, parses PartsType from its name and gathers three skill columns into SkillIDs.
/// </summary>
[System.Serializable]
public class QDataBossPartsAbility 
{
	public int PartsID;
	public string PartsName;
	public BOSS_PARTS_TYPE	PartsType;
	public int HP;
	public int ShareBossHP;
	public int DestructDamage;
	/// <summary>
	/// Three slots, matching the three skill columns read in Create.
	/// </summary>
	public int[] SkillIDs = new int[ 3 ];
	public int BlindType;
	
	public static QDataBossPartsAbility Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataBossPartsAbility data = new QDataBossPartsAbility();
		data.PartsID = dataTable.GetDataByInt( arrayData, "PartsID" );
		data.PartsName = dataTable.GetDataByString( arrayData, "PartsName" );
		// Throws when the PartsType cell is not a BOSS_PARTS_TYPE name or number.
		data.PartsType = (BOSS_PARTS_TYPE)Enum.Parse( typeof( BOSS_PARTS_TYPE ), dataTable.GetDataByString( arrayData, "PartsType" ) );
		data.HP = dataTable.GetDataByInt( arrayData, "HP" );
		data.ShareBossHP = dataTable.GetDataByInt( arrayData, "ShareBossHP" );
		data.DestructDamage = dataTable.GetDataByInt( arrayData, "DestructDamage" );
		// Index 0 comes from the column "Skill", not "Skill1"; indices 1 and 2 come from "Skill2"
		// and "Skill3".
		data.SkillIDs[ 0 ] = dataTable.GetDataByInt( arrayData, "Skill" );
		data.SkillIDs[ 1 ] = dataTable.GetDataByInt( arrayData, "Skill2" );
		data.SkillIDs[ 2 ] = dataTable.GetDataByInt( arrayData, "Skill3" );
		data.BlindType = dataTable.GetDataByInt( arrayData, "BlindType" );
		
		return data;
	}
}
