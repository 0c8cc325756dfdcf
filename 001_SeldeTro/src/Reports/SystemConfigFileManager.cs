using System;
using System.IO;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.SystemConfiguration
{
    /// <summary>The program's mail templates: Templates/&lt;name&gt;.html beside the program, else the built-in one.</summary>
    public static class SystemConfigFileManager
    {
        public enum HtmlTemplate
        {
            user_report_email_template,
        }

        private const string UserReportEmailTemplate =
            "<html><body><p>Hello [USERNAME],</p>" +
            "<p>Your weekly and monthly statistics are attached. Work-hour target for the week: [WORKHOURTARGET] h.</p>" +
            "<p><img src=\"cid:[CHARTNAME]\" alt=\"Weekly activity\" /></p>" +
            "<p>This report was sent to [RECIPIENTEMAIL].</p></body></html>";

        /// <summary>The template's HTML text.</summary>
        public static async Task<string> ReadHtmlTemplate(HtmlTemplate template)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", template + ".html");
            if (File.Exists(path))
                using (var reader = File.OpenText(path))
                    return await reader.ReadToEndAsync();
            return UserReportEmailTemplate;
        }
    }
}
