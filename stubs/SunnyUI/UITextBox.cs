// Stand-in for Sunny.UI, written from this project's callers (not the real library).
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIUserControl : UserControl
    {
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
    }

    public class UIPanel : UIUserControl
    {
        public bool ShowText { get; set; } = true;
    }

    /// <summary>A panel hosting a TextBox (docked Fill); Text, TextChanged and KeyDown come from the inner box.</summary>
    public class UITextBox : UIPanel
    {
        public enum UIEditType { String, Integer, Double }

        private readonly TextBox edit = new TextBox { Dock = DockStyle.Fill };
        private bool showScrollBar;

        public UITextBox()
        {
            Size = new Size(150, 29);
            edit.TextChanged += (s, e) => OnTextChanged(e);
            edit.KeyDown += Edit_KeyDown;
            Controls.Add(edit);
        }

        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            if (!e.Handled && EnterAsTab && !Multiline && e.KeyCode == Keys.Enter)
            {
                e.Handled = e.SuppressKeyPress = true;
                (FindForm() ?? Parent)?.SelectNextControl(edit, true, true, true, true);
            }
        }

        public override string Text { get => edit.Text; set => edit.Text = value ?? ""; }

        public bool Multiline
        {
            get => edit.Multiline;
            set { edit.Multiline = value; edit.AcceptsReturn = value; UpdateScrollBars(); }
        }

        public bool ShowScrollBar { get => showScrollBar; set { showScrollBar = value; UpdateScrollBars(); } }

        private void UpdateScrollBars() =>
            edit.ScrollBars = edit.Multiline && showScrollBar ? ScrollBars.Vertical : ScrollBars.None;

        public char PasswordChar { get => edit.PasswordChar; set => edit.PasswordChar = value; }

        /// <summary>
        /// In this stub Watermark, Type, Maximum and Minimum are only stored: no placeholder text
        /// is shown and input is not limited to numbers or a range, unlike Sunny.UI.
        /// </summary>
        public string Watermark { get; set; } = "";
        public UIEditType Type { get; set; }
        public double Maximum { get; set; } = int.MaxValue;
        public double Minimum { get; set; } = int.MinValue;
        public bool EnterAsTab { get; set; }

        public int IntValue
        {
            get => int.TryParse(Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v
                : (int)DoubleValue;
            set => Text = value.ToString(CultureInfo.InvariantCulture);
        }

        public double DoubleValue
        {
            get => double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v
                : double.TryParse(Text, out v) ? v : 0;
            set => Text = value.ToString(CultureInfo.InvariantCulture);
        }

        public Color ScrollBarColor { get; set; }
        public Color ButtonFillColor { get; set; }
        public Color ButtonFillHoverColor { get; set; }
        public Color ButtonFillPressColor { get; set; }
        public Color ButtonRectColor { get; set; }
        public Color ButtonRectHoverColor { get; set; }
        public Color ButtonRectPressColor { get; set; }
    }
}
