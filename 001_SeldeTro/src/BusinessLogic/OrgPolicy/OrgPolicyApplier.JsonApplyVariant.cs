/*
 * Reads a JSON org policy document and writes it into the database through the one shared context,
 * returning a small JSON object of counters. The stages run in a fixed order, with SaveChanges
 * between them: users by syncId, then links between users, then item categories, app productivity
 * and duration limits, app and website allow and deny rows, category rules, web skill grants,
 * sessions, and finally a block that empties many tables and refills them from the document. Most
 * stages do not diff rows; they remove the rows whose UserTypeIdDefine equals UserType.UserTypeNo
 * and add new ones built from the document. Later stages need Ids assigned by earlier saves, so
 * the order of stages matters. Null, empty, unparseable or "null" input returns zero counts and
 * leaves the database untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using UT.Business.Catalog;
using SeldeTro.BusinessLogic.RemoteManagement.CommandHandlers;
using SeldeTro.DataAccess;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyApplier
    {
        /// <returns>{"created":n,"updated":n,"reactivated":n,"deactivated":n}</returns>
        public static string ApplyJson(string json)
        {
            // Built before any early return, so every exit path still produces a well-formed
            // counter object, with zeros if nothing was applied.
            var o = new ApplyOutcome();
            if (string.IsNullOrEmpty(json)) return o.ToJson();
            // Every stage tracks its changes on this one context, so each SaveChanges call also
            // writes whatever earlier stages left pending.
            var ctx = staticClassApplication.ucCustomDbContextObj;
            OrgPolicyDocument doc;
            // A deserialization failure is handed to RecordApplyFailure and the method returns
            // zero counts before any table is read or changed.
            try { doc = JsonSerializer.Deserialize<OrgPolicyDocument>(json); }
            catch (Exception ex) { RecordApplyFailure("Deserialize org_policy", ex); return o.ToJson(); }
            // Deserializing the JSON literal null gives a null document, which is treated the same
            // as empty input.
            if (doc == null) return o.ToJson();

            // Null type names map to the "" key. ToDictionary throws if two types share a name, or
            // if more than one type has a null name, so type names must be unique.
            var nameToId = ctx.UserTypes.ToList().ToDictionary(t => t.TypeName ?? "", t => t.Id);
            // Lookup only: a null or unknown name falls back to UserType.UserTypeNo and no new
            // type is created.
            int TypeId(string n) => nameToId.TryGetValue(n ?? "", out var id) ? id : UserType.UserTypeNo;

            // All users are loaded into memory. New rows are appended to this list so the key
            // lookup built after the first save includes them.
            var userRows = ctx.Users.ToList();
            // Rows with no SyncId are left out. When several rows share a SyncId, the first one in
            // query order is the one the document updates.
            var bySync = userRows.Where(u => !string.IsNullOrEmpty(u.SyncId))
                                 .GroupBy(u => u.SyncId)
                                 .ToDictionary(g => g.Key, g => g.First());
            var seen = new HashSet<string>();
            foreach (var u in doc.users ?? new List<OrgUserDto>())
            {
                // Entries without a syncId are ignored and add to neither counter.
                if (string.IsNullOrEmpty(u.syncId)) continue;
                seen.Add(u.syncId);
                var isNew = !bySync.TryGetValue(u.syncId, out var row);
                if (isNew)
                {
                    row = new User { SyncId = u.syncId, ImageName = new string(new char[0]) };
                    ctx.Users.Add(row);
                    // Registering the new row in bySync makes a later entry with the same syncId
                    // update it instead of inserting again. For example, two entries with syncId
                    // "a" give Created 1 and Updated 1.
                    userRows.Add(row); bySync[u.syncId] = row;
                    o.Created++;
                }
                else o.Updated++;
                // These policy fields are copied on every match, whatever the timestamps say. An
                // empty userMode, violationAction or insightTone keeps the stored value.
                row.IsKid = u.isKid; row.UserMode = string.IsNullOrEmpty(u.userMode) ? row.UserMode : u.userMode;
                row.TrackingAlwaysOn = u.trackingAlwaysOn; row.AllowPauseTracking = u.allowPauseTracking;
                row.TakeRandomPics = u.takeRandomPics; row.RandomPicsInterval = u.randomPicsInterval ?? new string(new char[0]);
                row.SendScreenshotInMail = u.sendScreenshotInMail; row.BlurScreenshots = u.blurScreenshots;
                row.RuleBrokenEmailEnabled = u.ruleBrokenEmailEnabled; row.ScreenshotDeleteAllowed = u.screenshotDeleteAllowed;
                row.MaxScreenshotDeletesPerDay = u.maxScreenshotDeletesPerDay;
                row.SosMaxPerDay = u.sosMaxPerDay; row.SosMaxPerWindow = u.sosMaxPerWindow; row.SosWindowHours = u.sosWindowHours;
                row.RestartProtectionEnabled = u.restartProtectionEnabled; row.FastBootLockEnabled = u.fastBootLockEnabled;
                row.ViolationAction = string.IsNullOrEmpty(u.violationAction) ? row.ViolationAction : u.violationAction;
                row.NoLockOnDowntimeTamper = u.noLockOnDowntimeTamper; row.AccessRequestsEnabled = u.accessRequestsEnabled;
                // Clamped to the range 1..10: 0 becomes 1, 25 becomes 10, and 4 stays 4.
                row.AccessRequestsPerDay = Math.Min(10, Math.Max(1, u.accessRequestsPerDay));
                row.PauseKeepsGroupLimit = u.pauseKeepsGroupLimit; row.HolidayCalendarName = u.holidayCalendarName ?? new string(new char[0]);
                row.CloseWindowOnViolation = u.closeWindowOnViolation;
                row.DailyReportEnabled = u.dailyReportEnabled; row.OfficeSummaryReportEnabled = u.officeSummaryReportEnabled;
                row.CanViewOwnActivity = u.canViewOwnActivity;
                row.AgeGroupCategoryAllowed = u.ageGroupCategoryAllowed ?? new string(new char[0]);
                row.FocusLockEnabled = u.focusLockEnabled;
                row.FocusLockUnprodPct = u.focusLockUnprodPct; row.FocusLockWindowMin = u.focusLockWindowMin;
                row.FocusLockHeadsUpMin = u.focusLockHeadsUpMin; row.FocusLockLockMin = u.focusLockLockMin;
                row.ScreenBreakEnabled = u.screenBreakEnabled;
                row.ScreenBreakActiveMin = u.screenBreakActiveMin; row.ScreenBreakWindowMin = u.screenBreakWindowMin;
                row.ScreenBreakIdleMaxMin = u.screenBreakIdleMaxMin; row.ScreenBreakHeadsUpMin = u.screenBreakHeadsUpMin;
                row.ScreenBreakRestMin = u.screenBreakRestMin;
                // The user's downtime section is passed to ApplyDowntime together with the row
                // being filled.
                ApplyDowntime(row, u.downtime);
                // A row with no stored timestamp compares as DateTime.MinValue, so any parsed
                // remote value is at least as new.
                var localMod = row.ProfileModifiedUtc ?? DateTime.MinValue;
                var remoteMod = ParseO(u.profileModifiedUtc);
                // New rows always take the profile fields. Existing rows take them only when the
                // remote time is not older, and ties go to the remote side: with a local value of
                // 10:00, a remote 09:00 is skipped and a remote 10:00 is applied.
                if (isNew || remoteMod >= localMod)
                {
                    row.Name = u.name ?? new string(new char[0]); row.Email = u.email ?? new string(new char[0]); row.CustomIdentifier = u.customIdentifier ?? new string(new char[0]);
                    row.Pin = u.pin ?? new string(new char[0]);
                    row.TrackingActiveDays = u.trackingActiveDays ?? new string(new char[0]);
                    row.TrackingStartTimeTicks = u.trackingStartTimeTicks; row.TrackingEndTimeTicks = u.trackingEndTimeTicks;
                    row.MinOneDayHour = u.minOneDayHour; row.MinOneWeekHour = u.minOneWeekHour; row.MinOneMonthHour = u.minOneMonthHour;
                    row.AssessByActiveHours = u.assessByActiveHours;
                    // An empty schoolClass is stored as null rather than as an empty string.
                    row.Age = u.age; row.SchoolClass = string.IsNullOrEmpty(u.schoolClass) ? null : u.schoolClass;
                    row.InsightTone = string.IsNullOrEmpty(u.insightTone) ? row.InsightTone : u.insightTone; row.InsightsEnabled = u.insightsEnabled;
                    // A remote stamp equal to MinValue keeps the stored stamp, so a missing
                    // timestamp never clears it.
                    row.ProfileModifiedUtc = remoteMod == DateTime.MinValue ? row.ProfileModifiedUtc : remoteMod;
                    // Avatar rules: base64 data is handed to OrgAvatarCodec.Apply and its file
                    // name is kept when non-empty. With no data and no hash the image is cleared.
                    // A hash without data keeps the current image.
                    if (!string.IsNullOrEmpty(u.avatarBase64))
                    {
                        var file = OrgAvatarCodec.Apply(u.syncId, u.avatarBase64, u.avatarHash);
                        if (!string.IsNullOrEmpty(file)) row.ImageName = file;
                    }
                    else if (string.IsNullOrEmpty(u.avatarHash)) row.ImageName = new string(new char[0]);
                }
            }
            // This save assigns database Ids to the new users; the link keys built next include
            // u.Id, so it must run first.
            ctx.SaveChanges();

            var userByKey = userRows
                .Select(u => new { u.Id, k = (u.UserName ?? "") + "\u0001" + (u.SchoolClass ?? "") + "\u0001" + u.SuppressionCounter + "\u0001" + u.Id })
                .GroupBy(x => x.k).ToDictionary(g => g.Key, g => g.First().Id);
            foreach (var ul in doc.userLinks ?? new List<OrgUserLinkDto>())
            {
                // Owners must be known by syncId, either already stored or created by this call;
                // unknown owners are skipped.
                if (!bySync.TryGetValue(ul.userSyncId ?? "", out var ownerRow)) continue;
                var key = (ownerRow.UserName ?? "") + "\u0001" + (ownerRow.SchoolClass ?? "") + "\u0001" + ownerRow.SuppressionCounter + "\u0001" + ownerRow.Id;
                if (!userByKey.TryGetValue(key, out var ownerId)) continue;
                // Existing links for this owner are keyed by child Id. ToDictionary throws if the
                // owner has two link rows to the same child.
                var join = ctx.UserForUsers.Where(l => l.MotherUserId == ownerId)
                              .ToDictionary(l => l.ChildUserId);
                var joinSeen = new HashSet<int>();
                foreach (var l in ul.linked ?? new List<OrgUserLinkDto>())
                {
                    if (string.IsNullOrEmpty(l.childSyncId)) continue;
                    if (!bySync.TryGetValue(l.childSyncId, out var childRow)) continue;
                    var childKey = (childRow.UserName ?? "") + "\u0001" + (childRow.SchoolClass ?? "") + "\u0001" + childRow.SuppressionCounter + "\u0001" + childRow.Id;
                    // Children that are unknown, and links from a user to itself, are skipped.
                    if (!userByKey.TryGetValue(childKey, out var childId) || childId == ownerId) continue;
                    joinSeen.Add(childId);
                    // A missing link is added and an existing one only has its HasKidAccess flag
                    // synced.
                    if (!join.TryGetValue(childId, out var jrow))
                        ctx.UserForUsers.Add(new UserForUser { MotherUserId = ownerId, ChildUserId = childId, HasKidAccess = l.hasKidAccess });
                    else if (jrow.HasKidAccess != l.hasKidAccess) jrow.HasKidAccess = l.hasKidAccess;
                }
                // For an owner listed in userLinks, any stored child that the document does not
                // mention is unlinked. Owners absent from userLinks keep their links.
                foreach (var stale in join.Keys.Where(c => !joinSeen.Contains(c)).ToList())
                    ctx.UserForUsers.Remove(join[stale]);
            }
            ctx.SaveChanges();

            // Categories are indexed by name with null taken as ""; when names repeat, the first
            // row wins.
            var catMap = ctx.ItemCategories.ToList().GroupBy(c => c.CategoryName ?? "")
                         .ToDictionary(g => g.Key, g => g.First());
            foreach (var cp in doc.categoryPolicies ?? new List<OrgCategoryPolicyDto>())
            {
                // An unknown category name creates a category with fixed defaults that belongs to
                // UserType.UserTypeNo.
                if (!catMap.TryGetValue(cp.category ?? "", out var cRow))
                {
                    cRow = new ItemCategory { CategoryName = cp.category, IsOtherCategoryAllowed = true,
                        UserTypeIdDefine = UserType.UserTypeNo, ApplicationCategoryColor = -16777216 };
                    ctx.ItemCategories.Add(cRow);
                }
                else if (cRow.UserTypeIdDefine != UserType.UserTypeNo) continue;
                cRow.IsOtherCategoryAllowed = cp.isOtherCategoryAllowed;
                cRow.IdleApplies = cp.idleApplies;
            }
            ctx.SaveChanges();

            // Reloaded after the save so new categories have Ids. The app rules and domain rules
            // further down resolve catId through this map.
            var catsByName = ctx.ItemCategories.ToList()
                             .GroupBy(c => c.CategoryName ?? "").ToDictionary(g => g.Key, g => g.First().Id);

            // The whole productivity table is cleared and rebuilt, with one row per entry of each
            // app policy.
            ctx.AppProductivities.RemoveRange(ctx.AppProductivities);
            foreach (var ap in doc.appPolicies ?? new List<OrgAppPolicyDto>())
                foreach (var en in ap.entries ?? new List<OrgAppCategoryDto>())
                    ctx.AppProductivities.Add(new AppProductivity {
                        AppName = ap.appName ?? new string(new char[0]), FilePath = new string(new char[0]),
                        ExeName = en.exename ?? new string(new char[0]), DescriptionLabel = en.descriptionLabel ?? new string(new char[0]),
                        ApplicationCategory = en.applicationCategory, Limit = en.limit, Rate = en.rate,
                        IsMainApp = 0, UserTypeIdDefine = UserType.UserTypeNo });
            // One duration limit row is added per row of each limit block, carrying that block's
            // applicationType.
            foreach (var lm in doc.limits ?? new List<OrgAppLimitDto>())
                foreach (var row in lm.rows ?? new List<OrgAppLimitDto.Row>())
                    ctx.CategoryDurationLimits.Add(new CategoryDurationLimit {
                        ApplicationType = lm.applicationType, ExeName = row.exename ?? new string(new char[0]),
                        ApplicationCategory = row.applicationCategory, UserTypeIdDefine = UserType.UserTypeNo,
                        DailyLimit = row.dailyLimit, WeeklyLimit = row.weeklyLimit, MonthlyLimit = row.monthlyLimit,
                        IsMainApp = 0, DaySlotMask = row.daySlotMask, WeekSlotMask = row.weekSlotMask,
                        MonthSlotMask = row.monthSlotMask,
                        Use24hBlock = row.use24hBlock, Use24hEndConfigObject = row.use24hEndConfigObject,
                        PermissionMaskByPublicKey = 63 });
            ctx.SaveChanges();

            // Apps are indexed by normalized name and by each exe from their CSV. When several
            // apps list the same exe, the last app wins in appByExe.
            var apps = ctx.AppMasters.ToList();
            var appByName = apps.GroupBy(a => NormAppName(a.AppName)).ToDictionary(g => g.Key, g => g.First());
            var appByExe = new Dictionary<string, AppMaster>();
            foreach (var ap in apps)
                foreach (var exe in ExeNamesOf(ap.AppExeNamesCsv)) appByExe[exe] = ap;
            // Allowances naming an app not in AppMasters are skipped.
            foreach (var wa in doc.whitelistApps ?? new List<OrgAppAllowanceDto>())
            {
                if (!appByName.TryGetValue(NormAppName(wa.appName), out var m)) continue;
                var appExes = ExeNamesOf(m.AppExeNamesCsv);
                var skillMask = WhitelistExpressMask(wa.mode, wa.skill);
                // UserTypeNo whitelist rows tied to this app by id, name or exe are removed so
                // that the row added below takes their place.
                foreach (var wl in ctx.WhiteLists.ToList())
                {
                    if (!WhitelistRowMatchesApp(wl, appByName, appByExe, m.Id, appExes)) continue;
                    ctx.WhiteLists.Remove(wl);
                }
                // Blacklist rows go through the same match, so the app is not left with a stored
                // deny row alongside the new one.
                foreach (var legacy in ctx.BlackLists.ToList())
                {
                    if (!WhitelistRowMatchesApp(legacy, appByName, appByExe, m.Id, appExes)) continue;
                    ctx.BlackLists.Remove(legacy);
                }
                // In blackList mode the app's rows are only removed and no new whitelist row is
                // written.
                if (wa.mode == "blackList") continue;
                // The app's exe names are joined with ';' and stored in both AppExeNamesCsv and
                // ExeName.
                var exeCsvWl = string.Join(";", appExes);
                var wlNew = new WhiteList {
                    AppMasterId = m.Id, AppName = m.AppName ?? new string(new char[0]),
                    ApplicationType = m.ApplicationType, AppExeNamesCsv = exeCsvWl, ExeName = exeCsvWl,
                    UserTypeIdDefine = UserType.UserTypeNo, ScanOption = 1 };
                // The new row is tagged with the name of the document's first user when that name
                // is non-empty.
                var username = doc.users?.FirstOrDefault()?.name;
                if (!string.IsNullOrEmpty(username)) wlNew.UserName = username;
                if (wa.mode == "blackList") wlNew.PermitPublicKeyMask &= unchecked((int)~skillMask);
                else wlNew.PermitPublicKeyMask = (wlNew.PermitPublicKeyMask & unchecked((int)~skillMask)) | skillMask;
                ctx.WhiteLists.Add(wlNew);
            }
            // Websites whose terminalName matches no known app are logged through
            // LogBrowserTerminalMissing and otherwise ignored here.
            foreach (var webMissing in (doc.whitelistWebs ?? new List<OrgWebsiteAllowanceDto>())
                                       .Where(w => !appByName.ContainsKey(NormAppName(w.terminalName))))
                LogBrowserTerminalMissing(webMissing.terminalName);
            // Domains are indexed twice, by normalized DomainName and by normalized DomainUrl; the
            // first row wins on duplicates. Both maps are built once and reused by every later
            // website stage.
            var domainByName = ctx.DomainLists.ToList()
                               .GroupBy(d => NormAppName(d.DomainName))
                               .ToDictionary(g => g.Key, g => g.First());
            var domainByUrl  = ctx.DomainLists.ToList()
                               .GroupBy(d => NormAppName(d.DomainUrl))
                               .ToDictionary(g => g.Key, g => g.First());
            // True when any ';'-separated part of csv normalizes to the same value as url. A null
            // or empty csv gives false.
            bool UrlCsvMatches(string? csv, string url)
            {
                if (string.IsNullOrEmpty(csv)) return false;
                var target = NormAppName(url);
                foreach (var part in csv.Split(';'))
                    if (NormAppName(part) == target) return true;
                return false;
            }
            string? FirstUrl(string? csv)
            {
                if (string.IsNullOrEmpty(csv)) return null;
                foreach (var part in csv.Split(';')) if (part.Length > 0) return part;
                return null;
            }
            // Browser permits of UserType.UserTypeNo are removed before the category bulks below
            // rebuild them.
            foreach (var b in ctx.BrowserPermits.ToList())
                if (b.UserTypeIdDefine == UserType.UserTypeNo) ctx.BrowserPermits.Remove(b);
            foreach (var wc in doc.websiteCategoryPolicyBulks ?? new List<OrgWebsiteCategoryPolicyDto>())
                foreach (var d in wc.domains ?? new List<OrgWebsiteCatDomainGrantDto>())
                {
                    // A domain grant without a url cannot be matched or stored, so it is skipped.
                    if (string.IsNullOrEmpty(d.url)) continue;
                    // The domain is looked up by name first and by url second; when neither
                    // matches, the grant is dropped.
                    if (!domainByName.TryGetValue(NormAppName(d.domain), out var dl))
                    {
                        if (domainByUrl.TryGetValue(NormAppName(d.url), out var byUrl)) dl = byUrl;
                        else continue;
                    }
                    var parentNames = (d.grants ?? new List<OrgWebsiteCatGrantDto>())
                                      .Select(g => g.category ?? "").ToHashSet();
                    // Permits in one of the granted categories whose domain list contains this url
                    // have the url taken out of the list. For example, "a.com;b.com" with url
                    // "b.com" becomes "a.com". A list left empty gets rootUrl, and when rootUrl is
                    // empty the permit is left as it is.
                    foreach (var b in ctx.BrowserPermits.ToList())
                        if (b.CategoryName != null && parentNames.Contains(b.CategoryName)
                            && UrlCsvMatches(b.DomainName, d.url!))
                        {
                            if (string.IsNullOrEmpty(d.rootUrl)) continue;
                            var rest = new List<string>();
                            foreach (var p in (b.DomainName ?? "").Split(';')) if (p.Length > 0 && NormAppName(p) != NormAppName(d.url!)) rest.Add(p);
                            if (rest.Count == 0) rest.Add(d.rootUrl);
                            b.DomainName = string.Join(";", rest);
                        }
                    foreach (var g in d.grants ?? new List<OrgWebsiteCatGrantDto>())
                    {
                        var cn = g.category ?? "";
                        // The stored value is the url itself when rootUrl's list contains it, and
                        // rootUrl otherwise. With rootUrl "x.com", url "x.com" gives "x.com" and
                        // url "y.x.com" gives "x.com".
                        var val = UrlCsvMatches(d.rootUrl, d.url!) ? d.url! : d.rootUrl;
                        if (string.IsNullOrEmpty(val)) continue;
                        // One permit is added per grant. An empty variant becomes "Generic", and
                        // Permit carries the matched domain's name.
                        ctx.BrowserPermits.Add(new BrowserPermitList {
                            CategoryName = cn, Browser = string.IsNullOrEmpty(g.variant) ? "Generic" : g.variant,
                            DomainName = val, Permit = dl.DomainName, PermitPublicKeyMask = g.permitPublicKeyMask,
                            UserTypeIdDefine = UserType.UserTypeNo,
                            IsDomainPathOnly = false, DomainUrlNoSlash = false, IsDomainPartMatch = false,
                            SchoolClass = ""});
                    }
                }
            // UserTypeNo whitelist rows are marked for removal here; the allowance loop below can
            // revive one of them.
            foreach (var w in ctx.WhiteLists.ToList())
                if (w.UserTypeIdDefine == UserType.UserTypeNo) ctx.WhiteLists.Remove(w);
            foreach (var wa in doc.websiteAllowances ?? new List<OrgWebsiteAllowanceDto>())
            {
                if (!appByName.TryGetValue(NormAppName(wa.terminalName), out var m)) continue;
                if (string.IsNullOrEmpty(wa.url)) continue;
                var mask = wa.permitPublicKeyMask;
                // The lookup uses domain, or url when domain is null, and then tries the url
                // against DomainUrl.
                if (!domainByName.TryGetValue(NormAppName(wa.domain ?? wa.url), out var dl))
                    if (!domainByUrl.TryGetValue(NormAppName(wa.url), out dl)) dl = null;
                if (dl != null)
                {
                    // Visited entries of the domain gain the allowance bits through OR, are
                    // unlocked, and default to the Productive category when they have none.
                    foreach (var gv in dl.DomainVisitedLists ?? new List<DomainVisitedList>())
                    {
                        gv.PermitPublicKeyMask |= mask;
                        gv.IsLocked = false;
                        if (gv.ApplicationCategory == null) gv.ApplicationCategory = DurationCategoryCatalog.Productive;
                    }
                    // Enumerating WhiteLists queries the database, so the match can be a row
                    // marked for removal just above. Switching its state from Deleted to Modified
                    // keeps that row and reuses it.
                    WhiteList? row = null;
                    foreach (var w in ctx.WhiteLists)
                        if (w.UserTypeIdDefine == UserType.UserTypeNo && w.DomainListId == dl.Id) { row = w; break; }
                    if (row != null && ctx.Entry(row).State == EntityState.Deleted) ctx.Entry(row).State = EntityState.Modified;
                    if (row == null)
                    {
                        row = new WhiteList { DomainListId = dl.Id };
                        ctx.WhiteLists.Add(row);
                    }
                    // The domain row is bound to the terminal app; the continue skips the URL-only
                    // path below.
                    row.AppMasterId = m.Id; row.ApplicationType = m.ApplicationType;
                    row.UserTypeIdDefine = UserType.UserTypeNo;
                    continue;
                }
                // Without a domain, a URL-only row (DomainListId 0) is reused when its ExeName
                // list contains the url and it belongs to this app or has no UrlUri.
                WhiteList? exist = null;
                foreach (var w in ctx.WhiteLists)
                    if (w.UserTypeIdDefine == UserType.UserTypeNo && w.DomainListId == 0
                        && UrlCsvMatches(w.ExeName, wa.url!) && (w.AppMasterId == m.Id || w.UrlUri == null)) { exist = w; break; }
                if (exist == null)
                    ctx.WhiteLists.Add(new WhiteList {
                        AppMasterId = m.Id, AppName = m.AppName ?? new string(new char[0]),
                        ApplicationType = m.ApplicationType, ExeName = wa.url!, AppExeNamesCsv = m.AppExeNamesCsv,
                        UserTypeIdDefine = UserType.UserTypeNo, IsHasSubDomain = true,
                        IsHasUrlPath = false, IsUrlFullMatched = false, Use24hBlock = false });
            }
            // UserTypeNo blacklist rows are removed; blacklisted apps are written as whitelist
            // rows with a deny mask below.
            foreach (var b in ctx.BlackLists.ToList())
                if (b.UserTypeIdDefine == UserType.UserTypeNo) ctx.BlackLists.Remove(b);
            foreach (var bl in doc.blacklistApps ?? new List<OrgAppAllowanceDto>())
            {
                if (!appByName.TryGetValue(NormAppName(bl.appName), out var m)) continue;
                var appExes = ExeNamesOf(m.AppExeNamesCsv);
                // Productivity rows of UserTypeNo whose normalized exe is among the app's exe
                // names are dropped for a blacklisted app.
                foreach (var app in ctx.AppProductivities.ToList())
                    if (app.UserTypeIdDefine == UserType.UserTypeNo
                        && appExes.Contains(NormAppName(app.ExeName))) ctx.AppProductivities.Remove(app);
                foreach (var wl in ctx.WhiteLists.ToList())
                {
                    if (!WhitelistRowMatchesApp(wl, appByName, appByExe, m.Id, appExes)) continue;
                    ctx.WhiteLists.Remove(wl);
                }
                // Only skill bits inside DenyOnlySkillBits and outside AllowSkillBits make it into
                // the deny row's mask.
                var denyOnly = (bl.skill & DenyOnlySkillBits) & ~AllowSkillBits;
                var exeCsv = string.Join(";", appExes);
                ctx.WhiteLists.Add(new WhiteList {
                    AppMasterId = m.Id, AppName = m.AppName ?? new string(new char[0]),
                    ApplicationType = m.ApplicationType, AppExeNamesCsv = exeCsv, ExeName = exeCsv,
                    UserTypeIdDefine = UserType.UserTypeNo, PermitPublicKeyMask = denyOnly, ScanOption = 0 });
            }
            // Each blacklisted url whose terminal app is known becomes a whitelist row with a
            // fixed mask. Urls with an unknown terminal are logged.
            foreach (var bw in doc.blacklistWebs ?? new List<OrgWebsiteAllowanceDto>())
            {
                if (string.IsNullOrEmpty(bw.url)) continue;
                if (appByName.TryGetValue(NormAppName(bw.terminalName), out var m))
                    ctx.WhiteLists.Add(new WhiteList {
                        AppMasterId = m.Id, AppName = m.AppName ?? new string(new char[0]),
                        ApplicationType = m.ApplicationType, ExeName = bw.url!, AppExeNamesCsv = m.AppExeNamesCsv,
                        UserTypeIdDefine = UserType.UserTypeNo, PermitPublicKeyMask = 0x40000000 });
                else LogBrowserTerminalMissing(bw.terminalName);
            }
            // A UserTypeNo permit whose DomainName equals a blacklisted url exactly, with no
            // normalization, has DomainName set to its Permit plus ";". For example, Permit
            // "example.com" gives "example.com;".
            foreach (var b in ctx.BrowserPermits.ToList())
                if (b.UserTypeIdDefine == UserType.UserTypeNo)
                    foreach (var bwd in doc.blacklistWebs ?? new List<OrgWebsiteAllowanceDto>())
                        if (bwd.url == b.DomainName) { b.DomainName = b.Permit + ";"; break; }

            // The four rule and link tables lose their UserTypeNo rows before the document's rules
            // are added.
            foreach (var r in ctx.ApplicationCategoryRules.ToList())
                if (r.UserTypeIdDefine == UserType.UserTypeNo) ctx.ApplicationCategoryRules.Remove(r);
            foreach (var d in ctx.DomainCategoryRules.ToList())
                if (d.UserTypeIdDefine == UserType.UserTypeNo) ctx.DomainCategoryRules.Remove(d);
            foreach (var s in ctx.WhitelistLinkSubjects.ToList())
                if (s.UserTypeIdDefine == UserType.UserTypeNo) ctx.WhitelistLinkSubjects.Remove(s);
            foreach (var p in ctx.WhitelistLinkParents.ToList())
                if (p.UserTypeIdDefine == UserType.UserTypeNo) ctx.WhitelistLinkParents.Remove(p);
            // An app rule whose category name is not in catsByName is skipped; its catId comes
            // from the map reloaded after the category save.
            foreach (var r in doc.appRules ?? new List<OrgAppRuleDto>())
            {
                if (!catsByName.TryGetValue(r.category ?? "", out var catId)) continue;
                ctx.ApplicationCategoryRules.Add(new ApplicationCategoryRule {
                    FilterMode = r.filterMode, ExeName = r.exename ?? new string(new char[0]),
                    AppName = new string(new char[0]), ParentAppPath = new string(new char[0]),
                    SchoolClass = r.schoolClass ?? new string(new char[0]),
                    ApplicationCategory = r.applicationCategory,
                    ApplicationCategoryIdDefine = catId, IsEnabled = true,
                    UserTypeIdDefine = UserType.UserTypeNo, IsDeletedAfterXDays = false });
            }
            // Domain rules follow the same category lookup as app rules, and unknown categories
            // are skipped the same way.
            foreach (var r in doc.domainRules ?? new List<OrgDomainRuleDto>())
            {
                if (!catsByName.TryGetValue(r.category ?? "", out var catId)) continue;
                ctx.DomainCategoryRules.Add(new DomainCategoryRule {
                    FilterMode = r.filterMode, DomainUrl = r.domainUrl ?? new string(new char[0]),
                    DomainName = r.domainName ?? new string(new char[0]),
                    Permit = r.permit ?? new string(new char[0]),
                    SchoolClass = r.schoolClass ?? new string(new char[0]),
                    ApplicationCategory = r.applicationCategory,
                    ApplicationCategoryIdDefine = catId, IsEnabled = true,
                    UserTypeIdDefine = UserType.UserTypeNo,
                    PermitPublicKeyMask = r.permitPublicKeyMask, IsDeletedAfterXDays = false });
            }
            // One new whitelist row per kids value is shared by every web skill grant with that
            // value.
            var bytype = new Dictionary<int, WhiteList>();
            // Subjects need their whitelist row's Id, which exists only after a save, so they are
            // held here and added after the save at 478.
            var pendingSubjects = new List<(WhiteList row, WhitelistLinkSubject subject)>();
            foreach (var ws in doc.webSkillGrants ?? new List<OrgWebSkillGrantDto>())
            {
                // Grants are matched against domains by url only; unknown urls are skipped.
                if (!domainByUrl.TryGetValue(NormAppName(ws.domainUrl), out var dl)) continue;
                foreach (var g in dl.DomainVisitedLists ?? new List<DomainVisitedList>())
                {
                    // Unlike the allowance stages, this overwrites the visited entries' mask and
                    // category instead of OR-ing the mask in.
                    g.PermitPublicKeyMask = ws.permitPublicKeyMask; g.IsLocked = false;
                    g.ApplicationCategory = ws.cat;
                }
                // A grant with a parent row id becomes a link-parent record, and no whitelist row
                // or subject is created for it.
                if (ws.parentRowId > 0)
                {
                    ctx.WhitelistLinkParents.Add(new WhitelistLinkParent {
                        DomainListId = dl.Id, SrcType = 2, SrcRowId = ws.parentRowId,
                        ApplicationType = UserType.UserTypeNo, UserTypeIdDefine = UserType.UserTypeNo,
                        PermitPublicKeyMask = 0, PseudoPermitPublicKeyMask = ws.permitPublicKeyMask,
                        UserId = ws.userId, Use24hBlock = ws.use24hBlock, Use24hEndConfigObject = ws.use24hEndConfigObject });
                    continue;
                }
                if (!bytype.TryGetValue(ws.kids, out var row))
                {
                    // The three match flags below all come from the same kid-type mask, which is
                    // derived from wllS(ws.kids).
                    var st = wllS(ws.kids); var tt = wllT(ws.kids);
                    // Exe names and ApplicationType come from the terminal's app. An unknown
                    // terminal gives an empty exe list and UserType.UserTypeNo.
                    var exe = appByName.TryGetValue(NormAppName(ws.terminalName), out var am) ? (am.AppExeNamesCsv ?? new string(new char[0])) : new string(new char[0]);
                    var ap = appByName.TryGetValue(NormAppName(ws.terminalName), out var am2) ? am2.ApplicationType : UserType.UserTypeNo;
                    row = new WhiteList {
                        AppName = terminalDisplay(ws.terminalName), ApplicationType = ap, ExeName = exe,
                        UserTypeIdDefine = UserType.UserTypeNo, DomainListId = dl.Id,
                        PermitPublicKeyMask = 0,
                        IsHasSubDomain = WhitelistQueryHelper.WideMaskIsAllSubdomainKidTypes(WhitelistKidTypeSlotHelper.CategorizeGroupListKidTypeBitMaskForQuery(StartTimeNonAuthoritative(st))),
                        IsHasUrlPath = WhitelistQueryHelper.WideMaskIsAllUrlPathUrlBlockKidTypes(WhitelistKidTypeSlotHelper.CategorizeGroupListKidTypeBitMaskForQuery(StartTimeNonAuthoritative(st))),
                        IsUrlFullMatched = WhitelistQueryHelper.WideMaskIsAllUrlFullHostUrlAllowKidTypes(WhitelistKidTypeSlotHelper.CategorizeGroupListKidTypeBitMaskForQuery(StartTimeNonAuthoritative(st))),
                        Use24hBlock = false, SchoolClassList = "" };
                    ctx.WhiteLists.Add(row);
                    bytype[ws.kids] = row;
                }
                // WhitelistRowId is still 0 for the unsaved row at this point; it is corrected
                // from pending.row.Id after the save.
                if (ws.parentRowId <= 0) pendingSubjects.Add((row, new WhitelistLinkSubject {
                    WhitelistRowId = row.Id, DomainListId = dl.Id, PermitPublicKeyMask = 0,
                    Use24hBlock = ws.use24hBlock, Use24hEndConfigObject = ws.use24hEndConfigObject,
                    ContainerProcessId = ws.containerProcessId, UserTypeIdDefine = UserType.UserTypeNo,
                    UserId = ws.userId, HeaderAppAllowMask = ws.uploadMask, SeldeTro = 0,
                    NotUploadSingleLine = "", NotUploadMutilLine = "" }));
            }
            // This query reads the database, so rows added since the last save, such as the bytype
            // rows, are not in the list and stay pending.
            foreach (var w in ctx.WhiteLists.Where(x => x.UserTypeIdDefine == UserType.UserTypeNo).ToList()) ctx.WhiteLists.Remove(w);
            foreach (var ww in doc.whitelistWebs ?? new List<OrgWebsiteAllowanceDto>())
            {
                if (string.IsNullOrEmpty(ww.url)) continue;
                if (!appByName.TryGetValue(NormAppName(ww.terminalName), out var m)) continue;
                // With no domain given, the name to look up is derived from the url by
                // VisitedDomainText.
                var dom = ww.domain ?? VisitedDomainText(ww.url!);
                if (!domainByName.TryGetValue(NormAppName(dom), out var dl))
                    if (!domainByUrl.TryGetValue(NormAppName(ww.url), out dl)) dl = null;
                if (dl != null)
                {
                    foreach (var g in dl.DomainVisitedLists ?? new List<DomainVisitedList>())
                    {
                        g.PermitPublicKeyMask |= ww.permitPublicKeyMask; g.IsLocked = false;
                        if (g.ApplicationCategory == null) g.ApplicationCategory = DurationCategoryCatalog.Productive;
                    }
                    WhiteList? row = null;
                    foreach (var w in ctx.WhiteLists)
                        if (w.UserTypeIdDefine == UserType.UserTypeNo && w.DomainListId == dl.Id) { row = w; break; }
                    // As in the allowance stage, a row removed earlier in this call can be
                    // returned by the query, and it is revived rather than duplicated.
                    if (row != null && ctx.Entry(row).State == EntityState.Deleted) ctx.Entry(row).State = EntityState.Modified;
                    if (row == null)
                    {
                        row = new WhiteList { DomainListId = dl.Id };
                        ctx.WhiteLists.Add(row);
                    }
                    row.AppMasterId = m.Id; row.ApplicationType = m.ApplicationType;
                    row.UserTypeIdDefine = UserType.UserTypeNo;
                    continue;
                }
                // URL-only rows are reused under the same rule as for websiteAllowances: a
                // matching ExeName entry, and the same app or no UrlUri.
                WhiteList? exist = null;
                foreach (var w in ctx.WhiteLists)
                    if (w.UserTypeIdDefine == UserType.UserTypeNo && w.DomainListId == 0
                        && UrlCsvMatches(w.ExeName, ww.url!) && (w.AppMasterId == m.Id || w.UrlUri == null)) { exist = w; break; }
                if (exist == null)
                    ctx.WhiteLists.Add(new WhiteList {
                        AppMasterId = m.Id, AppName = m.AppName ?? new string(new char[0]),
                        ApplicationType = m.ApplicationType, ExeName = ww.url!, AppExeNamesCsv = m.AppExeNamesCsv,
                        UserTypeIdDefine = UserType.UserTypeNo, IsHasSubDomain = true,
                        IsHasUrlPath = false, IsUrlFullMatched = false, Use24hBlock = false });
            }

            // ExecuteDelete runs in the database at once rather than at SaveChanges, so these
            // sessions are gone even if a later save fails.
            ctx.ZenModeSessions.Where(r => r.UserTypeIdDefine == UserType.UserTypeNo).ExecuteDelete();
            // Sessions are re-added from the document, with start and end parsed by ParseO.
            foreach (var s in doc.zenSessions ?? new List<OrgZenSessionDto>())
                ctx.ZenModeSessions.Add(new ZenModeSession {
                    UserId = s.networkId, DtStart = ParseO(s.start), DtEnd = ParseO(s.end),
                    IsAbortedBefore = s.abortedBefore, Origin = s.origin ?? new string(new char[0]), UserTypeIdDefine = UserType.UserTypeNo });

            // Other-category opens are removed through change tracking and rebuilt from
            // otherOpens.
            foreach (var oth in ctx.OtherCategoryOpens.Where(r => r.UserTypeIdDefine == UserType.UserTypeNo)) ctx.OtherCategoryOpens.Remove(oth);
            foreach (var op in doc.otherOpens ?? new List<OrgOtherOpenDto>())
                ctx.OtherCategoryOpens.Add(new OtherCategoryOpen {
                    UserId = op.networkId, DtStart = ParseO(op.start), DtEnd = ParseO(op.end),
                    Origin = op.origin ?? new string(new char[0]), UserTypeIdDefine = UserType.UserTypeNo });

            {
                var childNetIds = new HashSet<int>();
                foreach (var l in doc.links ?? new List<OrgLinkDto>())
                {
                    childNetIds.Add(l.childNetworkId);
                    TypeId($"linkUser_{l.childNetworkId}");
                }
                foreach (var d in doc.devices ?? new List<OrgDeviceDto>())
                    if (!string.IsNullOrEmpty(d.linkTypeName))
                        TypeId(string.IsNullOrEmpty(d.linkTypeName) ? $"linkUser_{d.networkId}" : d.linkTypeName);
                foreach (var g in doc.viewGrants ?? new List<OrgViewGrantDto>())
                    if (childNetIds.Contains(g.childNetworkId))
                        TypeId(string.IsNullOrEmpty(g.mainTypeName) ? $"mainUser_{g.childNetworkId}" : g.mainTypeName);
                var ownLinkRow = doc.links?.Where(l => l.isMain).OrderBy(l => l.networkId).FirstOrDefault();
                if (ownLinkRow != null)
                    TypeId($"linkUser_{ownLinkRow.childNetworkId}");
                foreach (var tc in doc.typeCategories ?? new List<OrgTypeCategoryDto>())
                {
                    bool linkedType = false;
                    foreach (var cn in ctx.ItemCategories)
                        if (cn.UserTypeIdDefine != UserType.UserTypeNo) continue;
                        else if (cn.CategoryName == tc.category) { linkedType = true; break; }
                    if (linkedType) TypeId(tc.typeName ?? new string(new char[0]));
                }
                // This save assigns Ids to the whitelist rows built from web skill grants. The
                // loop that follows copies each Id into its held subject before adding the
                // subject.
                ctx.SaveChanges();
                foreach (var pending in pendingSubjects) { pending.subject.WhitelistRowId = pending.row.Id; ctx.WhitelistLinkSubjects.Add(pending.subject); }

                // Slot 1 is the default used when no main device or main link settles the own
                // slot.
                var ownSlot = 1;
                var networkToSlot = new Dictionary<int, int>();
                var ownLink = doc.links?.Where(l => l.isMain).OrderBy(l => l.networkId).FirstOrDefault();
                // The first main device decides the own slot from its link type name, or from
                // "linkUser_" plus its networkId, and maps the main link's networkId to that slot.
                foreach (var d in doc.devices ?? new List<OrgDeviceDto>())
                {
                    if (!d.isMain) continue;
                    ownSlot = TypeId(string.IsNullOrEmpty(d.linkTypeName) ? $"linkUser_{d.networkId}" : d.linkTypeName);
                    if (ownLink != null) networkToSlot[ownLink.networkId] = ownSlot;
                    break;
                }
                // When the slot is still 1, whether because no main device was found or because
                // its type resolved to 1, the main link's child network name is tried.
                if (ownSlot == 1 && ownLink != null) ownSlot = TypeId($"linkUser_{ownLink.childNetworkId}");
                // Each link's child network gets the slot of its typeName, or of "linkUser_" plus
                // the child id. A later link with the same child id overwrites an earlier one.
                foreach (var l in doc.links ?? new List<OrgLinkDto>())
                    networkToSlot[l.childNetworkId] = TypeId(string.IsNullOrEmpty(l.typeName) ? $"linkUser_{l.childNetworkId}" : l.typeName);
                    // An unmapped network, or one mapped to a slot of 0 or less, falls back to the
                    // own slot. For example, an unknown network 42 gives ownSlot.
                    int SlotOf(int networkId) => networkToSlot.TryGetValue(networkId, out var s) && s > 0 ? s : ownSlot;
                var ownChildNetIds = (doc.links ?? new List<OrgLinkDto>())
                    .Select(l => l.childNetworkId).ToHashSet();

                // Only grants for child networks present in links produce rows.
                foreach (var g in doc.viewGrants ?? new List<OrgViewGrantDto>())
                {
                    if (!ownChildNetIds.Contains(g.childNetworkId)) continue;
                    var kids = WhitelistKidTypeSlotHelper.CategorizeGroupListKidTypeBitMaskForQuery(SlotOf(g.childNetworkId));
                    var uid = StartTimeNonAuthoritative(kids);
                    var wl = new WhiteList {
                        UserTypeIdDefine = UserType.UserTypeNo,
                        IsHasSubDomain = WhitelistQueryHelper.WideMaskIsAllSubdomainKidTypes(kids),
                        IsHasUrlPath = WhitelistQueryHelper.WideMaskIsAllUrlPathUrlBlockKidTypes(kids),
                        IsUrlFullMatched = WhitelistQueryHelper.WideMaskIsAllUrlFullHostUrlAllowKidTypes(kids),
                        Use24hBlock = false, SchoolClassList = "" };
                    ctx.WhiteLists.Add(wl);
                    // Saving inside the loop gives wl an Id, so the subject added next can point
                    // at it.
                    ctx.SaveChanges();
                    ctx.WhitelistLinkSubjects.Add(new WhitelistLinkSubject {
                        WhitelistRowId = wl.Id, ContainerProcessId = g.containerProcessId,
                        UserTypeIdDefine = UserType.UserTypeNo, UserId = uid });
                }

                // These tables are emptied completely, not just their UserTypeNo rows, and
                // refilled below.
                foreach (var k in ctx.KidActivityKidTypes.ToList()) ctx.KidActivityKidTypes.Remove(k);
                foreach (var k in ctx.KidActivityProfiles.ToList()) ctx.KidActivityProfiles.Remove(k);
                foreach (var k in ctx.TypeLinkMaps.ToList()) ctx.TypeLinkMaps.Remove(k);
                foreach (var k in ctx.TrackGpsDeviceMaps.ToList()) ctx.TrackGpsDeviceMaps.Remove(k);
                foreach (var k in ctx.KidWorkTimeCfgs.ToList()) ctx.KidWorkTimeCfgs.Remove(k);
                foreach (var k in ctx.AccessPrecannedResources.ToList()) ctx.AccessPrecannedResources.Remove(k);
                foreach (var k in ctx.TimeGlobals.ToList()) ctx.TimeGlobals.Remove(k);
                foreach (var k in ctx.InfoKidActivityUserSummaryHourlies.ToList()) ctx.InfoKidActivityUserSummaryHourlies.Remove(k);
                foreach (var k in ctx.VisitedDomainUnblocks.ToList()) ctx.VisitedDomainUnblocks.Remove(k);
                foreach (var k in ctx.UnblockUrlAllTrackItems.ToList()) ctx.UnblockUrlAllTrackItems.Remove(k);
                foreach (var k in ctx.CategoryResidualPolicies.ToList()) ctx.CategoryResidualPolicies.Remove(k);
                foreach (var k in ctx.ApplicationCategoriesTotUsages.ToList()) ctx.ApplicationCategoriesTotUsages.Remove(k);
                foreach (var k in ctx.InfoTotalCatAppTerms.ToList()) ctx.InfoTotalCatAppTerms.Remove(k);
                foreach (var k in ctx.SchoolClassLists.ToList()) ctx.SchoolClassLists.Remove(k);
                foreach (var k in ctx.SwitchBetweenLinkUsers.ToList()) ctx.SwitchBetweenLinkUsers.Remove(k);
                foreach (var k in ctx.TotalDurationAllowEachDefines.ToList()) ctx.TotalDurationAllowEachDefines.Remove(k);
                foreach (var k in ctx.CategoryApplicationDevices.ToList()) ctx.CategoryApplicationDevices.Remove(k);
                foreach (var k in ctx.TimeLimitElapsedFiles.ToList()) ctx.TimeLimitElapsedFiles.Remove(k);
                ctx.SaveChanges();

                var tlSet = ctx.TypeLinkMaps;
                // Each link maps its child network to its resolved slot. The main link's own
                // network is then mapped to ownSlot.
                foreach (var l in doc.links ?? new List<OrgLinkDto>())
                {
                    var slot = SlotOf(l.childNetworkId);
                    tlSet.Add(new TypeLinkMap { UserTypeIdDefine = UserType.UserTypeNo, NetworkId = l.childNetworkId, UserTypeId = slot });
                }
                if (ownLink != null && ownSlot > 0)
                    tlSet.Add(new TypeLinkMap { UserTypeIdDefine = UserType.UserTypeNo, NetworkId = ownLink.networkId, UserTypeId = ownSlot });

                // Work time configs are attached to the slot of their own networkId, not to the
                // user's entry.
                foreach (var u in doc.users ?? new List<OrgUserDto>())
                    if (u.workTimeCfgs != null)
                        foreach (var c in u.workTimeCfgs) { var slot = SlotOf(c.networkId); ctx.KidWorkTimeCfgs.Add(new KidWorkTimeCfg { UserTypeIdDefine = UserType.UserTypeNo, UserTypeId = slot, StartTimeTicks = c.startTimeTicks, EndTimeTicks = c.endTimeTicks, Use24hBlock = c.use24hBlock, Use24hEndConfigObject = c.use24hEndConfigObject, ActiveDays = c.activeDays ?? new string(new char[0]) }); }
                foreach (var u in doc.users ?? new List<OrgUserDto>())
                    if (u.appAllowances != null)
                        foreach (var a in u.appAllowances) { var slot = SlotOf(a.networkId); ctx.AccessPrecannedResources.Add(new AccessPrecannedResource { UserTypeIdDefine = UserType.UserTypeNo, FirstAppName = a.appName ?? new string(new char[0]), UserTypeId = slot, ExeName = a.exeName ?? new string(new char[0]), ExePath = a.exePath ?? new string(new char[0]), WindowTitle = a.windowTitle ?? new string(new char[0]), UserId = a.requestId ?? new string(new char[0]) }); }

                // Day offsets in the document count whole days from this base, so a dateDayOffset
                // of 3 is three days after it.
                var dayGmtEpoch = new DateTime(2010, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
                // Each tgcfg file becomes a TimeGlobal row stamped with the local time of this
                // call.
                foreach (var f in doc.tgcfgFiles ?? new List<TgcfgFileDto>())
                    ctx.TimeGlobals.Add(new TimeGlobal { UserTypeId = UserType.UserTypeNo, UserTypeIdDefine = UserType.UserTypeNo, FileName = f.fileName ?? new string(new char[0]), FilePath = f.filePath ?? new string(new char[0]), DateMaintenaceSync = DateTime.Now });

                // Usage timespans are parsed by ParseTime, while the tick values are copied as
                // given.
                foreach (var a in doc.appCategoryDurationLimits?? new List<OrgAppCategoryDurationLimitDto>())
                    ctx.ApplicationCategoriesTotUsages.Add(new ApplicationCategoriesTotUsage { UserTypeId = UserType.UserTypeNo, UserTypeIdDefine = UserType.UserTypeNo, RealCategoryId = a.realCategoryId, UserName = a.userName ?? new string(new char[0]), DailyUsageTimespan = ParseTime(a.dailyUsageTimespan), WeeklyUsageTimespan = ParseTime(a.weeklyUsageTimespan), MonthlyUsageTimespan = ParseTime(a.monthlyUsageTimespan), ApplicationCategoryTitle = a.applicationCategoryTitle ?? new string(new char[0]), IncludeApplicationCategory = a.includeApplicationCategory ?? new string(new char[0]), IncludeDomainUrl = a.includeDomainUrl ?? new string(new char[0]), SchoolClass = a.schoolClass ?? new string(new char[0]), ShowAssessmentButton = a.showAssessmentButton, MaxAssessmentIntervalMinutes = a.maxAssessmentIntervalMinutes, TrackActionShutdownApplied = a.trackActionShutdownApplied, TrackActionSleepApplied = a.trackActionSleepApplied, DailyUsageTicks = a.dailyUsageTicks, WeeklyUsageTicks = a.weeklyUsageTicks, MonthlyUsageTicks = a.monthlyUsageTicks });

                foreach (var r in doc.infoTotalCatAppTerms ?? new List<OrgInfoTotalCatAppTermDto>())
                    ctx.InfoTotalCatAppTerms.Add(new InfoTotalCatAppTerm { UserTypeIdDefine = UserType.UserTypeNo, UserTypeId = r.userType, LevelCategoryName = r.levelCategoryName ?? new string(new char[0]), UserId = r.userId, ApplicationCategory = r.applicationCategory, DateDay = dayGmtEpoch.AddDays(r.dateDayOffset), MinutesUsed = r.minutesUsed, MinutesRemaining = r.minutesRemaining, MinPeriodDays = r.minPeriodDays, DateDayTot = dayGmtEpoch.AddDays(r.dateDayTotOffset), TotalElapsedTime = r.totalElapsedTime });

                // Every residual policy added here has its limit enabled, whatever the document
                // says.
                foreach (var c in doc.categoryResidualPolicies ?? new List<OrgCategoryResidualPolicyDto>())
                    ctx.CategoryResidualPolicies.Add(new CategoryResidualPolicy { UserTypeIdDefine = UserType.UserTypeNo, UserTypeId = c.userType, NetworkName = c.networkName ?? new string(new char[0]), CategoryName = c.categoryName ?? new string(new char[0]), UserId = c.userId, ResidualLimitEnabled = true, ResidualDailyMinutes = c.residualDailyMinutes, ResidualWeeklyMinutes = c.residualWeeklyMinutes, ResidualMonthlyMinutes = c.residualMonthlyMinutes, PermitAfterToday = c.permitAfterToday, MinLastCheckedPeriodDays = c.minLastCheckedPeriodDays });

                foreach (var r in doc.schoolClassLists ?? new List<OrgSchoolClassListDto>())
                    ctx.SchoolClassLists.Add(new SchoolClassList { UserTypeIdDefine = UserType.UserTypeNo, UserTypeId = r.userType, UserId = r.userId, ClassName = r.className ?? new string(new char[0]), ClassUsers = r.classUsers ?? new string(new char[0]), ClassStudentCount = r.classStudentCount });

                // A switch in a sub-center also gets a copy of every totalDurationAllowEachDefines
                // entry. A null userType or userId falls back to the switch's values, and two
                // sub-center switches add the entries twice.
                foreach (var sw in doc.switches ?? new List<OrgSwitchDto>())
                {
                    ctx.SwitchBetweenLinkUsers.Add(new SwitchBetweenLinkUser { UserTypeIdDefine = UserType.UserTypeNo, CustomerIdList = sw.customerIdList ?? new string(new char[0]), Password = sw.password ?? new string(new char[0]), Title = sw.title ?? new string(new char[0]), TypeMaster = sw.typeMaster, UserTypeId = sw.userType, IsInSubCenter = sw.isInSubCenter });
                    if (sw.isInSubCenter)
                        foreach (var r in doc.totalDurationAllowEachDefines ?? new List<OrgTotalDurationAllowEachDefineDto>())
                            ctx.TotalDurationAllowEachDefines.Add(new TotalDurationAllowEachDefine { UserTypeIdDefine = UserType.UserTypeNo, UserTypeId = r.userType ?? sw.userType, ApplicationCategory = r.applicationCategory ?? new string(new char[0]), ExeName = r.exeName ?? new string(new char[0]), UserId = r.userId ?? sw.customerIdList, AssessedTitle = r.assessedTitle ?? new string(new char[0]), AssessedMinutes = r.assessedMinutes });
                }

                // The main link is looked up again and gets its own switch entry on ownSlot with
                // TypeMaster 1.
                ownLink = doc.links?.Where(l => l.isMain).OrderBy(l => l.networkId).FirstOrDefault();
                if (ownLink != null && ownSlot > 0) ctx.SwitchBetweenLinkUsers.Add(new SwitchBetweenLinkUser { UserTypeIdDefine = UserType.UserTypeNo, CustomerIdList = ownLink.networkId.ToString(), Title = "", TypeMaster = 1, UserTypeId = ownSlot, IsInSubCenter = true });

                // The final save writes every table refilled in this block.
                ctx.SaveChanges();
            }
            return o.ToJson();
        }

        /// <summary>
        /// Returns the text after the first ':', so "a:b:c" gives "b:c". Text without a colon is
        /// returned unchanged and null gives "".
        /// </summary>
        static string terminalDisplay(string? filename)
        {
            var f = filename ?? new string(new char[0]);
            var c = f.IndexOf(':');
            return c < 0 ? f : f.Substring(c + 1);
        }
        /// <summary>
        /// Only rows of UserType.UserTypeNo can match. A row matches when its AppMasterId equals
        /// appId, or when any part of its exe CSV (AppExeNamesCsv, else ExeName) leads with a name
        /// that resolves to appId. Resolution tries app names first: a part that names a different
        /// app stops there and is not tried as an exe.
        /// </summary>
        static bool WhitelistRowMatchesApp(WhiteList r, Dictionary<string, AppMaster> appByName,
                                           Dictionary<string, AppMaster> appByExe, int appId, IReadOnlyList<string> appExes)
        {
            if (r.UserTypeIdDefine != UserType.UserTypeNo) return false;
            if (r.AppMasterId == appId) return true;
            var extra = r.AppExeNamesCsv ?? r.ExeName ?? new string(new char[0]);
            foreach (var part in extra.Split(';'))
            {
                var disc = LeadingDiscriminator(part);
                if (appByName.TryGetValue(disc, out var byName)) { if (byName.Id == appId) return true; continue; }
                if (appByExe.TryGetValue(disc, out var byExe) && byExe.Id == appId) return true;
            }
            return false;
        }

        /// <summary>
        /// DenyOnlySkillBits limits which skill bits the whitelist and blacklist masks consider,
        /// and AllowSkillBits marks the subset of them counted as allow bits.
        /// </summary>
        const int DenyOnlySkillBits = DirectionNoReentry.f_beneficial_effect_asb;
        const int AllowSkillBits = DirectionNoReentry.a_catalytic_material_aqm | DirectionNoStaleHtmlCacheForCapture.f_beneficial_effect_asb | DirectionNoReentry.x_monitoring_policy_i
                                 | UpgradeCatalogue.af_capability_matrix | DirectionNoEntry.c_thermal_conduction_coefficient | DirectionNoStaleHtmlCacheForCapture.memory_liberation | UpgradeCatalogue.k_checking_result;
        /// <summary>
        /// Tracing the bits: with allow nonzero, a blackList mode clears those allow bits and gives
        /// 0. With allow zero, blackList mode returns bits, the skill masked to DenyOnlySkillBits.
        /// In any other mode the result is masked by ~DenyOnlySkillBits and is 0.
        /// </summary>
        static int WhitelistExpressMask(string? mode, int skill)
        {
            var bits = skill & DenyOnlySkillBits;
            var allow = bits & AllowSkillBits;
            return (allow == 0 ? bits : allow) & ~(mode == "blackList" ? allow : DenyOnlySkillBits);
        }

        /// <summary>
        /// Holds the four counters and renders them in the shape documented on ApplyJson. The
        /// values are ints, so the hand-built JSON needs no escaping.
        /// </summary>
        public sealed class ApplyOutcome
        {
            public int Created, Updated, Reactivated, Deactivated;
            public string ToJson() => "{\"created\":" + Created + ",\"updated\":" + Updated
                + ",\"reactivated\":" + Reactivated + ",\"deactivated\":" + Deactivated + "}";
        }
    }
}
