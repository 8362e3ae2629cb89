// Stand-in for Sunny.UI, written from this project's callers (not the real library).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sunny.UI
{
    public class UIComboBox : ComboBox
    {
        public new UIDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? UIDropDownStyle.DropDownList : UIDropDownStyle.DropDown;
            set => base.DropDownStyle = value == UIDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        /// <summary>
        /// In this stub, Style and these colour, alignment, watermark and filter properties are
        /// only stored and change nothing on screen, whereas Sunny.UI paints its combo box with
        /// them.
        /// </summary>
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color ItemHoverColor { get; set; }
        public Color ItemSelectBackColor { get; set; }
        public Color ItemSelectForeColor { get; set; }
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public string Watermark { get; set; } = "";
        public int FilterMaxCount { get; set; }
    }

    /// <summary>
    /// An editable combo box listing a tree in tree order, children indented two spaces a level. SelectedValue is a
    /// string the control keeps: setting it selects the item with that value if there is one, else clears the selection.
    /// </summary>
    public class UIComboTreeView : ComboBox
    {
        /// <summary>
        /// This stub lists the tree as flat, indented items in a standard drop-down, while
        /// Sunny.UI's UIComboTreeView drops down a real tree view.
        /// </summary>
        public class TreeItem
        {
            public string Text, Value;
            public int Level;
            public override string ToString() => new string(' ', Level * 2) + Text;
        }

        private string value = "";
        private bool quiet, hideItemText;

        public UIComboTreeView()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
            FormattingEnabled = true;
        }

        public new dynamic SelectedValue
        {
            get => this.value;
            set
            {
                string v = Convert.ToString((object)value, CultureInfo.InvariantCulture) ?? "";
                int index = Items.Cast<object>().ToList().FindIndex(i => (i as TreeItem)?.Value == v);
                if (index < 0 && SelectedIndex != -1)
                {
                    string text = Text;
                    Quietly(() => { SelectedIndex = -1; SetTextOnly(text); });
                }
                else if (index >= 0 && SelectedIndex != index) SelectedIndex = index;
                else if (index >= 0) SetTextOnly(((TreeItem)Items[index]).Text);
                this.value = v;
            }
        }

        /// <summary>Lists data (JArray or JSON text of rows) as a tree: roots are table.Select(rootFilter), children
        /// of a row the rows whose parentField equals its valueField.</summary>
        public void DataBind(object data, string textField, string valueField, string parentField, bool expandAll, string rootFilter)
        {
            DataTable table = ToTable(data);
            var items = new List<TreeItem>();
            var seen = new HashSet<string>();
            string Field(DataRow row, string column) => column != null && table.Columns.Contains(column) && !row.IsNull(column)
                ? (string)row[column] : "";
            void Add(DataRow row, int level)
            {
                string v = Field(row, valueField);
                if (!seen.Add(v)) return;
                items.Add(new TreeItem { Text = Field(row, textField), Value = v, Level = level });
                foreach (DataRow child in table.Rows)
                    if (Field(child, parentField) == v) Add(child, level + 1);
            }
            if (table.Rows.Count > 0)
                foreach (DataRow root in string.IsNullOrWhiteSpace(rootFilter) ? table.Select() : table.Select(rootFilter))
                    Add(root, 0);
            Quietly(() =>
            {
                BeginUpdate();
                Items.Clear();
                Items.AddRange(items.ToArray());
                EndUpdate();
                SelectedIndex = -1;
                SetTextOnly("");
            });
            value = "";
        }

        private static DataTable ToTable(object data)
        {
            JToken token = data is string || data == null ? new JValue(data) : data as JToken ?? JArray.FromObject(data);
            if (token is JValue jv && jv.Value is string text)
                token = text.TrimStart().StartsWith("[") ? JToken.Parse(text) : null;
            var table = new DataTable();
            foreach (JObject row in (token as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                foreach (JProperty p in row.Properties())
                    if (!table.Columns.Contains(p.Name)) table.Columns.Add(p.Name, typeof(string));
                DataRow r = table.NewRow();
                foreach (JProperty p in row.Properties())
                    r[p.Name] = p.Value.Type == JTokenType.Null ? DBNull.Value : p.Value is JValue v
                        ? (object)Convert.ToString(v.Value, CultureInfo.InvariantCulture) : p.Value.ToString(Formatting.None);
                table.Rows.Add(r);
            }
            return table;
        }

        private void Quietly(Action action)
        {
            bool was = quiet;
            quiet = true;
            try { action(); } finally { quiet = was; }
        }

        // Sets Text without ComboBox selecting an item of that text (items format as unmatchable meanwhile).
        private void SetTextOnly(string text)
        {
            hideItemText = true;
            try { Text = text; } finally { hideItemText = false; }
        }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            base.OnFormat(e);
            if (hideItemText) e.Value = "\u0001";
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!quiet && SelectedItem is TreeItem item)
            {
                value = item.Value;
                if (Text != item.Text) SetTextOnly(item.Text);
            }
            base.OnSelectedIndexChanged(e);
        }
    }
}
