using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// One gold capsule gacha prize. A draw in [0, ItemRangeMax of the capsule chance row) wins the
/// capsule whose half-open range [CapsuleRangeMin, CapsuleRangeMax) holds it. ReturnID names what
/// is given (1 tickets, 5 Core, 6 Crystal, 1xx a store item) and ReturnValue how much; RareLevel 2
/// is the rare grade.
/// </summary>
[System.Serializable]
public class QDataGoldCapsule
{
    public int GoldCapsuleID;

    public string ItemName;

    public int ReturnID;

    public int ReturnValue;

    public int RareLevel;

    public string ScriptName;

    public string Atlas;

    public string IconResource;

    public int CapsuleRangeMin;

    public int CapsuleRangeMax;

    public static QDataGoldCapsule Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        return new QDataGoldCapsule ()
        {
            GoldCapsuleID = dataTable.GetDataByInt ( arrayData, "GoldCapsuleID" ),
            ItemName = dataTable.GetDataByString ( arrayData, "ItemName" ),
            ReturnID = dataTable.GetDataByInt ( arrayData, "ReturnID" ),
            ReturnValue = dataTable.GetDataByInt ( arrayData, "ReturnValue" ),
            RareLevel = dataTable.GetDataByInt ( arrayData, "RareLevel" ),
            ScriptName = dataTable.GetDataByString ( arrayData, "ScriptName" ),
            Atlas = dataTable.GetDataByString ( arrayData, "Atlas" ),
            IconResource = dataTable.GetDataByString ( arrayData, "IconResource" ),
            CapsuleRangeMin = dataTable.GetDataByInt ( arrayData, "CapsuleRangeMin" ),
            CapsuleRangeMax = dataTable.GetDataByInt ( arrayData, "CapsuleRangeMax" ),
        };
    }
}
