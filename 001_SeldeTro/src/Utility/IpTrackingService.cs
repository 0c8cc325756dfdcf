/*
 * Records a user's public IP address with its city, region and country in IpTrackingLogs. The
 * semaphore and the LastCheckTimes map are static, so every instance shares them;
 * ResetTrackingTimer drops a user's entry from that map, and SetActiveProject stores a project id
 * on the instance. TrackUserIpAsync gets the address through GetPublicIpAddressAsync and its
 * location through GetLocationInfoAsync. That lookup falls back to a remote call whose result
 * FormatLocationString turns into text, before TrackUserIpAsync decides whether to write a row.
 */
using KaizenLicenseUtility;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using SeldeTro.BusinessLogic;
using SeldeTro.UtilityFolder;

namespace SeldeTro.Utility;

public partial class IpTrackingService
{
    private static readonly TimeSpan TrackingInterval = TimeSpan.FromHours(8);
    /// <summary>
    /// Five slots shared by all instances; a sixth concurrent tracking call waits for one to free
    /// up.
    /// </summary>
    private static readonly SemaphoreSlim _gate = new(5, 5);
    private static readonly ConcurrentDictionary<int, DateTime> LastCheckTimes = new();
    private int _activeProjectId;

    /// <summary>The program creates one shared instance (staticClassApplication._ipTrackingService); the client is optional.</summary>
    public IpTrackingService(HttpClient? httpClient)
    {
    }

    /// <summary>The project the current user works on; later checks run for it.</summary>
    public void SetActiveProject(int projectId) => _activeProjectId = projectId;

    /// <summary>Forgets the user's last check, so the next tracking tick records the address again.</summary>
    public void ResetTrackingTimer(int userId) => LastCheckTimes.TryRemove(userId, out _);

    /// <summary>"City, Region, Country", leaving out empty parts.</summary>
    private static string FormatLocationString(IpInfo info)
        => string.Join(", ", new[] { info.city, info.region, info.country }.Where(s => !string.IsNullOrWhiteSpace(s)));

    public async Task<bool> TrackUserIpAsync(int userId, bool forceInsert = false)
    {
        if (!await _gate.WaitAsync(TimeSpan.FromSeconds(20)))
            return false;

        try
        {
            using var db = new CustomDbContext();
            // Local midnight, matching the DateTime.Now values stored in dtTs, so both the
            // duplicate check and the trim work on the local calendar day.
            var todayStart = DateTime.Today;

            var ipAddress = await GetPublicIpAddressAsync();
            if (string.IsNullOrWhiteSpace(ipAddress))
                return false;

            var locInfoStr = await GetLocationInfoAsync(ipAddress);

            // With forceInsert set, a row is written even when the address is unchanged since the
            // last row today.
            if (!forceInsert)
            {
                var existingToday = await db.IpTrackingLogs
                    .Where(l => l.UserId == userId && l.dtTs >= todayStart)
                    .OrderByDescending(l => l.dtTs)
                    .FirstOrDefaultAsync();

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

            // Ordering newest first means Skip(50) keeps the 50 latest rows of today and removes
            // the rest in a second save.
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
            // Reached on every path after the wait succeeded, including the early returns, so the
            // count goes back up each time.
            _gate.Release();
        }
    }

    private static async Task<string> GetPublicIpAddressAsync()
    {
        try
        {
            // A fresh client per call with a five-second limit; a timeout or non-success status
            // lands in the catch and yields an empty string.
            using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            var response = await http.GetAsync(ApiConfig.PublicIpUrl);
            response.EnsureSuccessStatusCode();
            var publicIpResponse = await response.Content.ReadAsStringAsync();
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

            // Reusing a stored location avoids the remote call for an address seen before by any
            // user, since the query filters only on the address.
            if (!string.IsNullOrWhiteSpace(cachedLocation))
                return cachedLocation;

            IpInfo? info = await GetIpInfoFromAzureFunction(ipAddress);
            // Missing parts are left out: city Pune, an empty region and country India give "Pune,
            // India"; a null result gives an empty string, so this method never returns null.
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
        // A blank address returns null before any remote call is made.
        if (string.IsNullOrWhiteSpace(ipAddress))
            return null;

        try
        {
            var ipInfoResponse = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<IpInfoResponse>(LicUtilityCl.azFnRedisIpInfo, JsonConvert.SerializeObject(new { ipAddress = ipAddress }));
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
