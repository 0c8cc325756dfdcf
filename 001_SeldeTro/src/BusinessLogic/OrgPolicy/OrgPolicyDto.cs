/*
 * Plain data types describe an organisation policy document and the records that travel beside it:
 * per-user rule sets, daily usage rows, member machines and profile overrides. OrgPolicyDocument
 * is the root and holds OrgUserDto entries, and each of those carries its own rule lists.
 * OrgUserRulesDto.FromUser lifts those lists out of a user into a standalone object, while the
 * push, row and usage types carry rules, usage details and profile fields as JSON text in string
 * properties. No type here validates anything: strings start empty, lists start empty and nullable
 * numbers start null, so readers must handle empty values themselves.
 */
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Root of the org-wide policy. Besides the users it holds org-level app and category
    /// classifications, website category overrides, view grants, holiday calendars, admin sync ids,
    /// branding images and pending wipe directives.
    /// </summary>
    public class OrgPolicyDocument
    {
        /// <summary>
        /// A const is baked into callers at compile time, so raising it only reaches code that is
        /// rebuilt; new documents pick it up through the formatVersion initializer.
        /// </summary>
        public const int CurrentFormatVersion = 2;
        /// <summary>
        /// Defaults to 2 on construction, so a document whose input never sets this property
        /// reports version 2 rather than 0.
        /// </summary>
        public int formatVersion { get; set; } = CurrentFormatVersion;
        public string orgCode { get; set; } = "";
        /// <summary>
        /// Timestamps here and throughout are plain strings, so nothing parses or checks their
        /// format; comparing or ordering them depends on every producer writing the same format.
        /// </summary>
        public string generatedUtc { get; set; } = "";
        public string sourceMachine { get; set; } = "";
        public string loggedUserMode { get; set; } = "";
        /// <summary>
        /// Starts as an empty list, not null, but the public setter can still replace it with null.
        /// </summary>
        public List<OrgUserDto> users { get; set; } = new List<OrgUserDto>();
        public List<OrgCategoryPolicyDto> categoryPolicies { get; set; } = new List<OrgCategoryPolicyDto>();
        public List<OrgAppPolicyDto> appPolicies { get; set; } = new List<OrgAppPolicyDto>();
        public List<OrgWebsiteCategoryOverrideDto> websiteCategoryOverrides { get; set; } = new List<OrgWebsiteCategoryOverrideDto>();
        public List<OrgViewGrantDto> viewGrants { get; set; } = new List<OrgViewGrantDto>();
        public List<OrgHolidayCalendarDto> holidayCalendars { get; set; } = new List<OrgHolidayCalendarDto>();
        /// <summary>
        /// A bare list of sync id strings; nothing here prevents duplicates or checks that each id
        /// matches a user in users.
        /// </summary>
        public List<string> adminSyncIds { get; set; } = new List<string>();
        /// <summary>
        /// Image bytes are carried inline as base64 text beside a separate hash string, and nothing
        /// here keeps the two consistent.
        /// </summary>
        public string lockScreenImageBase64 { get; set; } = "";
        public string lockScreenImageHash { get; set; } = "";
        public bool screenshotSyncEnabled { get; set; }
        public bool adminViewOtpEnforced { get; set; }
        /// <summary>
        /// Each directive names a sync id and a machine id, so one wipe can be aimed at one user on
        /// one machine.
        /// </summary>
        public List<OrgWipeDirectiveDto> pendingUserWipes { get; set; } = new List<OrgWipeDirectiveDto>();
        public string companyName { get; set; } = "";
        public string companyLogoBase64 { get; set; } = "";
        public string companyLogoHash { get; set; } = "";
    }

    /// <summary>
    /// One user's profile, tracking settings and limits, followed by the same nine rule collections
    /// that OrgUserRulesDto copies out.
    /// </summary>
    public class OrgUserDto
    {
        public string syncId { get; set; } = "";
        public string profileModifiedUtc { get; set; } = "";
        public string name { get; set; } = "";
        public string email { get; set; } = "";
        public string customIdentifier { get; set; } = "";
        /// <summary>
        /// Held as plain text in this type; the DTO applies no transformation to it.
        /// </summary>
        public string pin { get; set; } = "";
        public bool isKid { get; set; }
        public string avatarBase64 { get; set; } = "";
        public string avatarHash { get; set; } = "";
        /// <summary>
        /// Nullable, so null means unset, which is distinct from a value of 0.
        /// </summary>
        public long? trackingStartTimeTicks { get; set; }
        public long? trackingEndTimeTicks { get; set; }
        public string trackingActiveDays { get; set; } = "";
        public string schoolClass { get; set; } = "";
        public string insightTone { get; set; } = "";
        /// <summary>
        /// Several booleans start true, so an object built without them allows insights, always-on
        /// tracking, blurred screenshots, screenshot deletion, access requests, reports and viewing
        /// own activity.
        /// </summary>
        public bool insightsEnabled { get; set; } = true;
        public string userMode { get; set; } = "";
        public bool trackingAlwaysOn { get; set; } = true;
        /// <summary>
        /// The three minimum-hour thresholds are nullable ints, so each can be left unset
        /// independently of the others.
        /// </summary>
        public int? minOneDayHour { get; set; }
        public int? minOneWeekHour { get; set; }
        public int? minOneMonthHour { get; set; }
        public bool assessByActiveHours { get; set; }
        public int? age { get; set; }
        public string randomPicsInterval { get; set; } = "";
        public bool blurScreenshots { get; set; } = true;
        public bool allowPauseTracking { get; set; }
        public bool takeRandomPics { get; set; }
        public bool sendScreenshotInMail { get; set; }
        public bool screenshotDeleteAllowed { get; set; } = true;
        public bool ruleBrokenEmailEnabled { get; set; }
        public int maxScreenshotDeletesPerDay { get; set; }
        /// <summary>
        /// The SOS defaults work out to at most 4 per day and 1 per window, where a window is 1
        /// hour long.
        /// </summary>
        public int sosMaxPerDay { get; set; } = 4;
        public int sosMaxPerWindow { get; set; } = 1;
        public int sosWindowHours { get; set; } = 1;
        public string violationAction { get; set; } = "";
        public bool closeWindowOnViolation { get; set; }
        public bool accessRequestsEnabled { get; set; } = true;
        /// <summary>
        /// Used together with accessRequestsEnabled; the default allows 5 per day.
        /// </summary>
        public int accessRequestsPerDay { get; set; } = 5;
        public bool dailyReportEnabled { get; set; } = true;
        public bool officeSummaryReportEnabled { get; set; } = true;
        public bool canViewOwnActivity { get; set; } = true;
        public bool restartProtectionEnabled { get; set; }
        public bool fastBootLockEnabled { get; set; }
        public bool noLockOnDowntimeTamper { get; set; }
        public string ageGroupCategoryAllowed { get; set; } = "";
        public bool pauseKeepsGroupLimit { get; set; }
        /// <summary>
        /// Holds a calendar name as a string rather than a reference to an OrgHolidayCalendarDto
        /// object.
        /// </summary>
        public string holidayCalendarName { get; set; } = "";

        public bool focusLockEnabled { get; set; }
        /// <summary>
        /// Focus-lock defaults are 80 percent, a 60 window, 5 heads-up and 20 lock, with the window
        /// values in whatever unit the Min suffix names.
        /// </summary>
        public int focusLockUnprodPct { get; set; } = 80;
        public int focusLockWindowMin { get; set; } = 60;
        public int focusLockHeadsUpMin { get; set; } = 5;
        public int focusLockLockMin { get; set; } = 20;
        public bool screenBreakEnabled { get; set; }
        /// <summary>
        /// Screen-break defaults are 160 active within a 180 window, 20 maximum idle, 5 heads-up
        /// and 90 rest.
        /// </summary>
        public int screenBreakActiveMin { get; set; } = 160;
        public int screenBreakWindowMin { get; set; } = 180;
        public int screenBreakIdleMaxMin { get; set; } = 20;
        public int screenBreakHeadsUpMin { get; set; } = 5;
        public int screenBreakRestMin { get; set; } = 90;
        /// <summary>
        /// Starts as a new OrgDowntimeDto, whose deny and allow lists each hold four null slots.
        /// </summary>
        public OrgDowntimeDto downtime { get; set; } = new OrgDowntimeDto();
        /// <summary>
        /// This line and the eight after it, together with downtime, form the set of rules that
        /// FromUser copies.
        /// </summary>
        public List<OrgAppLimitDto> appLimits { get; set; } = new List<OrgAppLimitDto>();
        public List<OrgCategoryLimitDto> categoryLimits { get; set; } = new List<OrgCategoryLimitDto>();
        public List<OrgSiteDto> siteBlacklist { get; set; } = new List<OrgSiteDto>();
        public List<OrgSiteDto> siteWhitelist { get; set; } = new List<OrgSiteDto>();
        public List<OrgAppAllowanceDto> appAllowances { get; set; } = new List<OrgAppAllowanceDto>();
        public List<OrgAppCategoryDto> appCategories { get; set; } = new List<OrgAppCategoryDto>();
        public List<OrgWebCategoryDto> webCategories { get; set; } = new List<OrgWebCategoryDto>();
        public List<OrgAppGroupDto> appGroups { get; set; } = new List<OrgAppGroupDto>();
    }

    /// <summary>
    /// A time allowance for one executable. The weekday string narrows it, and durationSelectedText
    /// keeps display text beside the number of seconds.
    /// </summary>
    public class OrgAppLimitDto
    {
        public string exename { get; set; } = "";
        public string customname { get; set; } = "";
        public string appType { get; set; } = "";
        /// <summary>
        /// An int number of seconds, so a full day of 86400 is far below int's limit.
        /// </summary>
        public int durationInSecAllowed { get; set; }
        public string weekday { get; set; } = "";
        public string durationSelectedText { get; set; } = "";
    }

    /// <summary>
    /// The category counterpart of OrgAppLimitDto, keyed by categoryName instead of exename.
    /// </summary>
    public class OrgCategoryLimitDto
    {
        public string categoryName { get; set; } = "";
        public int durationInSecAllowed { get; set; }
        public string weekday { get; set; } = "";
        public string durationSelectedText { get; set; } = "";
    }

    /// <summary>
    /// One entry shared by both the blacklist and the whitelist, covering a URL or a YouTube
    /// channel. The expiry, source, approval time and request id fields let an entry record where
    /// it came from.
    /// </summary>
    public class OrgSiteDto
    {
        public string urlExcluded { get; set; } = "";
        public string youtubeChannelName { get; set; } = "";
        public bool fullDomainAllow { get; set; }
        public bool fullYoutubeChannelAllow { get; set; }
        public string urlAsTyped { get; set; } = "";
        /// <summary>
        /// A string, so an empty value and a malformed date both reach consumers unchecked.
        /// </summary>
        public string expiresAt { get; set; } = "";
        public string source { get; set; } = "";
        public string approvedUtc { get; set; } = "";
        public string requestId { get; set; } = "";
        public string channelHandleUrl { get; set; } = "";
    }

    /// <summary>
    /// Grants access to one executable, with the same expiry and origin fields as OrgSiteDto.
    /// </summary>
    public class OrgAppAllowanceDto
    {
        public string exename { get; set; } = "";
        public string channelHandleUrl { get; set; } = "";
        public string expiresAt { get; set; } = "";
        public string source { get; set; } = "";
        public string approvedUtc { get; set; } = "";
        public string requestId { get; set; } = "";
    }

    /// <summary>
    /// Assigns one executable to a category, held as a string.
    /// </summary>
    public class OrgAppCategoryDto
    {
        public string exename { get; set; } = "";
        public string prodCategory { get; set; } = "";
    }

    public class OrgWebCategoryDto
    {
        public string domain { get; set; } = "";
        public string produCategory { get; set; } = "";
    }

    /// <summary>
    /// A limit shared by several executables that are listed together in one string.
    /// </summary>
    public class OrgAppGroupDto
    {
        /// <summary>
        /// The executables sit in a single string, so splitting it, and handling empty or repeated
        /// entries, is left to consumers.
        /// </summary>
        public string exenameCsv { get; set; } = "";
        public string weekday { get; set; } = "";
        public int durationInSecAllowed { get; set; }
        public string durationSelectedText { get; set; } = "";
        public string windowText { get; set; } = "";
        public string violationAction { get; set; } = "";
        public bool pauseKeepsGroupLimit { get; set; }
        public string scope { get; set; } = "";
        /// <summary>
        /// initialSec is an int, while initialPerPeriod is free text read by consumers.
        /// </summary>
        public int initialSec { get; set; }
        public string initialPerPeriod { get; set; } = "";
    }

    /// <summary>
    /// Org-level classification of a category by name; prodType is free text.
    /// </summary>
    public class OrgCategoryPolicyDto
    {
        public string categoryName { get; set; } = "";
        public string prodType { get; set; } = "";
    }

    /// <summary>
    /// Maps a domain to a category name for the whole organisation.
    /// </summary>
    public class OrgWebsiteCategoryOverrideDto
    {
        public string domain { get; set; } = "";
        public string categoryName { get; set; } = "";
    }

    /// <summary>
    /// Org-level classification of an executable; the entry is keyed by exename alone.
    /// </summary>
    public class OrgAppPolicyDto
    {
        public string exename { get; set; } = "";
        public string prodType { get; set; } = "";
    }

    /// <summary>
    /// Several calendars can exist, and users point at one through holidayCalendarName.
    /// </summary>
    public class OrgHolidayCalendarDto
    {
        public string name { get; set; } = "";
        public List<OrgHolidayDateDto> dates { get; set; } = new List<OrgHolidayDateDto>();
    }

    /// <summary>
    /// Both the date and the label are strings, so no date parsing happens in this type.
    /// </summary>
    public class OrgHolidayDateDto
    {
        public string date { get; set; } = "";
        public string label { get; set; } = "";
    }

    /// <summary>
    /// Grants one viewer access to many subjects, with every party given as a sync id.
    /// </summary>
    public class OrgViewGrantDto
    {
        public string viewerSyncId { get; set; } = "";
        /// <summary>
        /// An empty list grants nothing, and repeated ids are not removed.
        /// </summary>
        public List<string> subjectSyncIds { get; set; } = new List<string>();
    }

    /// <summary>
    /// Identifies a wipe target by a user sync id, a machine id and the time the wipe was issued.
    /// </summary>
    public class OrgWipeDirectiveDto
    {
        public string syncId { get; set; } = "";
        public string machineId { get; set; } = "";
        public string issuedUtc { get; set; } = "";
    }

    /// <summary>
    /// Deny and allow windows sit in fixed lists of slots.
    /// </summary>
    public class OrgDowntimeDto
    {
        /// <summary>
        /// A fresh instance has Count 4 with every element null, so readers must null-check each
        /// slot instead of relying on Count; the allow list has the same shape.
        /// </summary>
        public List<OrgTimeWindowDto> deny { get; set; } = new List<OrgTimeWindowDto> { null, null, null, null };
        public List<OrgTimeWindowDto> allow { get; set; } = new List<OrgTimeWindowDto> { null, null, null, null };
    }

    /// <summary>
    /// Start and end are strings with no parsing here, so an empty value marks an unset bound.
    /// </summary>
    public class OrgTimeWindowDto
    {
        public string start { get; set; } = "";
        public string end { get; set; } = "";
    }

    /// <summary>
    /// The nine rule collections of one user, separated from the profile so they can travel on
    /// their own, for example inside rulesJson.
    /// </summary>
    public class OrgUserRulesDto
    {
        public List<OrgAppLimitDto> appLimits { get; set; } = new List<OrgAppLimitDto>();
        public List<OrgCategoryLimitDto> categoryLimits { get; set; } = new List<OrgCategoryLimitDto>();
        public List<OrgSiteDto> siteBlacklist { get; set; } = new List<OrgSiteDto>();
        public List<OrgSiteDto> siteWhitelist { get; set; } = new List<OrgSiteDto>();
        public List<OrgAppAllowanceDto> appAllowances { get; set; } = new List<OrgAppAllowanceDto>();
        public List<OrgAppCategoryDto> appCategories { get; set; } = new List<OrgAppCategoryDto>();
        public List<OrgWebCategoryDto> webCategories { get; set; } = new List<OrgWebCategoryDto>();
        public List<OrgAppGroupDto> appGroups { get; set; } = new List<OrgAppGroupDto>();
        public OrgDowntimeDto downtime { get; set; } = new OrgDowntimeDto();

        /// <summary>
        /// Copies references rather than contents, so the returned lists and downtime are the same
        /// objects the user holds, and changing one changes the other; only null members get fresh
        /// empty replacements. Passing a null u throws NullReferenceException.
        /// </summary>
        public static OrgUserRulesDto FromUser(OrgUserDto u) => new OrgUserRulesDto
        {
            appLimits = u.appLimits ?? new List<OrgAppLimitDto>(),
            categoryLimits = u.categoryLimits ?? new List<OrgCategoryLimitDto>(),
            siteBlacklist = u.siteBlacklist ?? new List<OrgSiteDto>(),
            siteWhitelist = u.siteWhitelist ?? new List<OrgSiteDto>(),
            appAllowances = u.appAllowances ?? new List<OrgAppAllowanceDto>(),
            appCategories = u.appCategories ?? new List<OrgAppCategoryDto>(),
            webCategories = u.webCategories ?? new List<OrgWebCategoryDto>(),
            appGroups = u.appGroups ?? new List<OrgAppGroupDto>(),
            downtime = u.downtime ?? new OrgDowntimeDto()
        };
    }

    /// <summary>
    /// An outgoing rules update for one user. The rules travel as text rather than as an
    /// OrgUserRulesDto.
    /// </summary>
    public class OrgUserRulesPush
    {
        public string syncId { get; set; } = "";
        /// <summary>
        /// Whatever serialized rule set the producer writes; no parsing takes place in this type.
        /// </summary>
        public string rulesJson { get; set; } = "";
        public string updatedUtc { get; set; } = "";
    }

    /// <summary>
    /// The stored form of a rules entry, with the same three fields as the push type plus
    /// updatedBy.
    /// </summary>
    public class OrgUserRulesRow
    {
        public string syncId { get; set; } = "";
        public string rulesJson { get; set; } = "";
        public string updatedUtc { get; set; } = "";
        public string updatedBy { get; set; } = "";
    }

    /// <summary>
    /// One user's usage totals for one date, with the detailed breakdowns carried as JSON strings.
    /// </summary>
    public class OrgUsageDayDto
    {
        public string syncId { get; set; } = "";
        public string userName { get; set; } = "";
        public string usageDate { get; set; } = "";
        /// <summary>
        /// The second counters are ints; a single day of activity, at most 86400 seconds, is well
        /// within range.
        /// </summary>
        public int activeSec { get; set; }
        public int idleSec { get; set; }
        public int productiveSec { get; set; }
        public int unproductiveSec { get; set; }
        public int neutralSec { get; set; }
        public int multimediaSec { get; set; }
        public int groupedSec { get; set; }
        public int distractionCount { get; set; }
        public string firstActivityUtc { get; set; } = "";
        public string lastActivityUtc { get; set; } = "";
        public string currentApp { get; set; } = "";
        /// <summary>
        /// Lists and details are carried as JSON text, so their shape is fixed only by whoever
        /// writes and reads them.
        /// </summary>
        public string topAppsJson { get; set; } = "";
        public string topSitesJson { get; set; } = "";
        public string topTitlesJson { get; set; } = "";
        public string ipLogsJson { get; set; } = "";
        public string pcStateJson { get; set; } = "";
        public int emailsSent { get; set; }
        public string webVisitsJson { get; set; } = "";
        public string rulesJson { get; set; } = "";
    }

    public partial class OrgUsageRow
    {
        /// <summary>
        /// The machine fields above the usage fields, plus updatedUtc at the end, are what set this
        /// row apart from OrgUsageDayDto; every other field matches it by name and type.
        /// </summary>
        public string machineId { get; set; } = "";
        public string machineName { get; set; } = "";
        public string machineIdentifier { get; set; } = "";
        public string syncId { get; set; } = "";
        public string userName { get; set; } = "";
        public string usageDate { get; set; } = "";
        public int activeSec { get; set; }
        public int idleSec { get; set; }
        public int productiveSec { get; set; }
        public int unproductiveSec { get; set; }
        public int neutralSec { get; set; }
        public int multimediaSec { get; set; }
        public int groupedSec { get; set; }
        public int distractionCount { get; set; }
        public string firstActivityUtc { get; set; } = "";
        public string lastActivityUtc { get; set; } = "";
        public string currentApp { get; set; } = "";
        public string topAppsJson { get; set; } = "";
        public string topSitesJson { get; set; } = "";
        public string topTitlesJson { get; set; } = "";
        public string ipLogsJson { get; set; } = "";
        public string pcStateJson { get; set; } = "";
        public int emailsSent { get; set; }
        public string webVisitsJson { get; set; } = "";
        public string rulesJson { get; set; } = "";
        public string updatedUtc { get; set; } = "";
    }

    /// <summary>
    /// One IP observation, with every field as text.
    /// </summary>
    public class OrgIpLogItem
    {
        public string ip { get; set; } = "";
        public string location { get; set; } = "";
        public string firstSeen { get; set; } = "";
        public string lastChecked { get; set; } = "";
        public string details { get; set; } = "";
    }

    /// <summary>
    /// One machine's membership and sync state within the organisation.
    /// </summary>
    public class OrgMemberRow
    {
        public string machineId { get; set; } = "";
        public string machineName { get; set; } = "";
        public string machineIdentifier { get; set; } = "";
        public string joinedUtc { get; set; } = "";
        public string lastSeenUtc { get; set; } = "";
        public string licenseState { get; set; } = "";
        public bool isMaster { get; set; }
        public string version { get; set; } = "";
        /// <summary>
        /// Nullable, so a member that has not applied a snapshot can report null instead of 0.
        /// </summary>
        public int? appliedSnapshotVersion { get; set; }
        public string lastPushUtc { get; set; } = "";
        public string lastPullUtc { get; set; } = "";
    }

    /// <summary>
    /// A profile edit for one user, tagged with the machine that made it.
    /// </summary>
    public class OrgProfileOverride
    {
        public string syncId { get; set; } = "";
        /// <summary>
        /// Stored as text; no type here parses it.
        /// </summary>
        public string fieldsJson { get; set; } = "";
        public string updatedUtc { get; set; } = "";
        public string byMachineId { get; set; } = "";
    }

    /// <summary>
    /// Repeats the profile subset of OrgUserDto, with the same names, types and defaults.
    /// </summary>
    public class OrgProfileFields
    {
        public string name { get; set; } = "";
        public string email { get; set; } = "";
        public string customIdentifier { get; set; } = "";
        public string pin { get; set; } = "";
        public string avatarBase64 { get; set; } = "";
        public string avatarHash { get; set; } = "";
        public long? trackingStartTimeTicks { get; set; }
        public long? trackingEndTimeTicks { get; set; }
        public string trackingActiveDays { get; set; } = "";
        public string schoolClass { get; set; } = "";
        public string insightTone { get; set; } = "";
        /// <summary>
        /// Starts true as it does on OrgUserDto, so a fresh instance of either type agrees on this
        /// flag.
        /// </summary>
        public bool insightsEnabled { get; set; } = true;
        public int? minOneDayHour { get; set; }
        public int? minOneWeekHour { get; set; }
        public int? minOneMonthHour { get; set; }
        public bool assessByActiveHours { get; set; }
        public int? age { get; set; }
    }
}
