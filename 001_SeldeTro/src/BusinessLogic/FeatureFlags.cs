/*
 * Five process-wide switches with no initializer or static constructor, so each stays false.
 */
namespace SeldeTro.BusinessLogic;

public static class FeatureFlags
{
    public static readonly bool FocusLock;
    public static readonly bool HolidayCalendar;
    public static readonly bool PauseRestriction;
    public static readonly bool WorkHourTargets;
    public static readonly bool ZenMode;
}
