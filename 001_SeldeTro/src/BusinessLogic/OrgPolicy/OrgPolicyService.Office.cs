using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.OrgPolicy;

// The office flows the settings view, the team views and Main call (stripped from the pieces;
// written from those callers and from the stand-in's office functions).
public static partial class OrgPolicyService
{
    private static readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
    private static readonly JsonSerializerOptions JsonOpts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

    /// <summary>The office's PCs as the master last heard them.</summary>
    public static List<OrgMemberRow> LastMembers = new List<OrgMemberRow>();

    /// <summary>The office document this PC last applied or pushed.</summary>
    public static OrgPolicyDocument Cached { get; private set; }

    /// <summary>Office codes compare without case, dashes and blanks: " abc-def ghi " is "ABCDEFGHI".</summary>
    public static string NormalizeCode(string s) => (s ?? "").Trim().ToUpperInvariant().Replace("-", "").Replace(" ", "");

    public static Task<(bool ok, string result)> FetchMyCodeAsync() => GetMyOfficeCodeAsync();

    /// <summary>Creates the office under the code with this PC as master and publishes this PC's policy.</summary>
    public static async Task<CreateOutcome> CreateOfficeAsync(string rawCode, string pcName)
    {
        string code = NormalizeCode(rawCode);
        if (code.Length != 9) return CreateOutcome.BadCode;
        await _gate.WaitAsync();
        try
        {
            if (OrgPolicyState.IsInOffice) return CreateOutcome.AlreadyInOffice;
            var res = await OrgPolicyHttp.CreateAsync(code, pcName);
            if (res.HttpStatus == 0) return CreateOutcome.Network;
            if (!res.ok) return res.HttpStatus == 402 ? CreateOutcome.NotLicensed : res.HttpStatus == 403 ? CreateOutcome.CodeNotYours : CreateOutcome.ServerError;
            OrgPolicyState.OrgCode = code;
            OrgPolicyState.OrgRole = OrgPolicyState.RoleMaster;
            if (!string.IsNullOrWhiteSpace(pcName)) OrgPolicyState.PcName = pcName;
            OrgPolicyState.LastSnapshotVersion = res.snapshotVersion;
            OrgPolicyState.LastPushedHash = "";
            LastMembers = res.members ?? new List<OrgMemberRow>();
            OrgRulesBookkeeping.Clear();
            try { await MasterSyncAsync(true); } catch (Exception ex) { staticClassApplication.logger?.Warn("Office first push: " + ex.Message); }
            return CreateOutcome.Success;
        }
        finally { _gate.Release(); }
    }

    /// <summary>Joins the office: this PC's users are replaced by the office's users and rules. The bool asks for a restart.</summary>
    public static async Task<(JoinOutcome, bool)> JoinOfficeAsync(string rawCode, string pcName, string otpGuid, string otp)
    {
        string code = NormalizeCode(rawCode);
        if (code.Length != 9) return (JoinOutcome.BadCode, false);
        await _gate.WaitAsync();
        try
        {
            var join = await OrgPolicyHttp.JoinAsync(code, pcName, otpGuid, otp);
            if (join.HttpStatus == 0) return (JoinOutcome.Network, false);
            if (!join.ok)
                return (join.status switch
                {
                    "office_not_found" => JoinOutcome.OfficeNotFound,
                    "otp_required" => JoinOutcome.OtpRequired,
                    "otp_invalid" => JoinOutcome.OtpInvalid,
                    "otp_expired" => JoinOutcome.OtpExpired,
                    _ => join.HttpStatus == 402 ? JoinOutcome.NotLicensed : JoinOutcome.ServerError
                }, false);
            var doc = Deserialize(join.snapshotJson);
            if (doc == null)
            {
                // An office whose master has published nothing yet has nothing to follow.
                await OrgPolicyHttp.LeaveAsync(code, null);
                return (JoinOutcome.EmptyOffice, false);
            }
            OrgPolicyState.OrgCode = code;
            OrgPolicyState.OrgRole = string.Equals(join.role, OrgPolicyState.RoleMaster, StringComparison.OrdinalIgnoreCase) ? OrgPolicyState.RoleMaster : OrgPolicyState.RoleMember;
            if (!string.IsNullOrWhiteSpace(pcName)) OrgPolicyState.PcName = pcName;
            staticClassApplication.CurrentLoggedInUser = null;
            staticClassApplication.currentActiveUserId = 0;
            OrgPolicyApplier.WipeAllUsersForJoin();
            var outcome = OrgPolicyApplier.Apply(doc);
            OrgRulesBookkeeping.Clear();
            var bookkeeping = OrgRulesBookkeeping.Load();
            ApplyUserRulesRows(join.userRules, null, bookkeeping);
            OrgRulesBookkeeping.Save(bookkeeping);
            Cached = doc;
            OrgPolicyState.LastSnapshotVersion = join.snapshotVersion;
            OrgPolicyState.LastImportUtc = DateTime.UtcNow;
            return (JoinOutcome.Success, outcome.errors.Count == 0);
        }
        finally { _gate.Release(); }
    }

    /// <summary>Master: publishes changes and reads the members. Member: takes the master's latest policy and rules.</summary>
    public static async Task<bool> SyncNowAsync()
    {
        if (!OrgPolicyState.IsInOffice) return false;
        await _gate.WaitAsync();
        try { return OrgPolicyState.IsMaster ? await MasterSyncAsync(true) : await MemberSyncAsync(); }
        catch (Exception ex) { staticClassApplication.logger?.Warn("Office sync: " + ex.Message); return false; }
        finally { _gate.Release(); }
    }

    /// <summary>The timer's turn (Main): the same sync, skipped when one is already running; the master's also runs the team reports (OrgPolicyService.Reconcile).</summary>
    public static Task PollAndApplyOrPushAsync() => ReconcileAndApplyAsync();

    /// <summary>After a policy or profile edit on the master, the change goes out without waiting for the timer.</summary>
    public static void NudgeAfterPolicyEdit() { if (OrgPolicyState.IsMaster) _ = PollAndApplyOrPushAsync(); }
    public static void NudgeAfterProfileEdit() => NudgeAfterPolicyEdit();

    /// <summary>The master ends the office: the server drops it and this PC forgets it.</summary>
    public static Task DisbandOfficeAsync(string otpGuid) => LeaveAsync(otpGuid);

    private static async Task<bool> MasterSyncAsync(bool force)
    {
        string code = OrgPolicyState.OrgCode;
        var doc = BuildDocument();
        var bookkeeping = OrgRulesBookkeeping.Load();
        var pushes = new List<OrgUserRulesPush>();
        foreach (var u in doc.users)
        {
            var rules = OrgUserRulesDto.FromUser(u);
            string hash = OrgPolicyHash.ComputeRules(rules);
            if (!force && bookkeeping.TryGetValue(u.syncId, out var e) && e.lastLocalRulesHash == hash) continue;
            pushes.Add(new OrgUserRulesPush { syncId = u.syncId, rulesJson = JsonSerializer.Serialize(rules), updatedUtc = DateTime.UtcNow.ToString("o") });
            bookkeeping[u.syncId] = new OrgRulesBookkeeping.Entry { lastLocalRulesHash = hash, lastAppliedStamp = DateTime.UtcNow.ToString("o") };
        }
        var res = await OrgPolicyHttp.SyncAsync(code, null, OrgPolicyState.LastOverridePullUtc ?? DateTime.MinValue, pushes);
        if (res.HttpStatus == 0 || !res.ok) return false;
        if (res.removed) { ForgetOffice(); return false; }
        OrgRulesBookkeeping.Save(bookkeeping);
        LastMembers = res.members ?? LastMembers;
        OrgPolicyState.WebEnabled = res.webEnabled;
        bool pushed = await PushAsync(force, doc);
        await PushUsageAsync();
        OrgPolicyState.LastSyncUtc = DateTime.UtcNow;
        return pushed;
    }

    private static async Task<bool> MemberSyncAsync()
    {
        var res = await OrgPolicyHttp.SyncAsync(OrgPolicyState.OrgCode, null, OrgPolicyState.LastOverridePullUtc ?? DateTime.MinValue, new List<OrgUserRulesPush>());
        if (res.HttpStatus == 0 || !res.ok) return false;
        if (res.removed) { ForgetOffice(); return false; }
        OrgPolicyState.WebEnabled = res.webEnabled;
        var bookkeeping = OrgRulesBookkeeping.Load();
        if (!res.notModified && Deserialize(res.snapshotJson) is OrgPolicyDocument doc)
        {
            var outcome = OrgPolicyApplier.Apply(doc);
            if (outcome.errors.Count > 0) OrgPolicyState.LastStatusNote = string.Join("; ", outcome.errors);
            Cached = doc;
            OrgPolicyState.LastSnapshotVersion = res.snapshotVersion;
            OrgPolicyState.LastImportUtc = DateTime.UtcNow;
            // The document carries every user's rules: the rules rows below apply only if newer.
            bookkeeping.Clear();
            foreach (var u in doc.users) bookkeeping[u.syncId] = new OrgRulesBookkeeping.Entry { lastLocalRulesHash = OrgPolicyHash.ComputeRules(OrgUserRulesDto.FromUser(u)), lastAppliedStamp = DateTime.UtcNow.ToString("o") };
        }
        ApplyUserRulesRows(res.userRules, null, bookkeeping);
        OrgRulesBookkeeping.Save(bookkeeping);
        await PushUsageAsync();
        OrgPolicyState.LastSyncUtc = DateTime.UtcNow;
        return true;
    }

    /// <summary>
    /// Applies each rules row whose hash differs from the one last applied for that user; rows for
    /// users in <paramref name="pending"/> (local edits not yet pushed) are left alone. True when
    /// anything was applied.
    /// </summary>
    private static bool ApplyUserRulesRows(List<OrgUserRulesRow> rows, Dictionary<string, (OrgUserRulesDto, string)> pending, Dictionary<string, OrgRulesBookkeeping.Entry> bookkeeping)
    {
        bool any = false;
        foreach (var row in rows ?? new List<OrgUserRulesRow>())
        {
            if (string.IsNullOrEmpty(row?.syncId) || string.IsNullOrEmpty(row.rulesJson)) continue;
            if (pending != null && pending.ContainsKey(row.syncId)) continue;
            OrgUserRulesDto rules;
            try { rules = JsonSerializer.Deserialize<OrgUserRulesDto>(row.rulesJson, JsonOpts); } catch (JsonException) { continue; }
            if (rules == null) continue;
            string hash = OrgPolicyHash.ComputeRules(rules);
            if (bookkeeping.TryGetValue(row.syncId, out var e) && e.lastLocalRulesHash == hash) continue;
            if (!OrgPolicyApplier.ApplyUserRules(row.syncId, rules)) continue;
            bookkeeping[row.syncId] = new OrgRulesBookkeeping.Entry { lastLocalRulesHash = hash, lastAppliedStamp = ParseO(row.updatedUtc).ToString("o") };
            any = true;
        }
        return any;
    }

    /// <summary>Publishes the document unless it hashes as the one pushed last (or force).</summary>
    private static async Task<bool> PushAsync(bool force, OrgPolicyDocument doc)
    {
        if (doc == null) return true;
        string hash = ComputeHash(doc);
        if (!force && hash == OrgPolicyState.LastPushedHash) return true;
        var res = await OrgPolicyHttp.PushAsync(OrgPolicyState.OrgCode, JsonSerializer.Serialize(doc));
        if (!res.ok) return false;
        OrgPolicyState.LastPushedHash = hash;
        OrgPolicyState.LastSnapshotVersion = res.snapshotVersion;
        Cached = doc;
        return true;
    }

    private static async Task PushUsageAsync()
    {
        try
        {
            var days = OrgUsageExporter.BuildRecentDays(7);
            if (days.Count > 0) await OrgPolicyHttp.UsagePushAsync(OrgPolicyState.OrgCode, days);
        }
        catch (Exception ex) { staticClassApplication.logger?.Warn("Office usage push: " + ex.Message); }
    }

    /// <summary>This PC became the office's master under the code (ExecuteAsync): its policy is published.</summary>
    private static async Task ApplyRulesFromServerAsync(string code)
    {
        OrgPolicyState.OrgCode = code;
        OrgPolicyState.OrgRole = OrgPolicyState.RoleMaster;
        OrgRulesBookkeeping.Clear();
        await MasterSyncAsync(true);
    }

    private static OrgPolicyDocument BuildDocument() => OrgPolicyExporter.Build();

    /// <summary>The document's hash without its stamp, so an unchanged policy is not pushed again.</summary>
    private static string ComputeHash(OrgPolicyDocument doc)
    {
        string stamp = doc.generatedUtc;
        doc.generatedUtc = "";
        try
        {
            using var sha = SHA256.Create();
            return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(doc))).Select(b => b.ToString("x2")));
        }
        finally { doc.generatedUtc = stamp; }
    }

    private static OrgPolicyDocument Deserialize(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return null;
        try { return JsonSerializer.Deserialize<OrgPolicyDocument>(json, JsonOpts); } catch (JsonException) { return null; }
    }

    private static DateTime ParseO(string s) =>
        DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d.ToUniversalTime() : DateTime.UtcNow;

    private static void ForgetOffice()
    {
        OrgPolicyState.Clear();
        OrgRulesBookkeeping.Clear();
        LastMembers = new List<OrgMemberRow>();
        Cached = null;
    }
}
