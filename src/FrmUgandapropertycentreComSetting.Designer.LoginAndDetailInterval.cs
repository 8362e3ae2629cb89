/*
 * Sets up, one property at a time, the login and detail-interval controls of the site settings
 * form. These are the phone-format drop-down, the username box, the login, username and interval
 * labels, and one row with two integer boxes, a separator label and a unit label. PhoneFormat is
 * finished only after InitializePasswordAndPhoneFormat also runs, because that method sets its
 * data source, drop-down style, fill colours and font. All controls share one colour scheme:
 * (0,190,172) for borders and buttons, (51,203,189) on hover, (0,152,138) when pressed and
 * (238,251,250) as the second fill. Control names, font families, texts and watermarks come from
 * Module1.SERT.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreComSetting : global::Sunny.UI.UIEditForm
    {
        /// <summary>
        /// It only assigns properties and hooks one event and creates no controls. Every field it
        /// touches must already be constructed before it runs, or the first assignment throws a
        /// NullReferenceException.
        /// </summary>
        private void InitializeLoginAndDetailInterval()
        {
            // Selected list items use the border colour as their back colour and the pale second
            // fill colour as their text colour, matching the rest of the scheme.
            this.PhoneFormat.ItemSelectBackColor = Color.FromArgb(0, 190, 172);
            this.PhoneFormat.ItemSelectForeColor = Color.FromArgb(238, 251, 250);
            this.PhoneFormat.Location = new Point(191, 143);
            this.PhoneFormat.Margin = new Padding(4, 5, 4, 5);
            this.PhoneFormat.MinimumSize = new Size(63, 0);
            this.PhoneFormat.Name = global::Module1.SERT("", 1114869850);
            this.PhoneFormat.Padding = new Padding(0, 0, 30, 2);
            this.PhoneFormat.RectColor = Color.FromArgb(0, 190, 172);
            this.PhoneFormat.Size = new Size(204, 29);
            this.PhoneFormat.Style = global::Sunny.UI.UIStyle.Custom;
            this.PhoneFormat.TabIndex = 63;
            this.PhoneFormat.TextAlignment = ContentAlignment.MiddleLeft;
            this.PhoneFormat.Watermark = global::Module1.SERT("", 300975119);
            this.PhoneFormat.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // From here on, every selection change of PhoneFormat calls
            // PhoneFormat_SelectedIndexChanged.
            this.PhoneFormat.SelectedIndexChanged += new EventHandler(this.PhoneFormat_SelectedIndexChanged);

            this.Username.ButtonFillColor = Color.FromArgb(0, 190, 172);
            this.Username.ButtonFillHoverColor = Color.FromArgb(51, 203, 189);
            this.Username.ButtonFillPressColor = Color.FromArgb(0, 152, 138);
            this.Username.ButtonRectColor = Color.FromArgb(0, 190, 172);
            this.Username.ButtonRectHoverColor = Color.FromArgb(51, 203, 189);
            this.Username.ButtonRectPressColor = Color.FromArgb(0, 152, 138);
            this.Username.Cursor = Cursors.IBeam;
            // The box is created disabled, so it takes no typing or focus until code sets Enabled
            // to true. Password is set up the same way.
            this.Username.Enabled = false;
            this.Username.FillColor2 = Color.FromArgb(238, 251, 250);
            this.Username.Font = new Font(global::Module1.SERT("", 768464637), 12F);
            // The box lines up vertically with its label: it is 29 high at y 53 (centre 67.5), and
            // LblUsername is 23 high at y 56 (centre also 67.5).
            this.Username.Location = new Point(185, 53);
            this.Username.Margin = new Padding(4, 5, 4, 5);
            this.Username.MinimumSize = new Size(1, 16);
            this.Username.Name = global::Module1.SERT("", 1174780335);
            this.Username.RectColor = Color.FromArgb(0, 190, 172);
            this.Username.ScrollBarColor = Color.FromArgb(0, 190, 172);
            this.Username.ShowText = false;
            this.Username.Size = new Size(242, 29);
            this.Username.Style = global::Sunny.UI.UIStyle.Custom;
            // TabIndex 1 here and 2 on Password make Tab move from username to password. The
            // labels use indices of 41 and above, so they come after the inputs.
            this.Username.TabIndex = 1;
            this.Username.TextAlignment = ContentAlignment.MiddleLeft;
            this.Username.Watermark = "";
            this.Username.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            this.LblUsername.Font = new Font(global::Module1.SERT("", 811254550), 12F);
            this.LblUsername.Location = new Point(25, 56);
            this.LblUsername.Name = global::Module1.SERT("", 2108465187);
            this.LblUsername.Size = new Size(153, 23);
            this.LblUsername.Style = global::Sunny.UI.UIStyle.Custom;
            this.LblUsername.TabIndex = 47;
            this.LblUsername.Text = global::Module1.SERT("", 1626731077);
            this.LblUsername.TextAlign = ContentAlignment.MiddleLeft;
            this.LblUsername.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            // Bold 12-point, so this label stands apart from the plain 12-point field labels such
            // as LblUsername; LblInterval uses the same bold font.
            this.LblLogin.Font = new Font(global::Module1.SERT("", 1170502755), 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblLogin.Location = new Point(25, 25);
            this.LblLogin.Name = global::Module1.SERT("⎽⎓⎝⎽⎞⎖⎘⎟", 836117489);
            this.LblLogin.Size = new Size(153, 23);
            this.LblLogin.Style = global::Sunny.UI.UIStyle.Custom;
            this.LblLogin.TabIndex = 45;
            this.LblLogin.Text = global::Module1.SERT("", 1836759221);
            this.LblLogin.TextAlign = ContentAlignment.MiddleLeft;
            this.LblLogin.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            this.LblInterval.Font = new Font(global::Module1.SERT("ྒྷྐྵྒྷྐྵඌඁඃ", 1944287131), 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.LblInterval.Location = new Point(27, 223);
            this.LblInterval.Name = global::Module1.SERT("", 1137590282);
            this.LblInterval.Size = new Size(153, 23);
            this.LblInterval.Style = global::Sunny.UI.UIStyle.Custom;
            this.LblInterval.TabIndex = 44;
            this.LblInterval.Text = global::Module1.SERT("", 1639507812);
            this.LblInterval.TextAlign = ContentAlignment.MiddleLeft;
            this.LblInterval.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            this.uiLabel1.Font = new Font(global::Module1.SERT("", 1218991518), 12F);
            // Places the separator on one row with the interval boxes. IntervalDetailMin starts at
            // x 187, this 21-wide label spans 224 to 245, IntervalDetailMax spans 247 to 279, and
            // LblSecond3 starts at 284.
            this.uiLabel1.Location = new Point(224, 318);
            this.uiLabel1.Name = global::Module1.SERT("", 1508421690);
            this.uiLabel1.Size = new Size(21, 23);
            this.uiLabel1.Style = global::Sunny.UI.UIStyle.Custom;
            this.uiLabel1.TabIndex = 43;
            this.uiLabel1.Text = global::Module1.SERT("붹", 1704050068);
            // Text is centred because the label is only 21 wide and sits alone in the gap between
            // the two boxes.
            this.uiLabel1.TextAlign = ContentAlignment.MiddleCenter;
            this.uiLabel1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            this.IntervalDetailMax.ButtonFillColor = Color.FromArgb(0, 190, 172);
            this.IntervalDetailMax.ButtonFillHoverColor = Color.FromArgb(51, 203, 189);
            this.IntervalDetailMax.ButtonFillPressColor = Color.FromArgb(0, 152, 138);
            this.IntervalDetailMax.ButtonRectColor = Color.FromArgb(0, 190, 172);
            this.IntervalDetailMax.ButtonRectHoverColor = Color.FromArgb(51, 203, 189);
            this.IntervalDetailMax.ButtonRectPressColor = Color.FromArgb(0, 152, 138);
            this.IntervalDetailMax.Cursor = Cursors.IBeam;
            // DoubleValue and IntValue are both set to 5 so the double and integer views of the
            // box agree. IntervalDetailMin gets 1 the same way, which gives a default pair of 1
            // and 5.
            this.IntervalDetailMax.DoubleValue = 5D;
            this.IntervalDetailMax.FillColor2 = Color.FromArgb(238, 251, 250);
            this.IntervalDetailMax.Font = new Font(global::Module1.SERT("⠈⠾⠼⠴⠾⡻⠎⠒", 1879910491), 12F);
            this.IntervalDetailMax.IntValue = 5;
            this.IntervalDetailMax.Location = new Point(247, 315);
            this.IntervalDetailMax.Margin = new Padding(4, 5, 4, 5);
            this.IntervalDetailMax.MinimumSize = new Size(1, 16);
            this.IntervalDetailMax.Name = global::Module1.SERT("", 1277857120);
            this.IntervalDetailMax.RectColor = Color.FromArgb(0, 190, 172);
            this.IntervalDetailMax.ScrollBarColor = Color.FromArgb(0, 190, 172);
            this.IntervalDetailMax.ShowText = false;
            this.IntervalDetailMax.Size = new Size(32, 29);
            this.IntervalDetailMax.Style = global::Sunny.UI.UIStyle.Custom;
            this.IntervalDetailMax.TabIndex = 8;
            this.IntervalDetailMax.Text = global::Module1.SERT("玷", 1330410370);
            this.IntervalDetailMax.TextAlignment = ContentAlignment.MiddleLeft;
            // The Integer edit type limits the box to whole numbers, so IntValue is the natural
            // value to read back.
            this.IntervalDetailMax.Type = global::Sunny.UI.UITextBox.UIEditType.Integer;
            this.IntervalDetailMax.Watermark = global::Module1.SERT("", 101311898);
            this.IntervalDetailMax.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            this.LblSecond3.Font = new Font(global::Module1.SERT("ᏅᏳᏱᏹᏳᎶᏃᏟ", 420483990), 12F);
            // Same vertical centring as the username row: the boxes are 29 high at y 315 (centre
            // 329.5), and this 23-high label at y 318 also has its centre at 329.5.
            this.LblSecond3.Location = new Point(284, 318);
            this.LblSecond3.Name = global::Module1.SERT("", 1414490363);
            this.LblSecond3.Size = new Size(111, 23);
            this.LblSecond3.Style = global::Sunny.UI.UIStyle.Custom;
            this.LblSecond3.TabIndex = 41;
            this.LblSecond3.Text = global::Module1.SERT("", 935393842);
            this.LblSecond3.TextAlign = ContentAlignment.MiddleLeft;
            this.LblSecond3.ZoomScaleRect = new Rectangle(0, 0, 0, 0);

            this.IntervalDetailMin.ButtonFillColor = Color.FromArgb(0, 190, 172);
            this.IntervalDetailMin.ButtonFillHoverColor = Color.FromArgb(51, 203, 189);
            this.IntervalDetailMin.ButtonFillPressColor = Color.FromArgb(0, 152, 138);
            this.IntervalDetailMin.ButtonRectColor = Color.FromArgb(0, 190, 172);
            this.IntervalDetailMin.ButtonRectHoverColor = Color.FromArgb(51, 203, 189);
            this.IntervalDetailMin.ButtonRectPressColor = Color.FromArgb(0, 152, 138);
            this.IntervalDetailMin.Cursor = Cursors.IBeam;
            // The lower box of the pair starts at 1, below the 5 in IntervalDetailMax.
            this.IntervalDetailMin.DoubleValue = 1D;
            this.IntervalDetailMin.FillColor2 = Color.FromArgb(238, 251, 250);
            this.IntervalDetailMin.Font = new Font(global::Module1.SERT("", 1145866721), 12F);
            this.IntervalDetailMin.IntValue = 1;
            this.IntervalDetailMin.Location = new Point(187, 315);
            this.IntervalDetailMin.Margin = new Padding(4, 5, 4, 5);
            this.IntervalDetailMin.MinimumSize = new Size(1, 16);
            this.IntervalDetailMin.Name = global::Module1.SERT("Π·ΝΌΛΟΈ΅έΌΝΈ\u0380΅Τ\u0380·", 2059076585);
            this.IntervalDetailMin.RectColor = Color.FromArgb(0, 190, 172);
        }
    }
}
