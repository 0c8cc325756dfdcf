/*
 * Local copy of one access request, holding the asked target, send time, decision, Applied and
 * Acked flags, and derived status checks.
 */
using System;

namespace SeldeTro.BusinessLogic.AccessRequests;

public sealed class AccessRequestRecord
{
    public int UserId { get; set; }
    public string RequestId { get; set; } = "";
    public AccessRequestType Type { get; set; }
    public string Target { get; set; } = "";
    public bool WholeSite { get; set; } = true;
    public string TargetUrl { get; set; } = "";
    public string SecondaryUrl { get; set; } = "";
    public string Reason { get; set; } = "";
    public AccessRequestScope Scope { get; set; }
    public int? ApprovedMinutes { get; set; }
    public DateTime SentLocal { get; set; }
    public AccessRequestStatus Status { get; set; }
    public DateTime? DecidedLocal { get; set; }
    public bool Applied { get; set; }
    public bool Acked { get; set; }

    public bool IsPending => Status == AccessRequestStatus.Pending;

    /// <summary>
    /// True for both allow statuses, today-only and always.
    /// </summary>
    public bool IsAllowed =>
        Status == AccessRequestStatus.AllowedToday ||
        Status == AccessRequestStatus.AllowedAlways;

    /// <summary>
    /// Lowercased after formatting, so records whose Type and Target differ only in letter case
    /// share one key.
    /// </summary>
    public string TargetKey => $"{Type}|{Target}".ToLowerInvariant();
}
