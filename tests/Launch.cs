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

    public Launch(string prefs, string server = null, bool serverLog = false, bool localLog = false)
    {
        var options = new Options { PrefsPath = prefs, ServerUrl = server ?? "http://127.0.0.1:" + GameServer.Server.FreePort(), ServerLog = serverLog, LocalLog = localLog };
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
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public static GameObject Selected => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
}
