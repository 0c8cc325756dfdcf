/*
 * Nine block reasons; Unknown is 0, so an unset reason reads as Unknown.
 */
namespace SeldeTro.BusinessLogic;

public enum BlockReason
{
    Unknown,
    Downtime,
    WebsiteCategory,
    WebsiteSite,
    AppLimit,
    GroupedAppsLimit,
    AudioVideoLimit,
    WhitelistLimit,
    ZenMode
}
