using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;

namespace Obsalin.Axs
{
    /// <summary>The Result tab: a grid of the leads; exports them to Excel.</summary>
    public class AxScrape : AxGrid<Lead>
    {
        private List<Lead> _draftDatas = new List<Lead>();

        /// <summary>Raised with a lead's Url when its row is double-clicked.</summary>
        public event EventHandler<string> OpenUrl;

        public AxLog Log { get; set; }
        public string ToolName { get; set; }

        public AxScrape()
        {
            Grid.CellDoubleClick += (sender, e) =>
            {
                if (e.RowIndex >= 0 && Grid.Rows[e.RowIndex].DataBoundItem is Lead lead) OpenUrl?.Invoke(this, lead.Url);
            };
        }

        /// <summary>The full list kept aside while a filter shows a part of it.</summary>
        public List<Lead> DraftDatas
        {
            get => _draftDatas;
            set => _draftDatas = value ?? new List<Lead>();
        }

        public void AddData(Lead lead)
        {
            Datas.Add(lead);
            AdaPerubahan = true;
        }

        /// <summary>
        /// Writes the leads to an .xlsx file, a header row of the lead fields then a row a lead; an empty name
        /// means a file named after the tool and the time under App.PathSessions. Returns the file's path.
        /// </summary>
        public string ExportData(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                filename = Path.Combine(App.PathSessions, $"{ToolName} {DateTime.Now:yyyyMMdd-HHmmss}.xlsx");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            var fields = typeof(Lead).GetProperties();
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Leads");
                for (int c = 0; c < fields.Length; c++)
                {
                    sheet.Cells[1, c + 1].Value = fields[c].Name;
                    for (int r = 0; r < Datas.Count; r++)
                        sheet.Cells[r + 2, c + 1].Value = fields[c].GetValue(Datas[r]);
                }
                package.SaveAs(new FileInfo(filename));
            }
            Log?.Add($@"Exported {Datas.Count} results to {filename}");
            return filename;
        }
    }
}
