using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    // The form's members the Excel-attachment run (frmEODReportSender.EndOfDaySend) and the remote rows (frmEODReportSender.RemoteRows) call and no part holds.
    public partial class frmEODReportSender : Form
    {
        /// <summary>The user's tracked intervals in [start, end] from the store, one record per interval (its end and length).</summary>
        private static List<RawActivityData> LoadRawActivityData(User user, DateTime start, DateTime end)
            => SystemStateAnalytics.LoadActivityTimestampsInRange(user.Id, start, end)
                .Select(i => new RawActivityData { UserId = user.Id, End = i.End, DurationInSeconds = (int)(i.End - i.Start).TotalSeconds }).ToList();

        /// <summary>Keeps another PC's rows of the chosen user for the report run.</summary>
        private void ApplyRemoteReportOutcome(User user, RemoteActivityData.FetchOutcome outcome)
        {
            _remoteReportRows = outcome.Rows;
            _remoteReportSyncId = user.SyncId;
        }

        /// <summary>The day's applications (time used) and websites (visits) from the store as a CSV file Excel opens; "" when the day has none.</summary>
        private Task<string> generateEndOfDayReportAsync(DateTime start, DateTime end)
        {
            var user = _selectedUser ?? throw new InvalidOperationException("No user chosen.");
            return Task.Run(() =>
            {
                DateTime from = start.Date, to = end.Date.AddDays(1);
                var sb = new StringBuilder("Type,Name,Value\r\n");
                using (var db = new CustomDbContext())
                {
                    foreach (var g in db.AppTitleUsages.Where(a => a.DateandTime >= from && a.DateandTime < to).ToList().GroupBy(a => a.AppTitle))
                        sb.Append($"Application,{Csv(g.Key)},{TimeSpan.FromSeconds(g.Sum(a => ((a.DateandTimeUpdated ?? a.DateandTime) - a.DateandTime).TotalSeconds)):hh\\:mm\\:ss}\r\n");
                    foreach (var g in db.DomainVisitedLists.Where(d => d.UserId == user.Id && d.DateandTime >= from && d.DateandTime < to).ToList().GroupBy(d => d.DomainName))
                        sb.Append($"Website,{Csv(g.Key)},{g.Count()}\r\n");
                }
                if (sb.Length == "Type,Name,Value\r\n".Length) return "";
                string path = Path.Combine(Path.GetTempPath(), $"EOD_{user.Name}_{start:yyyyMMdd}.csv");
                File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
                return path;
            });
        }

        private static string Csv(string v) => "\"" + (v ?? "").Replace("\"", "\"\"") + "\"";

        /// <summary>One mail with the day files attached to the ticked receivers.</summary>
        private async Task SendEmailWithEODExcelAttachment(List<string> attachments)
        {
            var user = _selectedUser ?? throw new InvalidOperationException("No user chosen.");
            string receivers = GetReceivers();
            if (receivers.Length == 0) throw new InvalidOperationException("No recipient address set.");
            string status = await Task.Run(() => SendEmail(Config.Read("mailserver"), Config.Read("username"), Config.Read("password"), Config.Read("domain"),
                Config.Read("sslenable"), Config.Read("port"), receivers, $"End of Day Reports - {user.Name}", $"<p>The end-of-day reports of {user.Name} are attached.</p>", null, attachments));
            if (!string.IsNullOrEmpty(status)) throw new InvalidOperationException(status);
            UpdateStatus("Report sent to " + receivers);
        }
    }
}
