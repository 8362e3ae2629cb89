// Stand-in for the tool's server and the listings site: command-line entry point.
// Usage: Server.exe [port (5080)] [site folder (site next to the exe)] [lists file (lists.json next to the exe)]
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var here = AppDomain.CurrentDomain.BaseDirectory;
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var site = args.Length > 1 ? args[1] : Path.Combine(here, "site");
            var data = args.Length > 2 ? args[2] : Path.Combine(here, "lists.json");
            using (var server = new StubServer(port, site, data))
            {
                server.Start();
                Console.WriteLine($"Stub server on {server.BaseUrl}, site {server.SiteFolder}, lists {data}");
                new ManualResetEvent(false).WaitOne();
            }
        }
    }
}
