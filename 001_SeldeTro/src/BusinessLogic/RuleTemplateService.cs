using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Reads a stored rule template (RuleTemplate.PayloadJson) and applies its rules to users in the store
    /// (written from its callers: frmAddKid applies the chosen template to the new kid).
    /// </summary>
    public static class RuleTemplateService
    {
        /// <summary>The payload of a stored template; unreadable or empty JSON gives an empty payload.</summary>
        public static RuleTemplatePayload Deserialize(string payloadJson)
        {
            try
            {
                var payload = string.IsNullOrWhiteSpace(payloadJson) ? null : JsonConvert.DeserializeObject<RuleTemplatePayload>(payloadJson);
                if (payload != null) return payload;
            }
            catch (JsonException ex) { staticClassApplication.logger?.Warn("Rule template unreadable: " + ex.Message); }
            return new RuleTemplatePayload();
        }

        /// <summary>
        /// Null while a valid licence is in force; without one (or once it has run out) a template that
        /// carries any rule is over what the free version may apply, and the message says so.
        /// </summary>
        public static string FreeCapViolation(RuleTemplatePayload payload)
        {
            var features = staticClassApplication.CurrentFeatures;
            if (features != null && !features.IsAccessBlocked) return null;
            var r = payload?.rules;
            if (r == null) return null;
            bool any = (r.appLimits?.Count ?? 0) + (r.categoryLimits?.Count ?? 0) + (r.appGroups?.Count ?? 0)
                + (r.siteBlacklist?.Count ?? 0) + (r.siteWhitelist?.Count ?? 0) > 0;
            return any ? "This template holds rules the free version cannot apply. Activate premium to apply it." : null;
        }

        /// <summary>The user's rules as they stand in the store now (the office export's shape).</summary>
        public static OrgUserRulesDto CurrentRulesOf(User user)
        {
            var row = OrgPolicyExporter.Build().users.FirstOrDefault(u => u.syncId == user?.SyncId);
            return row == null ? new OrgUserRulesDto() : OrgUserRulesDto.FromUser(row);
        }

        /// <summary>
        /// Writes the template's rules to each target (by SyncId). Replace: the user's rules become the
        /// template's. Otherwise the template's entries are added to the user's own, a template entry
        /// taking the place of the user's entry for the same app/category/site/group and weekday.
        /// One (user, applied) pair per target; a user without SyncId is not applied.
        /// </summary>
        public static List<(User, bool)> Apply(RuleTemplatePayload payload, List<User> targets, bool replace)
        {
            var rules = payload?.rules ?? new OrgUserRulesDto();
            var results = new List<(User, bool)>();
            foreach (var user in targets ?? new List<User>())
            {
                bool ok = false;
                try
                {
                    if (!string.IsNullOrEmpty(user?.SyncId))
                        ok = OrgPolicyApplier.ApplyUserRules(user.SyncId, replace ? rules : Merge(CurrentRulesOf(user), rules));
                }
                catch (Exception ex) { staticClassApplication.logger?.Warn("Rule template apply failed: " + ex.Message); }
                results.Add((user, ok));
            }
            return results;
        }

        private static OrgUserRulesDto Merge(OrgUserRulesDto own, OrgUserRulesDto template)
        {
            static List<T> Join<T>(List<T> mine, List<T> theirs, Func<T, string> key)
            {
                var keys = new HashSet<string>((theirs ?? new List<T>()).Select(key), StringComparer.OrdinalIgnoreCase);
                return (mine ?? new List<T>()).Where(x => !keys.Contains(key(x))).Concat(theirs ?? new List<T>()).ToList();
            }
            return new OrgUserRulesDto
            {
                appLimits = Join(own.appLimits, template.appLimits, x => x.exename + "|" + x.weekday),
                categoryLimits = Join(own.categoryLimits, template.categoryLimits, x => x.categoryName + "|" + x.weekday),
                siteBlacklist = Join(own.siteBlacklist, template.siteBlacklist, x => x.urlExcluded),
                siteWhitelist = Join(own.siteWhitelist, template.siteWhitelist, x => x.urlExcluded),
                appAllowances = Join(own.appAllowances, template.appAllowances, x => x.exename),
                appCategories = Join(own.appCategories, template.appCategories, x => x.exename),
                webCategories = Join(own.webCategories, template.webCategories, x => x.domain),
                appGroups = Join(own.appGroups, template.appGroups, x => x.exenameCsv + "|" + x.weekday)
            };
        }
    }
}
