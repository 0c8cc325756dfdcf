/*
 * Sends organization policy, changed user profiles and recent usage to the server through
 * OrgPolicyHttp, and logs any exception instead of throwing it. The policy push compares a hash of
 * the built document with OrgPolicyState.LastPushedHash and skips the request when they match,
 * unless force is set. The profile push uses OrgPolicyState.LastProfilePushUtc as a watermark.
 */
namespace SeldeTro.BusinessLogic.OrgPolicy;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

public static partial class OrgPolicyService
{
    public static async Task<bool> PushNowAsync(bool force)
    {
        try
        {
            var doc = BuildDocument();
            var hash = ComputeHash(doc);

            // A matching hash returns true with no request sent.
            if (!force && hash == OrgPolicyState.LastPushedHash)
                return true;

            var json = JsonSerializer.Serialize(doc);
            var res = await OrgPolicyHttp.PushAsync(OrgPolicyState.OrgCode, json);
            return res.ok;
        }
        catch (Exception ex)
        {
            staticClassLogger.VbsLogger.Error($"OrgPolicy push failed: {ex.Message}");
            return false;
        }
    }

    public static async Task PushProfileNowAsync(string code)
    {
        try
        {
            // A null watermark becomes MinValue. Users whose own timestamp is null also map to
            // MinValue, and MinValue > MinValue is false, so those users are never sent.
            var since = OrgPolicyState.LastProfilePushUtc ?? DateTime.MinValue;
            List<(User User, DateTime Updated)> changed;
            // ToList runs inside the lock, so the shared user list is copied before another thread
            // can change it.
            lock (staticClassApplication.liUsersLock)
            {
                changed = staticClassApplication.liUsers
                    .Where(u => (u.LastProfileUpdateUtc ?? DateTime.MinValue) > since)
                    .Select(u => (User: u, Updated: u.LastProfileUpdateUtc ?? DateTime.MinValue))
                    .ToList();
            }

            if (changed.Count == 0)
                return;

            var body = changed
                .Select(x => new OrgProfileOverride
                {
                    HetAccountId = x.User.HetAccountId?.Trim(),
                    DisplayName = x.User.FullName,
                    DisplayInitials = x.User.SignatureInitial,
                    LinkTitle = x.User.JobTitle,
                    McpPolicyEnforced = x.User.McpPolicyEnforced,
                    UpdatedOn = x.Updated == DateTime.MinValue ? DateTime.UtcNow : x.Updated,
                    UpdatedBy = staticClassApplication.CurrentUserName
                })
                .ToList();

            var res = await OrgPolicyHttp.ProfilePushAsync(code, body);
            // The watermark advances only on success, to the newest update sent. If users were
            // updated at 10:00 and 10:05, only later updates qualify next time. A failure leaves
            // the watermark unchanged, so the same users are sent again.
            if (res.ok)
                OrgPolicyState.LastProfilePushUtc = changed.Max(x => x.Updated);
        }
        catch (Exception ex)
        {
            staticClassLogger.VbsLogger.Error($"Org profile push failed: {ex.Message}");
        }
    }

    public static async Task PushUsageNowAsync()
    {
        try
        {
            var days = OrgUsageExporter.BuildRecentDays(7);
            // When there are no days to report, no request is made.
            if (days.Count == 0)
                return;
            await OrgPolicyHttp.UsagePushAsync(OrgPolicyState.OrgCode, days);
        }
        catch (Exception ex)
        {
            staticClassLogger.VbsLogger.Error($"Org usage push failed: {ex.Message}");
        }
    }
}
