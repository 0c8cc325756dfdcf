/*
 * Exports the organization policy by building the policy document, running one sync with the
 * server, recording the newest override timestamp and any returned user-rule rows, then pushing
 * the document and usage data.
 */
namespace SeldeTro.BusinessLogic.OrgPolicy;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public static partial class OrgPolicyService
{
    // ---------- EXPORT ----------

    /// <summary>
    /// Reads the local DB, builds the org-policy document, syncs with
    /// the server and pushes the document for distribution.
    /// </summary>
    private static async Task<bool> ExportAsync(bool forcePush)
    {
        var orgCode = OrgPolicyState.OrgCode;
        var doc = OrgPolicyExporter.Build();
        var bookkeeping = OrgRulesBookkeeping.Load();
        var pendingRules = new Dictionary<string, (OrgUserRulesDto, string)>();
        var rulePushes = new List<OrgUserRulesPush>();
        bool docStale = false;

        var lastPull = OrgPolicyState.LastOverridePullUtc;
        // The sync sends an empty push list and uses DateTime.MinValue as the since-time when no
        // earlier pull is recorded.
        var res = await OrgPolicyHttp.SyncAsync(orgCode, null, lastPull ?? DateTime.MinValue, rulePushes);
        // A zero status or a removed flag returns before any state changes, so the pull timestamp
        // and bookkeeping stay as they were.
        if (res.HttpStatus == 0) return false;
        if (res.removed) return false;

        // Keeps the latest override time; for example, a last pull at 10:00 with overrides at
        // 09:00 and 11:00 stores 11:00, and no overrides leaves the stored value as it was.
        var maxUtc = lastPull ?? DateTime.MinValue;
        foreach (var ov in res.profileOverrides ?? new List<OrgProfileOverride>())
        {
            var updated = ParseO(ov.updatedUtc);
            if (updated > maxUtc) maxUtc = updated;
        }
        OrgPolicyState.LastOverridePullUtc = maxUtc;

        if (ApplyUserRulesRows(res.userRules, pendingRules, bookkeeping))
            docStale = true;

        OrgRulesBookkeeping.Save(bookkeeping);

        // When applied user rules mark the document stale, null is passed instead of the document
        // built before those rules; usage is pushed either way, but only the document push decides
        // the result.
        var pushed = await PushAsync(forcePush, docStale ? null : doc);
        await PushUsageAsync();
        return pushed;
    }
}
