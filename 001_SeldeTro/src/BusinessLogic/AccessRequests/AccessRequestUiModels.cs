/*
 * View models for showing blocked items and the outcome of sending a request; both can hold the
 * matching AccessRequestRecord, or null when there is none.
 */
using System;

namespace SeldeTro.BusinessLogic.AccessRequests;

public sealed class BlockedTodayItem
{
    public string Target { get; set; } = "";
    public string Url { get; set; } = "";
    public AccessRequestType Type { get; set; }
    public DateTime LastBlocked { get; set; }
    public int Hits { get; set; }
    /// <summary>
    /// Starts true, so a new item allows a request until code clears it.
    /// </summary>
    public bool CanRequest { get; set; } = true;
    public AccessRequestRecord? Request { get; set; }
    public BlockedItemStatus Status { get; set; }
}

/// <summary>Where a blocked item stands: still blocked, waiting for the parent, or allowed.</summary>
public enum BlockedItemStatus
{
    Blocked,
    Pending,
    Unblocked
}

public sealed class SendResult
{
    public bool Ok { get; set; }
    public bool Duplicate { get; set; }
    public string Text { get; set; } = "";
    public string RequestId { get; set; } = "";
    public AccessRequestRecord? Request { get; set; }
}
