/*
 * Data shapes for JSON replies from the access-request server, bound by Newtonsoft.Json through
 * the JsonProperty names so each lowercase C# property maps to its camel-case key. PollResponse
 * and OfficePollResponse each wrap a list of decisions, keyed either by a numeric kid user id or
 * by sync and machine ids, while CreateResponse reports the outcome of submitting one request.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SeldeTro.BusinessLogic.AccessRequests;

public sealed class PollResponse
{
    [JsonProperty("ok")]
    public bool ok { get; set; }

    [JsonProperty("requests")]
    public List<ServerDecision> requests { get; set; } = new();

    [JsonProperty("serverUtc")]
    public DateTime? serverUtc { get; set; }

    [JsonProperty("error")]
    public string? error { get; set; }
}

/// <summary>
/// One decision tied to a kid by the integer kidUserId; status and scope arrive as raw strings, not
/// enums.
/// </summary>
public sealed class ServerDecision
{
    [JsonProperty("kidUserId")]
    public int kidUserId { get; set; }

    [JsonProperty("requestId")]
    public string requestId { get; set; } = "";

    [JsonProperty("requestType")]
    public string requestType { get; set; } = "";

    [JsonProperty("target")]
    public string target { get; set; } = "";

    [JsonProperty("targetUrl")]
    public string? targetUrl { get; set; }

    [JsonProperty("secondaryUrl")]
    public string? secondaryUrl { get; set; }

    [JsonProperty("scope")]
    public string scope { get; set; } = "";

    /// <summary>
    /// Null when the server sends no minute count for this decision.
    /// </summary>
    [JsonProperty("approvedMinutes")]
    public int? approvedMinutes { get; set; }

    [JsonProperty("status")]
    public string status { get; set; } = "";

    [JsonProperty("createdUtc")]
    public DateTime? createdUtc { get; set; }

    [JsonProperty("decidedUtc")]
    public DateTime? decidedUtc { get; set; }
}

public sealed class OfficePollResponse
{
    [JsonProperty("ok")]
    public bool ok { get; set; }

    [JsonProperty("requests")]
    public List<OfficeDecision> requests { get; set; } = new();

    [JsonProperty("error")]
    public string? error { get; set; }
}

/// <summary>
/// Same decision fields as ServerDecision, but the kid and machine are named by nullable string ids
/// and display names instead of an integer user id.
/// </summary>
public sealed class OfficeDecision
{
    [JsonProperty("kidSyncId")]
    public string? kidSyncId { get; set; }

    [JsonProperty("kidName")]
    public string? kidName { get; set; }

    [JsonProperty("machineId")]
    public string? machineId { get; set; }

    [JsonProperty("machineName")]
    public string? machineName { get; set; }

    [JsonProperty("requestId")]
    public string requestId { get; set; } = "";

    [JsonProperty("requestType")]
    public string requestType { get; set; } = "";

    [JsonProperty("target")]
    public string target { get; set; } = "";

    [JsonProperty("targetUrl")]
    public string? targetUrl { get; set; }

    [JsonProperty("secondaryUrl")]
    public string? secondaryUrl { get; set; }

    [JsonProperty("scope")]
    public string scope { get; set; } = "";

    [JsonProperty("approvedMinutes")]
    public int? approvedMinutes { get; set; }

    [JsonProperty("status")]
    public string status { get; set; } = "";

    [JsonProperty("createdUtc")]
    public DateTime? createdUtc { get; set; }

    [JsonProperty("decidedUtc")]
    public DateTime? decidedUtc { get; set; }
}

public sealed class CreateResponse
{
    [JsonProperty("ok")]
    public bool ok { get; set; }

    [JsonProperty("requestId")]
    public string? requestId { get; set; }

    [JsonProperty("status")]
    public string? status { get; set; }

    /// <summary>
    /// Set from the server's duplicate key; false when that key is absent.
    /// </summary>
    [JsonProperty("duplicate")]
    public bool duplicate { get; set; }

    [JsonProperty("error")]
    public string? error { get; set; }
}
