/*
 * Finds a public IP address for this machine and looks up details about an address.
 * GetExternalIpAddressAsync tries five web endpoints from ApiConfig in a fixed order and returns
 * the first usable answer. Each failure is swallowed, and logged only when
 * staticClassApplication.DebugOn is set. If every endpoint fails, it falls back to a local IPv4
 * address and, failing that, throws. GetIpInfoAsync is independent and returns null rather than
 * throwing.
 */
using System.Collections.Concurrent;
using System.Data;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Text;
using System.Windows;
using KaizenLicenseUtility;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.Management;
using WinFormsMessageBox = System.Windows.Forms.MessageBox;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Metrics;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Principal;
using System.Text.Json;
using System.Threading;
using Block = System.Windows.Documents.Block;
using Brushes = System.Windows.Media.Brushes;
using TaskStatus = System.Threading.Tasks.TaskStatus;

namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {

        /// <summary>
        /// 외부 IP 주소 가져오기
        /// Version V0.0.1 function
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static async Task<string> GetExternalIpAddressAsync()
        {
            // One client with a 6-second timeout serves every attempt below, so the endpoint chain
            // can take up to about 30 seconds before the local fallback runs. A timeout surfaces
            // as an exception and is handled by the same catch as any other failure.
            using var httpClient = new HttpClient();
            
            // 타임아웃 설정 (외부 서비스 문제로 인한 지연 방지)
            httpClient.Timeout = TimeSpan.FromSeconds(6);
            
            // 첫 번째 시도: ipify.org (JSON 형식)
            try
            {
                // GetProperty throws if the JSON has no "ip" member, and that sends control to the
                // catch and on to the next attempt. A present but null or empty value skips the
                // return and falls through without logging.
                var ipifyResponse = await httpClient.GetStringAsync(ApiConfig.PublicIpJsonUrl);
                using var ipifyDoc = JsonDocument.Parse(ipifyResponse);
                var ipifyIp = ipifyDoc.RootElement.GetProperty("ip").GetString();

                if (!string.IsNullOrEmpty(ipifyIp))
                    return ipifyIp;
            }
            catch (Exception ipifyEx)
            {
                // ipify 실패 - 다음 서비스 시도
                if (staticClassApplication.DebugOn)
                {
                    ErrLogger.Info($"ipify.org에서 IP 주소 가져오기 실패: {ipifyEx.Message}");
                }
            }
            
            // 두 번째 시도: httpbin.org (JSON 형식)
            try
            {
                var httpbinResponse = await httpClient.GetStringAsync(ApiConfig.PublicIpJsonUrl);
                using var httpbinDoc = JsonDocument.Parse(httpbinResponse);
                var origin = httpbinDoc.RootElement.GetProperty("origin").GetString();
                
                if (!string.IsNullOrEmpty(origin))
                    return origin.Split(',')[0].Trim(); // origin은 IP 주소 또는 쉼표로 구분된 IP와 포트
            }
            catch (Exception httpbinEx)
            {
                // httpbin 실패 - 다음 서비스 시도
                if (staticClassApplication.DebugOn)
                {
                    ErrLogger.Info($"httpbin.org에서 IP 주소 가져오기 실패: {httpbinEx.Message}");
                }
            }
            
            // 세 번째 시도: api.my-ip.io (JSON 형식)
            try
            {
                var myipResponse = await httpClient.GetStringAsync(ApiConfig.PublicIpUrl);
                using var myipDoc = JsonDocument.Parse(myipResponse);
                var myip = myipDoc.RootElement.GetProperty("ip").GetString();
                
                if (!string.IsNullOrEmpty(myip))
                    return myip;
            }
            catch (Exception myipEx)
            {
                // my-ip 실패 - 다음 서비스 시도
                if (staticClassApplication.DebugOn)
                {
                    ErrLogger.Info($"api.my-ip.io에서 IP 주소 가져오기 실패: {myipEx.Message}");
                }
            }
            
            // 네 번째 시도: ident.me (텍스트 형식)
            try
            {
                var identResponse = await httpClient.GetStringAsync(ApiConfig.PublicIpUrl);
                if (!string.IsNullOrEmpty(identResponse) && System.Net.IPAddress.TryParse(identResponse.Trim(), out _))
                    return identResponse.Trim();
            }
            catch (Exception identEx)
            {
                // ident.me 실패 - 다음 서비스 시도
                if (staticClassApplication.DebugOn)
                {
                    ErrLogger.Info($"ident.me에서 IP 주소 가져오기 실패: {identEx.Message}");
                }
            }
            
            // 다섯 번째 시도: icanhazip.com (텍스트 형식)
            try
            {
                var icanHazIpResponse = await httpClient.GetStringAsync(ApiConfig.PublicIpUrl);
                if (!string.IsNullOrEmpty(icanHazIpResponse) && System.Net.IPAddress.TryParse(icanHazIpResponse.Trim(), out _))
                    return icanHazIpResponse.Trim();
            }
            catch (Exception icanHazIPEx)
            {
                // icanhazip 실패 - 모든 서비스 시도 실패
                if (staticClassApplication.DebugOn)
                {
                    ErrLogger.Info($"icanhazip.com에서 IP 주소 가져오기 실패: {icanHazIPEx.Message}");
                }
            }
            
            // 모든 서비스가 실패한 경우, 기본적으로 로컬 IP 주소 반환 시도
            try
            {
                // 유효한 IP 주소가 아닌 경우 로컬 IP 주소 시도
                var properties = IPGlobalProperties.GetIPGlobalProperties();
                var ipInfo = properties.GetIPv4GlobalStatistics();
                // Picks the first IPv4 unicast address of the first interface that is up and not
                // loopback, in the order the OS enumerates them. This is usually a LAN address.
                // Apart from the debug warning, the caller cannot tell it from an external one.
                var localIP = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                    .Where(ip => ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) // IPv4만
                    .FirstOrDefault()?.Address.ToString();
                
                // If no interface qualifies, localIP is null and control reaches the final throw,
                // so callers must be ready for a plain Exception.
                if (!string.IsNullOrEmpty(localIP))
                {
                    if (staticClassApplication.DebugOn)
                    {
                        ErrLogger.Warn($"외부 IP 확인 실패. 로컬 IP 반환: {localIP}");
                    }
                    return localIP;
                }
            }
            catch (Exception localIpEx)
            {
                // 로컬 IP 조회 실패 - 최종적으로 예외 처리
                if (staticClassApplication.DebugOn)
                {
                    ErrLogger.Info($"로컬 IP 주소 가져오기 실패: {localIpEx.Message}");
                }
            }

            // 모든 방법이 실패한 경우
            throw new Exception("모든 시도에서 IP 주소를 가져오지 못했습니다.");
        }

        /// <summary>
        /// Returns null on any failure, so callers must null-check the result. Missing text fields
        /// are mapped to "N/A" instead of null.
        /// </summary>
        public static async Task<IpInfo> GetIpInfoAsync(string ipAddress)
        {
            try
            {
                using var httpClient = new HttpClient();
                httpClient.Timeout = TimeSpan.FromSeconds(6); // timeout 설정

                // The address is appended to the base URL as-is. GetFromJsonAsync throws on a
                // non-success status, a timeout or bad JSON, and the catch below turns each of
                // these into null.
                IpInfoResponse? ipInfoResponse = await httpClient.GetFromJsonAsync<IpInfoResponse>(ApiConfig.IpInfoUrl + ipAddress);
         
                if (ipInfoResponse == null) return null;
                
                // If Query is null, ToString throws; the catch then returns null instead of a
                // partly filled IpInfo.
                return new IpInfo
                {
                    IpAddress = ipInfoResponse.Query.ToString(),
                    ISP = ipInfoResponse.Isp ?? "N/A",
                    Country = ipInfoResponse.Country ?? "N/A",
                    CountryCode = ipInfoResponse.CountryCode ?? "N/A",
                    Region = ipInfoResponse.RegionName ?? "N/A",
                    City = ipInfoResponse.City ?? "N/A"
                };
            }
            catch
            {
                return null; // 실패 시 null 반환
            }
        }
        
    }
}
