/*
 * Runs a WebView2 browser session for one listing category and lets the user pick or create a
 * remote category list that results are saved to. The constructor sets the server base URL and the
 * session. SetupBrowser builds the AxBrowser and wires its events; OnBrowserReady or Start then
 * loads the category list and enables the process buttons. BtnProses switches between StartScrape
 * and StopScrape, which both hand off to DoScrape. OnTimerSaveToDb stops timerSaveToDb, calls
 * SaveToMyObsaLin to inject page script, and restarts the timer; Stop shuts down the log, results,
 * DevTools context and browser.
 */
using System;
using System.Collections.Generic;
using AngleSharp;
using AngleSharp.Dom;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Obsalin;
using Obsalin.Axs;
using Sunny.UI;
using WebView2.DevTools.Dom;
using Action = System.Action;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;
using Point = System.Drawing.Point;
using Task = System.Threading.Tasks.Task;

namespace Obsalin
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public partial class FrmUgandapropertycentreCom : FrmWithCallBack
    {
        /// <summary>
        /// Account supplies the Id and Code used in server queries, in the session folder path and
        /// in the injected page script.
        /// </summary>
        public Account Account;
        /// <summary>
        /// Held as object and reached only through reflection in MnClearCache_Click, which calls a
        /// parameterless RedirectToLogin method if that type has one.
        /// </summary>
        public object FrmMenu;
        public int ToolId = 231;
        /// <summary>
        /// ToolCode and ToolName are both built from App.PluginId; ToolName also prefixes the
        /// window title that TimerWaiting_Tick animates.
        /// </summary>
        public string ToolCode = App.PluginId + "_227";
        public string ToolName = App.PluginId + " " + 227;

        /// <summary>
        /// Base address for every server endpoint this form calls; Category_SelectedIndexChanged
        /// recomputes it with the same formula as the constructor.
        /// </summary>
        public string UrlUtama;

        /// <summary>
        /// Static, so one value is shared by all instances; it is set only in Start, when
        /// Session.Peringkat is 0.
        /// </summary>
        private static string Url;
        /// <summary>
        /// Dot counter for the title animation: any negative value, such as the starting -4,
        /// becomes 0 on the next tick, after which it cycles 0, 1, 2, 3 and back to 0.
        /// </summary>
        public int CountNewMessage = -4;

        private AxLog Log;
        private AxScrape Result;
        private AxBrowser Browser;
        private AppSession Session;
        /// <summary>
        /// Created on demand in BtnOtherOptions_Click and disposed in Stop.
        /// </summary>
        private WebView2DevToolsContext Driver;

        private bool IsLastSessionNotCompleted = false;
        private DateTime LastUpdateSession = DateTime.Now;

        List<string> LstStr = new List<string>();

        readonly AngleSharp.Html.Parser.HtmlParser Parser = new AngleSharp.Html.Parser.HtmlParser();
        /// <summary>
        /// The settings timer fires every 30 seconds and the save timer every 3 seconds; both start
        /// disabled.
        /// </summary>
        private readonly System.Timers.Timer timerSaveSetting = new System.Timers.Timer() { Interval = 1000 * 30, Enabled = false };
        private readonly System.Timers.Timer timerSaveToDb = new System.Timers.Timer() { Interval = 1000 * 3, Enabled = false };

        private System.ComponentModel.IContainer components = null;
        private UISplitContainer MainContainer;
        private UITabControl Tab1;
        private TabPage TabProcess;
        private TabPage TabResult;
        private TabPage TabLogs;
        private UIButton BtnProses;
        private UICheckBox IsLoadImages;
        private UIButton BtnExportToExcel;
        private UILabel LblOptions;
        private UILabel LblLimitResults;
        private UITextBox LimitResults;
        private UILabel LblData;
        private UICheckBox IsDebug;
        private UIButton BtnActions;
        private UIProcessBar Progres;
        private UIButton BtnOtherOptions;
        private UIProgressIndicator Waiting;
        private System.Windows.Forms.Timer TimerWaiting;
        private UIComboBox Category;
        private UILabel LblCategory;
        private UIButton BtnContinue;
        private UILabel LblSaveToList;
        private UIComboTreeView SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UIContextMenuStrip MnActions;
        private ToolStripMenuItem MnClearCache;
        private ToolStripMenuItem MnTest;

        /// <summary>
        /// Session and UrlUtama are set before InitializeComponent because handlers such as
        /// LimitResults_TextChanged read Session and may fire while the designer assigns initial
        /// values.
        /// </summary>
        public FrmUgandapropertycentreCom(Account account, object frmMenu)
        {
            UrlUtama = App.Url + "/" + App.FolderSettings + "/ugandapropertycentrecom";
            Account = account;
            FrmMenu = frmMenu;
            Session = new AppSession(ToolCode, ToolName, new AppSettings());

            InitializeComponent();
        }

        #region Control Events

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // The same button starts or stops, depending on Session.IsProcessing; the stop branch
            // also writes the localized stop-by-user message and forces it to be shown.
            if (Session.IsProcessing == false)
                StartScrape();
            else
            {
                StopScrape();
                AddLog(Sunny.UI.BaseConfig<CT>.Current.StopByUser, "ℹ️", true);
            }
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // ContinueSession is run on the UI thread through Invoke.
            Invoke(() => { ContinueSession(); });
        }

        private async void BtnAddList_Click(object sender, EventArgs e)
        {
            // An empty value or -1 means no real list entry is selected, so nothing is sent.
            if (SaveToList.SelectedValue == "" || SaveToList.SelectedValue == "-1") return;
            string QUrl = $@"{UrlUtama}/save-category";
            try
            {
                BtnAddList.Enabled = false;
                BtnRefreshList.Enabled = false;
                SaveToList.Enabled = false;
                Waiting.Visible = true;
                // When SelectedValue equals the shown Text, the name is built from the category
                // combo instead: category "Land" with debug checked sends "Land (DEBUG)".
                // Otherwise the shown text is sent as it is.
                string Value = SaveToList.SelectedValue == SaveToList.Text
                    ? $@"{Category.Text}{(IsDebug.Checked ? " (DEBUG)" : "")}"
                    : SaveToList.Text;
                string categoryId = SaveToList.SelectedValue;

                string QData = $@"p=createOrUpdateCategory&category_id={categoryId}&account_id={Account.Id}&app=cartas&v=202211&Category={Uri.EscapeDataString(Value)}&CategoryType={Session.Category}&CategoryMember=0&IsDefault=0";
                // A non-zero id drops the IsDefault field; id 0 keeps IsDefault=0.
                if (categoryId != "0") QData = $@"p=createOrUpdateCategory&category_id={categoryId}&account_id={Account.Id}&app=cartas&v=202211&Category={Uri.EscapeDataString(Value)}&CategoryType={Session.Category}&CategoryMember=0";
                await Http.SendData(QUrl, QData);
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "ℹ️", true);
            }
            finally
            {
#pragma warning disable CS4014
                // Not awaited; SetDataList re-enables the list, its buttons and the spinner in its
                // own finally, so they come back even when SendData throws.
                SetDataList();
#pragma warning restore CS4014
            }
        }

        private async void BtnRefreshList_Click(object sender, EventArgs e)
        {
            try
            {
                BtnAddList.Enabled = false;
                BtnRefreshList.Enabled = false;
                SaveToList.Enabled = false;
                Waiting.Visible = true;

                // The controls disabled above are re-enabled by SetDataList's finally, not here.
                await SetDataList(true);
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "ℹ️", true);
            }
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            Result.ExportData("");
        }

        private void BtnActions_Click(object sender, EventArgs e)
        {
            // Opens the actions menu just below the button's bottom edge.
            BtnActions.ShowContextMenuStrip(MnActions, 0, BtnActions.Height);
        }

        private async void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click creates a fresh DevTools context from the current CoreWebView2 and
                // stores it in Driver; if the WebView is not initialized yet, the exception is
                // logged.
                Driver = await Browser.WebView.CoreWebView2.CreateDevToolsContextAsync();
                AddLog(Driver.ToString(), "ℹ️", IsDebug.Checked);
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "ℹ️", true);
            }
        }

        private async void MnClearCache_Click(object sender, EventArgs e)
        {
            if (Sunny.UI.UIMessageDialog.ShowAskDialog("Anda yakin akan menghapus semua Cache Temporary Browser?", "Pertanyaan"))
            {
                try
                {
                    // The session is stopped first so no scrape is running while the cache folder
                    // is deleted.
                    Stop();

                    Text = $@"Memindah Browser ke halaman: '{App.UrlLive}'.";
                    // Navigates away to the live site, then waits 500 ms so the navigation can
                    // begin before the folder is removed.
                    Browser.WebView.Source = new Uri($@"{App.UrlLive}?reason=clearing-cache");
                    await Task.Delay(500);

                    // The folder path is read before Dispose so it is still at hand after the
                    // form's resources are released.
                    var SessionFolder = Browser.Cfg.SessionFolder;
                    Dispose();

                    // Deletes the whole browser session folder recursively, including any saved
                    // session.json and Listing.txt that BtnContinue depends on.
                    if (Directory.Exists(SessionFolder)) Directory.Delete(SessionFolder, true);

                    Sunny.UI.UIMessageDialog.ShowMessageDialog("Anda akan diarahkan ke halaman Login karena Browser Session telah dihapus.", "Informasi", true);
                    // The reflection call does nothing when the menu object has no parameterless
                    // RedirectToLogin.
                    FrmMenu.GetType().GetMethod("RedirectToLogin", new Type[] { })?.Invoke(FrmMenu, null);
                    Invoke(() => { Close(); });
                }
                catch (Exception ex)
                {
                    AddLog(ex.Message, "ℹ️", IsDebug.Checked);
                }
            }
        }

        private void MnTest_Click(object sender, EventArgs e)
        {
        }

        private async void Category_SelectedIndexChanged(object sender, EventArgs e)
        {
            UrlUtama = $@"{App.Url}/{App.FolderSettings}/ugandapropertycentrecom";

            // SelectedIndex -1 means the selection was cleared, so the session category is left
            // unchanged.
            if (Category.SelectedIndex == -1) return;
            // The cast names the Category type, not the combo-box field of the same name.
            Session.Category = ((Category)Category.SelectedItem).Value;

            // Category value -1 hides the save-to-list controls and skips loading the list.
            if (Session.Category == -1)
            {
                BtnAddList.Visible = false;
                SaveToList.Visible = false;
                LblSaveToList.Visible = false;
                BtnRefreshList.Visible = false;

                return;
            }

            BtnAddList.Visible = true;
            SaveToList.Visible = true;
            LblSaveToList.Visible = true;
            BtnRefreshList.Visible = true;

            // The list is reloaded for the new category and the selection is reset to value 0.
            await SetDataList();
            SaveToList.SelectedValue = 0;
        }

        private void LimitResults_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab in the limit box acts like the process button; the non-short-circuit |
            // gives the same result as || here.
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                BtnProses_Click(this, e);
            }
        }

        private void LimitResults_TextChanged(object sender, EventArgs e)
        {
            // TargetLimit changes only for non-empty numeric text; any other text leaves the
            // previous limit in place.
            if (!string.IsNullOrEmpty(LimitResults.Text))
                if (StringHelper.IsNumber(LimitResults.Text))
                    Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
        }

        private void IsDebug_CheckedChanged(object sender, EventArgs e)
        {
            // The debug flag is mirrored into the session and, once the browser exists, into its
            // config.
            Session.IsDebug = IsDebug.Checked;
            if (Browser != null)
                Browser.Cfg.IsDebug = IsDebug.Checked;
        }

        private void IsLoadImages_CheckedChanged(object sender, EventArgs e)
        {
            if (Browser != null) Browser.Cfg.IsAllowImages = IsLoadImages.Checked;
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            // Marshalled through Invoke because the title is updated on the UI thread. Example
            // from -4: the title shows no dots, then ".", "..", "...", and then no dots again.
            Invoke(() =>
            {
                try
                {
                    if (CountNewMessage < 0)
                        CountNewMessage = 0;
                    else if (CountNewMessage == 0)
                        CountNewMessage++;
                    else if (CountNewMessage > 0)
                        CountNewMessage = CountNewMessage == 3 ? 0 : CountNewMessage + 1;

                    string Panjang = "".PadRight(CountNewMessage, '.');
                    Text = $@"{ToolName} {Panjang}";
                }
                catch (Exception ex)
                {
                    Log.Add($@"{ex.Message}", "❗[ERROR]");
                }
            });
        }

        #endregion

        #region Browser Events

        private void OnBrowserInitiated()
        {
            try
            {
                // Enables the two checkboxes and copies the browser config's current flags into
                // them. Any exception, including one from Invoke, is swallowed.
                Invoke(() =>
                {
                    if (Browser != null)
                    {
                        IsDebug.Enabled = true;
                        IsLoadImages.Enabled = true;

                        if (Browser.Cfg.IsDebug != IsDebug.Checked)
                            IsDebug.Checked = Browser.Cfg.IsDebug;

                        if (Browser.Cfg.IsAllowImages != IsLoadImages.Checked)
                            IsLoadImages.Checked = Browser.Cfg.IsAllowImages;
                    }
                });
            }
            catch
            {
                // Ignored
            }
        }

        private async void OnBrowserReady()
        {
            try
            {
                // Convert.ToInt32 throws on non-numeric text; the catch below logs it, and the
                // buttons stay disabled.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                Session.SearchKeyword = "";
                // With no selected item, the null-conditional gives null and Convert.ToInt32 turns
                // it into 0.
                Session.Category = Convert.ToInt32((Category.SelectedItem as Category)?.Value);

                await SetDataList();

                SaveToList.SelectedValue = 0;

                BtnProses.Enabled = true;
                // Continue is offered only when both session.json and Listing.txt exist in the
                // browser's session folder.
                BtnContinue.Enabled = File.Exists(Path.Combine(Browser.Cfg.SessionFolder, "session.json")) &&
                                      File.Exists(Path.Combine(Browser.Cfg.SessionFolder, "Listing.txt"));

                BtnExportToExcel.Enabled = true;
                AddLog("Sudah dapat digunakan 👍.", "ℹ️", IsDebug.Checked);

                if (BtnContinue.Enabled)
                    AddLog("Anda dapat melanjutkan di Tab Result atau Logs _(jika Proses sebelumnya terhenti)_.", "ℹ️",
                        IsDebug.Checked);
                else
                    Tab1.SelectedTab = TabProcess;
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "❗[ERROR]", true);
            }
        }

        private async void OnDriverInitiated()
        {
            try
            {
                // The JSON is built by hand. With category 5, the result is
                // {"app":"cartas","v":"202211","categorytype":"5"}, with the category sent as a
                // string.
                var httpUrl = UrlUtama + CB.m.HOCG;
                var query = "{\"app\":\"cartas\",\"v\":\"202211\"";
                object data = new
                {
                    query = $@"{query},""categorytype"":""{Session.Category}""}}"
                };
                dynamic result = Http.PostResponse(httpUrl, data);
                // Only entries whose ParentID is '-1' are bound as top-level nodes.
                SaveToList.DataBind(result, "Category", "Category_ID", "ParentID", false, "ParentID = '-1'");
                SaveToList.SelectedValue = 0;

                // The session is shut down as soon as the category list has been bound from the
                // driver event.
                Stop();
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "❗[ERROR]", true);
            }
        }

        private void OnResponseFiltered(object sender, ObsalinEventArgs e)
        {
        }

        private void OnResultOpenUrl(object sender, string e)
        {
            // The Uri constructor throws on a relative or malformed address, so e must be an
            // absolute URL.
            Browser.WebView.Source = new Uri(e);
        }

        #endregion

        /// <summary>
        /// Event: TimerSaveToDb
        ///
        /// 1. Stop Timer, supaya tidak berulang ulang
        /// 2. Lakukan proses Save Data ke MyObsaLin
        /// 3. Start Timer, supaya dapat diproses ulang
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimerSaveToDb(object source, EventArgs e)
        {
            try
            {
                timerSaveToDb.Stop();
                SaveToMyObsaLin();
            }
            catch
            {
                // Ignored
            }
            finally
            {
                // Because Start sits in finally, the timer resumes even when SaveToMyObsaLin
                // throws. Since that method is async void, failures after its first await never
                // reach this catch.
                timerSaveToDb.Start();
            }
        }

        #region Function

        /// <summary>
        /// Method: SetupBrowser
        ///
        /// 1. Ini digunakan untuk melakukan setup object Browser
        /// 2. Session adalah sebuah folder temporary data sementara sebelum akhirnya dilakukan END sebagai masuk kedalam database.
        ///     - Jika gagal, maka data tidak tersimpan kedalam database tetapi data yang sudah ada pada folder Session akan tetap ada, dan dapat dilanjutkan nanti.
        /// </summary>
        private void SetupBrowser()
        {
            // step records how far setup got, so the log shows which stage failed: "[x2]" means
            // the browser was built but event wiring failed.
            int step = 0;

            try
            {
                step = 1;
                // One folder per account: Code "ABC" with Id 7 gives "{App.PathSessions}ABC.7/".
                string sessionFolder = $@"{App.PathSessions}{Account.Code}.{Account.Id}/";
                string category = GetCategoryId(Session.Category);

                string urlPattern = UrlUtama;
                string openingUrl = $@"{urlPattern}/{category}";

                // Auto-init of the browser and driver is off, and the folder is kept between runs,
                // so an interrupted session's files stay available for continuing.
                var config = new ObsalinBrowserConfig
                {
                    IsDefaultImageDetection = true,
                    SessionFolder = sessionFolder,
                    OpeningUrl = openingUrl,
                    AutoInitBrowser = false,
                    AutoInitDriver = false,
                    AutoOpenDevTools = false,
                    IsAllowImages = IsLoadImages.Checked,
                    DeleteFolderBeforeStart = false,
                    IsDebug = IsDebug.Checked
                };

                Browser = new AxBrowser(config);

                step = 2;

                Browser.BrowserInitiated += OnBrowserInitiated;
                Browser.BrowserReady += OnBrowserReady;
                Browser.DriverInitiated += OnDriverInitiated;
                Browser.ResponseFiltered += OnResponseFiltered;

                step = 3;
                // The WebView is hosted in the left panel of the split container.
                MainContainer.Panel1.Controls.Add(Browser.WebView);
            }
            catch (Exception ex)
            {
                string message = string.Format("[x{0}] [This Browser] Exception: {1}", step, ex.Message);
                AddLog(message, "❗[ERROR]", true);
            }
        }

        private async void StartScrape()
        {
            // A limit that doesn't parse leaves Session.TargetLimit at its earlier value.
            if (int.TryParse(LimitResults.Text, out var limit)) Session.TargetLimit = limit;
            DoScrape(true);
        }

        private void StopScrape()
        {
            // DoScrape(false) is run on the UI thread through Invoke.
            Invoke((() =>
            {
                DoScrape(false);
            }));
        }

        public async void SaveSession(bool SaveData = false)
        {
            try
            {
                Log?.Invoke(Log.IsRUNNING);

                // Work is done only when both the browser and its WebView exist. Off the UI thread
                // it is marshalled through InvokeAsync, and nothing is saved unless SaveData is
                // true.
                if (Browser != null && Browser?.WebView != null)
                {
                    if (Browser.WebView.InvokeRequired)
                    {
                        await Browser.WebView?.InvokeAsync(async () =>
                        {
                            if (SaveData)
                                SaveToMyObsaLin();
                        });
                    }
                    else if (SaveData)
                        SaveToMyObsaLin();
                }
            }
            catch (Exception ex)
            {
                Log.Add($@"{ex.Message}");
            }
        }

        public async void SaveToMyObsaLin()
        {
            // Two empty strings joined with "|" give "|". The injected script uses this as an
            // empty result for page types the server marks as not to update.
            var noData = new List<string> { "", "" };
            try
            {
                var wv = Browser.WebView;
                const string urlPattern = "QUQL+EZ8G5W7nMXMG6NzGwwK1eSB+SPrsJu2EZPJGWVrFpPyQfmFXqXmvGEbCqtiq5i4fiFDFJKQoU+raPc4Arqap4PqlEcGKeNJD2gtYmP9erU683csx6q46yjyEVJd";
                // The endpoint is kept encrypted and decrypted at run time with the key; "t.php"
                // is then appended.
                var dU = Encoding64.Decrypt($@"{urlPattern}", CB.m.YourSecretKey);
                var dataUrl = $@"{dU}t.php";

                var settings = UrlUtama + CB.m.HOCG;
                var result = Http.FilteringChar(Http.PostResponse(settings, null));
                // The script reads "{Peringkat}.data" from localStorage and creates it through
                // FormSetting if it is missing. It then posts to the decrypted endpoint and splits
                // the reply on "|" before calling qgh. A reply that does not contain
                // "currentSetting.enableAddToObsaLin" is read as JSON from its second "|" field.
                // The "homes-and-properties" check must come before the "properties" check,
                // because those URLs contain both strings.
                var scriptToInject = $@"var n1 = ""{dataUrl}"",n2 = ""q=getSettingsAddOn&md5Pass=YOUR_PASSWORD_HASH&md5Email=YOUR_EMAIL_HASH&accountCode={Account.Code}"";var sData = localStorage.getItem(""{Session.Peringkat}.data"");if(!sData){{new FormSetting($('.product-list-wrapper'));FormSetting.updateDataFromLocalStorage();var sData = localStorage.getItem(""{Session.Peringkat}.data"");}}$.post(n1, n2, function(res){{let d;if(res.includes(""currentSetting.enableAddToObsaLin"")){{d=res;}} else{{const d1 = res;const sJSON = d1.split(""|"")[1];const Homes_including = JSON.parse(sJSON).not_update_data.Homesandproperties;const Estates_including = JSON.parse(sJSON).not_update_data.Estates;const Props_including = JSON.parse(sJSON).not_update_data.Properties;if(window.location.href.includes(""homes-and-properties"") && Homes_including === 1){{d=""{string.Join("|", noData)}"";}} else if(window.location.href.includes(""estates"") && Estates_including === 1){{d=""{string.Join("|", noData)}"";}} else if(window.location.href.includes(""properties"") && Props_including === 1){{d=""{string.Join("|", noData)}"";}} else{{d=res}}}}let arrRes = d.split(""|"");qgh(""{wv}"",""{dU}"",arrRes,""{Account.Code}"");}});";
                // Off the UI thread the script runs through InvokeAsync and the diagnostic lines
                // are always written. On the UI thread they are written only when
                // ExecuteScriptAsync's JSON result is not "undefined".
                if (wv.InvokeRequired is true)
                {
                    await wv.InvokeAsync(new Action(async () =>
                    {
                        await wv.CoreWebView2.ExecuteScriptAsync(scriptToInject);

                        Log.Add($@"dataUrl: {dataUrl}", "ℹ️", true);
                        Log.Add($@"UrlUtama: {UrlUtama}", "ℹ️", true);
                        Log.Add($@"CB.m.HOCG:   {CB.m.HOCG}", "ℹ️", true);
                        Log.Add($@"Url.Settings: {settings}", "ℹ️", true);
                        Log.Add($@"result: {result}", "ℹ️", true);
                    }));
                }
                else
                {
                    var executedJScript = await wv.CoreWebView2.ExecuteScriptAsync(scriptToInject);
                    if (executedJScript != "undefined")
                    {
                        Log.Add($@"dataUrl: {dataUrl}", "ℹ️", true);
                        Log.Add($@"UrlUtama: {UrlUtama}", "ℹ️", true);
                        Log.Add($@"CB.m.HOCG:   {CB.m.HOCG}", "ℹ️", true);
                        Log.Add($@"Url.Settings: {settings}", "ℹ️", true);
                        Log.Add($@"result: {result}", "ℹ️", true);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Add($@"{ex.Message}", "⛔");
            }
        }

        public async Task SetDataList(bool CallFromRefresh = false)
        {
            var httpUrl = $@"{UrlUtama}{CB.m.HOCGLC}";
            // Here categorytype is an unquoted number. With category 5:
            // {"app":"cartas","v":"202211","deleted":"0","categorytype":5}.
            string query = $@"{{""app"":""cartas"",""v"":""202211"",""deleted"":""0"",""categorytype"":{Session.Category}}}";
            object data = new
            {
                query = query
            };
            // The list and its buttons are usable again whatever the answer.
            try
            {
                // The method contains no await, so it runs to completion on the caller's thread
                // before it returns an already finished task.
                dynamic result = Http.PostResponse(httpUrl, data);

                // The prior selection is captured before rebinding, because DataBind replaces the
                // list items.
                string sValue = SaveToList.SelectedValue;
                int iIndex = SaveToList.SelectedIndex;

                AddLog($@"Full Response: {result}", "ℹ️", IsDebug.Checked);

                // Check for null or error status
                if (result == null)
                {
                    AddLog("API returned null response", "⚠️", true);
                    return;
                }

                // Check status first
                if (result.status == "-1")
                {
                    AddLog($@"API Error: {result.Message}", "❌", true);
                    return;
                }

                // Safe access to Data property
                var dataList = result.Data;
                if (dataList == null)
                {
                    AddLog("No data available in API response", "⚠️", true);
                    return;
                }

                AddLog($@"Categories data: {dataList}", "ℹ️", IsDebug.Checked);

                try
                {
                    SaveToList.DataBind(dataList, "Category", "Category_ID", "ParentID", false, "ParentID = '-1'");
                    // The previous value is restored only when something past index 0 was
                    // selected; otherwise the selection goes back to 0.
                    SaveToList.SelectedValue = iIndex > 0 ? sValue : 0;
                }
                catch (Exception ex)
                {
                    AddLog($@"Error binding data to SaveToList: {ex.Message}", "❌", true);
                    return;
                }
            }
            finally
            {
                BtnAddList.Enabled = true;
                BtnRefreshList.Enabled = true;
                SaveToList.Enabled = true;
                Waiting.Visible = false;
            }
        }

        public async void Start()
        {
            // Peringkat 0 blocks use: the user is told to upgrade, and Url points at the upgrade
            // page.
            if (Session.Peringkat == 0)
            {
                string head = $@"{new Module1().FullName}";
                string text = $@"Versi Anda saat ini ({head}) harus di Upgrade untuk dapat Login kedalam Aplikasi {App.Name}.";
                AddLog(text, "⛔");
                Sunny.UI.UIMessageDialog.ShowMessageDialog(text, $@"? {App.Name}", true);
                // The upgrade address drops "/api" from UrlUtama and passes the version name
                // without spaces: a name of "App 1.2" gives v=App1.2.
                Url = $@"{UrlUtama.Replace("/api", "")}/permit-upgrade-aplikasi/add/?v={head.Replace(" ", "")}";
                CP.Busy = false;
                return;
            }

            await SetDataList();
            SaveToList.SelectedValue = 0;

            BtnProses.Enabled = true;
            // Same rule as in OnBrowserReady: Continue needs both saved session files.
            BtnContinue.Enabled = File.Exists(Path.Combine(Browser.Cfg.SessionFolder, "session.json")) &&
                                  File.Exists(Path.Combine(Browser.Cfg.SessionFolder, "Listing.txt"));

            BtnExportToExcel.Enabled = true;
            AddLog("Sudah dapat digunakan.", "ℹ️", true);
        }

        public void Stop()
        {
            // Every call is null-conditional, so Stop can run before the browser, log or results
            // exist. Driver's DisposeAsync is not awaited.
            Session.IsProcessing = false;
            Log?.Stop();
            Result?.Stop();
            Driver?.DisposeAsync();
            Browser?.DisposeBrowser();
        }

        public void ResetCount()
        {
            // Restores the starting value, so the next tick begins again with an undotted title.
            CountNewMessage = -4;
        }

        #endregion
    }
}
