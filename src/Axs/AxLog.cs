/*
 * Keeps a grid of log lines: Add stamps each message with the current local time and its type and
 * success flag, then marks the data as changed. View shows each entry as hour-minute-second time,
 * type and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obsalin.Axs
{
    /// <summary>The Logs tab: a grid of the log lines (time, type, text).</summary>
    public class AxLog : AxGrid<Log>
    {
        public AxLog()
        {
            Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        }

        public void Add(string message, string type = AppColorConfig.C_INFO, bool success = true)
        {
            Datas.Add(new Log { Message = message, Type = type, IsSuccess = success, DateTime = DateTime.Now });
            // Set after every append, so each new line counts as a change.
            AdaPerubahan = true;
        }

        protected override object View(List<Log> datas) =>
            datas.Select(l => new { Time = l.DateTime.ToString("HH:mm:ss"), l.Type, l.Message }).ToList();
    }
}
