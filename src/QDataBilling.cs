/*******************************
 * [File]		 QDataBilling.cs
 * [Description] 인앱 결제 상품
 ***********************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// One in-app crystal bundle (rows 1 to 3, smallest first). Cash is the crystal a purchase gives,
/// FirstBuy what the first purchase of the bundle gives, Nov_DisCount what it gives during the
/// discount offer.
/// </summary>
[System.Serializable]
public class QDataBilling
{
	public int Cash;
	public int FirstBuy;
	public int Nov_DisCount;

	public static QDataBilling Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataBilling data = new QDataBilling();
		data.Cash = dataTable.GetDataByInt( arrayData, "Cash" );
		data.FirstBuy = dataTable.GetDataByInt( arrayData, "FirstBuy" );
		data.Nov_DisCount = dataTable.GetDataByInt( arrayData, "Nov_DisCount" );

		return data;
	}
}
