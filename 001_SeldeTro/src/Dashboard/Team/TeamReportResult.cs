/*
 * Holds one team report: its date range and label, three counts and four view-model lists.
 */
using Microsoft.Data.Sqlite;

namespace SeldeTro.Dashboard.Team
{
    #region ============================ DTO ============================
    public class TeamReportResult
    {
        public string FromDate { get; set; } = "";
        public string ToDate { get; set; } = "";
        public string PeriodLabel { get; set; } = "";

        public int SubjectCount { get; set; }
        public int DayRecordCount { get; set; }
        public int DayCount { get; set; }

        /// <summary>
        /// Each list starts empty, so callers can enumerate it without a null check unless a setter
        /// assigns null.
        /// </summary>
        public List<SnapshotVm> Snapshot { get; set; } = new();
        public List<ProductivityVm> Productivity { get; set; } = new();
        public List<AttendanceVm> Attendance { get; set; } = new();
        public List<TrendVm> Trends { get; set; } = new();
    }
    #endregion
}
