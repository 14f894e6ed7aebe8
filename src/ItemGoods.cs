/*
 * Fills one goods cell from a store row: event panel, count label, icon, and the buy button's
 * store ID. The event panel's visibility comes from Inventory.IsItemSale. When sale info exists,
 * the shown count switches from TotalCount to sale_count[SaleRule], the extra amount appears as
 * "+N" beside the regular count, and the count label moves up. The same ID goes to ItemGoodsBuy,
 * so price and purchase refer to this row.
 */
using UnityEngine;

public class ItemGoods : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetGoods( int storeID )
	{
		QDataStore store = QGameDataMgr.Get.FindStoreData( storeID );

		if( store != null )
		{
			// Becomes true only when an EventPanel child exists and sale info is found.
			bool bEvent = false;

			int count = store.TotalCount;

			// 이벤트 판단.
			GameObject eventObj = Global.UtilFunction.GetChild( gameObject, "EventPanel");
			if( null != eventObj )
			{
				// Visibility and sale details come from two separate inventory calls; the count
				// changes whenever Find_Sale_Info returns data, whatever this flag is.
				eventObj.active = Global.PlayerInfo.Inventory.IsItemSale( storeID, Inventory.SALE_CATEGORY.Store );
						
				SaleInfo si = Global.PlayerInfo.Inventory.Find_Sale_Info ( Inventory.SALE_CATEGORY.Store, storeID );
				if( null != si )
				{
					// 추가 갯수 표시.
					GameObject eventLabelObj = Global.UtilFunction.GetChild( eventObj, "Label" );
					if( null != eventLabelObj )
					{
						UILabel eventLabel = eventLabelObj.GetComponent<UILabel>();

						if( null != eventLabel )
						{
							// SaleRule indexes sale_count; for example TotalCount 10 with
							// sale_count[SaleRule] 15 gives "+5".
							int addCount = store.sale_count[si.SaleRule] - store.TotalCount;
							eventLabel.text = "+" + addCount.ToString();
						}
					}

					// 기존 갯수 표시.
					GameObject preLabelObj = Global.UtilFunction.GetChild( eventObj, "PreCountLabel" );
					if( null != preLabelObj )
					{
						UILabel preLabel = preLabelObj.GetComponent<UILabel>();

						if( null != preLabel )
						{
							QDataUIText dataText = QGameDataMgr.Get.FindUIText( eUIText.MSG_ItemBuyCount );

							if( null != dataText )
							{
								// The regular count followed by the unit text from the UI table,
								// for example "10" plus that text.
								preLabel.text = store.TotalCount.ToString() + dataText.Context;
							}
						}
					}

					// 이벤트 갯수 표시.
					count = store.sale_count[si.SaleRule];
					bEvent = true;
				}
			}

			// 갯수
			GameObject countObj = Global.UtilFunction.GetChild( gameObject, "ItemCount" );
			if( null != countObj )
			{
				// 이벤트면 위치 조절.
				Vector3 pos = countObj.transform.localPosition;
				
				// Both branches assign y, so a reused cell moves back to 74 when it no longer has
				// a sale.
				if( bEvent )
				{
					pos.y = 91f;
				}
				else
				{
					pos.y = 74f;
				}
				
				countObj.transform.localPosition = pos;
				
				UILabel countLabel = countObj.GetComponent<UILabel>();

				if( null != countLabel )
				{
					QDataUIText dataText = QGameDataMgr.Get.FindUIText( eUIText.MSG_ItemBuyCount );
					
					if( null != dataText )
					{
						// Shows the sale count when one applies, for example 15 instead of 10.
						countLabel.text = count.ToString() + dataText.Context;
					}
				}
			}
			
			// 아이콘
			GameObject iconObj = Global.UtilFunction.GetChild(gameObject, "ItemIcon");
			if( null != iconObj )
			{
				UISlicedSprite sprite = iconObj.GetComponent<UISlicedSprite>();

				if( null != sprite )
				{
					sprite.spriteName = store.Icon_Resource;
				}
			}

			// 구매버튼 등록.
			GameObject buyObj = Global.UtilFunction.GetChild(gameObject, "BuyButton");
			if( null != buyObj )
			{
				ItemGoodsBuy itemGoodsBuy = buyObj.GetComponent<ItemGoodsBuy>();

				if( null != itemGoodsBuy )
				{
					itemGoodsBuy.SetGoodsID( storeID );
				}
			}
		}
	}
}
