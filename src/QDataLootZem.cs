/*******************************
 * [File]		 QDataLootZem.cs
 * [Description] 젬 드랍 정보
 ***********************************/
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds drop values for one LootZemID; Create copies columns Zem1 to Zem4 into Zem indices 0 to 3.
/// </summary>
[System.Serializable]
public class QDataLootZem 
{
    public int LootZemID;
    /// <summary>
    /// Four slots for the four columns read; each column number is its index + 1.
    /// </summary>
    public int[] Zem = new int[ 4 ];

    public static QDataLootZem Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
    {
        QDataLootZem data = new QDataLootZem();
        data.LootZemID = dataTable.GetDataByInt( arrayData, "LootZemID" );
        data.Zem[ 0 ] = dataTable.GetDataByInt( arrayData, "Zem1" );
        data.Zem[ 1 ] = dataTable.GetDataByInt( arrayData, "Zem2" );
        data.Zem[ 2 ] = dataTable.GetDataByInt( arrayData, "Zem3" );
        data.Zem[ 3 ] = dataTable.GetDataByInt( arrayData, "Zem4" );

        return data;
    }
}
