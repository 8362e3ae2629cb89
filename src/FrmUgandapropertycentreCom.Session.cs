using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom
    {
        /// <summary>
        /// Event: timerSaveSetting. Writes the session to the browser's session folder: session.json (the whole
        /// session) and Listing.txt (the targets' addresses, one a line).
        /// </summary>
        private void OnTimerSaveSetting(object source, EventArgs e)
        {
            try
            {
                var folder = Browser.Cfg.SessionFolder;
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "session.json"), JsonConvert.SerializeObject(Session));
                File.WriteAllLines(Path.Combine(folder, "Listing.txt"), Session.Targets.Select(t => t.Url));
            }
            catch (Exception ex)
            {
                App.Debug(ex.Message, "timerSaveSetting");
            }
        }

        /// <summary>Continue: reads session.json back into the session, shows its results and logs, then resumes it.</summary>
        private async void ContinueSession()
        {
            try
            {
                var saved = File.ReadAllText(Path.Combine(Browser.Cfg.SessionFolder, "session.json"));
                Session = JsonConvert.DeserializeObject<AppSession>(saved) ?? throw new InvalidDataException("session.json is empty.");
            }
            catch (Exception ex)
            {
                AddLog($@"The saved session could not be read: {ex.Message}", "❗[ERROR]", true);
                return;
            }

            Log.Datas = Session.Logs;
            Log.AdaPerubahan = true;
            Result.Datas = Session.Results;
            Result.AdaPerubahan = true;

            Driver = await Browser.WebView.CoreWebView2.CreateDevToolsContextAsync();
            FrmWithScriptCallBack_Load();
        }
    }
}
