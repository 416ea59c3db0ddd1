/*
 * Every property is public and settable. The constructor fills in defaults: empty strings, empty
 * lists, zero counters, page and scroll counters at 1, a limit of 10, and a UTC timestamp. SetData
 * later swaps in whole result and log lists and refreshes that timestamp.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Obsalin
{
    public class AppSession
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string LastProcess { get; set; }
        public string SearchKeyword { get; set; }
        public string Category { get; set; }
        public int TargetLimit { get; set; }
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }
        public int Page { get; set; }
        public int ScrollKe { get; set; }
        public bool IsProcessing { get; set; }
        public bool IsStopScroll { get; set; }

        public AppSettings Cfg { get; set; }
        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }
        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }
        public int JmlInsert { get; set; }
        public int JmlUpdate { get; set; }
        public int JmlIgnored { get; set; }
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Every list starts empty rather than null, so callers can add to it without checking
        /// first. cfg is stored as passed, with no null check.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            this.Code = code;
            this.Name = name;
            this.LastProcess = "";
            this.SearchKeyword = "";
            this.Category = "";
            this.TargetLimit = 10;

            IsDebug = false;
            IsLoadImage = false;
            // Page and ScrollKe count from 1, not 0.
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;

            this.Cfg = cfg;
            this.Targets = new List<LeadTarget>();
            this.Results = new List<Lead>();
            this.Logs = new List<Log>();
            this.ListIds = new List<string>();
            this.ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // The timestamp is in UTC, so it needs converting before it is shown as local time.
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// The session keeps the caller's list references, so later changes to those lists show up
        /// here, and passing null leaves Results or Logs null.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            this.Results = results;
            this.Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
