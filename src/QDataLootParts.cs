/*
 * Holds one loot row of two integers, Parts_B and gold, which Create reads by those exact column
 * names through GetDataByInt; the gold key is lowercase.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataLootParts
{
    public int Parts_B;
    public int gold;

    public static QDataLootParts Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataLootParts ()
        {
            // Parts_B = Int 
            Parts_B = dataTable.GetDataByInt ( arrayData, "Parts_B" ),

            // gold = Int 
            gold = dataTable.GetDataByInt ( arrayData, "gold" ),

        };
    }
}
