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

		return data;
	}
}
