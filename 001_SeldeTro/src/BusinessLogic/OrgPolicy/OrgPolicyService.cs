/*
 * Drives this machine's membership in an organisation that shares device settings and per-user
 * rules. The public entry points each take one shared one-slot gate, run an inner routine that
 * returns an outcome enum, show a notice and raise StatusChanged. Creating or joining fills
 * OrgPolicyState.Current, then either records this PC's own snapshot as the baseline or adopts the
 * snapshots and rules already stored for the org. Resume runs periodic reconciliation: a master
 * captures and pushes its snapshot, while a member pulls and applies one. Rules are then applied
 * in the office, or reverted after a grace period away from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Data.Repositories.Config;
using SeldeTro.Utilities.General;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyService
{
    /// <summary>
    /// One slot, so Create, Join, MakeMaster, Leave and Resume never overlap and cannot interleave
    /// their changes to OrgPolicyState.Current and the local stores. The user-facing calls wait for
    /// the slot; Resume does not.
    /// </summary>
    private static readonly SemaphoreSlim _gate = new(1, 1);

    private enum CreateOutcome { Created, JoinedExisting, NotAllowed, Error }
    private enum JoinOutcome { Joined, NotFound, WrongStatus, WrongCompany, HwidMismatch, Error }
    private enum MakeMasterOutcome { Ok, NotGranted, Error }

    /// <summary>
    /// Days a member may stay away from the office network before applied rules are reverted; used
    /// only in ReconcileInner.
    /// </summary>
    private const int GraceDays = 7;
    /// <summary>
    /// Case-insensitive property matching, used when serialising rule sets into the local rows.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

    public static event Action<string> Log;
    public static event Action StatusChanged;

    /// <summary>
    /// Replaced as a whole by RefreshMembers on each successful refresh; null until the first one.
    /// </summary>
    public static List<OrgMemberRow> LocalMembers;

    private static readonly object _lockNudgeGate = new object();
    private static DateTime _lastLockNudgeUtc;

    /// <summary>
    /// Returns true both when a new org is made and when the server hands back an existing one. In
    /// both cases this PC becomes the master.
    /// </summary>
    public static async Task<bool> Create(int companyId)
    {
        await _gate.WaitAsync();
        try
        {
            var result = await CreateInner(companyId);
            if (result == CreateOutcome.NotAllowed)
                TopNotify.Show("Kullanıcı çokluluğu için hakkınız yok.", TopNotify.Kind.Error);
            else if (result == CreateOutcome.Error)
                TopNotify.Show("Org oluşturulamadı.", TopNotify.Kind.Error);
            else
            {
                // The office-network check decides which second sentence is appended to the
                // success notice.
                string st = OrgPolicyState.IsInOffice
                    ? "Ofis ağında — kural otomatik uygulanıyor."
                    : "Ofisten uzaktasınız — uygulama ofiste yapılacak.";
                TopNotify.Show(
                    (result == CreateOutcome.Created ? "Org oluşturuldu." : "Mevcut organizasyon hazır.") + "  " + st,
                    TopNotify.Kind.Success);
            }
            // Raised on every outcome, failures included, so listeners re-read state after any
            // attempt.
            StatusChanged?.Invoke();
            return result == CreateOutcome.Created || result == CreateOutcome.JoinedExisting;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// Each JoinOutcome gets its own notice. Only Joined returns true.
    /// </summary>
    public static async Task<bool> Join(int companyId, string masterSyncCode)
    {
        await _gate.WaitAsync();
        try
        {
            var result = await JoinInner(companyId, masterSyncCode);
            switch (result)
            {
                case JoinOutcome.Joined:
                    {
                        string st = OrgPolicyState.IsInOffice
                            ? "Ofis ağında — kural alındı, uygulanıyor."
                            : "Ofise dönünce uygulanacak.";
                        TopNotify.Show("Organizasyona katıldınız.  " + st, TopNotify.Kind.Success);
                        break;
                    }
                case JoinOutcome.NotFound:
                    TopNotify.Show("Kod bulunamadı.", TopNotify.Kind.Error);
                    break;
                case JoinOutcome.WrongStatus:
                    TopNotify.Show("Kod artık geçerli değil (süresi dolmuş, iptal edilmiş veya doldurulmuş).", TopNotify.Kind.Error);
                    break;
                case JoinOutcome.WrongCompany:
                    TopNotify.Show("Bu kod başka bir şirkete ait.", TopNotify.Kind.Error);
                    break;
                case JoinOutcome.HwidMismatch:
                    TopNotify.Show("Kod farklı bir donanıma bağlı — bu bilgisayar eşleşmiyor.", TopNotify.Kind.Error);
                    break;
                case JoinOutcome.Error:
                    TopNotify.Show("Katılma başarısız.", TopNotify.Kind.Error);
                    break;
            }
            StatusChanged?.Invoke();
            return result == JoinOutcome.Joined;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// NotGranted is reported apart from the server and network failures that fall into the default
    /// branch.
    /// </summary>
    public static async Task<bool> MakeMaster(int companyId, string syncCode)
    {
        await _gate.WaitAsync();
        try
        {
            var result = await MakeMasterInner(companyId, syncCode);
            switch (result)
            {
                case MakeMasterOutcome.Ok:
                    TopNotify.Show("Bu organizasyonun ana PC'si oldunuz.  Ofis ağında — kural bu PC'den gider.", TopNotify.Kind.Success);
                    break;
                case MakeMasterOutcome.NotGranted:
                    TopNotify.Show("Kod bulunamadı, başka sahipteki org, veya hakkınız yok.", TopNotify.Kind.Error);
                    break;
                default:
                    TopNotify.Show("Ana PC yapılamadı (sunucu/ağ hatası).", TopNotify.Kind.Error);
                    break;
            }
            StatusChanged?.Invoke();
            return result == MakeMasterOutcome.Ok;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// The notice and the true result do not depend on whether LeaveInner found a matching
    /// membership to clear.
    /// </summary>
    public static async Task<bool> Leave(int companyId)
    {
        await _gate.WaitAsync();
        try
        {
            await LeaveInner(companyId);
            TopNotify.Show("Organizasyon terk edildi — uygulanmış kurallar kaldırılıyor.", TopNotify.Kind.Success);
            StatusChanged?.Invoke();
            return true;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// Skips the work when this PC is off the office network or the gate is busy. WaitAsync(0)
    /// returns false at once instead of waiting, so a periodic tick never queues behind a user
    /// action.
    /// </summary>
    public static async Task Resume()
    {
        if (!OrgPolicyState.IsInOffice) return;
        if (!await _gate.WaitAsync(0)) return;
        try
        {
            await ReconcileInner("tick");
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// Heartbeats are pulled before the member list is read so the rows reflect the latest
    /// last-seen times. IsSelf marks the row whose hardware id equals this PC's member id.
    /// </summary>
    public static async Task RefreshMembers()
    {
        if (!OrgPolicyState.IsInOffice) return;
        await OrgPolicySync.PullMemberHeartbeatsAsync(OrgPolicyState.Current.CompanyId);
        string self = OrgPolicySync.MyMemberId;
        LocalMembers = (await OrgPolicyRepository.GetMembersAsync(OrgPolicyState.Current.CompanyId))
            .Select(r => new OrgMemberRow
            {
                MemberId = r.memberId,
                Role = r.role,
                UserKey = r.userKey,
                LastSeenUtc = r.lastSeenUtc,
                IsSelf = r.hwid == self,
            })
            .ToList();
        StatusChanged?.Invoke();
    }

    /// <summary>
    /// Order of checks: licence permission (NotAllowed), then the member API token, then the server
    /// create call; any missing result ends with Error before local state is touched.
    /// </summary>
    private static async Task<CreateOutcome> CreateInner(int companyId)
    {
        Log?.Invoke(string.Format("[Org] Create requested.  company={0}", companyId));

        if (!OrgPolicyBooksApp.IsMultiUserAllowed())
        {
            Log?.Invoke(string.Format("[Org] Create blocked - KullaniciCokluluk='{0}'", LicensingRepo.GetContractText("KullaniciCokluluk") ?? ""));
            return CreateOutcome.NotAllowed;
        }

        string token = await OrgPolicySync.GetMemberApiTokenAsync();
        if (token == null)
        {
            Log?.Invoke("[Org] Cannot create - /api/member/token failed (config / Secret / network).");
            return CreateOutcome.Error;
        }

        // The current device snapshot is captured first because its internal IP goes to the
        // server, and for a new org it becomes the stored baseline.
        var local = OrgPolicySnapshotBuilder.CaptureCurrent();
        var res = await OrgPolicySync.CreateOrgAsync(token, local.device.internalIp);
        if (res == null)
        {
            Log?.Invoke("[Org] Cannot create - server unreachable / auth failed / seat cap hit.");
            return CreateOutcome.Error;
        }

        string hwid = HardwareInfo.GetCPUId();
        // The role is set to master whether the org is new or existing.
        OrgPolicyState.Current = new OrgMembershipState
        {
            CompanyId = companyId,
            Status = OrgMembershipStatus.Joined,
            Role = OrgPolicyRoles.Master,
            SyncCode = res.org.syncCode,
            OrgId = res.org.orgId,
            JoinedAtUtc = DateTime.UtcNow,
        };

        // A new org starts with this PC's own snapshot and no rules, and the captured device
        // settings are applied back. An existing org instead takes its stored snapshots and rules
        // through AdoptRemoteState.
        if (res.isNewOrg)
        {
            await OrgPolicyRepository.SaveLocalSnapshotAsync(companyId, local);
            await OrgPolicyRepository.ClearAllRulesAsync(companyId);
            OrgPolicyDeviceSnapshotApplier.Apply(local.device);
        }
        else
        {
            await AdoptRemoteState(companyId, res.org.orgId, hwid);
        }
        return res.isNewOrg ? CreateOutcome.Created : CreateOutcome.JoinedExisting;
    }

    private static async Task<JoinOutcome> JoinInner(int companyId, string masterSyncCode)
    {
        // Example: " ab-cd e-fgh1 " normalises to "ABCDEFGH1", nine characters, so it passes. Any
        // other length is treated as an unknown code without asking the server.
        string clean = NormalizeCode(masterSyncCode);
        if (clean.Length != 9)
            return JoinOutcome.NotFound;

        var res = await OrgPolicySync.JoinOrgAsync(clean);
        // The server's outcome string is mapped one to one. Any unrecognised value becomes Error.
        if (res.Outcome != "Joined")
            return res.Outcome == "NotFound" ? JoinOutcome.NotFound
                : res.Outcome == "WrongCompany" ? JoinOutcome.WrongCompany
                : res.Outcome == "WrongStatus" ? JoinOutcome.WrongStatus
                : res.Outcome == "HwidMismatch" ? JoinOutcome.HwidMismatch
                : JoinOutcome.Error;

        string hwid = HardwareInfo.GetCPUId();
        OrgPolicyState.Current = new OrgMembershipState
        {
            CompanyId = companyId,
            Status = OrgMembershipStatus.Joined,
            Role = OrgPolicyRoles.Member,
            SyncCode = res.Org.syncCode,
            OrgId = res.Org.orgId,
            JoinedAtUtc = DateTime.UtcNow,
        };

        await AdoptRemoteState(companyId, res.Org.orgId, hwid);
        return JoinOutcome.Joined;
    }

    /// <summary>
    /// Fails early if there is no membership or it belongs to another company, before the code is
    /// checked or the server is contacted.
    /// </summary>
    private static async Task<MakeMasterOutcome> MakeMasterInner(int companyId, string syncCode)
    {
        Log?.Invoke(string.Format("[Org] MakeMaster requested.  company={0}", companyId));
        if (OrgPolicyState.Current == null || OrgPolicyState.CompanyId != companyId)
            return MakeMasterOutcome.Error;

        string clean = NormalizeCode(syncCode);
        Log?.Invoke(string.Format("[Org] MakeMaster clean code received (len {0}).", clean.Length));
        if (clean.Length != 9)
        {
            Log?.Invoke("[Org] MakeMaster refused - code length != 9.");
            return MakeMasterOutcome.NotGranted;
        }

        string hwid = HardwareInfo.GetCPUId();
        // Only the first eight characters of the hardware id are logged. Math.Min keeps Substring
        // in range when the id is shorter.
        Log?.Invoke(string.Format("[Org] MakeMaster step 1 - server promote-master hwid={0}.", hwid.Substring(0, Math.Min(8, hwid.Length))));
        PromoteMasterOutcome res = await OrgPolicySync.PromoteMasterAsync(clean);
        Log?.Invoke(string.Format("[Org] MakeMaster promote-master outcome='{0}' err='{1}'.",
            res == null ? "null" : res.Outcome ?? "<null>", res?.ServerError ?? ""));
        // A null response counts as a server or network error. Of the non-promoted outcomes, only
        // "NotGranted" gets its own result.
        if (res == null) return MakeMasterOutcome.Error;
        if (res.Outcome != "Promoted")
        {
            if (res.Outcome == "NotGranted") return MakeMasterOutcome.NotGranted;
            return MakeMasterOutcome.Error;
        }

        Log?.Invoke("[Org] MakeMaster step 2 - server accepted promotion.  Flipping local role to Master.");
        // Checked again after the awaited server call, so the role is never assigned on a null
        // state.
        if (OrgPolicyState.Current == null) return MakeMasterOutcome.Error;

        OrgPolicyState.Current.Role = OrgPolicyRoles.Master;
        Log?.Invoke("[Org] MakeMaster step 3 - local role now Master.");

        // Off the office network the new role is saved without fetching rules. The refresh happens
        // only in the office.
        if (OrgPolicyState.IsInOffice)
        {
            Log?.Invoke("[Org] MakeMaster step 4 - in office, calling RefreshRulesFromServerAsync.");
            await OrgPolicySync.RefreshRulesFromServerAsync();
            Log?.Invoke(string.Format("[Org] MakeMaster step 5 - after refresh, rules count = {0}.", OrgPolicyRulesCache.Rules.Count));
        }
        else
        {
            Log?.Invoke("[Org] MakeMaster step 4 - NOT in office; rules will apply on next renewal.");
        }

        // Persisted last, so a failure in any earlier step leaves the saved role unchanged.
        OrgPolicyState.Save(OrgPolicyState.Current);
        Log?.Invoke("[Org] MakeMaster step 6 - local state saved.  Done.");
        return MakeMasterOutcome.Ok;
    }

    /// <summary>
    /// Does nothing unless the current membership belongs to this company. The in-memory state is
    /// cleared first, and the old value is kept for the role and org id checks below.
    /// </summary>
    private static async Task LeaveInner(int companyId)
    {
        if (OrgPolicyState.Current == null || OrgPolicyState.CompanyId != companyId)
            return;
        var old = OrgPolicyState.Current;
        OrgPolicyState.Current = null;

        // The stored snapshot is read before the local stores are wiped, because it holds the
        // device settings to restore at the end.
        var snapBefore = await OrgPolicyRepository.GetLocalSnapshotAsync(companyId);
        await OrgPolicyRepository.ClearMembershipAsync(companyId);
        await OrgPolicyRepository.ClearAllRulesAsync(companyId);
        await OrgPolicyRepository.ClearLocalSnapshotAsync(companyId);

        // Only a master on the office network clears the org's server-side rules and token; a
        // member leaving touches only local data.
        if (OrgPolicyState.IsInOffice && string.Equals(old.Role, OrgPolicyRoles.Master, StringComparison.OrdinalIgnoreCase))
        {
            await OrgPolicySync.ClearOrgRulesAsync(old.OrgId);
            await OrgPolicySync.RemoveTokenAsync(old.OrgId);
        }

        if (snapBefore != null && OrgPolicyState.IsInOffice)
        {
            OrgPolicyDeviceSnapshotApplier.Apply(snapBefore.device);
        }
    }

    /// <summary>
    /// Takes over an org's existing data. This PC's own stored snapshot (matched by hardware id)
    /// becomes the local baseline, the stored rules are adopted, and the first snapshot from
    /// another member is applied as the desired device state. The org token is then fetched and
    /// saved only if one is returned.
    /// </summary>
    private static async Task AdoptRemoteState(int companyId, int orgId, string hwid)
    {
        var existing = await OrgPolicyRepository.LoadSnapshotsAsync(orgId);
        var mine = existing.FirstOrDefault(s => s.sourceMemberId == hwid);
        if (mine != null)
            await OrgPolicyRepository.SaveLocalSnapshotAsync(companyId, mine);

        await AdoptRulesAsync(companyId, orgId);

        OrgPolicySnapshot desired = null;
        foreach (var s in existing)
        {
            if (s.sourceMemberId != hwid)
            {
                desired = s;
                break;
            }
        }
        if (desired != null)
        {
            OrgPolicyDeviceSnapshotApplier.Apply(desired.device);
        }

        string token = await OrgPolicySync.GetOrgTokenAsync(orgId);
        if (token != null) await OrgPolicyRepository.SaveOrgTokenAsync(orgId, token);
    }

    /// <summary>
    /// Each stored rule set is written locally with identical local and server hashes and dirty
    /// cleared, so it counts as already in sync. Only a set whose sync id equals this user's key is
    /// kept for applying; if several match, the last one read wins.
    /// </summary>
    private static async Task AdoptRulesAsync(int companyId, int orgId)
    {
        OrgUserRulesDto last = null;
        foreach (var (_, rules) in await OrgPolicyRepository.LoadAllRulesAsync(orgId))
        {
            await OrgPolicyRepository.SaveUserRulesAsync(new OrgUserRulesRow
            {
                syncId = rules.user.syncId,
                companyId = companyId,
                rulesJson = JsonSerializer.Serialize(rules, JsonOpts),
                lastLocalRulesHash = OrgPolicyHash.ComputeRules(rules),
                lastServerHash = OrgPolicyHash.ComputeRules(rules),
                dirty = false,
                pendingDelete = false,
            });
            if (rules.user.syncId == OrgPolicySync.MyUserKey)
                last = rules;
        }
        // Only the rules set that belongs to this user's key is a candidate for immediate
        // application. All the others are just stored locally.
        if (last != null && last.user.syncId == OrgPolicySync.MyUserKey)
        {
            OrgPolicyApplier.ApplyRulesForUser(last.user.syncId, last);
        }
    }

    /// <summary>
    /// Master: the current device state is captured, stored and pushed. Member in the office: the
    /// server snapshot is pulled, applied and cached. Member away: the cached snapshot is
    /// reapplied, then rules are synced. The return value is just the office flag.
    /// </summary>
    private static async Task<bool> ReconcileInner(string via)
    {
        if (OrgPolicyState.Current == null)
            return false;

        var state = OrgPolicyState.Current;
        bool isMaster = string.Equals(state.Role, OrgPolicyRoles.Master, StringComparison.OrdinalIgnoreCase);

        if (isMaster)
        {
            var local = OrgPolicySnapshotBuilder.CaptureCurrent();
            await OrgPolicyRepository.SaveLocalSnapshotAsync(state.CompanyId, local);
            await OrgPolicySync.PushSnapshotAsync(2000);
        }
        else
        {
            if (OrgPolicyState.IsInOffice)
            {
                var desired = await OrgPolicySync.PullDeviceSnapshotAsync();
                if (desired != null)
                {
                    OrgPolicyDeviceSnapshotApplier.Apply(desired.device);
                    await OrgPolicyRepository.SaveLocalSnapshotAsync(state.CompanyId, desired);
                }
            }
            else
            {
                var desired = await OrgPolicyRepository.GetLocalSnapshotAsync(state.CompanyId);
                if (desired != null)
                    OrgPolicyDeviceSnapshotApplier.Apply(desired.device);
            }

            await OrgPolicySync.SyncRulesWithServerAsync();
        }

        if (OrgPolicyState.IsInOffice)
        {
            await OrgPolicyApplier.ApplyAsync();
        }
        else
        {
            // Away from the office, rules stay in force until the grace period runs out. Example:
            // last applied 8 days ago is at or before now minus 7 days, so they are reverted; 3
            // days ago keeps them. A missing apply time reverts at once.
            if (state.LastApplyUtc == null || state.LastApplyUtc.Value <= DateTime.UtcNow.AddDays(-GraceDays))
                await OrgPolicyApplier.RevertAsync();
        }
        return OrgPolicyState.IsInOffice;
    }

    /// <summary>
    /// Null passes through unchanged. Otherwise the code is trimmed and upper-cased, and dashes and
    /// spaces are removed anywhere in it, so grouped codes compare equal to plain ones.
    /// </summary>
    private static string NormalizeCode(string s)
    {
        if (s == null) return null;
        return s.Trim().ToUpperInvariant().Replace("-", "").Replace(" ", "");
    }
}
