/*
 * Logs the machine's public IP address and a location string for a user in IpTrackingLogs.
 * TrackUserIpAsync runs under a static five-slot semaphore and gets the address. It resolves the
 * address's location from earlier rows for that address first, then from a remote lookup. It skips
 * the write when today's newest row already has that address; otherwise it saves a row and trims
 * today's rows to 50. The helpers catch their own failures, so callers see only true or false.
 */
using KaizenLicenseUtility;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Net;
using SeldeTro.BusinessLogic;
using SeldeTro.DataMemoryState;
using SeldeTro.UtilityFolder;
using System.Text.Json.Serialization;

namespace SeldeTro.Utility;

public partial class IpTrackingService
{
    private static readonly TimeSpan TrackingInterval = TimeSpan.FromHours(8);
    private static readonly SemaphoreSlim _gate = new(5, 5);
    private static readonly ConcurrentDictionary<int, DateTime> LastCheckTimes = new();

    public async Task<bool> TrackUserIpAsync(int userId, bool forceInsert = false)
    {
        // The wait sits outside the try so the finally releases only a slot that was actually
        // taken; after 20 seconds without a slot the call gives up with false.
        if (!await _gate.WaitAsync(TimeSpan.FromSeconds(20)))
            return false;

        try
        {
            using var db = new CustomDbContext();
            var todayStart = DateTime.Today;

            var ipAddress = await GetPublicIpAddressAsync();
            if (string.IsNullOrWhiteSpace(ipAddress))
                return false;

            string? locInfoStr = await GetLocationInfoAsync(ipAddress);

            if (!forceInsert)
            {
                var existingToday = await db.IpTrackingLogs
                    .Where(l => l.UserId == userId && l.dtTs >= todayStart)
                    .OrderByDescending(l => l.dtTs)
                    .FirstOrDefaultAsync();

                // Only today's newest row is compared: rows for A then B today and a current
                // address of A still produce a new row, since the newest is B.
                if (existingToday != null && existingToday.IPAddress == ipAddress)
                    return true;
            }

            LocationInfo? location;
            try
            {
                location = await LocationUtility.GetFullLocationAsync();
            }
            catch
            {
                location = null;
            }

            var details = "";
            if (location != null)
                details = $"{location}";

            var log = new IpTrackingLogs
            {
                UserId = userId,
                IPAddress = ipAddress,
                IpCityStateCountry = locInfoStr,
                dtTs = DateTime.Now,
                LastCheckTime = DateTime.Now,
                Details = details
            };

            db.IpTrackingLogs.Add(log);
            await db.SaveChangesAsync();

            var todayLogs = await db.IpTrackingLogs
                .Where(l => l.UserId == userId && l.dtTs >= todayStart)
                .OrderByDescending(l => l.dtTs)
                .ToListAsync();

            // The count includes the row just saved; with 53 rows today, Skip(50) removes the 3
            // oldest, and rows from earlier days are not touched here.
            if (todayLogs.Count > 50)
            {
                var oldLogs = todayLogs.Skip(50).ToList();
                db.IpTrackingLogs.RemoveRange(oldLogs);
                await db.SaveChangesAsync();
            }

            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            _gate.Release();
        }
    }

    private static async Task<string> GetPublicIpAddressAsync()
    {
        try
        {
            using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            var response = await http.GetAsync("https://api.ipify.org");
            response.EnsureSuccessStatusCode();
            var publicIpResponse = await response.Content.ReadAsStringAsync();
            // Trim drops surrounding whitespace such as a trailing newline; any failure, including
            // a non-success status, gives an empty string, which the caller treats as no address.
            return publicIpResponse?.Trim();
        }
        catch
        {
            return "";
        }
    }

    public async Task<string> GetLocationInfoAsync(string ipAddress)
    {
        try
        {
            string cachedLocation;
            using (var db = new CustomDbContext())
            {
                cachedLocation = await db.IpTrackingLogs
                    .Where(l => l.IPAddress == ipAddress)
                    .Select(l => l.IpCityStateCountry)
                    .FirstOrDefaultAsync();
            }

            // Any earlier row with this address acts as a cache; the query has no ordering, so
            // whichever row comes back first decides, and a blank value there counts as a miss.
            if (!string.IsNullOrWhiteSpace(cachedLocation))
                return cachedLocation;

            IpInfo? info = await GetIpInfoFromAzureFunction(ipAddress);
            if (info != null)
                return FormatLocationString(info);

            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }

    private static async Task<IpInfo?> GetIpInfoFromAzureFunction(string ipAddress)
    {
        if (string.IsNullOrWhiteSpace(ipAddress))
            return null;

        try
        {
            var ipInfoResponse = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<IpInfoResponse>(LicUtilityCl.azFnRedisIpInfo, JsonConvert.SerializeObject(new { ipAddress = ipAddress }));
            // A response counts only when Success is true and Data is present; anything else,
            // including a thrown call, becomes null.
            if (ipInfoResponse != null && ipInfoResponse.Success == true && ipInfoResponse.Data != null)
            {
                return ipInfoResponse.Data;
            }
            else
            {
                return null;
            }
        }
        catch
        {
            return null;
        }
    }
}
