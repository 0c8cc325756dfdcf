using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using System.Drawing.Imaging;
using System.Windows.Forms;
using UIAutomationClient;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.GoPremium;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Net.Mail;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Linq.Expressions;
using System.Text.Json;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {
        public static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>Addresses of the mail web function (from ApiConfig's settings).</summary>
        public static class azFnConnection
        {
            public static string sendEmailWithAttachment => ApiConfig.SendEmailWithAttachmentUrl;
        }

        /// <summary>Above zero while a limit editor writes limits, so the limit mirror skips its copy.</summary>
        public static int SuppressLimitMirrorGlobal;
        public static DateTime PreviousLocking;
        public static DateTime? OnLaunchCheckingDateTime;

        public static void BreakPointLog(string message) { if (staticClassApplication.DebugOn) logger.Debug(message); }
        public static void setLog(string message) => logger.Info(message);
        public static void LogAppUsage(User user, string message) => logger.Info($"[{user?.Id}] {message}");

        public static void FreeResourcesSuspious(string caller)
        {
            logger.Debug("FreeResources: " + caller);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public static void CheckDebugFile() => staticClassApplication.DebugOn = File.Exists(Path.Combine(staticClassApplication.appPath, "debug.txt"));

        // ---- Loading the store into the shared lists ----

        public static void LoadAllSqliteData()
        {
            LoadListOfUsersFromDb();
            LoadListOfRunningAppsFromDb();
            LoadListOfAppUserDurationLimitsFromDb();
            LoadListOfAppUserCurrentUsageDayWisesFromDb();
            LoadListOfCategoryDurationLimitsFromDb();
            LoadListOfRulesBrokenFromDb();
            LoadListOfRunningAppListForCombinedFromDb();
            LoadListOfBlackListFromDb();
            LoadListOfWhiteListFromDb();
            using var db = new CustomDbContext();
            staticClassApplication.liCategoryDailyUsages = db.CategoryDailyUsages.AsNoTracking().ToList();
            staticClassApplication.liRandomPicss = db.RandomPicss.AsNoTracking().ToList();
            staticClassApplication.liAppAllowances = db.AppAllowances.AsNoTracking().ToList();
            staticClassApplication.liDomainVisitedLists = db.DomainVisitedLists.AsNoTracking().ToList();
            staticClassApplication.liUrlVisitedLists = db.UrlVisitedLists.AsNoTracking().ToList();
            staticClassApplication.liWebsiteCategorys = db.WebsiteCategories.AsNoTracking().ToList();
        }

        public static void LoadListOfUsersFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.Users.AsNoTracking().ToList();
            lock (staticClassApplication.liUsersLock) staticClassApplication.liUsers = list;
        }

        public static void LoadListOfRunningAppsFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.RunningApps.AsNoTracking().ToList();
            lock (staticClassApplication.liRunAppsLock) staticClassApplication.liRunApps = list;
        }

        public static void LoadListOfAppUserDurationLimitsFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.AppUserDurationLimits.AsNoTracking().ToList();
            lock (staticClassApplication.limitsLock) staticClassApplication.liAppUserDurationLimits = list;
        }

        /// <summary>Re-reads the duration limits so the running checks use the edited caps.</summary>
        public static void RefreshAppUserDurationCaps()
        {
            LoadListOfAppUserDurationLimitsFromDb();
            TimeLimitLogic.IsDurationLimitChanged = true;
        }

        public static List<AppUserCurrentUsageDayWise> LoadListOfAppUserCurrentUsageDayWisesFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.AppUserCurrentUsageDayWises.AsNoTracking().ToList();
            lock (staticClassApplication.usageLock) staticClassApplication.liAppUserCurrentUsageDayWises = list;
            return list;
        }

        public static void LoadListOfCategoryDurationLimitsFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.CategoryDurationLimits.AsNoTracking().ToList();
            lock (staticClassApplication.limitsLock) staticClassApplication.liCategoryDurationLimits = list;
        }

        public static void LoadListOfRulesBrokenFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.RulesBrokens.AsNoTracking().ToList();
            lock (staticClassApplication.liRulesBrokensLock) staticClassApplication.liRulesBrokens = list;
        }

        public static void LoadListOfRunningAppListForCombinedFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.RunningAppListForCombineds.AsNoTracking().ToList();
            lock (staticClassApplication.listLock) staticClassApplication.liRunningAppListForCombineds = list;
        }

        public static void LoadListOfBlackListFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.BlackLists.AsNoTracking().ToList();
            lock (staticClassApplication._lockLiBlacklist) staticClassApplication.liBlacklist = list;
        }

        public static void LoadListOfWhiteListFromDb()
        {
            using var db = new CustomDbContext();
            var list = db.WhiteLists.AsNoTracking().ToList();
            lock (staticClassApplication._lockLiBlacklist) staticClassApplication.liWhitelist = list;
        }

        /// <summary>The user's usage row for the day of <paramref name="now"/>, or null when there is none.</summary>
        public static Task<AppUserCurrentUsageDayWise> GetDayWiseCurrentUsageStats(int userId, DateTime now)
        {
            using var db = new CustomDbContext();
            var day = now.Date;
            var next = day.AddDays(1);
            return Task.FromResult(db.AppUserCurrentUsageDayWises.AsNoTracking()
                .Where(u => u.UserId == userId && u.DtTimestamp >= day && u.DtTimestamp < next)
                .OrderByDescending(u => u.DtTimestamp)
                .FirstOrDefault());
        }

        // ---- Time and text ----

        /// <summary>"2h 5m", "5m 3s" or "45s".</summary>
        public static string ConvertSecondsToReadableTime(long seconds)
        {
            if (seconds < 0) seconds = 0;
            var t = TimeSpan.FromSeconds(seconds);
            int h = (int)t.TotalHours;
            if (h > 0) return $"{h}h {t.Minutes}m";
            if (t.Minutes > 0) return $"{t.Minutes}m {t.Seconds}s";
            return $"{t.Seconds}s";
        }

        /// <summary>"hh:mm:ss"; hours go past 24.</summary>
        public static string ConvertSecondsToHMS(long seconds)
        {
            if (seconds < 0) seconds = 0;
            return $"{seconds / 3600:00}:{seconds % 3600 / 60:00}:{seconds % 60:00}";
        }

        /// <summary>The mail report's form: "1 hr 5 min", "5 min 3 sec".</summary>
        public static string ConvertSecondsToHMSMail(long seconds)
        {
            if (seconds < 0) seconds = 0;
            long h = seconds / 3600, m = seconds % 3600 / 60, s = seconds % 60;
            if (h > 0) return $"{h} hr {m} min";
            if (m > 0) return $"{m} min {s} sec";
            return $"{s} sec";
        }

        public static int ConvertToSeconds(string time) => ConvertToMinutes(time) * 60;

        public static string GetTimeAgo(DateTime time)
        {
            var d = DateTime.Now - time;
            if (d.TotalSeconds < 60) return "just now";
            if (d.TotalMinutes < 60) return $"{(int)d.TotalMinutes} min ago";
            if (d.TotalHours < 24) return $"{(int)d.TotalHours} h ago";
            return $"{(int)d.TotalDays} d ago";
        }

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;
            try { return new MailAddress(email).Address == email.Trim(); }
            catch (FormatException) { return false; }
        }

        /// <summary>
        /// The host of a URL (with or without scheme), lower-case and without "www.". With
        /// includeSubdomain false only the registrable part (the last two labels) is kept.
        /// </summary>
        public static string ExtractDomainInfo(string url, bool includeSubdomain)
        {
            if (string.IsNullOrWhiteSpace(url)) return string.Empty;
            string u = url.Trim();
            if (!u.Contains("://")) u = "http://" + u;
            if (!Uri.TryCreate(u, UriKind.Absolute, out var uri)) return url.Trim().ToLowerInvariant();
            string host = uri.Host.ToLowerInvariant();
            if (host.StartsWith("www.")) host = host.Substring(4);
            if (includeSubdomain) return host;
            var parts = host.Split('.');
            return parts.Length <= 2 ? host : string.Join(".", parts.Skip(parts.Length - 2));
        }

        /// <summary>The name before the top-level domain: "https://mail.google.com" gives "google".</summary>
        public static string GetSecondLevelDomain(string url)
        {
            var parts = ExtractDomainInfo(url, false).Split('.');
            return parts.Length >= 2 ? parts[parts.Length - 2] : parts[0];
        }

        public static Task<string> ExtractYoutubeChannelId(string url) => GetYoutubeChannelIdAsync(url);

        /// <summary>This machine's public IP address (ApiConfig's lookup); empty when it cannot be had.</summary>
        public static string GetPublicIpAddress()
        {
            try
            {
                using var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                return http.GetStringAsync(ApiConfig.PublicIpUrl).GetAwaiter().GetResult().Trim();
            }
            catch (Exception ex) { logger.Debug("GetPublicIpAddress: " + ex.Message); return ""; }
        }

        private static readonly string[] Browsers = { "chrome", "msedge", "firefox", "opera", "brave", "iexplore", "vivaldi", "safari" };

        public static bool IsBrowser(string processName)
        {
            if (string.IsNullOrWhiteSpace(processName)) return false;
            var n = Path.GetFileNameWithoutExtension(processName.Trim()).ToLowerInvariant();
            return Browsers.Contains(n);
        }

        public static bool ImageExits(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath)) return false;
            try { using (var img = Image.FromFile(filePath)) return true; }
            catch (Exception) { return false; }
        }

        // ---- Pro gate ----

        /// <summary>True for a Pro user; otherwise shows the upgrade pitch and returns false.</summary>
        public static bool RequirePro(string message, string title)
        {
            if (staticClassApplication.isUserPro && !staticClassApplication.isTrialPeriodExpired) return true;
            ProFeature(message, title);
            return false;
        }

        public static void ProFeature(string message, string title)
        {
            var w = new GoPremiumWindow(message) { Title = title };
            w.ShowDialog();
        }

        // ---- Forms ----

        public static void CloseAllLockForms()
        {
            List<LockForm> forms;
            lock (staticClassApplication._lockObject)
                forms = staticClassApplication.liLockForms?.ToList() ?? new List<LockForm>();
            foreach (var f in forms)
            {
                if (f == null || f.IsDisposed) continue;
                void close() { staticClassApplication.allowLockFormClose = true; f.Close(); }
                if (f.InvokeRequired) f.Invoke((Action)close); else close();
            }
            lock (staticClassApplication._lockObject) staticClassApplication.liLockForms?.Clear();
            staticClassApplication.LockFormVisible = false;
        }

        public static void ApplyHandCursorToInteractiveControls(Control root)
        {
            foreach (Control c in root.Controls)
            {
                if (c is ButtonBase || c is LinkLabel || c is PictureBox || c is ComboBox) c.Cursor = Cursors.Hand;
                ApplyHandCursorToInteractiveControls(c);
            }
        }

        /// <summary>Shrinks and moves the form so it lies inside the working area of its screen.</summary>
        public static void FitFormToScreen(Form form)
        {
            var area = Screen.FromControl(form).WorkingArea;
            form.Width = Math.Min(form.Width, area.Width);
            form.Height = Math.Min(form.Height, area.Height);
            form.Left = Math.Max(area.Left, Math.Min(form.Left, area.Right - form.Width));
            form.Top = Math.Max(area.Top, Math.Min(form.Top, area.Bottom - form.Height));
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string windowName);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>Shows the taskbar again (the lock form hides it), retrying a few times.</summary>
        public static async Task ShowTaskbarForeverWithRetries()
        {
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    var h = FindWindow("Shell_TrayWnd", null);
                    if (h != IntPtr.Zero && ShowWindow(h, 5)) return;
                }
                catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                {
                    logger.Debug("ShowTaskbar: " + ex.Message);
                    return;
                }
                await Task.Delay(1000);
            }
        }

        public static bool IsAudioOutputInUse()
        {
            try
            {
                using var en = new MMDeviceEnumerator();
                using var dev = en.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
                return dev.AudioMeterInformation.MasterPeakValue > 0.0001f;
            }
            catch (Exception ex) { logger.Debug("IsAudioOutputInUse: " + ex.Message); return false; }
        }

        public static void SaveChannelData()
        {
            try
            {
                Directory.CreateDirectory(staticClassApplication.channelDataPath);
                File.WriteAllText(staticClassApplication.channelDataPath + "channels.json",
                    JsonSerializer.Serialize(staticClassApplication.diChannelName));
            }
            catch (Exception ex) { logger.Debug("SaveChannelData: " + ex.Message); }
        }

        /// <summary>Writes the grid's first table as a CSV file (opens in Excel) to Documents and opens it.</summary>
        public static string ExportDataSetToExcel(System.Data.DataSet ds, string title)
        {
            var table = ds?.Tables.Count > 0 ? ds.Tables[0] : null;
            if (table == null) return null;
            string Esc(object v) { var t = Convert.ToString(v) ?? ""; return t.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + t.Replace("\"", "\"\"") + "\"" : t; }
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", table.Columns.Cast<System.Data.DataColumn>().Select(c => Esc(c.ColumnName))));
            foreach (System.Data.DataRow r in table.Rows) sb.AppendLine(string.Join(",", r.ItemArray.Select(Esc)));
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), title + ".csv");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
            try { Process.Start(path); } catch (Exception ex) { logger.Debug("Open export: " + ex.Message); }
            return path;
        }

        /// <summary>Sends a mail through the configured SMTP server (Config: mailserver, port, sslenable, username, password).</summary>
        public static void SendAlertMail(string subject, string body, string from, string to, string attachmentPath)
        {
            using var msg = new MailMessage(new MailAddress(MailFrom(from)), new MailAddress(to)) { Subject = subject, Body = body, IsBodyHtml = true };
            if (!string.IsNullOrEmpty(attachmentPath) && File.Exists(attachmentPath)) msg.Attachments.Add(new Attachment(attachmentPath));
            using var smtp = new SmtpClient(Config.Read("mailserver"), int.TryParse(Config.Read("port"), out int port) ? port : 25)
            {
                EnableSsl = string.Equals(Config.Read("sslenable"), "true", StringComparison.OrdinalIgnoreCase),
            };
            var user = Config.Read("username");
            if (!string.IsNullOrEmpty(user)) smtp.Credentials = new System.Net.NetworkCredential(user, Config.Read("password"));
            smtp.Send(msg);
        }

        // "Display Name <address>" or a bare address.
        private static string MailFrom(string from)
        {
            if (string.IsNullOrWhiteSpace(from)) return Config.Read("username");
            return from;
        }
    }
    
}
