/*******************************
 * [File]		 QDataBase.cs
 * [Description] 테이블 행 공통 베이스
 ***********************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// Common base of the table rows that callers walk as QDataBase and then cast to their own type.
/// It also holds the sale rates: a sale index (SaleInfo.SaleRule) 0 to 4 stands for 5, 10, 20, 30
/// and 50 percent, and every *Sale array of a row is indexed by that rule.
/// </summary>
[System.Serializable]
public class QDataBase
{
	public static readonly int[] SaleArray = new int[] { 5, 10, 20, 30, 50 };

	/// <summary>
	/// Price per sale rule: the price less the rule's percent, e.g. 1000 at rule 2 gives 800.
	/// </summary>
	protected static int[] SalePrices( int price )
	{
		int[] sale = new int[ SaleArray.Length ];
		for ( int i = 0 ; i < SaleArray.Length ; ++i )
		{
			sale[ i ] = price - price * SaleArray[ i ] / 100;
		}
		return sale;
	}

	/// <summary>
	/// Count per sale rule: the count plus the rule's percent, e.g. 10 at rule 4 gives 15.
	/// </summary>
	protected static int[] SaleCounts( int count )
	{
		int[] sale = new int[ SaleArray.Length ];
		for ( int i = 0 ; i < SaleArray.Length ; ++i )
		{
			sale[ i ] = count + count * SaleArray[ i ] / 100;
		}
		return sale;
	}
}
