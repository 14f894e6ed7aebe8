// Shared set-up: the engine's state is static, so tests run one at a time, each from a reset engine
// with its own save folder and the host's scenes installed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly Action<LogType, string> m_logger;
    readonly string m_dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = m_dataDir;
        Scenes.Install();
        m_logger = (type, text) => Log.Add(type + ": " + text);
        Engine.LogMessage += m_logger;
    }

    public virtual void Dispose()
    {
        Engine.LogMessage -= m_logger;
        Engine.Reset();
        if (Directory.Exists(m_dataDir)) Directory.Delete(m_dataDir, true);
    }

    /// <summary>Runs one typed host command; returns what it printed.</summary>
    protected static string Typed(string line)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Program.Command(line); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>Runs frames until the condition holds, waiting in real time (for replies over HTTP).</summary>
    protected static bool RunUntilReal(Func<bool> condition, double seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Engine.Step();
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }

    /// <summary>Runs frames until the condition holds (at most the given game seconds).</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 10f)
    {
        float end = Time.time + seconds;
        while (!condition())
        {
            if (Time.time > end) return false;
            Engine.Step();
        }
        return true;
    }
}
