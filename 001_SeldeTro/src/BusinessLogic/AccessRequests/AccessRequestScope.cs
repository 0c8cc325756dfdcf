/*
 * Two scopes, Today = 0 and Always = 1, so a zeroed value means Today.
 */
namespace SeldeTro.BusinessLogic.AccessRequests;

public enum AccessRequestScope
{
    Today,
    Always
}
