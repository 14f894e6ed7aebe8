/*******************************
 * [File]		 QDataPlaneAbility.cs
 * [Description] 메인 비행기 능력치
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One main plane row. Step is the class number (1 for a base plane); StepUpPlane, StepUPType and
/// StepUpPrice hold the two class-up branches, read from the columns suffixed 1 and 2. Sale prices
/// are the base prices less each SaleArray percent.
/// </summary>
[System.Serializable]
public class QDataPlaneAbility : QDataBase
{
	public int					PlaneID;
	public string				PlaneName;
	public MAIN_PLANE_TYPE		PlaneType;
	public string				PlaneClass;
	public int					Step;
	public int					BaseGroup;
	public int					BasePlaneID;
	public BUY_TYPE				BuyType;
	public int					UnLockPrice;
	/// <summary>
	/// One price per sale rule, filled in Create from UnLockPrice; e.g. 1000 gives 950, 900, 800,
	/// 700 and 500.
	/// </summary>
	public int[]				UnLockPriceSale;
	public string				BuyScript;
	public string				Script;
	public string				SPAbility;
	public string				Icon_Resource;
	public string				BGIcon_Resource;
	public string				AddShotResource;
	public int					UpgradeBase;
	public int					MaxUpgradeWeapon;
	public int					MaxUpgradeAbility;
	public int					MaxUpgradeBomb;
	public int					MaxParts;
	public int					ATK;
	public int					MaxBP;
	public int					ChargeBP;
	public bool					IsFullBPStart;
	public int					BombPower;
	public int					BombTicDamage;
	public float				BombSafetyTime;
	public float				HitSafetyTime;
	public float				GhostModeTime;
	public float				RiskColliderSize;
	public int					RiskShotDamage;
	public int					BossAddDamage;
	public int					BonusCore;
	public int					BonusScore;
	public float				ItemTimeBonus;
	public float				ShieldTimeBonus;
	public int					SuperShotAtkBonus;
	public float				SuperShotTimeBonus;
	public int					NumMerger1;
	public int					NumMerger2;
	public int					NumMerger3;
	/// <summary>
	/// The three step-up arrays are sized 2 here and the loop in Create writes indexes 0 and 1; a
	/// third branch would need both changed.
	/// </summary>
	public STEPUP_TYPE[]		StepUPType = new STEPUP_TYPE[ 2 ];
	public int[]				StepUpPlane = new int[ 2 ];
	public int[]				StepUpPrice = new int[ 2 ];
	/// <summary>
	/// Rows are the two branches, columns the sale rules, e.g. a StepUpPrice[1] of 2000 makes
	/// StepUpPriceSale[1, 4] 1000 and StepUpPriceSale[1, 0] 1900; the size uses SaleArray.Length, a
	/// static readonly field that is set before any instance exists.
	/// </summary>
	public int[,]				StepUpPriceSale = new int[ 2, SaleArray.Length ];
	public STEPUP_RESULT_TYPE	StepUpResult;
	public string				StepUpScript;

	/// <summary>
	/// PlaneType, BuyType, StepUPType1/2 and StepUpResult go through Enum.Parse, so a bad cell
	/// throws and the row is skipped. IsFullBPStart is 1 for true.
	/// </summary>
	public static QDataPlaneAbility Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		// Each field is read by its column name; nothing is caught here, so the first failed parse
		// aborts the whole row and no partial data comes back.
		QDataPlaneAbility data = new QDataPlaneAbility();
		data.PlaneID = dataTable.GetDataByInt( arrayData, "PlaneID" );
		data.PlaneName = dataTable.GetDataByString( arrayData, "PlaneName" );
		// Enum.Parse takes a member name, case-sensitive in this overload, or a numeric string; a
		// number is accepted even if no MAIN_PLANE_TYPE member has that value.
		data.PlaneType = (MAIN_PLANE_TYPE)Enum.Parse( typeof( MAIN_PLANE_TYPE ), dataTable.GetDataByString( arrayData, "PlaneType" ) );
		data.PlaneClass = dataTable.GetDataByString( arrayData, "PlaneClass" );
		data.Step = dataTable.GetDataByInt( arrayData, "Step" );
		data.BaseGroup = dataTable.GetDataByInt( arrayData, "BaseGroup" );
		data.BasePlaneID = dataTable.GetDataByInt( arrayData, "BasePlaneID" );
		data.BuyType = (BUY_TYPE)Enum.Parse( typeof( BUY_TYPE ), dataTable.GetDataByString( arrayData, "BuyType" ) );
		data.UnLockPrice = dataTable.GetDataByInt( arrayData, "UnLockPrice" );
		// Must come after UnLockPrice is read; the percent is taken with integer division, so 333
		// at rule 0 gives 333 - 333 * 5 / 100 = 333 - 16 = 317.
		data.UnLockPriceSale = SalePrices( data.UnLockPrice );
		data.BuyScript = dataTable.GetDataByString( arrayData, "BuyScript" );
		data.Script = dataTable.GetDataByString( arrayData, "Script" );
		data.SPAbility = dataTable.GetDataByString( arrayData, "SPAbility" );
		data.Icon_Resource = dataTable.GetDataByString( arrayData, "Icon_Resource" );
		data.BGIcon_Resource = dataTable.GetDataByString( arrayData, "BGIcon_Resource" );
		data.AddShotResource = dataTable.GetDataByString( arrayData, "AddShotResource" );
		data.UpgradeBase = dataTable.GetDataByInt( arrayData, "UpgradeBase" );
		data.MaxUpgradeWeapon = dataTable.GetDataByInt( arrayData, "MaxUpgradeWeapon" );
		data.MaxUpgradeAbility = dataTable.GetDataByInt( arrayData, "MaxUpgradeAbility" );
		data.MaxUpgradeBomb = dataTable.GetDataByInt( arrayData, "MaxUpgradeBomb" );
		data.MaxParts = dataTable.GetDataByInt( arrayData, "MaxParts" );
		data.ATK = dataTable.GetDataByInt( arrayData, "ATK" );
		data.MaxBP = dataTable.GetDataByInt( arrayData, "MaxBP" );
		data.ChargeBP = dataTable.GetDataByInt( arrayData, "ChargeBP" );
		// Only the value 1 counts as true; 0, 2 or a negative number all read as false.
		data.IsFullBPStart = dataTable.GetDataByInt( arrayData, "IsFullBPStart" ) == 1;
		data.BombPower = dataTable.GetDataByInt( arrayData, "BombPower" );
		data.BombTicDamage = dataTable.GetDataByInt( arrayData, "BombTicDamage" );
		// These time and size columns come through the float getter, so a fractional cell keeps
		// its fraction.
		data.BombSafetyTime = dataTable.GetDataByFloat( arrayData, "BombSafetyTime" );
		data.HitSafetyTime = dataTable.GetDataByFloat( arrayData, "HitSafetyTime" );
		data.GhostModeTime = dataTable.GetDataByFloat( arrayData, "GhostModeTime" );
		data.RiskColliderSize = dataTable.GetDataByFloat( arrayData, "RiskColliderSize" );
		data.RiskShotDamage = dataTable.GetDataByInt( arrayData, "RiskShotDamage" );
		data.BossAddDamage = dataTable.GetDataByInt( arrayData, "BossAddDamage" );
		data.BonusCore = dataTable.GetDataByInt( arrayData, "BonusCore" );
		data.BonusScore = dataTable.GetDataByInt( arrayData, "BonusScore" );
		data.ItemTimeBonus = dataTable.GetDataByFloat( arrayData, "ItemTimeBonus" );
		data.ShieldTimeBonus = dataTable.GetDataByFloat( arrayData, "ShieldTimeBonus" );
		data.SuperShotAtkBonus = dataTable.GetDataByInt( arrayData, "SuperShotAtkBonus" );
		data.SuperShotTimeBonus = dataTable.GetDataByFloat( arrayData, "SuperShotTimeBonus" );
		// NumMerger1 to NumMerger3 are separate int columns read as they stand; no relation
		// between them is enforced here.
		data.NumMerger1 = dataTable.GetDataByInt( arrayData, "NumMerger1" );
		data.NumMerger2 = dataTable.GetDataByInt( arrayData, "NumMerger2" );
		data.NumMerger3 = dataTable.GetDataByInt( arrayData, "NumMerger3" );
		// Index i reads the columns StepUPType{i+1}, StepUpPlane{i+1} and StepUpPrice{i+1}.
		for ( int i = 0 ; i < 2 ; ++i )
		{
			// Both branches are parsed even when a plane has just one class-up path, so each
			// StepUPType column must hold a valid member name; a bad one throws before that
			// branch's plane and price are read.
			data.StepUPType[ i ] = (STEPUP_TYPE)Enum.Parse( typeof( STEPUP_TYPE ), dataTable.GetDataByString( arrayData, string.Format( "StepUPType{0}", i + 1 ) ) );
			data.StepUpPlane[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "StepUpPlane{0}", i + 1 ) );
			data.StepUpPrice[ i ] = dataTable.GetDataByInt( arrayData, string.Format( "StepUpPrice{0}", i + 1 ) );
			// SalePrices returns a new one-dimensional array; its values are copied into row i of
			// the 2-D table, and sale.Length equals SaleArray.Length, the table's second
			// dimension, so every column is filled.
			int[] sale = SalePrices( data.StepUpPrice[ i ] );
			for ( int s = 0 ; s < sale.Length ; ++s )
			{
				data.StepUpPriceSale[ i, s ] = sale[ s ];
			}
		}
		// Read after both branches, so a failure in either StepUPType column stops parsing before
		// this one.
		data.StepUpResult = (STEPUP_RESULT_TYPE)Enum.Parse( typeof( STEPUP_RESULT_TYPE ), dataTable.GetDataByString( arrayData, "StepUpResult" ) );
		data.StepUpScript = dataTable.GetDataByString( arrayData, "StepUpScript" );

		return data;
	}
}
