/*
 * Three reasons where None is 2, not 0, so the default value is OfflineTooLong.
 */
namespace SeldeTro.Dashboard.Auth;

public enum AccessBlockedReason
{
    OfflineTooLong,
    Blocked,
    None
}
