/*******************************
 * [File]		 QDataLootItem.cs
 * [Description] 아이템 드랍 정보
 ***********************************/

using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds loot rates for one LootItemID: Create walks the LootItemType values and reads the column
/// named after each, adding one ItemRate per value to LootData.
/// </summary>
[System.Serializable]
public class QDataLootItem 
{
    public int LootItemID;
    /// <summary>
    /// Each instance gets its own list from the initializer, so Create starts from an empty list.
    /// </summary>
    public List< ItemRate > LootData = new List< ItemRate >();

    public static QDataLootItem Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
    {
		QDataLootItem data = new QDataLootItem();
        data.LootItemID = dataTable.GetDataByInt( arrayData, "LootItemID" );

        // Enum.GetValues lists members by numeric value, so LootData follows that order; a new
        // enum member needs a column of the same name.
        Array lootTypeArray = Enum.GetValues( typeof( LootItemType ) );
        foreach ( LootItemType type in lootTypeArray )
        {
            ItemRate item = new ItemRate();
            item.ItemType = type;
            item.Rate = dataTable.GetDataByInt( arrayData, type.ToString() );
            data.LootData.Add( item );
        }

        return data;
    }

    public class ItemRate
    {
        public LootItemType ItemType;
        public int Rate;
    }
}
