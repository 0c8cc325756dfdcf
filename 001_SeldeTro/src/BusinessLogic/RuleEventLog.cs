/*
 * Stores rule-override events as RulesBroken rows and helps show them again later. Record picks
 * the user, saves a row whose exename field holds a lowercase tag, reloads the shared rules-broken
 * list, logs, and can then email the admin. IsSwitchOff and Label let display code pick out these
 * tagged rows and give them a title, and Describe turns a duration into short text. The email is
 * sent on a background task, so slow or failing mail never holds up the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Writes time-stamped rule-override events to RulesBroken so the Record tab
    /// and its PDF show when rules were switched off / paused / unlocked.
    /// </summary>
    public static class RuleEventLog
    {
        /// <summary>
        /// These hold the lowercase tags in Tags, so IsSwitchOff and Label recognise them.
        /// </summary>
        public static string PauseTag = "pause";
        public static string AdminPinTag = "adminpin";
        /// <summary>
        /// Tags holds its own literal strings and does not read these fields, so reassigning one of
        /// these fields does not change what IsSwitchOff matches.
        /// </summary>
        public static string UnlockTag = "unlock";
        public static string AccessGrantTag = "accessgrant";

        public static readonly string[] Tags = { "pause", "adminpin", "unlock", "accessgrant" };
        /// <summary>
        /// The set ignores case, so "Pause" or "PAUSE" in a stored exename is still seen as a tag.
        /// </summary>
        private static readonly HashSet<string> TagSet = new(Tags, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Null or empty names are never tags, so ordinary rows with no exename stay rule breaks.
        /// </summary>
        public static bool IsSwitchOff(string exename) => !string.IsNullOrEmpty(exename) && TagSet.Contains(exename);

        public static string Label(string tag)
        {
            // A null tag becomes empty and falls to the default case, and so does any unknown tag.
            switch ((tag ?? "").ToLowerInvariant())
            {
                case "pause":       return "Rules paused";
                case "adminpin":    return "Admin PIN used";
                case "unlock":      return "Lock dismissed";
                case "accessgrant": return "Access approved";
                default:            return "Rules switched off";
            }
        }

        public static string Describe(TimeSpan d)
        {
            // Anything under a minute is shown in seconds, with at least 1: 0.4 seconds gives "1
            // secs" and 45 seconds gives "45 secs". A negative span also lands here.
            if (d.TotalMinutes < 1) return $"{Math.Max(1, (int)d.TotalSeconds)} secs";
            // Rounds to the nearest whole minute; exact halves round to even, so 90.5 becomes 90.
            // For example 89.6 minutes becomes 90, so h=1 and m=30, giving "1 hour 30 mins".
            d = TimeSpan.FromMinutes(Math.Round(d.TotalMinutes));

            // TotalHours folds days into hours, so 26 hours shows as "26 hours" and not as days.
            int h = (int)d.TotalHours;
            int m = d.Minutes;

            string hr = h == 1 ? "1 hour" : h == 0 ? "" : $"{h} hours";
            string mn = m == 1 ? "1 min"
                    : m == 0 ? "" : $"{m} mins";

            // Empty parts are dropped, so exactly 60 minutes gives "1 hour". The result is never
            // empty, because the rounded value is at least one minute.
            return string.Join(" ", new[] { hr, mn }.Where(s => s.Length > 0));
        }

        /// <summary>
        /// Never throws. Logging must not break the action it is logging.
        /// </summary>
        public static void Record(string tag, string message, int? userId = null, bool emailAdmin = false)
        {
            // Declared outside the try so the email step can still use the resolved id if the
            // database write fails.
            int uid = 0;
            try
            {
                // An explicit userId wins, then the active user, then the logged-in user.
                uid = userId ?? staticClassApplication.currentActiveUserId;
                if (uid == 0) uid = staticClassApplication.CurrentLoggedInUser?.Id ?? 0;
                // This return leaves Record entirely, so no row is written and no email is sent.
                if (uid == 0 || string.IsNullOrWhiteSpace(message)) return;

                using (var db = new CustomDbContext())
                {
                    // The tag goes into exename, which is how IsSwitchOff later tells these rows
                    // from real rule breaks.
                    db.RulesBrokens.Add(new RulesBroken
                    {
                        DtTimestamp = DateTime.Now,
                        UserId = uid,
                        RuleBreakMessage = message.Trim(),
                        exename = tag,
                    });
                    db.SaveChanges();
                }

                // Reloads the in-memory list so the Record tab shows the new row. A failure here
                // is ignored so the info log still runs.
                try { UtilityCl.LoadListOfRulesBrokenFromDb(); } catch { }
                staticClassApplication.logger?.Info($"RuleEvent[{tag}] user {uid}: {message}");
            }
            catch (Exception e)
            {
                staticClassApplication.logger?.Warn("RuleEventLog.Record(" + tag + "): " + e.Message);
            }

            // Reached even after a failed save, as long as there was no early return.
            if (emailAdmin)
            {
                try { EmailAdmin(tag, message, uid); }
                catch (Exception e) { staticClassApplication.logger?.Warn("RuleEventLog email: " + e.Message); }
            }
        }

        private static void EmailAdmin(string tag, string message, int uid)
        {
            var users = staticClassApplication.liUsers;
            if (users == null) return;

            var user = users.FirstOrDefault(u => u.Id == uid);
            // Mail goes out only for a known user who has rule-break emails turned on.
            if (user == null || !user.RuleBrokenEmailEnabled) return;

            // The admin is the first user who is not a kid, and this can be the same user as the
            // one who acted.
            var adminEmail = users.FirstOrDefault(u => !u.IsKid)?.Email;
            if (string.IsNullOrWhiteSpace(adminEmail)) return;

            // User-supplied text is HTML-encoded before it goes into the body, and the title comes
            // from Label's fixed strings.
            string who = System.Net.WebUtility.HtmlEncode(user.Name ?? "");
            string email = System.Net.WebUtility.HtmlEncode(user.Email ?? "");
            string pc = System.Net.WebUtility.HtmlEncode(Environment.MachineName);
            string what = System.Net.WebUtility.HtmlEncode(message);
            string when = DateTime.Now.ToString("ddd dd MMM, HH:mm");

            string title = Label(tag);
            string body =
                "<div style='font-family:Segoe UI,Arial,sans-serif;max-width:560px;margin:0 auto;padding:20px;color:#1f2937'>" +
                $"<h2 style='margin:0 0 6px;color:#b45309'>&#128273; {title}</h2>" +
                $"<p style='margin:0 0 14px;color:#6b7280'>{when} &middot; {pc}</p>" +
                "<table style='border-collapse:collapse;width:100%;font-size:14px'>" +
                $"<tr><td style='padding:6px 0;color:#6b7280;width:110px'>User</td><td style='padding:6px 0'>{who} <span style='color:#6b7280'>{email}</span></td></tr>" +
                $"<tr><td style='padding:6px 0;color:#6b7280'>What</td><td style='padding:6px 0'>{what}</td></tr></table>" +
                "<p style='margin:16px 0 0;font-size:13px;color:#6b7280'>If you did not do this yourself, the admin PIN is known to this user. " +
                "Change it in ScreenWarden &rarr; Admin Details.</p></div>";

            // Fire and forget - a dead SMTP must never stall the unlock path.
            Task.Run(() =>
            {
                // Nothing awaits this task, so its errors are caught and logged here.
                try { UtilityCl.SendAlertMail(
                    "🔑 " + title + " — " + user.Email, body, "ScreenWarden <alerts@screenwarden.example>", adminEmail, null); }
                catch (Exception e) { staticClassApplication.logger?.Warn("RuleEventLog SendAlertMail: " + e.Message); }
            });
        }
    }
}
