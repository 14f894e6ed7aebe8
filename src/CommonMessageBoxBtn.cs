/*
 * A button inside the message box. On Start it labels itself from the UI text table and, if no
 * parentControl was set, uses its transform parent. On click it hides that parent and passes IsOk
 * to the parent's CommonMessageBox through Receive. A background button closes only the buttonless
 * box.
 */
using UnityEngine;

public class CommonMessageBoxBtn : MonoBehaviour
{
    public bool IsBackGround;   // 배경 와 동일하게 사라지는 판단.
    public bool IsOk;   // 확인/취소 이벤트를 판단.
    public eUIText TextType;    // 출력 UI Text Type.
    public GameObject parentControl;    // 부모 제어 객체.

    // Use this for initialization
    void Start()
    {
        if (null == this.parentControl)
        {
            this.parentControl = this.gameObject.transform.parent.gameObject;
        }

        UILabel label = this.gameObject.GetComponentInChildren<UILabel>();
        if (null != label)
        {
            label.text = QGameDataMgr.Get.FindUIText(TextType).Context;
        }
    }
    
    void OnClick()
    {
        if (this.parentControl != null)
        {
            CommonMessageBox messageBox = this.parentControl.GetComponent<CommonMessageBox>();

            if (null == messageBox)
            {
                return;
            }

            // A background click is ignored whenever the box has buttons, so those dialogs need an
            // explicit OK or cancel.
            if (true == IsBackGround &&
                CommonMessageBox.MessageType.Message_NON != messageBox.MsgType)
            {
                return;
            }

            // The box is hidden before Receive, so a callback that calls SendMsg shows it again
            // rather than having it hidden afterwards.
            NGUITools.SetActive(this.parentControl, false);

            if (messageBox != null)
            {
                messageBox.Receive(this.IsOk);
            }
        }
    }
}
