/*
 * A settings dialog that loads an AppSession's configuration into its controls and writes some
 * edits back into Session.Cfg as they happen. Changes to the phone format, the phone-only check
 * box and the phone prefix go straight into Session.Cfg. The SdhInit flag stays false until Load
 * has filled the controls. While it is false, the change handlers don't rebuild the phone-prefix
 * preview, so Load builds that preview once itself. Captions come from UIBaseConfig.Current
 * through TranslateForm, and the form adds itself to App.TranslateForms when it is constructed.
 */
using System;
using System.Collections.Generic;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// 设置窗口类
    /// </summary>
    public partial class FrmUgandapropertycentreComSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg object the event handlers change in place, so edits take effect
        /// without a separate save step.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// False until Load has run SetCfg, so handlers fired by that first fill skip
        /// SetFilterPhoneInitial.
        /// </summary>
        private bool SdhInit;
        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmUgandapropertycentreComSetting(AppSession session)
        {
            InitializeComponent();

            Session = session;

            // Tab pages are given the form's background colour so they match the rest of the
            // dialog.
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;

            // Registers the form in App.TranslateForms and applies the current captions straight
            // away.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // This runs even before SdhInit is set, so SetCfg's index change during Load writes
            // the combo's text back into Session.Cfg.PhoneFormat.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmUgandapropertycentreComSetting_Load(object sender, System.EventArgs e)
        {
            // SetCfg must run before SdhInit is set, so the preview is built once below rather
            // than by each change event.
            this.SetCfg(Session.Cfg);
            this.SdhInit = true;
            this.SetFilterPhoneInitial();
        }

        /// <summary>
        /// 重置按钮被单击
        /// </summary>
        private void BtnReset_Click(object sender, System.EventArgs e)
        {
            // SdhInit is already true here, so any control whose value changes raises its handler.
            // That copies the default phone format, phone-only flag and prefix into Session.Cfg;
            // the other defaults only reach the controls.
            AppSettings cfg = new ();
            this.SetCfg(cfg);
        }

        /// <summary>
        /// 只保存有电话号码的 选择更改
        /// </summary>
        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, System.EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void FilterPhoneInitial_TextChanged(object sender, System.EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// 设置控件值
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            this.Username.Text = cfg.Username;
            // Cleared first so a config with no stored password, such as a fresh default one,
            // doesn't leave the previous password in the box.
            this.Password.Text = "";
            this.FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // The combo item is chosen by an exact text match against the stored format string.
            this.PhoneFormat.SelectedIndex = this.PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (!string.IsNullOrEmpty(cfg.Password))
                this.Password.Text = cfg.Password.DecryptRSA(Module1.SERT("儬倇倠儆儉倯儉儒儥,個儰傂俆儰偠倯俧償兩儕", 399919275));

            // 选项
            this.IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;

            // 时间间隔
            this.IntervalListMin.Text = cfg.IntervalListMin.ToString();
            // Each interval is shown as the plain ToString text of its number.
            this.IntervalListMax.Text = cfg.IntervalListMax.ToString();
            this.IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            this.IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            this.IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            this.IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();

            this.FilterUrls.Text = cfg.FilterUrls;
        }

        /// <summary>
        /// 翻译文本
        /// </summary>
        public void TranslateForm()
        {
            CT ct = UIBaseConfig.Current;
            // The Options caption is reused for the window title, the first tab and the options
            // label.
            this.Text = ct.Options;

            this.TabOptions.Text = ct.Options;
            this.TabFilters.Text = ct.Filters;

            //选项卡-选项
            this.LblLogin.Text = ct.Login;
            this.LblUsername.Text = ct.Username;
            this.LblPassword.Text = ct.Password;
            this.LblOptions.Text = ct.Options;
            this.IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;

            this.LblInterval.Text = ct.Interval;
            this.LblIntervalList.Text = ct.GetList;
            this.LblIntervalNextPage.Text = ct.NextPage;
            this.LblIntervalDetail.Text = ct.GetDetail;
            // All three "seconds" unit labels share one caption.
            this.LblSecond1.Text = ct.Seconds;
            this.LblSecond2.Text = ct.Seconds;
            this.LblSecond3.Text = ct.Seconds;

            //选项卡-过滤
            this.LblFilterUrls.Text = ct.FilterBlockedUrls;

            //按钮
            this.BtnReset.Text = ct.ResetDefault;
        }

        /// <summary>
        /// 设置前缀
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // This value stays in the preview if either field is empty or an exception occurs.
            string str = Module1.SERT("", 1059763008);
            try
            {
                // Assigning Text can raise FilterPhoneInitial_TextChanged and re-enter this
                // method, but the nested pass sees the already cleaned text.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(Module1.SERT("彦", 1410621249), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                //获取区号
                string prefix = "";
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // The prefix is whatever StringHelper.GetBetween finds in the selected format
                    // between two marker strings.
                    prefix = StringHelper.GetBetween(PhoneFormat.Text, Module1.SERT("㼠", 390741768), Module1.SERT("ⱗ", 53619838));
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        // StringSplitOptions.None keeps empty entries, so a trailing separator
                        // adds an item that is just prefix plus suffix. For entries a and b, the
                        // list holds prefix+a+suffix and prefix+b+suffix.
                        string[] vs = FilterPhoneInitial.Text.Split(Module1.SERT("ਈ", 798689843), StringSplitOptions.None);
                        List<string> ls = new List<string>();
                        foreach (string value in vs)
                            ls.Add(prefix + value + Module1.SERT("\uD8AB\uD8AB", 1247992019));
                        str = string.Join(Module1.SERT("流阮", 1546844646), ls);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; the label below is still updated with the current
                // value of str.
                App.Debug(Module1.SERT("", 810452232) + ex.Message, Module1.SERT("䳜", 535250751));
            }
            // This runs after the try block on every path, so the label always ends with the
            // localized PhoneInitial caption.
            FilterPhoneInitialInfo.Text = str + Module1.SERT("摦摨", 1922196552) + UIBaseConfig.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base form clean up.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
