/*
 * Describes one mission row: ID and sort order, display text, mode and condition strings, two
 * restraint and two stage integers, a completion count, a repetition string, and a plan type with
 * its number and quantity. Create fills every field from one row ArrayList, choosing
 * GetDataByString or GetDataByInt to match the field's type, and each column key equals its field
 * name.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataMission
{
    // MissionID
    public int MissionID;

    // MissionType
    public string MissionType;

    // SortID
    public int SortID;

    // Name
    public string Name;

    // Script
    public string Script;

    // Mode
    public string Mode;

    // Condition
    public string Condition;

    // Restraint1
    public int Restraint1;

    // Restraint2
    public int Restraint2;

    // Stage1
    public int Stage1;

    // Stage2
    public int Stage2;

    // CompleteCount
    public int CompleteCount;

    // Repetition
    public string Repetition;

    //2019.05.13 테이블 추가 사항 
    public string  PlanType;

    /// <summary>
    /// PlanType is kept as raw text, while PlanTypeNumber and PlanTypeQuantity go through
    /// GetDataByInt; any meaning of the text is left to the code that reads this row.
    /// </summary>
    public int  PlanTypeNumber;

    public int  PlanTypeQuantity;

    /// <summary>
    /// String columns such as MissionType, Mode, Condition and Repetition are stored as returned,
    /// with no parsing or checking here, so mapping them to behaviour happens wherever the mission
    /// data is used.
    /// </summary>
    public static QDataMission Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataMission ()
        {
            // MissionID = Int / Parsing 할 필요없음 
            MissionID = dataTable.GetDataByInt ( arrayData, "MissionID" ),

            // MissionType = String 
            MissionType = dataTable.GetDataByString ( arrayData, "MissionType" ),

            // SortID = Int 
            SortID = dataTable.GetDataByInt ( arrayData, "SortID" ),

            // Name = String 
            Name = dataTable.GetDataByString ( arrayData, "Name" ),

            // Script = String 
            Script = dataTable.GetDataByString ( arrayData, "Script" ),

            // Mode = String 
            Mode = dataTable.GetDataByString ( arrayData, "Mode" ),

            // Condition = String 
            Condition = dataTable.GetDataByString ( arrayData, "Condition" ),

            // Restraint1 = Int 
            Restraint1 = dataTable.GetDataByInt ( arrayData, "Restraint1" ),

            // Restraint2 = Int 
            Restraint2 = dataTable.GetDataByInt ( arrayData, "Restraint2" ),

            // Stage1 = Int 
            Stage1 = dataTable.GetDataByInt ( arrayData, "Stage1" ),

            // Stage2 = Int 
            Stage2 = dataTable.GetDataByInt ( arrayData, "Stage2" ),

            // CompleteCount = Int 
            CompleteCount = dataTable.GetDataByInt ( arrayData, "CompleteCount" ),

            // Repetition = String  
            Repetition = dataTable.GetDataByString ( arrayData, "Repetition" ),

            PlanType = dataTable.GetDataByString(arrayData, "PlanType"),

            PlanTypeNumber = dataTable.GetDataByInt(arrayData, "PlanTypeNumber"),

            PlanTypeQuantity = dataTable.GetDataByInt(arrayData, "PlanTypeQuantity"),
        };
    }
}
