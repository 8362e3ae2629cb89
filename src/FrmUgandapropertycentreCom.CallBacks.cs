/*
 * Holds the form's load-time handlers and the cleanup after the detail pass. When a saved session
 * stopped in the detail pass, the load handler locks the option controls, shows progress, marks
 * the session as processing with scrolling stopped, starts both save timers and resumes GetDetail.
 * FinishDetail reverses those steps: it re-enables the controls, stops both timers, shows export
 * only when result rows exist, and saves the session with a fresh UTC time.
 */
using Mapster;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom : FrmWithCallBack
    {
        private void FrmWithScriptCallBack_Load()
        {
            BtnContinue.Visible = false;
            // Only a LastProcess of "Detail" resumes; any other value leaves the controls as the
            // designer set them.
            if (Session.LastProcess == "Detail")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                Session.IsProcessing = true;
                // IsStopScroll is set so the list pass skips its scrolling branch while details
                // are fetched.
                Session.IsStopScroll = true;
                BtnProses.Text = BaseConfig<CT>.Current.Stop;
                BtnProses.Enabled = true;

                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                GetDetail();
            }
        }

        #region Event 

        private void TimerWaitingCallBack()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void FrmWithCallBack_Load()
        {
            if (string.IsNullOrEmpty(Session.Cfg.FilterUrls) != true)
            {
                // One pattern per entry is passed to the browser filter, applied to every resource
                // context.
                var splitFilterUrls = Session.Cfg.FilterUrls.Split(Module1.SERT("瓟", 1584755875), StringSplitOptions.None);
                Browser.InitFilterUrl(splitFilterUrls, CoreWebView2WebResourceContext.All);
            }
        }

        #endregion 

        #region Action 

        void FinishDetail()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;

            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = BaseConfig<CT>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            Session.LastUpdate = DateTime.UtcNow;
            // The session is saved last, after the flags and LastUpdate are set, so the stored
            // state shows the run as finished.
            SaveSession(false);
        }
        #endregion

        private void IncrementProgress()
        {
            // Raises the bar by one; nothing here checks the value against Maximum.
            Progres.Value += 1;
        }
    }
}
