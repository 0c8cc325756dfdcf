using System;
using System.Configuration;

namespace SeldeTro
{
    // gap: needed by Email/EmailSender.cs, frmEODReportSender.27.cs, frmEODReportSender.Mail.cs (mail settings);
    // same reading order as core-b's Config (Shared/ApiConfig.cs): SMTP_HOST/SMTP_PORT, then appSettings,
    // then the SMTP stand-in on this machine (127.0.0.1:2525, no SSL). Drop this file when that one is merged.
    public static partial class Config
    {
        public static string Read(string key)
        {
            var env = key == "mailserver" ? Environment.GetEnvironmentVariable("SMTP_HOST")
                    : key == "port" ? Environment.GetEnvironmentVariable("SMTP_PORT") : null;
            if (!string.IsNullOrEmpty(env)) return env;
            var v = ConfigurationManager.AppSettings[key];
            if (v != null) return v;
            switch (key)
            {
                case "mailserver": return "127.0.0.1";
                case "port": return "2525";
                case "sslenable": return "false";
                case "username": return "reports@localhost";
                default: return "";
            }
        }
    }
}
