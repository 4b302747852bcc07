// The start: does the host's part that Unity's player does. It builds the scene in code, runs
// frames with the keys read from standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>The start's settings, from its command line (and GAME_SERVER_URL).</summary>
    public class Options
    {
        public string PrefsPath = "playerprefs.txt";
        public string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080";
        public bool Console = true, LocalLog, ServerLog, InputCheck;
        public int Seed = 1;

        public static Options Parse(string[] args)
        {
            var o = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--prefs": o.PrefsPath = args[++i]; break;
                    case "--server": o.ServerUrl = args[++i]; break;
                    case "--seed": o.Seed = int.Parse(args[++i]); break;
                    case "--no-console": o.Console = false; break;
                    case "--local-log": o.LocalLog = true; break;
                    case "--server-log": o.ServerLog = true; break;
                    case "--input-check": o.InputCheck = true; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return o;
        }
    }

    /// <summary>One launch of the game: the scene, its frames, and what the screen shows after each input line.</summary>
    public class Session
    {
        readonly TextWriter output;
        Dictionary<string, string> shown = new Dictionary<string, string>();
        GameObject selected;
        public bool Ended { get; private set; }

        public Session(Options options, TextWriter output)
        {
            this.output = output;
            Engine.Reset();
            Application.Output = output;
            PlayerPrefs.FilePath = options.PrefsPath;
            UnityEngine.Random.InitState(options.Seed);
            Scene.Build(options);
            Engine.Boot();
            RunFrames(1);
            Print();
        }

        /// <summary>"FRAMES [KEY ...]" holds the keys for that many frames; "TYPE text" types into the focused field.</summary>
        public void Line(string line)
        {
            if (Ended) return;
            string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            if (parts[0] == "TYPE")
            {
                Input.Type(line.Trim().Substring(4).TrimStart());
                Input.SetKeys();
                RunFrames(1);
            }
            else
            {
                if (!int.TryParse(parts[0], out int frames)) { System.Console.Error.WriteLine("bad line: " + line); return; }
                var keys = new List<KeyCode>();
                foreach (string k in parts.Skip(1))
                {
                    if (Enum.TryParse(k, out KeyCode code)) keys.Add(code);
                    else { System.Console.Error.WriteLine("unknown key: " + k); return; }
                }
                Input.SetKeys(keys.ToArray());
                RunFrames(frames);
                Input.SetKeys();
            }
            Print();
        }

        public void Run(TextReader input)
        {
            string line;
            while (!Ended && (line = input.ReadLine()) != null) Line(line);
            End();
        }

        /// <summary>The game quits: OnApplicationQuit runs and PlayerPrefs are written.</summary>
        public void End()
        {
            if (Ended) return;
            Ended = true;
            Engine.Quit();
            output.WriteLine("[quit]");
        }

        void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
                if (Engine.QuitRequested) { End(); return; }
            }
        }

        /// <summary>Prints each active canvas whose texts changed since the last print, and the selection.</summary>
        void Print()
        {
            var now = Screen();
            foreach (var kv in now)
                if (!shown.TryGetValue(kv.Key, out string before) || before != kv.Value)
                    output.Write("== " + kv.Key + "\n" + kv.Value);
            foreach (string gone in shown.Keys.Where(k => !now.ContainsKey(k)))
                output.WriteLine("-- " + gone);
            shown = now;
            GameObject sel = UnityEngine.EventSystems.EventSystem.current?.currentSelectedGameObject;
            if (sel != selected && sel != null && sel.activeInHierarchy) output.WriteLine("[selected] " + sel.name);
            selected = sel;
            output.Flush();
        }

        /// <summary>Half the width of the screen (1280 x 720, centred): a text further out is off screen.</summary>
        const float HalfWidth = 640f;

        /// <summary>Every active root canvas that shows text, and the text of every active Text on screen under it.</summary>
        public static Dictionary<string, string> Screen()
        {
            var screen = new Dictionary<string, string>();
            foreach (Canvas c in Scene.Roots().Select(r => r.GetComponent<Canvas>()).Where(c => c != null && c.gameObject.activeInHierarchy))
            {
                var sb = new StringBuilder();
                foreach (Text t in c.GetComponentsInChildren<Text>())
                    if (t.enabled && t.text != "" && Math.Abs(t.transform.position.x) <= HalfWidth) sb.Append("  ").Append(t.name).Append(": ").Append(t.text.Replace("\r\n", " | ").Replace("\n", " | ")).Append('\n');
                if (sb.Length > 0) screen[c.name] = sb.ToString();
            }
            return screen;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            System.Console.OutputEncoding = Encoding.UTF8;
            var session = new Session(Options.Parse(args), System.Console.Out);
            session.Run(System.Console.In);
            return 0;
        }
    }
}
