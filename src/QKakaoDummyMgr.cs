/*
 * Stands in for a login service inside the scene: each Send method raises a matching event, and
 * Awake hooks a local handler to every event. Start raises the login event, whose handler runs
 * once per application through the static bInit. That handler sets a fixed token on the player and
 * then raises the local user event, while logging out loads LoginScene.
 */
using UnityEngine;

public class QKakaoDummyMgr : MonoBehaviour
{
    public static bool bInit = false;

    private static QKakaoDummyMgr m_instance = null;
    /// <summary>
    /// Returns the cached instance, else finds one in the scene, else creates a new GameObject
    /// carrying it.
    /// </summary>
    public static QKakaoDummyMgr Get
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = FindObjectOfType(typeof(QKakaoDummyMgr)) as QKakaoDummyMgr;
                if (null == m_instance)
                {
                    GameObject obj = new GameObject("QKakaoDummyMgr");
                    m_instance = obj.AddComponent(typeof(QKakaoDummyMgr)) as QKakaoDummyMgr;
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Raising an event with no handlers throws NullReferenceException, so these calls need Awake
    /// to have run first.
    /// </summary>
    public void SendLogin()
    {
        LoginEvent();
    }

    public void SendLocalUser()
    {
        LocalUserEvent();
    }

    public void SendLogOut()
    {
        LogOutEvent();
    }

    public void SendFriendInfo()
    {
        FriendInfoEvent();
    }

    public void SendFriendSendMessage()
    {
        FriendSendMessageEvent();
    }

    public void SendUnRegister()
    {
        UnRegisterEvent();
    }

    public delegate void LoginEventHandler();
    public event LoginEventHandler LoginEvent;

    public delegate void LocalUserEventHandler();
    public event LocalUserEventHandler LocalUserEvent;

    public delegate void LogOutEventHandler();
    public event LogOutEventHandler LogOutEvent;

    public delegate void FriendInfoEventHandler();
    public event FriendInfoEventHandler FriendInfoEvent;

    public delegate void FriendSendMessageHandler();
    public event FriendSendMessageHandler FriendSendMessageEvent;

    public delegate void UnRegisterEventHandler();
    public event UnRegisterEventHandler UnRegisterEvent;

    private void eventLogin()
    {
        if (bInit == true)
            return;

        bInit = true;

        Global.PlayerInfo.KakaoToken = "1";

        SendLocalUser();
    }

    private void eventLocalUser()
    {
    }

    private void eventLogOut()
    {
        //LoginScene으로 강제 이동이므로 화면 초기화 필요없다.
        Application.LoadLevel("LoginScene");
    }

    private void eventFriendInfo()
    {
    }

    private void eventFriendSendMessage()
    {
    }

    private void eventUnRegister()
    {
    }


    void Awake()
    {
        LoginEvent += eventLogin;
        LocalUserEvent += eventLocalUser;
        LogOutEvent += eventLogOut;
        FriendInfoEvent += eventFriendInfo;
        FriendSendMessageEvent += eventFriendSendMessage;
        UnRegisterEvent += eventUnRegister;
    }

    void Start()
    {
        SendLogin();
    }

    void Update()
    {

    }
}
