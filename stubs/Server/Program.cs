// Stand-in for the tool's server and the listings site: command-line entry point.
// Usage: Server.exe [port (5080)] [site folder (site next to the exe / stubs/Server/site)] [data file (lists.json next to the exe)]
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: Server.exe [port] [site folder] [data file]");
                return 2;
            }
            var site = args.Length > 1 ? args[1] : null;
            var data = args.Length > 2 ? args[2] : null;

            var stop = new ManualResetEvent(false);
            using (var server = new StubServer(port, site, data))
            {
                server.Start();
                Console.WriteLine($"Stub server listening on {server.BaseUrl}");
                Console.WriteLine($"  site: {server.SiteFolder}");
                Console.WriteLine($"  data: {server.Store.DataFile}");
                Console.WriteLine("Press Enter or Ctrl+C to stop.");
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                // Enter stops it; no console input (stdin at end, e.g. /dev/null) keeps it running.
                new Thread(() =>
                {
                    try { if (Console.In.ReadLine() != null) stop.Set(); } catch { }
                }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
