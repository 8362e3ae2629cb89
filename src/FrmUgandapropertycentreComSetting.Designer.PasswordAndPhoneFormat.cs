/*
 * Continues the property-by-property setup of the same form: the phone-format label, the masked
 * password box, the prefix-filter label, the password label and the first group of PhoneFormat
 * settings. It only assigns properties on controls that must already exist. PhoneFormat's colours,
 * position and change handler are set in InitializeLoginAndDetailInterval, so both methods must
 * run before the control is complete. Here names and fonts are plain literals, not Module1.SERT
 * results.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmUgandapropertycentreComSetting
    {

        private void InitializePasswordAndPhoneFormat()
        {
            this.LblPhoneFormat.Name = "_框架_号码格式说明";
            this.LblPhoneFormat.Size = new System.Drawing.Size(160, 23);
            this.LblPhoneFormat.Style = Sunny.UI.UIStyle.Custom;
            this.LblPhoneFormat.TabIndex = 64;
            // Text starts empty here, as it does for LblFilterPhoneInitial and LblPassword, so
            // these labels show nothing until code assigns them a text.
            this.LblPhoneFormat.Text = "";
            this.LblPhoneFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblPhoneFormat.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            
            this.Password.ButtonFillColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Password.ButtonFillHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.Password.ButtonFillPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.Password.ButtonRectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Password.ButtonRectHoverColor = System.Drawing.Color.FromArgb(51, 203, 189);
            this.Password.ButtonRectPressColor = System.Drawing.Color.FromArgb(0, 152, 138);
            this.Password.Cursor = System.Windows.Forms.Cursors.IBeam;
            // Disabled at start like Username, so neither credential box accepts typing until code
            // enables it.
            this.Password.Enabled = false;
            this.Password.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
            this.Password.Font = new System.Drawing.Font("微软雅黑", 12F);
            // At y 84 it sits 31 below Username at y 53, which is Username's 29-pixel height plus
            // a 2-pixel gap. LblPassword at y 87 is centred on it the same way LblUsername is
            // centred on Username.
            this.Password.Location = new System.Drawing.Point(185, 84);
            this.Password.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Password.Maximum = 100D;
            this.Password.MinimumSize = new System.Drawing.Size(1, 16);
            this.Password.Name = "_框架_用户密码";
            // Each typed character is shown as '*' while Text keeps the real characters.
            this.Password.PasswordChar = '*';
            this.Password.RectColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Password.ScrollBarColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.Password.ShowText = false;
            this.Password.Size = new System.Drawing.Size(242, 29);
            this.Password.Style = Sunny.UI.UIStyle.Custom;
            // TabIndex 2 follows Username's 1 in the tab order.
            this.Password.TabIndex = 2;
            this.Password.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.Password.Watermark = "";
            this.Password.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            
            // A transparent back colour lets the form's background show behind the label text.
            this.LblFilterPhoneInitial.BackColor = System.Drawing.Color.Transparent;
            this.LblFilterPhoneInitial.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.LblFilterPhoneInitial.Location = new System.Drawing.Point(28, 175);
            this.LblFilterPhoneInitial.Name = "_框架_过滤前缀";
            this.LblFilterPhoneInitial.Size = new System.Drawing.Size(160, 23);
            this.LblFilterPhoneInitial.Style = Sunny.UI.UIStyle.Custom;
            this.LblFilterPhoneInitial.TabIndex = 66;
            this.LblFilterPhoneInitial.Text = "";
            this.LblFilterPhoneInitial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblFilterPhoneInitial.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            
            this.LblPassword.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.LblPassword.Location = new System.Drawing.Point(25, 87);
            this.LblPassword.Name = "_框架_密码";
            this.LblPassword.Size = new System.Drawing.Size(153, 23);
            this.LblPassword.Style = Sunny.UI.UIStyle.Custom;
            this.LblPassword.TabIndex = 49;
            this.LblPassword.Text = "";
            this.LblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblPassword.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            
            // With no data source, the drop-down shows whatever is placed in its Items collection.
            this.PhoneFormat.DataSource = null;
            // DropDownList lets the user only pick a listed format and not type a free one.
            this.PhoneFormat.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.PhoneFormat.FillColor = System.Drawing.Color.White;
            this.PhoneFormat.FillColor2 = System.Drawing.Color.FromArgb(238, 251, 250);
            this.PhoneFormat.FilterMaxCount = 50;
            this.PhoneFormat.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.PhoneFormat.ItemHoverColor = System.Drawing.Color.FromArgb(204, 242, 238);
        }
    }
}
