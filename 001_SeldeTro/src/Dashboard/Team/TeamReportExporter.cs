/*
 * Fetches the organisation's usage rows for a date range from the org policy service and builds a
 * team report from them, or returns null when the query fails.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;
using NLog;
using SautinSoft.PdfVision;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    public static partial class TeamReportExporter
    {
        public static async Task<TeamReportResult> RunAsync(string fromDate, string toDate, string periodLabel)
        {
            var usage = await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, fromDate, toDate);
            // A missing response or one not marked ok gives null instead of a partial report, so
            // callers must check for null.
            if (usage == null || !usage.ok)
            {
                return null;
            }
            // A null usage list becomes an empty list before building. The second argument and the
            // local-accounts input are passed as null.
            return TeamReportBuilder.Build(
                usage.usage ?? new List<OrgUsageRow>(),
                null,
                fromDate, toDate, periodLabel,
                TeamReportBuilder.BuildLocalAccounts(null));
        }
    }
}
