using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy;

// The usage days the office service pushes (written from OrgPolicyService's caller; the figures
// come from the activity rows read in OrgUsageExporter.Focus).
public static partial class OrgUsageExporter
{
    /// <summary>One row per office user (with a SyncId) and day of the last <paramref name="days"/> days that has activity.</summary>
    public static List<OrgUsageDayDto> BuildRecentDays(int days)
    {
        var result = new List<OrgUsageDayDto>();
        List<User> users;
        using (var db = new CustomDbContext()) users = db.Users.ToList().Where(u => !string.IsNullOrEmpty(u.SyncId)).ToList();
        for (int i = days - 1; i >= 0; i--)
        {
            DateTime from = DateTime.Today.AddDays(-i), to = from.AddDays(1).AddTicks(-1);
            foreach (var u in users)
            {
                var (active, unprod) = ActiveUnprodForWindow(u.Id, from, to);
                if (active <= 0) continue;
                result.Add(new OrgUsageDayDto
                {
                    syncId = u.SyncId, userName = u.Name ?? "", usageDate = from.ToString("yyyy-MM-dd"),
                    activeSec = active, unproductiveSec = unprod, productiveSec = active - unprod,
                    firstActivityUtc = EarliestActivity(u.Id, from, to)?.ToUniversalTime().ToString("o") ?? ""
                });
            }
        }
        return result;
    }
}
