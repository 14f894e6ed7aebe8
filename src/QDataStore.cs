/*******************************
 * [File]		 QDataStore.cs
 * [Description] 상점 판매 상품
 ***********************************/

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// One store goods row: StoreItemID is what is sold (a QDataStoreItem id for items), TotalCount how
/// many, Price and PriceType what it costs. ItemGroup names the item kind; its first nine values
/// line up with STOREITEM_VALUETYPE, which is what callers cast it to. sale_count holds the count
/// per sale rule, TotalCount plus each SaleArray percent.
/// </summary>
[System.Serializable]
public class QDataStore : QDataBase
{
	public int					StoreID;
	public int					StoreItemID;
	public string				GoodsName;
	public STOREITEM_ITEMGROUP	ItemGroup;
	public STORE_RETURN_TYPE	ReturnType;
	public BUY_TYPE				PriceType;
	public int					Price;
	public int					TotalCount;
	public int					BaseQuantity;
	public int					Nov_DisCount;
	public string				Icon_Resource;
	public int[]				sale_count;

	public static QDataStore Create( QGameDataTable dataTable, System.Collections.ArrayList arrayData )
	{
		QDataStore data = new QDataStore();
		data.StoreID = dataTable.GetDataByInt( arrayData, "StoreID" );
		data.StoreItemID = dataTable.GetDataByInt( arrayData, "StoreItemID" );
		data.GoodsName = dataTable.GetDataByString( arrayData, "GoodsName" );
		data.ItemGroup = (STOREITEM_ITEMGROUP)Enum.Parse( typeof( STOREITEM_ITEMGROUP ), dataTable.GetDataByString( arrayData, "ItemGroup" ) );
		data.ReturnType = (STORE_RETURN_TYPE)Enum.Parse( typeof( STORE_RETURN_TYPE ), dataTable.GetDataByString( arrayData, "ReturnType" ) );
		data.PriceType = (BUY_TYPE)Enum.Parse( typeof( BUY_TYPE ), dataTable.GetDataByString( arrayData, "PriceType" ) );
		data.Price = dataTable.GetDataByInt( arrayData, "Price" );
		data.TotalCount = dataTable.GetDataByInt( arrayData, "TotalCount" );
		data.BaseQuantity = dataTable.GetDataByInt( arrayData, "BaseQuantity" );
		data.Nov_DisCount = dataTable.GetDataByInt( arrayData, "Nov_DisCount" );
		data.Icon_Resource = dataTable.GetDataByString( arrayData, "Icon_Resource" );
		data.sale_count = SaleCounts( data.TotalCount );

		return data;
	}
}
