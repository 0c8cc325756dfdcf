using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy;

// The applier's public surface (stripped from the pieces; written from OrgPolicyService and the
// steps of OrgPolicyApplier.UserRuleSteps): the published document is written into this program's own tables.
public static partial class OrgPolicyApplier
{
    public sealed class ApplyOutcome
    {
        public List<string> errors { get; set; } = new List<string>();
        public int usersApplied { get; set; }
    }

    /// <summary>Upserts every published user by SyncId with their profile and rules, then the shared category/app/site policies.</summary>
    public static ApplyOutcome Apply(OrgPolicyDocument doc)
    {
        var outcome = new ApplyOutcome();
        if (doc == null) { outcome.errors.Add("no document"); return outcome; }
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            using var context = new CustomDbContext();
            var appIds = context.RunningApps.ToList().Where(a => !string.IsNullOrEmpty(a.exename))
                .GroupBy(a => a.exename.Trim().ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Id);
            var usersByKey = context.Users.ToList().Where(u => !string.IsNullOrEmpty(u.SyncId))
                .GroupBy(u => u.SyncId).ToDictionary(g => g.Key, g => g.First());
            foreach (var orgUser in doc.users ?? new List<OrgUserDto>())
            {
                if (string.IsNullOrEmpty(orgUser?.syncId)) continue;
                try
                {
                    if (!usersByKey.TryGetValue(orgUser.syncId, out var user))
                    {
                        user = new User { SyncId = orgUser.syncId };
                        context.Users.Add(user);
                        usersByKey[orgUser.syncId] = user;
                    }
                    ApplyProfile(user, orgUser);
                    // A new user gets its Id here; the rules rows below refer to it.
                    context.SaveChanges();
                    ApplyUserRules(context, user.Id, orgUser, appIds);
                    context.SaveChanges();
                    outcome.usersApplied++;
                }
                catch (Exception ex) { outcome.errors.Add(orgUser.syncId + ": " + ex.Message); }
            }
            try
            {
                DateTime now = DateTime.UtcNow;
                foreach (var c in doc.categoryPolicies ?? new List<OrgCategoryPolicyDto>())
                {
                    if (string.IsNullOrWhiteSpace(c.categoryName)) continue;
                    var row = context.CategoryProductivities.FirstOrDefault(x => x.CategoryName == c.categoryName);
                    if (row == null) context.CategoryProductivities.Add(row = new CategoryProductivity { CategoryName = c.categoryName });
                    row.ProdType = c.prodType; row.UpdatedUtc = now;
                }
                foreach (var a in doc.appPolicies ?? new List<OrgAppPolicyDto>())
                {
                    if (string.IsNullOrWhiteSpace(a.exename)) continue;
                    var row = context.AppProductivities.FirstOrDefault(x => x.ExeName == a.exename);
                    if (row == null) context.AppProductivities.Add(row = new AppProductivity { ExeName = a.exename });
                    row.ProdType = a.prodType; row.UpdatedUtc = now;
                }
                foreach (var w in doc.websiteCategoryOverrides ?? new List<OrgWebsiteCategoryOverrideDto>())
                {
                    if (string.IsNullOrWhiteSpace(w.domain)) continue;
                    var row = context.WebsiteCategoryPolicies.FirstOrDefault(x => x.Domain == w.domain);
                    if (row == null) context.WebsiteCategoryPolicies.Add(row = new WebsiteCategoryPolicy { Domain = w.domain });
                    row.CategoryName = w.categoryName; row.UpdatedUtc = now;
                }
                context.SaveChanges();
            }
            catch (Exception ex) { outcome.errors.Add("policies: " + ex.Message); }
        }
        ReloadUsers();
        return outcome;
    }

    /// <summary>Replaces one user's rules (rules row pulled from the office) in the store.</summary>
    public static bool ApplyUserRules(string syncId, OrgUserRulesDto rules)
    {
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            using var context = new CustomDbContext();
            var user = context.Users.FirstOrDefault(u => u.SyncId == syncId);
            if (user == null) return false;
            var appIds = context.RunningApps.ToList().Where(a => !string.IsNullOrEmpty(a.exename))
                .GroupBy(a => a.exename.Trim().ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Id);
            ApplyUserRules(context, user.Id, rules, appIds);
            context.SaveChanges();
        }
        ReloadUsers();
        return true;
    }

    public static void ApplyUserRules(CustomDbContext context, int userId, OrgUserDto orgUser, Dictionary<string, int> appIds)
        => ApplyUserRules(context, userId, OrgUserRulesDto.FromUser(orgUser), appIds);

    /// <summary>The user's limits, site lists, allowances and categories become exactly the published ones.</summary>
    public static void ApplyUserRules(CustomDbContext context, int userId, OrgUserRulesDto r, Dictionary<string, int> appIds)
    {
        int AppId(string exe, string customname, string appType)
        {
            string key = (exe ?? "").Trim().ToLowerInvariant();
            if (!appIds.TryGetValue(key, out int id))
            {
                var app = new NewRunningApp { exename = exe.Trim(), customname = customname, appType = appType };
                context.RunningApps.Add(app);
                context.SaveChanges();
                appIds[key] = id = app.Id;
            }
            return id;
        }
        context.AppUserDurationLimits.RemoveRange(context.AppUserDurationLimits.Where(x => x.UserId == userId).ToList());
        context.CategoryDurationLimits.RemoveRange(context.CategoryDurationLimits.Where(x => x.UserId == userId).ToList());
        context.liBlacklist.RemoveRange(context.liBlacklist.Where(x => x.UserId == userId).ToList());
        context.liWhitelist.RemoveRange(context.liWhitelist.Where(x => x.UserId == userId).ToList());
        context.ApplicationCategories.RemoveRange(context.ApplicationCategories.Where(x => x.UserId == userId).ToList());
        context.WebsiteCategorysProd.RemoveRange(context.WebsiteCategorysProd.Where(x => x.UserId == userId).ToList());
        context.RunningAppListForCombineds.RemoveRange(context.RunningAppListForCombineds.Where(x => x.UserId == userId).ToList());
        context.AppAllowances.RemoveRange(context.AppAllowances.Where(x => x.UserId == userId).ToList());
        DateTime now = DateTime.Now;
        foreach (var l in r.appLimits ?? new List<OrgAppLimitDto>())
            if (!string.IsNullOrWhiteSpace(l.exename))
                context.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = userId, AppId = AppId(l.exename, l.customname, l.appType), Weekday = l.weekday, DurationInSecAllowed = l.durationInSecAllowed, DurationSelectedText = l.durationSelectedText });
        foreach (var l in r.categoryLimits ?? new List<OrgCategoryLimitDto>())
            if (!string.IsNullOrWhiteSpace(l.categoryName))
                context.CategoryDurationLimits.Add(new CategoryDurationLimit { UserId = userId, CategoryName = l.categoryName, Weekday = l.weekday, DurationInSecAllowed = l.durationInSecAllowed, DurationSelectedText = l.durationSelectedText });
        foreach (var s in r.siteBlacklist ?? new List<OrgSiteDto>())
            if (!string.IsNullOrWhiteSpace(s.urlExcluded))
                context.liBlacklist.Add(new BlackList { UserId = userId, UrlAsTyped = s.urlAsTyped, urlExcluded = s.urlExcluded, websiteUrl = s.urlExcluded, fullDomainAllow = s.fullDomainAllow, youtubeChannelName = s.youtubeChannelName, fullYoutubeChannelAllow = s.fullYoutubeChannelAllow, DtTimestamp = now, LastUpdateDate = now, IsActive = true });
        foreach (var s in r.siteWhitelist ?? new List<OrgSiteDto>())
            if (!string.IsNullOrWhiteSpace(s.urlExcluded))
                context.liWhitelist.Add(new WhiteList { UserId = userId, UrlAsTyped = s.urlAsTyped, urlExcluded = s.urlExcluded, WebsiteUrl = s.urlExcluded, fullDomainAllow = s.fullDomainAllow, youtubeChannelName = s.youtubeChannelName, fullYoutubeChannelAllow = s.fullYoutubeChannelAllow,
                    ChannelHandleUrl = s.channelHandleUrl, Source = s.source, RequestId = s.requestId, ApprovedUtc = Utc(s.approvedUtc), ExpiresAt = Utc(s.expiresAt), DtTimestamp = now, LastUpdateDate = now, IsActive = true });
        foreach (var c in r.appCategories ?? new List<OrgAppCategoryDto>())
            if (!string.IsNullOrWhiteSpace(c.exename))
                context.ApplicationCategories.Add(new ApplicationCategory { UserId = userId, AppId = AppId(c.exename, null, null), ApplicationName = c.exename, ProdCategory = c.prodCategory, LastModified = now });
        foreach (var c in r.webCategories ?? new List<OrgWebCategoryDto>())
            if (!string.IsNullOrWhiteSpace(c.domain))
                context.WebsiteCategorysProd.Add(new WebsiteCategoryProd { UserId = userId, Domain = c.domain, ProduCategory = c.produCategory, LastModified = now });
        foreach (var g in r.appGroups ?? new List<OrgAppGroupDto>())
            if (!string.IsNullOrWhiteSpace(g.exenameCsv))
                context.RunningAppListForCombineds.Add(new RunningAppListForCombined { UserId = userId, exenameCsv = g.exenameCsv, Weekday = g.weekday, DurationInSecAllowed = g.durationInSecAllowed, DurationSelectedText = g.durationSelectedText,
                    WindowText = g.windowText, ViolationAction = g.violationAction, PauseKeepsGroupLimit = g.pauseKeepsGroupLimit, Scope = g.scope, InitialSec = g.initialSec, InitialPerPeriod = g.initialPerPeriod });
        foreach (var a in r.appAllowances ?? new List<OrgAppAllowanceDto>())
            if (!string.IsNullOrWhiteSpace(a.exename))
                context.AppAllowances.Add(new AppAllowance { UserId = userId, exename = a.exename, Source = a.source, RequestId = a.requestId, ApprovedUtc = Utc(a.approvedUtc), ExpiresAt = Utc(a.expiresAt), ChannelHandleUrl = a.channelHandleUrl });
    }

    /// <summary>A PC joining an office drops its own users; the office's users replace them.</summary>
    public static void WipeAllUsersForJoin()
    {
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            using var context = new CustomDbContext();
            context.AppUserDurationLimits.RemoveRange(context.AppUserDurationLimits.ToList());
            context.CategoryDurationLimits.RemoveRange(context.CategoryDurationLimits.ToList());
            context.liBlacklist.RemoveRange(context.liBlacklist.ToList());
            context.liWhitelist.RemoveRange(context.liWhitelist.ToList());
            context.ApplicationCategories.RemoveRange(context.ApplicationCategories.ToList());
            context.WebsiteCategorysProd.RemoveRange(context.WebsiteCategorysProd.ToList());
            context.Users.RemoveRange(context.Users.ToList());
            context.SaveChanges();
        }
        ReloadUsers();
    }

    private static void ApplyProfile(User u, OrgUserDto d)
    {
        u.Name = d.name; u.Email = d.email; u.CustomIdentifier = d.customIdentifier; u.Pin = d.pin; u.IsKid = d.isKid;
        u.ProfileModifiedUtc = Utc(d.profileModifiedUtc);
        u.TrackingStartTimeTicks = d.trackingStartTimeTicks; u.TrackingEndTimeTicks = d.trackingEndTimeTicks; u.TrackingActiveDays = d.trackingActiveDays;
        u.MinOneDayHour = d.minOneDayHour; u.MinOneWeekHour = d.minOneWeekHour; u.MinOneMonthHour = d.minOneMonthHour;
        u.AssessByActiveHours = d.assessByActiveHours; u.Age = d.age; u.SchoolClass = d.schoolClass;
        u.InsightTone = d.insightTone; u.InsightsEnabled = d.insightsEnabled; u.UserMode = d.userMode; u.TrackingAlwaysOn = d.trackingAlwaysOn;
        u.AccessRequestsEnabled = d.accessRequestsEnabled; u.AccessRequestsPerDay = d.accessRequestsPerDay;
        u.SosMaxPerDay = d.sosMaxPerDay; u.SosMaxPerWindow = d.sosMaxPerWindow; u.SosWindowHours = d.sosWindowHours;
        u.ViolationAction = d.violationAction; u.CloseWindowOnViolation = d.closeWindowOnViolation; u.HolidayCalendarName = d.holidayCalendarName;
    }

    private static DateTime? Utc(string s) =>
        DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : (DateTime?)null;

    // The program's user list follows the store.
    private static void ReloadUsers()
    {
        try
        {
            using var context = new CustomDbContext();
            var users = context.Users.ToList();
            lock (staticClassApplication.liUsersLock) staticClassApplication.liUsers = users;
        }
        catch (Exception ex) { staticClassApplication.logger?.Warn("Office users reload: " + ex.Message); }
    }
}
