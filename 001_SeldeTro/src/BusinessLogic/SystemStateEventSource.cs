/*
 * Two event sources, WindowsEventLog = 0 and AppRuntime = 1, so the default is WindowsEventLog.
 */
namespace SeldeTro.BusinessLogic;

public enum SystemStateEventSource
{
    WindowsEventLog,
    AppRuntime
}
