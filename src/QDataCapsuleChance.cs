/*
 * Describes one row of a capsule table: single and ten-count prices, their sale prices, and chance
 * and range values, all integers. The static Create factory fills every field from a row ArrayList
 * by asking the QGameDataTable for the column of the same name with GetDataByInt.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataCapsuleChance
{
    // CapsuleID
    public int CapsuleID;

    // CapsuleType
    public int CapsuleType;

    // Price
    public int Price;
    /// <summary>
    /// Filled from its own Price10 column and set independently of Price; no value here is derived
    /// from another field.
    /// </summary>
    public int Price10;

    //수정하기로함 - 할인횟수적용안함, 즉 할인된가격이 할인 해줌
    public int Price_Sale;
    public int Price10_Sale;

    // PartsChance
    public int PartsChance;

    // ItemChance
    public int ItemChance;

    // PartsRangeMax
    public int PartsRangeMax;

    // ItemRangeMax
    public int ItemRangeMax;
    

    /// <summary>
    /// Column keys are matched by string, so renaming a table column means editing the key here
    /// too; the field name itself plays no part in the lookup.
    /// </summary>
    public static QDataCapsuleChance Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataCapsuleChance ()
        {
            // CapsuleID = Int / Parsing 할 필요없음 
            CapsuleID = dataTable.GetDataByInt ( arrayData, "CapsuleID" ),

            // CapsuleType = Int 
            CapsuleType = dataTable.GetDataByInt ( arrayData, "CapsuleType" ),

            // Price = Int 
            Price = dataTable.GetDataByInt ( arrayData, "Price" ),
            Price10 = dataTable.GetDataByInt ( arrayData, "Price10" ),

            Price_Sale = dataTable.GetDataByInt ( arrayData, "Price_Sale" ),
            Price10_Sale = dataTable.GetDataByInt ( arrayData, "Price10_Sale" ),

            // PartsChance = Int 
            PartsChance = dataTable.GetDataByInt ( arrayData, "PartsChance" ),

            // ItemChance = Int 
            ItemChance = dataTable.GetDataByInt ( arrayData, "ItemChance" ),

            // PartsRangeMax = Int 
            PartsRangeMax = dataTable.GetDataByInt ( arrayData, "PartsRangeMax" ),

            // ItemRangeMax = Int 
            ItemRangeMax = dataTable.GetDataByInt ( arrayData, "ItemRangeMax" ),
        };
    }
}
