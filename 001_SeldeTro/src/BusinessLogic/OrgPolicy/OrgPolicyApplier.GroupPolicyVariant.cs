/*
 * Applies an organization policy document from the server to the local database and runtime state.
 * A document that marks the group as deleted turns the service off, applies the console-mode exit
 * guard and clears the stored policy and limits, then returns without opening the database.
 * Otherwise one transaction covers several steps: matching server users to local users by their
 * trimmed PasswordGeneratedBy value, optional pruning, several passes over website category rows,
 * and replacing the black and white lists, followed by one save and commit. App limits, website
 * limits and holiday calendars are written after the commit, outside the transaction, and only
 * when no profile is being imported. The two helper methods at the end decide whether an
 * application name goes into a block list that the caller owns.
 */
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.HotspotPolicy;
using SeldeTro.BusinessLogic.ZenMode;
using SeldeTro.Database.SeldeTro;
using static SeldeTro.BusinessLogic.CommonUsage;
using static SeldeTro.BusinessLogic.GroupPolicy.GroupPolicyManager;
using static SeldeTro.Database.SeldeTro.CustomDbContextStatic;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyApplier
{
    /// <summary>
    /// Returns an outcome with Ok set to true and per-phase timings, or with Ok set to false and
    /// the exception message when any step inside the transaction throws, in which case the
    /// transaction is rolled back.
    /// </summary>
    public static ApplyOutcome Apply(OrgPolicyDocument doc, bool importProfile, ref CustomDbContext? carryContext)
    {
        var outcome = new ApplyOutcome();
        // The display name is tried first, then the org code, both trimmed; a display name of only
        // whitespace counts as missing.
        var groupLabel = doc.orgDisplayName?.Trim();
        if (string.IsNullOrWhiteSpace(groupLabel))
            groupLabel = doc.orgCode?.Trim() ?? "—";

        // Soft-deleted groups must not apply locally and must not keep driving console mode / org branch.
        if (doc.groupTombstone == true)
        {
            try
            {
                // Any exception from reading the registered key is swallowed so that the cleanup
                // below still runs.
                DecryptString.GetRegisteredKey();
            }
            catch
            {
            }

            // The service flag is cleared before the exit guard is applied to the runtime and
            // enforced on the dashboard process.
            applicationStaticClassHelper.SeldeTroServiceEnabled = false;
            applicationStaticClassHelper.ApplyConsoleModeExitGuardRuntime();
            DashboardProcessStaticClassgetcommand.EnforceConsoleModeExitGuard();

            // The stored document and the core limits are dropped first, so the category rebuild
            // below sees only the local policies that remain, and the tick request makes
            // enforcement pick up the cleared state.
            applicationStaticClassHelper.ClearOrgPolicyDocument();
            staticClassHelper.ClearProtectionCoreLimitsRuntime();
            DashboardProcessStaticClassgetcommand.CleanupAppUsage();
            DashboardProcessStaticClassgetcommand.RebuildCategorySystemFromAllLocalPolicies();
            DashboardProcessStaticClassgetcommand.RequestPolicyTick();

            ApplicationStaticClassWriteKaizenSettingsKey.WriteRefreshDashboardChange();
            Logger.Log("Org policy: client group was deleted on the server — local policy cleared.", LogType.FileAndServer);
            outcome.Ok = true;
            return outcome;
        }

        // Seeding runs before the transaction opens, so anything it writes is outside the rollback
        // below.
        var ctx = CreateDbContext();

        SeedCategoriesIfNeeded(ctx);

        using var transaction = ctx.Database.BeginTransaction();

        try
        {
            {
                // Local users are keyed by their trimmed PasswordGeneratedBy, ignoring case; users
                // with a blank value are skipped, and when two users share a key the later one in
                // the list wins.
                var localCategoryMap = LoadLocalCategoryMap(ctx);
                var allUsers = ctx.Users.ToList();
                var localByPg = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
                foreach (var u in allUsers)
                {
                    if (string.IsNullOrWhiteSpace(u.PasswordGeneratedBy))
                        continue;
                    localByPg[u.PasswordGeneratedBy.Trim()] = u;
                }

                List<OrgUserDto> orgUsers;
                var orgScopeV2 = false;
                // A non-null serverUsers list switches to the v2 scope, which also deletes local
                // users the server no longer lists; otherwise the older users list is used, or an
                // empty list when it is null.
                if (doc.serverUsers is List<OrgUserDto> v2p)
                {
                    orgScopeV2 = true;
                    orgUsers = v2p;
                }
                else
                    orgUsers = doc.users ?? new List<OrgUserDto>();
                // Example: the server lists A, the retain list holds B, and the local users are A,
                // B and C; then seenPg is {A, B} and the trim phase removes only C.
                var seenPg = CollectUserPgIds(orgUsers);
                if (orgScopeV2 && doc.retainLocalForServerUsers is { Count: > 0 } retainHold)
                    seenPg.UnionWith(retainHold);

                var phaseUsers = Environment.TickCount;
                foreach (var dto in orgUsers)
                {
                    // Server users with no id, or with no matching local user, are skipped, so
                    // this loop only updates existing users and never creates any.
                    var pg = OrgPolicyUserPgId(dto, orgScopeV2);
                    if (string.IsNullOrWhiteSpace(pg))
                        continue;

                    if (!localByPg.TryGetValue(pg, out var u))
                        continue;

                    ApplyUserFromDto(u, dto, localCategoryMap);
                }

                // Elapsed milliseconds come from Environment.TickCount; in the default unchecked
                // arithmetic the int subtraction still gives the right value across a counter
                // wrap.
                outcome.PhaseUsersMs = Environment.TickCount - phaseUsers;

                var phaseTrim = Environment.TickCount;
                if (orgScopeV2)
                {
                    // Only the v2 scope deletes users, and local users with a blank
                    // PasswordGeneratedBy are never removed.
                    foreach (var u in allUsers)
                    {
                        if (string.IsNullOrWhiteSpace(u.PasswordGeneratedBy))
                            continue;
                        if (!seenPg.Contains(u.PasswordGeneratedBy.Trim()))
                            ctx.Users.Remove(u);
                    }
                }
                outcome.PhaseTrimMs = Environment.TickCount - phaseTrim;
            }

            // When pruning, an empty keep set removes nothing, so a list that holds only blank
            // names does not wipe the whole table.
            if (doc.prunePolicy == true)
            {
                if (doc.categories != null)
                {
                    var keep = doc.categories
                        .Where(d => !string.IsNullOrWhiteSpace(d.name))
                        .Select(d => d.name!.Trim())
                        .ToHashSet(StringComparer.OrdinalIgnoreCase);
                    if (keep.Count > 0)
                        ctx.ItemCategories.RemoveRange(ctx.ItemCategories.Where(c => !keep.Contains(c.CategoryName)).ToList());
                }

                if (doc.appLines != null)
                {
                    var keep = doc.appLines
                        .Where(l => !string.IsNullOrWhiteSpace(l.rawLine))
                        .Select(l => l.rawLine!.Trim())
                        .ToHashSet(StringComparer.OrdinalIgnoreCase);
                    if (keep.Count > 0)
                        ctx.ApplicationCategories.RemoveRange(
                            ctx.ApplicationCategories.Where(a => !keep.Contains(a.ApplicationName)).ToList());
                }

                // Hosts to keep come from both the URL lines and the extra URLs per category,
                // normalized the same way as the stored Description values.
                var keepUrl = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (doc.urlLines != null)
                    foreach (var l in doc.urlLines)
                    {
                        var h = staticClassHelper.NormalizeHost(l.rawLine);
                        if (!string.IsNullOrWhiteSpace(h))
                            keepUrl.Add(h);
                    }

                if (doc.categoryExtraUrlsByCategory != null)
                    foreach (var list in doc.categoryExtraUrlsByCategory.Values)
                    {
                        if (list == null)
                            continue;
                        foreach (var l in list)
                        {
                            var h = staticClassHelper.NormalizeHost(l.rawLine);
                            if (!string.IsNullOrWhiteSpace(h))
                                keepUrl.Add(h);
                        }
                    }

                // Only rows of type "category" or "others" (compared in lowercase) whose
                // Description is missing from the keep set are removed.
                if (keepUrl.Count > 0)
                    ctx.WebsiteCategories.RemoveRange(
                        ctx.WebsiteCategories.Where(w =>
                            (w.WebsiteType.ToLower() == "category"
                             || w.WebsiteType.ToLower() == "others")
                            && !keepUrl.Contains(w.Description)).ToList());
            }

            List<OrgWebCategoryDto> webCatRemove;
            var webCategoriesPhaseTimer = Environment.TickCount;

            // An explicit, non-empty removal list from the server takes precedence; otherwise the
            // removal set is every website category entry flagged delete that has a domain.
            if (doc.websiteCategoryRemove is { Count: > 0 } sweep)
                webCatRemove = sweep;
            else
                webCatRemove = doc.websiteCategories?
                                   .Where(d => d.delete == true && !string.IsNullOrWhiteSpace(d.domain))
                                   .ToList()
                               ?? new();

            // A full wipe deletes every Category and Others row; the passes that follow add back
            // the rows the document still carries.
            if (doc.websiteCategoryWipeAll == true)
            {
                ctx.WebsiteCategories.RemoveRange(
                    ctx.WebsiteCategories
                        .Where(w => w.WebsiteType.ToLower() == "category"
                                    || w.WebsiteType.ToLower() == "others")
                        .ToList());
            }

            if (doc.websiteCategoryWipeAll == true)
            {
                // Hosts come from the normalized domains in the document and are merged with the
                // app and URL lines into per-category aggregates, which are then sorted.
                var hostsForUrlAggregate = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (doc.websiteCategories != null)
                {
                    foreach (var wc in doc.websiteCategories)
                    {
                        if (string.IsNullOrWhiteSpace(wc.domain))
                            continue;
                        var h = staticClassHelper.NormalizeHost(wc.domain);
                        if (!string.IsNullOrWhiteSpace(h))
                            hostsForUrlAggregate.Add(h);
                    }
                }

                var urlAgg = OrgPoMergeUrlAggIntoCategories(doc.appLines, doc.urlLines, hostsForUrlAggregate);
                if (urlAgg.Count > 0)
                    OrgPoSortByDescDescending(urlAgg);

                OrgPoApplyOrgWebCategoryNames(doc, webCatRemove);
            }

            {
                // Entries marked as wipe directives contribute their trimmed domains, which are
                // turned into policy domain keys before the local wipe runs on this context.
                var woutcatKeys = doc.websiteCategories?
                    .Where(IsOrgWebCatDtoWipeDirective)
                    .Select(d => d.domain!.Trim())
                    .ToList();
                if (woutcatKeys is { Count: > 0 })
                    WebsiteCategoryPolicyApplyLocalWipeOnContext(
                        ctx,
                        BuildPolicyDomainKeys(woutcatKeys));
            }

            // Only entries of type CATEGORY (trimmed, any case) that are not deletes, have both a
            // domain and a category, and are not excluded from category competition set a local
            // category.
            foreach (var dto in doc.websiteCategories ?? Enumerable.Empty<OrgWebCategoryDto>())
            {
                if (!string.Equals(dto.type?.Trim(), "CATEGORY", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (dto.delete == true)
                    continue;
                if (string.IsNullOrWhiteSpace(dto.domain) || string.IsNullOrWhiteSpace(dto.category))
                    continue;
                if (IsDomainExcludedFromCategoryCompetition(dto.domain))
                    continue;

                SetLocalWebsiteCategory(ctx, dto.domain!, dto.category!);
            }

            // The removal list is rebuilt from the wipe directives alone, and the hash step below
            // counts this rebuilt list rather than the earlier sweep list.
            webCatRemove = doc.websiteCategories?
                .Where(IsOrgWebCatDtoWipeDirective)
                .ToList()
                ?? new List<OrgWebCategoryDto>();
            RemoveWipedWebsiteCategories(ctx, webCatRemove);

            foreach (var dto in doc.websiteCategories ?? Enumerable.Empty<OrgWebCategoryDto>())
            {
                var dtyp = dto.type?.Trim();
                // Supplemental entries get both the unmanaged-supplemental handling and the normal
                // entry handling, even when flagged delete, because this check comes before the
                // delete branch.
                if (string.Equals(dtyp, "Supplemental", StringComparison.OrdinalIgnoreCase))
                {
                    ApplyOrgWebCategorySupplementalUnmanagedFromServer(ctx, dto);
                    ApplyOrgWebCategoryEntry(ctx, dto);
                    continue;
                }

                // A delete removes Category and Unmanaged rows whose Description equals the
                // normalized host; the type strings are matched exactly here, not through the
                // lowercase comparison used above.
                if (dto.delete == true)
                {
                    var host = staticClassHelper.NormalizeHost(dto.domain);
                    if (string.IsNullOrWhiteSpace(host))
                        continue;
                    ctx.WebsiteCategories.RemoveRange(
                        ctx.WebsiteCategories.Where(w =>
                            (w.WebsiteType == "Category" || w.WebsiteType == "Unmanaged")
                            && w.Description == host).ToList());
                    continue;
                }

                ApplyOrgWebCategoryEntry(ctx, dto);
            }

            SeedDefaultUnmanagedDomains();
            {
                // Of the synthetic entries, only those typed Category or Unmanaged are kept,
                // converted to their effective web type, and applied only if they can be
                // classified out of Unmanaged.
                var syntheticDtos = OrgPoBuildSynthUnmanagedDtos(doc);
                if (syntheticDtos.Count > 0)
                {
                    var supDtos = syntheticDtos
                        .Select(d =>
                        {
                            var dxt = d.type?.Trim();
                            if (!string.Equals(dxt, "Category", StringComparison.OrdinalIgnoreCase)
                                && !string.Equals(dxt, "Unmanaged", StringComparison.OrdinalIgnoreCase))
                                return null;
                            return OrgPoWithEffectiveWebType(d);
                        })
                        .Where(d => d != null)
                        .Cast<OrgWebCategoryDto>()
                        .ToList();
                    foreach (var dto in supDtos)
                    {
                        if (!OrgPoSupplementalIncomingIsClassifiableOutOfUnmanaged(dto))
                            continue;
                        ApplyOrgWebCategorySupplementalUnmanagedFromServer(ctx, dto);
                    }
                }
            }

            ApplyOrgWebCategorySmartMatchLocalFromSetCategory(ctx);

            // The synthetic list is built again for this pass, and the fingerprint it returns
            // fills the dataset hash only when the document carries none.
            var outSup = ApplyOrgWebCategorySupplementalUnmanagedLocalNotServerMissing(ctx, OrgPoBuildSynthUnmanagedDtos(doc));
            if (string.IsNullOrWhiteSpace(doc.websiteCategoryDatasetHash))
                doc.websiteCategoryDatasetHash = outSup.fingerprint;

            if (doc.websiteCategoryWipeAll == true)
            {
                // Example: 12 website category entries, 3 distinct wipe hosts, so the recorded
                // counts string is "12:3"; exceptions in this block are swallowed so the save
                // still runs.
                var du = doc.websiteCategoryDatasetHash.Trim();
                try
                {
                    var hostKeys = webCatRemove
                        .Where(IsOrgWebCatDtoWipeDirective)
                        .Select(d => d.domain!.Trim())
                        .Where(h => !string.IsNullOrWhiteSpace(h))
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .ToList();
                    PersistWebsiteCategoryDatasetHash(ctx, du, hostKeys.Count);
                    RecordWebsiteCategoryDatasetCounts(
                        $"{doc.websiteCategories?.Count ?? 0}:{hostKeys.Count}");
                    OrgWebsiteCategoryDatasetAckPersist.TryPersistAcceptedFromWebsitePush(du);
                }
                catch (Exception)
                {
                }
            }

            var phaseWebCategoriesMs = Environment.TickCount - webCategoriesPhaseTimer;
            outcome.PhaseWebCategoriesMs = phaseWebCategoriesMs;

            // The application category index is rebuilt after all category rows above have
            // changed, so it reflects the final state before saving.
            RebuildApplicationCategoryIndex(ctx);

            if (doc.uploadAppLogs != null)
                ApplyUploadAppLogs(doc.uploadAppLogs);

            // These phases are not timed in this method, so they are reported as zero.
            outcome.PhaseCategoryPoliciesMs = 0;
            outcome.PhaseAppPoliciesMs = 0;
            outcome.PhaseWebsiteOverridesMs = 0;
            outcome.PhaseHolidayCalendarsMs = 0;
            outcome.PhaseViewGrantsMs = 0;
            outcome.PhaseSaveMs = 0;

            // The profile is applied only during an import; in that mode the limit and calendar
            // steps after the commit are skipped.
            if (importProfile && doc.profile != null)
                ApplyProfile(ctx, doc.profile);

            // Black and white lists are replaced as a whole: every existing row is removed, so a
            // null list in the document leaves the table empty.
            ctx.BlackLists.RemoveRange(ctx.BlackLists);
            ctx.WhiteLists.RemoveRange(ctx.WhiteLists);
            if (doc.blackLists != null)
                foreach (var orgBlackList in doc.blackLists)
                {
                    ctx.BlackLists.Add(new BlackList
                    {
                        UserId = orgBlackList.userLocalId, youtubeChannelName = orgBlackList.youtubeChannelName, websiteUrl = orgBlackList.websiteUrl
                    });
                }
            if (doc.whiteLists != null)
                foreach (var orgWhiteList in doc.whiteLists)
                {
                    ctx.WhiteLists.Add(new WhiteList
                    {
                        UserId = orgWhiteList.userLocalId, ChannelHandleUrl = orgWhiteList.ChannelHandleUrl, WebsiteUrl = orgWhiteList.WebsiteUrl
                    });
                }

            // This in-memory state is set before SaveChanges and is not reverted if the save or
            // commit throws below.
            staticClassApplication.loggedUserObj.UserMode = doc.loggedUserMode;
            OrgPolicyState.ScreenshotSyncEnabled = doc.screenshotSyncEnabled;

            outcome.SaveChangesRounds = 1;

            // One save writes all changes; clearing the tracker detaches the tracked entities
            // before the commit.
            ctx.SaveChanges();
            ctx.ChangeTracker.Clear();

            transaction.Commit();
        }
        catch (Exception ex)
        {
            transaction.Rollback();

            outcome.Ok = false;
            outcome.PrimaryError = ex.Message;
            return outcome;
        }

        // An appLock string takes precedence; otherwise a positive secondOfPerDay is parsed as
        // "<n>sec", so 3600 becomes "3600sec". Lines where neither field is set, or where parsing
        // fails, are skipped.
        if (!importProfile && doc.appLimits != null)
        {
            foreach (var line in doc.appLimits)
            {
                var nameOrPath = line.application;
                long secondOfPerDay = 0;

                var ok = false;
                if (!string.IsNullOrWhiteSpace(line.appLock))
                    ok = TryParseLimitDuration(
                        line.appLock!,
                        out secondOfPerDay);
                else if (line.secondOfPerDay is > 0)
                    ok = TryParseLimitDuration(
                        line.secondOfPerDay.Value + "sec",
                        out secondOfPerDay);

                if (!ok)
                    continue;

                staticClassHelper.SetDailyLimit(nameOrPath, null, secondOfPerDay, line.weekDays);
            }
        }

        if (!importProfile && doc.websiteLimits != null)
            foreach (var line in doc.websiteLimits)
            {
                // Website limits are keyed by the normalized host; entries whose domain normalizes
                // to blank are skipped.
                var host = staticClassHelper.NormalizeHost(line.domain);
                if (string.IsNullOrWhiteSpace(host))
                    continue;

                var ok = false;
                long seconds = 0;
                if (!string.IsNullOrWhiteSpace(line.limitLock))
                    ok = TryParseLimitDuration(line.limitLock!, out seconds);
                else if (line.secondOfPerDay is > 0)
                    ok = TryParseLimitDuration(line.secondOfPerDay.Value + "sec", out seconds);

                if (!ok)
                    continue;

                staticClassHelper.SetDailyLimit(host, null, seconds, line.weekDays);
            }

        if (!importProfile
            && doc.groupTombstone != true
            && doc.holidayCalendars != null)
        {
            // Local category ids are preloaded before the calendars are applied and purged
            // afterwards, so that order must be kept.
            OrgHolidayCalendarPreloadLocalCategoryIds();
            ApplyHolidayCalendars(doc.holidayCalendars);
            OrgHolidayCalendarPurgeLocalCategoryIds();
        }

        outcome.Ok = true;
        return outcome;
    }

    /// <summary>
    /// Result of Apply: success flag, the exception message on failure, per-phase elapsed
    /// milliseconds and the number of save rounds.
    /// </summary>
    public sealed class ApplyOutcome
    {
        public bool Ok { get; set; }
        public string? PrimaryError { get; set; }

        public int PhaseUsersMs { get; set; }
        public int PhaseTrimMs { get; set; }
        public int PhaseWebCategoriesMs { get; set; }
        public int PhaseCategoryPoliciesMs { get; set; }
        public int PhaseAppPoliciesMs { get; set; }
        public int PhaseWebsiteOverridesMs { get; set; }
        public int PhaseHolidayCalendarsMs { get; set; }
        public int PhaseViewGrantsMs { get; set; }
        public int PhaseSaveMs { get; set; }
        public int SaveChangesRounds { get; set; }
        public bool CurrentUserDeleted { get; set; }
    }


    /// <summary>
    /// Adds appSpecified to a list the caller owns and creates the list when it is null.
    /// taskmgr.exe is never added. When the lock list has entries and every entry has positive
    /// seconds, blocklistProps adds the app directly, and chrome.exe only once. Without
    /// blocklistProps only chrome.exe continues, to the category check. Otherwise, when f is true
    /// nothing is added.
    /// </summary>
    public static void AddOrgBlackAppPolicy(ref List<string>? orgBlackAppPolicy, string appSpecified,
        Dictionary<string, int> hasCategoryPolicyDays, User? ourUserCategory, Dictionary<string, List<string>> userCategoryOrgPol,
        bool f, List<ApplicationCategory> applicationCategories,
            ref List<(DateTime DateOfPolicy, int SecondOfPerDay)> lockListAppSpecified, bool blocklistProps = false)
    {
        if (f && string.IsNullOrWhiteSpace(ourUserCategory?.PasswordGeneratedBy))
            return;

        if (appSpecified == "taskmgr.exe")
            return;

        if (f && staticClassApplication.PermitOnlyIncludeApplications.Contains(appSpecified))
            return;

        if (lockListAppSpecified is not null
            && lockListAppSpecified.Count > 0
            && lockListAppSpecified.All(x => x.SecondOfPerDay > 0))
        {
            if (blocklistProps)
            {
                orgBlackAppPolicy ??= new List<string>();
                if (appSpecified != "chrome.exe"
                    || !orgBlackAppPolicy!.Contains(appSpecified))
                    orgBlackAppPolicy.Add(appSpecified);
                return;
            }

            if (appSpecified == "chrome.exe")
                orgBlackAppPolicy ??= new List<string>();
            else
                return;
        }
        else if (f && hasCategoryPolicyDays is null)
            return;
        else if (f)
            return;

        // Category check: the app's categories are looked up by name, ignoring case, and it is
        // added when the user's org policy categories share any of them. Example: game.exe in
        // Games, user categories ["games"], added.
        if (!staticClassHelper.IsExcludedAppEx(appSpecified, applicationCategories))
        {
            var categories = applicationCategories.FirstOrDefault(ac =>
                ac.ApplicationName.Equals(appSpecified, StringComparison.OrdinalIgnoreCase));
            if (categories is null)
                return;
            var listCateogry = categories.Category.Select(item => item.CategoryName).ToList();
            if (ourUserCategory is not null
                && !string.IsNullOrEmpty(ourUserCategory.PasswordGeneratedBy)
                && userCategoryOrgPol.ContainsKey(ourUserCategory.PasswordGeneratedBy ?? string.Empty)
                && userCategoryOrgPol[ourUserCategory.PasswordGeneratedBy!] is not null
                && userCategoryOrgPol[ourUserCategory.PasswordGeneratedBy!].Any(item => listCateogry.Contains(item, StringComparer.OrdinalIgnoreCase)))
            {
                orgBlackAppPolicy ??= new List<string>();
                orgBlackAppPolicy.Add(appSpecified);
            }
        }
    }

    /// <summary>
    /// Same entry guards as AddOrgBlackAppPolicy, except that with f set it requires only a
    /// non-null user; the decision itself is delegated to the limit-based variant with
    /// orgAppLimitDto.
    /// </summary>
    public static void AddorgBlackAppPolicyForNetGroup(ref List<string>? orgBlackAppPolicy, string appSpecified,
        Dictionary<string, int>? hasCategoryPolicyDays, User? ourUserCategory, Dictionary<string, List<string>> userCategoryOrgPol,
        bool f, List<ApplicationCategory> applicationCategories,
            ref List<(DateTime DateOfPolicy, int SecondOfPerDay)> lockListAppSpecified, OrgAppLimitDto orgAppLimitDto)
    {
        if (f && ourUserCategory is null)
            return;

        if (appSpecified == "taskmgr.exe")
            return;

        AddOrgBlackAppPolicyForLimit(orgAppLimitDto, ref orgBlackAppPolicy, appSpecified, hasCategoryPolicyDays, ourUserCategory, userCategoryOrgPol,
            f, applicationCategories, ref lockListAppSpecified);
    }
}
