using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Axs;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The host's menu object, as a test gives it to the window: records the calls.</summary>
    public class TestMenu
    {
        public readonly List<string> Calls = new List<string>();
        public void CheckAccount(Account account, string count) => Calls.Add($"CheckAccount {account.Code} {count}");
        public void CallMethod(Account account, string count) => Calls.Add($"CallMethod {account.Code} {count}");
        public void RedirectToLogin() => Calls.Add("RedirectToLogin");
    }

    /// <summary>The stand-in server on a free port, with its own lists file and site folder; App.Url points at it.</summary>
    public sealed class TestServer : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "obsalin-test-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        private readonly string _site;
        public Server.StubServer Server { get; private set; }

        public TestServer(string siteFolder = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(Folder);
            _site = siteFolder ?? SiteFolder;
            Restart();
            App.Url = $"http://127.0.0.1:{Port}/api";
            App.PathSessions = Path.Combine(Folder, "sessions") + Path.DirectorySeparatorChar;
        }

        public static string SiteFolder => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Server/site"));

        /// <summary>Stops the server (if running) and starts it again on the same port and lists file.</summary>
        public void Restart()
        {
            Server?.Dispose();
            Server = new Server.StubServer(Port, _site, Path.Combine(Folder, "lists.json"));
            Server.Start();
        }

        public void Dispose() => Server.Dispose();
    }

    public static class Ui
    {
        /// <summary>Pumps the message loop until the condition holds or the time is up; returns the condition.</summary>
        public static bool Pump(Func<bool> until, int ms = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        public static object Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);

        /// <summary>Makes the tool window as a host does, shows it and waits for its browser to be ready.</summary>
        public static FrmUgandapropertycentreCom Open(TestMenu menu, Account account = null)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new FrmUgandapropertycentreCom(account ?? new Account { Id = 7, Code = "T" + Guid.NewGuid().ToString("N").Substring(0, 6) }, menu);
            form.Show();
            Pump(() => Logs(form).Any(l => l.Message.StartsWith("Sudah dapat digunakan")));
            return form;
        }

        /// <summary>Runs the test on a window opened against a fresh stand-in server, then closes it.</summary>
        public static void WithWindow(Action<FrmUgandapropertycentreCom, TestMenu> test, string siteFolder = null)
        {
            using (new TestServer(siteFolder))
            {
                var menu = new TestMenu();
                var form = Open(menu);
                try { test(form, menu); }
                finally { if (!form.IsDisposed) form.Close(); }
            }
        }

        public static List<Log> Logs(FrmUgandapropertycentreCom form) => Field<AppSession>(form, "Session").Logs;

        /// <summary>Answers the next message boxes that open (under Mono each a Form in OpenForms), in order.</summary>
        public static void Answer(params DialogResult[] results)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            int next = 0;
            Form answered = null;
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox") && f != answered);
                if (box == null) return;
                answered = box;
                box.DialogResult = results[next++];
                box.Close();
                if (next == results.Length) timer.Stop();
            };
            timer.Start();
        }
    }
}
