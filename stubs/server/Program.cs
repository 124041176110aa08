// Stand-in for the game server and the exchange-code server: console entry point.
// dotnet run --project stubs/server -- [--port 8080] [--data DIR] [--secret SECRET_KEY] [--des-key TRIPLE_DES_KEY]
// Listens on 127.0.0.1 only, until killed (Ctrl+C / SIGTERM). --port 0 picks a free port (printed).
using System;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080; string data = null, secret = null, desKey = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--secret": secret = args[i + 1]; break;
                    case "--des-key": desKey = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            using var server = new GameServer(port, data) { Log = Console.Out };
            if (secret != null) server.SecretKey = secret;
            if (desKey != null) server.TripleDesKey = desKey;
            server.Start();
            Console.WriteLine("server stand-in listening: SERVER_URL=" + server.BaseUrl + " EXCHANGE_URL=" + server.ExchangeUrl);
            Console.Out.Flush();
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            return 0;
        }
    }
}
