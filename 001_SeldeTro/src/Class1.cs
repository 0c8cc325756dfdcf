/*
 * Declares plain data holders with public get/set properties: per-operation success, failure and
 * pending counts, a per-day tally of scans, viruses and malware with timestamps, and a weekly
 * summary with log counts, a virus count and total durations.
 */
using System;
using System.Collections.Generic;

namespace SeldeTro
{
    internal class Class1
    {
    }

    public class OperationStat
    {
        /// <summary>
        /// Copies each argument unchanged into the matching property, with no checks, so a null
        /// type or negative counts are stored as given.
        /// </summary>
        public OperationStat(string operationType, int success, int fail, int pending)
        {
            OperationType = operationType;
            Success = success;
            Fail = fail;
            Pending = pending;
        }

        public string OperationType { get; set; }
        public int Success { get; set; }
        public int Fail { get; set; }
        public int Pending { get; set; }
    }

    public static partial class ActivityStat
    {
        /// <summary>
        /// Static, so one list is shared for the process lifetime; readonly fixes the reference,
        /// not its contents.
        /// </summary>
        private static readonly List<OperationStat> operationStats = new List<OperationStat>();
    }

    public partial class DailyMetric
    {
        public DateTime Date { get; set; }
        public int TotalScans { get; set; }
        public int Virus { get; set; }
        public int Malware { get; set; }
        public DateTime LogTime { get; set; }
        public DateTime EventInTime { get; set; }
    }

    public class WeeklyMetric
    {
        public DateTime startTime { get; set; }
        public DateTime endTime { get; set; }
        public int MonitorLogCount { get; set; }
        public int ScanLogCount { get; set; }
        public int VirusCount { get; set; }
        public DateTime LastLogTime { get; set; }
        public DateTime LastScanTime { get; set; }
        /// <summary>
        /// TimeSpan totals start at zero until assigned.
        /// </summary>
        public TimeSpan MonitorTotalTime { get; set; }
        public TimeSpan ScanTotalTime { get; set; }
    }
}
