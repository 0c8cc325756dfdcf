using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SautinSoft;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    // The form's members its parts call and none of them holds: the send button's run, the
    // day-by-day/weekly sends, the sent-date calendar, the report HTML and the designer's handlers.
    public partial class frmEODReportSender : Form
    {
        /// <summary>Report files of one run (PDF summary, Excel/CSV rows) and the activity summary.</summary>
        private sealed partial class PcActivityAssets
        {
            public string Summary { get; set; } = string.Empty;
            public string Base64Image { get; set; } = string.Empty;
        }

        /// <summary>Set by the headless callers (BuildAndSaveReport): the form closes once the send is done.</summary>
        private bool shouldClose;

        /// <summary>Sends the selected report type for the calendar's selection (email, or PDF when "Create PDF" is chosen).</summary>
        private async void btnSend_Click(object sender, EventArgs e)
        {
            if (_isSending) return;
            SetBusyState(true);
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                await SendSelectedReportsAsync(monthCalendar1.SelectionStart.Date, monthCalendar1.SelectionEnd.Date);
            }
            finally
            {
                SetBusyState(false);
                if (shouldClose) Close();
            }
        }

        private void rbDayByDay_CheckedChanged(object sender, EventArgs e) => ApplyCalendarColors();
        private void rbMonthlySnapshot_CheckedChanged(object sender, EventArgs e) => ApplyCalendarColors();
        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e) => UpdateStatus($"{e.Start:dd MMM yyyy} - {e.End:dd MMM yyyy}");

        /// <summary>Entering the recipients box refreshes the addresses shown for the chosen user.</summary>
        private void grpRecipients_Enter(object sender, EventArgs e)
        {
            lblParentEmail.Text = _parentEmail;
            lblKidEmail.Text = _kidEmail;
        }

        /// <summary>The calendar panel takes the focus on a click so the calendar's keys work.</summary>
        private void panelCalendar_MouseDown(object sender, MouseEventArgs e) => monthCalendar1.Focus();

        /// <summary>The status line; errors in red.</summary>
        private void UpdateStatus(string msg, bool isError)
        {
            UpdateStatus(msg);
            lblStatus.ForeColor = isError ? Color.Firebrick : PolishTextSecondary;
        }

        /// <summary>Send is offered only when a user is chosen and a PDF or at least one receiver is set.</summary>
        private void ValidateFormState() => btnSend.Enabled = !_isSending && _selectedUser != null && (rbCreatePdf.Checked || GetReceivers().Length > 0);

        private static void StyleEmailLabel(Label label) => label.ForeColor = PolishTextSecondary;

        private void ApplyPolishDarkTheme()
        {
            BackColor = PolishBgPage;
            ForeColor = PolishTextPrimary;
            btnSend.BackColor = PolishBrandPrimary;
            btnSend.ForeColor = PolishCard;
            btnCancel.BackColor = PolishCancelBg;
            btnCancel.ForeColor = PolishCard;
        }

        /// <summary>Loads the users from the store into the list and picks the first one.</summary>
        private void GetAllUsers()
        {
            UtilityCl.LoadListOfUsersFromDb();
            cmbUsers.DisplayMember = "Text";
            cmbUsers.SelectedIndexChanged += (s, e) =>
            {
                if (cmbUsers.SelectedItem == null) return;
                _selectedUser = (User)cmbUsers.SelectedItem.GetType().GetProperty("Value").GetValue(cmbUsers.SelectedItem);
                // A kid without ParentaleEmail is sent to the parent (the first non-kid user), as the pause request does.
                string parentEmail = _selectedUser.IsKid ? staticClassApplication.liUsers?.FirstOrDefault(u => !u.IsKid)?.Email : _selectedUser.Email;
                _parentEmail = string.IsNullOrWhiteSpace(_selectedUser.ParentaleEmail) ? parentEmail ?? "" : _selectedUser.ParentaleEmail;
                _kidEmail = _selectedUser.PersonnelleEmail ?? "";
                lblUserEmail.Text = _parentEmail;
                LoadSentDates();
                ApplyCalendarColors();
            };
            _ = LoadUsersForCombo();
            if (cmbUsers.Items.Count > 0) cmbUsers.SelectedIndex = 0;
        }

        /// <summary>Days whose report mail went out (the store's send records).</summary>
        private void LoadSentDates()
        {
            using var db = new CustomDbContext();
            _sentDates = new HashSet<DateTime>(db.EmailSendRecords.Where(r => r.IsSent).Select(r => r.DtTimestamp).ToList().Select(d => d.Date));
        }

        /// <summary>Bolds the days already sent.</summary>
        private void ApplyCalendarColors()
        {
            monthCalendar1.BoldedDates = (_sentDates ?? new HashSet<DateTime>()).ToArray();
        }

        private void UpdateEmailStatusLabels()
        {
            var today = DateTime.Today;
            lblDailyEmailStatus.Text = _sentDates != null && _sentDates.Contains(today.AddDays(-1)) ? "Daily: sent" : "Daily: not sent";
        }

        private static List<(DateTime, DateTime)> GetMonthRanges(DateTime start, DateTime end)
        {
            var ranges = new List<(DateTime, DateTime)>();
            for (var m = new DateTime(start.Year, start.Month, 1); m <= end.Date; m = m.AddMonths(1))
                ranges.Add((m < start.Date ? start.Date : m, m.AddMonths(1).AddDays(-1) > end.Date ? end.Date : m.AddMonths(1).AddDays(-1)));
            return ranges;
        }

        /// <summary>Receivers ticked in the recipients box, ';'-separated.</summary>
        private string GetReceivers()
        {
            var to = new List<string>();
            if (chkSendToParent.Checked && !string.IsNullOrWhiteSpace(_parentEmail)) to.Add(_parentEmail);
            if (chkSendToKid.Checked && !string.IsNullOrWhiteSpace(_kidEmail)) to.Add(_kidEmail);
            return string.Join(";", to.Distinct(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>One report over [from, to]: mailed to the ticked receivers, or written as PDF when "Create PDF" is chosen; the send is recorded.</summary>
        private async Task SendOneReportAsync(DateTime from, DateTime to, string title, CancellationToken token)
        {
            var user = _selectedUser ?? throw new InvalidOperationException("No user chosen.");
            token.ThrowIfCancellationRequested();
            if (rbCreatePdf.Checked)
            {
                PrepareForUser(user);
                UpdateStatus("PDF written: " + await RunPdfReportAsync(from, to, title));
                return;
            }
            string receivers = GetReceivers();
            if (receivers.Length == 0) throw new InvalidOperationException("No recipient address set.");
            string html = await CapturePcActivityEmailHtmlAsync(user, from, to);
            string status = await Task.Run(() => SendEmail(Config.Read("mailserver"), Config.Read("username"), Config.Read("password"), Config.Read("domain"),
                Config.Read("sslenable"), Config.Read("port"), receivers, $"{title} - {user.Name} - {from:dd MMM yyyy}" + (to.Date > from.Date ? $" to {to:dd MMM yyyy}" : ""), html, null, null), token);
            if (!string.IsNullOrEmpty(status)) throw new InvalidOperationException(status);
            using var db = new CustomDbContext();
            db.EmailSendRecords.Add(new EmailSendRecord { IsSent = true, IsWeeklySent = title.StartsWith("Weekly"), IsMonthlySent = title.StartsWith("Monthly"), Month = from.Month, MonthYear = from.Year, DtTimestamp = from.Date });
            db.SaveChanges();
            UpdateStatus("Report sent to " + receivers);
        }

        private async Task SendDayByDayReportsAsync(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            progressBar1.Maximum = Math.Max(1, (endDate.Date - startDate.Date).Days + 1);
            progressBar1.Value = 0;
            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
            {
                await SendOneReportAsync(day, day, "End of Day Report", token);
                progressBar1.Value = Math.Min(progressBar1.Maximum, progressBar1.Value + 1);
            }
        }

        private Task SendWeeklySnapshotAsync(DateTime startDate, DateTime endDate, CancellationToken token)
            => SendOneReportAsync(startDate, endDate, "Weekly Snapshot", token);

        private Task<string> CaptureUsageSummaryChartAsync(User user, DateTime startDate, DateTime endDate) => Task.FromResult(string.Empty);
        private Task<string> CaptureActivityTimelineChartAsync(User user, DateTime startDate, DateTime endDate) => GeneratePcActivityWithFreshCaptureAsync(user, startDate, endDate);
        private async Task<string> GenerateActivityTimelineChart(User user, DateTime startDate, DateTime endDate)
            => (await BuildPcActivityAssetsAsync(user, startDate, endDate)).Base64Image;

        private static int ChoosePcActivityBucketMinutes(DateTime start, DateTime end)
            => (end - start).TotalDays <= 1 ? 5 : (end - start).TotalDays <= 7 ? 30 : 60;

        private string BuildPcActivityHtmlReport(User user, DateTime startDate, DateTime endDate, PcActivityAssets assets, string outputFolder)
            => BuildPcActivityHtmlReport(user, startDate, endDate, assets, string.Empty, assets.Base64Image, outputFolder);

        /// <summary>
        /// The report page from the store's rows of [startDate, endDate]: applications by time
        /// used, websites visited, rules broken, the PC activity summary and charts. Written to
        /// outputFolder as well when one is given.
        /// </summary>
        private string BuildPcActivityHtmlReport(User user, DateTime startDate, DateTime endDate, PcActivityAssets assets, string usageChartBase64, string timelineChartBase64, string outputFolder)
        {
            DateTime from = startDate.Date, to = endDate.Date.AddDays(1);
            List<(string App, double Sec)> apps; List<(string Domain, int Visits)> sites; List<(string App, DateTime At)> rules;
            using (var db = new CustomDbContext())
            {
                apps = db.AppTitleUsages.Where(a => a.DateandTime >= from && a.DateandTime < to).ToList()
                    .GroupBy(a => a.AppTitle).Select(g => (g.Key, g.Sum(a => ((a.DateandTimeUpdated ?? a.DateandTime) - a.DateandTime).TotalSeconds)))
                    .OrderByDescending(a => a.Item2).ToList();
                sites = db.DomainVisitedLists.Where(d => d.UserId == user.Id && d.DateandTime >= from && d.DateandTime < to).ToList()
                    .GroupBy(d => d.DomainName).Select(g => (g.Key, g.Count())).OrderByDescending(d => d.Item2).ToList();
                rules = db.RulesBrokens.Where(r => r.UserId == user.Id && r.DtTimestamp >= from && r.DtTimestamp < to).ToList()
                    .Select(r => (r.exename, r.DtTimestamp)).ToList();
            }
            string E(string s) => WebUtility.HtmlEncode(s ?? "");
            var sb = new StringBuilder();
            sb.Append("<html><body style=\"font-family:Segoe UI,Arial\">");
            sb.Append($"<h2>Activity Report - {E(user.Name)}</h2><p>{startDate:dd MMM yyyy}" + (endDate.Date > startDate.Date ? $" - {endDate:dd MMM yyyy}" : "") + "</p>");
            sb.Append($"<p>Total active time: {TimeSpan.FromSeconds(apps.Sum(a => a.Sec)):hh\\:mm\\:ss}</p>");
            if (!string.IsNullOrEmpty(assets?.Summary)) sb.Append($"<p>{E(assets.Summary)}</p>");
            if (!string.IsNullOrEmpty(usageChartBase64)) sb.Append($"<img src=\"data:image/png;base64,{usageChartBase64}\"/>");
            if (!string.IsNullOrEmpty(timelineChartBase64)) sb.Append($"<img src=\"data:image/png;base64,{timelineChartBase64}\"/>");
            sb.Append("<h3>Applications</h3><table border=\"1\" cellpadding=\"4\"><tr><th>Application</th><th>Time</th></tr>");
            foreach (var a in apps) sb.Append($"<tr><td>{E(a.App)}</td><td>{TimeSpan.FromSeconds(a.Sec):hh\\:mm\\:ss}</td></tr>");
            sb.Append("</table><h3>Websites</h3><table border=\"1\" cellpadding=\"4\"><tr><th>Website</th><th>Visits</th></tr>");
            foreach (var s in sites) sb.Append($"<tr><td>{E(s.Domain)}</td><td>{s.Visits}</td></tr>");
            sb.Append("</table><h3>Rules broken</h3><table border=\"1\" cellpadding=\"4\"><tr><th>Application</th><th>Time</th></tr>");
            foreach (var r in rules) sb.Append($"<tr><td>{E(r.App)}</td><td>{r.At:dd MMM HH:mm}</td></tr>");
            sb.Append("</table></body></html>");
            string html = sb.ToString();
            if (!string.IsNullOrEmpty(outputFolder))
            {
                Directory.CreateDirectory(outputFolder);
                File.WriteAllText(Path.Combine(outputFolder, $"EOD_{user.Name}_{startDate:yyyyMMdd}.html"), html);
            }
            return html;
        }
    }

    /// <summary>Static error log of the report forms (NLog).</summary>
    public static class StaticClassNLogHelper
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        public static void LogError(Exception ex) => Log.Error(ex);
    }

    public class FormClosingException : Exception { public FormClosingException(string message, Exception inner) : base(message, inner) { } }
    public class BuildAndSaveReportException : Exception { public BuildAndSaveReportException(string message, Exception inner) : base(message, inner) { } }
    public class ShowSavedReportWindowException : Exception { public ShowSavedReportWindowException(string message, Exception inner) : base(message, inner) { } }
}

namespace SeldeTro
{
    /// <summary>Name of the Windows account running the program, read once before the report form loads its users.</summary>
    public static class UsernameHelper
    {
        public static string CurrentUserName { get; private set; } = string.Empty;
        public static void Initialize() => CurrentUserName = Environment.UserName;
    }

    /// <summary>One chart's input: its bucket size in minutes and its buckets.</summary>
    public class chartInfo
    {
        public int sbinning_time_interval;
        public object out_data;
    }

    public class ActivityChartRenderer
    {
        /// <summary>Draws the PC-state and tracking buckets on the chart and returns its PNG image as base64.</summary>
        public string RenderPngBase64(chartInfo pcState, chartInfo tracking, System.Windows.Forms.DataVisualization.Charting.Chart chart)
        {
            chart.Series.Clear();
            var on = new System.Windows.Forms.DataVisualization.Charting.Series("PC on");
            var active = new System.Windows.Forms.DataVisualization.Charting.Series("Active");
            foreach (var b in pcState.out_data as IEnumerable<PcStateBucket> ?? Enumerable.Empty<PcStateBucket>())
                on.Points.AddXY(b.WindowStart.ToOADate(), b.PcState == PcState.On ? 1 : 0);
            foreach (var b in tracking.out_data as IEnumerable<TrackingBucket> ?? Enumerable.Empty<TrackingBucket>())
                active.Points.AddXY(b.WindowStart.ToOADate(), b.TrackingWasActive ? 1 : 0);
            chart.Series.Add(on);
            chart.Series.Add(active);
            using var ms = new MemoryStream();
            using var bmp = new System.Drawing.Bitmap(Math.Max(1, chart.Width), Math.Max(1, chart.Height));
            chart.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height));
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
