/*
 * Four responses; CloseApp is 0, so an unset mode reads as CloseApp.
 */
namespace SeldeTro.BusinessLogic;

public enum ViolationActionMode
{
    CloseApp,
    LockScreen,
    CloseAndLock,
    WarnOnly
}
