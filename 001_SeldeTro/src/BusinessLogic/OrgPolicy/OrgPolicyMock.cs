/*
 * Emulates a set of remote office functions against local JSON files, keeping one envelope file
 * per office code so that every machine using the same code reads and writes the same record.
 * Handle reads officeCode, machineId and machineName from the request body, loads the envelope for
 * that code, and branches on the function name. Each branch checks membership or master rights,
 * changes the envelope and saves it where the call alters state, then builds a typed result
 * through Result. The whole load-modify-save sequence runs under one static lock, and any
 * exception is logged and returned as a result with HttpStatus 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using static SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyHttp;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>로컬 테스트 모드. <b>객체 코드</b> 의 엔벨로프(소유자머신/
    /// 팀원/프로필/사용 데이터)를 로컬 파일(<c>%PUBLIC%\KaizenFocus\office_mock\{코드}.json</c>)에 보관.
    /// 코드로 오피스 객체를 식별·공유하므로 동일 코드로 참여하면 데이터가 공유된다.</summary>
    internal static class OrgPolicyMock
    {
        /// <summary>
        /// Serializes every Handle call in this process. Without it, two calls could load the same
        /// file, and the later Save would erase the changes made by the other call.
        /// </summary>
        private static readonly object _lock = new();
        /// <summary>
        /// Case-insensitive property matching, used both for envelope files and for converting
        /// loosely typed request body values into typed row lists.
        /// </summary>
        private static readonly JsonSerializerOptions Opts = new() { PropertyNameCaseInsensitive = true };

        private static string FolderPath()
        {
            // When the PUBLIC variable is unset, the path falls back to the roaming application
            // data folder.
            var pub = Environment.GetEnvironmentVariable("PUBLIC") ?? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var dir = Path.Combine(pub, "KaizenFocus", "office_mock");
            // Creates the folder on every call so that the later read and write never fail on a
            // missing directory; an existing folder is left as is.
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The file name is whatever OrgPolicyService.NormalizeCode returned in Handle; a null code
        /// maps to NOCODE.json.
        /// </summary>
        private static string PathFor(string code) => Path.Combine(FolderPath(), (code ?? "NOCODE") + ".json");   // 코드별 1파일(다중 소유자머신 공유)

        private static Envelope? Load(string code)
        {
            var p = PathFor(code);
            if (!File.Exists(p)) return null;
            // Both a missing file and unreadable JSON yield null, which every branch treats as
            // "office not found". azFnOfficeCreate would then start a fresh envelope over that
            // file.
            try { return JsonSerializer.Deserialize<Envelope>(File.ReadAllText(p), Opts); }
            catch { return null; }
        }

        /// <summary>
        /// Writes the full envelope each time, replacing the previous file content.
        /// </summary>
        private static void Save(string code, Envelope env) => File.WriteAllText(PathFor(code), JsonSerializer.Serialize(env, Opts));

        /// <summary>파일 모드 응답 — 실웹의 함수명(fn)으로 분기.</summary>
        public static T Handle<T>(string fn, Dictionary<string, object?> body) where T : BaseResult, new()
        {
            // The lock covers the whole switch, including each Save, so one call's
            // read-modify-write finishes before the next call starts.
            lock (_lock)
            {
                try
                {
                    var code = OrgPolicyService.NormalizeCode(body.TryGetValue("officeCode", out var c) ? c?.ToString() : "");
                    // A missing or null machineId becomes an empty string, and membership checks
                    // then compare against "".
                    var machineId = body.TryGetValue("machineId", out var m) ? m?.ToString() ?? "" : "";
                    var machineName = body.TryGetValue("machineName", out var mn) ? mn?.ToString() ?? "" : "";
                    // Null means no stored office for this code; each branch decides whether that
                    // is an error.
                    var env = Load(code);

                    switch (fn)
                    {
                        case "azFnGetMyOfficeCode":               // G6(345) 자기 의사용자 코드 {pseudo, officeCode}
                            // Casting to long before Math.Abs avoids the overflow that
                            // int.MinValue would raise. The value is padded to at least five
                            // digits, and the first five are kept. For example, a hash of -42
                            // gives "00042" and the code MOCK00042, and a hash of 1234567 gives
                            // MOCK12345.
                            var pseudo = "MOCK" + (Math.Abs((long)machineId.GetHashCode()).ToString("D5").Substring(0, 5));
                            return Result<T>(200, true, "ok", (T r) => {
                                // The fields are filled only when T is CodeResult; any other T
                                // gets only the status fields.
                                if (r is CodeResult cr) { cr.officeCode = OrgPolicyService.FormatCodeForDisplay(pseudo); cr.licenseType = "Pro"; }
                            });

                        case "azFnOfficeOtpVerify":                // G6 레거시 — 신호만 보내고 무력화(에러 없이 ok만)
                            return Result<T>(200, true, "ok");

                        case "azFnOfficeCreate":
                            // An existing envelope is reused, so its members, snapshot, rules and
                            // usage survive a re-create.
                            if (env == null) env = new Envelope();
                            env.masterMachineId = machineId;
                            // Clears isMaster on every existing member before UpsertMember adds or
                            // updates the caller, which leaves exactly one member flagged as
                            // master.
                            foreach (var mem in env.members) mem.isMaster = mem.machineId == machineId;
                            UpsertMember(env, machineId, machineName, isMaster: true);
                            Save(code, env);
                            return Result<T>(200, true, "created", (T r) => {
                                if (r is CreateResult cr) { cr.role = "master"; cr.officeCode = OrgPolicyService.FormatCodeForDisplay(code); cr.snapshotVersion = env.snapshotVersion; cr.members = env.members; }
                            });

                        case "azFnOfficeJoin":
                            if (env == null) return Result<T>(200, false, "office_not_found");
                            // A machine that joins with the master's id keeps its master flag
                            // instead of being demoted.
                            UpsertMember(env, machineId, machineName, isMaster: machineId == env.masterMachineId);
                            Save(code, env);
                            return Result<T>(200, true, "joined", (T r) => {
                                if (r is JoinResult jr) { jr.role = machineId == env.masterMachineId ? "master" : "member"; jr.snapshotJson = env.snapshotJson; jr.snapshotUtc = env.snapshotUtc; jr.snapshotVersion = env.snapshotVersion; jr.userRules = env.userRules; }
                            });

                        case "azFnOfficeSync":                     // 멤버면 lastSeen·userRules 갱신 후 스냅샷/멤버 반환
                            // A non-member still gets ok=true, with status not_member and removed
                            // set, so the client can tell it was dropped rather than that the call
                            // failed.
                            if (env == null || env.members.All(x => x.machineId != machineId))
                                return Result<T>(200, true, "not_member", r => { if (r is SyncResult sr) sr.removed = true; });   // G5(346)
                            // First always finds a row here, because the check above returned for
                            // any caller without one.
                            var me = env.members.First(x => x.machineId == machineId);
                            me.lastSeenUtc = DateTime.UtcNow.ToString("o");
                            if (body.TryGetValue("userRules", out var urObj) && urObj != null)
                            {
                                // The body value's runtime type is unknown. Serializing it and
                                // deserializing it again turns it into typed rows.
                                var urList = JsonSerializer.Deserialize<List<OrgUserRulesRow>>(JsonSerializer.Serialize(urObj, Opts), Opts) ?? new();
                                foreach (var u in urList)
                                {
                                    // A syncId not stored yet is appended and stamped with the
                                    // caller. An existing row is replaced only when the incoming
                                    // updatedUtc is strictly later. Equal timestamps, or incoming
                                    // timestamps that fail to parse (ParseO gives MinValue), keep
                                    // the stored row.
                                    var cur = env.userRules.FirstOrDefault(x => x.syncId == u.syncId);
                                    if (cur == null) { u.updatedBy = machineId; env.userRules.Add(u); }
                                    else if (ParseO(u.updatedUtc) > ParseO(cur.updatedUtc)) { cur.rulesJson = u.rulesJson; cur.updatedUtc = u.updatedUtc; cur.updatedBy = machineId; }
                                }
                            }
                            // Saves even when no rules were sent, so that the refreshed
                            // lastSeenUtc is persisted.
                            Save(code, env);
                            var master = machineId == env.masterMachineId;
                            return Result<T>(200, true, "ok", (T r) =>
                            {
                                if (r is SyncResult sr)
                                {
                                    sr.role = master ? "master" : "member";
                                    sr.snapshotVersion = env.snapshotVersion; sr.webEnabled = env.webEnabled;
                                    sr.userRules = env.userRules;
                                    if (master)
                                    {
                                        sr.members = env.members;
                                        // 마스터 세션용 — sinceUtc 이후 수정된 프로필조각 행만(필드별 LWW 머지는 서비스 측).
                                        var since = DateTime.MinValue;
                                        // If sinceUtc is missing, since stays MinValue. If parsing
                                        // fails, TryParse also sets it to MinValue. In both cases
                                        // every override with a parseable timestamp is returned.
                                        if (body.TryGetValue("sinceUtc", out var so2))
                                            DateTime.TryParse(so2?.ToString() ?? "", null, System.Globalization.DateTimeStyles.RoundtripKind, out since);
                                        // The comparison is strictly greater, so an override whose
                                        // timestamp does not parse is never returned.
                                        sr.profileOverrides = env.overrides.Where(o => ParseO(o.updatedUtc) > since).ToList();
                                    }
                                    else
                                    {
                                        int? lastV = null;
                                        // Non-numeric or missing versions leave lastV null, which
                                        // forces a full snapshot.
                                        if (body.TryGetValue("lastSnapshotVersion", out var lv))
                                            if (int.TryParse(lv?.ToString(), out var lvi)) lastV = lvi;
                                        // For example, lastSnapshotVersion 3 against stored
                                        // version 3 gives notModified and omits the snapshot,
                                        // while 2 against 3 returns the snapshot and its time.
                                        sr.notModified = lastV.HasValue && lastV.Value == env.snapshotVersion;
                                        if (!sr.notModified) { sr.snapshotJson = env.snapshotJson; sr.snapshotUtc = env.snapshotUtc; }
                                    }
                                }
                            });

                        case "azFnOfficePush":                     // 마스터만 스냅샷 저장 + version+1
                            if (env == null) return Result<T>(200, false, "office_not_found");
                            // Only the machine recorded as master may replace the snapshot;
                            // everyone else gets HTTP 403.
                            if (env.masterMachineId != machineId) return Result<T>(403, false, "not_master");
                            // A missing or null snapshotJson stores an empty string, which still
                            // bumps the version.
                            env.snapshotJson = body.TryGetValue("snapshotJson", out var sj) ? sj?.ToString() ?? "" : "";
                            env.snapshotUtc = DateTime.UtcNow.ToString("o");
                            // A new envelope starts at version 0, so the first push makes it 1.
                            // Members compare this number in azFnOfficeSync.
                            env.snapshotVersion += 1;
                            Save(code, env);
                            return Result<T>(200, true, "pushed", (T r) => { if (r is PushResult pr) { pr.snapshotVersion = env.snapshotVersion; pr.snapshotUtc = env.snapshotUtc; } });

                        case "azFnOfficeProfilePush":              // 수신측: 수정본 복사 저장(syncId별 LWW)
                            if (env == null || env.members.All(x => x.machineId != machineId))
                                return Result<T>(200, true, "not_member", r => { if (r is ProfilePushResult x) x.removed = true; });  // G5(346)
                            int applied = 0;
                            if (body.TryGetValue("profiles", out var pObj) && pObj != null)
                            {
                                var dto = JsonSerializer.Deserialize<List<OrgProfileOverride>>(JsonSerializer.Serialize(pObj, Opts), Opts) ?? new();
                                foreach (var p in dto)
                                {
                                    var cur = env.overrides.FirstOrDefault(x => x.syncId == p.syncId);
                                    // applied counts new rows and overwritten rows, but not rows
                                    // that were skipped as older. For example, one new row, one
                                    // newer row and one older row give appliedCount 2.
                                    if (cur == null) { env.overrides.Add(p); applied++; }
                                    else if (ParseO(p.updatedUtc) > ParseO(cur.updatedUtc)) { cur.fieldsJson = p.fieldsJson; cur.updatedUtc = p.updatedUtc; applied++; }
                                }
                            }
                            Save(code, env);
                            var appliedCopy = applied;
                            return Result<T>(200, true, "accepted", (T r) => { if (r is ProfilePushResult pr) pr.appliedCount = appliedCopy; });

                        case "azFnOfficeLeave":                    // 마스터 탈퇴 = 지사 폐쇄(삭제)
                            if (env != null)
                            {
                                // A master leaving deletes the whole office file. Delete errors
                                // are swallowed, and disbanded is still reported.
                                if (env.masterMachineId == machineId) { try { File.Delete(PathFor(code)); } catch { } return Result<T>(200, true, "disbanded"); }
                                // RemoveAll does nothing for a machine that is not listed, and the
                                // call still answers "left".
                                env.members.RemoveAll(x => x.machineId == machineId);
                                Save(code, env);
                            }
                            return Result<T>(200, true, "left");

                        case "azFnOfficeOtpRequest":               // 뷰어용 OTP 요청 → 모의 OTP_GUID 발급
                            // No OTP is generated or sent; an existing office simply gets fixed
                            // placeholder values.
                            return env == null
                                ? Result<T>(200, false, "office_not_found")
                                : Result<T>(200, true, "sent", (T r) => { if (r is OtpRequestResult o) { o.otpGuid = "MOCK-OTP-GUID"; o.maskedEmail = "m•••@mock.local"; } });

                        case "azFnOfficeWebToggle":                // 마스터 전용 — 뷰어 접속 허용 토글(§10.7.3)
                            if (env == null) return Result<T>(200, false, "office_not_found");
                            if (env.masterMachineId != machineId) return Result<T>(403, false, "not_master");
                            // Only the text "true", in any case, enables web access, and any other
                            // value turns it off. A missing key leaves the setting unchanged, but
                            // the envelope is still saved.
                            if (body.TryGetValue("enabled", out var en)) env.webEnabled = string.Equals(en?.ToString(), "true", StringComparison.OrdinalIgnoreCase);
                            Save(code, env);
                            return Result<T>(200, true, "ok", r => { if (r is WebToggleResult w) w.webEnabled = env.webEnabled; });

                        case "azFnOfficeUsageQuery":               // 사용일보 기간 조회
                            if (env == null) return Result<T>(200, false, "office_not_found");
                            string uFrom = body.TryGetValue("fromDate", out var uf) ? uf?.ToString() ?? "" : "";
                            string uTo = body.TryGetValue("toDate", out var ut) ? ut?.ToString() ?? "" : "";
                            // The bounds are inclusive string comparisons. A bound is applied only
                            // when it is exactly 10 characters long, so an empty or differently
                            // shaped fromDate or toDate means no limit on that side.
                            return Result<T>(200, true, "ok", (T r) => { if (r is UsageQueryResult u) u.usage = env.usage.Where(x => !(uFrom.Length == 10 && string.Compare(x.usageDate, uFrom) < 0) && !(uTo.Length == 10 && string.Compare(x.usageDate, uTo) > 0)).ToList(); });

                        case "azFnOfficeUsagePush":                // 팀원 사용일보 push
                            if (env == null || env.members.All(x => x.machineId != machineId))
                                return Result<T>(200, true, "not_member");  // G5(346)
                            if (body.TryGetValue("usageDays", out var udObj) && udObj != null)
                            {
                                var days = JsonSerializer.Deserialize<List<OrgUsageDayDto>>(JsonSerializer.Serialize(udObj, Opts), Opts) ?? new();
                                foreach (var d in days)
                                {
                                    // A usage row is keyed by machine, syncId and day, so pushing
                                    // the same day again overwrites its counters instead of adding
                                    // a row.
                                    var dbRow = env.usage.FirstOrDefault(x => x.machineId == machineId && x.syncId == d.syncId && x.usageDate == d.usageDate);
                                    if (dbRow == null) { dbRow = new OrgUsageRow { machineId = machineId, syncId = d.syncId, usageDate = d.usageDate }; env.usage.Add(dbRow); }
                                    // A blank machineName keeps the name already stored on the
                                    // row.
                                    dbRow.machineName = string.IsNullOrEmpty(machineName) ? dbRow.machineName : machineName;
                                    dbRow.userName = d.userName; dbRow.activeSec = d.activeSec; dbRow.idleSec = d.idleSec;
                                    dbRow.productiveSec = d.productiveSec; dbRow.unproductiveSec = d.unproductiveSec; dbRow.neutralSec = d.neutralSec; dbRow.distractionCount = d.distractionCount;
                                    dbRow.firstActivityUtc = d.firstActivityUtc; dbRow.lastActivityUtc = d.lastActivityUtc; dbRow.currentApp = d.currentApp;
                                    dbRow.topAppsJson = d.topAppsJson; dbRow.topSitesJson = d.topSitesJson;
                                    if (!string.IsNullOrEmpty(d.ipLogsJson)) dbRow.ipLogsJson = d.ipLogsJson;   // 구버전 EXE(빈값) 호환
                                    // updatedUtc records the time of the push, not the client's
                                    // activity time.
                                    dbRow.updatedUtc = DateTime.UtcNow.ToString("o");
                                }
                                // Saves only when usageDays was present; otherwise the call
                                // changes nothing but still answers accepted.
                                Save(code, env);
                            }
                            return Result<T>(200, true, "accepted");

                        case "azFnOfficeUsageQueryMember":         // 뷰어 차트용 — 특정 팀원 행 조회
                            if (env == null) return Result<T>(200, false, "office_not_found");
                            string gFrom = body.TryGetValue("fromDate", out var gf) ? gf?.ToString() ?? "" : "";
                            string gTo = body.TryGetValue("toDate", out var gt) ? gt?.ToString() ?? "" : "";
                            // The requested ids are the union of viewerSyncId and every non-null
                            // item of requestedSyncIds, with ordinal matching. An empty set
                            // returns no rows.
                            var gIds = new HashSet<string>(StringComparer.Ordinal);
                            if (body.TryGetValue("viewerSyncId", out var v1) && v1 != null) gIds.Add(v1.ToString()!);
                            if (body.TryGetValue("requestedSyncIds", out var v2) && v2 is System.Collections.IEnumerable list)
                                foreach (var o in list) if (o != null) gIds.Add(o.ToString()!);
                            // A row with a null syncId is matched as "", so it is returned only
                            // when an empty id was requested.
                            return Result<T>(200, true, "ok", (T r) => { if (r is UsageQueryResult u) u.usage = env.usage.Where(x => gIds.Contains(x.syncId ?? "") && !(gFrom.Length == 10 && string.Compare(x.usageDate, gFrom) < 0) && !(gTo.Length == 10 && string.Compare(x.usageDate, gTo) > 0)).ToList(); });

                        default:
                            // An unknown function name gives HttpStatus 0 with status
                            // mock_unknown.
                            return Result<T>(0, false, "mock_unknown");
                    }
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger?.Warn("OrgPolicyMock." + fn + ": " + ex.Message);
                    // On an exception, ok and status keep their defaults, which separates this
                    // case from mock_unknown, whose status text is set.
                    return new T { HttpStatus = 0 };
                }
            }
        }

        private static void UpsertMember(Envelope env, string machineId, string machineName, bool isMaster)
        {
            // Looks the member up by machineId. A new row gets joinedUtc once, and later upserts
            // keep that time.
            var m = env.members.FirstOrDefault(x => x.machineId == machineId);
            if (m == null) { m = new OrgMemberRow { machineId = machineId, joinedUtc = DateTime.UtcNow.ToString("o") }; env.members.Add(m); }
            // A blank name keeps any stored name; every upsert refreshes lastSeenUtc and sets
            // licenseState to active.
            m.machineName = string.IsNullOrWhiteSpace(machineName) ? m.machineName : machineName;
            m.isMaster = isMaster;
            m.lastSeenUtc = DateTime.UtcNow.ToString("o");
            m.licenseState = "active";
        }

        /// <summary>
        /// Null or unparseable text gives DateTime.MinValue, which loses every "strictly later"
        /// comparison in the merge branches.
        /// </summary>
        private static DateTime ParseO(string iso) =>
            DateTime.TryParse(iso ?? "", null, System.Globalization.DateTimeStyles.RoundtripKind, out var d) ? d : DateTime.MinValue;

        /// <summary>
        /// fill runs after the base fields are set, so a branch can rely on them and add the fields
        /// specific to its result type.
        /// </summary>
        private static T Result<T>(int http, bool ok, string? status, Action<T>? fill = null) where T : BaseResult, new()
        {
            var r = new T { HttpStatus = http, ok = ok, status = status };
            fill?.Invoke(r);
            return r;
        }

        /// <summary>
        /// Holds the whole persisted state for one office code. Properties absent from a stored
        /// file keep their initializers, so the lists start empty rather than null.
        /// </summary>
        public class Envelope
        {
            public string masterMachineId { get; set; } = "";
            public string snapshotJson { get; set; } = "";
            public string snapshotUtc { get; set; } = "";
            public int snapshotVersion { get; set; }
            public bool webEnabled { get; set; }
            public List<OrgMemberRow> members { get; set; } = new();
            public List<OrgProfileOverride> overrides { get; set; } = new();
            public List<OrgUserRulesRow> userRules { get; set; } = new();
            public List<OrgUsageRow> usage { get; set; } = new();
        }
    }
}
