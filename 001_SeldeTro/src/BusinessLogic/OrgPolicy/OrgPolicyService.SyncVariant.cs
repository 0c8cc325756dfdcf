/*
 * Synchronizes org policy with the server in one pass. It loads the stored document and per-user
 * bookkeeping, and pushes only users whose rules hash changed (or all when forced). It then takes
 * members, the web flag and, when a pull is due, profile overrides from the reply, applies org
 * rules locally and pushes usage. Any exception is logged and yields false.
 */
using System.Net.Http;
using Newtonsoft.Json;
using SeldeTro.Common;
using SeldeTro.BusinessLogic.LimitConfig;
using SeldeTro.BusinessLogic.Security;
using SeldeTro.Common.Api;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyService
{
    public static async Task<bool> SyncOrgPolicyAsync(bool forceDataFresh = false, string? immediatePullReason = null)
    {
        var doc = OrgPolicyStore.Load();
        var bookkeeping = OrgRulesBookkeeping.Load();
        // Holds every user's rules, changed or not, so the later apply step sees all users; a
        // repeated syncId keeps the last entry.
        var overridesByUser = new Dictionary<string, (OrgUserRulesDto Rules, string? Source)>();
        try
        {
            var pushes = new List<OrgUserRulesPush>();
            if (doc.Users != null)
            {
                foreach (var u in doc.Users)
                {
                    if (string.IsNullOrEmpty(u.syncId)) continue;

                    var rules = u.rules ?? new OrgUserRulesDto();
                    overridesByUser[u.syncId] = (rules, u.rulesSource);
                    var localHash = OrgRulesBookkeeping.ComputeRulesHash(rules);
                    // Unchanged rules give the same hash as the stored one, so that user is
                    // skipped unless forceDataFresh is set.
                    if (!forceDataFresh &&
                        bookkeeping.TryGetValue(u.syncId, out var entry) &&
                        entry.lastLocalRulesHash == localHash)
                        continue;

                    pushes.Add(new OrgUserRulesPush { syncId = u.syncId, rules = rules });
                }
            }

            var result = await OrgPolicyHttp.SyncAsync(doc, pushes);
            // Status 0 is treated as no response, so this returns false before any state is
            // updated.
            if (result.HttpStatus == 0)
                return false;

            // Keeps the previous member list when the reply has none.
            LastMembers = result.members ?? LastMembers;
            OrgPolicyState.WebEnabled = result.webEnabled;
            bool applyChanged = false;

            var lastPull = OrgPolicyState.LastOverridePullUtc;
            if (forceDataFresh || !lastPull.HasValue || ShouldPullProfileOverrides(lastPull))
            {
                try
                {
                    if (result.overrides != null)
                    {
                        foreach (var ov in result.overrides)
                        {
                            var fields  = BuildProfileFields(ov);
                            // An unset updatedUtc falls back to the current time.
                            var updated = ov.updatedUtc == default ? DateTime.UtcNow : ov.updatedUtc;
                            if (OrgPolicyApplier.ApplyProfileOverride(ov.syncId, fields, updated))
                                applyChanged = true;
                        }
                    }
                    // Set only if every override applied without throwing; a failure is swallowed,
                    // so rules are still applied and the next sync retries the pull.
                    OrgPolicyState.LastOverridePullUtc = DateTime.UtcNow;
                }
                catch { }
            }

            var changed = await OrgPolicyApplier.ApplyOrgRulesAsync(doc, overridesByUser, bookkeeping);

            await PushUsageAsync();
            OrgPolicyState.LastSyncUtc = DateTime.UtcNow;
            OrgPolicyState.LastStatusNote = "";

            if (applyChanged)
                RaiseDataApplied();
            // The result reflects rule application only; override changes just raise the event.
            return changed;
        }
        catch (Exception ex)
        {
            KaizenLog.Warn(nameof(OrgPolicyService), "SyncOrgPolicy failed: " + ex.Message);
            return false;
        }
    }
}
