// Game server stand-in: the console start. Runs the stand-in for the game's server until killed:
//   dotnet run --project stubs/GameServer -- --port 8080 --notice "text" --store server-data.jsonl
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string notice = "";
            string store = "server-data.jsonl";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--notice": notice = args[i + 1]; break;
                    case "--store": store = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (args.Length % 2 != 0) { Console.Error.WriteLine("option without a value: " + args[args.Length - 1]); return 2; }

            using (Server server = new Server(port, notice, store))
            using (ManualResetEventSlim stop = new ManualResetEventSlim())
            {
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                server.Start();
                Console.WriteLine("game server stand-in on " + server.BaseUrl + ", storing to " + store + " (Ctrl+C stops)");
                stop.Wait();
            }
            return 0;
        }
    }
}
