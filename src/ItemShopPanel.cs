/*
 * Shop panel shell: Start sets the title label from the UI text table, and OnEventClick closes the
 * panel when the sender is named Close_Button.
 */
using UnityEngine;


public class ItemShopPanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameObject title = Global.UtilFunction.GetChild(gameObject, "Label - title");
        if (null != title)
        {
            UILabel label = title.GetComponent<UILabel>();
            if (null != label)
            {
                QDataUIText pdata = QGameDataMgr.Get.FindUIText(eUIText.MSG_CashStation2);
                if (pdata != null)
                {
                    label.text = pdata.Context;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEventClick(GameObject sendObj)
    {
        // Dispatch is by the sender's object name, and any other name is ignored.
        switch (sendObj.name)
        {
            // 닫기 버튼
            case "Close_Button":
                ClosePanel();
                break;
        }
    }

    // 패널을 닫는다.
    void ClosePanel()
    {
        // Deactivates the whole panel object rather than destroying it.
        NGUITools.SetActive(this.gameObject, false);
    }
}
