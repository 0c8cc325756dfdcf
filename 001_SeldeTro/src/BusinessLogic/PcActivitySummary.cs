/*
 * Plain data holder for activity figures over a period: first and last activity, total active and
 * idle time, and their percentages.
 */
using System;

namespace SeldeTro.BusinessLogic;

public partial class PcActivitySummary
{
    /// <summary>
    /// These four are nullable, so they can stay unset.
    /// </summary>
    public DateTime? FirstActivity { get; set; }
    public TimeSpan? FirstActivityTime { get; set; }
    public DateTime? LastActivity { get; set; }
    public TimeSpan? LastActivityTime { get; set; }
    public TimeSpan TotalActiveTime { get; set; }
    public TimeSpan TotalIdleTime { get; set; }
    public double ActivePercentage { get; set; }
    public double IdlePercentage { get; set; }
    public DateTime PeriodStart { get; set; }
    public DateTime PeriodEnd { get; set; }
}
