/*
 * Handles the form's run state, tree selections, result filtering and the callbacks that record
 * leads and logs. Session holds the targets, results and logs, while Result.Datas and Log.Datas
 * are what the grids show. Setting AdaPerubahan after every update marks that grid data as
 * changed. Start either reattaches an unfinished session or resets Session, and then initialises
 * the driver. AddLead moves a found lead into Session.Results and RefreshLead copies the results
 * to the grid. The filter narrows that copy and keeps the full list in Result.DraftDatas so it can
 * be restored.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using static System.FormattableString;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom : FrmWithCallBack
    { // -----------------------------------------
        #region INITIAL
        public async void BtnStart_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled while the session is prepared; nothing in this handler
            // enables them again.
            BtnProses.Enabled = false;
            BtnActions.Enabled = false;
            AddLog(BaseConfig<CT>.Current.ReadyToStart, "开始", true);
            if (IsLastSessionNotCompleted)
            {
                // The flag is cleared before asking, so the prompt appears only once for an
                // unfinished session.
                IsLastSessionNotCompleted = false;
                if (ShowAskDialog("警告", BaseConfig<CT>.Current.SessionNotCompleted.Replace("STOP_TOOLS_NAME", ToolName), UIStyle.Orange, true))
                {
                    BtnContinue.Visible = true;
                    // The grids are pointed at the saved session's own lists, so earlier logs and
                    // results stay visible and new entries land in the same lists.
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    ((dynamic)FrmMenu).CheckAccount(Account, Result.Datas.Count.ToString());
                    timerSaveSetting.Enabled = true;

                    await Browser.InitDriver();
                }
                else
                {// next session
                    // Declining the prompt starts from scratch, exactly as the branch for a
                    // completed session does.
                    BtnContinue.Visible = false;
                    Session.Page = 1;
                    Session.ScrollKe = 1;
                    Session.IsProcessing = false;
                    Session.IsStopScroll = false;
                    // New lists are created and the grids are pointed at them, so Log.Datas and
                    // Session.Logs start as the same list, which AddLog relies on.
                    Session.Targets = new List<LeadTarget>();
                    Session.Logs = new List<Log>();
                    Session.Results = new List<Lead>();
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    Session.LastUpdate = DateTime.UtcNow;
                    timerSaveSetting.Enabled = true;

                    await Browser.InitDriver();
                }
            }
            else
            {
                BtnContinue.Visible = false;
                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = false;
                Session.IsStopScroll = false;
                Session.Targets = new List<LeadTarget>();
                Session.Logs = new List<Log>();
                Session.Results = new List<Lead>();
                Log.Datas = Session.Logs;
                Log.AdaPerubahan = true;
                Result.Datas = Session.Results;
                Result.AdaPerubahan = true;
                Session.LastUpdate = DateTime.UtcNow;
                timerSaveSetting.Enabled = true;

                await Browser.InitDriver();
            }
        }
        #endregion
        #region TAB_CAPTURE
        #endregion
        #region TAB_EXTRACT
        #endregion
        #region TREEVIEW
        private void ListKeyword_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only top-level nodes are read, and the whole selection is rebuilt on every check, so
            // the stored list always mirrors the tree.
            var keyword = ListKeyword.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text).ToList();
            Session.SelectedKeywords = keyword;
        }

        private void ListCountry_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Countries are stored by node Name, not by the visible Text used for keywords and
            // targets.
            var country = ListCountry.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Name).ToList();
            Session.SelectedCountries = country;
        }

        private void ListTarget_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var target = ListTarget.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text).ToList();
            Session.SelectedTargetScrapes = target;
        }
        #endregion
        #region STATUS 
        #endregion
        #region FILTER_DATA
        public void RefreshLead()
        {
            // ToList gives the grid its own copy, so filtering or replacing Result.Datas never
            // changes Session.Results.
            Result.Datas = Session.Results.ToList();
            Result.AdaPerubahan = true;
        }

        private void tbFilter_ValueChanged(object sender, EventArgs e)
        {
            // Filtering runs only when results exist; otherwise any saved full list is put back.
            if (Session.Results.Any())
            {
                var dt = Session.Results.ToList();
                try
                {
                    string tbFilterText = tbFilter.Text;
                    // Blank text leaves dt as every result. Otherwise a lead is kept when any
                    // listed field contains the text, case-sensitively: "Abc" matches a City of
                    // "Abc" but not "abc".
                    if (!string.IsNullOrWhiteSpace(tbFilterText))
                        dt = Session.Results.Where(x => x.Phone.Trim().Contains(tbFilterText) ||
                        x.LanguageTag.Trim().Contains(tbFilterText) ||
                        x.AvailableFrom.Trim().Contains(tbFilterText) ||
                        x.Site.Trim().Contains(tbFilterText) ||
                        x.PriceInquiry.Trim().Contains(tbFilterText) ||
                        x.ProductNames.Trim().Contains(tbFilterText) ||
                        x.Source.Trim().Contains(tbFilterText) ||
                        x.Country.Trim().Contains(tbFilterText) ||
                        x.City.Trim().Contains(tbFilterText) ||
                        x.District.Trim().Contains(tbFilterText) ||
                        x.State.Trim().Contains(tbFilterText) ||
                        x.ZipCode.Trim().Contains(tbFilterText) ||
                        x.Zone.Trim().Contains(tbFilterText) ||
                        x.Unit.Trim().Contains(tbFilterText) ||
                        x.Suite.Trim().Contains(tbFilterText) ||
                        x.Apartment.Trim().Contains(tbFilterText) ||
                        x.Industry.Trim().Contains(tbFilterText) ||
                        x.Email.Trim().Contains(tbFilterText) ||
                        x.Email.Trim().Contains(tbFilterText) ||
                        x.ImageUrl.Trim().Contains(tbFilterText) ||
                        x.MobilePhone.Trim().Contains(tbFilterText) ||
                        x.Phone.Trim().Contains(tbFilterText) ||
                        x.PhoneExtension.Trim().Contains(tbFilterText) ||
                        x.WorkPhone.Trim().Contains(tbFilterText) ||
                        x.Website.Trim().Contains(tbFilterText) ||
                        x.Website2.Trim().Contains(tbFilterText)
                        ).ToList();

                    // The first filter run saves the unfiltered grid contents in DraftDatas. Later
                    // runs keep that snapshot instead of overwriting it with an already filtered
                    // list.
                    if (!Result.DraftDatas.Any())
                        Result.DraftDatas = Result.Datas.ToList();
                    // When nothing matches, the full list is restored rather than showing an empty
                    // grid.
                    if (dt.Any())
                    {
                        Result.Datas = dt;
                        Result.AdaPerubahan = true;
                    }
                    else
                    {
                        Result.Datas = Result.DraftDatas.ToList();
                        Result.AdaPerubahan = true;
                    }
                }
                catch
                {
                    // After any exception in the first attempt, the match is retried with both
                    // sides lowercased, which makes it case-insensitive.
                    try
                    {
                        dt = Session.Results.Where(x => x.Phone.ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.LanguageTag.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.AvailableFrom.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Site.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.PriceInquiry.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.ProductNames.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Source.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Country.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.City.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.District.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.State.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.ZipCode.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Zone.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Unit.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Suite.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Apartment.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Industry.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Email.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Email.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.ImageUrl.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.MobilePhone.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Phone.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.PhoneExtension.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.WorkPhone.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Website.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower()) ||
                        x.Website2.Trim().ToLower().Contains(tbFilter.Text.Trim().ToLower())
                        ).ToList();

                        if (!Result.DraftDatas.Any())
                            Result.DraftDatas = Result.Datas.ToList();
                        if (dt.Any())
                        {
                            Result.Datas = dt;
                            Result.AdaPerubahan = true;
                        }
                        else
                        {
                            Result.Datas = Result.DraftDatas.ToList();
                            Result.AdaPerubahan = true;
                        }
                    }
                    catch
                    {
                        // If the retry also throws, the grid falls back to the saved full list.
                        Result.Datas = Result.DraftDatas.ToList();
                        Result.AdaPerubahan = true;
                    }
                }
            }
            else
            {
                // With no results at all, a leftover snapshot is restored so the grid does not
                // keep a filtered view.
                if (Result.DraftDatas.Any())
                {
                    Result.Datas = Result.DraftDatas.ToList();
                    Result.AdaPerubahan = true;
                }
            }
        }
        #endregion
        #region LICENSE
        #endregion

        public async void SaveSetting(object sender, EventArgs e)
        {
            // The filter URL setting is captured before the dialog opens so that a change can be
            // detected afterwards.
            var url = Session.Cfg.FilterUrls;
            FrmUgandapropertycentreComSetting frmSetting = new FrmUgandapropertycentreComSetting(Session);
            frmSetting.Render();
            frmSetting.ShowDialog();
            if (frmSetting.IsOK)
            {
                SaveSession(true);
                var urlchange = Session.Cfg.FilterUrls;
                // Only a changed URL setting rebuilds the browser. The driver and browser are
                // disposed and then set up again in the same order as on form load.
                if (url != urlchange)
                {
                    Driver?.DisposeAsync();
                    Browser?.DisposeBrowser();
                    SetupBrowser();
                    FrmWithCallBack_Load();
                    await Browser.InitBrowser();
                }
                urlchange = null;
            }
            // The dialog is disposed whether or not it was confirmed.
            frmSetting.Dispose();
        }
        [ComVisible(false)]
        public async void ShowWaiting(int inSecond)
        {
            // On the UI thread, this shows the overlay and starts TimerWaiting with the delay in
            // milliseconds; 5 seconds gives 5000.
            await this.InvokeAsync(() =>
            {
                Waiting.Visible = true;
                TimerWaiting.Interval = inSecond * 1000;
                TimerWaiting.Start();
            });
            // Waits the same span, then calls TimerWaitingCallBack itself.
            await Task.Delay(inSecond * 1000);
            TimerWaitingCallBack();
        }
        [ComVisible(false)]
        public async void ShowProgres(int Total)
        {
            // The reset runs from a pool thread, so InvokeRequired decides whether the changes are
            // marshalled to the control's thread.
            await Task.Run(() =>
            {
                if (Progres.InvokeRequired)
                {
                    Progres.Invoke(new Action(delegate
                    {
                        // Each call restarts the bar at zero with Total as its maximum.
                        Progres.Value = 0;
                        Progres.Maximum = Total;
                        Progres.Visible = true;
                    }));
                }
                else
                {
                    Progres.Value = 0;
                    Progres.Maximum = Total;
                    Progres.Visible = true;
                }
            });
        }
        /// <summary>
        /// ComVisible(false) keeps these public members out of COM's view of the form.
        /// </summary>
        [ComVisible(false)]
        public CallBackLeadEnvato AddLead(Lead Dt)
        {
            // The result stays unsuccessful unless a target with the lead's Id exists. Exceptions
            // are swallowed, and the result is returned as it stands at that point.
            var result = new CallBackLeadEnvato();
            result.IsSuccess = false;
            try
            {
                var find = Session.Targets.FirstOrDefault(x => x.Id == Dt.Id);
                if (find != null)
                {
                    // The target is marked finished and IsSuccess is set before the duplicate
                    // check, so a duplicate still reports success.
                    find.Progres = ProcessProgress.Finish;
                    Session.LastUpdate = DateTime.UtcNow;
                    result.IsSuccess = true;
                    // Leads are deduplicated by Phone: a second lead with the same phone is not
                    // added, and HasBeenRecieved is set instead.
                    if (Session.Results.Any(x => x.Phone == Dt.Phone))
                    {
                        result.HasBeenRecieved = true;
                        result.Message = "Lead already Recorded";
                        return result;
                    }

                    var findTarget = Session.Targets.FirstOrDefault(x => x.Id == Dt.Id);
                    if (findTarget == null)
                    {
                        result.HasBeenRecieved = true;
                        result.Message = "Lead already Processed";
                        return result;
                    }

                    // Adding a lead refreshes the grid's copy straight away.
                    Session.Results.Add(Dt);
                    RefreshLead();
                }
            }
            catch { }
            return result;
        }
        [ComVisible(false)]
        public void AddLog(string Message, string Type = AppColorConfig.C_INFO, bool Success = true)
        {
            // Every entry goes into Session.Logs.
            Session.Logs.TryAdd(new Log()
            {
                Message = Message,
                Type = Type,
                IsSuccess = Success,
                DateTime = DateTime.Now
            });
            try
            {
                // When the grid shows a separate list, the entry is added there too; when it is
                // the same list, adding again would duplicate the entry. If that add throws, the
                // grid is pointed back at Session.Logs.
                if (Log.Datas != Session.Logs) Log.Datas.TryAdd(new Log()
                {
                    Message = Message,
                    Type = Type,
                    IsSuccess = Success,
                    DateTime = DateTime.Now
                });
            }
            catch { Log.Datas = Session.Logs; }
            Log.AdaPerubahan = true;
        }
        [ComVisible(false)]
        public void RefreshAccount()
        {
            Session.LastUpdate = DateTime.UtcNow;
            // CheckAccount is found on the menu form by reflection and given the account and the
            // grid's row count as a string. With no menu form, the call is skipped.
            FrmMenu?.GetType().GetMethod("CheckAccount").Invoke(FrmMenu, new object[] { Account, Result.Datas.Count.ToString() });
        }
        // extVal = ext type
        [ComVisible(false)]
        public string UploadAssets(byte[] bytes, string filename, string extVal)
        {
            return UploadPath(bytes, filename, extVal);
        }
    }

    /// <summary>
    /// Reply from AddLead. IsSuccess means a target with the lead's Id was found, HasBeenRecieved
    /// means the lead was not added, and Message gives the reason.
    /// </summary>
    public class CallBackLeadEnvato
    {
        public Boolean IsSuccess { get; set; }
        public Boolean HasBeenRecieved { get; set; }
        public String Message { get; set; }

    }
}
