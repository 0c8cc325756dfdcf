using System.Net;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Employee;

namespace SeldeTro.Dashboard.Team;

/// <summary>
/// Team-lead report shell.
/// </summary>
public static partial class TeamReportHtml
{
    private const string Accent = "#005291";
    private const string AccentSoft = "#E8F2F8";
    private const string Ink = "#323130";
    private const string Muted = "#605E5C";
    private const string Border = "#A0A0A4";

    /// <summary>
    /// The title is HTML-encoded in the visible header but inserted raw into the &lt;title&gt;
    /// element. The body and confidential strings are always inserted unencoded, so callers must
    /// pass markup that is already escaped. DateTime.UtcNow is read twice, so the header and footer
    /// times can differ by a minute at a boundary.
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
        // A null or empty subTitle leaves out the subtitle div entirely rather than rendering an
        // empty one.
        var sub = string.IsNullOrEmpty(subTitle)
            ? ""
            : $"<div class=\"mr-section-sub\">{WebUtility.HtmlEncode(subTitle)}</div>";
        // The title is encoded here but content is not, so content must already be valid HTML.
        return $"<div class=\"mr-section\"><div class=\"mr-section-title\">{WebUtility.HtmlEncode(title)}</div>{sub}{content}</div>";
    }

    /// <summary>
    /// Uses a larger logo (200) than the page header (100).
    /// </summary>
    private static string BrandBannerTop() =>
        $@"{ReportBranding.LogoImgTag(200)}<div class=""mr-banner-text""><div class=""mr-banner-title"">{ReportBranding.CompanyName}</div><div class=""mr-banner-sub"">Workforce Productivity Report</div></div>";
}
