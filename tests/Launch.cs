using System;
using System.IO;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One launch of the start with its own saved data; no server unless a URL is given.</summary>
public sealed class Launch
{
    public readonly Session Session;
    readonly StringWriter output = new StringWriter();
    int read;

    public Launch(string prefs, string server = null, bool serverLog = false, bool localLog = false, bool console = true)
    {
        var options = new Options { PrefsPath = prefs, ServerUrl = server ?? "http://127.0.0.1:" + GameServer.Server.FreePort(), ServerLog = serverLog, LocalLog = localLog, Console = console };
        Session = new Session(options, output);
    }

    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    /// <summary>Runs input lines and returns what the start printed for them.</summary>
    public string Run(params string[] lines)
    {
        foreach (string line in lines) Session.Line(line);
        string all = output.ToString();
        string part = all.Substring(read);
        read = all.Length;
        return part;
    }

    public string Screen => string.Join("\n", Session.Screen().Keys);

    /// <summary>Repeats a line until that canvas shows (at most max times); returns all that was printed.</summary>
    public string RunUntil(string canvas, string line, int max = 60)
    {
        string printed = "";
        for (int i = 0; i < max && !Session.Screen().ContainsKey(canvas); i++) printed += Run(line);
        Assert.True(Session.Screen().ContainsKey(canvas), canvas + " never showed");
        return printed;
    }

    /// <summary>Starts a slot the way the stage select does, and waits for the boss to be in place.</summary>
    public static void StartSlot(Launch game, int slot)
    {
        UI.GetInstance().GameNo = slot.ToString("0000");
        UI.GetInstance().GameStart();
        game.Run("400");
    }

    /// <summary>Runs the action and returns what it wrote to standard error, where the game logs.</summary>
    public static string Logged(Action run)
    {
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { run(); }
        finally { Console.SetError(error); }
        return log.ToString();
    }

    public static Enemy Boss => GameObject.FindGameObjectsWithTag("Enemy")[0].GetComponent<Enemy>();
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public static GameObject Selected => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
}
