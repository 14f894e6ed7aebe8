// The host's LoginScene: the objects the login code finds by name or tag, with the scene's own components.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLogin()
    {
        Make("QGameDataLoder", null, typeof(QGameDataLoder), typeof(LoadReport));
        Make("QKakaoDummyMgr", null, typeof(QKakaoDummyMgr));
        Transform ui = Make("Camera", Make("UIRoot", null).transform, typeof(UICamera)).transform;

        GameObject common = Make("CommonPanel", ui);
        common.tag = "CommonPanel";
        CommonMessageBox box = MessageBox(common.transform).GetComponent<CommonMessageBox>();

        // Login button: pulsing highlight, spinner shown while the lobby loads, stored user ID label.
        var login = Make("LoginButton", ui, typeof(UIButton), typeof(BoxCollider), typeof(LoginSendEventHandler)).GetComponent<LoginSendEventHandler>();
        login.BtnTweener = Make("Highlight", login.transform, typeof(UISprite), typeof(AlphaTween)).GetComponent<AlphaTween>();
        login.m_spriteLoop = Make("SpriteLoop", login.transform, typeof(UISprite));
        login.m_SpriteLoading = Make("SpriteLoading", login.transform, typeof(UISprite));
        login.InputObj = Make("UserID", ui);
        Make("UILabel", login.InputObj.transform, typeof(UILabel));
        login.audioclip = new AudioClip { name = "LoginClick" };

        GameObject guest = Make("GuestButton", ui, typeof(UIButton), typeof(BoxCollider), typeof(GuestLoginEventHandler));
        guest.GetComponent<GuestLoginEventHandler>().sysMsg = box;
        Make("Label", guest.transform, typeof(UILabel), typeof(LoginGuestText));

        // Terms panel: each box's click toggles it, then reports the box to the panel; the exit asks to quit.
        GameObject terms = Make("TermsPanel", ui, typeof(TermsAndConditionsPanel));
        for (int i = 0; i < 2; i++)
        {
            GameObject cb = Make("Checkbox" + i, terms.transform, typeof(UICheckbox), typeof(BoxCollider), typeof(UIButtonMessage));
            cb.GetComponent<UICheckbox>().startsChecked = false;
            Message(cb, terms, "OnEventCheck");
            Make("FirstMark", cb.transform, typeof(UISprite));
        }
        Message(Make("ExitButton", terms.transform, typeof(UIButton), typeof(BoxCollider), typeof(UIButtonMessage)), terms, "OnEventClose");
        Make("Text", terms.transform, typeof(UILabel), typeof(TermsAndConditionsLabel)).GetComponent<TermsAndConditionsLabel>().textAsset =
            new TextAsset("Terms and conditions, and the privacy policy: tick both boxes to agree.") { name = "TermsAndConditions" };
        // Shown at the start, as the panel's own Open does.
        terms.GetComponent<TermsAndConditionsPanel>().Open();

        QuitDialog(ui, SceneType.eLoginScene);

        var loading = Make("UILoadingView", ui, typeof(BoxCollider), typeof(UILoadingView)).GetComponent<UILoadingView>();
        loading.LoadingSprite = new UISprite[3];
        for (int i = 0; i < 3; i++) loading.LoadingSprite[i] = Make("Loading" + i, loading.transform, typeof(UISprite)).GetComponent<UISprite>();
        loading.TipMessageLabel = Make("TipMessage", loading.transform, typeof(UILabel)).GetComponent<UILabel>();
        loading.TipMessageBackSprite = Make("TipBack", loading.transform, typeof(UISprite)).GetComponent<UISprite>();
    }

    /// <summary>The quit dialog (tag "ApplicationQuit"): its children are the dialog, hidden until Escape.</summary>
    static void QuitDialog(Transform parent, SceneType scene)
    {
        GameObject quit = Make("ApplicationQuit", parent, typeof(ApplicationQuit));
        quit.tag = "ApplicationQuit";
        var app = quit.GetComponent<ApplicationQuit>();
        app.m_SceneType = scene;
        app.msgEndGameBGText1 = Make("Message", quit.transform, typeof(UILabel));
        app.msgEndGameBtnText1 = Make("Label", Make("QuitButton", quit.transform, typeof(UIButton), typeof(BoxCollider), typeof(ApplicationQuitButtonEvent)).transform, typeof(UILabel));
        app.msgBtnCancle = Make("Label", Make("CancelButton", quit.transform, typeof(UIButton), typeof(BoxCollider), typeof(ApplicationQuitButtonEvent)).transform, typeof(UILabel));
    }

    static void Message(GameObject sender, GameObject target, string function)
    {
        var msg = sender.GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = function;
    }

    /// <summary>The tables and the profile load in this scene without a log line of their own: the host prints them.</summary>
    class LoadReport : MonoBehaviour
    {
        void Update()
        {
            int count = 0;
            foreach (GAME_DATA_TYPE t in System.Enum.GetValues(typeof(GAME_DATA_TYPE)))
                try { if (QGameDataMgr.Get.GetDataTable(t) != null) count++; } catch (System.NullReferenceException) { }
            Debug.Log("host: QGameDataLoder: " + count + " game data tables loaded; profile: Core " + Global.PlayerInfo.Core + ", Crystal " + Global.PlayerInfo.Crystal);
            enabled = false;
        }
    }
}
