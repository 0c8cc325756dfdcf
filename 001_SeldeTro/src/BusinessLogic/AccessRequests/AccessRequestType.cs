/*
 * Four request kinds, Site = 0 through Pause = 3, so the default is Site.
 */
namespace SeldeTro.BusinessLogic.AccessRequests;

public enum AccessRequestType
{
    Site,
    Channel,
    App,
    Pause
}
