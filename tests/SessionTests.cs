/*
 * Checks that the session is saved by its timer and restored by Continue, that the save timers
 * work, and how the host's public calls behave. Run passes the browser's session folder to each
 * test. Tick briefly shortens a timer's interval so it fires during the test, then restores it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Axs;
using Xunit;

namespace Tests
{
    /// <summary>The session saved by its timer and restored by Continue; the timers; the host's public calls.</summary>
    public class SessionTests
    {
        private static void Run(Action<FrmUgandapropertycentreCom, string> test) =>
            Ui.WithWindow((form, menu) => test(form, Ui.Field<AxBrowser>(form, "Browser").Cfg.SessionFolder));

        private static AppSession Session(FrmUgandapropertycentreCom form) => Ui.Field<AppSession>(form, "Session");

        /// <summary>Lets the timer of that name tick once, quickly.</summary>
        private static void Tick(FrmUgandapropertycentreCom form, string timer, Func<bool> until)
        {
            // The original interval is kept and restored, and the timer is disabled again, so the
            // timer runs only for this wait.
            var t = Ui.Field<System.Timers.Timer>(form, timer);
            var interval = t.Interval;
            t.Interval = 100;
            t.Enabled = true;
            Assert.True(Ui.Pump(until));
            t.Enabled = false;
            t.Interval = interval;
        }

        [Fact]
        public void TimerSavesTheSessionAndContinueRestoresAndResumesIt() => Run((form, folder) =>
        {
            var session = Session(form);
            // The target points at a detail page under the app's own settings path, so the resumed
            // run can visit it.
            var target = App.Url + "/settings/ugandapropertycentrecom/for-sale/detail/house-1/";
            session.Targets.Add(new LeadTarget("1", "House 1", target, form.ToolCode, ""));
            session.Results.Add(new Lead { Name = "Jane", Phone = "256772000001" });
            session.LastProcess = "Detail";
            session.Cfg.IntervalDetailMax = 1;
            // Listing.txt holds the targets' URLs, one per line.
            Tick(form, "timerSaveSetting", () => File.Exists(Path.Combine(folder, "Listing.txt")));
            Assert.Equal(new[] { target }, File.ReadAllLines(Path.Combine(folder, "Listing.txt")));

            // Results are cleared before Continue, so finding Jane afterwards proves she came from
            // the saved file.
            session.Results.Clear();
            Ui.Answer(DialogResult.OK);
            Ui.Call(form, "BtnContinue_Click", form, EventArgs.Empty);

            var restored = Session(form);
            // Continue replaces the session object, and the result and log views are rebound to
            // the new session's own lists.
            Assert.NotSame(session, restored);
            Assert.Equal("Jane", restored.Results.Single().Name);
            Assert.Same(restored.Results, Ui.Field<AxScrape>(form, "Result").Datas);
            Assert.Same(restored.Logs, Ui.Field<AxLog>(form, "Log").Datas);
            Assert.Contains(restored.Logs, l => l.Message.StartsWith("Sudah dapat digunakan"));
            // Continue also resumes the saved Detail step, visiting the single target once as
            // [1/1].
            Assert.True(Ui.Pump(() => restored.Logs.Any(l => l.Message.StartsWith(form.ToolName)), 45000));
            Assert.Single(restored.Logs, l => l.Message == "Get detailHouse 1 [1/1]");
        });

        [Fact]
        public void ContinueWithABrokenFileOnlyLogs() => Run((form, folder) =>
        {
            var session = Session(form);
            // A truncated JSON file makes Continue fail to read; the current session stays in
            // place and the failure is logged.
            File.WriteAllText(Path.Combine(folder, "session.json"), "{\"Code\":");
            Ui.Call(form, "BtnContinue_Click", form, EventArgs.Empty);
            Assert.Same(session, Session(form));
            Assert.StartsWith("The saved session could not be read:", session.Logs.Last().Message);
        });

        [Fact]
        public void TimerSavesToTheToolWhileRunning() => Run((form, folder) =>
        {
            var log = Ui.Field<AxLog>(form, "Log");
            // One tick of the save timer logs both a "result: [" line and a "dataUrl: " line.
            Tick(form, "timerSaveToDb", () => log.Datas.Any(l => l.Message.StartsWith("result: [")));
            Assert.Contains(log.Datas, l => l.Message.StartsWith("dataUrl: "));
        });

        [Fact]
        public void SavingOnAPageTheToolLeavesOutHandsOnNoData()
        {
            var site = Path.Combine(Path.GetTempPath(), "obsalin-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "homes-and-properties"));
            // The page stubs localStorage and $.post, and its qgh writes the count and the
            // comma-joined items it receives into the page title.
            File.WriteAllText(Path.Combine(site, "homes-and-properties", "index.html"), "<html><body><script>" +
                "var localStorage = { getItem: function (key) { return 'saved'; } };" +
                "var $ = { post: function (url, data, done) { done('0|{\"not_update_data\":{\"Homesandproperties\":1,\"Estates\":0,\"Properties\":0}}'); } };" +
                "function qgh(pn, url, data, code) { document.title = data.length + ':' + data.join(','); }</script></body></html>");
            Ui.WithWindow((form, menu) =>
            {
                var browser = Ui.Field<AxBrowser>(form, "Browser");
                var page = browser.NavigateAndWaitAsync(form.UrlUtama + "/homes-and-properties/", 10000);
                Assert.True(Ui.Pump(() => page.IsCompleted));
                form.SaveToMyObsaLin();
                // ExecuteScriptAsync returns the title as a JSON string, so "2:," means qgh
                // received two empty items.
                Assert.True(Ui.Pump(() => browser.WebView.CoreWebView2.ExecuteScriptAsync("document.title").Result == "\"2:,\""));
            }, site);
        }

        [Fact]
        public void StartRefusesWithoutALicence() => Run((form, folder) =>
        {
            Ui.Answer(DialogResult.OK);
            // Without a licence Start logs a line containing "harus di Upgrade" and never the
            // ready line.
            form.Start();
            Assert.Contains("harus di Upgrade", Session(form).Logs.Last().Message);
            Assert.DoesNotContain(Session(form).Logs, l => l.Message == "Sudah dapat digunakan.");
        });

        [Fact]
        public void StartButtonClearsTheSessionThenTheDriverStopsEverything() => Run((form, folder) =>
        {
            Session(form).Results.Add(new Lead { Name = "Old" });
            // The click empties Results; afterwards the browser's WebView is disposed and the log
            // stops running.
            form.BtnStart_Click(form, EventArgs.Empty);
            Assert.Empty(Session(form).Results);
            var browser = Ui.Field<AxBrowser>(form, "Browser");
            Assert.True(Ui.Pump(() => browser.WebView.IsDisposed));
            Assert.False(Ui.Field<AxLog>(form, "Log").IsRUNNING());
        });
    }
}
