using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Text.Json;
namespace SeldeTro.BusinessLogic.OrgPolicy;
/// <summary>
/// Materialises an org policy document into the LOCAL per-user enforcement state.
/// </summary>
[SupportedOSPlatform("windows6.1")]
public static partial class OrgPolicyApplier
{
    /// <summary>Result of one apply, reported to the server by the heartbeat/apply-ack.</summary>
    public sealed class ApplyOutcome
    {
        /// <summary>"complete" (all domains applied) or "retry" (subsequent heartbeats report the same and re-apply).</summary>
        public string result { get; set; } = "retry";
        public int appliedHash { get; set; }
        public List<string> applied { get; set; } = new();
        public List<string> failed { get; set; } = new();
        /// <summary>True only when the org domain actually ran — the caller then stamps the version/sentinel.</summary>
        public bool orgDomainApplied { get; set; }
    }

    /// <summary>
    /// Convenience entry the schedule wrappers use: applies iff this is a non-admin org-scoped
    /// machine with a real domain. Never throws — every caller treats policy apply as best-effort.
    /// </summary>
    public static ApplyOutcome TryApplyOrgPolicy(string? loginType, string? loggedUserSyncId)
    {
        // Created outside the try so the catch can still return it with the failure recorded under
        // the "org:" prefix.
        var outcome = new ApplyOutcome();
        try
        {
            // A session also counts as admin when a static logged-in user is set and differs from
            // the requested sync id, so only the matching managed user gets the policy.
            bool isAdmin = string.Equals(loginType, "admin", StringComparison.OrdinalIgnoreCase)
                || (!string.IsNullOrEmpty(GlobalUtilities.staticloggedUser) && GlobalUtilities.staticloggedUser != loggedUserSyncId);
            // Skipped machines get the default outcome: result stays "retry" and orgDomainApplied
            // stays false, so the caller stamps nothing.
            if (isAdmin || string.IsNullOrWhiteSpace(AppRuntimeConfig.OrgSyncId)) return outcome;
            string payload = OrgPolicyHeartbeat.GetCachedPolicyPayloadOrNull();
            // With no cached policy nothing is applied and the outcome stays "retry".
            if (string.IsNullOrEmpty(payload)) return outcome;
            return ApplyPolicyPayload(payload, outcome);
        }
        catch (Exception ex) { outcome.failed.Add("org:" + ex.Message); return outcome; }
    }
}
