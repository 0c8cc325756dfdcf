/*
 * Builds an org policy document from the local database. Per user it covers profile settings,
 * downtime windows, limits, site lists, allowances, categories and app groups. Org-wide it adds
 * productivity policies, holiday calendars, view grants, admin ids, lock screen and logo images,
 * and pending wipe directives. Build holds the shared database context lock for every read, loads
 * each table once into a list, and then filters those lists in memory by UserId. App rows are
 * resolved through a dictionary keyed by app Id. BuildProfileFields repeats the profile subset of
 * that user mapping for a single user without touching the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KaizenModel;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Builds the current policy document for the loaded org from the rows in the local database.
    public static class OrgPolicyExporter
    {
        /// <summary>
        /// The document header is filled before the lock is taken because none of it reads the
        /// database. Everything after it runs while the shared context is held.
        /// </summary>
        public static OrgPolicyDocument Build()
        {
            // generatedUtc uses the round-trip "o" format, the same format used for every other
            // timestamp in the document.
            OrgPolicyDocument document = new OrgPolicyDocument
            {
                orgCode = OrgPolicyState.OrgCode,
                generatedUtc = DateTime.UtcNow.ToString("o"),
                sourceMachine = OrgPolicyHttp.MachineId(),
                loggedUserMode = SafeLoggedUserMode()
            };
            // Taking this lock serializes use of the shared context with any other code that locks
            // the same object, so the reads below see no concurrent changes made through it.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                CustomDbContext dbContextObj = staticClassApplication.ucCustomDbContextObj;
                // Clearing the tracker first means the queried rows are materialized fresh rather
                // than resolved to entity instances already tracked, possibly with unsaved edits,
                // in the shared context.
                dbContextObj.ChangeTracker.Clear();
                List<User> users = dbContextObj.Users.ToList();
                List<NewRunningApp> appList = dbContextObj.RunningApps.ToList();
                // ToDictionary throws if two rows share an Id. Limit and category rows whose AppId
                // is not a key here are dropped further down rather than failing the lookup.
                Dictionary<int, NewRunningApp> appNameById = appList.ToDictionary(x => x.Id);
                List<AppUserDurationLimit> appDurationLimits = dbContextObj.AppUserDurationLimits.ToList();
                List<CategoryDurationLimit> categoryDurationLimits = dbContextObj.CategoryDurationLimits.ToList();
                List<BlackList> blackList = dbContextObj.liBlacklist.ToList();
                List<WhiteList> whiteList = dbContextObj.liWhitelist.ToList();
                List<AppAllowance> appAllowances;
                // Only this query is guarded. If it throws, allowances export as empty lists,
                // while a failure in any other query propagates out of Build and the lock is
                // released on the way out.
                try
                {
                    appAllowances = dbContextObj.AppAllowances.ToList();
                }
                catch
                {
                    appAllowances = new List<AppAllowance>();
                }
                List<ApplicationCategory> appCategories = dbContextObj.ApplicationCategories.ToList();
                List<WebsiteCategoryProd> webCategories = dbContextObj.WebsiteCategorysProd.ToList();
                List<RunningAppListForCombined> groups = dbContextObj.RunningAppListForCombineds.ToList();
                // Each user row becomes one OrgUserDto, and all per-user collections are filtered
                // from the lists loaded above by matching UserId against user.Id.
                foreach (User user in users)
                {
                    // Users with no SyncId are left out of the document entirely, and they are
                    // also excluded from adminSyncIds below.
                    if (string.IsNullOrEmpty(user.SyncId))
                        continue;
                    // The avatar is encoded from ImageName into a base64 string and a hash, which
                    // are exported as a pair.
                    var (avatarB64, avatarHash) = OrgAvatarCodec.Encode(user.ImageName);
                    // Nullable strings become empty strings so these fields are never null in the
                    // document. screenshotDeleteAllowed is true unless the stored value is exactly
                    // false, so an unset value exports as allowed.
                    OrgUserDto dto = new OrgUserDto
                    {
                        syncId = user.SyncId, isKid = user.IsKid,
                        profileModifiedUtc = user.ProfileModifiedUtc?.ToString("o") ?? "",
                        name = user.Name ?? "", email = user.Email ?? "", customIdentifier = user.CustomIdentifier ?? "", pin = user.Pin ?? "",
                        avatarBase64 = avatarB64, avatarHash = avatarHash, trackingActiveDays = user.TrackingActiveDays ?? "",
                        trackingStartTimeTicks = user.TrackingStartTimeTicks, trackingEndTimeTicks = user.TrackingEndTimeTicks,
                        minOneDayHour = user.MinOneDayHour, minOneWeekHour = user.MinOneWeekHour, minOneMonthHour = user.MinOneMonthHour,
                        assessByActiveHours = user.AssessByActiveHours, age = user.Age, schoolClass = user.SchoolClass ?? "",
                        insightTone = user.InsightTone ?? "", insightsEnabled = user.InsightsEnabled, userMode = user.UserMode ?? "", trackingAlwaysOn = user.TrackingAlwaysOn,
                        allowPauseTracking = user.AllowPauseTracking, takeRandomPics = user.TakeRandomPics, randomPicsInterval = user.RandomPicsInterval ?? "",
                        sendScreenshotInMail = user.SendScreenshotInMail, blurScreenshots = user.BlurScreenshots, ruleBrokenEmailEnabled = user.RuleBrokenEmailEnabled,
                        screenshotDeleteAllowed = user.ScreenshotDeleteAllowed != false, maxScreenshotDeletesPerDay = user.MaxScreenshotDeletesPerDay,
                        sosMaxPerDay = user.SosMaxPerDay, sosMaxPerWindow = user.SosMaxPerWindow, sosWindowHours = user.SosWindowHours,
                        restartProtectionEnabled = user.RestartProtectionEnabled, fastBootLockEnabled = user.FastBootLockEnabled, violationAction = user.ViolationAction ?? "",
                        noLockOnDowntimeTamper = user.NoLockOnDowntimeTamper,
                        accessRequestsEnabled = user.AccessRequestsEnabled,
                        accessRequestsPerDay = user.AccessRequestsPerDay,
                        pauseKeepsGroupLimit = user.PauseKeepsGroupLimit,
                        holidayCalendarName = user.HolidayCalendarName ?? "",
                        closeWindowOnViolation = user.CloseWindowOnViolation,
                        dailyReportEnabled = user.DailyReportEnabled,
                        officeSummaryReportEnabled = user.OfficeSummaryReportEnabled,
                        canViewOwnActivity = user.CanViewOwnActivity,
                        ageGroupCategoryAllowed = user.AgeGroupCategoryAllowed ?? "",
                        focusLockEnabled = user.FocusLockEnabled,
                        focusLockUnprodPct = user.FocusLockUnprodPct,
                        focusLockWindowMin = user.FocusLockWindowMin,
                        focusLockHeadsUpMin = user.FocusLockHeadsUpMin,
                        focusLockLockMin = user.FocusLockLockMin,
                        screenBreakEnabled = user.ScreenBreakEnabled,
                        screenBreakActiveMin = user.ScreenBreakActiveMin,
                        screenBreakWindowMin = user.ScreenBreakWindowMin,
                        screenBreakIdleMaxMin = user.ScreenBreakIdleMaxMin,
                        screenBreakHeadsUpMin = user.ScreenBreakHeadsUpMin,
                        screenBreakRestMin = user.ScreenBreakRestMin
                    };
                    // Slots 0 to 3 of the deny and allow arrays are filled from the user's four
                    // numbered windows. A missing start or end becomes an empty string through
                    // Window.
                    dto.downtime.deny[0] = Window(user.dtOneStartDeny, user.dtOneEndDeny);
                    dto.downtime.deny[1] = Window(user.dtTwoStartDeny, user.dtTwoEndDeny);
                    dto.downtime.deny[2] = Window(user.dtThreeStartDeny, user.dtThreeEndDeny);
                    dto.downtime.deny[3] = Window(user.dtFourStartDeny, user.dtFourEndDeny);
                    dto.downtime.allow[0] = Window(user.dtOneStartAllow, user.dtOneEndAllow);
                    dto.downtime.allow[1] = Window(user.dtTwoStartAllow, user.dtTwoEndAllow);
                    dto.downtime.allow[2] = Window(user.dtThreeStartAllow, user.dtThreeEndAllow);
                    dto.downtime.allow[3] = Window(user.dtFourStartAllow, user.dtFourEndAllow);

                    // Each limit takes exename, customname and appType from the matched app row.
                    // Weekday is uppercased, so "mon" and "Mon" both export as "MON", and a null
                    // weekday becomes "".
                    dto.appLimits = appDurationLimits
                        .Where(x => x.UserId == user.Id && appNameById.ContainsKey(x.AppId))
                        .Select(x => new OrgAppLimitDto
                        {
                            exename = appNameById[x.AppId].exename, customname = appNameById[x.AppId].customname,
                            appType = appNameById[x.AppId].appType.ToString(),
                            weekday = (x.Weekday ?? "").ToUpperInvariant(), durationInSecAllowed = x.DurationInSecAllowed,
                            durationSelectedText = x.DurationSelectedText ?? ""
                        }).ToList();
                    // Category limits reference the category by name and need no app lookup.
                    // Weekday gets the same uppercasing as app limits.
                    dto.categoryLimits = categoryDurationLimits
                        .Where(x => x.UserId == user.Id)
                        .Select(x => new OrgCategoryLimitDto
                        {
                            categoryName = x.CategoryName ?? "", weekday = (x.Weekday ?? "").ToUpperInvariant(), durationInSecAllowed = x.DurationInSecAllowed,
                            durationSelectedText = x.DurationSelectedText ?? ""
                        }).ToList();
                    // urlAsTyped is kept as entered, but urlExcluded is trimmed and lowercased, so
                    // " Example.COM " exports as "example.com". The whitelist below is mapped the
                    // same way.
                    dto.siteBlacklist = blackList
                        .Where(x => x.UserId == user.Id)
                        .Select(x => new OrgSiteDto { urlAsTyped = x.UrlAsTyped ?? "", urlExcluded = (x.urlExcluded ?? "").Trim().ToLowerInvariant(), fullDomainAllow = x.fullDomainAllow, fullYoutubeChannelAllow = x.fullYoutubeChannelAllow, youtubeChannelName = x.youtubeChannelName ?? "" }).ToList();
                    dto.siteWhitelist = whiteList
                        .Where(x => x.UserId == user.Id)
                        .Select(x => new OrgSiteDto { urlAsTyped = x.UrlAsTyped ?? "", urlExcluded = (x.urlExcluded ?? "").Trim().ToLowerInvariant(), fullDomainAllow = x.fullDomainAllow, fullYoutubeChannelAllow = x.fullYoutubeChannelAllow, youtubeChannelName = x.youtubeChannelName ?? "" }).ToList();
                    // exename is trimmed and lowercased like urlExcluded. Missing expiry or
                    // approval dates export as empty strings rather than null.
                    dto.appAllowances = appAllowances
                        .Where(x => x.UserId == user.Id)
                        .Select(x => new OrgAppAllowanceDto { exename = (x.exename ?? "").Trim().ToLowerInvariant(), source = x.Source ?? "", expiresAt = x.ExpiresAt?.ToString("o") ?? "", approvedUtc = x.ApprovedUtc?.ToString("o") ?? "", requestId = x.RequestId ?? "", channelHandleUrl = x.ChannelHandleUrl ?? "" }).ToList();
                    // App category rows are dropped when their AppId has no matching app row, the
                    // same rule applied to app limits.
                    dto.appCategories = appCategories
                        .Where(x => x.UserId == user.Id && appNameById.ContainsKey(x.AppId))
                        .Select(x => new OrgAppCategoryDto { exename = appNameById[x.AppId].exename, prodCategory = x.ProdCategory ?? "" }).ToList();
                    dto.webCategories = webCategories
                        .Where(x => x.UserId == user.Id)
                        .Select(x => new OrgWebCategoryDto { domain = x.Domain ?? "", produCategory = x.ProduCategory ?? "" }).ToList();
                    // Unlike app and category limits, the group weekday is copied without
                    // uppercasing.
                    dto.appGroups = groups
                        .Where(x => x.UserId == user.Id)
                        .Select(x => new OrgAppGroupDto { exenameCsv = x.exenameCsv ?? "", weekday = x.Weekday ?? "", durationInSecAllowed = x.DurationInSecAllowed, durationSelectedText = x.DurationSelectedText ?? "",
                            windowText = x.WindowText ?? "", violationAction = x.ViolationAction ?? "", pauseKeepsGroupLimit = x.PauseKeepsGroupLimit,
                            scope = x.Scope ?? "", initialSec = x.InitialSec, initialPerPeriod = x.InitialPerPeriod }).ToList();
                    document.users.Add(dto);
                }
                // The productivity policies are org-wide rather than per user. Each table is
                // loaded in full, and rows with an empty name are then discarded in memory.
                document.categoryPolicies = dbContextObj.CategoryProductivities.ToList()
                    .Where(x => !string.IsNullOrEmpty(x.CategoryName)).Select(x => new OrgCategoryPolicyDto { categoryName = x.CategoryName ?? "", prodType = x.ProdType ?? "" }).ToList();
                document.appPolicies = dbContextObj.AppProductivities.ToList()
                    .Where(x => !string.IsNullOrEmpty(x.ExeName)).Select(x => new OrgAppPolicyDto { exename = x.ExeName ?? "", prodType = x.ProdType ?? "" }).ToList();
                document.websiteCategoryOverrides = dbContextObj.WebsiteCategoryPolicies.ToList()
                    .Where(x => !string.IsNullOrEmpty(x.Domain) && !string.IsNullOrEmpty(x.CategoryName))
                    .Select(x => new OrgWebsiteCategoryOverrideDto { domain = x.Domain ?? "", categoryName = x.CategoryName ?? "" }).ToList();
                // Calendars whose name is blank or whitespace are dropped. Dates come from
                // HolidayCalendarService.ParseDates on the stored DatesJson, with null date or
                // label fields mapped to "".
                document.holidayCalendars = dbContextObj.HolidayCalendars.ToList()
                    .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                    .Select(x => new OrgHolidayCalendarDto
                    {
                        name = x.Name ?? "",
                        dates = HolidayCalendarService.ParseDates(x.DatesJson).Select(d => new OrgHolidayDateDto { date = d.date ?? "", label = d.label ?? "" }).ToList()
                    }).ToList();
                // Grants are grouped per viewer with duplicate subjects removed. For example, rows
                // (A,B), (A,B) and (A,C) export as viewer A with subjects [B, C].
                document.viewGrants = dbContextObj.UserViewGrants.ToList()
                    .Where(x => !string.IsNullOrEmpty(x.ViewerSyncId) && !string.IsNullOrEmpty(x.SubjectSyncId))
                    .GroupBy(x => x.ViewerSyncId).Select(g => new OrgViewGrantDto { viewerSyncId = g.Key, subjectSyncIds = g.Select(x => x.SubjectSyncId).Distinct().ToList() }).ToList();
                // Admins are the non-kid users that have a SyncId. This queries Users again
                // instead of reusing the list loaded earlier.
                document.adminSyncIds = dbContextObj.Users.ToList().Where(u => !u.IsKid && !string.IsNullOrEmpty(u.SyncId)).Select(u => u.SyncId).Distinct().ToList();
                document.screenshotSyncEnabled = OrgPolicyState.ScreenshotSyncEnabled;
                document.adminViewOtpEnforced = OrgPolicyState.AdminViewOtpEnforced;
                // The lock screen image is encoded into a base64 string and hash from the path the
                // application reports.
                var (lockScreenB64, lockScreenHash) = OrgLockScreenCodec.Encode(staticClassApplication.GetLockScreenImagePath());
                document.lockScreenImageBase64 = lockScreenB64;
                document.lockScreenImageHash = lockScreenHash;
                // Shared report branding travels the same way as the lock screen image.
                document.companyName = ReportBranding.CompanyName;
                // The logo goes through its own codec and, like the avatar and lock screen image,
                // is exported as a base64 string and hash pair.
                var (logoB64, logoHash) = OrgCompanyLogoCodec.Encode(ReportBranding.LogoPath);
                document.companyLogoBase64 = logoB64;
                document.companyLogoHash = logoHash;
                // Active wipe directives come from OrgWipeDirectives rather than from this
                // context.
                document.pendingUserWipes = OrgWipeDirectives.GetActive();
                // Clearing again leaves none of the entities loaded here tracked in the shared
                // context once the lock is released.
                dbContextObj.ChangeTracker.Clear();
            }
            // The document is returned after the lock is released and holds no references to
            // tracked entities.
            return document;
        }

        /// <summary>
        /// Maps the same profile fields, with the same null-to-empty handling, that Build sets at
        /// the start of each OrgUserDto. A field added to one mapping has to be added to the other
        /// to keep them matching. No lock is taken and nothing is read from the context.
        /// </summary>
        public static OrgProfileFields BuildProfileFields(User user)
        {
            var (avatarB64, avatarHash) = OrgAvatarCodec.Encode(user.ImageName);
            return new OrgProfileFields
            {
                name = user.Name ?? "", email = user.Email ?? "", customIdentifier = user.CustomIdentifier ?? "", pin = user.Pin ?? "",
                avatarBase64 = avatarB64, avatarHash = avatarHash, trackingActiveDays = user.TrackingActiveDays ?? "",
                trackingStartTimeTicks = user.TrackingStartTimeTicks, trackingEndTimeTicks = user.TrackingEndTimeTicks,
                minOneDayHour = user.MinOneDayHour, minOneWeekHour = user.MinOneWeekHour, minOneMonthHour = user.MinOneMonthHour,
                assessByActiveHours = user.AssessByActiveHours, age = user.Age, schoolClass = user.SchoolClass ?? "",
                insightTone = user.InsightTone ?? "", insightsEnabled = user.InsightsEnabled
            };
        }

        /// <summary>
        /// Returns the logged-in user's UserMode, or the name of LoggedUserModeEnum.Child when that
        /// mode is null.
        /// </summary>
        public static string SafeLoggedUserMode()
        {
            return staticClassApplication.loggedUserObj.UserMode
                ?? LoggedUserModeEnum.Child.ToString();
        }

        /// <summary>
        /// Start and end are formatted independently, so a window with only a start exports with
        /// end as "", and a window with neither exports as two empty strings.
        /// </summary>
        private static OrgTimeWindowDto Window(DateTime? start, DateTime? end) => new OrgTimeWindowDto { start = start?.ToString("o") ?? "", end = end?.ToString("o") ?? "" };
    }
}
