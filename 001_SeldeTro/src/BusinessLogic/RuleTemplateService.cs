using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
    // Used by frmAddKid.cs (a rule template chosen for the new kid) and Dashboard/Rules/RuleTemplateApplyWindow.
    /// <summary>Reads a stored rule template and writes its rules and settings onto users.</summary>
    public static partial class RuleTemplateService
    {
        /// <summary>The payload a template row holds, or null when its text is not a readable payload.</summary>
        public static RuleTemplatePayload Deserialize(string payloadJson)
        {
            if (string.IsNullOrWhiteSpace(payloadJson)) return null;
            // Replace: the downtime lists start as four empty slots, which the stored slots must replace, not follow.
            try { return JsonConvert.DeserializeObject<RuleTemplatePayload>(payloadJson, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace }); }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Rule template unreadable: " + ex.Message); return null; }
        }

        public static string Serialize(RuleTemplatePayload payload) => JsonConvert.SerializeObject(payload);

        /// <summary>The user's rules as they stand in the store (the office export's copy of them) and the user's category filter.</summary>
        public static (OrgUserRulesDto, string) CurrentRulesOf(User user)
        {
            var dto = string.IsNullOrEmpty(user?.SyncId) ? null : OrgPolicyExporter.Build().users.FirstOrDefault(u => u.syncId == user.SyncId);
            return dto == null ? (new OrgUserRulesDto(), user?.AgeGroupCategoryAllowed ?? "") : (OrgUserRulesDto.FromUser(dto), dto.ageGroupCategoryAllowed);
        }

        /// <summary>
        /// A payload of the given policy groups (RuleTemplateSections) of the user's rules: a rule kind outside them stays empty,
        /// rules / settings / categoryAllowed stay null when no group of theirs is chosen.
        /// </summary>
        public static RuleTemplatePayload Capture(User user, OrgUserRulesDto rules, string categoryAllowed, List<string> sections)
        {
            var on = new HashSet<string>(sections ?? new List<string>());
            rules ??= new OrgUserRulesDto();
            List<T> Take<T>(string section, List<T> list) => on.Contains(section) ? list ?? new List<T>() : new List<T>();
            var downtime = new OrgDowntimeDto();
            if (on.Contains(RuleTemplateSections.Downtime) && rules.downtime?.deny != null) downtime.deny = rules.downtime.deny;
            if (on.Contains(RuleTemplateSections.FreeTime) && rules.downtime?.allow != null) downtime.allow = rules.downtime.allow;
            var payload = new RuleTemplatePayload { sourceUserName = user?.Name ?? "", sections = (sections ?? new List<string>()).Distinct().ToList(), rules = null, settings = null, categoryAllowed = null };
            if (RuleTemplateSections.All.Any(s => s != RuleTemplateSections.Settings && on.Contains(s)))
                payload.rules = new OrgUserRulesDto
                {
                    appLimits = Take(RuleTemplateSections.AppLimits, rules.appLimits),
                    appAllowances = Take(RuleTemplateSections.AppLimits, rules.appAllowances),
                    categoryLimits = Take(RuleTemplateSections.CategoryLimits, rules.categoryLimits),
                    appGroups = Take(RuleTemplateSections.AppGroups, rules.appGroups),
                    siteBlacklist = Take(RuleTemplateSections.SiteBlacklist, rules.siteBlacklist),
                    siteWhitelist = Take(RuleTemplateSections.SiteWhitelist, rules.siteWhitelist),
                    appCategories = Take(RuleTemplateSections.CategoryFilter, rules.appCategories),
                    webCategories = Take(RuleTemplateSections.CategoryFilter, rules.webCategories),
                    downtime = downtime
                };
            if (on.Contains(RuleTemplateSections.CategoryFilter)) payload.categoryAllowed = categoryAllowed ?? "";
            if (on.Contains(RuleTemplateSections.Settings) && user != null)
            {
                // Each settings field is read from the user's property of the same name (the reverse of ApplySettings).
                payload.settings = new RuleTemplateSettingsDto();
                foreach (var p in typeof(RuleTemplateSettingsDto).GetProperties())
                {
                    var source = typeof(User).GetProperty(char.ToUpperInvariant(p.Name[0]) + p.Name.Substring(1));
                    if (source == null) continue;
                    Type have = Nullable.GetUnderlyingType(source.PropertyType) ?? source.PropertyType;
                    if (have == (Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType)) p.SetValue(payload.settings, source.GetValue(user));
                }
            }
            return payload;
        }

        private static bool IsPro => staticClassApplication.isUserPro && !staticClassApplication.isTrialPeriodExpired;

        /// <summary>Without Pro, the message of the first Pro-only rule kind the template carries (apps, groups, sites/categories); else null.</summary>
        public static string FreeCapViolation(RuleTemplatePayload payload)
        {
            var r = payload?.rules;
            if (r == null || IsPro) return null;
            if (r.appLimits?.Count > 0) return L.Get("Pro_Apps_Msg");
            if (r.appGroups?.Count > 0) return L.Get("AppGroups_Msg_ProFeature");
            if (r.categoryLimits?.Count > 0 || r.siteBlacklist?.Count > 0 || r.siteWhitelist?.Count > 0) return L.Get("Pro_Web_Msg");
            return null;
        }

        /// <summary>
        /// Writes the template onto each target. replace: the user's rules become exactly the template's;
        /// otherwise the template's rule kinds replace the user's and the kinds it does not carry stay.
        /// Without Pro the Pro-only kinds (see FreeCapViolation) are left out. Returns each target with its success.
        /// </summary>
        public static List<(User, bool)> Apply(RuleTemplatePayload payload, List<User> targets, bool replace)
        {
            var results = new List<(User, bool)>();
            if (payload == null) return (targets ?? new List<User>()).Select(t => (t, false)).ToList();
            var r = payload.rules ?? new OrgUserRulesDto();
            if (!IsPro) r = new OrgUserRulesDto { appAllowances = r.appAllowances, appCategories = r.appCategories, webCategories = r.webCategories, downtime = r.downtime };
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                using var context = new CustomDbContext();
                var appIds = context.RunningApps.ToList().Where(a => !string.IsNullOrEmpty(a.exename))
                    .GroupBy(a => a.exename.Trim().ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Id);
                foreach (var target in targets ?? new List<User>())
                {
                    try
                    {
                        var user = context.Users.FirstOrDefault(u => u.Id == target.Id);
                        if (user == null) { results.Add((target, false)); continue; }
                        // Kept rows are read untracked and put back with their ids once the applier has removed them.
                        var keep = new List<object>();
                        if (!replace)
                        {
                            int id = user.Id;
                            if (!(r.appLimits?.Count > 0)) keep.AddRange(context.AppUserDurationLimits.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.categoryLimits?.Count > 0)) keep.AddRange(context.CategoryDurationLimits.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.siteBlacklist?.Count > 0)) keep.AddRange(context.liBlacklist.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.siteWhitelist?.Count > 0)) keep.AddRange(context.liWhitelist.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.appCategories?.Count > 0)) keep.AddRange(context.ApplicationCategories.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.webCategories?.Count > 0)) keep.AddRange(context.WebsiteCategorysProd.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.appGroups?.Count > 0)) keep.AddRange(context.RunningAppListForCombineds.AsNoTracking().Where(x => x.UserId == id));
                            if (!(r.appAllowances?.Count > 0)) keep.AddRange(context.AppAllowances.AsNoTracking().Where(x => x.UserId == id));
                        }
                        OrgPolicyApplier.ApplyUserRules(context, user.Id, r, appIds);
                        context.SaveChanges();
                        context.AddRange(keep);
                        ApplyDowntime(user, r.downtime, replace);
                        if (payload.settings != null) ApplySettings(user, payload.settings);
                        if (!string.IsNullOrEmpty(payload.categoryAllowed)) user.AgeGroupCategoryAllowed = payload.categoryAllowed;
                        user.ProfileModifiedUtc = DateTime.UtcNow;
                        context.SaveChanges();
                        results.Add((target, true));
                    }
                    catch (Exception ex)
                    {
                        staticClassApplication.logger?.Error($"Rule template apply to {target?.Name}: {ex.Message}");
                        results.Add((target, false));
                    }
                }
            }
            Utility.UtilityCl.LoadListOfUsersFromDb();
            return results;
        }

        private static readonly string[] SlotNames = { "One", "Two", "Three", "Four" };

        // The four deny and four allow windows go onto the user's dt<Slot><Start|End><Deny|Allow> times;
        // an empty slot clears the user's window only when replacing.
        private static void ApplyDowntime(User user, OrgDowntimeDto d, bool replace)
        {
            if (d == null) return;
            foreach (var (list, kind) in new[] { (d.deny, "Deny"), (d.allow, "Allow") })
                for (int i = 0; i < SlotNames.Length; i++)
                {
                    var w = list != null && i < list.Count ? list[i] : null;
                    if (w == null && !replace) continue;
                    foreach (var (part, text) in new[] { ("Start", w?.start), ("End", w?.end) })
                        typeof(User).GetProperty("dt" + SlotNames[i] + part + kind)?.SetValue(user,
                            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var t) ? t : (DateTime?)null);
                }
        }

        // Each settings field goes onto the user's property of the same name (takeRandomPics -> TakeRandomPics).
        private static void ApplySettings(User user, RuleTemplateSettingsDto s)
        {
            foreach (var p in typeof(RuleTemplateSettingsDto).GetProperties())
            {
                var target = typeof(User).GetProperty(char.ToUpperInvariant(p.Name[0]) + p.Name.Substring(1));
                if (target == null || !target.CanWrite) continue;
                Type want = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                Type have = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (want == have) target.SetValue(user, p.GetValue(s));
            }
        }
    }
}
