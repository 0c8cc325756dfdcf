/*
 * Keeps this device's organization binding and the server policy document in static state, and
 * runs the sync with the server. StartPollingLoop starts a background loop that runs the mouse
 * continuous-control sync after each delay from ComputeOrgCcMonitorTickMilliseconds, plus a change
 * listener on the same cancellation token; RequestStop ends both. TryJoinAsync redeems a join
 * code, saves the binding, then pulls the policy at once. PerformPullAsync and
 * PerformHeartbeatAsync send the cached document, replace the cache from the reply, save the etag
 * and apply the result through ApplyAndNotifyAsync. A one-slot semaphore keeps join, pull and
 * heartbeat from overlapping, and a revoked token or repeated heartbeat failures clear the binding
 * and the cache.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using NLog;
using KaizenLicenseUtility;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// 조직 정책 연동 — 백그라운드 23:59 폴링 + 종료 시 cleanup + 강제 종료.
    /// 자세한 설계는 docs/spp/260710-org-policy-sync-design.md 참조.
    /// </summary>
    public static partial class OrgPolicyService
    {
        /// <summary>
        /// Returned by TryJoinAsync. Ok means success; on failure the value comes from the server
        /// status code, or, when no code matches, from the HTTP status: 0 gives Network, 500 and up
        /// gives ServerError, anything else gives BadCode.
        /// </summary>
        public enum JoinOutcome { Ok, AlreadyBound, ServerError, Network, BadCode, OtpExpired, TokenExpired, Upgrade, OtpInvalid }

        /// <summary>
        /// Stop flag held as an int so Interlocked.Exchange can set it. 0 means running and any
        /// other value means stop was requested.
        /// </summary>
        private static volatile int _stopRequested;
        public static bool StopRequested => _stopRequested != 0;

        /// <summary>
        /// The policy document currently treated as live. Pull, heartbeat and startup preparation
        /// replace it as a whole, and it is set to null when the binding is dropped. It is volatile
        /// so other threads see the latest reference.
        /// </summary>
        private static volatile OrgPolicyDocument? _cached;
        public static OrgPolicyDocument? Cached => _cached;

        /// <summary>
        /// The saved join record (org id, device guid, indicator state, last etag). Null means not
        /// joined. It is changed in place and then saved again through OrgPolicyBindingStore.
        /// </summary>
        private static OrgBindingInfo? _binding;
        /// <summary>
        /// Count of heartbeats in a row that failed. A successful heartbeat or a successful pull
        /// resets it to 0, and it is compared with
        /// OrgPolicyConfig.DefaultPollHeartbeatThresholdBeforeOrgReset.
        /// </summary>
        private static int _hbFailStreak;
        /// <summary>
        /// orgGuid|deviceGuid pair from the last successful join, cleared on a heartbeat-driven
        /// reset. Requests build their token from _binding through BuildOrgToken.
        /// </summary>
        private static string? _lastToken;
        /// <summary>서버 OTP 에러 코드 (INVALID_OTP / OTP_EXPIRED / OTP_NOT_FOUND / RATE_LIMITED 등). 팝업 차등 문구 최소 식별용.</summary>
        public static string? LastJoinStatusCode { get; private set; }
        /// <summary>RATE_LIMITED 시 서버 retry_after_seconds — 팝업 문구에 사용.</summary>
        public static int? LastJoinRetryAfter { get; private set; }

        /// <summary>
        /// Cancels the polling loop, the change listener and any heartbeat backoff delay.
        /// StartPollingLoop replaces it on each call.
        /// </summary>
        private static CancellationTokenSource? _stopCts;
        private static Task? _pollingTask;
        private static Task? _pollingChangeTask;
        private static Task? _heartbeatTask;
        /// <summary>
        /// One-slot gate shared by join, pull and heartbeat. Join waits for it, but pull and
        /// heartbeat try it with a zero timeout and return at once if it is held, so an overlapping
        /// tick is dropped rather than queued.
        /// </summary>
        private static readonly SemaphoreSlim _gate = new(1, 1);
        /// <summary>
        /// Day stamp passed to ComputeOrgCcMonitorTickMilliseconds. It moves to today whenever that
        /// computation reports no time left to wait.
        /// </summary>
        private static DateTime _lastTickDay = DateTime.Today;

        private static readonly Logger Logger = LogManager.GetLogger(nameof(OrgPolicyService));

        public static void RequestStop()
        {
            // The flag is set before cancelling, so loops that check StopRequested exit even if
            // Cancel throws. Exceptions from Cancel are logged and swallowed.
            Interlocked.Exchange(ref _stopRequested, 1);
            try { _stopCts?.Cancel(); } catch (Exception ex) { NLogHelper.ForDiagnostics().Error(ex); }
        }

        public static void LoadBinding()
        {
            try
            {
                // If the stored binding has no device id, the id is looked up and saved back so
                // later code can rely on MyDeviceId. On any exception the error is logged and
                // _binding keeps whatever was assigned before the failure.
                _binding = OrgPolicyBindingStore.Load();
                if (_binding != null && !_binding.MyDeviceId.HasValue)
                {
                    _binding.MyDeviceId = OrgPolicyDeviceLookup.GetCurrentDeviceId();
                    OrgPolicyBindingStore.Save(_binding);
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        public static void StartPollingLoop()
        {
            // Any earlier source is cancelled before the new one is made, so a previous loop and
            // listener wind down instead of running next to the new ones.
            _stopCts?.Cancel();
            _stopCts = new CancellationTokenSource();
            var ct = _stopCts.Token;
            // The token is also passed to Task.Run, so a source cancelled before the task starts
            // keeps the loop from running at all.
            _pollingTask = Task.Run(() => LoopAsync(ct), ct);
            // 정책 개정 실시간 푸시 수신 (SignalR) — 폴링과 독립. 서버 미배포 시 조용히 실패
            try
            {
                // If stop was requested after the token was made, the listener is not started; the
                // polling task has already been started by this point.
                if (StopRequested || ct.IsCancellationRequested) return;
                _pollingChangeTask = Task.Run(async () => await OrgPolicyChangeListener.RunAsync(ct).ConfigureAwait(false), ct);
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        // ─── 바인딩 / 상태 조회 ──────────────────────────────────────
        public static OrgBindingInfo? GetBinding() => _binding;

        /// <summary>
        /// Joined means a binding exists with a non-blank OrgId. A binding with an empty OrgId
        /// counts as not joined.
        /// </summary>
        public static bool IsJoined() => _binding != null && !string.IsNullOrWhiteSpace(_binding.OrgId);

        public static OrgIndicatorState GetIndicatorState()
        {
            if (_binding == null) return OrgIndicatorState.Local;
            // 'ajc' and 'tml' map to their own states. Any other value, including the 'act'
            // written at join or null, maps to OrgActive; with no binding the state is Local.
            return _binding.IndicatorState switch
            {
                "ajc" => OrgIndicatorState.OrgAdjusted,
                "tml" => OrgIndicatorState.OrgTimeLimited,
                _ => OrgIndicatorState.OrgActive,
            };
        }

        /// <summary>강제종료 계열 사유인지 (ajc 강제종료, tml 시간 만료). 화면 캡처 차단 on/off 판단용.</summary>
        public static bool IsForcedState() => GetIndicatorState() is OrgIndicatorState.OrgAdjusted or OrgIndicatorState.OrgTimeLimited;

        /// <summary>강제종료 메시지 (서버 캐시). 없으면 호출측 기본 문구 사용.</summary>
        public static string? GetForcedMessage() => _binding?.ForcedMessage;

        // ─── Join ────────────────────────────────────────────────────
        public static async Task<(JoinOutcome outcome, bool openOrgPolicy)> TryJoinAsync(string rawCode)
        {
            // Once stopping, the join is refused without contacting the server and reported as
            // Network.
            if (StopRequested) return (JoinOutcome.Network, false);

            // Unlike pull and heartbeat, this waits with no timeout, so a join runs once any sync
            // in progress, including a heartbeat backoff delay, has finished.
            await _gate.WaitAsync();
            try
            {
                // The IP, MAC and group name are sent along with the code. GetNetworkIdentity
                // returns empty strings on failure, so the join is still attempted.
                var (ip, mac) = GetNetworkIdentity();
                var pcName = ResolveOrgGroupName();
                var result = await OrgPolicyHttp.RedeemJoinCodeAsync(rawCode, OrgAppVersion.Current, ip, mac, pcName);

                if (!result.ok)
                {
                    // Kept so the caller can pick the popup wording. These are written only on the
                    // failure path.
                    LastJoinStatusCode = result.statusCode;
                    LastJoinRetryAfter = result.retryAfterSeconds;
                    // Named server codes take priority over the HTTP status. For example,
                    // RATE_LIMITED with HTTP 429 gives Network, while an unnamed code with HTTP
                    // 503 gives ServerError and with HTTP 400 gives BadCode. openOrgPolicy is
                    // false for every failure.
                    return result.statusCode switch
                    {
                        "INVALID_OTP" or "OTP_NOT_FOUND" => (JoinOutcome.OtpInvalid, false),
                        "OTP_EXPIRED" => (JoinOutcome.OtpExpired, false),
                        "RATE_LIMITED" => (JoinOutcome.Network, false), // RATE_LIMITED — 서버 retry_after_seconds 안내
                        "UPGRADE_REQUIRED" => (JoinOutcome.Upgrade, false),
                        "TOKEN_EXPIRED" => (JoinOutcome.TokenExpired, false),
                        _ when result.HttpStatus == 0 => (JoinOutcome.Network, false),
                        _ when result.HttpStatus >= 500 => (JoinOutcome.ServerError, false),
                        _ => (JoinOutcome.BadCode, false),
                    };
                }

                // Same orgGuid|deviceGuid shape that BuildOrgToken later builds from the binding.
                _lastToken = $"{result.orgGuid}|{result.deviceGuid}";
                // A new binding starts in indicator state 'act', which GetIndicatorState reports
                // as OrgActive, and it replaces any previous binding.
                var binding = new OrgBindingInfo
                {
                    OrgId = result.orgGuid,
                    OrgName = result.orgInfo?.Title ?? "",
                    OrgCode = result.orgInfo?.Code ?? "",
                    DeviceGuid = result.deviceGuid,
                    MyDeviceId = OrgPolicyDeviceLookup.GetCurrentDeviceId(),
                    JoinedAt = DateTime.Now,
                    IndicatorState = "act",
                };
                // The binding is saved before it is published in memory. If Save throws, _binding
                // keeps its old value and the exception reaches the caller after the gate is
                // released.
                OrgPolicyBindingStore.Save(binding);
                _binding = binding;
            }
            finally
            {
                // The gate must be released before the first pull, because PerformPullAsync tries
                // the same gate with a zero timeout and would return at once if the join still
                // held it.
                _gate.Release();
            }

            // 즉시 첫 pull — 조직 배정(적용되는 정책 행)으로 assignment_rule 이 갱신된다. 실패해도 연결은 유지(다음 폴링에서 재시도)
            try { await PerformPullAsync(); }
            catch (Exception pullEx) { Logger?.Error(pullEx); }

            // Reads the cache the pull just filled. If the pull failed or was skipped, this reads
            // whatever _cached held before.
            var openPolicy = OrgPolicyApplier.IsBooleanRuleEnabled(_cached, OrgPolicyApplier.RuleFlags.OrgPolicy);
            return (JoinOutcome.Ok, openPolicy);
        }

        // ─── Polling loop ────────────────────────────────────────────
        private static async Task LoopAsync(CancellationToken ct)
        {
            // One sync runs at once, then the loop alternates between waiting and syncing until
            // the token is cancelled or stop is requested. Sync errors are swallowed inside
            // PerformMouseCCSyncAsync, so only unexpected errors from waiting end the loop, and
            // cancellation ends it silently.
            try
            {
                // 시작 즉시 cc 조회 및 1초 폴링 타이머 설정
                await PerformMouseCCSyncAsync();

                while (!ct.IsCancellationRequested && !StopRequested)
                {
                    await WaitUntilNextCheckAsync(ct);
                    // The flag is checked again after the wait, because WaitUntilNextCheckAsync
                    // returns normally rather than throwing when it is cancelled.
                    if (StopRequested) break;

                    await PerformMouseCCSyncAsync();
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex) { Logger.Error(ex); }
        }

        private static async Task PerformMouseCCSyncAsync()
        {
            // Errors are logged and swallowed, so one failed sync never stops the polling loop.
            try { await OrgPolicyMouseCCMonitorManager.Instance.SyncContinuousControlCCAsync(); }
            catch (Exception ex) { NLogHelper.ForDiagnostics().Error(ex); }
        }

        // ─── Pull / Heartbeat 공용 진입 ──────────────────────────────
        public static async Task PerformPullAsync()
        {
            // Non-blocking acquire: if a join or heartbeat holds the gate, this pull is skipped,
            // not delayed. It also returns early when there is no binding.
            if (!await _gate.WaitAsync(TimeSpan.Zero)) return;
            try
            {
                if (_binding == null) return;
                var orgToken = BuildOrgToken();
                if (string.IsNullOrWhiteSpace(orgToken)) return;

                // 호출 전 보정(log→URL→ajc→tml) + 재시도 시 직전 캐시 폴백 — PerformHeartbeatAsync와 동일 순서 유지
                OrgPolicyDocument? workDoc;
                // The request body is the current cache; with no cache yet, a document is built
                // from the current registry values. An existing cache is normalized in place
                // before sending, so those changes stay in _cached even if the fetch fails.
                if (_cached == null)
                    workDoc = OrgPolicyDocumentStore.LoadOrCreateFromCurrentRegistry();
                else
                {
                    workDoc = _cached;
                    workDoc.DocumentLogsToKaizen = OrgPolicyApplier.NormalizeRule(workDoc.DocumentLogsToKaizen);
                    if (workDoc.DocumentAccessUrlWhitelists == null) workDoc.DocumentAccessUrlWhitelists = new();
                }
                var result = await OrgPolicyHttp.FetchPolicyAsync(orgToken, _binding.IndicatorState, OrgAppVersion.Current, workDoc);

                // Only a success that carries an etag updates anything. A success with no etag, or
                // a failure with any other status, leaves the binding, the cache and the fail
                // streak as they were.
                if (result.ok && result.etag != null)
                {
                    // The server payload is applied to a copy made from the request document, so
                    // _cached is swapped for a new object rather than edited.
                    var srv = ApplyJsonOverwriteCarryRect(workDoc, result.etag);
                    _cached = srv;
                    WatermarkStore?.WriteSnapshot(srv);
                    // The previous etag is kept when the server sent none.
                    _binding!.LastSeenEtag = result.srvEtag ?? _binding.LastSeenEtag;
                    OrgPolicyBindingStore.Save(_binding);

                    Logger.Info($"{nameof(PerformPullAsync)} fetch-ok server_etag={result.srvEtag} {OrgPolicyDocumentStore.DescribeDocumentOrgPolicyForLog(srv)}");
                    // Applying runs while this method still holds the gate, so heartbeats that
                    // fire in the meantime are skipped.
                    await ApplyAndNotifyAsync();
                    _hbFailStreak = 0;
                    return;
                }

                // These two codes mean the server no longer accepts this device. The stored
                // binding and the cache are dropped and the applier is given null; any other
                // failure is left for the next pull.
                if (!result.ok && result.statusCode is "TOKEN_EXPIRED" or "NOT_ORG_MEMBER")
                {
                    PostFatalNotify(ToolTipIcon.Warning, $"조직 연결이 해제되었습니다 ({result.statusCode}).");
                    OrgPolicyBindingStore.Clear();
                    _binding = null;
                    _cached = null;
                    // Fire-and-forget: the pull does not wait for the reset to finish.
                    _ = OrgPolicyApplier.UpdatePolicyFromServerRowAndApplyAsync(null);
                }
            }
            finally
            {
                _gate.Release();
            }
        }

        /// <summary>작업표시줄 사각형 비교 없이 canonical joinOg 본문만 덮어씁니다. rect 는 마지막 joinOg(row GetLastSeenJoinOg) 또는 workDoc 를 복제합니다.</summary>
        private static OrgPolicyDocument ApplyJsonOverwriteCarryRect(OrgPolicyDocument workDoc, string joinOg)
        {
            // workDoc is passed to TryApplyCanonicalJoinOg together with the copy; the caller gets
            // the copy back and workDoc is not returned.
            var srv = OrgPolicyDocument.CloneForRegistryEmbedding(workDoc);
            OrgPolicyDocumentStore.TryApplyCanonicalJoinOg(workDoc, srv, joinOg);
            return srv;
        }

        private static async Task PerformHeartbeatAsync()
        {
            // Same non-blocking gate as pull. Unlike pull, it also needs a cached document,
            // because the cache is the heartbeat body.
            if (!await _gate.WaitAsync(TimeSpan.Zero)) return;
            try
            {
                if (_binding == null || _cached == null) return;
                var orgToken = BuildOrgToken();
                if (string.IsNullOrWhiteSpace(orgToken)) return;

                // The cache is normalized in place before sending, with the same steps as pull.
                if (_cached != null) { _cached.DocumentLogsToKaizen = OrgPolicyApplier.NormalizeRule(_cached.DocumentLogsToKaizen); if (_cached.DocumentAccessUrlWhitelists == null) _cached.DocumentAccessUrlWhitelists = new();}
                Logger.Info($"{nameof(PerformHeartbeatAsync)} start doc0={OrgPolicyDocumentStore.DescribeDocumentOrgPolicyForLog(_cached)}");

                var (http, bodyText) = await OrgPolicyHttp.SendHeartbeatHttpRawAsync(orgToken, _binding.IndicatorState, OrgAppVersion.Current, _cached);

                // Any 2xx status counts as success and resets the streak before the body is
                // parsed.
                if (http.IsSuccessStatusCode)
                {
                    _hbFailStreak = 0;
                    LogPollApplyProbesFromFetchResult(_cached, bodyText, http, nameof(PerformHeartbeatAsync));

                    // The body is decoded leniently, and the skip check compares it with the cache
                    // as it stood before this response.
                    var st = OrgPolicyHttp.DecodePollFetchBodyTolerant(bodyText);
                    // mtime/본문이 직전 pull(_cached)과 같으면 cleanup 생략하고 저장값 조회뿐(스팸 HB 방지) — OrgPolicyHttp.ShouldSkipHeartbeatPolicyCleanupOnUnchangedMtimeBody
                    bool skipCleanup = OrgPolicyHttp.ShouldSkipHeartbeatPolicyCleanupOnUnchangedMtimeBody(_cached, st);
                    if (skipCleanup)
                    {
                        Logger.Info($"[HB] 정책 cleanup 생략(변경 없음) — 서버 문서를 저장값으로 조회만. http={(int)http.StatusCode}");
                    }
                    else
                    {
                        // 호출 전 보정(log→URL→ajc→tml). 저장값 반영은 서버 행과 비교(Kaizen는 물리 작업열 별칭 아님)
                        var origAjc = _cached!.OperationTimeInIssueLimited;
                        // These values, along with origAjc above, are read from the old cache
                        // before _cached is replaced, so the revert step below can compare the
                        // previous local values with the new server document.
                        var origTml = _cached.DocumentUseTimeLimited;
                        var origLog = _cached.DocumentLogsToKaizen;
                        var origRecType = _cached.ScreenRecordingOnExecution;
                        var origRecSwitch = _cached.OnScreenRecordingButtonClick;
                        var origFwd = _cached.OperationForwardToKaizen;
                        // The new cache is built from the server row alone, not merged with the
                        // old cache. updated and origSvrDoc are the same object, so the
                        // normalization on the next lines also shows up in origSvrDoc when it is
                        // passed to the revert step.
                        var origSvrDoc = OrgPolicyDocumentStore.BuildDocumentFromServerRowOrdered(st.Policy);
                        OrgPolicyDocument updated = origSvrDoc;
                        updated.DocumentLogsToKaizen = OrgPolicyApplier.NormalizeRule(updated.DocumentLogsToKaizen);
                        if (updated.DocumentAccessUrlWhitelists == null) updated.DocumentAccessUrlWhitelists = new();
                        _cached = updated;
                        // The document is applied before the revert step runs and before the new
                        // etag is saved.
                        var docApply = OrgPolicyApplier.ApplyDocumentChange(updated);
                        if (docApply.KaizenProcessesChanged)
                        {
                            var launchKaizenProcessesChanged = OrgPolicyApplier.LaunchKaizenProcesses();
                        }
                        OrgPolicyDocumentStore.RevertLocalAuxilliaryKeysToEmbedValuesIfChanged(
                            origSvrDoc,
                            origLog,
                            origFwd,
                            origAjc,
                            origTml,
                            origRecType,
                            origRecSwitch);

                        // 서버가 반환한 etag(= 현재 서버 내용의 실제 해시)를 신뢰해 저장. st.EtagRaw는 null/공백일 수 있어 서버 해시 불일치 오인 방지
                        _binding.LastSeenEtag = st.EtagRaw ?? _binding.LastSeenEtag;
                        OrgPolicyBindingStore.Save(_binding);
                        var carryRect = OrgPolicyDocument.CloneForRegistryEmbedding(updated);
                        WatermarkStore?.WriteSnapshot(carryRect);
                        // 재시작 후에도 도착한 0/1 변경을 즉시 반영(커밋 흔들림) — cleanup 자체는 실행하지 않음
                        await ApplyAndNotifyAsync();
                    }
                    // A success returns here whether or not cleanup ran; backoff and reset apply
                    // only to responses that are not successful.
                    return;
                }

                _hbFailStreak++;
                var wasCnt = _hbFailStreak;
                LogHeartbeatFailure(http, bodyText);
                // When the streak reaches the threshold, this device is unbound locally: the store
                // is cleared, the binding, token, cache and streak are reset, and the applier is
                // given null.
                if (_hbFailStreak >= OrgPolicyConfig.DefaultPollHeartbeatThresholdBeforeOrgReset)
                {
                    OrgPolicyBindingStore.Clear();
                    _binding = null;
                    PostFatalNotify(ToolTipIcon.Error, $"조직 정책 동기화에 지속적으로 실패했습니다 (HTTP {(int)http.StatusCode}).");
                    _hbFailStreak = 0; _lastToken = null; _cached = null;
                    _ = OrgPolicyApplier.UpdatePolicyFromServerRowAndApplyAsync(null);
                }
                else
                {
                    try
                    {
                        // The backoff grows with the square of the streak and is capped at 600 s.
                        // Streak 1 gives 20 s, 2 gives 50 s, 3 gives 100 s, 7 gives 500 s, and 8
                        // gives 650, capped to 600. The delay runs while the gate is held, so
                        // pulls and heartbeats are skipped, joins wait, and RequestStop cuts the
                        // delay short.
                        var backoff = TimeSpan.FromSeconds(Math.Min(600, 10 + wasCnt * wasCnt * 10));
                        await Task.Delay(backoff, _stopCts?.Token ?? CancellationToken.None);
                    }
                    catch (OperationCanceledException) { }
                }
            }
            finally
            {
                _gate.Release();
            }
        }

        /// <summary>
        /// Turns a recording source into a display name. Blank or purely numeric input gives an
        /// empty string, and a relative value comes back trimmed as is. A rooted path gives its
        /// file name without extension, e.g. C:\Tools\rec.exe gives rec; if parsing the path
        /// throws, the trimmed raw value is returned.
        /// </summary>
        private static string? ResolveRecordingSourceDisplayName(string? recordingSource)
        {

            if (string.IsNullOrWhiteSpace(recordingSource))
                return "";

            var raw = recordingSource.Trim();
            if (int.TryParse(raw, out _))
                return "";

            if (!Path.IsPathRooted(raw))
                return raw;

            try
            {
                return Path.GetFileNameWithoutExtension(raw);
            }
            catch (Exception ex)
            {
                NLogHelper.ForDiagnostics().Error(ex);
                return raw;
            }
        }

        private static void LogPollApplyUsersSyncProbe(string? json, string labelParam)
        {
            // Does nothing for a blank body. Otherwise it passes the raw response JSON to the
            // users mirror store, logs a summary under the caller's label, then reconciles the
            // org-user records.
            if (string.IsNullOrWhiteSpace(json)) return;
            OrgUsersMirrorStore.WriteMirrorJsonIfPresent(json);
            OrgUsersMirrorStore.LogSummarizedProbe(labelParam);
            OrgPolicyApplier.ReconcileOrgUsersBookkeeping();
        }

        /// <summary>
        /// 폴링 요청 경로(pull/heartbeat)에서 조직 사용자 기능 ON 시 Kaizen Users.json 가 비어 있으면
        /// JSON 배열 JSON(GetUsers 응답 envelope) 으로 채웁니다.
        /// </summary>
        private static void EnsureKaizenUsersJsonBootstrap()
        {
            // Runs only when a cache exists and its UseOrgUsers rule is on. The bootstrap is
            // called with forceOverwrite set, and its result is logged before the records are
            // reconciled.
            if (OrgPolicyService.Cached == null) return;
            if (!OrgPolicyApplier.IsBooleanRuleEnabled(
                    OrgPolicyService.Cached, OrgPolicyApplier.RuleFlags.UseOrgUsers))
                return;

            var force = OrgUsersMirrorStore.TryBootstrapKaizenUsersJsonIfPolicyEnabled(forceOverwrite: true);
            Logger.Info($"[OrgUsersMirror] bootstrap(force=1) ok={force}");
            OrgUsersMirrorStore.LogSummarizedProbe("bootstrapKaizenUsers");
            OrgPolicyApplier.ReconcileOrgUsersBookkeeping();
        }

        /// <summary>
        /// 서버 문서 vs 저장 문서가 달라졌을 때 cleanup 을 호출 전에 보정(log→URL→ajc→tml).
        /// (구 ApplyCorrectionsAndCleanupAsync 에서 추출). lite 분 캡은 시간만료 모니터(DateTime.Now 프로브)로.
        /// </summary>
        private static void ApplyPreCleanupCorrections(OrgPolicyDocument origSrv, OrgPolicyDocument origLocal, OrgPolicyDocument serverDoc, string reason)
        {
            // When no org policy field differs between serverDoc and origLocal, this only logs.
            // serverDoc is used just for that comparison and the log line; the corrections
            // themselves take origSrv and origLocal, and the time-limit monitor check runs last.
            var preRunCleanup = OrgPolicyDocumentStore.HasAnyOrgPolicyFieldChanged(serverDoc, origLocal);
            if (!preRunCleanup)
            {
                Logger.Info($"{nameof(ApplyPreCleanupCorrections)} skip-pre-cleanup(equal-doc) {reason}");
                return;
            }
            Logger.Info($"{nameof(ApplyPreCleanupCorrections)} fire-pre-cleanup {OrgPolicyDocumentStore.DescribeDocumentOrgPolicyForLog(serverDoc)}");
            OrgPolicyApplier.ApplyLogFileAccessRuleBeforeCleanup(origSrv, origLocal);
            OrgPolicyApplier.ApplyUrlWhitelistAccessRuleBeforeCleanup(origSrv, origLocal);
            OrgPolicyApplier.ApplyAjcAndTmlBeforeCleanup(origSrv, origLocal);
            OrgPolicyApplier.CheckEitherOrgTimeLimitedMonitorOnceAndNormalize();
        }

        /// <summary>pull/heartbeat 응답 처리 공용 — 문서 머지 → 캐시/저장 → 적용. (구 RefreshStateAndApplyCleanupAsync 에서 추출)</summary>
        private static async Task ApplyAndNotifyAsync()
        {
            // Works directly on the current cache. It applies the cache, relaunches processes when
            // the applier reports a process change, bootstraps the users JSON, syncs org users to
            // the server when UseOrgUsers is on, writes a watermark snapshot once an etag is
            // known, and finally enforces tool launches.
            var origSvrDoc = Cached;
            Logger.Info($"{nameof(ApplyAndNotifyAsync)} before-cleanup {OrgPolicyDocumentStore.DescribeDocumentOrgPolicyForLog(origSvrDoc)}");

            var updated = origSvrDoc;

            var orDocApplyChanged = OrgPolicyApplier.ApplyDocumentChange(updated);
            if (orDocApplyChanged.KaizenProcessesChanged)
            {
                var launchKaizenProcessesChanged = OrgPolicyApplier.LaunchKaizenProcesses();
            }

            EnsureKaizenUsersJsonBootstrap();
            try
            {
                // Cached is read again here rather than reusing origSvrDoc. A sync failure is
                // logged at Info level and does not stop the steps that follow.
                var cachedForProbe = OrgPolicyService.Cached;
                if (cachedForProbe != null
                    && OrgPolicyApplier.IsBooleanRuleEnabled(cachedForProbe, OrgPolicyApplier.RuleFlags.UseOrgUsers))
                {
                    var syncChanged = OrgUsersKaizenServerSync.Sync(
                        OrgUsersMirrorStore.IntToClassicBool(cachedForProbe.WriteServerUserInfo));
                    // writeServerUserInfo is logged as 0 when the value is null.
                    Logger.Info($"[OrgUsersAdmin][server] sync changed={(syncChanged ? 1 : 0)} writeServerUserInfo={cachedForProbe.WriteServerUserInfo ?? 0}");
                }
            }
            catch (Exception ex)
            {
                Logger.Info($"[OrgUsersAdmin][server] sync failed: {ex.Message}");
            }

            var originalEtag = _binding.LastSeenEtag;
            // The snapshot is written only once an etag has been recorded for this binding.
            if (originalEtag != null) WatermarkStore?.WriteSnapshot(OrgPolicyDocument.CloneForRegistryEmbedding(Cached));

            await ApplyPostPullToolLaunchEnforcementAsync();
        }

        private static async Task WaitUntilNextCheckAsync(CancellationToken ct)
        {
            // At most one delay happens per call. A non-positive tick moves _lastTickDay to today
            // and returns at once; otherwise the method sleeps for the computed milliseconds and
            // returns, including when the sleep is cancelled or throws.
            while (!ct.IsCancellationRequested && !StopRequested)
            {
                var now = DateTime.Now;
                var elapsedMs = OrgPolicyService.ComputeOrgCcMonitorTickMilliseconds(now, _lastTickDay);

                if (elapsedMs <= 0)
                {
                    // After this branch the caller syncs again at once, and the next call computes
                    // its delay against the new day stamp.
                    _lastTickDay = DateTime.Today;
                    break;
                }
                try { await Task.Delay(TimeSpan.FromMilliseconds(elapsedMs), ct); break; }
                catch (TaskCanceledException) { break; }
                catch (OperationCanceledException) { break; }
                catch (Exception ex) { Logger.Error(ex); break; }
            }
        }

        private static void PostFatalNotify(ToolTipIcon icon, string message)
        {
            // The product name in the message is normalized, then the notification is shown on a
            // thread-pool task that the caller does not wait for.
            var sanitizedMessage = OrgPolicyNotifyUtility.NormalizeProductName(message);

            _ = Task.Run(() =>
            {
                NotifyManager.ShowNotification("응용 프로그램 서비스", sanitizedMessage);
            });
        }

        private static (string ip, string mac) GetNetworkIdentity()
        {
            try
            {
                // Takes the first IPv4 address of the host name, and the first interface that is
                // up, not loopback, and has a 12-hex-digit physical address. Any exception yields
                // two empty strings.
                var ip = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName())
                    .FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)?.ToString() ?? "";
                var macRaw = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback
                        && n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .FirstOrDefault(m => m.Length == 12) ?? "";
                // The 12 hex digits are split into colon-separated pairs, e.g. 00155D01A2B3
                // becomes 00:15:5D:01:A2:B3. With no match, macRaw is empty and the result is an
                // empty string.
                var mac = string.Join(":", Enumerable.Range(0, Math.Min(6, macRaw.Length / 2))
                    .Select(i => macRaw.Substring(i * 2, 2)));
                return (ip, mac);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return ("", "");
            }
        }

        /// <summary>
        /// Missing parts become empty strings, e.g. no binding gives "|".
        /// </summary>
        private static string BuildOrgToken() => $"{_binding?.OrgId ?? ""}|{_binding?.DeviceGuid ?? ""}";

        /// <summary>
        /// 조직 그룹 기동 직전의 로컬 저장 문서로 tail 없이 main 본체 진입 단계만 수행합니다(겸용 포함).
        ///<para>기동 게이트는 로컬 저장값 우선 — 네트워크/핸드스레드 직전 스냅샷만으로는 봉쇄 보장 불가 사용자가 많아 강제</para>
        /// 서버 실조회는 <see cref="PreparePlanDocumentForOrgStartupComboToolsAsync"/>.
        /// </summary>
        public static OrgPolicyDocument? PrepareMergedDocumentForOrgStartup()
        {
            // The startup document is built from local state only. The binding and the registry
            // document are loaded, the gate view is derived, and then two passes each apply the
            // org users mirror and derive again, republishing _cached each time. On any exception
            // before the final sync step the method returns null and _cached keeps its last
            // assigned value.
            try
            {
                LoadBinding();
                var local = OrgPolicyDocumentStore.LoadOrCreateFromCurrentRegistry();
                var normalized = OrgPolicyDocumentStore.DeriveOrgStartupGateRead(local);
                _cached = OrgPolicyDocument.CloneForRegistryEmbedding(normalized);

                for (var attempt = 0; attempt < 2; attempt++)
                {
                    OrgPolicyApplier.TryApplyOrgUsersMirrorIfOrgUsersEnabled(normalized);
                    normalized = OrgPolicyDocumentStore.DeriveOrgStartupGateRead(normalized);
                    _cached = OrgPolicyDocument.CloneForRegistryEmbedding(normalized);
                }

                // The registry is read again after the passes. This second read, not the derived
                // document, becomes the cache, the watermark snapshot and the return value.
                var loadedAfter = OrgPolicyDocumentStore.LoadOrCreateFromCurrentRegistry();
                OrgPolicyDocumentStore.LogDocumentStoreLoadProbe(loadedAfter, nameof(PrepareMergedDocumentForOrgStartup));

                var publishedAfterOrgClear = OrgPolicyDocument.CloneForRegistryEmbedding(loadedAfter);
                _cached = OrgPolicyDocument.CloneForRegistryEmbedding(publishedAfterOrgClear);
                WatermarkStore?.WriteSnapshot(_cached);
                try
                {
                    // Failures here are logged at Info level and do not change the returned
                    // document.
                    OrgPolicyApplier.SyncLogsToKaizenRunOnceOnAppStartupIfPolicyChanged(publishedAfterOrgClear, nameof(PrepareMergedDocumentForOrgStartup));
                    OrgPolicyApplier.PreserveCombinedToolsRegistryBridgeCommit();
                }
                catch (Exception syncEx)
                {
                    NLogHelper.ForDiagnostics().Info($"PrepareMergedDocumentForOrgStartup combined-sync fail: {syncEx.Message}");
                }
                return publishedAfterOrgClear;
            }
            catch (Exception ex)
            {
                NLogHelper.ForDiagnostics().Error(ex);
                return null;
            }
        }

        private static void LogPollApplyProbesFromFetchResult(OrgPolicyDocument? appliedDoc,
            string bodyText, System.Net.Http.HttpResponseMessage http,
            string callerLabel)
        {
            // This logging step also changes state: ApplyFromJsonResult runs on the raw body and
            // the users mirror is written from it. Any exception is logged with the caller's label
            // and swallowed, so the heartbeat goes on.
            try
            {
                var doc1 = OrgPolicyApplier.ApplyFromJsonResult(bodyText, http, true);
                if (doc1 != null)
                    OrgPolicyDocumentStore.LogDocumentStoreLoadProbe(doc1, $"{callerLabel}:applyJson");
                else
                    NLogHelper.ForDiagnostics().Info($"[OrgPolicy][{callerLabel}] ApplyFromJsonResult=null http={(int)http.StatusCode}");
                // Logs the OrgPolicy rule of the document passed in; from the heartbeat, that is
                // the cache as it stood before this response.
                var panelBool = OrgPolicyApplier.IsBooleanRuleEnabled(appliedDoc, OrgPolicyApplier.RuleFlags.OrgPolicy);
                NLogHelper.ForDiagnostics().Info($"[OrgPolicy][{callerLabel}] orgPolicy(PID)={panelBool} docNonNull={(appliedDoc != null)}");
                LogPollApplyUsersSyncProbe(bodyText, callerLabel);
            }
            catch (Exception ex)
            {
                NLogHelper.ForDiagnostics().Info($"[OrgPolicy][{callerLabel}] POL1-probe err={ex.Message}");
            }
        }

        /// <summary>상시등록(DeviceId=NULL)은 도구 화이트리스트 차단 시점에 재조회해 배치 누락을 막습니다.</summary>
        private static async Task ApplyPostPullToolLaunchEnforcementAsync()
        {
            try
            {
                // A missing device id is looked up and saved before enforcement starts.
                if (_binding?.MyDeviceId.HasValue != true)
                {
                    _binding!.MyDeviceId = OrgPolicyDeviceLookup.GetCurrentDeviceId();
                    OrgPolicyBindingStore.Save(_binding!);
                }

                // With the OrgPolicy rule off, the process monitor is told to stop without
                // waiting, and nothing else runs.
                if (!OrgPolicyApplier.IsBooleanRuleEnabled(_cached, OrgPolicyApplier.RuleFlags.OrgPolicy))
                {
                    _ = OrgPolicyProcessMonitorManager.Instance.StopAsync();
                    return;
                }
                var svc = OrgPolicyProcessMonitorManager.Instance;

                var docLive = _cached;
                // The repair runs only when both OrgPolicyEnabled and ContinuousControl equal 1.
                // If it fails, the error is logged and enforcement continues.
                if (docLive != null && docLive.OrgPolicyEnabled == 1 && docLive.ContinuousControl == 1)
                {
                    try
                    {
                        await OrgPolicyApplier.RepairContinuousControlFromSelfRegistrationAsync();
                    }
                    catch (Exception csw)
                    {
                        NLogHelper.ForDiagnostics().Error(csw);
                    }
                    
                }

                var forcedClosed = svc.GetForcedClosedToolsShared();
                var total = svc.GetTotalToolsShared();

                // There is nothing to enforce when either shared list is empty.
                if (forcedClosed.Count == 0 || total.Count == 0)
                {
                    return;
                }

                // The set removes duplicate kinds, so each kind is handled at most once.
                var forcedSet = new HashSet<OrgPolicyKoreaProcessKind>(forcedClosed);

                foreach (var kind in forcedSet)
                {
                    // A kind is skipped when continuous control covers all, when it is an
                    // independent candidate, or when the monitor reports it as passthrough. The
                    // restart guard is cleaned up only when the kill goes through.
                    if (OrgPolicyContinuousControlClassify.RuleContinuousControlIsAll(docLive?.ContinuousControl)
                        || OrgPolicyContinuousControlClassify.IsIndependentCandidateProcess(kind))
                    {
                        continue;
                    }
                    
                    // 금지 통과
                    if (OrgPolicyProcessMonitorManager.Instance.IsPassthroughForKind(kind, total, forcedClosed))
                    {
                        continue;
                    }

                    if (OrgPolicyProcessMonitorManager.Instance.TryProceedProcessKill(kind))
                    {
                        OrgPolicyProcessRestartGuard.Instance.CleanupForKind(kind, total, forcedClosed);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info($"[ToolBlock] pull 후 즉시 차단 실패: {ex.Message}");
            }
        }

        /// <summary>
        /// 보정(log→URL→ajc→tml) 후 Kaizen Users.json 에서 조직 사용자만 교체. (구 OrgUsers 블록에서 추출)
        /// </summary>
        private static void ApplyOrgUsersDecoration(OrgPolicyDocument updated, OrgPolicyDocument origLocal)
        {
            // Users and tools are applied from updated, then the mirror is probed with its
            // OrganizationUserList JSON. If UseOrgUsers is now off while the previous local
            // document had OrgUsersEnabled == 1 and OrgPolicy is still on, the org users are
            // removed.
            var orgUsersOn = OrgPolicyApplier.IsBooleanRuleEnabled(updated, OrgPolicyApplier.RuleFlags.UseOrgUsers);
            var json = updated.OrganizationUserList;
            Logger.Info($"[StartupProbe] OrgUsers pre-probe: key={OrgPolicyApplier.OrgUsersKey} useOrgUsers={orgUsersOn} docNonNull={(updated != null)} jsonLen={(json?.Length ?? 0)}");
            OrgPolicyApplier.ApplyOrgUsersAndToolsIfChanged(updated);
            LogPollApplyUsersSyncProbe(json, nameof(ApplyOrgUsersDecoration));
            if (!orgUsersOn && origLocal != null && origLocal.OrgUsersEnabled == 1
                && OrgPolicyApplier.IsBooleanRuleEnabled(updated, OrgPolicyApplier.RuleFlags.OrgPolicy))
            {
                OrgPolicyApplier.RemoveOrgUsers();
                Logger.Info($"[OrgPolicy] 조직 사용자 복원: {OrgPolicyApplier.OrgUsersKey}={origLocal.OrgUsersEnabled}");
            }
        }

        private static void LogHeartbeatFailure(System.Net.Http.HttpResponseMessage http, string bodyText)
        {
            // Called after the increment, so the first failure logs streakAfter=1.
            Logger.Warn(
                $"[OrgPolicy][HB] HTTP {(int)http.StatusCode} streakAfter={_hbFailStreak} threshold={OrgPolicyConfig.DefaultPollHeartbeatThresholdBeforeOrgReset} body.Len={bodyText?.Length ?? 0}");
        }
    }
}
