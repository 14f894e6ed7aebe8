// The start: loads build index 0 and runs the game's frames at a fixed step, printing the engine log.
// Input comes as typed lines, one command each:
//   click <path>   a click on the object at that path (e.g. "click UIRoot/Camera/LoginButton")
//   drag <path> <dx> <dy>          a UI drag on that object: press, moves adding up to (dx, dy), release
//   touch <x0> <y0> <x1> <y1>      a finger on the screen at (x0, y0) moved to (x1, y1), then lifted
//   key <KeyCode>  a key pressed during the next frame and released in the one after (e.g. "key Escape")
//   frames <n>     run n frames;  wait <seconds>  run frames for that much real time (paused or not)
//   scene          print the loaded scene;  tree [path]  print the objects (under path), where they are, their texts
// In a path, "Name#N" is the Nth of the same-named objects there (as tree numbers them from #2).
// When the input ends, it runs the frames asked for with --frames (default 120) and quits.
using System;
using System.Collections.Generic;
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

    /// <summary>Runs one typed command line.</summary>
    public static void Command(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                GameObject target = Find(arg);
                if (target == null) { Console.WriteLine("host: no active object at '" + arg + "'"); return; }
                Click(target);
                Engine.Step();
                break;
            case "drag":
                int space = arg.LastIndexOf(' '), space2 = space > 0 ? arg.LastIndexOf(' ', space - 1) : -1;
                GameObject dragged = space2 > 0 ? Find(arg.Substring(0, space2)) : null;
                if (dragged == null) { Console.WriteLine("host: drag <path> <dx> <dy>: no active object at '" + arg + "'"); return; }
                Drag(dragged, new Vector2(Number(arg.Substring(space2 + 1, space - space2 - 1)), Number(arg.Substring(space + 1))));
                break;
            case "touch":
                float[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
                if (p.Length != 4) { Console.WriteLine("host: touch <x0> <y0> <x1> <y1>"); return; }
                Touch(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]));
                break;
            case "key":
                Input.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.Step();
                Input.KeysDown.Clear();
                Engine.Step();   // released in the next frame, where what the key showed starts
                break;
            case "frames": Engine.Run(int.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "wait": Wait(Number(arg)); break;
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

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Runs frames for that much real time, a frame step apart on the clock: a paused game (time scale 0) goes
    /// on being shown, and replies over the network arrive as they would.</summary>
    public static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start < seconds)
        {
            Engine.Step();
            int ahead = (int)((Time.realtimeSinceStartup - start) * 1000f - clock.ElapsedMilliseconds);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
    }

    const int MoveFrames = 5;

    /// <summary>A drag as the UI kit delivers it to the pressed object: OnPress(true), OnDrag with the delta in a few
    /// moves, a frame apart, then OnPress(false); the pointer (Input.mousePosition) moves with it. A dragged touch ends
    /// without a click.</summary>
    public static void Drag(GameObject target, Vector2 delta)
    {
        Vector2 move = delta * (1f / MoveFrames);
        UICamera.Notify(target, "OnPress", true);
        Engine.Step();
        for (int i = 0; i < MoveFrames; i++)
        {
            Input.mousePosition += (Vector3)move;
            UICamera.Notify(target, "OnDrag", move);
            Engine.Step();
        }
        UICamera.Notify(target, "OnPress", false);
        UICamera.currentTouch = null;
        Engine.Step();
    }

    /// <summary>A finger on the screen: it touches down at from (phase Began), moves to to over a few frames, then lifts
    /// (phase Ended, then no touch). The pointer (Input.mousePosition) follows the finger, as the engine has it.</summary>
    public static void Touch(Vector2 from, Vector2 to)
    {
        Input.mousePosition = from;
        Input.Touches.Add(new UnityEngine.Touch { fingerId = 1, position = from, phase = TouchPhase.Began });
        Engine.Step();
        for (int i = 1; i <= MoveFrames; i++)
        {
            Input.mousePosition = from + (to - from) * ((float)i / MoveFrames);
            Input.Touches[0] = new UnityEngine.Touch { fingerId = 1, position = Input.mousePosition, phase = TouchPhase.Moved };
            Engine.Step();
        }
        Input.Touches[0] = new UnityEngine.Touch { fingerId = 1, position = to, phase = TouchPhase.Ended };
        Engine.Step();
        Input.Touches.Clear();
        Engine.Step();
    }

    /// <summary>The active object at a path; a segment "Name#N" is the Nth object of that name among its siblings, active
    /// or not (among the active roots, for the first segment).</summary>
    static GameObject Find(string path)
    {
        int mark = path.LastIndexOf('#');
        if (mark < 0) return GameObject.Find(path);
        int start = path.LastIndexOf('/', mark), end = path.IndexOf('/', mark);
        if (end < 0) end = path.Length;
        string name = path.Substring(start + 1, mark - start - 1);
        var siblings = start < 0 ? Roots()
            : Find(path.Substring(0, start))?.transform.Cast<Transform>() ?? Enumerable.Empty<Transform>();
        int.TryParse(path.Substring(mark + 1, end - mark - 1), out int n);
        Transform found = n > 0 ? siblings.Where(t => t.name == name).Skip(n - 1).FirstOrDefault() : null;
        if (found != null && end < path.Length) found = found.Find(path.Substring(end + 1));
        return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
    }

    // "#N" after the Nth (from the second on) of same-named siblings, as Find reads it.
    static string Ordinal(Transform t)
    {
        var siblings = t.parent == null ? Roots() : t.parent.Cast<Transform>();
        int n = siblings.TakeWhile(s => s != t).Count(s => s.name == t.name) + 1;
        return n > 1 ? "#" + n : "";
    }

    // The scene's top-level objects.
    static IEnumerable<Transform> Roots() => UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);

    static void Tree(string path)
    {
        var roots = path.Length == 0
            ? Roots()
            : new[] { Find(path)?.transform }.Where(t => t != null);
        foreach (Transform t in roots) Print(t, 0);
    }

    static void Print(Transform t, int depth)
    {
        string comps = string.Join(", ", t.gameObject.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
        Vector3 at = t.position;
        string text = t.GetComponent<UILabel>()?.text ?? t.GetComponent<tk2dTextMesh>()?.text;
        Console.WriteLine(new string(' ', depth * 2) + t.name + Ordinal(t) + (t.gameObject.activeSelf ? "" : " (inactive)") + (comps.Length > 0 ? " [" + comps + "]" : "")
            + string.Format(CultureInfo.InvariantCulture, " @{0:0},{1:0},{2:0}", at.x, at.y, at.z) + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""));
        foreach (Transform c in t) Print(c, depth + 1);
    }
}
