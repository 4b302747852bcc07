// Game server stand-in: the game's HTTP server on 127.0.0.1. It answers the title notice
// (.../SQL_Select_lbt_info) with the text it was given, and appends each score post
// (.../ServerScorePost) and log post (.../output_log) to the store file as one JSON line,
// {"kind":...,"fields":{...}}. Paths are matched by their last segment; any other path gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server : IDisposable
    {
        public const string NoticePath = "SQL_Select_lbt_info";
        public const string ScorePath = "ServerScorePost";
        public const string LogPath = "output_log";

        static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly int port;
        readonly string notice;
        readonly string storePath;
        readonly object storeLock = new object();
        HttpListener listener;

        public Server(int port, string notice, string storePath)
        {
            this.port = port;
            this.notice = notice ?? "";
            this.storePath = storePath;
        }

        public string BaseUrl => "http://127.0.0.1:" + port + "/";

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            HttpListener running = listener;
            listener = null;
            if (running != null) running.Close();
        }

        public void Dispose() => Stop();

        async Task Serve()
        {
            HttpListener running = listener;
            while (running != null && running.IsListening)
            {
                HttpListenerContext context;
                try { context = await running.GetContextAsync(); }
                catch (Exception) { return; } // closed by Stop
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string last = path.Substring(path.LastIndexOf('/') + 1);
            int status = 200;
            string reply;
            if (last != NoticePath && last != ScorePath && last != LogPath) { status = 404; reply = "not found"; }
            else if (request.HttpMethod != "POST") { status = 405; reply = "POST only"; }
            else
            {
                Dictionary<string, string> fields = ReadForm(request);
                if (last == NoticePath) reply = notice;
                else
                {
                    Store(last == ScorePath ? "score" : "log", fields);
                    reply = last == ScorePath ? "score stored" : "log stored";
                }
            }
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception) { } // the client went away
        }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = Decode(eq < 0 ? pair : pair.Substring(0, eq));
                fields[key] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
            }
            return fields;
        }

        static string Decode(string part) => Uri.UnescapeDataString(part.Replace('+', ' '));

        void Store(string kind, Dictionary<string, string> fields)
        {
            string line = JsonSerializer.Serialize(new { kind, fields }, json);
            lock (storeLock) File.AppendAllText(storePath, line + "\n", new UTF8Encoding(false));
        }
    }
}
