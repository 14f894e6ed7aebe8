/*
 * Describes one part's ability row and turns some of its codes into enums. Create reads integers
 * and strings by column name, and for PartsEffect, PartsType, PartsTrigger and EffectResource
 * parses the cell text into the enum with Enum.Parse. Afterwards MainPlaneGroup and
 * MainPlaneGroupForbidden pass BaseGroup or BaseGroupForbidden through one shared switch that maps
 * group numbers to MAIN_PLANE_GROUP, and GetPartsGrade maps the private PartsGrade number to
 * PARTS_GRADE.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;

[System.Serializable]
public class QDataPartsAbility
{
    //GetGameDataTableAll<T>() 에서 필요
    public int PartsID;

    public int BaseGroup;
    public int PartsNumber;
    public string PartsName;
    /// <summary>
    /// Private, so outside code sees the grade only through GetPartsGrade; Create can still set it
    /// because it runs inside the class.
    /// </summary>
    int PartsGrade;
    public PARTS_EFFECT PartsEffect;
    public PARTS_TYPE PartsType;
    public PARTS_TRIGGER PartsTrigger;
    public int CoolTime;
    public int MaintainTime;
    public int ActiveChance;
    public int PartsEffectValue1;
    public int PartsEffectValue2;
    public int PartsEffectValue3;
    public int OverlapCount;
    /// <summary>
    /// Only interpreted through MainPlaneGroupForbidden, using the same number-to-group mapping as
    /// BaseGroup.
    /// </summary>
    public int BaseGroupForbidden;

    public string ScriptUsablePlane;
    public string ScriptName;
    public string ScriptGrade;
    public string ScriptEffect;

    public string IconResource;
    public PARTS_EFFECT_RESOURCE EffectResource;

    /// <summary>
    /// Enum.Parse matches member names case-sensitively and also accepts numeric text; a cell that
    /// is neither, or is empty, makes it throw ArgumentException, and the whole Create call then
    /// fails without returning an object.
    /// </summary>
    public static QDataPartsAbility Create ( QGameDataTable dataTable, ArrayList arrayData )
    {
        // 데이터 변환 
        return new QDataPartsAbility ()
        {
            // PartsID = Int / Parsing 할 필요없음 
            PartsID = dataTable.GetDataByInt ( arrayData, "PartsID" ),

            // BaseGroup = Int 
            BaseGroup = dataTable.GetDataByInt ( arrayData, "BaseGroup" ),

            // PartsNumber = Int 
            PartsNumber = dataTable.GetDataByInt ( arrayData, "PartsNumber" ),

            // PartsGrade = Int 
            PartsGrade = dataTable.GetDataByInt ( arrayData, "PartsGrade" ),

            // PartsName = String 
            PartsName = dataTable.GetDataByString ( arrayData, "PartsName" ),

            // PartsEffect = Enum 
            PartsEffect = ( PARTS_EFFECT ) Enum.Parse ( typeof ( PARTS_EFFECT ), dataTable.GetDataByString ( arrayData, "PartsEffect" ) ),

            // PartsType = Enum 
            PartsType = ( PARTS_TYPE ) Enum.Parse ( typeof ( PARTS_TYPE ), dataTable.GetDataByString ( arrayData, "PartsType" ) ),

            // PartsTrigger = Enum 
            PartsTrigger = ( PARTS_TRIGGER ) Enum.Parse ( typeof ( PARTS_TRIGGER ), dataTable.GetDataByString ( arrayData, "PartsTrigger" ) ),

            // CoolTime = Int 
            CoolTime = dataTable.GetDataByInt ( arrayData, "CoolTime" ),

            // MaintainTime = Int 
            MaintainTime = dataTable.GetDataByInt ( arrayData, "MaintainTime" ),

            // ActiveChance = Int 
            ActiveChance = dataTable.GetDataByInt ( arrayData, "ActiveChance" ),

            // PartsEffectValue1 = Int 
            PartsEffectValue1 = dataTable.GetDataByInt ( arrayData, "PartsEffectValue1" ),

            // PartsEffectValue2 = Int 
            PartsEffectValue2 = dataTable.GetDataByInt ( arrayData, "PartsEffectValue2" ),

            // PartsEffectValue3 = Int 
            PartsEffectValue3 = dataTable.GetDataByInt ( arrayData, "PartsEffectValue3" ),

            // OverlapCount = Int 
            OverlapCount = dataTable.GetDataByInt ( arrayData, "OverlapCount" ),

            // ScriptUsablePlane = String 
            ScriptUsablePlane = dataTable.GetDataByString ( arrayData, "ScriptUsablePlane" ),

            // ScriptName = String 
            ScriptName = dataTable.GetDataByString ( arrayData, "ScriptName" ),

            // ScriptGrade = String 
            ScriptGrade = dataTable.GetDataByString ( arrayData, "ScriptGrade" ),

            // ScriptEffect = String 
            ScriptEffect = dataTable.GetDataByString ( arrayData, "ScriptEffect" ),

            // IconResource = String 
            IconResource = dataTable.GetDataByString ( arrayData, "IconResource" ),

            //PARTS_EFFECT_RESOURCE
            EffectResource = (PARTS_EFFECT_RESOURCE) Enum.Parse ( typeof ( PARTS_EFFECT_RESOURCE ), dataTable.GetDataByString ( arrayData, "EffectResource" ) ),

            // BaseGroupForbidden = Int 
            BaseGroupForbidden = dataTable.GetDataByInt ( arrayData, "BaseGroupForbidden" ),
        };
    }

    //2020.03.27 : 메인 기체 그룹 반환
    public MAIN_PLANE_GROUP MainPlaneGroup()
    {
        return GetMainPlaneGroup(BaseGroup);
    }
    //2020.03.27 : 메인 기체 사용 불과 그룹 반환
    public MAIN_PLANE_GROUP MainPlaneGroupForbidden()
    {
        return GetMainPlaneGroup(BaseGroupForbidden);
    }

    //2020.03.27 : 메인 기체 그룹 
    MAIN_PLANE_GROUP GetMainPlaneGroup(int groupIndex)
    {
        // Only 10 to 16 and 99 are recognized; for example, BaseGroup 13 gives SilverHawk, 99
        // gives Common, and 0 or 17 fall to None. Both public wrappers share this mapping, so
        // adding a group here affects the allowed and the forbidden lookups alike.
        switch (groupIndex)
        {
            case 10: return MAIN_PLANE_GROUP.Saver;
            case 11: return MAIN_PLANE_GROUP.SkyWing;
            case 12: return MAIN_PLANE_GROUP.Claymore;
            case 13: return MAIN_PLANE_GROUP.SilverHawk;
            case 14: return MAIN_PLANE_GROUP.Angel;
            case 15: return MAIN_PLANE_GROUP.Ghost;
            case 16: return MAIN_PLANE_GROUP.Soul;
            case 99: return MAIN_PLANE_GROUP.Common;
            default: return MAIN_PLANE_GROUP.None;
        }
    }

    public PARTS_GRADE GetPartsGrade()
    {
        // Grade numbers 1 to 4 run B, A, S, R, which is not letter order; a 0 or 5 in the table
        // returns None rather than failing.
        switch (PartsGrade)
        {
            case 1: return PARTS_GRADE.B;
            case 2: return PARTS_GRADE.A;
            case 3: return PARTS_GRADE.S;
            case 4: return PARTS_GRADE.R;
            default: return PARTS_GRADE.None;
        }
    }
}
