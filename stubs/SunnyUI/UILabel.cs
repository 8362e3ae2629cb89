// Stand-in for Sunny.UI, written from this project's callers (not the real library).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>
    /// A label that keeps its text to itself and paints it. Under Mono a control's text becomes its X window's
    /// title, and a lone UTF-16 surrogate there throws "Illegal byte sequence" when the window shows.
    /// </summary>
    public class UILabel : Label
    {
        private string text = "";

        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public override string Text
        {
            get => text;
            set
            {
                value = value ?? "";
                if (value == text) return;
                text = value;
                Invalidate();
                OnTextChanged(EventArgs.Empty);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.Caption = "";
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int a = (int)TextAlign; // Top* 1,2,4; Middle* 16,32,64; Bottom* 256,512,1024
            var flags = (a >= 256 ? TextFormatFlags.Bottom : a >= 16 ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top)
                | ((a & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : (a & 0x444) != 0 ? TextFormatFlags.Right : TextFormatFlags.Left)
                | TextFormatFlags.WordBreak | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix);
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }

    public class UICheckBox : CheckBox
    {
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }
}
