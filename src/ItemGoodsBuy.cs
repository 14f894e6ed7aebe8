/*
 * Buy button for one store row. SetGoodsID stores the ID and shows the price with comma grouping
 * plus a currency icon for Core or Crystal. A click fills a confirmation text with the goods name
 * and sale-adjusted count and opens an OK/cancel box in the lobby. On OK, RecvFuncBuy sends a buy
 * request with the access token, user ID and store ID and shows a waiting indicator keyed
 * "StoreBuy".
 */
using UnityEngine;

public class ItemGoodsBuy : MonoBehaviour {

	int goods_storeID;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetGoodsID( int id )
	{
		goods_storeID = id;

		QDataStore store = QGameDataMgr.Get.FindStoreData( goods_storeID );
		
		if( store != null )
		{
			// 가격 표기.
			GameObject priceObj = Global.UtilFunction.GetChild( gameObject, "PriceLabel" );
			if( null != priceObj )
			{
				UILabel priceLabel = priceObj.GetComponent<UILabel>();
				
				if( null != priceLabel )
				{
					priceLabel.text = Global.UtilFunction.AddComaString( store.Price );
				}
			}

			// 가격 화페 표기.
			GameObject priceIconObj = Global.UtilFunction.GetChild( gameObject, "PriceIcon" );
			if( null != priceIconObj)
			{
				UISlicedSprite sprite = priceIconObj.GetComponent<UISlicedSprite>();
				
				if( null != sprite )
				{
					// Any other price type leaves the sprite name as it was.
					if( store.PriceType == BUY_TYPE.Core )
					{
						sprite.spriteName = "COM_ICO_GOLD";
					}
					else if( store.PriceType == BUY_TYPE.Crystal )
					{
						sprite.spriteName = "COM_ICO_SOOJUNG";
					}
				}
			}
		}
	}

	void OnClick()
	{
		PlayerInfo playerInfo = Global.PlayerInfo;
		
		string temp = string.Empty;
		QDataMessage msgData = null;
		CommonMessageBox messageBox = null;
		
		// If the lobby has no box or the message row is missing, the click does nothing.
		GameObject controlObj = Global.UtilFunction.GetChild_AtLobby( "CommonMessageBox" );
		
		if( null != controlObj )
		{
			messageBox = controlObj.GetComponent<CommonMessageBox>();
		}

		QDataStore store = QGameDataMgr.Get.FindStoreData( goods_storeID );

		msgData = QGameDataMgr.Get.FindMessage( (int)eMessage.MSG_086_StoreBuyConfirm );
		if( null != msgData && null != messageBox )
		{
			// 구매 갯수 (세일 적용).
			int count = store.TotalCount;
			SaleInfo si = Global.PlayerInfo.Inventory.Find_Sale_Info( Inventory.SALE_CATEGORY.Store, goods_storeID );
			if( null != si )
			{
				count = store.sale_count[si.SaleRule];
			}

			// The message text is a format string: {0} receives the goods name and {1} the count.
			temp = string.Format( msgData.Context, store.GoodsName, count );
			
			// 확인 / 취소 메세지 출력.
			messageBox.SendMsg( temp, CommonMessageBox.MessageType.Message_OK_NO, RecvFuncBuy );
		}
	}

	/// <summary>
	/// On OK, opens the purchase of the currency this row is priced in through the CommonBottomMenu
	/// tagged UI_CommonBottomMenu.
	/// </summary>
	void RecvFuncShop( bool isOk )
	{
		if( isOk )
		{
			QDataStore store = QGameDataMgr.Get.FindStoreData( goods_storeID );

			GameObject temp = GameObject.FindWithTag( "UI_CommonBottomMenu" );
			if( null != temp )
			{
				CommonBottomMenu commonBottom = temp.GetComponent<CommonBottomMenu>();
				
				if( null != commonBottom )
				{
					if (store.PriceType == BUY_TYPE.Core)
					{
						commonBottom.OnClickEvent(CommonBottomMenu.EventType.Event_CoreBuy);
					}
					else if (store.PriceType == BUY_TYPE.Crystal)
					{
						commonBottom.OnClickEvent(CommonBottomMenu.EventType.Event_CrystalBuy);
					}
				}
			}
		}
	}

	void RecvFuncBuy( bool isOk )
	{
		if( isOk )
		{
			PlayerInfo playerInfo = Global.PlayerInfo;
			
			REQ_BUY_ITEM reqData = new REQ_BUY_ITEM();
			
			reqData.accesstoken = Global.AccountInfo.AccessToken;
			reqData.userid	= playerInfo.UserID;
			// The store ID is sent as its decimal string.
			reqData.store_item = goods_storeID.ToString();

			QUseNetworkHelper.Get.SendBuyStoreItem( reqData );

			WaitNetworkMgr.Get.Show("StoreBuy", false);
		}
	}
}
