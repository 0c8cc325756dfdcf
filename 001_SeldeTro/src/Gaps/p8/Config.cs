using System;
using System.Collections.Generic;

namespace SeldeTro
{
    // gap: needed by Email/EmailSender.cs, frmEODReportSender.27.cs, frmEODReportSender.Mail.cs (mail settings);
    // here they point at the SMTP stand-in on this machine (127.0.0.1:2525, no SSL); SMTP_HOST/SMTP_PORT override.
    public static partial class Config
    {
        private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["mailserver"] = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "127.0.0.1",
            ["port"] = Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525",
            ["sslenable"] = "false",
            ["username"] = "reports@localhost",
            ["password"] = "",
            ["domain"] = "",
        };

        public static string Read(string key) => Defaults.TryGetValue(key, out var v) ? v : "";
    }
}
