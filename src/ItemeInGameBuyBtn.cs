/*
 * Buy button inside the item detail frame. SetItemID stores a store row ID and shows its price,
 * and OnClick sends a plain purchase for that ID behind the StoreBuy wait overlay.
 */
using UnityEngine;

public class ItemeInGameBuyBtn : MonoBehaviour
{
    public GameObject ParentGrid;
    private UICheckbox	CurrentCheckBox;

    private int             m_store_id;
    

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void SetItemID(int store_id)
    {
        // Stored even when no row or price label exists, so OnClick uses it either way.
        m_store_id = store_id;
        GameObject priceObj = Global.UtilFunction.GetChild(gameObject, "CorePrice");
        if( null != priceObj )
        {
            QDataStore storeData = QGameDataMgr.Get.FindStoreData(m_store_id);
            if (null != storeData)
            {
                UILabel label = priceObj.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text = Global.UtilFunction.AddComaString(storeData.Price);
                }
            }
        }
    }

    void OnClick()
    {
		// An active StoreBuy overlay means a purchase is in flight, so the click is dropped and no
		// second request goes out.
		if( true == WaitNetworkMgr.Get.IsUse( "StoreBuy" ) ) 
		{
			return;
		}


		WaitNetworkMgr.Get.Show( "StoreBuy", false );

        string expirt = string.Empty;
        QDataMessage ageLimitText = null;


        // 구매 요청을 한다.
        PlayerInfo playerInfo = Global.PlayerInfo;
        REQ_BUY_ITEM req = new REQ_BUY_ITEM();
        req.accesstoken = Global.AccountInfo.AccessToken;
        req.userid = playerInfo.UserID;
        req.store_item = m_store_id.ToString();
        QDataStore item_data = QGameDataMgr.Get.FindStoreData(m_store_id);
        if (item_data != null)
        {
            QUseNetworkHelper.Get.SendBuyStoreItem(req);
        }
        else
        {
			// No request was sent, so no reply will hide the overlay; it is hidden here so later
			// clicks are not blocked.
			WaitNetworkMgr.Get.Hide( "StoreBuy" );
        }
    }
}
