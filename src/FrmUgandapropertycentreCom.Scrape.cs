/*
 * Starts and drives a scrape run. On load it sizes the layout and brings up the browser. DoScrape
 * either finishes the run, or resets paging, locks the options, opens a DevTools context on the
 * WebView, loads the chosen category page and calls Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sunny.UI;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom
    {
        private async void FrmUgandapropertycentreCom_Load(object sender, EventArgs e)
        {
            // Keeps 490 pixels to the right of the splitter; a client width of 1400 puts the
            // splitter at 910.
            MainContainer.SplitterDistance = ClientSize.Width - 490;
            SetupBrowser();
            FrmWithCallBack_Load();
            // Uses the same setup order as the browser rebuild in SaveSetting.
            await Browser.InitBrowser();
        }

        private Task<List<HtmlElement>> GetList() => LeadsByElements();

        private async void GetDetail() => await VisitTargets();

        private async void ScrollAndNextPage() => await Execute();

        /// <summary>The category's path on the site.</summary>
        private string GetCategoryId(int category)
        {
            // A category value with no match falls back to the first entry of Category.List.
            return (Obsalin.Category.List.FirstOrDefault(c => c.Value == category) ?? Obsalin.Category.List[0]).Path;
        }

        private async void DoScrape(bool start)
        {
            if (!start)
            {
                FinishDetail();
                return;
            }

            Session.IsProcessing = true;
            Session.IsStopScroll = false;
            Session.Page = 1;
            Session.ScrollKe = 1;
            Category.Enabled = false;
            LimitResults.Enabled = false;
            SaveToList.Enabled = false;
            BtnOtherOptions.Enabled = false;
            BtnActions.Enabled = false;
            Progres.Visible = true;
            BtnExportToExcel.Visible = false;
            // The start button becomes a stop button while the run is active.
            BtnProses.Text = BaseConfig<CT>.Current.Stop;
            BtnProses.Enabled = true;
            timerSaveSetting.Enabled = true;
            timerSaveToDb.Enabled = true;

            try
            {
                // Driver is created before navigating so Execute can use it. Navigation waits up
                // to 30000 ms, and any failure is logged rather than rethrown.
                Driver = await Browser.WebView.CoreWebView2.CreateDevToolsContextAsync();
                await Browser.NavigateAndWaitAsync($@"{UrlUtama}/{GetCategoryId(Session.Category)}", 30000);
                await Execute();
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "❗[ERROR]", true);
            }
        }
    }
}
