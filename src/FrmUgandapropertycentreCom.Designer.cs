using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obsalin.Axs;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom
    {
        private UITextBox tbFilter;
        private TreeView ListKeyword;
        private TreeView ListCountry;
        private TreeView ListTarget;
        private ToolStripMenuItem MnOptions;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            MainContainer = new UISplitContainer();
            Tab1 = new UITabControl();
            TabProcess = new TabPage();
            TabResult = new TabPage();
            TabLogs = new TabPage();
            LblCategory = new UILabel();
            Category = new UIComboBox();
            LblSaveToList = new UILabel();
            SaveToList = new UIComboTreeView();
            BtnAddList = new UISymbolButton();
            BtnRefreshList = new UISymbolButton();
            LblLimitResults = new UILabel();
            LimitResults = new UITextBox();
            LblOptions = new UILabel();
            IsDebug = new UICheckBox();
            IsLoadImages = new UICheckBox();
            LblData = new UILabel();
            ListKeyword = new TreeView();
            ListCountry = new TreeView();
            ListTarget = new TreeView();
            BtnProses = new UIButton();
            BtnContinue = new UIButton();
            BtnExportToExcel = new UIButton();
            BtnActions = new UIButton();
            BtnOtherOptions = new UIButton();
            Waiting = new UIProgressIndicator();
            Progres = new UIProcessBar();
            tbFilter = new UITextBox();
            Log = new AxLog();
            Result = new AxScrape();
            MnActions = new UIContextMenuStrip();
            MnClearCache = new ToolStripMenuItem();
            MnTest = new ToolStripMenuItem();
            MnOptions = new ToolStripMenuItem();
            TimerWaiting = new System.Windows.Forms.Timer(components);
            MainContainer.Panel2.SuspendLayout();
            MainContainer.SuspendLayout();
            Tab1.SuspendLayout();
            TabProcess.SuspendLayout();
            SuspendLayout();

            MainContainer.Dock = DockStyle.Fill;
            MainContainer.Name = "MainContainer";
            MainContainer.Size = new Size(1180, 760);
            MainContainer.Panel2.Controls.Add(Tab1);

            Tab1.Dock = DockStyle.Fill;
            Tab1.Name = "Tab1";
            Tab1.Controls.AddRange(new Control[] { TabProcess, TabResult, TabLogs });
            TabProcess.Text = "Process";
            TabResult.Text = "Result";
            TabLogs.Text = "Logs";

            TabProcess.Controls.AddRange(new Control[] {
                LblCategory, Category, LblSaveToList, SaveToList, BtnAddList, BtnRefreshList, LblLimitResults, LimitResults,
                LblOptions, IsDebug, IsLoadImages, LblData, ListKeyword, ListCountry, ListTarget,
                BtnProses, BtnContinue, BtnExportToExcel, BtnActions, BtnOtherOptions, Waiting, Progres });
            Place(LblCategory, "Category", 10, 12, 110, 23);
            Place(Category, "", 125, 10, 340, 29);
            Category.DropDownStyle = UIDropDownStyle.DropDownList;
            Category.Items.AddRange(Obsalin.Category.List.ToArray());
            Category.SelectedIndex = 0;
            Place(LblSaveToList, "Save to list", 10, 47, 110, 23);
            Place(SaveToList, "", 125, 45, 260, 29);
            Place(BtnAddList, "+", 390, 45, 35, 29);
            Place(BtnRefreshList, "↻", 430, 45, 35, 29);
            Place(LblLimitResults, "Limit results", 10, 82, 110, 23);
            Place(LimitResults, "10", 125, 80, 80, 29);
            Place(LblOptions, "Options", 10, 117, 110, 23);
            Place(IsDebug, "Debug", 125, 115, 95, 29);
            Place(IsLoadImages, "Load images", 225, 115, 130, 29);
            IsDebug.Enabled = false;
            IsLoadImages.Enabled = false;
            Place(LblData, "Keywords / countries / lead fields", 10, 150, 455, 23);
            Place(ListKeyword, "", 10, 175, 145, 200);
            Place(ListCountry, "", 160, 175, 145, 200);
            Place(ListTarget, "", 310, 175, 155, 200);
            foreach (var tree in new[] { ListKeyword, ListCountry, ListTarget }) tree.CheckBoxes = true;
            ListKeyword.Nodes.AddRange(Obsalin.Category.List.Select(c => new TreeNode(c.Name)).ToArray());
            foreach (var format in App.PhoneFormats)
                ListCountry.Nodes.Add(StringHelper.GetBetween(format, "(+", ")"), format.Split('(')[0].Trim());
            ListTarget.Nodes.AddRange(new[] { "Name", "Phone", "Phone2", "Address", "Website", "Photo", "ExtId" }.Select(f => new TreeNode(f)).ToArray());
            Place(BtnProses, BaseConfig<CT>.Current.Start, 10, 390, 110, 35);
            BtnProses.Enabled = false;
            Place(BtnContinue, "Continue", 125, 390, 110, 35);
            BtnContinue.Enabled = false;
            Place(BtnExportToExcel, "Export to Excel", 240, 390, 140, 35);
            BtnExportToExcel.Enabled = false;
            Place(BtnActions, "Actions", 10, 430, 110, 35);
            Place(BtnOtherOptions, "Other options", 125, 430, 110, 35);
            Place(Waiting, "", 240, 433, 30, 30);
            Waiting.Visible = false;
            Place(Progres, "", 10, 475, 455, 20);
            Progres.Visible = false;

            tbFilter.Dock = DockStyle.Top;
            tbFilter.Height = 29;
            tbFilter.Name = "tbFilter";
            Result.Dock = DockStyle.Fill;
            Result.Name = "Result";
            Result.Log = Log;
            Result.ToolName = ToolName;
            Result.OpenUrl += OnResultOpenUrl;
            TabResult.Controls.Add(Result);
            TabResult.Controls.Add(tbFilter);
            Log.Dock = DockStyle.Fill;
            Log.Name = "Log";
            TabLogs.Controls.Add(Log);

            MnClearCache.Text = "Clear cache";
            MnTest.Text = "Test";
            MnOptions.Text = "Options";
            MnActions.Items.AddRange(new ToolStripItem[] { MnClearCache, MnTest, MnOptions });

            TimerWaiting.Interval = 1000;

            BtnProses.Click += BtnProses_Click;
            BtnContinue.Click += BtnContinue_Click;
            BtnAddList.Click += BtnAddList_Click;
            BtnRefreshList.Click += BtnRefreshList_Click;
            BtnExportToExcel.Click += BtnExportToExcel_Click;
            BtnActions.Click += BtnActions_Click;
            BtnOtherOptions.Click += BtnOtherOptions_Click;
            MnClearCache.Click += MnClearCache_Click;
            MnTest.Click += MnTest_Click;
            MnOptions.Click += SaveSetting;
            Category.SelectedIndexChanged += Category_SelectedIndexChanged;
            LimitResults.KeyDown += LimitResults_KeyDown;
            LimitResults.TextChanged += LimitResults_TextChanged;
            IsDebug.CheckedChanged += IsDebug_CheckedChanged;
            IsLoadImages.CheckedChanged += IsLoadImages_CheckedChanged;
            TimerWaiting.Tick += TimerWaiting_Tick;
            timerSaveSetting.Elapsed += OnTimerSaveSetting;
            timerSaveToDb.Elapsed += OnTimerSaveToDb;
            ListKeyword.AfterCheck += ListKeyword_AfterCheck;
            ListCountry.AfterCheck += ListCountry_AfterCheck;
            ListTarget.AfterCheck += ListTarget_AfterCheck;
            tbFilter.TextChanged += tbFilter_ValueChanged;
            Load += FrmUgandapropertycentreCom_Load;

            ClientSize = new Size(1180, 760);
            Controls.Add(MainContainer);
            Name = "FrmUgandapropertycentreCom";
            Text = ToolName;
            MainContainer.Panel2.ResumeLayout(false);
            MainContainer.ResumeLayout(false);
            Tab1.ResumeLayout(false);
            TabProcess.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private static void Place(Control control, string text, int x, int y, int width, int height)
        {
            control.Text = text;
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
        }
    }
}
