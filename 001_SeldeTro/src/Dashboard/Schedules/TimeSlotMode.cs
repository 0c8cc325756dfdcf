/*
 * Two slot modes, Downtime = 0 and FreeTime = 1, so the default is Downtime.
 */
namespace SeldeTro.Dashboard.Schedules;

public enum TimeSlotMode
{
    Downtime,
    FreeTime
}
