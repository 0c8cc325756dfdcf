using System;

namespace SeldeTro
{
    // Used by AutomaticReportSender.CheckAndSend.cs (date check and error logging of the statistics mail)
    public static class ReportExtensions
    {
        /// <summary>True for DateTime.MinValue (a date never set).</summary>
        public static bool IsNullOrMinValueDate(this DateTime value) => value == DateTime.MinValue;

        /// <summary>Writes the exception to the program's log.</summary>
        public static void LogError(this Exception ex) => NLog.LogManager.GetLogger("SeldeTro").Error(ex);
    }
}
