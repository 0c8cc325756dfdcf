/*
 * Eleven event types numbered 0 to 10, from Boot = 0 to AppStop = 10.
 */
namespace SeldeTro.BusinessLogic;

public enum SystemStateEventType
{
    Boot,
    ShutdownClean,
    ShutdownDirty,
    Sleep,
    Resume,
    Lock,
    Unlock,
    Logon,
    Logoff,
    AppStart,
    AppStop
}
