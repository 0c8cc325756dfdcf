using System;

namespace SeldeTro.BusinessLogic;

// Used by ucMyUsageTab.StatsHelpers/DateShiftHelpers/FontQueryHelpers/ControlPropertyHelpers/PointerTablesChart/IdleStatsAccessors.cs (the PC Activity stats strip); filled by
// ucMyUsageTab.LoadPcActivityAsync.
public partial class PcActivitySummary
{
    public TimeSpan TotalPcOnInRange { get; set; }
    public TimeSpan TotalTrackingInRange { get; set; }
    public double PcOnPercent { get; set; }
    public double TrackingPercent { get; set; }
    /// <summary>Start of the PC's current run (the last switch to on); null when it is off.</summary>
    public DateTime? PcRunningSinceTimestamp { get; set; }
    /// <summary>How long the program has tracked without a break up to the range end; null when not tracking.</summary>
    public TimeSpan? AppRunningSinceDuration { get; set; }
}
