/*
 * A shared popup found under the object tagged CommonPanel. SendMsg shows either the buttonless
 * box, which closes itself after MaxTime, or the button box, writes the message text and stores
 * the caller's callback. A CommonMessageBoxBtn click deactivates the popup and calls Receive,
 * which runs the callback and then clears it unless the callback installed a new one. Setting
 * MsgType and re-enabling the object both rerun ResetButtonPosition to show the matching buttons
 * and input field. init fills the child references and runs from Start or from the first method
 * that finds them still null.
 */
using UnityEngine;

public class CommonMessageBox : MonoBehaviour
{
    public enum MessageType
    {
        Message_NON = 0,    // 즉시 닫기.
        Message_OK,         // 확인
        Message_OK_NO,      // 확인, 취소
        Message_INPUT_OK_NO, // 아이디 확인
    }
    public delegate void OnDelegateEvenHandler(bool isOk);
    private OnDelegateEvenHandler DelegateFunc;

    /// <summary>
    /// Cached by Get; the scene is searched only while this is still null.
    /// </summary>
    static CommonMessageBox instance;

    // MessageType 내부에서 갱신한 시간.
    private float RunTime = 0.0f;

    private MessageType eMsgType;

    // MessageType 창이 사라지는 시간.
    public float MaxTime = 2.0f;
    
    public MessageType MsgType
    {
        get
        {
            return eMsgType;
        }
        set
        {
            eMsgType = value;
            // 위치 재조정.
            ResetButtonPosition();
        }
    }

    private GameObject MBOkButton;
    private GameObject MBCancelButton;
    private GameObject OkButton;
    private GameObject MBMessageBox;
    private GameObject EmptyMessageBox;
    public GameObject inputControl;
    public UILabel inputLabel;
    public UIInput input;

    public static CommonMessageBox Get
    {
        get
        {
            // Get returns null when no object tagged CommonPanel exists, and keeps searching on
            // later calls until one is found.
            if(null == instance)
            {
                GameObject controlObj = GameObject.FindWithTag("CommonPanel");
                if(null != controlObj)
                {
                    GameObject child = Global.UtilFunction.GetChild(controlObj, "CommonMessageBox");
                    instance = child.GetComponent<CommonMessageBox>();
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void init()
    {
        // Each FindChild name must match the hierarchy exactly; a missing child makes the
        // .gameObject access throw.
        MBMessageBox = gameObject.transform.FindChild("MBMessageBox").gameObject;
        EmptyMessageBox = gameObject.transform.FindChild("EmptyMessageBox").gameObject;

        MBOkButton = MBMessageBox.transform.FindChild("MBOkButton").gameObject;
        MBCancelButton = MBMessageBox.transform.FindChild("MBCancleButton").gameObject;
        OkButton = MBMessageBox.transform.FindChild("OkButton").gameObject;

        inputControl = Global.UtilFunction.GetChild(this.gameObject, "Input");
        input = inputControl.GetComponent<UIInput>();
        inputLabel = inputControl.GetComponentInChildren<UILabel>();
    }

    void Start()
    {
        init();   
    }

    // Update is called once per frame
    void Update()
    {
        // Only the buttonless box closes by timer; button boxes stay until a button is clicked.
        if (eMsgType != MessageType.Message_NON)
        {
            return;
        }

        // A MaxTime of 0 disables the auto-close.
        if (0 == MaxTime)
        {
            return;
        }

        // RunTime is set in OnEnable, so the timer restarts each activation; enabled at Time.time
        // 10 with MaxTime 2, the box hides on the first frame after 12.
        if (Time.time - RunTime > MaxTime)
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    /// <summary>
    /// The inner call sets z to -1030, so SetLocalPosition here must come after it for fZLocalPos
    /// to take effect.
    /// </summary>
    public void SendMsg(eMessage msgID, float fZLocalPos = -1030.0f,
                        MessageType msgType = MessageType.Message_NON, System.Action<bool> ReceiveFun = null)
    {
        QDataMessage msgData = QGameDataMgr.Get.FindMessage((int)msgID);
        if (null == msgData)
        {
            Debug.Log("not find QDataMessage " + msgID);
            return;
        }


        SendMsg(msgData.Context, msgType, ReceiveFun);
        SetLocalPosition(fZLocalPos);
    }

    /// <summary>
    /// Same lookup as above but keeps the default depth of -1030.
    /// </summary>
    public void SendMsg(eMessage msgID, MessageType msgType = MessageType.Message_NON, System.Action<bool> ReceiveFun = null)
    {
        QDataMessage msgData = QGameDataMgr.Get.FindMessage((int)msgID);
        if (null == msgData)
        {
            Debug.Log("not find QDataMessage " + msgID);
            return;
        }

        SendMsg(msgData.Context, msgType, ReceiveFun);
        SetLocalPosition(-1030.0f);
    }

    public void SendMsg(string msg, MessageType msgType = MessageType.Message_NON,
                        System.Action<bool> ReceiveFun = null)
    {
        Debug.Log("SendMsg");
        // A null EmptyMessageBox means init has not run yet, as when SendMsg is called before
        // Start.
        if (null == EmptyMessageBox)
        {
            init();
        }

        // Activating runs OnEnable, which restarts the close timer but applies the previous type's
        // buttons; the MsgType assignment below corrects them.
        NGUITools.SetActive(this.gameObject, true);

        GameObject msgBox = null;
        GameObject other = null;
        switch (msgType)
        {
            case MessageType.Message_NON:
                msgBox = EmptyMessageBox;
                other = MBMessageBox;
                break;
            case MessageType.Message_OK:
            case MessageType.Message_OK_NO:
            case MessageType.Message_INPUT_OK_NO:
                msgBox = MBMessageBox;
                other = EmptyMessageBox;
                break;
        }

        NGUITools.SetActive(other, false);
        NGUITools.SetActive(msgBox, true);

        // Going through the property reruns ResetButtonPosition with the new type.
        MsgType = msgType;

        UILabel label = msgBox.transform.FindChild("Message").GetComponent<UILabel>();
        label.text = msg;

        // Each message replaces any earlier callback; a null callback clears it.
        DelegateFunc = null;
        if (null != ReceiveFun)
        {
            DelegateFunc = new OnDelegateEvenHandler(ReceiveFun);
        }

        SetLocalPosition(-1030.0f);
    }

    // 확인/ 취소 버튼시 값이 돌아옴.
    public void Receive(bool isOk)
    {
        // The snapshot lets a callback open a follow-up dialog: if it calls SendMsg and installs a
        // new callback, the comparison below keeps that one instead of clearing it.
        OnDelegateEvenHandler temp = DelegateFunc;
        if (null != DelegateFunc)
        {
            DelegateFunc(isOk);
        }

        if (temp == DelegateFunc) DelegateFunc = null;
    }

    /// <summary>
    /// Message_NON returns early and leaves the button states as they were, since the buttonless
    /// box is the one shown then. OK shows only OkButton, OK_NO shows MBOkButton with
    /// MBCancelButton, and INPUT_OK_NO also shows the input field.
    /// </summary>
    void ResetButtonPosition()
    {
        // 아무것도 없음. 이건 모르겠다.
        if (MessageType.Message_NON == MsgType)
        {
            return;
        }

        bool   bCancelStatus = false;
        bool   bOckStatus = false;
        bool   btype = false;

        switch (eMsgType)
        {
            case MessageType.Message_OK:
                bOckStatus = true;
                break;
            case MessageType.Message_OK_NO:
                bCancelStatus = true;
                break;
            case MessageType.Message_INPUT_OK_NO:
                bCancelStatus = true;
                btype = true;
                break;
            default:
                break;
        }

        if (null != MBOkButton)
        {
            // MBOkButton follows bCancelStatus, so it appears only in the two-button layouts,
            // paired with cancel.
            NGUITools.SetActive(MBOkButton, bCancelStatus);
        }
        if (null != MBCancelButton)
        {
            NGUITools.SetActive(MBCancelButton, bCancelStatus);
        }

        if (null != inputControl)
        {
            NGUITools.SetActive(inputControl, btype);
        }

        if (null != OkButton)
        {
            NGUITools.SetActive(OkButton, bOckStatus);
        }
    }

    void OnEnable()
    {
        // MessageType이 변경되는 시간 갱신.
        RunTime = Time.time;

        // 버튼 위지 갱신.
        ResetButtonPosition();
    }

    /// <summary>
    /// These input accessors call init themselves, so they work even before Start has run.
    /// </summary>
    public void SetInputString(string str)
    {
        if (null == inputLabel)
        {
            init();
        }

        inputLabel.text = str;
    }

    public string GetInputString()
    {
        if ( null == inputLabel )
        {
            init();
        }

        return inputLabel.text;
    }

    public void SetInputMaxChar(int num)
    {
        if (null == input)
        {
            init();
        }

        input.maxChars = num;
    }

    /// <summary>
    /// Only z changes; x and y stay where the layout put them.
    /// </summary>
    public void SetLocalPosition(float fZ)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, fZ);
    }
}
