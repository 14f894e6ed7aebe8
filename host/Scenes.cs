// The host's part of the engine: builds each scene the code loads, with the objects the code finds
// there by name or tag and the scene's own components, each on an object named as the code expects.
// No scene file and no layout beyond what the code looks up.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Build order: index 0 is the logo scene, which loads index 1.</summary>
    public static readonly string[] BuildOrder = { "LogoScene", "LoginScene", "RenewalLobbyScene", "MainGameScene", "TutorialGameScene" };

    static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>
    {
        { "LogoScene", BuildLogo },
        { "LoginScene", BuildLogin },
        { "RenewalLobbyScene", BuildLobby },
        { "MainGameScene", BuildMainGame },
    };

    /// <summary>Joins the host to the engine: the build list and the scene builder.</summary>
    public static void Install()
    {
        Engine.BuildScenes.Clear();
        Engine.BuildScenes.AddRange(BuildOrder);
        Engine.SceneBuilder = Build;
    }

    static void Build(string name)
    {
        Action builder;
        if (s_builders.TryGetValue(name, out builder)) builder();
    }

    static GameObject s_prefabs;
    /// <summary>The loaded scene's inactive root for prefab templates, made once per scene.</summary>
    public static Transform Prefabs()
    {
        if (s_prefabs == null)
        {
            s_prefabs = Make("Prefabs", null);
            s_prefabs.SetActive(false);
        }
        return s_prefabs.transform;
    }

    /// <summary>Creates an object under a parent (or at the root) with the given components.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The shared message box under the "CommonPanel" object, with the children it finds by name. The box is
    /// there at the start (found by its tag), its panels hidden until a message is sent; their buttons (and the empty
    /// box's background) close it and report OK or cancel.</summary>
    public static GameObject MessageBox(Transform parent)
    {
        GameObject box = Make("CommonMessageBox", parent, typeof(CommonMessageBox));
        box.tag = "CommonMessageBox";
        foreach (string name in new[] { "MBMessageBox", "EmptyMessageBox" })
        {
            Transform panel = Make(name, box.transform).transform;
            Make("Message", panel, typeof(UILabel));
            string[] buttons = name == "MBMessageBox" ? new[] { "MBOkButton", "MBCancleButton", "OkButton" } : new[] { "BackGround" };
            foreach (string button in buttons)
            {
                var answer = Make(button, panel, typeof(UIButton), typeof(BoxCollider), typeof(CommonMessageBoxBtn)).GetComponent<CommonMessageBoxBtn>();
                answer.parentControl = box;
                answer.IsOk = button != "MBCancleButton" && button != "BackGround";
                answer.IsBackGround = button == "BackGround";
            }
        }
        Make("Label", Make("Input", box.transform, typeof(UIInput)).transform, typeof(UILabel));
        foreach (Transform part in box.transform) part.gameObject.SetActive(false);
        return box;
    }

    // Scene 0: the logo splash, two child logos shown in turn.
    static void BuildLogo()
    {
        GameObject logo = Make("LogoFadeOut", null, typeof(LogoFadeOut));
        Make("Logo0", logo.transform);
        Make("Logo1", logo.transform);
        logo.GetComponent<LogoFadeOut>().audioClip = new AudioClip { name = "LogoSound" };
    }
}
