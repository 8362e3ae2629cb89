/*
 * Drives the scraping form end to end against a static site written to a temporary folder. Site
 * builds the listing pages and passes their root to Ui.WithWindow along with each test. Start
 * shortens the waits, sets the result limit and clicks the process button. The tests then pump the
 * message loop until an expected log line appears, compare the log lines chosen by Lines with the
 * pages the site holds, and use AssertIdle to confirm the controls are back in their idle state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>Start walks the listing pages, collects the targets, visits each one and finishes.</summary>
    public class ScrapeTests
    {
        /// <summary>A category's listing pages with the given numbers of listings; "Next Page" on all but the last.</summary>
        private static string Site(params int[] listings)
        {
            // A fresh folder per call keeps one test's pages apart from another's.
            var root = Path.Combine(Path.GetTempPath(), "obsalin-site-" + Guid.NewGuid().ToString("N"));
            // The counter is pre-incremented, so the first listing is House 101; Site(3, 3) gives
            // 101–103 on page one and 104–106 on page two, the titles the tests expect.
            int number = 100;
            for (int page = 0; page < listings.Length; page++)
            {
                // Each listing is a link to /for-sale/detail/house-n/ whose time element holds
                // "House n"; no detail page is ever written.
                var items = string.Concat(Enumerable.Range(0, listings[page]).Select(i => ++number).Select(n =>
                    $"<div class=\"Search_propertyArea__p\"><a href=\"/for-sale/detail/house-{n}/\"><time>House {n}</time></a></div>"));
                // Only pages before the last get a next link, and page index p points to
                // page-(p+2), so index 0 links to page-2, matching the folders below.
                var next = page < listings.Length - 1
                    ? $"<ul><li class=\"next\"><a href=\"{Server.StubServer.BasePath}/for-sale/houses/page-{page + 2}/\"><span>Next Page</span></a></li></ul>" : "";
                // The first page sits directly in for-sale/houses, because combining with "" adds
                // no folder; index 1 goes to page-2, and so on.
                var folder = Path.Combine(root, "for-sale", "houses", page == 0 ? "" : $"page-{page + 1}");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "index.html"), "<html><body><div class=\"Search_searchResult__r\"><div>" + items +
                    "</div></div><div id=\"submissionApprovalDetails_p\"></div>" + next + "</body></html>");
            }
            return root;
        }

        private static void Start(FrmUgandapropertycentreCom form, object limit)
        {
            var cfg = Ui.Field<AppSession>(form, "Session").Cfg;
            // All three maximum intervals are set to 1 so the waits between pages stay short
            // enough for the pump timeouts.
            cfg.IntervalListMax = cfg.IntervalNextPageMax = cfg.IntervalDetailMax = 1;
            // The limit is taken as an object so a test can pass a number or an empty string.
            Ui.Field<UITextBox>(form, "LimitResults").Text = limit.ToString();
            Ui.Field<UIButton>(form, "BtnProses").PerformClick();
        }

        private static string[] Lines(FrmUgandapropertycentreCom form, string start) =>
            Ui.Logs(form).Select(l => l.Message).Where(m => m.StartsWith(start)).ToArray();

        private static void AssertIdle(FrmUgandapropertycentreCom form)
        {
            Assert.Equal("Start", Ui.Field<UIButton>(form, "BtnProses").Text);
            Assert.True(Ui.Field<UIComboBox>(form, "Category").Enabled);
            Assert.True(Ui.Field<UIButton>(form, "BtnActions").Enabled);
            Assert.False(Ui.Field<AppSession>(form, "Session").IsProcessing);
        }

        [Fact]
        public void RunFollowsNextPageAndVisitsEveryTarget()
        {
            Ui.WithWindow((form, menu) =>
            {
                Start(form, 10);
                // While running, the button reads Stop, the category and other options are locked
                // and the progress bar shows.
                Assert.Equal("Stop", Ui.Field<UIButton>(form, "BtnProses").Text);
                Assert.False(Ui.Field<UIComboBox>(form, "Category").Enabled);
                Assert.False(Ui.Field<UIButton>(form, "BtnOtherOptions").Enabled);
                Assert.True(Ui.Field<UIProcessBar>(form, "Progres").Visible);

                // The OK answer is set up before pumping, so it is already in place when the run
                // asks for one.
                Ui.Answer(DialogResult.OK);
                var done = $"{form.ToolName} has completed its work.";
                Assert.True(Ui.Pump(() => Lines(form, done).Any(), 90000));

                // With a limit of 10 and 3 + 3 listings, page 2 is visited exactly once and all
                // six targets are visited in order with counters [1/6] to [6/6].
                Assert.Single(Lines(form, "[Go to page] 2"));
                Assert.Equal(Enumerable.Range(1, 6).Select(i => $"Get detailHouse {100 + i} [{i}/6]"), Lines(form, "Get detail"));
                Assert.Equal(6, Lines(form, "4://:").Count(m => m.EndsWith("detail data not found")));
                AssertIdle(form);
                Assert.False(Ui.Field<UIProgressIndicator>(form, "Waiting").Visible);
            }, Site(3, 3));
        }

        [Fact]
        public void LimitReachedOnFirstPageSkipsNextPage()
        {
            Ui.WithWindow((form, menu) =>
            {
                Ui.Field<UITextBox>(form, "LimitResults").Text = "2";
                Start(form, ""); // an emptied field keeps the last limit
                Ui.Answer(DialogResult.OK);
                // The completion line begins with ToolName, so this waits for the run to finish.
                Assert.True(Ui.Pump(() => Lines(form, form.ToolName).Any(), 60000));
                // The first page's three listings already meet the limit of 2, so no next page is
                // opened.
                Assert.Empty(Lines(form, "[Go to page]"));
                Assert.Equal(new[] { "Get detailHouse 101 [1/2]", "Get detailHouse 102 [2/2]" }, Lines(form, "Get detail"));
                AssertIdle(form);
            }, Site(3, 3));
        }

        [Fact]
        public void PressingTheButtonAgainStops()
        {
            Ui.WithWindow((form, menu) =>
            {
                Start(form, 10);
                // A condition that is never true just keeps the loop running for 300 ms, so the
                // run gets under way before the second click.
                Ui.Pump(() => false, 300);
                Ui.Field<UIButton>(form, "BtnProses").PerformClick();
                Assert.Single(Lines(form, "Stopped by the user."));
                AssertIdle(form);
                // Three more seconds pass, showing that no detail visit starts after the stop.
                Ui.Pump(() => false, 3000);
                Assert.Empty(Lines(form, "Get detail"));
            }, Site(3, 3));
        }

        [Fact]
        public void RunAfterTheSettingsRecreatedTheBrowserVisitsItsTargets()
        {
            Ui.WithWindow((form, menu) =>
            {
                var done = $"{form.ToolName} has completed its work.";
                Start(form, 2);
                Ui.Answer(DialogResult.OK);
                Assert.True(Ui.Pump(() => Lines(form, done).Any(), 60000));
                // Changing FilterUrls makes the form build a new browser, which logs a second
                // ready line; that line is awaited before the next run.
                SettingsTests.Options(form, d =>
                {
                    Ui.Field<UITextBox>(d, "FilterUrls").Text = "*detail/two-bedroom*";
                    Ui.Field<UIButton>(d, "btnOK").PerformClick();
                });
                Ui.Pump(() => Lines(form, "Sudah dapat digunakan").Length == 2);

                // This second run passes no site folder, and its two visits bring the total to
                // four without reaching the end of the list.
                Start(form, 2);
                Ui.Answer(DialogResult.OK);
                Assert.True(Ui.Pump(() => Lines(form, done).Length == 2, 90000));
                Assert.Empty(Lines(form, "Reached the end of the list."));
                Assert.Equal(4, Lines(form, "Get detail").Length);
            });
        }

        [Fact]
        public void APageThatFailsEndsTheRun()
        {
            Ui.WithWindow((form, menu) =>
            {
                var session = Ui.Field<AppSession>(form, "Session");
                session.Targets.Add(new LeadTarget("1", "House 1", "http://[bad/", form.ToolCode, ""));
                session.LastProcess = "Detail";
                Ui.Call(form, "FrmWithScriptCallBack_Load");
                Assert.True(Ui.Pump(() => Lines(form, "3://:").Any()));
                AssertIdle(form);
            });
        }

        [Fact]
        public void PageWithoutListingsStops()
        {
            Ui.WithWindow((form, menu) =>
            {
                Start(form, 10);
                // Site(0) writes one page with no listings and no next link; the stop message is
                // expected twice before the form is idle.
                Assert.True(Ui.Pump(() => Lines(form, "No result found, the search has stopped.").Length == 2, 75000));
                AssertIdle(form);
                Assert.Empty(Lines(form, "Get detail"));
            }, Site(0));
        }
    }
}
