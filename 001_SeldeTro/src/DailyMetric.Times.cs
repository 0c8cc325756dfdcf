using System;

namespace SeldeTro
{
    // Used by frmEODReportSender.ServerUsersVariant.cs (calendar metrics of a day) and the AutomaticReportSender report steps
    public partial class DailyMetric
    {
        public TimeSpan TotalTime { get; set; }
        public TimeSpan ActiveTime { get; set; }
        public TimeSpan IdleTime { get; set; }
        public DateTime FirstActivity { get; set; }
        public DateTime LastActivity { get; set; }
    }
}
