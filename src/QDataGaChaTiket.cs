/*
 * Describes one ticket row that mixes display text (name, script, atlas and icon) with integer
 * return, chance and range values and a float rate. Create reads strings with GetDataByString,
 * integers with GetDataByInt and Rate with GetDataByFloat, each by column name from the same row
 * ArrayList.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataGaChaTiket
{
    // CrystalTicketID
    public int CrystalTicketID;

    // TicketName
    public string TicketName;

    // ReturnId
    public int ReturnId;

    // ReturnValue
    public int ReturnValue;

    // ScriptName
    public string ScriptName;

    // ScriptEffect
    public string ScriptEffect;

    // Atlas
    public string Atlas;
    // IconResource
    public string IconResource;

    // TicketChance
    public int TicketChance;

    // Rate
    public float Rate;

    // TicketRangeMin
    public int CapsuleRangeMin;

    // TicketRangeMax
    public int CapsuleRangeMax;

    // TicketMaxValue
    public int CapsuleMaxValue;

    /// <summary>
    /// Three fields do not share their column's name: CapsuleRangeMin, CapsuleRangeMax and
    /// CapsuleMaxValue are filled from the TicketRangeMin, TicketRangeMax and TicketMaxValue
    /// columns. Renaming those fields changes nothing in loading, but renaming the columns means
    /// editing these strings; every other key equals its field name.
    /// </summary>
    public static QDataGaChaTiket Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataGaChaTiket ()
        {
            // CrystalTicketID = Int / Parsing 할 필요없음 
            CrystalTicketID = dataTable.GetDataByInt ( arrayData, "CrystalTicketID" ),

            // TicketName = String 
            TicketName = dataTable.GetDataByString ( arrayData, "TicketName" ),

            // ReturnId = Int 
            ReturnId = dataTable.GetDataByInt ( arrayData, "ReturnId" ),

            // ReturnValue = Int 
            ReturnValue = dataTable.GetDataByInt ( arrayData, "ReturnValue" ),

            // ScriptName = String 
            ScriptName = dataTable.GetDataByString ( arrayData, "ScriptName" ),

            // ScriptEffect = String 
            ScriptEffect = dataTable.GetDataByString ( arrayData, "ScriptEffect" ),

            // Atlas = String 
            Atlas = dataTable.GetDataByString ( arrayData, "Atlas" ),
            // IconResource = String 
            IconResource = dataTable.GetDataByString ( arrayData, "IconResource" ),

            // TicketChance = Int 
            TicketChance = dataTable.GetDataByInt ( arrayData, "TicketChance" ),

            // Rate = Float 
            Rate = dataTable.GetDataByFloat ( arrayData, "Rate" ),

            // TicketRangeMin = Int 
            CapsuleRangeMin = dataTable.GetDataByInt(arrayData, "TicketRangeMin"),

            // TicketRangeMax= Int 
            CapsuleRangeMax = dataTable.GetDataByInt(arrayData, "TicketRangeMax"),

            // TicketMaxValue = Int 
            CapsuleMaxValue = dataTable.GetDataByInt(arrayData, "TicketMaxValue"),
        };
    }
}
