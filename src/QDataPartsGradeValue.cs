/*
 * Holds per-grade integers for mix chance, max values and mix cost, keyed by the PartsGrade
 * number, each read in Create with GetDataByInt from the column of the same name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataPartsGradeValue
{
    /// <summary>
    /// A plain int, like PartsGrade in QDataPartsAbility, not a PARTS_GRADE; converting it is left
    /// to whoever reads this row.
    /// </summary>
    public int PartsGrade;
    public int MixChance;
    public int RootMaxValue;
    public int MixMaxValue;
    public int MixCost;

    public static QDataPartsGradeValue Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataPartsGradeValue ()
        {
            // PartsGrade = Int 
            PartsGrade = dataTable.GetDataByInt ( arrayData, "PartsGrade" ),

            // MixChance = Int 
            MixChance = dataTable.GetDataByInt ( arrayData, "MixChance" ),

            // RootMaxValue = Int 
            RootMaxValue = dataTable.GetDataByInt ( arrayData, "RootMaxValue" ),

            // MixMaxValue = Int 
            MixMaxValue = dataTable.GetDataByInt ( arrayData, "MixMaxValue" ),

            // MixCost = Int 
            MixCost = dataTable.GetDataByInt ( arrayData, "MixCost" ),

        };
    }
}
