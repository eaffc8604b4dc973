// Runs the OGServer stand-in (OGServer.cs) on its own, beside the host:
//   dotnet run --project stubs/OGServer -- --port 5080 --config config.xml --codes codes.txt --data /tmp/ogserver
//   OGSERVER_URL=http://127.0.0.1:5080/api/v4 dotnet run --project host -- 10
// --config [KEY=]FILE  serve FILE for /config key KEY (default cc_trick, the RemoteConfig XML);
//                      repeatable, e.g. --config cross_sell=cross_sell.xml
// --codes FILE         promotion codes, one a line: CODE REWARD_QUANTITY REWARD_CURRENCY EXPIRY MAX [SKU] [disabled]
// --data DIR           keep redemptions, feedback and cloud data in DIR/state.json; serve DIR/files/*
// --port N             default 5080; 0 picks a free port
using System;
using System.Threading;

namespace OGServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 5080;
            string data = null;
            var todo = new System.Collections.Generic.List<Action<OGServer>>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string v = i + 1 < args.Length ? args[i + 1] : null;
                if (v == null) { Console.Error.WriteLine("missing value for " + a); return 2; }
                i++;
                switch (a)
                {
                    case "--port": port = int.Parse(v); break;
                    case "--data": data = v; break;
                    case "--codes": todo.Add(s => s.AddCodes(PromoCode.ReadFile(v))); break;
                    case "--config":
                        int eq = v.IndexOf('=');
                        string key = eq > 0 ? v.Substring(0, eq) : "cc_trick", file = eq > 0 ? v.Substring(eq + 1) : v;
                        todo.Add(s => s.SetConfigFile(key, file));
                        break;
                    default: Console.Error.WriteLine("unknown argument " + a); return 2;
                }
            }
            var server = new OGServer(data);
            foreach (var t in todo) t(server);
            server.Log = line => Console.WriteLine("[OGServer] " + line);
            server.Start(port);
            Console.WriteLine("OGServer stand-in listening; point the game at it with OGSERVER_URL=" + server.ApiUrl);
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (o, e) => done.Set();
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
