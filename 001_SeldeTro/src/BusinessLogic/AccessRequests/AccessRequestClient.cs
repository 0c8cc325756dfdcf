/*
 * Sends access requests to a server's HTTP functions, polls for decisions for this machine or for
 * an office code, and acknowledges processed decisions by request id. Every call builds its URL
 * from the shared base URL, a function name and that function's key as the code query parameter,
 * and sends the id from MachineId. All calls share one static HttpClient. No method lets an
 * exception escape: failures come back as a response with ok false and an error text, or as false
 * for the acks.
 */
using BrimeRex;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.AccessRequests
{
    /// <summary>
    /// Vraagt toegang aan en haalt beslissingen op via de server, per machine-id.
    /// </summary>
    public static class AccessRequestClient
    {
        /// <summary>
        /// Function names are appended directly to this value, so it must end with a path separator
        /// for the URLs to be valid.
        /// </summary>
        private static string BaseUrl = ApiConfig.AccessRequestBaseUrl;

        /// <summary>
        /// Each key field is sent only as the code query parameter of its one matching function
        /// call.
        /// </summary>
        private static string KeyCreate = "YOUR_CREATE_FUNCTION_KEY";

        private static string KeyPoll = "YOUR_POLL_FUNCTION_KEY";

        private static string KeyAck = "YOUR_ACK_FUNCTION_KEY";

        private static string KeyOfficePoll = "YOUR_OFFICE_POLL_FUNCTION_KEY";

        private static string KeyOfficeAck = "YOUR_OFFICE_ACK_FUNCTION_KEY";

        /// <summary>
        /// The 25 second timeout turns a stalled request into an exception, which each method's
        /// catch block converts into a failed result.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(25) };

        public static string MachineId()
        {
            // Falls back to the machine name when the id is null or reading it throws, so every
            // request still carries some machine id.
            try { return KaizenLicenseUtility.LicUtilityCl.UniqueId ?? Environment.MachineName; } catch { return Environment.MachineName; }
        }

        public static async Task<CreateResponse> CreateAsync(object payload, CancellationToken ct = default)
        {
            try
            {
                string url = BaseUrl + "azFnAccessRequestCreate?code=" + KeyCreate;
                using StringContent content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                using HttpResponseMessage msg = await Http.PostAsync(url, content, ct).ConfigureAwait(false);
                // The body is read even on a failure status, because the server may still return a
                // JSON error object.
                string json = await msg.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
                CreateResponse r = TryParse<CreateResponse>(json);
                // Null means the body was empty or not valid JSON; the error then holds only the
                // status code, for example "HTTP 500".
                if (r == null)
                {
                    r = new CreateResponse { ok = false, error = $"HTTP {(int)msg.StatusCode}" };
                }
                else if (!msg.IsSuccessStatusCode && string.IsNullOrEmpty(r.error))
                {
                    // A parsed body on a failure status keeps the server's own error text; the
                    // status code fills in only when that text is empty, and ok stays as parsed.
                    r.error = $"HTTP {(int)msg.StatusCode}";
                }

                return r;
            }
            catch (Exception ex)
            {
                // Catches network errors, timeouts and cancellation alike, so a cancelled call
                // also returns ok false instead of throwing.
                staticClassApplication.logger?.Warn("AccessRequest create: " + ex.Message);
                return new CreateResponse { ok = false, error = ex.Message };
            }
        }

        public static async Task<PollResponse> PollAsync(string requestId = null, CancellationToken ct = default)
        {
            try
            {
                string url = BaseUrl + "azFnAccessRequestPoll?code=" + KeyPoll + "&machineId=" + Uri.EscapeDataString(MachineId());
                // Without a request id the query carries only the machine id.
                if (!string.IsNullOrEmpty(requestId)) url += "&requestId=" + Uri.EscapeDataString(requestId);
                using HttpResponseMessage msg = await Http.GetAsync(url, ct).ConfigureAwait(false);
                string json = await msg.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
                PollResponse r = TryParse<PollResponse>(json);
                if (r == null) return new PollResponse { ok = false, error = $"HTTP {(int)msg.StatusCode}" };
                // Replacing a missing list with an empty one lets callers loop over requests
                // without a null check.
                if (r.requests == null) r.requests = new List<ServerDecision>();
                return r;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest poll: " + ex.Message);
                return new PollResponse { ok = false, error = ex.Message };
            }
        }

        /// <summary>Bevestigt verwerkte beslissingen terug naar de server.</summary>
        public static async Task<bool> AckAsync(IEnumerable<string> requestIds, CancellationToken ct = default)
        {
            try
            {
                // Copying enumerates the ids once; null is treated as an empty list.
                var ids = new List<string>(requestIds ?? Array.Empty<string>());
                // With nothing to acknowledge, the call counts as successful and makes no request.
                if (ids.Count == 0) return true;
                string url = BaseUrl + "azFnAccessRequestAck?code=" + KeyAck;
                string body = JsonConvert.SerializeObject(new { machineId = MachineId(), requestIds = ids });
                using StringContent content = new StringContent(body, Encoding.UTF8, "application/json");
                using HttpResponseMessage msg = await Http.PostAsync(url, content, ct).ConfigureAwait(false);
                // Only the status code decides the result; the response body is ignored.
                return msg.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest ack: " + ex.Message);
                return false;
            }
        }

        /// <summary>Pollt beslissingen voor de kantoorcode.</summary>
        public static async Task<OfficePollResponse> OfficePollAsync(string officeCode, CancellationToken ct = default)
        {
            try
            {
                // A null office code is sent as an empty value rather than being left out of the
                // query.
                string url = BaseUrl + "azFnAccessRequestOfficePoll?code=" + KeyOfficePoll
                    + "&officeCode=" + Uri.EscapeDataString(officeCode ?? "")
                    + "&machineId=" + Uri.EscapeDataString(MachineId());
                using HttpResponseMessage msg = await Http.GetAsync(url, ct).ConfigureAwait(false);
                string json = await msg.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
                OfficePollResponse r = TryParse<OfficePollResponse>(json);
                if (r == null) return new OfficePollResponse { ok = false, error = $"HTTP {(int)msg.StatusCode}" };
                if (r.requests == null) r.requests = new List<OfficeDecision>();
                return r;
            }
            catch (Exception ex)
            {
                // Logging is skipped when no logger is set, but the failed result is still
                // returned.
                staticClassApplication.logger?.Warn("AccessRequest office poll: " + ex.Message);
                return new OfficePollResponse { ok = false, error = ex.Message };
            }
        }

        /// <summary>Bevestigt verwerkte kantoor-beslissingen terug naar de server.</summary>
        public static async Task<bool> OfficeAckAsync(string officeCode, IEnumerable<string> requestIds, CancellationToken ct = default)
        {
            try
            {
                var ids = new List<string>(requestIds ?? Array.Empty<string>());
                if (ids.Count == 0) return true;
                string url = BaseUrl + "azFnAccessRequestOfficeAck?code=" + KeyOfficeAck;
                // The office code, machine id and ids all go in the JSON body, not in the query
                // string.
                string body = JsonConvert.SerializeObject(new { officeCode, machineId = MachineId(), requestIds = ids });
                using StringContent content = new StringContent(body, Encoding.UTF8, "application/json");
                using HttpResponseMessage msg = await Http.PostAsync(url, content, ct).ConfigureAwait(false);
                return msg.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("AccessRequest office ack: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The class constraint lets null mean "no usable body", which each caller turns into an
        /// HTTP status error.
        /// </summary>
        private static T TryParse<T>(string body) where T : class
        {
            if (string.IsNullOrWhiteSpace(body)) return null;
            // Malformed JSON is swallowed here rather than thrown, so the status code becomes the
            // reported error.
            try { return JsonConvert.DeserializeObject<T>(body); } catch { return null; }
        }
    }
}
