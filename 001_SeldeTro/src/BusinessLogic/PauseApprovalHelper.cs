/*
 * Asks an admin to approve a pause and waits for the decision, which arrives over SignalR.
 * RequestApprovalAsync creates a new request id and a shared TaskCompletionSource. It then
 * negotiates and opens a hub connection bound to that id and posts the request details over HTTP.
 * Whichever of the hub handlers, the timeout task or CancelWait calls TrySetResult first decides
 * the outcome, and later attempts are ignored. The connection is stopped and released after the
 * wait, when the post fails, or in DisposeAsync.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SeldeTro.BusinessLogic
{
    public sealed class PauseApprovalHelper : IAsyncDisposable
    {
        private static readonly string SeekAuthUrlBase = ApiConfig.SeekAuthUrl;
        private static readonly string NegotiateUrlBase = ApiConfig.NegotiateUrl;

        private readonly SignalRConnectivity _connectivity;

        /// <summary>
        /// Defaults to the persistent mode, so the hub connection gets automatic reconnect.
        /// </summary>
        public PauseApprovalHelper() : this(SignalRConnectivity.PERSISTENT_CONNECTION)
        {
        }

        public PauseApprovalHelper(SignalRConnectivity connectivity)
        {
            _connectivity = connectivity;
        }

        // Unique id each Pause request carries end‑to‑end
        public string RequestId { get; private set; }

        /// <summary>
        /// Failed covers a blank admin email, a failed connect or post, and CancelWait.
        /// </summary>
        public enum Outcome { Granted, Denied, TimedOut, Failed }

        public event Action<string> StatusChanged;

        private HubConnection _connection;
        /// <summary>
        /// These fields are replaced on every call, so one instance can only track one request at a
        /// time.
        /// </summary>
        private CancellationTokenSource _timeoutCts;
        private TaskCompletionSource<Outcome> _outcomeTcs;

        // Shape returned by the negotiate function
        private sealed class NegotiateResponse
        {
            public string url { get; set; }
            public string accessToken { get; set; }
        }

        // Shape of approval / denial messages pushed over SignalR
        private sealed class ApprovalMessage
        {
            public string RequestId { get; set; }
            public string Status { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Open the SignalR connection, send the request to the admin, wait for the
        /// admin decision (or the timeout), then close the connection.
        /// </summary>
        public async Task<Outcome> RequestApprovalAsync(string adminEmail, string kidEmail,
            DateTime approvalUptoTs, TimeSpan accessDuration, TimeSpan timeout)
        {
            if (string.IsNullOrWhiteSpace(adminEmail))
            {
                Report("❌  No admin email on file.");
                return Outcome.Failed;
            }

            RequestId = Guid.NewGuid().ToString();
            // RunContinuationsAsynchronously keeps the awaiting code from running inline on the
            // SignalR handler or timer thread that completes the source.
            _outcomeTcs = new TaskCompletionSource<Outcome>(TaskCreationOptions.RunContinuationsAsynchronously);

            Report("⌛  Connecting to approval service…");
            // Connecting first means the reply handlers are registered before the admin can
            // receive the request and answer it.
            if (!await ConnectSignalRAsync(RequestId))
            {
                Report("❌  Couldn't connect to approval service.");
                return Outcome.Failed;
            }

            Report("✉  Sending request to admin…");
            if (!await PostSeekAuthorizationAsync(RequestId, adminEmail, kidEmail, approvalUptoTs, accessDuration))
            {
                Report("❌  Couldn't reach the admin email service.");
                await DisconnectAsync();
                return Outcome.Failed;
            }

            Report("📨  Sent — waiting for the admin to approve. This stays open until they reply.");

            _timeoutCts = new CancellationTokenSource();
            // The delay task is discarded. ContinueWith also runs when the delay is cancelled, so
            // the IsCanceled check keeps a cancelled timer from reporting TimedOut.
            _ = Task.Delay(timeout, _timeoutCts.Token)
                     .ContinueWith(t => { if (!t.IsCanceled) _outcomeTcs.TrySetResult(Outcome.TimedOut); });

            var outcome = await _outcomeTcs.Task;

            // Stops the pending delay once an outcome exists. If it did fire late, TrySetResult
            // would have no effect.
            _timeoutCts.Cancel();
            await DisconnectAsync();
            return outcome;
        }

        /// <summary>Stops waiting for the admin reply and closes the connection.</summary>
        public void CancelWait()
        {
            // Complete the wait as Failed — the kid cancelled the dialog.
            _outcomeTcs?.TrySetResult(Outcome.Failed);
            // If this runs before the timer exists, _timeoutCts is null or left over from an
            // earlier call. The outcome is still set by the line above.
            _timeoutCts?.Cancel();
        }

        private async Task<bool> ConnectSignalRAsync(string requestId)
        {
            try
            {
                using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
                // The id is appended as raw text, so the configured base must already end where
                // the id belongs.
                var negotiateUrl = NegotiateUrlBase + requestId;   // bind this Pause’s id
                var infoJson = await http.GetStringAsync(negotiateUrl);
                var info = JsonConvert.DeserializeObject<NegotiateResponse>(infoJson);
                // A missing url or token counts as a connection failure without throwing.
                if (info == null || string.IsNullOrEmpty(info.url) || string.IsNullOrEmpty(info.accessToken))
                    return false;

                var builder = new HubConnectionBuilder()
                    .WithUrl(info.url, opts => opts.AccessTokenProvider = () => Task.FromResult(info.accessToken));
                // A persistent connection reconnects by itself while the wait lasts.
                if (_connectivity == SignalRConnectivity.PERSISTENT_CONNECTION)
                    builder = builder.WithAutomaticReconnect();
                _connection = builder.Build();

                _connection.On<ApprovalMessage>("approvalGranted", msg =>
                {
                    // Messages for other request ids are ignored. A null message yields a null id,
                    // which never matches. Ids match case-insensitively.
                    if (string.Equals(msg?.RequestId, requestId, StringComparison.OrdinalIgnoreCase))
                        _outcomeTcs?.TrySetResult(Outcome.Granted);
                });
                var onDenied = new Action<ApprovalMessage>(msg =>
                {
                    if (string.Equals(msg?.RequestId, requestId, StringComparison.OrdinalIgnoreCase))
                        _outcomeTcs?.TrySetResult(Outcome.Denied);
                });
                // Both event names lead to the same Denied outcome.
                _connection.On<ApprovalMessage>("approvalDenied", onDenied);
                _connection.On<ApprovalMessage>("requestDenied", onDenied);

                await _connection.StartAsync();
                // Finishing StartAsync is not enough on its own; the state must also read
                // Connected.
                return _connection.State == HubConnectionState.Connected;
            }
            catch (Exception ex)
            {
                // Any failure in negotiate, deserialization or start is logged and reported as
                // false.
                staticClassApplication.logger?.Error($"PauseApproval connect: {ex}");
                return false;
            }
        }

        private static async Task<bool> PostSeekAuthorizationAsync(string requestId, string adminEmail,
            string kidEmail, DateTime approvalUptoTs, TimeSpan accessDuration)
        {
            try
            {
                using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
                // The anonymous property names become the JSON keys. The duration is sent as
                // readable text, not as a TimeSpan.
                var payload = JsonConvert.SerializeObject(new
                {
                    requestId,
                    approvalUptoTs,
                    adminEmail,
                    kidEmail,
                    accessDuration = FormatDuration(accessDuration)
                });
                using var content = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await http.PostAsync(SeekAuthUrlBase, content);
                // A non-success status returns false without reading the response body.
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"PauseApproval seekAuth: {ex}");
                return false;
            }
        }

        private static string FormatDuration(TimeSpan d)
        {
            // Durations under a minute become whole seconds, at least 1: 0.4s gives "1 seconds"
            // and 45s gives "45 seconds". Otherwise any leftover seconds are dropped, so 1m59s
            // gives "1 minute".
            if (d.TotalMinutes < 1) return $"{Math.Max(1, (int)d.TotalSeconds)} seconds";
            // TotalHours includes days, so 26h gives "26 hours". For 90 minutes, h=1 and m=30 give
            // "1 hour 30 minutes", and exactly 2h gives "2 hours".
            int h = (int)d.TotalHours, m = d.Minutes;
            string hs = h == 1 ? "1 hour" : $"{h} hours";
            string ms = m == 1 ? "1 minute" : $"{m} minutes";
            if (h <= 0) return ms;
            if (m <= 0) return hs;
            return $"{hs} {ms}";
        }

        private async Task DisconnectAsync()
        {
            try
            {
                if (_connection != null)
                {
                    await _connection.StopAsync();
                    await _connection.DisposeAsync();
                    // Clearing the field makes a second call, such as DisposeAsync after
                    // RequestApprovalAsync, do nothing.
                    _connection = null;
                }
            }
            catch
            {
                /* swallow — shutdown path */
            }
        }

        public async ValueTask DisposeAsync()
        {
            try
            {
                // An exception from cancelling is ignored so that the disconnect below still runs.
                _timeoutCts?.Cancel();
            }
            catch { }
            await DisconnectAsync();
        }

        private void Report(string text)
        {
            // An exception thrown by a subscriber is swallowed so it cannot interrupt the approval
            // flow.
            try { StatusChanged?.Invoke(text); } catch { /* swallow */ }
        }
    }

    /// <summary>How the approval wait keeps its SignalR connection.</summary>
    public enum SignalRConnectivity
    {
        /// <summary>
        /// With the only value shown here, the reconnect check in ConnectSignalRAsync always
        /// passes.
        /// </summary>
        PERSISTENT_CONNECTION
    }
}
