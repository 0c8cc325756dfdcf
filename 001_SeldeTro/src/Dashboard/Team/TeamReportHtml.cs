/*
 * Builds the team-lead activity report as one self-contained HTML page. BuildHtml turns each list
 * in a TeamReportResult into a grid via Table and wraps each grid in a titled Section. It puts a
 * logo banner first and hands the joined body to Wrap, which adds the header, the inline CSS from
 * CommonCss and a footer. Text values are HTML-encoded inside Table and Section, but the content
 * given to Section and the body given to Wrap are inserted as ready-made markup.
 */
using System.Linq;
using System.Net;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Employee;

namespace SeldeTro.Dashboard.Team;

/// <summary>
/// Team-lead report shell.
/// </summary>
public static partial class TeamReportHtml
{
    /// <summary>
    /// Palette read only by CommonCss; changing a value here restyles every header, section title,
    /// grid header and footer of the report.
    /// </summary>
    private const string Accent = "#005291";
    private const string AccentSoft = "#E8F2F8";
    private const string Ink = "#323130";
    private const string Muted = "#605E5C";
    private const string Border = "#A0A0A4";

    /// <summary>
    /// The header and footer timestamps each read DateTime.UtcNow separately and format it through
    /// UIHelpers.FormatDateIST. The confidential text is appended straight after the Confidential
    /// label, so an empty string leaves just that label.
    /// </summary>
    private static string Wrap(string title, string body, string coverSub, string confidential) =>
        $$"""
        <!DOCTYPE html>
        <html lang="en-IN">
        <head>
          <meta charset="utf-8">
          <title>{{title}}</title>
          <style>{{CommonCss()}}</style>
        </head>
        <body>
          <div class="header">
            <table class="header-table">
              <tr>
                <td class="logo-cell">{{ReportBranding.LogoImgTag(100)}}</td>
                <td class="title-group">
                  <div class="title-sheet">{{ReportBranding.CompanyName}}</div>
                  <div class="title-divider"></div>
                  <div class="title-report">{{WebUtility.HtmlEncode(title)}}</div>
                </td>
                <td class="timestamp-cell">Generated: {{UIHelpers.FormatDateIST(DateTime.UtcNow, "dd MMM yyyy, HH:mm")}}</td>
              </tr>
            </table>
          </div>
          {{body}}
          <div class="footer">
            <span class="footer-left">{{ReportBranding.CompanyName}} &nbsp;|&nbsp; Workforce Activity Tracker</span>
            <span class="footer-center"><span class="classification">Confidential</span>{{confidential}}</span>
            <span class="footer-right">Generated: {{UIHelpers.FormatDateIST(DateTime.UtcNow, "dd MMM yyyy, HH:mm")}}</span>
          </div>
        </body>
        </html>
        """;

    private static string Section(string title, string subTitle, string content)
    {
        // A null or empty subtitle produces no sub-title div at all; this is how the Productivity,
        // Attendance and Trends sections in BuildHtml omit it by passing null.
        var sub = string.IsNullOrEmpty(subTitle)
            ? ""
            : $"<div class=\"mr-section-sub\">{WebUtility.HtmlEncode(subTitle)}</div>";
        // Only the title and subtitle are encoded; content goes in as-is, so callers must pass
        // finished markup such as the output of Table.
        return $"<div class=\"mr-section\"><div class=\"mr-section-title\">{WebUtility.HtmlEncode(title)}</div>{sub}{content}</div>";
    }

    private static string BrandBannerTop() =>
        $@"{ReportBranding.LogoImgTag(200)}<div class=""mr-banner-text""><div class=""mr-banner-title"">{ReportBranding.CompanyName}</div><div class=""mr-banner-sub"">Workforce Productivity Report</div></div>";

    /// <summary>
    /// The footer uses flex with space-between so its three spans sit at the left, centre and right
    /// of the page.
    /// </summary>
    private static string CommonCss() =>
        "body{font-family:Segoe UI,Arial,sans-serif;color:" + Ink + ";margin:0 12mm;font-size:11pt}" +
        ".header-table{width:100%;border-bottom:2px solid " + Accent + "}.title-sheet{color:" + Muted + "}" +
        ".title-report{font-size:16pt;font-weight:600;color:" + Accent + "}.timestamp-cell{text-align:right;color:" + Muted + "}" +
        ".mr-section{margin-top:8mm}.mr-section-title{font-size:13pt;font-weight:600;color:" + Accent + "}" +
        ".mr-section-sub{color:" + Muted + "}table.grid{border-collapse:collapse;width:100%;margin-top:3mm}" +
        "table.grid th{background:" + AccentSoft + ";text-align:left}table.grid th,table.grid td{border:1px solid " + Border + ";padding:2px 6px}" +
        ".footer{margin-top:10mm;border-top:1px solid " + Border + ";color:" + Muted + ";font-size:9pt;display:flex;justify-content:space-between}";

    private static string Table(string[] head, System.Collections.Generic.IEnumerable<string[]> rows)
    {
        var sb = new System.Text.StringBuilder("<table class=\"grid\"><tr>");
        foreach (var h in head) sb.Append("<th>").Append(WebUtility.HtmlEncode(h)).Append("</th>");
        sb.Append("</tr>");
        foreach (var r in rows)
        {
            sb.Append("<tr>");
            // A null cell becomes an empty cell instead of failing, and every value is encoded, so
            // cell text cannot add tags to the page.
            foreach (var c in r) sb.Append("<td>").Append(WebUtility.HtmlEncode(c ?? "")).Append("</td>");
            sb.Append("</tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>The whole team report (overview, productivity, attendance, trends) as one HTML page.</summary>
    public static string BuildHtml(TeamReportResult r, string generated)
    {
        // For example, a label of Q1 with dates 01 Jan and 31 Mar gives "Q1 (01 Jan – 31 Mar)".
        // This text is reused in the overview subtitle and passed to Wrap as coverSub.
        var period = $"{r.PeriodLabel} ({r.FromDate} – {r.ToDate})";
        // Sections are concatenated in a fixed order. Numeric fields such as Distractions,
        // DaysPresent and Rank go through ToString because Table takes only string arrays.
        var body = BrandBannerTop() +
            Section("Overview", $"{period} · {r.SubjectCount} people · {r.DayCount} days · generated {generated}",
                Table(new[] { "Person", "State", "Active", "Idle", "Multimedia", "Productive", "Last seen" },
                    r.Snapshot.Select(s => new[] { s.Person, s.State, s.ActiveStr, s.IdleStr, s.MultimediaStr, s.ProdPctStr, s.LastSeen }))) +
            Section("Productivity", null,
                Table(new[] { "Person", "Active", "Productive", "Unproductive", "Neutral", "Productive %", "Distractions" },
                    r.Productivity.Select(p => new[] { p.Person, p.ActiveStr, p.ProdStr, p.UnprodStr, p.NeutralStr, p.ProdPctStr, p.Distractions.ToString() }))) +
            Section("Attendance", null,
                Table(new[] { "Person", "Days present", "Avg login", "Avg logout", "Total active", "Avg / day" },
                    r.Attendance.Select(a => new[] { a.Person, a.DaysPresent.ToString(), a.AvgLogin, a.AvgLogout, a.TotalActiveStr, a.AvgPerDayStr }))) +
            Section("Trends", null,
                Table(new[] { "Rank", "Person", "Total active", "Productive %", "Vs team" },
                    r.Trends.Select(t => new[] { t.Rank.ToString(), t.Person, t.TotalActiveStr, t.AvgProdPctStr, t.VsTeam })));
        // The page title adds the period label, and the empty last argument leaves nothing after
        // the footer's Confidential label.
        return Wrap("Team Activity Report — " + r.PeriodLabel, body, period, "");
    }
}
