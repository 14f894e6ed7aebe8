/*
 * Holds one part's chance data: its ID and grade plus Root, Mix and hell-mode Root triples of
 * range minimum, range maximum and max value, all integers read in Create through GetDataByInt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataPartsChance
{
    // PartsID
    public int PartsID;

    // PartsGrade
    public int PartsGrade;

    public int RootRangeMin;
    public int RootRangeMax;
    public int RootMaxValue;

    public int MixRangeMin;
    public int MixRangeMax;
    public int MixMaxValue;

    // 추가 : 헬모드 확률 
    public int HellRootRangeMin;
    public int HellRootRangeMax;
    public int HellRootMaxValue;

    /// <summary>
    /// The hell fields read keys with an underscore (Hell_RootRangeMin, Hell_RootRangeMax,
    /// Hell_RootMaxValue), while every other key equals its field name; nothing here checks that a
    /// minimum is not above its maximum.
    /// </summary>
    public static QDataPartsChance Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataPartsChance ()
        {
            // PartsID = Int / Parsing 할 필요없음 
            PartsID = dataTable.GetDataByInt ( arrayData, "PartsID" ),

            // PartsGrade = Int 
            PartsGrade = dataTable.GetDataByInt ( arrayData, "PartsGrade" ),

            // RootRangeMin = Int 
            RootRangeMin = dataTable.GetDataByInt ( arrayData, "RootRangeMin" ),

            // RootRangeMax = Int 
            RootRangeMax = dataTable.GetDataByInt ( arrayData, "RootRangeMax" ),

            RootMaxValue = dataTable.GetDataByInt ( arrayData, "RootMaxValue" ),

            MixRangeMin = dataTable.GetDataByInt ( arrayData, "MixRangeMin" ),

            MixRangeMax = dataTable.GetDataByInt ( arrayData, "MixRangeMax" ),

            MixMaxValue = dataTable.GetDataByInt ( arrayData, "MixMaxValue" ),

            HellRootRangeMin = dataTable.GetDataByInt ( arrayData, "Hell_RootRangeMin"),

            HellRootRangeMax = dataTable.GetDataByInt ( arrayData, "Hell_RootRangeMax"),

            HellRootMaxValue = dataTable.GetDataByInt ( arrayData, "Hell_RootMaxValue"),

        };
    }
}
