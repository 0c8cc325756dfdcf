/*
 * Wraps the program's remote calls: IP lookup, related-domain scoring, website categorisation,
 * content encryption or decryption, and e-mail sending through remote functions, plus a local
 * duration-to-minutes parser. Each call serialises its input to JSON, posts it, and either returns
 * the raw response text or unwraps a typed response. GetRelatedDomains falls back to
 * CallCategoryWebsiteFunction when any step fails. Both e-mail senders consult EmailRateLimiter
 * before sending, and the multi-recipient sender also records each send with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using MessageBox = System.Windows.Forms.MessageBox;
using KaizenLicenseUtility;
using KaizenModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {
        /// <summary>
        /// Resolves location details for an address, or for the machine's own public address when
        /// none is given; callers must handle a null result.
        /// </summary>
        public static async Task<IpInfo> IPLookup(string ipAddress)
        {
            // A null, empty or whitespace-only argument is replaced by GetPublicIpAddress(), and
            // the value is sent as {"input": ...}.
            string content = JsonConvert.SerializeObject(new
            {
                input = string.IsNullOrWhiteSpace(ipAddress) ? GetPublicIpAddress() : ipAddress
            });

            IpInfoResponse ipinfo = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<IpInfoResponse>(LicUtilityCl.azFnRedisIpInfo, content, "");

            // Data is returned only when the response exists, reports Success and carries a
            // payload; every other outcome collapses to null.
            if (ipinfo != null && ipinfo.Success && ipinfo.Data != null)
            {
                return ipinfo.Data;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the raw response body from the categorisation endpoint, so callers get whatever
        /// text it produces.
        /// </summary>
        public static async Task<string> CallCategoryWebsiteFunction(string domain)
        {
            using HttpClient client = new HttpClient();
            using var request = new HttpRequestMessage(HttpMethod.Post, ApiConfig.BaseUrl + "/api/categoryCheck?");
            // The domain is serialised as a JSON string literal, for example example.com becomes
            // "example.com" with quotes.
            var json = JsonConvert.SerializeObject(domain);
            using var stringContent = new StringContent(json, Encoding.UTF8, "application/json");
            request.Content = stringContent;
            using HttpResponseMessage response = await client
                .SendAsync(request, HttpCompletionOption.ResponseHeadersRead)
                .ConfigureAwait(false);
            // A non-2xx status throws HttpRequestException here, before the body is read.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Returns a comma-separated list of related domains whose score is strictly above the
        /// mean, ordered from highest to lowest score.
        /// </summary>
        public static async Task<string> GetRelatedDomains(string domain)
        {
            try
            {
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Post, LicUtilityCl.azConnect + "getRelatedDomains?");
                var json = JsonConvert.SerializeObject(domain);
                var stringContent = new StringContent(json, Encoding.UTF8, "application/json");
                request.Content = stringContent;
                var response = await client.SendAsync(request);
                response.EnsureSuccessStatusCode();
                var responseBody = await response.Content.ReadAsStringAsync();

                // A body that is not a JSON array makes Parse throw, which sends control to the
                // fallback below.
                JArray domainsarray = JArray.Parse(responseBody);
                // An empty array yields an empty string, and the fallback is not used.
                if (domainsarray.Count == 0)
                {
                    return "";
                }
                Dictionary<string, double> domainScores = ExtractDomainsAndScores(domainsarray);
                // Average throws on an empty dictionary, so an array whose entries are all skipped
                // also ends in the fallback. Example: a=0.9, b=0.5, c=0.1 gives a mean of 0.5, so
                // only "a" is returned. When all scores are equal, nothing is strictly above the
                // mean and the result is "".
                double averageScore = CalculateAverageScore(domainScores);

                // Filter domains to only return those with scores higher than the average score
                List<string> filteredDomains = domainScores.Where(kv => kv.Value > averageScore)
                                                           .OrderByDescending(kv => kv.Value)
                                                           .Select(kv => kv.Key)
                                                           .ToList();

                return string.Join(",", filteredDomains);
            }
            catch (Exception)
            {
                // Any failure, whether network, status, parse or empty scores, is answered with
                // the categorisation endpoint's raw text instead of the filtered list.
                return await CallCategoryWebsiteFunction(domain);
            }
        }

        /// <summary>
        /// Builds a domain-to-score map from objects with "domain" and "score" fields, skipping
        /// entries where either is missing or blank.
        /// </summary>
        private static Dictionary<string, double> ExtractDomainsAndScores(JArray domainsarray)
        {
            var domainScores = new Dictionary<string, double>();

            foreach (var domainObject in domainsarray)
            {
                var domain = domainObject["domain"]?.ToString();
                var scoreString = domainObject["score"]?.ToString();

                if (string.IsNullOrWhiteSpace(domain) || string.IsNullOrWhiteSpace(scoreString))
                {
                    continue;
                }

                // Remove "http://" or "https://" prefix if present
                if (domain.StartsWith("http://") || domain.StartsWith("https://"))
                {
                    domain = domain.Substring(domain.IndexOf("//") + 2);
                }

                // Extract and parse the score as a floating-point number
                if (double.TryParse(scoreString, out double score))
                {
                    // Indexer assignment means a duplicate domain, including one that only
                    // differed by scheme, keeps the last parsed score. Scores that do not parse as
                    // double are dropped, and parsing follows the current culture.
                    domainScores[domain] = score;
                }
            }

            return domainScores;
        }
        private static double CalculateAverageScore(Dictionary<string, double> domainScores)
        {
            return domainScores.Values.Average();
        }
       
        /// <summary>
        /// Sums day, hour and minute parts into minutes. Example: 2 days, 3 hours and 15 minutes
        /// gives 2*1440 + 3*60 + 15 = 3075.
        /// </summary>
        public static int ConvertToMinutes(string time)
        {
            try
            {
                int totalMinutes = 0;

                if (time.Contains(Constants.Day))
                {
                    // Takes the first digit run in the whole string, so the day count must be the
                    // first number present.
                    var days = Regex.Match(time, @"\d+").Value;
                    totalMinutes = Convert.ToInt32(days) * 60 * 24;
                    // Removing the "<n><day marker>" text makes the hour number the first digit
                    // run for the next step.
                    time = time.Replace(days + Constants.Day, "");
                }

                if (time.Contains(Constants.Hr))
                {
                    var hours = Regex.Match(time, @"\d+").Value;
                    totalMinutes += Convert.ToInt32(hours) * 60;
                    time = time.Replace(hours + Constants.Hr, "");
                }

                if (time.Contains(Constants.Min))
                {
                    var minutes = Regex.Match(time, @"\d+").Value;
                    totalMinutes += Convert.ToInt32(minutes);
                }

                // A string with none of the markers returns 0.
                return totalMinutes;
            }
            catch (Exception ex)
            {
                // A null input or a marker without digits, where Convert.ToInt32("") throws, is
                // logged, shown to the user, then rethrown unchanged.
                File.AppendAllText(staticClassApplication.exceptionLogFile, ex.ToString());
                MessageBox.Show(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sends the content as a JSON string and returns the raw response body. Non-success
        /// statuses throw before reading.
        /// </summary>
        public static async Task<string> EncryptDecryptContentThroughAzureFunction(string content)
        {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, LicUtilityCl.azFnEncDecr);
            var json = JsonConvert.SerializeObject(content);
            var stringContent = new StringContent(json, Encoding.UTF8, "application/json");
            request.Content = stringContent;
            var response = await client.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
        public static async Task SendEmailWithAzFn(string EncryptedMessageKey, string toEmail, string fromEmail, string subject, string body, string emailBase64)
        {
            // When the limiter reports BLOCKED the method returns silently. Check is waited on
            // synchronously through Result.
            if (SeldeTro.BusinessLogic.EmailRateLimiter.Check().Result == SeldeTro.BusinessLogic.EmailRateLimiter.CheckResult.BLOCKED)
                return;

            // Commas in the message key are swapped for the program's secondary delimiter before
            // sending.
            string encAttchValueListString = EncryptedMessageKey.Replace(",", Constants.constsecondDelimeter);
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, UtilityCl.azFnConnection.sendEmailWithAttachment);
            var inputObj = new
            {
                To = toEmail,
                From = fromEmail,
                Subject = subject,
                Body = body,
                emailBase64 = emailBase64,
                MessageKey = encAttchValueListString,
                pswd = "<email-function-password>",
                LicenseKey = staticClassApplication.PrimaryLicenceKey,
                IsDevice = LicUtilityCl.isDeviceType,
                IsTable = LicUtilityCl.isTableType,
                IsEOP = LicUtilityCl.isEOPType,
            };
            var jsonInput = JsonConvert.SerializeObject(inputObj);
            var stringContent = new StringContent(jsonInput, Encoding.UTF8, "application/json");
            request.Content = stringContent;
            var response =  await client.SendAsync(request).ConfigureAwait(false);
            // The status code is not checked. The body is deserialised as AzureResp, a failure
            // shows its ReturnMessage, and an unreadable or null result shows a generic message.
            AzureResp azureResp = JsonConvert.DeserializeObject<AzureResp>(response.Content.ReadAsStringAsync().Result);
            if (azureResp != null)
            {
                if (!azureResp.Success)
                {
                    MessageBox.Show(azureResp.ReturnMessage);
                }
            }
            else
            {
                MessageBox.Show("There was a problem");
            }
        }
        /// <summary>
        /// Because it is async void, callers cannot await it or catch its exceptions. Nothing is
        /// sent when no user is logged in.
        /// </summary>
        public static async void SendEmailWithAzFnMultiple(string toEmail, string fromEmail, string subject, string body, string emailBase64)
        {
            if (staticClassApplication.CurrentLoggedInUser == null)
                return;

            // Recipients are split on commas without trimming, so spaces after commas stay part of
            // each address.
            string[] toemail = toEmail.Split(',');
            foreach (string recipient in toemail)
            {
                // A BLOCKED result stops the loop, so every remaining recipient is skipped.
                if (SeldeTro.BusinessLogic.EmailRateLimiter.Check().Result == SeldeTro.BusinessLogic.EmailRateLimiter.CheckResult.BLOCKED)
                    break;

                var inputObj = new
                {
                    To = recipient,
                    From = fromEmail,
                    Subject = subject,
                    Body = body,
                    emailBase64 = emailBase64,
                    pswd = "<email-function-password>",
                    LicenseKey = staticClassApplication.PrimaryLicenceKey,
                    IsDevice = LicUtilityCl.isDeviceType,
                    IsTable = LicUtilityCl.isTableType,
                    IsEOP = LicUtilityCl.isEOPType,
                };
                var json = JsonConvert.SerializeObject(inputObj);
                await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(UtilityCl.azFnConnection.sendEmailWithAttachment, json, "");
                // Each send is recorded after the call completes, whatever the response reported.
                SeldeTro.BusinessLogic.EmailRateLimiter.RecordSendUnchecked();
            }
        }

    }
}
