/*
 * Holds the state of one working session: its code and name, search and selection settings, paging
 * position, flags, settings object, target and result lists, logs, ID lists and insert, update and
 * ignore counters. The constructor fills in starting values, and SetData later swaps in result and
 * log lists and refreshes the timestamp.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string LastProcess { get; set; }
        public string SearchKeyword { get; set; }
        public int Category { get; set; }
        /// <summary>The licence level (0 unless something sets it); never read from or written to a saved session.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Peringkat { get; set; }
        public List<string> SelectedKeywords { get; set; }
        public List<string> SelectedCountries { get; set; }
        public List<string> SelectedTargetScrapes { get; set; }
        public int TargetLimit { get; set; }
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }
        public int Page { get; set; }
        public int ScrollKe { get; set; }
        public bool IsProcessing { get; set; }
        public bool IsStopScroll { get; set; }
        /// <summary>
        /// Stored exactly as passed to the constructor, with no null check.
        /// </summary>
        public AppSettings Cfg { get; set; }
        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }
        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }
        /// <summary>
        /// These three counters start at zero, and nothing in this class changes them.
        /// </summary>
        public int JmlInsert { get; set; }
        public int JmlUpdate { get; set; }
        public int JmlIgnored { get; set; }
        /// <summary>
        /// Always UTC, set at construction and again on each SetData call.
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Sets Page and ScrollKe to 1, TargetLimit to 10 and every flag to false. Targets,
        /// Results, Logs and both ID lists start empty, but the three Selected lists stay null
        /// until a caller assigns them.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = 0;
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Keeps the caller's list references as given rather than copying them, so later changes
        /// to those lists show up here, and null arguments are stored as null.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
