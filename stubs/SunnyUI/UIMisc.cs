// Stand-in for Sunny.UI, written from this project's callers (not the real library).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }

    public class UISplitContainer : SplitContainer { }

    public class UIContextMenuStrip : ContextMenuStrip { }

    /// <summary>A ProgressBar; Value is kept between Minimum and Maximum instead of throwing.</summary>
    public class UIProcessBar : ProgressBar
    {
        public new UIStyle Style { get; set; }

        public new int Value
        {
            get => base.Value;
            set => base.Value = Math.Max(Minimum, Math.Min(Maximum, value));
        }
    }

    /// <summary>A small spinner, drawn as a still ring of dots.</summary>
    public class UIProgressIndicator : Control
    {
        public UIProgressIndicator()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            Size = new Size(30, 30);
        }

        public UIStyle Style { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            float d = Math.Max(2, Math.Min(Width, Height) / 6), r = Math.Min(Width, Height) / 2f - d;
            for (int i = 0; i < 8; i++)
                e.Graphics.FillEllipse(i == 0 ? Brushes.SteelBlue : Brushes.LightGray, Width / 2f + r * (float)Math.Cos(i * Math.PI / 4) - d / 2,
                    Height / 2f + r * (float)Math.Sin(i * Math.PI / 4) - d / 2, d, d);
            base.OnPaint(e);
        }
    }
}
