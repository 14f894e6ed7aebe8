/*******************************
 * [File]		 QDataBossAbility.cs
 * [Description] 보스 능력치
 ***********************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// One boss row. BossID is the boss kind times 100 plus its level (100203 is kind 1002 at level 3),
/// so the levels of one boss are consecutive ids. BossType indexes the spawner's boss prefab list.
/// IsBoss is 1 for a stage boss and 0 for a champ.
/// </summary>
[System.Serializable]
public class QDataBossAbility
{
	public int		BossID;
	public string	BossName;
	public int		BossType;
	public bool		IsBoss;
	public int		Level;
	public int		HP;
	public int		Score;
	public int		LootCount;
	public int		LootItem;
	public int		LootZem;
	/// <summary>
	/// The boss's own skills and its parts, three slots each (Skill..Skill3, Parts..Parts3); 0 is an
	/// empty slot.
	/// </summary>
	public int[]	SkillIDs = new int[ 3 ];
	public int[]	PartsIDs = new int[ 3 ];

	public static QDataBossAbility Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataBossAbility data = new QDataBossAbility();
		data.BossID = dataTable.GetDataByInt( arrayData, "BossID" );
		data.BossName = dataTable.GetDataByString( arrayData, "BossName" );
		data.BossType = dataTable.GetDataByInt( arrayData, "BossType" );
		data.IsBoss = dataTable.GetDataByInt( arrayData, "IsBoss" ) == 1;
		data.Level = dataTable.GetDataByInt( arrayData, "Level" );
		data.HP = dataTable.GetDataByInt( arrayData, "HP" );
		data.Score = dataTable.GetDataByInt( arrayData, "Score" );
		data.LootCount = dataTable.GetDataByInt( arrayData, "LootCount" );
		data.LootItem = dataTable.GetDataByInt( arrayData, "LootItem" );
		data.LootZem = dataTable.GetDataByInt( arrayData, "LootZem" );
		data.SkillIDs[ 0 ] = dataTable.GetDataByInt( arrayData, "Skill" );
		data.SkillIDs[ 1 ] = dataTable.GetDataByInt( arrayData, "Skill2" );
		data.SkillIDs[ 2 ] = dataTable.GetDataByInt( arrayData, "Skill3" );
		data.PartsIDs[ 0 ] = dataTable.GetDataByInt( arrayData, "Parts" );
		data.PartsIDs[ 1 ] = dataTable.GetDataByInt( arrayData, "Parts2" );
		data.PartsIDs[ 2 ] = dataTable.GetDataByInt( arrayData, "Parts3" );

		return data;
	}
}
