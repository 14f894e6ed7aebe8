using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

/// <summary>
/// Continue cost per stage level, one column per difficulty. The _Final and _Final_Core variants
/// give separate costs, so a new difficulty needs three new columns.
/// </summary>
[System.Serializable]
public class QDataContinue
{
    // StageLV
    public int StageLV;

    // Easy
    public int Easy;

    // Normal
    public int Normal;

    // Hell
    public int Hell;

    // Easy_Final
    public int Easy_Final;

    // Normal_Final
    public int Normal_Final;

    // Hell_Final
    public int Hell_Final;

    // Easy_Final_Core
    public int Easy_Final_Core;

    // Normal_Final_Core
    public int Normal_Final_Core;

    // Hell_Final_Core
    public int Hell_Final_Core;

    /// <summary>
    /// StageLV is the row key. Each difficulty value is read as a plain int, and no check is made
    /// here that it is positive.
    /// </summary>
    public static QDataContinue Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataContinue ()
        {
            // StageLV = Int / Parsing 할 필요없음 
            StageLV = dataTable.GetDataByInt ( arrayData, "StageLV" ),

            // Easy = Int 
            Easy = dataTable.GetDataByInt ( arrayData, "Easy" ),

            // Normal = Int 
            Normal = dataTable.GetDataByInt ( arrayData, "Normal" ),

            // Hell = Int 
            Hell = dataTable.GetDataByInt ( arrayData, "Hell" ),

            // Easy_Final = Int 
            Easy_Final = dataTable.GetDataByInt ( arrayData, "Easy_Final" ),

            // Normal_Final = Int 
            Normal_Final = dataTable.GetDataByInt ( arrayData, "Normal_Final" ),

            // Hell_Final = Int 
            Hell_Final = dataTable.GetDataByInt ( arrayData, "Hell_Final" ),

            // Easy_Final_Core = Int 
            Easy_Final_Core = dataTable.GetDataByInt ( arrayData, "Easy_Final_Core" ),

            // Normal_Final_Core = Int 
            Normal_Final_Core = dataTable.GetDataByInt ( arrayData, "Normal_Final_Core" ),

            // Hell_Final_Core = Int 
            Hell_Final_Core = dataTable.GetDataByInt ( arrayData, "Hell_Final_Core" ),

        };
    }
}
