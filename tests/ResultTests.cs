/*
 * Runs each test against a FrmUgandapropertycentreCom and its TestMenu supplied by Ui.WithWindow,
 * checking the log grid, recording leads, the result filter, Excel export, opening a result, host
 * calls and clearing the cache. Private controls and event handlers are reached by name with
 * Ui.Field and Ui.Call, and grids are read column by column through Grid and Column. Tests that
 * trigger questions queue their answers with Ui.Answer before calling the handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OfficeOpenXml;
using Obsalin;
using Obsalin.Axs;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>The grids, the result filter, Excel export, opening a result, the window's public calls, clearing the cache.</summary>
    public class ResultTests
    {
        /// <summary>
        /// Single throws when the control hosts no grid or more than one.
        /// </summary>
        private static DataGridView Grid(Control control) => control.Controls.OfType<DataGridView>().Single();

        /// <summary>
        /// One string per row in display order; Convert.ToString turns a null cell into "".
        /// </summary>
        private static string[] Column(DataGridView grid, string name) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[name].Value)).ToArray();

        private static void Run(Action<FrmUgandapropertycentreCom, TestMenu> test) => Ui.WithWindow(test);

        [Fact]
        public void LogGridShowsEveryLineUntilStopped() => Run((form, menu) =>
        {
            var log = Ui.Field<AxLog>(form, "Log");
            form.AddLog("first line", "ℹ️", true);
            log.Add("second line", "⛔");
            // Only the last two lines are compared, since the log may already hold earlier lines;
            // with 5 lines, the first 3 are skipped.
            Assert.Equal(new[] { "first line", "second line" }, Column(Grid(log), "Message").Skip(Column(Grid(log), "Message").Length - 2));
            // IsRUNNING is called through Invoke so it runs on the control's thread.
            Assert.Equal(true, log.Invoke(new Func<bool>(log.IsRUNNING)));

            log.Stop();
            // After Stop, new lines must not reach the grid.
            form.AddLog("after stop");
            Assert.DoesNotContain("after stop", Column(Grid(log), "Message"));
            Assert.False(log.IsRUNNING());
        });

        [Fact]
        public void AddLeadRecordsALeadOnceForItsTarget() => Run((form, menu) =>
        {
            var session = Ui.Field<AppSession>(form, "Session");
            var result = Ui.Field<AxScrape>(form, "Result");
            // Two targets, 101 and 102, so a lead can be matched to one and a repeat tried against
            // the other.
            session.Targets.Add(new LeadTarget("101", "House", "http://127.0.0.1/house-101/", form.ToolCode, ""));
            session.Targets.Add(new LeadTarget("102", "House", "http://127.0.0.1/house-102/", form.ToolCode, ""));

            // A lead whose Id matches target 101 succeeds, marks that target Finish and shows in
            // the result grid.
            Assert.True(form.AddLead(new Lead { Id = "101", Name = "Jane", Phone = "256772000001" }).IsSuccess);
            Assert.Equal(ProcessProgress.Finish, session.Targets[0].Progres);
            Assert.Equal(new[] { "Jane" }, Column(Grid(result), "Name"));

            // The same phone under the other target is refused with this message; an Id with no
            // target fails.
            Assert.Equal("Lead already Recorded", form.AddLead(new Lead { Id = "102", Name = "Joe", Phone = "256772000001" }).Message);
            Assert.False(form.AddLead(new Lead { Id = "999", Name = "Nobody", Phone = "1" }).IsSuccess);
            // AddData appends straight to the grid, after the recorded lead.
            result.AddData(new Lead { Name = "Added" });
            Assert.Equal(new[] { "Jane", "Added" }, Column(Grid(result), "Name"));
            // Setting null must leave a non-null collection.
            result.DraftDatas = null;
            Assert.NotNull(result.DraftDatas);
        });

        [Fact]
        public void FilterKeepsMatchingRowsAndClearingShowsAll() => Run((form, menu) =>
        {
            var session = Ui.Field<AppSession>(form, "Session");
            session.Results.Add(new Lead { Name = "A", City = "Kampala" });
            session.Results.Add(new Lead { Name = "B", City = "Entebbe", Phone = "256700" });
            form.RefreshLead();
            var filter = Ui.Field<UITextBox>(form, "tbFilter");
            var grid = Grid(Ui.Field<AxScrape>(form, "Result"));

            filter.Text = "Entebbe";
            Assert.Equal(new[] { "B" }, Column(grid, "Name"));
            filter.Text = "";
            Assert.Equal(new[] { "A", "B" }, Column(grid, "Name"));
            // A filter with no matches followed by a new one checks that the empty result does not
            // stick.
            filter.Text = "Nowhere";
            filter.Text = "Kampala";
            Assert.Equal(new[] { "A" }, Column(grid, "Name"));
        });

        [Fact]
        public void ExportWritesTheResultsToAWorkbook() => Run((form, menu) =>
        {
            Ui.Field<AppSession>(form, "Session").Results.Add(new Lead { Name = "Jane", Phone = "256772000001" });
            form.RefreshLead();
            // The export handler is called directly by name, as a click would.
            Ui.Call(form, "BtnExportToExcel_Click", form, EventArgs.Empty);

            var line = Ui.Field<AxLog>(form, "Log").Datas.Last().Message;
            // Single requires exactly one workbook in the sessions folder; the log line must name
            // it.
            var file = Directory.GetFiles(App.PathSessions, "*.xlsx").Single();
            Assert.Equal($"Exported 1 results to {file}", line);
            Assert.StartsWith(form.ToolName, Path.GetFileName(file));
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                var sheet = package.Workbook.Worksheets[1];
                // Cells are 1-based; row 1 must hold one header per Lead property, in property
                // order, and row 2 the lead.
                var header = Enumerable.Range(1, typeof(Lead).GetProperties().Length).Select(c => sheet.Cells[1, c].Text).ToList();
                Assert.Equal(typeof(Lead).GetProperties().Select(p => p.Name), header);
                Assert.Equal("Jane", sheet.Cells[2, header.IndexOf("Name") + 1].Text);
                Assert.Equal("256772000001", sheet.Cells[2, header.IndexOf("Phone") + 1].Text);
            }
        });

        [Fact]
        public void DoubleClickOnAResultOpensItsUrl() => Run((form, menu) =>
        {
            // The address is built from App.Url so it points at the same server.
            var url = App.Url.Replace("/api", "/api/settings/ugandapropertycentrecom/for-sale/houses/page-2/");
            var result = Ui.Field<AxScrape>(form, "Result");
            result.AddData(new Lead { Name = "Jane", Url = url });
            // OnCellDoubleClick is protected, so it is called through reflection on the first cell
            // of the first row.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Grid(result), new object[] { new DataGridViewCellEventArgs(0, 0) });
            var browser = Ui.Field<AxBrowser>(form, "Browser");
            Assert.True(Ui.Pump(() => browser.WebView.Source?.AbsoluteUri == url));
        });

        [Fact]
        public void HostCallsReachTheMenuFilesAndProgressBar() => Run((form, menu) =>
        {
            Ui.Field<AxScrape>(form, "Result").AddData(new Lead());
            form.RefreshAccount();
            // The expected call ends in 1, after exactly one result was added above.
            Assert.Contains($"CheckAccount {form.Account.Code} 1", menu.Calls);

            // The returned path must hold exactly the bytes passed in.
            var path = form.UploadAssets(new byte[] { 1, 2, 3 }, "photo", "jpg");
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));

            var bar = Ui.Field<UIProcessBar>(form, "Progres");
            // Value starts at 1 so the reset to 0 is visible.
            bar.Value = 1;
            form.ShowProgres(5);
            Assert.True(Ui.Pump(() => bar.Maximum == 5 && bar.Value == 0 && bar.Visible));
        });

        [Fact]
        public void ClearCacheAnsweredYesDeletesTheSessionAndCloses() => Run((form, menu) =>
        {
            var folder = Ui.Field<AxBrowser>(form, "Browser").Cfg.SessionFolder;
            Assert.True(Directory.Exists(folder));
            // Yes answers the confirmation and OK the message that follows.
            Ui.Answer(DialogResult.Yes, DialogResult.OK);
            Ui.Call(form, "MnClearCache_Click", form, EventArgs.Empty);
            // The form must close itself and send the menu to login, and the session folder must
            // be gone.
            Assert.True(Ui.Pump(() => form.IsDisposed && menu.Calls.Contains("RedirectToLogin")));
            Assert.False(Directory.Exists(folder));
        });

        [Fact]
        public void ClearCacheAnsweredNoChangesNothing() => Run((form, menu) =>
        {
            var browser = Ui.Field<AxBrowser>(form, "Browser");
            // With No, the form, its session folder and browser stay, and the menu gets no call.
            Ui.Answer(DialogResult.No);
            Ui.Call(form, "MnClearCache_Click", form, EventArgs.Empty);
            Ui.Pump(() => false, 1000);
            Assert.False(form.IsDisposed);
            Assert.True(Directory.Exists(browser.Cfg.SessionFolder));
            Assert.False(browser.WebView.IsDisposed);
            Assert.Empty(menu.Calls);
        });
    }
}
