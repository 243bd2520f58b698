// Stand-in for the game server (see Server.cs): run as
//   GameServer --port N [--rules DIR] [--required-version V]
// It listens on 127.0.0.1:N until it is stopped (Ctrl+C).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = 0;
            var rules = Path.Combine(AppContext.BaseDirectory, "Resources", "Rules");
            var required = "0.0";
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--rules": rules = args[i + 1]; break;
                    case "--required-version": required = args[i + 1]; break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
                }
            }
            if (port <= 0)
            {
                Console.Error.WriteLine("Usage: GameServer --port N [--rules DIR] [--required-version V]");
                return 2;
            }

            var server = new Server(port, new RuleFiles(rules), required);
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.Url + " (rules from " + rules + ")");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
