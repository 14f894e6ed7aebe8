/*******************************
 * [File]		 QDataSubAbility.cs
 * [Description] 보조기 능력치
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One sub plane row. IsBase marks the subs a new player owns (locked or not); IsLock is the lock
/// state a sub gets when it is reached by a class-up. Sale prices are the base prices less each
/// SaleArray percent.
/// </summary>
[System.Serializable]
public class QDataSubAbility : QDataBase
{
	public int					SubID;
	public string				SubName;
	public SUB_TYPE				SubType;
	public string				Class;
	public int					Step;
	public int					BaseSubID;
	public bool					IsBase;
	public bool					IsLock;
	public BUY_TYPE				BuyType;
	public int					Price;
	public int[]				PriceSale;
	public int					ATK;
	public int					UpgradeBase;
	public int					MaxUpgradeSub;
	public STEPUP_TYPE			StepUPType;
	public int					StepUpSub;
	public int					StepUpPrice;
	public int[]				StepUpPriceSale;
	public STEPUP_RESULT_TYPE	StepUpResult;
	public string				Script;
	public string				Icon_Resource;
	public string				BGIcon_Resource;

	/// <summary>
	/// SubType, BuyType, StepUPType and StepUpResult go through Enum.Parse; IsBase and IsLock are 1
	/// for true.
	/// </summary>
	public static QDataSubAbility Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataSubAbility data = new QDataSubAbility();
		data.SubID = dataTable.GetDataByInt( arrayData, "SubID" );
		data.SubName = dataTable.GetDataByString( arrayData, "SubName" );
		data.SubType = (SUB_TYPE)Enum.Parse( typeof( SUB_TYPE ), dataTable.GetDataByString( arrayData, "SubType" ) );
		data.Class = dataTable.GetDataByString( arrayData, "Class" );
		data.Step = dataTable.GetDataByInt( arrayData, "Step" );
		data.BaseSubID = dataTable.GetDataByInt( arrayData, "BaseSubID" );
		data.IsBase = dataTable.GetDataByInt( arrayData, "IsBase" ) == 1;
		data.IsLock = dataTable.GetDataByInt( arrayData, "IsLock" ) == 1;
		data.BuyType = (BUY_TYPE)Enum.Parse( typeof( BUY_TYPE ), dataTable.GetDataByString( arrayData, "BuyType" ) );
		data.Price = dataTable.GetDataByInt( arrayData, "Price" );
		data.PriceSale = SalePrices( data.Price );
		data.ATK = dataTable.GetDataByInt( arrayData, "ATK" );
		data.UpgradeBase = dataTable.GetDataByInt( arrayData, "UpgradeBase" );
		data.MaxUpgradeSub = dataTable.GetDataByInt( arrayData, "MaxUpgradeSub" );
		data.StepUPType = (STEPUP_TYPE)Enum.Parse( typeof( STEPUP_TYPE ), dataTable.GetDataByString( arrayData, "StepUPType" ) );
		data.StepUpSub = dataTable.GetDataByInt( arrayData, "StepUpSub" );
		data.StepUpPrice = dataTable.GetDataByInt( arrayData, "StepUpPrice" );
		data.StepUpPriceSale = SalePrices( data.StepUpPrice );
		data.StepUpResult = (STEPUP_RESULT_TYPE)Enum.Parse( typeof( STEPUP_RESULT_TYPE ), dataTable.GetDataByString( arrayData, "StepUpResult" ) );
		data.Script = dataTable.GetDataByString( arrayData, "Script" );
		data.Icon_Resource = dataTable.GetDataByString( arrayData, "Icon_Resource" );
		data.BGIcon_Resource = dataTable.GetDataByString( arrayData, "BGIcon_Resource" );

		return data;
	}
}
