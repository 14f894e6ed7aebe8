// The start: loads build index 0 and runs the game's frames at a fixed step, printing the engine log.
// Input comes as typed lines, one command each:
//   click <path>   a click on the object at that path (e.g. "click UIRoot/Camera/LoginButton")
//   key <KeyCode>  a key pressed during the next frame (e.g. "key Escape")
//   frames <n>     run n frames;  wait <seconds>  run that much game time
//   scene          print the loaded scene;  tree [path]  print the objects (under path)
// When the input ends, it runs the frames asked for with --frames (default 120) and quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 120;
        for (int i = 0; i < args.Length - 1; i++)
            if (args[i] == "--frames") frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture);

        Engine.LogMessage += (type, text) => Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
        Scenes.Install();
        Engine.LoadScene(Engine.BuildScenes[0]);

        string line;
        while ((line = Console.ReadLine()) != null && !Application.isQuitRequested)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Command(line);
        }
        for (int i = 0; i < frames && !Application.isQuitRequested; i++) Engine.Step();
        Engine.Quit();
        Console.WriteLine("host: stopped in scene '" + Application.loadedLevelName + "' after " + Time.frameCount + " frames");
        return 0;
    }

    static void Command(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                GameObject target = GameObject.Find(arg);
                if (target == null) { Console.WriteLine("host: no active object at '" + arg + "'"); return; }
                Click(target);
                Engine.Step();
                break;
            case "key":
                Input.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.Step();
                Input.KeysDown.Clear();
                break;
            case "frames": Engine.Run(int.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "wait": Engine.RunFor(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "scene": Console.WriteLine("scene: " + Application.loadedLevelName); break;
            case "tree": Tree(arg); break;
            default: Console.WriteLine("host: unknown command '" + parts[0] + "'"); break;
        }
    }

    /// <summary>A click as the UI kit delivers it: OnClick to the object's scripts.</summary>
    public static void Click(GameObject target)
    {
        UICamera.Notify(target, "OnClick", null);
    }

    static void Tree(string path)
    {
        var roots = path.Length == 0
            ? UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
            : new[] { GameObject.Find(path)?.transform }.Where(t => t != null);
        foreach (Transform t in roots) Print(t, 0);
    }

    static void Print(Transform t, int depth)
    {
        string comps = string.Join(", ", t.gameObject.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
        Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + (comps.Length > 0 ? " [" + comps + "]" : ""));
        foreach (Transform c in t) Print(c, depth + 1);
    }
}
