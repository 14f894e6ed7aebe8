/*
 * Buy button for a grid of store slots. On click it takes the first checked UICheckbox under
 * ParentGrid, reads that slot's ItemShopBtn.Index and sends a purchase request, choosing the
 * period-item call or the plain call by the row's BaseQuantity. The checked box is kept in
 * CurrentCheckBox so that RecvFuncShop can find the same slot after a successful reply and raise
 * the matching bottom-menu purchase event. When nothing is checked, message 90 from the message
 * table is shown in the lobby message box.
 */
using UnityEngine;


public class ItemShopBuyBtn : MonoBehaviour
{
    private CommonMessageBox	MessageBox;
    /// <summary>
    /// Set only in OnClick; RecvFuncShop does nothing while it is null.
    /// </summary>
    private UICheckbox			CurrentCheckBox;

    public GameObject ParentGrid;

    // Use this for initialization
    void Start()
    {
        GameObject msgBox = Global.UtilFunction.GetChild_AtLobby("CommonMessageBox");
        if (null != msgBox)
        {
            MessageBox = msgBox.GetComponent<CommonMessageBox>();
        }

        GameObject child = Global.UtilFunction.GetChild(gameObject, "Label");
        if (null != child)
        {
            UILabel label = child.GetComponent<UILabel>();
            if (null != label)
            {
                QDataUIText pdata = QGameDataMgr.Get.FindUIText(eUIText.MSG_BtnBuy);
                if (pdata != null)
                {
                    label.text = pdata.Context;
                }
            }
        }

    }

    void OnClick()
    {
        // 아이템을 선택했는지 확인한다.
        UICheckbox[] itemCheckList = ParentGrid.GetComponentsInChildren<UICheckbox>();
        // Only the first checked box, in the order the component search returns them, is bought,
        // even if more than one is checked.
        foreach (UICheckbox checkBox in itemCheckList)
        {
            if (checkBox != null && checkBox.isChecked == true)
            {
                CurrentCheckBox = checkBox;
                BuyItem(CurrentCheckBox.gameObject);
                return;
            }
        }


        // 아이템을 선택하지 않았다.
        QDataMessage pdata = QGameDataMgr.Get.FindMessage(90);
        // With no message row or no message box found in Start, the empty selection passes
        // silently.
        if (pdata != null && MessageBox != null)
        {
            MessageBox.SendMsg(pdata.Context, CommonMessageBox.MessageType.Message_OK, null);
        }
        return;
    }

    void BuyItem(GameObject obj)
    {
        ItemShopBtn shopBtn = obj.GetComponent<ItemShopBtn>();
        // A checked object without ItemShopBtn logs an error and sends no request.
        if (shopBtn == null)
        {
            UnityEngine.Debug.LogError("BuyItem find index");
        }

        string expirt = string.Empty;
        QDataMessage ageLimitText = null;

        if (shopBtn != null)
        {
            PlayerInfo playerInfo = Global.PlayerInfo;
            // 구매 요청을 한다.
            REQ_BUY_ITEM req = new REQ_BUY_ITEM();
            req.accesstoken = Global.AccountInfo.AccessToken;
            req.userid = playerInfo.UserID;
            req.store_item = shopBtn.Index.ToString();

            QDataStore item_data = QGameDataMgr.Get.FindStoreData(shopBtn.Index);
            if(item_data != null) 
            {
				// The wait overlay is shown only when the store row exists, before the request,
				// so a reply that comes at once (offline) hides it.
				WaitNetworkMgr.Get.Show("StoreBuy", false);

                // A BaseQuantity above 1 goes to the period-item request, and 1 or less uses the
                // plain store request; both carry the same three fields.
                if(item_data.BaseQuantity > 1)
                {
                    QUseNetworkHelper.Get.SendBuyPeriodItem(req);
                }
                else
                {
                    QUseNetworkHelper.Get.SendBuyStoreItem(req);
                }

                Debug.Log("BuyItem::" + shopBtn.Index.ToString());
            }
        }
    }

    /// <summary>
    /// 상점에서 아이템을 구입했을때 후처리를 한다.
    /// </summary>
    void RecvFuncShop(bool isOk)
    {
        if (isOk == true && CurrentCheckBox != null)
        {
            ItemShopBtn shopBtn = CurrentCheckBox.GetComponent<ItemShopBtn>();
            QDataStore item_data = QGameDataMgr.Get.FindStoreData(shopBtn.Index);
            GameObject bottomMenuObj = GameObject.FindWithTag("UI_CommonBottomMenu");
            if (null != bottomMenuObj)
            {
                CommonBottomMenu menu = bottomMenuObj.GetComponent<CommonBottomMenu>();
                if (null != menu)
                {
                    // Price types other than Core and Crystal raise no event.
                    if (item_data.PriceType == BUY_TYPE.Core)
                    {
                        menu.OnClickEvent(CommonBottomMenu.EventType.Event_CoreBuy);
                    }
                    else if (item_data.PriceType == BUY_TYPE.Crystal)
                    {
                        menu.OnClickEvent(CommonBottomMenu.EventType.Event_CrystalBuy);
                    }
                }
            }
        }
    }
}
