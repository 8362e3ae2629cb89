/*
 * Tests the settings dialog that Actions -> Options opens over the window. Options polls with a
 * WinForms timer for the visible dialog that SaveSetting shows, runs the test's action inside it,
 * and hands the dialog back. The tests then check what the dialog showed and what reached the
 * session's AppSettings. The last test checks FormatPhone directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Axs;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>The settings dialog as Actions -> Options opens it over the window.</summary>
    public class SettingsTests
    {
        /// <summary>Opens the dialog through SaveSetting and runs the action in it once it shows; returns the dialog.</summary>
        internal static FrmUgandapropertycentreComSetting Options(FrmUgandapropertycentreCom form, Action<FrmUgandapropertycentreComSetting> inDialog)
        {
            FrmUgandapropertycentreComSetting dialog = null;
            // The timer is started before SaveSetting, so the action can run while the dialog is
            // open; it checks every 100 ms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                dialog = Application.OpenForms.OfType<FrmUgandapropertycentreComSetting>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // Stopping before the action means the action runs only once, even if the dialog
                // stays open over later ticks.
                timer.Stop();
                inDialog(dialog);
            };
            timer.Start();
            form.SaveSetting(form, EventArgs.Empty);
            return dialog;
        }

        private static T Get<T>(FrmUgandapropertycentreComSetting dialog, string name) => Ui.Field<T>(dialog, name);

        private static void Click(FrmUgandapropertycentreComSetting dialog, string button) => Get<UIButton>(dialog, button).PerformClick();

        private static void Run(Action<FrmUgandapropertycentreCom, AppSettings> test) =>
            Ui.WithWindow((form, menu) => test(form, Ui.Field<AppSession>(form, "Session").Cfg));

        [Fact]
        public void ShowsTheSettingsAndOkSavesThem() => Run((form, cfg) =>
        {
            cfg.IntervalListMin = 2;
            cfg.PhoneFormat = "Kenya (+254)";
            cfg.FilterPhoneInitial = "7";
            cfg.IsSaveOnlyHasPhone = true;
            string shown = null, info = null;
            var dialog = Options(form, d =>
            {
                shown = string.Join("|", Get<UITextBox>(d, "IntervalListMin").Text, Get<UIComboBox>(d, "PhoneFormat").Text,
                    Get<UITextBox>(d, "FilterPhoneInitial").Text, Get<UICheckBox>(d, "IsSaveOnlyHasPhone").Checked);
                var formats = Get<UIComboBox>(d, "PhoneFormat");
                formats.SelectedIndex = formats.FindStringExact("Uganda (+256)");
                Get<UITextBox>(d, "FilterPhoneInitial").Text = "77";
                info = Get<UILabel>(d, "FilterPhoneInitialInfo").Text;
                Get<UITextBox>(d, "IntervalDetailMax").Text = "9";
                Get<UITextBox>(d, "FilterUrls").Text = "";
                Click(d, "btnOK");
            });

            // The fields are loaded from cfg, so the values set above come back, with the check
            // box printed as True.
            Assert.Equal("2|Kenya (+254)|7|True", shown);
            // The info label begins with the typed initials and ends with "Phone initials".
            Assert.StartsWith("77", info);
            Assert.EndsWith("Phone initials", info);
            Assert.True(dialog.IsOK);
            Assert.Equal("Uganda (+256)", cfg.PhoneFormat);
            Assert.Equal("77", cfg.FilterPhoneInitial);
            // The text "9" is stored as the number 9 once OK is clicked.
            Assert.Equal(9, cfg.IntervalDetailMax);
            // OK also starts a save that logs a "dataUrl: " line.
            Assert.True(Ui.Pump(() => Ui.Field<AxLog>(form, "Log").Datas.Any(l => l.Message.StartsWith("dataUrl: "))));
        });

        [Fact]
        public void ResetShowsDefaultsAndCancelKeepsIntervalsAndUrls() => Run((form, cfg) =>
        {
            cfg.IntervalListMax = 8;
            cfg.FilterUrls = "*ads*";
            string reset = null;
            var dialog = Options(form, d =>
            {
                Click(d, "BtnReset");
                reset = Get<UITextBox>(d, "IntervalListMax").Text + "|" + Get<UITextBox>(d, "FilterUrls").Text;
                Get<UITextBox>(d, "FilterUrls").Text = "*other*";
                Click(d, "btnCancel");
            });

            // Reset fills the fields with a fresh AppSettings' values, but Cancel leaves cfg as it
            // was, even after the field is edited.
            Assert.Equal(new AppSettings().IntervalListMax + "|" + new AppSettings().FilterUrls, reset);
            Assert.False(dialog.IsOK);
            Assert.Equal(8, cfg.IntervalListMax);
            Assert.Equal("*ads*", cfg.FilterUrls);
        });

        [Fact]
        public void ChangedBlockedUrlsMakeANewBrowserThatBlocksThem() => Run((form, cfg) =>
        {
            var old = Ui.Field<AxBrowser>(form, "Browser");
            Options(form, d =>
            {
                Get<UITextBox>(d, "FilterUrls").Text = "*page-2*";
                Click(d, "btnOK");
            });
            var browser = Ui.Field<AxBrowser>(form, "Browser");
            // The old browser's WebView is disposed, and the new one is the only control in the
            // left panel.
            Assert.NotSame(old, browser);
            Assert.True(old.WebView.IsDisposed);
            Assert.Equal(new Control[] { browser.WebView }, Ui.Field<UISplitContainer>(form, "MainContainer").Panel1.Controls.Cast<Control>());

            string blocked = null;
            // The handler records the URL that the new browser's filter stopped.
            browser.ResponseFiltered += (s, e) => blocked = e.Url;
            // page-2 matches the blocked pattern "*page-2*".
            var page = App.Url + "/settings/ugandapropertycentrecom/for-sale/houses/page-2/";
            var navigation = browser.NavigateAndWaitAsync(page, 10000);
            Assert.True(Ui.Pump(() => blocked != null && navigation.IsCompleted));
            Assert.Equal(page, blocked);
            Assert.DoesNotContain("Houses for sale", browser.WebView.Controls[0].Text); // an empty page in place of page 2
        });

        [Fact]
        public void FormatPhoneKeepsDigitsAddsTheCodeAndFiltersInitials()
        {
            // Spaces and dashes are dropped, the leading 0 goes and 256 is prepended: "0772
            // 123-456" becomes 256772123456.
            Assert.Equal("256772123456", StringHelper.FormatPhone("0772 123-456", "Uganda (+256)", ""));
            // With no format only the digits remain and no code is added.
            Assert.Equal("772123456", StringHelper.FormatPhone("+(772) 123 456", "", null));
            // After the leading 0, "412…" does not begin with the initial 7, so the number is
            // dropped as an empty string.
            Assert.Equal("", StringHelper.FormatPhone("0412 123456", "Uganda (+256)", "7"));
            // A number that already carries 256 keeps a single code, and its 772 part passes the
            // filter.
            Assert.Equal("256772123456", StringHelper.FormatPhone("+256 772 123456", "Uganda (+256)", "7"));
        }
    }
}
