/*
 * Six request states numbered 0 to 5, so a default value reads as Pending.
 */
namespace SeldeTro.BusinessLogic.AccessRequests;

public enum AccessRequestStatus
{
    Pending,
    AllowedToday,
    AllowedAlways,
    Denied,
    Expired,
    Failed
}
