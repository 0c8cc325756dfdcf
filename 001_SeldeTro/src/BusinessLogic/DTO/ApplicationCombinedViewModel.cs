/*
 * Holds one row of combined application usage for display: the app name, process, playtime and
 * last-active time, a kind that is classified on first read and then cached, and a relative "time
 * ago" text. It also provides two untyped comparers that order rows ascending by playtime seconds
 * or by last-active time.
 */
using System;
using System.Collections.Generic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using static SeldeTro.BusinessLogic.WebsiteUrlMatcher;

namespace SeldeTro.BusinessLogic.DTO
{
    public class ApplicationCombinedViewModel
    {
        public string ApplicationName { get; set; }
        public string ProcessExe { get; set; }
        /// <summary>
        /// Null until Kind is first read; from then on it holds the classified value, so a later
        /// change to ApplicationName does not reclassify the entry.
        /// </summary>
        private AppKind? _kind;
        /// <summary>
        /// How the engine acts on this entry; classified once and cached.
        /// </summary>
        public AppKind Kind => _kind ?? (_kind = ClassifyAppKind(frmRunningApps.FromDisplayName(ApplicationName))).Value;
        public string DurationUsed { get; set; }
        /// <summary>Playtime in seconds.</summary>
        public long DurationUsedInSecs { get; set; }
        public DateTime LastActive { get; set; }
        public string LastActiveText => UtilityCl.GetTimeAgo(LastActive);
    }

    /// <summary>
    /// Both arguments must be ApplicationCombinedViewModel rows, because the casts throw for any
    /// other object type.
    /// </summary>
    public class DurationInSecsDisplayComparerWITHOUT : IComparer<Object>
    {
        public int Compare(Object a, Object b)
        {
            return ((ApplicationCombinedViewModel)a).DurationUsedInSecs.CompareTo(((ApplicationCombinedViewModel)b).DurationUsedInSecs);
        }
    }

    /// <summary>
    /// Orders the rows from the earliest LastActive to the latest.
    /// </summary>
    public class LastActiveDisplayComparerWITHOUT : IComparer<Object>
    {
        public int Compare(Object a, Object b)
        {
            return DateTime.Compare(((ApplicationCombinedViewModel)a).LastActive, ((ApplicationCombinedViewModel)b).LastActive);
        }
    }
}
