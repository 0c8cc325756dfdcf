/*
 * 25 members numbered 0 to 24 with mixed casing; ToString returns each name exactly as written,
 * such as "youtube" or "PcOnTime".
 */
namespace SeldeTro.BusinessLogic;

public enum ProcessNames
{
    PcActiveTime,
    PcOnTime,
    groupedapps,
    SoundActiveTime,
    whitelist,
    youtube,
    youtubeshorts,
    saveoursoul,
    pureidle,
    whatsappweb,
    instagram,
    facebook,
    snapchat,
    reddit,
    pinterest,
    netflix,
    tiktok,
    hotstar,
    twitch,
    roblox,
    twitter,
    linkedin,
    telegram,
    WindowNotMaximized,
    ActiveWindow
}
