using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.Json;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Exports all org usage data as JSON for offline analysis.
    /// Includes app usage, domain/URL visits, rules broken, app title usage,
    /// system state events (lock/unlock), IP info, and idle time per user per day.
    /// </summary>
    public static partial class OrgUsageExporter
    {
        private static readonly JsonSerializerOptions IdJsonOptions = new()
        {
            WriteIndented = false,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };

        /// <summary>
        /// Exports all usage data for an org between start and end dates as a JSON string.
        /// </summary>
        public static string ExportOrgUsageAsJson(int orgId, DateTime start, DateTime end)
        {
            using var ctx = new CustomDbContext();

            // Both bounds are first converted to UTC and then cut to midnight, so the range always
            // covers whole UTC days.
            start = start.ToUniversalTime().Date;
            // Widens end to the last tick of its UTC day, so every query below includes that whole
            // day. Example: an end of 2024-03-05 14:00 UTC becomes 2024-03-05 23:59:59.9999999.
            end = end.ToUniversalTime().Date.AddDays(1).AddTicks(-1);
            var startDate = DateOnly.FromDateTime(start);
            var endDate = DateOnly.FromDateTime(end);

            // Load app processes for this org
            List<NewRunningApp> appProcessesInOrg = DbOperationManager.ExternalProcessMgmt_GetProcessesForOrg(orgId);
            ProcessNames processNames = appProcessesInOrg.StdExeMapping();

            // Load all users in the org
            var usersInOrg = ctx.Users
                .Where(u => u.OrganizationId == orgId
                         && u.EndAt >= start)
                .OrderBy(a => a.FirstName)
                .ToList();

            // Returns an empty JSON array without loading any other data when no users match.
            if (usersInOrg.Count == 0)
                return "[]";

            var userIds = usersInOrg.Select(u => u.Id).ToList();

            // Every table is loaded once for the whole range, and each day is then sliced in
            // memory.
            var allUserAppUsage = ctx.AppUserCurrentUsageDayWises
                .Where(u => userIds.Contains(u.UserId)
                         && u.StartTime >= start
                         && u.StartTime <= end)
                .ToList();

            var allDomainVisits = ctx.DomainVisitedLists
                .AsNoTracking()
                .Where(d => userIds.Contains(d.UserId) && d.DtTimestamp >= start && d.DtTimestamp <= end)
                .ToList();

            var allUrlVisits = ctx.UrlVisitedLists
                .AsNoTracking()
                .Where(u => userIds.Contains(u.UserId) && u.DtTimestamp >= start && u.DtTimestamp <= end)
                .ToList();

            var allRulesBroken = ctx.RulesBrokens
                .AsNoTracking()
                .Where(r => userIds.Contains(r.UserId) && r.DtTimestamp >= start && r.DtTimestamp <= end)
                .Distinct()
                .ToList();

            var allAppTitleUsages = ctx.AppTitleUsages
                .AsNoTracking()
                .Where(a => userIds.Contains(a.UserId) && a.DtTimestamp >= start && a.DtTimestamp <= end)
                .ToList();

            var allSystemStateEvents = ctx.SystemStateEvents
            .AsNoTracking()
            .Where(s => s.EventType != "Unknown" && userIds.Contains(s.UserId) && s.DtTimestamp >= start && s.DtTimestamp <= end)
            .ToList();

            // IP logs are filtered by overlap with the range rather than by containment, so a log
            // spanning the start or end boundary is still included.
            var allIpLogs = ctx.IpTrackingLogs
                .AsNoTracking()
                .Where(i => i.OrgId == orgId && i.EndAt >= start && i.StartAt <= end)
                .ToList();

            // Build the result
            var result = new List<OrgUsageDayDto>();
            var currentDate = startDate;
            var endDateLocal = endDate;

            // Emits one block per day, both ends inclusive. A start later than end produces no
            // days, and the serialized result is then built from an empty list.
            while (currentDate <= endDateLocal)
            {
                var dayStart = currentDate.ToDateTime(TimeOnly.MinValue);
                var dayEnd = currentDate.ToDateTime(TimeOnly.MaxValue);

                // Cleared once per day, before any user is processed, so per-day state in
                // AppTitleUsageHelper does not carry over from the previous day.
                AppTitleUsageHelper.Flush();

                foreach (var user in usersInOrg)
                {
                    AddUserDayUsage(result, usersInOrg, user, currentDate, allUserAppUsage, allDomainVisits, allUrlVisits, allRulesBroken, allAppTitleUsages, allSystemStateEvents, dayStart, dayEnd, allIpLogs);
                }

                currentDate = currentDate.AddDays(1);
            }

            return SerializeOrgUsage(result, appProcessesInOrg, processNames);
        }
    }
}
