using System.Net;
using System.Text;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>Text helpers of the HR team report (TeamReportBuilder.Build).</summary>
    public static class HrReportBuilder
    {
        /// <summary>Seconds as "Hh MMm" (or "Mm" under an hour).</summary>
        public static string Secs(int seconds) => TeamReportBuilder.Dur(seconds);

        /// <summary>Appends the text HTML-encoded.</summary>
        public static StringBuilder Enc(this StringBuilder sb, string text) => sb.Append(HtmlReportPdfConverter.HtmlEncode(text));
    }

    public static class HtmlReportPdfConverter
    {
        public static string HtmlEncode(string text) => WebUtility.HtmlEncode(text ?? "");
    }
}
