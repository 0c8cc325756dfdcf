/*
 * Renders an HR team activity report as an HTML fragment from per-user usage rows. Build writes a
 * header, a roster table, an optional list of idle members and a table of top apps and sites, in
 * that order. It calls ProductivityPct, SatisfactionLabel and UnderusedEmployees for derived
 * values, and AppendTopJson turns each row's stored JSON into short text. ParseO is a standalone
 * helper for reading timestamps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team;

/// <summary>
/// Builds the HTML body (no wrapping DOCTYPE) for an HR-facing team activity
/// report. Pure logic — testable headlessly.
/// </summary>
public static partial class TeamReportBuilder
{
    /// <summary>Human label for the 1-3 / 4-6 / 7-9 / 10 bucket (0-indexed).</summary>
    public static string SatisfactionLabel(OrgUsageRow r) => r.userSatisfaction switch
    {
        0 => "Rough (1–3)",
        1 => "Average (4–6)",
        2 => "Good (7–9)",
        3 => "Good (10)",
        _ => "—",
    };

    /// <summary>Active share of active + idle time in percent; null when nothing was measured.</summary>
    public static int? ProductivityPct(int activeSec, int idleSec)
    {
        // A zero or negative sum returns null, so a row with no measured time shows a dash instead
        // of a percentage.
        var measured = activeSec + idleSec;
        // For example, 300 active and 100 idle seconds gives 100*300/400 = 75. Math.Round's
        // default rounds halves to even, so 62.5 becomes 62.
        return measured <= 0 ? null : (int)Math.Round(100.0 * activeSec / measured);
    }

    /// <summary>Teammates with no active time in this window.</summary>
    public static IReadOnlyList<OrgUsageRow> UnderusedEmployees(IEnumerable<OrgUsageRow> rows) =>
        rows.Where(r => r.activeSec == 0).ToList();

    public static string Build(IReadOnlyList<OrgUsageRow> rows, string scopeLabel,
        DateTime from, DateTime to, DateTime generatedUtc)
    {
        // 32 << 10 is an initial capacity of 32768 characters. The builder still grows past it.
        var sb = new StringBuilder(32 << 10);
        sb.Append("<h1>Team activity report — ")
          .Append(HtmlReportPdfConverter.HtmlEncode(scopeLabel)).Append("</h1>");
        // The member count counts distinct userName, falling back to syncId. Several rows for the
        // same person count once, but the tables below still show one line per row.
        sb.Append("<p><strong>Window:</strong> ")
          .Append(HtmlReportPdfConverter.HtmlEncode(from.ToString("d"))).Append(" – ")
          .Append(HtmlReportPdfConverter.HtmlEncode(to.ToString("d"))).Append("<br><strong>Generated:</strong> ")
          .Append(HtmlReportPdfConverter.HtmlEncode(generatedUtc.ToLocalTime().ToString("g")))
          .Append(" &nbsp; <strong>Members:</strong> ")
          .Append(rows.Select(x => x.userName ?? x.syncId).Distinct().Count()).Append("</p>");

        sb.Append("<h2>Roster</h2><table><tr><th>Name</th><th>Email</th><th>Role</th><th>Dept</th>"
            + "<th>Productivity</th><th>Active</th><th>Satisfaction</th><th>Comfort</th>"
            + "<th>First seen</th><th>Last seen</th></tr>");
        // One roster line is written per input row, in input order, with no sorting or grouping.
        foreach (var r in rows)
        {
            var pct = ProductivityPct(r.activeSec, r.idleSec);
            sb.Append("<tr><td>").Enc(r.userName ?? r.syncId).Append("</td><td>").Enc(r.userEmail ?? "—")
              .Append("</td><td>").Enc(r.adRole ?? "—").Append("</td><td>").Enc(r.department ?? "—")
              .Append("</td><td class=num>").Append(pct.HasValue ? pct.Value + "%" : "—")
              .Append("</td><td class=num>").Append(HrReportBuilder.Secs(r.activeSec))
              .Append("</td><td>").Enc(SatisfactionLabel(r))
              .Append("</td><td>").Enc(r.userComfortLevel ?? "—")
              .Append("</td><td>").Enc(r.FirstActivityLocal?.ToString("g") ?? "—")
              .Append("</td><td>").Enc(r.LastActivityLocal?.ToString("g") ?? "—")
              .Append("</td></tr>");
        }
        sb.Append("</table>");

        // --- Underused: work-allocation candidates ---
        var under = UnderusedEmployees(rows);
        // The heading and list appear only when at least one row has exactly zero active seconds.
        // Otherwise the section is left out entirely.
        if (under.Count > 0)
        {
            sb.Append("<h2>Underused employees — not productive in this window</h2>");
            sb.Append("<p>Candidates for allocating work (these employees posted zero active"
                + " time over the window):</p><ul>");
            foreach (var r in under)
                sb.Append("<li>").Enc(r.userName ?? r.syncId).Append(" — ")
                  .Enc(r.adRole ?? "—").Append(" / ").Enc(r.department ?? "—").Append("</li>");
            sb.Append("</ul>");
        }

        sb.Append("<h2>Apps & websites</h2><table><tr><th>Name</th><th>Top apps</th>"
            + "<th>Top sites</th></tr>");
        foreach (var r in rows)
        {
            sb.Append("<tr><td>").Enc(r.userName ?? r.syncId).Append("</td><td>");
            AppendTopJson(sb, r.topAppsJson);
            sb.Append("</td><td>");
            AppendTopJson(sb, r.topSitesJson);
            sb.Append("</td></tr>");
        }
        sb.Append("</table>");

        sb.Append("<p style=\"margin-top:18mm;color:#444\"><strong>Prepared for HR — team "
            + "activity, productivity/work-allocation context.</strong> Productivity is the "
            + "active-vs-idle active-time ratio for the window.</p>");
        return sb.ToString();
    }

    private static void AppendTopJson(StringBuilder sb, string? json)
    {
        // Null, empty or whitespace-only JSON prints a single dash.
        if (string.IsNullOrWhiteSpace(json)) { sb.Append("—"); return; }
        try
        {
            using var doc = JsonDocument.Parse(json!);
            // Only the first three array elements are shown. A root that is not an array makes
            // EnumerateArray throw, which the catch below handles.
            var first = doc.RootElement.EnumerateArray().Take(3).ToArray();
            if (first.Length == 0) { sb.Append("—"); return; }
            for (int i = 0; i < first.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                var e = first[i];
                // A missing "name" prints a dash and a missing "sec" counts as 0 seconds. A "sec"
                // that is not an Int32 throws, and then the catch appends a dash after any entries
                // already written.
                sb.Enc((e.TryGetProperty("name", out var n) ? n.GetString() : null) ?? "—")
                  .Append(" (").Enc(HrReportBuilder.Secs(
                      e.TryGetProperty("sec", out var s) ? s.GetInt32() : 0)).Append(")");
            }
        }
        catch { sb.Append("—"); }
    }

    /// <summary>
    /// RoundtripKind keeps the Kind implied by the text, so a "Z" suffix yields UTC. Null or
    /// unparseable input returns null rather than throwing.
    /// </summary>
    public static DateTime? ParseO(string? s) => DateTime.TryParse(s, CultureInfo.InvariantCulture,
        DateTimeStyles.RoundtripKind, out var d) ? d : null;
}
