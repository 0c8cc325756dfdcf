// Stand-in for the web services BrimeRex calls by URL (the maker's cloud functions: access requests, office policy
// sync/usage/OTP, pause approvals over SignalR, campaign contacts, website categories, IP information, mail functions)
// and for the maker's licence server, which here ALWAYS refuses. Listens on http://127.0.0.1:5080 only; keeps what is
// posted in memory and returns it to the calls that read it. Paths and the settings that point here: README.md.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(Environment.GetEnvironmentVariable("WEB_STUB_URL") ?? "http://127.0.0.1:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
builder.Services.AddSignalR().AddJsonProtocol(o => o.PayloadSerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
_ = Smtp.RunAsync(int.TryParse(Environment.GetEnvironmentVariable("SMTP_STUB_PORT"), out var sp) ? sp : 2525);

var gate = new object();
var requests = new List<JsonObject>();               // access requests and pause approvals, by requestId
var offices = new Dictionary<string, JsonObject>();  // office envelope by normalised office code
var myCodes = new ConcurrentDictionary<string, string>();
var otps = new Dictionary<string, JsonObject>();     // office OTP by otpGuid
var emailOtps = new Dictionary<string, string>();    // e-mail OTP by client|address
var categories = new ConcurrentDictionary<string, string>();
var contacts = new List<JsonNode>();
var licence = new HashSet<string> { "azFnLicCheckV2", "azFnProductActivation", "azFnRevokeLicenseV2", "azFnGetProdVer", "azFnTrackUninstall" };
string Now() => DateTime.UtcNow.ToString("o");

app.MapHub<ApprovalHub>("/hubs/approval");
app.MapGet("/ip", (HttpContext c) => { var ip = c.Connection.RemoteIpAddress?.MapToIPv4().ToString() ?? "127.0.0.1";
    return c.Request.Query["format"] == "json" ? Results.Json(new { ip }) : Results.Text(ip); });
app.MapGet("/json/{ip}", (string ip) => Results.Json(new { status = "success", query = ip, country = "Local", countryCode = "", regionName = "Local", city = "Local", isp = "Local" }));
app.MapPost("/api.php", async (HttpRequest r) => { var f = await r.ReadFormAsync();
    return Results.Json(f["domain"].ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
        .Select(d => new { domain = d, category = categories.GetValueOrDefault(d.ToLowerInvariant(), "") })); });
app.MapPost("/api", async (HttpRequest r) => { var b = await Body(r); lock (gate) contacts.Add(b); return Results.Json(new { ok = true }); });
app.MapGet("/stub/data", () => { lock (gate) return Results.Text(System.Text.Json.JsonSerializer.Serialize(new { requests, offices, otps, categories, contacts }), "application/json"); });
// The admin's hand: decides an access request or a pause approval. Body {requestId, status, approvedMinutes?, message?}.
app.MapPost("/stub/decide", async (HttpRequest r, IHubContext<ApprovalHub> hub) => {
    var b = await Body(r); string id = S(b, "requestId"), st = S(b, "status");
    JsonObject? q; lock (gate) { q = requests.FirstOrDefault(x => S(x, "requestId") == id);
        if (q != null) { q["status"] = st; q["decidedUtc"] = Now(); if (b["approvedMinutes"] != null) q["approvedMinutes"] = b["approvedMinutes"]!.DeepClone(); } }
    if (q == null) return Results.NotFound();
    if (S(q, "kind") == "pause")
        await hub.Clients.All.SendAsync(st.StartsWith("grant", StringComparison.OrdinalIgnoreCase) || st.StartsWith("approv", StringComparison.OrdinalIgnoreCase) ? "approvalGranted" : "approvalDenied",
            new { RequestId = id, Status = st, Message = S(b, "message") });
    return Results.Json(new { ok = true });
});
app.MapMethods("/api/{fn}", new[] { "GET", "POST" }, async (string fn, HttpRequest r) => {
    var b = await Body(r);
    foreach (var kv in r.Query) if (kv.Key != "code" && b[kv.Key] == null) b[kv.Key] = kv.Value.ToString();
    if (licence.Contains(fn))
        return Results.Json(new { Success = false, ResponseResult = "LicenseInvalid", ReturnMessage = "Refused by the local licence stand-in." }, statusCode: 403);
    switch (fn) {
        case "sendEmailWithAttachment": case "azFnSendMailProtect": case "azFnUserFeedback":
            Smtp.Save(Mail(S(b, "From", "FromEmail"), S(b, "To", "ToEmail") is { Length: > 0 } to ? to : "feedback@localhost", S(b, "Subject"), S(b, "Body"),
                S(b, "emailBase64", "AttachmentBase64"), fn));
            return Results.Json(new { Success = true, ResponseResult = "Success", ReturnMessage = "Mail written to " + Smtp.Dir });
        case "azFnRedisIpInfo": {
            var ip = S(b, "ipAddress", "input");
            var info = new { ip, city = "Local", region = "Local", country = "Local", loc = "", org = "Local", timezone = TimeZoneInfo.Local.Id, query = ip };
            return Results.Json(new { success = true, data = info, ipinfo = info, country = "Local" }); }
        case "SetCategory": categories[S(b, "domain").ToLowerInvariant()] = S(b, "category"); return Results.Json(new { success = true });
        case "GetCategory": return Results.Json(new { category = categories.GetValueOrDefault(S(b, "domain").ToLowerInvariant()) });
        case "negotiatenew": return Results.Json(new { url = $"{r.Scheme}://{r.Host}/hubs/approval", accessToken = S(b, "requestId") });
        case "seekAuthorization":
            b["kind"] = "pause"; b["status"] = "Pending"; b["createdUtc"] = Now();
            lock (gate) requests.Add(b);
            Smtp.Save(Mail("approvals@localhost", S(b, "adminEmail"), "Pause request from " + S(b, "kidEmail"),
                $"{S(b, "kidEmail")} asks for {S(b, "accessDuration")} (until {S(b, "approvalUptoTs")}). Request {S(b, "requestId")}.", "", fn));
            return Results.Json(new { ok = true });
        // E-mail one-time code: mailed to Email for ClientGuid, checked once (not a licence call).
        case "azFnInsertOtp": { var otp = Random.Shared.Next(100000, 1000000).ToString();
            lock (gate) emailOtps[S(b, "ClientGuid") + "|" + S(b, "Email").ToLowerInvariant()] = otp;
            Smtp.Save(Mail("noreply@localhost", S(b, "Email"), "Your verification code", $"Your verification code for {S(b, "ProductName")}: {otp}", "", fn));
            return Results.Json(new { Success = true, ResponseResult = "Success", ReturnMessage = "Code mailed" }); }
        case "azFnVerifyOtp": { var key = S(b, "ClientGuid") + "|" + S(b, "Email").ToLowerInvariant(); bool ok;
            lock (gate) ok = emailOtps.TryGetValue(key, out var otp) && otp == S(b, "Otp") && emailOtps.Remove(key);
            return Results.Json(new { Success = ok, ResponseResult = ok ? "Success" : "Failure", ReturnMessage = ok ? "Verified" : "Wrong code" }); }
        case "azFnAccessRequestCreate": lock (gate) {
            var dup = requests.FirstOrDefault(x => S(x, "kind") == "access" && S(x, "status") == "Pending" && S(x, "machineId") == S(b, "machineId")
                && S(x, "requestType") == S(b, "requestType") && S(x, "target") == S(b, "target"));
            if (dup != null) return Results.Json(new { ok = true, requestId = S(dup, "requestId"), status = "Pending", duplicate = true });
            b["kind"] = "access"; b["requestId"] = Guid.NewGuid().ToString("N"); b["status"] = "Pending"; b["createdUtc"] = Now();
            requests.Add(b);
            return Results.Json(new { ok = true, requestId = S(b, "requestId"), status = "Pending", duplicate = false }); }
        case "azFnAccessRequestPoll": case "azFnAccessRequestOfficePoll": lock (gate) {
            bool office = fn.Contains("Office"); var key = office ? "officeCode" : "machineId";
            var list = requests.Where(x => S(x, "kind") == "access" && x[office ? "officeAcked" : "acked"] == null && S(x, key) == S(b, key)
                && (S(b, "requestId") == "" || S(x, "requestId") == S(b, "requestId"))).Select(x => x.DeepClone()).ToList();
            return Results.Json(new { ok = true, requests = list, serverUtc = DateTime.UtcNow }); }
        case "azFnAccessRequestAck": case "azFnAccessRequestOfficeAck": lock (gate) {
            var ids = (b["requestIds"] as JsonArray ?? new()).Select(x => x?.ToString()).ToHashSet();
            foreach (var x in requests.Where(x => ids.Contains(S(x, "requestId")))) x[fn.Contains("Office") ? "officeAcked" : "acked"] = Now();
            return Results.Json(new { ok = true }); }
    }
    if (fn == "azFnGetMyOfficeCode" || fn.StartsWith("azFnOffice")) lock (gate) return Office(fn, b);
    return Results.NotFound();
});
app.Run();

// Office functions (policy snapshot, members, user rules, profile overrides, usage days, OTP step-up), one envelope per code.
IResult Office(string fn, JsonObject b) {
    string code = Norm(S(b, "officeCode")), mid = S(b, "machineId");
    offices.TryGetValue(code, out var env);
    var members = env == null ? new JsonArray() : Arr(env, "members");
    var me = Find(members, "machineId", mid);
    bool master = env != null && S(env, "master") == mid;
    IResult R(int http, bool ok, string status, JsonObject? more = null) {
        var o = more ?? new JsonObject(); o["ok"] = ok; o["status"] = status; return Results.Json(o, statusCode: http); }
    bool OtpOk() => otps.TryGetValue(S(b, "otpGuid"), out var t) && S(t, "officeCode") == code && t["verified"] != null && otps.Remove(S(b, "otpGuid"));
    if (fn == "azFnGetMyOfficeCode") return R(200, true, "ok", new() { ["officeCode"] = myCodes.GetOrAdd(mid, _ => Guid.NewGuid().ToString("N")[..9].ToUpperInvariant()) });
    if (fn == "azFnOfficeCreate") {
        env ??= offices[code] = new JsonObject { ["snapshotVersion"] = 0, ["snapshotJson"] = "", ["snapshotUtc"] = "", ["webEnabled"] = false };
        env["master"] = mid; env["adminEmail"] = S(b, "adminEmail", "email");
        foreach (var m in Arr(env, "members").OfType<JsonObject>()) m["isMaster"] = false;
        Upsert(Arr(env, "members"), b, true);
        return R(200, true, "created", new() { ["role"] = "master", ["officeCode"] = code, ["snapshotVersion"] = env["snapshotVersion"]!.DeepClone(), ["members"] = env["members"]!.DeepClone() });
    }
    if (env == null) return fn switch {
        "azFnOfficeMakeMaster" => R(404, false, "office_not_found"), "azFnOfficeLeave" => R(200, true, "left"),
        "azFnOfficeSync" or "azFnOfficeProfilePush" => R(200, true, "not_member", new() { ["removed"] = true }),
        "azFnOfficeUsagePush" => R(200, true, "not_member"), _ => R(200, false, "office_not_found") };
    bool Master() => S(env, "master") == mid;
    switch (fn) {
        case "azFnOfficeJoin":
            Upsert(members, b, master);
            return R(200, true, "joined", new() { ["role"] = master ? "master" : "member", ["snapshotVersion"] = env["snapshotVersion"]!.DeepClone(),
                ["snapshotJson"] = S(env, "snapshotJson"), ["snapshotUtc"] = S(env, "snapshotUtc"), ["userRules"] = Arr(env, "userRules").DeepClone() });
        case "azFnOfficeSync": case "azFnOfficeProfilePush": case "azFnOfficeUsagePush":
            if (me == null) return R(200, true, "not_member", fn == "azFnOfficeUsagePush" ? null : new() { ["removed"] = true });
            me["lastSeenUtc"] = Now();
            break;
        case "azFnOfficeMakeMaster":
            if (me == null) return R(403, false, "not_member");
            env["master"] = mid; foreach (var m in members.OfType<JsonObject>()) m["isMaster"] = S(m, "machineId") == mid;
            return R(200, true, "master");
        case "azFnOfficeOtpRequest": {
            var guid = Guid.NewGuid().ToString("N"); var otp = Random.Shared.Next(100000, 1000000).ToString();
            otps[guid] = new JsonObject { ["officeCode"] = code, ["otp"] = otp, ["purpose"] = S(b, "purpose") };
            var to = S(env, "adminEmail") is { Length: > 0 } a ? a : "office-admin@localhost";
            Smtp.Save(Mail("office@localhost", to, "Office security code", $"Your code for '{S(b, "purpose")}' on {S(b, "pcName", "machineName")}: {otp}", "", fn));
            return R(200, true, "sent", new() { ["otpGuid"] = guid, ["maskedEmail"] = to[..1] + "***" + (to.Contains('@') ? to[to.IndexOf('@')..] : ""), ["expireMinutes"] = 10 }); }
        case "azFnOfficeOtpVerify":
            if (!otps.TryGetValue(S(b, "otpGuid"), out var t) || S(t, "otp") != S(b, "otp")) return R(200, false, "otp_invalid", new() { ["message"] = "Wrong code." });
            t["verified"] = Now(); return R(200, true, "ok");
    }
    if (fn is "azFnOfficePush" or "azFnOfficeWebToggle" or "azFnOfficeRemoveMember" or "azFnOfficeClearData" && !Master()) return R(403, false, "not_master");
    if (fn is "azFnOfficeRemoveMember" or "azFnOfficeClearData" && !OtpOk()) return R(403, false, "otp_required");
    switch (fn) {
        case "azFnOfficeSync": {
            foreach (var u in (b["userRules"] as JsonArray ?? new()).OfType<JsonObject>()) {
                u["updatedBy"] = mid; var cur = Find(Arr(env, "userRules"), "syncId", S(u, "syncId"));
                if (cur == null || T(S(u, "updatedUtc")) > T(S(cur, "updatedUtc"))) Replace(Arr(env, "userRules"), cur, u);
            }
            var o = new JsonObject { ["role"] = Master() ? "master" : "member", ["snapshotVersion"] = env["snapshotVersion"]!.DeepClone(),
                ["webEnabled"] = env["webEnabled"]!.DeepClone(), ["userRules"] = Arr(env, "userRules").DeepClone() };
            if (Master()) {
                o["members"] = members.DeepClone();
                o["profileOverrides"] = new JsonArray(Arr(env, "overrides").OfType<JsonObject>().Where(x => T(S(x, "updatedUtc")) > T(S(b, "sinceUtc"))).Select(x => x.DeepClone()).ToArray());
            } else {
                bool same = S(b, "lastSnapshotVersion") == S(env, "snapshotVersion"); o["notModified"] = same;
                if (!same) { o["snapshotJson"] = S(env, "snapshotJson"); o["snapshotUtc"] = S(env, "snapshotUtc"); }
            }
            return R(200, true, "ok", o); }
        case "azFnOfficePush":
            env["snapshotJson"] = S(b, "snapshotJson"); env["snapshotUtc"] = Now(); env["snapshotVersion"] = env["snapshotVersion"]!.GetValue<int>() + 1;
            return R(200, true, "pushed", new() { ["snapshotVersion"] = env["snapshotVersion"]!.DeepClone(), ["snapshotUtc"] = S(env, "snapshotUtc") });
        case "azFnOfficeProfilePush": {
            int applied = 0;
            foreach (var p in (b["profiles"] as JsonArray ?? new()).OfType<JsonObject>()) {
                var cur = Find(Arr(env, "overrides"), "syncId", S(p, "syncId"));
                if (cur == null || T(S(p, "updatedUtc")) > T(S(cur, "updatedUtc"))) { Replace(Arr(env, "overrides"), cur, p); applied++; }
            }
            return R(200, true, "accepted", new() { ["appliedCount"] = applied }); }
        case "azFnOfficeLeave":
            if (Master()) { offices.Remove(code); return R(200, true, "disbanded"); }
            if (me != null) members.Remove(me);
            return R(200, true, "left");
        case "azFnOfficeWebToggle":
            if (b["enabled"] != null) env["webEnabled"] = string.Equals(S(b, "enabled"), "true", StringComparison.OrdinalIgnoreCase);
            return R(200, true, "ok", new() { ["webEnabled"] = env["webEnabled"]!.DeepClone() });
        case "azFnOfficeRemoveMember":
            members.Remove(Find(members, "machineId", S(b, "targetMachineId")));
            return R(200, true, "removed");
        case "azFnOfficeClearData":
            env["snapshotJson"] = ""; env["snapshotUtc"] = ""; env.Remove("userRules"); env.Remove("overrides"); env.Remove("usage");
            return R(200, true, "cleared");
        case "azFnOfficeUsagePush": {
            var usage = Arr(env, "usage");
            foreach (var d in (b["usageDays"] as JsonArray ?? new()).OfType<JsonObject>()) {
                var cur = usage.OfType<JsonObject>().FirstOrDefault(x => S(x, "machineId") == mid && S(x, "syncId") == S(d, "syncId") && S(x, "usageDate") == S(d, "usageDate"));
                var row = (JsonObject)d.DeepClone(); row["machineId"] = mid; row["updatedUtc"] = Now();
                row["machineName"] = S(b, "machineName") is { Length: > 0 } n ? n : cur == null ? "" : S(cur, "machineName");
                if (S(d, "ipLogsJson") == "" && cur != null) row["ipLogsJson"] = S(cur, "ipLogsJson");
                Replace(usage, cur, row);
            }
            return R(200, true, "accepted"); }
        case "azFnOfficeUsageQuery": case "azFnOfficeUsageQueryMember": {
            string from = S(b, "fromDate"), to = S(b, "toDate");
            var ids = (b["requestedSyncIds"] as JsonArray ?? new()).Select(x => x?.ToString() ?? "").Append(S(b, "viewerSyncId")).ToHashSet();
            var rows = Arr(env, "usage").OfType<JsonObject>().Where(x => (fn == "azFnOfficeUsageQuery" || ids.Contains(S(x, "syncId")))
                && !(from.Length == 10 && string.CompareOrdinal(S(x, "usageDate"), from) < 0) && !(to.Length == 10 && string.CompareOrdinal(S(x, "usageDate"), to) > 0));
            return R(200, true, "ok", new() { ["usage"] = new JsonArray(rows.Select(x => x.DeepClone()).ToArray()) }); }
    }
    return R(404, false, "unknown_function");
}

void Upsert(JsonArray members, JsonObject b, bool isMaster) {
    var m = Find(members, "machineId", S(b, "machineId"));
    if (m == null) members.Add(m = new JsonObject { ["machineId"] = S(b, "machineId"), ["joinedUtc"] = Now() });
    foreach (var k in new[] { "machineName", "machineIdentifier", "version" }) if (S(b, k) != "") m[k] = S(b, k);
    m["isMaster"] = isMaster; m["lastSeenUtc"] = Now();
}
static void Replace(JsonArray a, JsonObject? old, JsonObject now) { if (old != null) a.Remove(old); a.Add(now.Parent == null ? now : now.DeepClone()); }
static JsonArray Arr(JsonObject o, string k) => o[k] as JsonArray ?? (JsonArray)(o[k] = new JsonArray());
static JsonObject? Find(JsonArray a, string k, string v) => a.OfType<JsonObject>().FirstOrDefault(x => S(x, k) == v);
static DateTime T(string s) => DateTime.TryParse(s, null, System.Globalization.DateTimeStyles.RoundtripKind, out var d) ? d : DateTime.MinValue;
static string Norm(string c) => c.Trim().ToUpperInvariant().Replace("-", "").Replace(" ", "");
// First non-empty of the named members, matched without case (callers send both "To" and "ToEmail" styles).
static string S(JsonObject o, params string[] keys) => keys.Select(k => o.FirstOrDefault(p => string.Equals(p.Key, k, StringComparison.OrdinalIgnoreCase)).Value)
    .Select(v => v is JsonValue ? v.ToString() : v?.ToJsonString() ?? "").FirstOrDefault(s => s != "") ?? "";
static async Task<JsonObject> Body(HttpRequest r) {
    try { var n = await JsonNode.ParseAsync(r.Body); if (n is JsonValue v && v.TryGetValue<string>(out var s)) n = JsonNode.Parse(s); return n as JsonObject ?? new(); }
    catch { return new(); }
}
static string Mail(string from, string to, string subject, string body, string attachmentBase64, string via) {
    var head = $"From: {from}\r\nTo: {to}\r\nSubject: {subject}\r\nX-Stub-Via: {via}\r\nMIME-Version: 1.0\r\n";
    if (attachmentBase64 == "") return head + $"Content-Type: text/html; charset=utf-8\r\n\r\n{body}\r\n";
    return head + "Content-Type: multipart/mixed; boundary=\"stub\"\r\n\r\n--stub\r\nContent-Type: text/html; charset=utf-8\r\n\r\n" + body
        + "\r\n--stub\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"attachment\"\r\n\r\n"
        + attachmentBase64 + "\r\n--stub--\r\n";
}

// Pause approvals: the app's SignalR client listens here for approvalGranted / approvalDenied (sent by /stub/decide).
class ApprovalHub : Hub { }
