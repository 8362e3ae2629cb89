using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreComSetting
    {
        /// <summary>
        /// Creates the controls, sets up those no designer part sets, then runs the parts in their order.
        /// </summary>
        private void InitializeComponent()
        {
            Tab1 = new UITabControl();
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            FilterUrls = new UITextBox();
            LblFilterUrls = new UILabel();
            LblSecond1 = new UILabel();
            IntervalListMin = new UITextBox();
            LblIntervalList = new UILabel();
            uiLabel11 = new UILabel();
            IntervalListMax = new UITextBox();
            uiLabel7 = new UILabel();
            IntervalNextPageMax = new UITextBox();
            LblSecond2 = new UILabel();
            IntervalNextPageMin = new UITextBox();
            LblIntervalNextPage = new UILabel();
            uiLabel1 = new UILabel();
            IntervalDetailMax = new UITextBox();
            LblSecond3 = new UILabel();
            IntervalDetailMin = new UITextBox();
            LblIntervalDetail = new UILabel();
            BtnReset = new UISymbolButton();
            Password = new UITextBox();
            LblPassword = new UILabel();
            Username = new UITextBox();
            LblUsername = new UILabel();
            LblLogin = new UILabel();
            LblInterval = new UILabel();
            LblOptions = new UILabel();
            IsSaveOnlyHasPhone = new UICheckBox();
            FilterPhoneInitialInfo = new UILabel();
            FilterPhoneInitial = new UITextBox();
            LblPhoneFormat = new UILabel();
            LblFilterPhoneInitial = new UILabel();
            PhoneFormat = new UIComboBox();
            pnlBtm.SuspendLayout();
            Tab1.SuspendLayout();
            TabOptions.SuspendLayout();
            TabFilters.SuspendLayout();
            SuspendLayout();

            pnlBtm.Controls.Add(BtnReset);

            Tab1.Controls.Add(TabOptions);
            Tab1.Controls.Add(TabFilters);
            Tab1.Dock = DockStyle.Fill;
            Tab1.Name = "Tab1";
            Tab1.SelectedIndex = 0;

            TabOptions.Controls.AddRange(new Control[] {
                LblLogin, LblUsername, Username, LblPassword, Password, LblOptions, IsSaveOnlyHasPhone,
                LblPhoneFormat, PhoneFormat, LblFilterPhoneInitial, FilterPhoneInitial, FilterPhoneInitialInfo,
                LblInterval, LblIntervalList, IntervalListMin, uiLabel11, IntervalListMax, LblSecond1,
                LblIntervalNextPage, IntervalNextPageMin, uiLabel7, IntervalNextPageMax, LblSecond2,
                LblIntervalDetail, IntervalDetailMin, uiLabel1, IntervalDetailMax, LblSecond3 });
            TabOptions.Location = new Point(0, 40);
            TabOptions.Name = "TabOptions";
            TabOptions.Size = new Size(728, 416);
            TabOptions.TabIndex = 0;

            LblOptions.Font = new Font("微软雅黑", 12F, FontStyle.Bold);
            LblOptions.Location = new Point(450, 25);
            LblOptions.Name = "LblOptions";
            LblOptions.Size = new Size(250, 23);
            LblOptions.TextAlign = ContentAlignment.MiddleLeft;

            IsSaveOnlyHasPhone.Font = new Font("微软雅黑", 12F);
            IsSaveOnlyHasPhone.Location = new Point(450, 53);
            IsSaveOnlyHasPhone.Name = "IsSaveOnlyHasPhone";
            IsSaveOnlyHasPhone.Size = new Size(260, 29);
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;

            FilterPhoneInitial.Font = new Font("微软雅黑", 12F);
            FilterPhoneInitial.Location = new Point(191, 175);
            FilterPhoneInitial.Name = "FilterPhoneInitial";
            FilterPhoneInitial.Size = new Size(204, 29);
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;

            FilterPhoneInitialInfo.Font = new Font("微软雅黑", 10.5F);
            FilterPhoneInitialInfo.Location = new Point(400, 178);
            FilterPhoneInitialInfo.Name = "FilterPhoneInitialInfo";
            FilterPhoneInitialInfo.Size = new Size(310, 23);
            FilterPhoneInitialInfo.TextAlign = ContentAlignment.MiddleLeft;

            LblPhoneFormat.Font = new Font("微软雅黑", 12F);
            LblPhoneFormat.Location = new Point(28, 146);
            PhoneFormat.Items.AddRange(App.PhoneFormats);

            InitializePasswordAndPhoneFormat();
            InitializeLoginAndDetailInterval();
            InitializeIntervals();
            InitializeFiltersAndForm();
        }
    }
}
