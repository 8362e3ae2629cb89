/*
 * Lays out the interval settings as rows made of a name label, a minimum box, a separator label, a
 * maximum box and a units label, and gives each box its look, default number and tab position. The
 * boxes share one teal palette, with a lighter hover shade and a darker press shade. They accept
 * only integers and measure 32 by 29 pixels. Labels are 23 pixels tall and sit 3 pixels lower than
 * the boxes, so their centres line up: (29 − 23) / 2 = 3.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreComSetting
    {
        private void InitializeIntervals()
        {
            IntervalDetailMin.ScrollBarColor = Color.FromArgb(0, 190, 172);
            IntervalDetailMin.ShowText = false;
            IntervalDetailMin.Size = new System.Drawing.Size(32, 29);
            IntervalDetailMin.Style = Sunny.UI.UIStyle.Colorful;
            IntervalDetailMin.TabIndex = 7;
            IntervalDetailMin.Text = global::Module1.SERT("㊵", 1512452740);
            IntervalDetailMin.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // The integer edit type limits the box to whole numbers.
            IntervalDetailMin.Type = Sunny.UI.UITextBox.UIEditType.Integer;
            IntervalDetailMin.Watermark = global::Module1.SERT("", 316706237);
            IntervalDetailMin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // LblIntervalDetail
            // 
            LblIntervalDetail.Font = new System.Drawing.Font("微软雅黑", 12F);
            // The detail row starts at y 318, which is 31 pixels below the next-page label at 287,
            // the same spacing as from 256 to 287.
            LblIntervalDetail.Location = new System.Drawing.Point(27, 318);
            LblIntervalDetail.Name = "LblIntervalDetail";
            LblIntervalDetail.Size = new System.Drawing.Size(153, 23);
            LblIntervalDetail.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalDetail.TabIndex = 40;
            LblIntervalDetail.Text = global::Module1.SERT("a", 1865325253);
            LblIntervalDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            LblIntervalDetail.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel7
            // 
            uiLabel7.Font = new System.Drawing.Font(global::Module1.SERT("⮼⮊⮈⮀⮊⯏⮺⮦", 78982127), 12F);
            // The separator sits between the two boxes. The minimum box ends at 187 + 32 = 219 and
            // the maximum box starts at 247, so this 21-pixel label at 224 fills the gap.
            uiLabel7.Location = new System.Drawing.Point(224, 287);
            uiLabel7.Name = global::Module1.SERT("ိေန္်ွဴၯ", 1964511320);
            uiLabel7.Size = new System.Drawing.Size(21, 23);
            uiLabel7.Style = Sunny.UI.UIStyle.Colorful;
            uiLabel7.TabIndex = 38;
            uiLabel7.Text = global::Module1.SERT("ᣦ", 350886091);
            uiLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            uiLabel7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // IntervalNextPageMax
            // 
            IntervalNextPageMax.ButtonFillColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMax.ButtonFillHoverColor = Color.FromArgb(51, 203, 189);
            IntervalNextPageMax.ButtonFillPressColor = Color.FromArgb(0, 152, 138);
            IntervalNextPageMax.ButtonRectColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMax.ButtonRectHoverColor = Color.FromArgb(51, 203, 189);
            IntervalNextPageMax.ButtonRectPressColor = Color.FromArgb(0, 152, 138);
            IntervalNextPageMax.Cursor = System.Windows.Forms.Cursors.IBeam;
            // DoubleValue and IntValue are both set to 5, so the two views of the value agree;
            // this is the default maximum for the next-page interval.
            IntervalNextPageMax.DoubleValue = 5D;
            IntervalNextPageMax.FillColor2 = Color.FromArgb(238, 251, 250);
            IntervalNextPageMax.Font = new System.Drawing.Font(global::Module1.SERT("", 890138805), 12F);
            IntervalNextPageMax.IntValue = 5;
            IntervalNextPageMax.Location = new System.Drawing.Point(247, 284);
            IntervalNextPageMax.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            IntervalNextPageMax.MinimumSize = new System.Drawing.Size(1, 16);
            IntervalNextPageMax.Name = global::Module1.SERT("", 648595870);
            IntervalNextPageMax.RectColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMax.ScrollBarColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMax.ShowText = false;
            IntervalNextPageMax.Size = new System.Drawing.Size(32, 29);
            IntervalNextPageMax.Style = Sunny.UI.UIStyle.Colorful;
            // The input boxes take the low tab indexes 4 to 7, in the order ListMax, NextPageMin,
            // NextPageMax, DetailMin. The labels use 33 and above.
            IntervalNextPageMax.TabIndex = 6;
            IntervalNextPageMax.Text = global::Module1.SERT("謷", 168135426);
            IntervalNextPageMax.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            IntervalNextPageMax.Type = Sunny.UI.UITextBox.UIEditType.Integer;
            IntervalNextPageMax.Watermark = global::Module1.SERT("", 443331284);
            IntervalNextPageMax.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // LblSecond2
            // 
            LblSecond2.Font = new System.Drawing.Font("微软雅黑", 12F);
            // The units label starts at 284, just past the maximum box's right edge at 247 + 32 =
            // 279.
            LblSecond2.Location = new System.Drawing.Point(284, 287);
            LblSecond2.Name = "LblSecond2";
            LblSecond2.Size = new System.Drawing.Size(111, 23);
            LblSecond2.Style = Sunny.UI.UIStyle.Colorful;
            LblSecond2.TabIndex = 36;
            LblSecond2.Text = global::Module1.SERT("ܹܯܩܥܤܮܹ", 597362506);
            LblSecond2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            LblSecond2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // IntervalNextPageMin
            // 
            IntervalNextPageMin.ButtonFillColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMin.ButtonFillHoverColor = Color.FromArgb(51, 203, 189);
            IntervalNextPageMin.ButtonFillPressColor = Color.FromArgb(0, 152, 138);
            IntervalNextPageMin.ButtonRectColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMin.ButtonRectHoverColor = Color.FromArgb(51, 203, 189);
            IntervalNextPageMin.ButtonRectPressColor = Color.FromArgb(0, 152, 138);
            IntervalNextPageMin.Cursor = System.Windows.Forms.Cursors.IBeam;
            // Together with the maximum of 5, this default opens the next-page interval as the
            // range 1 to 5.
            IntervalNextPageMin.DoubleValue = 1D;
            IntervalNextPageMin.FillColor2 = Color.FromArgb(238, 251, 250);
            IntervalNextPageMin.Font = new System.Drawing.Font(global::Module1.SERT("", 1631803534), 12F);
            IntervalNextPageMin.IntValue = 1;
            IntervalNextPageMin.Location = new System.Drawing.Point(187, 284);
            IntervalNextPageMin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            IntervalNextPageMin.MinimumSize = new System.Drawing.Size(1, 16);
            IntervalNextPageMin.Name = global::Module1.SERT("", 1258113189);
            IntervalNextPageMin.RectColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMin.ScrollBarColor = Color.FromArgb(0, 190, 172);
            IntervalNextPageMin.ShowText = false;
            IntervalNextPageMin.Size = new System.Drawing.Size(32, 29);
            IntervalNextPageMin.Style = Sunny.UI.UIStyle.Colorful;
            IntervalNextPageMin.TabIndex = 5;
            IntervalNextPageMin.Text = global::Module1.SERT("㌧", 2021012246);
            IntervalNextPageMin.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            IntervalNextPageMin.Type = Sunny.UI.UITextBox.UIEditType.Integer;
            IntervalNextPageMin.Watermark = global::Module1.SERT("", 1888542082);
            IntervalNextPageMin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // LblIntervalNextPage
            // 
            LblIntervalNextPage.Font = new System.Drawing.Font("微软雅黑", 12F);
            // The name label is 153 pixels wide from x 27, so it ends at 180, before the minimum
            // box at 187.
            LblIntervalNextPage.Location = new System.Drawing.Point(27, 287);
            LblIntervalNextPage.Name = "LblIntervalNextPage";
            LblIntervalNextPage.Size = new System.Drawing.Size(153, 23);
            LblIntervalNextPage.Style = Sunny.UI.UIStyle.Colorful;
            LblIntervalNextPage.TabIndex = 35;
            LblIntervalNextPage.Text = global::Module1.SERT("Lgzv\"Rceg", 1854210050);
            LblIntervalNextPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            LblIntervalNextPage.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel11
            // 
            uiLabel11.Font = new System.Drawing.Font("微软雅黑", 12F);
            // y 256 lines this separator up with the list row's boxes at 253, three pixels lower
            // like the other labels.
            uiLabel11.Location = new System.Drawing.Point(224, 256);
            uiLabel11.Name = "uiLabel11";
            uiLabel11.Size = new System.Drawing.Size(21, 23);
            uiLabel11.Style = Sunny.UI.UIStyle.Colorful;
            uiLabel11.TabIndex = 33;
            uiLabel11.Text = global::Module1.SERT("\uD81B", 872732726);
            uiLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            uiLabel11.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // IntervalListMax
            // 
            IntervalListMax.ButtonFillColor = Color.FromArgb(0, 190, 172);
            IntervalListMax.ButtonFillHoverColor = Color.FromArgb(51, 203, 189);
            IntervalListMax.ButtonFillPressColor = Color.FromArgb(0, 152, 138);
            IntervalListMax.ButtonRectColor = Color.FromArgb(0, 190, 172);
            IntervalListMax.ButtonRectHoverColor = Color.FromArgb(51, 203, 189);
            IntervalListMax.ButtonRectPressColor = Color.FromArgb(0, 152, 138);
            IntervalListMax.Cursor = System.Windows.Forms.Cursors.IBeam;
            // The default maximum for the list interval is 3, with DoubleValue and IntValue kept
            // equal.
            IntervalListMax.DoubleValue = 3D;
            IntervalListMax.FillColor2 = Color.FromArgb(238, 251, 250);
            IntervalListMax.Font = new System.Drawing.Font("微软雅黑", 12F);
            IntervalListMax.IntValue = 3;
            // The list row's boxes sit at y 253; adding the 31-pixel row spacing gives the
            // next-page boxes at 284.
            IntervalListMax.Location = new System.Drawing.Point(247, 253);
            IntervalListMax.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            IntervalListMax.MinimumSize = new System.Drawing.Size(1, 16);
            IntervalListMax.Name = "IntervalListMax";
            IntervalListMax.RectColor = Color.FromArgb(0, 190, 172);
            IntervalListMax.ScrollBarColor = Color.FromArgb(0, 190, 172);
            IntervalListMax.ShowText = false;
            IntervalListMax.Size = new System.Drawing.Size(32, 29);
            IntervalListMax.Style = Sunny.UI.UIStyle.Colorful;
            IntervalListMax.TabIndex = 4;
            IntervalListMax.Text = global::Module1.SERT("ᶋ", 1980046776);
            IntervalListMax.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            IntervalListMax.Type = Sunny.UI.UITextBox.UIEditType.Integer;
            IntervalListMax.Watermark = global::Module1.SERT("", 1676996485);
        }
    }
}
