// Stand-in for Sunny.UI, written from this project's callers (not the real library).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form
    {
        public UIStyle Style { get; set; }
        public Color RectColor { get; set; }
        public Color TitleColor { get; set; }
        public Color ControlBoxFillHoverColor { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        /// <summary>
        /// In this stub style and showMask are ignored and the question shows as a standard Windows
        /// Yes/No message box, unlike Sunny.UI, which draws its own styled dialog and can dim the
        /// form behind it.
        /// </summary>
        public bool ShowAskDialog(string title, string text, UIStyle style = UIStyle.Blue, bool showMask = false) =>
            OnUiThread(() => UIMessageDialog.ShowAskDialog(text, title));

        public void ShowSuccessDialog(string text, bool showMask = false) =>
            OnUiThread(() => { MessageBox.Show(text, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information); return true; });

        public void ShowWarningDialog(string text, bool showMask = false) =>
            OnUiThread(() => { MessageBox.Show(text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning); return true; });

        private bool OnUiThread(Func<bool> show) =>
            InvokeRequired && IsHandleCreated ? (bool)Invoke(show) : show();
    }

    /// <summary>A dialog whose bottom panel pnlBtm holds OK (sets IsOK, DialogResult.OK) and Cancel on its right.</summary>
    public class UIEditForm : UIForm
    {
        protected UIPanel pnlBtm;
        protected UISymbolButton btnOK;
        protected UISymbolButton btnCancel;

        public UIEditForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            pnlBtm = new UIPanel { Name = "pnlBtm", Dock = DockStyle.Bottom, Height = 55 };
            btnOK = new UISymbolButton { Name = "btnOK", Text = "OK", Size = new Size(110, 35) };
            btnCancel = new UISymbolButton { Name = "btnCancel", Text = "Cancel", Size = new Size(110, 35) };
            btnOK.Click += (s, e) => { IsOK = true; DialogResult = DialogResult.OK; Close(); };
            btnCancel.Click += (s, e) => { IsOK = false; DialogResult = DialogResult.Cancel; Close(); };
            pnlBtm.Controls.Add(btnOK);
            pnlBtm.Controls.Add(btnCancel);
            pnlBtm.Resize += (s, e) => PlaceButtons();
            Controls.Add(pnlBtm);
            PlaceButtons();
        }

        public bool IsOK { get; private set; }

        public void Render() { PlaceButtons(); PerformLayout(); }

        private void PlaceButtons()
        {
            int top = Math.Max(0, (pnlBtm.Height - btnCancel.Height) / 2);
            btnCancel.Location = new Point(pnlBtm.Width - btnCancel.Width - 15, top);
            btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 10, top);
        }
    }

    public static class UIMessageDialog
    {
        /// <summary>A Yes/No message box; true for Yes.</summary>
        public static bool ShowAskDialog(string text, string title, bool showMask = false) =>
            MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        public static void ShowMessageDialog(string text, string title, bool showMask = false) =>
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
