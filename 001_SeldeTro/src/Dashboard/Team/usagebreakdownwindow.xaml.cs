/*
 * Shows one person's app and website usage in a read-only window and can export the same content
 * as an HTML report rendered to PDF. The constructor sends each usage dictionary through Build,
 * binds the sorted rows and summary text to the two lists, and calls PopulateSummary when a detail
 * model is supplied. The rows, summaries, detail model, person, period and date range are kept in
 * readonly fields, so OnDownloadPdf can rebuild the report from BuildReportHtml without reading
 * the view again. Every duration passes through Dur, and the PDF conversion runs on a worker
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.Utility;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.Team
{
    using CategoryManager = SeldeTro.Utility.CategoryManager;

    /// <summary>
    /// Read-only detail view for the "App / website usage" cards on the Team & Productivity
    /// page. Other controls already show the totals; this one answers "what exactly is that
    /// number made of?" so it can be checked against the machine.
    ///
    /// Shown per list:
    ///   - Time, and % of that LIST (not of the whole day).
    ///   - Category, and for websites the category name their policy resolved to.
    ///   - A reconciliation line comparing the PC's own active time with the classified
    ///     total, so time counted twice or left unassigned is visible, not hidden.
    /// </summary>
    public partial class UsageBreakdownWindow : Window
    {
        // Captured at construction so the export doesn't depend on the view still being the
        // selected month when the button is pressed.
        private readonly string _fromDate;   // yyyy-MM-dd
        /// <summary>
        /// Uses the same yyyy-MM-dd form as _fromDate. If either date is empty or won't parse,
        /// RangeForName and RangeForBody fall back to _period.
        /// </summary>
        private readonly string _toDate;
        private readonly string _person;
        private readonly string _period;

        /// <summary>
        /// Holds the rows already sorted by Build. The PDF tables reuse these same rows, so the
        /// export shows the order, times and percentages that the window shows.
        /// </summary>
        private readonly List<BreakdownRow> _appRows;
        private readonly List<BreakdownRow> _siteRows;
        /// <summary>
        /// Filled once, through Build's out parameter. Both the list header and the PDF card read
        /// it.
        /// </summary>
        private readonly string _appsSummary;
        private readonly string _sitesSummary;
        /// <summary>
        /// Null means the window never fills the summary band, and the PDF leaves out the
        /// productivity card and the daily bars.
        /// </summary>
        private readonly PersonDetailModel? _detail;

        public UsageBreakdownWindow(string personName, string period,
            Dictionary<string, long> apps, Dictionary<string, long> sites,
            PersonDetailModel? detail = null, string? statusText = null,
            Brush? statusBrush = null, string fromDate = "", string toDate = "")
        {
            // Must run first, because every line after it writes to named XAML elements.
            InitializeComponent();

            // Null is turned into an empty string. PrettyDate then fails to parse it, and the
            // range falls back to the period text.
            _fromDate = fromDate ?? "";
            _toDate = toDate ?? "";
            HeaderText.Text = string.IsNullOrWhiteSpace(personName) ? "Activity breakdown" : personName;
            SubHeaderText.Text = (string.IsNullOrWhiteSpace(period) ? "" : period + " · ")
                + "The band below is what their PC reported. The lists are re-classified here, over the "
                + "listed items only — so the two sets of figures answer different questions and won't "
                + "tally. Apps and websites are listed separately because a browser's time and the "
                + "website time inside it overlap.";

            // Build's out argument writes straight into the readonly field, which a constructor is
            // allowed to do.
            AppsList.ItemsSource = _appRows = Build(apps, isSite: false, out _appsSummary);
            AppsSummary.Text = _appsSummary;
            SitesList.ItemsSource = _siteRows = Build(sites, isSite: true, out _sitesSummary);
            SitesSummary.Text = _sitesSummary;

            // Uses the same fallback as the header, so the file name and the report title match
            // what the window shows.
            _person = string.IsNullOrWhiteSpace(personName) ? "Activity breakdown" : personName;
            _period = period ?? "";
            _detail = detail;

            // Without a detail model, this code neither fills the summary panel nor makes it
            // visible.
            if (detail != null) PopulateSummary(detail, statusText, statusBrush);
        }

        /// <summary>A one-person PDF, laid out like the agent's activity report.</summary>
        private async void OnDownloadPdf(object sender, RoutedEventArgs e)
        {
            // The default name joins the person and the range, then SafeFileName replaces spaces
            // and invalid characters with underscores.
            var dlg = new Microsoft.Win32.SaveFileDialog
            {
                Filter = "PDF document (*.pdf)|*.pdf",
                FileName = SafeFileName("TelriLor_Activity_" + _person + "_" + RangeForName()) + ".pdf"
            };
            // ShowDialog returns a nullable bool. Cancelling gives false or null, and both leave
            // the method before anything changes.
            if (dlg.ShowDialog() != true) return;
            string path = dlg.FileName;
            // The button stays disabled for the whole export, so a second export can't start while
            // the first is running. The finally block always re-enables it and restores its label.
            Button? btn = DownloadPdfButton;
            if (btn != null) { btn.IsEnabled = false; btn.Content = "Creating PDF…"; }
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                // The HTML is built on the UI thread because it reads instance fields. Only the
                // PDF conversion is moved onto Task.Run.
                string html = BuildReportHtml();
                string result = await System.Threading.Tasks.Task.Run(() => TeamReportExporter.ToPdf(html, path, null));
                // Clears the wait cursor before any message box appears, so the user doesn't see a
                // busy cursor while reading the result.
                Mouse.OverrideCursor = null;
                // Success requires both a non-empty returned path and a file that exists at that
                // path. Anything else counts as a failure and is reported with the exporter's
                // LastError text.
                if (!string.IsNullOrEmpty(result) && File.Exists(result))
                {
                    if (MessageBox.Show(this, "PDF saved to:\n" + result + "\n\nOpen it now?",
                            "Report saved", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        // Opens the PDF with its shell association. A failure is ignored because
                        // the file has already been saved.
                        try { Process.Start(new ProcessStartInfo(result) { UseShellExecute = true }); } catch { }
                    }
                }
                else
                {
                    // The exporter's static LastError text is added to the message only when it
                    // isn't empty.
                    string why = string.IsNullOrEmpty(TeamReportExporter.LastError) ? "" : "\n\n" + TeamReportExporter.LastError;
                    MessageBox.Show(this, "Couldn't create the PDF." + why, "Export failed",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the log, while the user sees only its message.
                staticClassApplication.logger?.Error($"Breakdown PDF: {ex}");
                MessageBox.Show(this, "Couldn't create the PDF.\n\n" + ex.Message,
                    "Export failed", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // Runs on every path, including success, where the cursor was already cleared.
                // This guarantees the override never outlives the export.
                Mouse.OverrideCursor = null;
                if (btn != null) { btn.IsEnabled = true; btn.Content = "⬇  Download PDF"; }
            }
        }

        /// <summary>Short name for the saved file.</summary>
        private string RangeForName()
        {
            // Uses a compact format with no spaces, for file names. Identical from and to dates
            // give a single date; otherwise the two are joined with "_to_".
            string from = PrettyDate(_fromDate, "ddMMMyyyy");
            string to = PrettyDate(_toDate, "ddMMMyyyy");
            if (from.Length > 0 && to.Length > 0)
                return from == to ? from : (from + "_to_" + to);
            return _period;
        }

        /// <summary>The range written into the report body.</summary>
        private string RangeForBody()
        {
            // Same rules as RangeForName, but with a readable format and an arrow between the two
            // dates.
            string from = PrettyDate(_fromDate, "d MMM yyyy");
            string to = PrettyDate(_toDate, "d MMM yyyy");
            if (from.Length > 0 && to.Length > 0)
                return from == to ? from : (from + " → " + to);
            return _period; // fall back to whatever the view passed
        }

        /// <summary>
        /// Accepts only an exact yyyy-MM-dd date under the invariant culture. The output uses
        /// ToString without a provider, so month names follow the current culture. On failure it
        /// returns an empty string, which callers check through Length.
        /// </summary>
        private static string PrettyDate(string ymd, string fmt)
        {
            return DateTime.TryParseExact(ymd, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out var d) ? d.ToString(fmt) : "";
        }

        /// <summary>The logo as a data URI so the HTML never has to be resolved against
        /// some base directory.</summary>
        private static string? _logoUri;
        /// <summary>
        /// The first call encodes the logo resource as a PNG and stores it in the static _logoUri.
        /// Later calls return that cached value. If encoding fails, the empty string is cached, so
        /// it is never retried and the header leaves out the img tag.
        /// </summary>
        private static string LogoDataUri()
        {
            if (_logoUri != null) return _logoUri;
            try
            {
                using var bmp = SeldeTro.Properties.Resources.ProtectLogo1;
                using var ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                _logoUri = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
            }
            catch { _logoUri = ""; }
            return _logoUri;
        }

        private static string SafeFileName(string s)
        {
            // Each character that is invalid in a file name becomes an underscore, and spaces are
            // then replaced as well, so the result has no spaces.
            foreach (char c in Path.GetInvalidFileNameChars()) s = s.Replace(c, '_');
            return s.Replace(' ', '_');
        }

        /// <summary>
        /// All caller-supplied text passes through this before it goes into the HTML. Null becomes
        /// an empty string.
        /// </summary>
        private static string H(string? s) => WebUtility.HtmlEncode(s ?? "");

        /// <summary>
        /// Gives the same colours as ClassBrush, but as hex for the HTML. Every category other than
        /// Productive and Unproductive gets grey.
        /// </summary>
        private static string ClassHex(ItemCategory c) => c == ItemCategory.Unproductive ? "#DC2626"
            : c == ItemCategory.Productive ? "#16A34A" : "#94A3B8";

        /// <summary>
        /// Composes a branded one-person report laid out the way the agent's "Activity report"
        /// HTML is: logo header, the productive/unproductive/neutral/multimedia split bar with
        /// the percentage, Active/Idle/Distractions, the daily volume, and the app + website
        /// mix with its own percentages. It is then printed by <see cref="TeamReportExporter.ToPdf"/>.
        /// </summary>
        private string BuildReportHtml()
        {
            // Every detail value is clamped to zero or more. With no detail model, all of them are
            // zero and the card is skipped.
            var d = _detail;
            long prod = d != null ? Math.Max(0, d.ProductiveSec) : 0;
            long unprod = d != null ? Math.Max(0, d.UnproductiveSec) : 0;
            long neutral = d != null ? Math.Max(0, d.NeutralSec) : 0;
            long mm = d != null ? Math.Max(0, d.MultimediaSec) : 0;
            long active = d != null ? Math.Max(0, d.ActiveSec) : 0;
            long idle = d != null ? Math.Max(0, d.IdleSec) : 0;
            // classified leaves out multimedia, so the headline percentage is productive over
            // productive + unproductive + neutral. The bar, however, divides by classified +
            // multimedia. Example: 3h productive, 1h unproductive and 1h multimedia give 75%
            // productive, with bar segments of 60%, 20%, 0% and 20%.
            long classified = prod + unprod + neutral;
            // Max(1) prevents division by zero. When every value is zero, all four segments get 0%
            // width.
            long barTot = Math.Max(1, classified + mm);
            int productivePct = classified > 0 ? (int)Math.Round(prod * 100.0 / classified) : 0;

            // Each segment's width is its share of barTot, rounded to two decimals.
            double Share(long v) => Math.Round(v * 100.0 / barTot, 2);

            var sb = new StringBuilder();
            // The styles are inlined in the head, so the document needs no external files when it
            // is converted.
            sb.Append("<!doctype html><html><head><meta charset='utf-8'><style>");
            sb.Append("*{box-sizing:border-box}body{font-family:'Segoe UI',Arial,sans-serif;color:#1e293b;margin:0;padding:18px;font-size:12px}");
            sb.Append("h1{font-size:19px;margin:0 0 2px}.sub{color:#64748b;font-size:10px;margin:0 0 14px}");
            sb.Append(".card{border:1px solid #e2e8f0;border-radius:8px;padding:12px 14px;margin:0 0 14px}");
            sb.Append(".vit{display:inline-block;margin-right:26px}.vit b{font-size:15px}.vit span{color:#64748b;font-size:10px;display:block}");
            sb.Append(".bar{height:20px;border-radius:5px;overflow:hidden;background:#f1f5f9;margin:8px 0 4px;display:flex}");
            sb.Append(".seg{height:100%}.lgd span{display:inline-block;margin-right:16px;color:#475569;font-size:10px}");
            sb.Append(".dot{display:inline-block;width:9px;height:9px;border-radius:50%;margin-right:5px;vertical-align:middle}");
            sb.Append("table{width:100%;border-collapse:collapse}td,th{padding:4px 6px;border-bottom:1px solid #eef2f7;text-align:left;font-size:11px}");
            sb.Append("th{color:#64748b;font-weight:600;border-bottom:1px solid #cbd5e1}.r{text-align:right}");
            sb.Append(".cols{display:flex;gap:16px}.col{flex:1}");
            sb.Append(".days{display:flex;align-items:stretch;gap:6px;height:120px;margin-top:8px}");
            sb.Append(".daycol{flex:1;display:flex;flex-direction:column;justify-content:flex-end;align-items:center;height:100%}");
            sb.Append(".track{width:62%;height:100%;display:flex;flex-direction:column;justify-content:flex-end;background:#F8FAFC;border-radius:3px;overflow:hidden}");
            sb.Append(".daybar{width:100%;background:transparent;display:flex;flex-direction:column;justify-content:flex-end}");
            sb.Append(".dl{font-size:8px;color:#94a3b8;margin-top:3px;text-align:center}");
            sb.Append(".hd{display:flex;align-items:center;gap:12px;border-bottom:2px solid #eef2f7;padding-bottom:10px;margin-bottom:14px}");
            sb.Append(".hd img{height:38px;width:38px}.hd .t{flex:1}");
            sb.Append(".ft{margin-top:16px;padding-top:10px;border-top:1px solid #eef2f7;color:#94a3b8;font-size:9px;display:flex;justify-content:space-between}");
            sb.Append(".ft b{color:#475569}");
            sb.Append("</style></head><body>");

            // An empty string means encoding failed, and no img tag is written.
            string logo = LogoDataUri();
            sb.Append("<div class='hd'>");
            if (logo.Length > 0) sb.Append($"<img src='{logo}' alt=''>");
            sb.Append("<div class='t'>");
            sb.Append($"<h1>{H(_person)}</h1>");
            sb.Append($"<div class='sub'>Activity record &middot; {H(RangeForBody())}</div>");
            sb.Append("</div>");
            sb.Append("<div style='text-align:right;color:#94a3b8;font-size:9px'>TelriLor<br>Report created<br>");
            // The creation time is local time, taken when the HTML is built.
            sb.Append("<b style='color:#475569'>").Append(H(DateTime.Now.ToString("dd MMM yyyy, HH:mm"))).Append("</b></div>");
            sb.Append("</div>");
            sb.Append($"<div class='sub' style='margin:-6px 0 14px'>Period: <b>{H(RangeForBody())}</b></div>");

            if (d != null)
            {
                sb.Append("<div class='card'>");
                sb.Append($"<div style='font-size:26px;font-weight:700;color:#16A34A'>{productivePct}% productive</div>");
                sb.Append("<div class='bar'>");
                // FormattableString.Invariant keeps "." as the decimal separator in the CSS
                // widths. Plain interpolation could write a comma under some cultures, and the
                // width would then not parse.
                sb.Append(FormattableString.Invariant($"<div class='seg' style='width:{Share(prod)}%;background:#16A34A'></div>"));
                sb.Append(FormattableString.Invariant($"<div class='seg' style='width:{Share(unprod)}%;background:#DC2626'></div>"));
                sb.Append(FormattableString.Invariant($"<div class='seg' style='width:{Share(neutral)}%;background:#94A3B8'></div>"));
                sb.Append(FormattableString.Invariant($"<div class='seg' style='width:{Share(mm)}%;background:#7C3AED'></div>"));
                sb.Append("</div><div class='lgd'>");
                sb.Append($"<span><span class='dot' style='background:#16A34A'></span>Productive {H(Dur(prod))}</span>");
                sb.Append($"<span><span class='dot' style='background:#DC2626'></span>Unproductive {H(Dur(unprod))}</span>");
                sb.Append($"<span><span class='dot' style='background:#94A3B8'></span>Neutral {H(Dur(neutral))}</span>");
                sb.Append($"<span><span class='dot' style='background:#7C3AED'></span>Multimedia {H(Dur(mm))}</span>");
                sb.Append("</div><div style='margin-top:10px'>");
                sb.Append($"<span class='vit'><b>{H(Dur(active))}</b><span>Active</span></span>");
                sb.Append($"<span class='vit'><b>{H(Dur(idle))}</b><span>Idle</span></span>");
                sb.Append($"<span class='vit'><b>{d.Distractions}</b><span>Distractions</span></span>");
                sb.Append($"<span class='vit'><b>{H(Dur(classified))}</b><span>Classified</span></span>");
                sb.Append("</div>");

                // Daily volume for the window — one bar per day with the productive share
                // shown as green inside it, so a range reports as a trend and not a single
                // set of numbers. Skipped when there are no days.
                var days = d.Days ?? new List<PersonDayBar>();
                if (days.Count > 0)
                {
                    // The tallest day sets the 100% height. Max(1) prevents division by zero when
                    // every day has zero active time.
                    long dayMax = Math.Max(1, days.Max(x => Math.Max(0, x.ActiveSec)));
                    sb.Append("<div style='font-size:10px;color:#64748b;margin-top:12px'>Daily active time (green = productive share)</div>");
                    sb.Append("<div class='days'>");
                    // Days are sorted by DateKey using ordinal string order. The window's own day
                    // list keeps the order it was given.
                    foreach (var day in days.OrderBy(x => x.DateKey, StringComparer.Ordinal))
                    {
                        // The bar height is a percentage of the tallest day. Example: a 4h day
                        // against an 8h maximum gets 50%.
                        double hTot = Math.Round(Math.Max(0, day.ActiveSec) / (double)dayMax * 100.0, 1);
                        long classifiedHere = Math.Max(0, day.ProductiveSec) + Math.Max(0, day.UnproductiveSec);
                        // Only productive and unproductive time count here; neutral time does not.
                        // Example: 2h productive and 1h unproductive give 66.7% green and 33.3%
                        // red inside the day's bar.
                        double prodPct = classifiedHere > 0 ? Math.Round(day.ProductiveSec * 100.0 / classifiedHere, 1) : 0;
                        double unprodPct = classifiedHere > 0 ? Math.Round(100.0 - prodPct, 1) : 0;
                        sb.Append("<div class='daycol'><div class='track'>");
                        sb.Append(FormattableString.Invariant($"<div class='daybar' style='height:{hTot}%'>"));
                        // The column is packed toward its end, so the red block sits on top and
                        // the green block, appended after it, sits at the bottom.
                        sb.Append(FormattableString.Invariant($"<div style='width:100%;background:#DC2626;height:{unprodPct}%'></div>"));
                        sb.Append(FormattableString.Invariant($"<div style='width:100%;background:#16A34A;height:{prodPct}%'></div>"));
                        sb.Append("</div></div>");
                        sb.Append($"<div class='dl'>{H(day.DateLabel)}<br>{H(ShortHoursForPdf(day.ActiveSec))}</div>");
                        sb.Append("</div>");
                    }
                    sb.Append("</div>");
                }
                sb.Append("</div>");
            }

            // Apps and websites are placed side by side in two flex columns, each with its own
            // summary and table.
            sb.Append("<div class='cols'>");
            sb.Append("<div class='col'>");
            sb.Append($"<div class='card'><b>Applications</b><div class='sub' style='margin:2px 0 8px'>{H(_appsSummary)}</div>");
            AppendRowsTable(sb, _appRows);
            sb.Append("</div></div>");
            sb.Append("<div class='col'>");
            sb.Append($"<div class='card'><b>Websites</b><div class='sub' style='margin:2px 0 8px'>{H(_sitesSummary)}</div>");
            AppendRowsTable(sb, _siteRows);
            sb.Append("</div></div>");
            sb.Append("</div>");

            // Branding footer — on every generated report, so a printed or forwarded page
            // is still attributable without the logo header scrolled into view.
            sb.Append("<div class='ft'>");
            // The footer is fixed text, written the same way into every report.
            sb.Append("<div><b>TelriLor</b> &middot; focus &amp; activity monitoring</div>");
            sb.Append("<div>vendor.example &middot; support@vendor.example</div>");
            sb.Append("</div>");

            sb.Append("</body></html>");
            return sb.ToString();
        }

        /// <summary>
        /// A null or empty list produces a single placeholder row. Otherwise each row's name,
        /// category, time and percentage are HTML-encoded, and its dot takes the category colour
        /// from ClassHex.
        /// </summary>
        private static void AppendRowsTable(StringBuilder sb, List<BreakdownRow> rows)
        {
            sb.Append("<table><tr><th>Name</th><th>Category</th><th class='r'>Time</th><th class='r'>%</th></tr>");
            if (rows == null || rows.Count == 0)
                sb.Append("<tr><td colspan='4' style='color:#94a3b8'>No activity recorded.</td></tr>");
            else
                foreach (var r in rows)
                {
                    sb.Append("<tr><td><span class='dot' style='background:");
                    sb.Append(ClassHex(r.Klass));
                    sb.Append("'></span>");
                    sb.Append(H(r.Name));
                    sb.Append("</td><td style='color:#94a3b8'>");
                    sb.Append(H(r.Sub));
                    sb.Append("</td><td class='r'>");
                    sb.Append(H(r.TimeStr));
                    sb.Append("</td><td class='r'>");
                    sb.Append(H(r.PctStr));
                    sb.Append("</td></tr>");
                }
            sb.Append("</table>");
        }

        /// <summary>Hours with one optional decimal from an hour up, whole minutes below.</summary>
        private static string ShortHoursForPdf(long sec)
        {
            // From one hour up, shows hours with at most one decimal; 5400 seconds gives "1.5h".
            // Below one hour, minutes are rounded, so 1800 gives "30m" and 3599 gives "60m". The
            // decimal separator follows the current culture.
            double h = Math.Max(0, sec) / 3600.0;
            if (h >= 1.0) return h.ToString("0.#") + "h";
            return Math.Round(Math.Max(0, sec) / 60.0) + "m";
        }

        /// <summary>Populates the at-a-glance "Day summary" panel: the productivity split bar +
        /// percentage, the Active/Idle/Distractions vitals, an optional status pill, and the
        /// daily volume (active time per day, with the productive split inside each bar).</summary>
        private void PopulateSummary(PersonDetailModel d, string? statusText, Brush? statusBrush)
        {
            // Any exception is logged and swallowed. If it happens before the last step,
            // SummaryBlock is never made visible.
            try
            {
                long prod = Math.Max(0, d.ProductiveSec), unprod = Math.Max(0, d.UnproductiveSec);
                long neutral = Math.Max(0, d.NeutralSec), mm = Math.Max(0, d.MultimediaSec);
                long classified = prod + unprod + neutral;
                int productivePct = classified > 0 ? (int)Math.Round(prod * 100.0 / classified) : 0;

                BigPctText.Text = productivePct + "%";
                // Star widths make each of the four columns proportional to its number of seconds,
                // so SplitBar needs at least four column definitions.
                SplitBar.ColumnDefinitions[0].Width = new GridLength(prod, GridUnitType.Star);
                SplitBar.ColumnDefinitions[1].Width = new GridLength(unprod, GridUnitType.Star);
                SplitBar.ColumnDefinitions[2].Width = new GridLength(neutral, GridUnitType.Star);
                SplitBar.ColumnDefinitions[3].Width = new GridLength(mm, GridUnitType.Star);
                // When every value is zero, the neutral column gets one star, so the bar shows
                // grey instead of collapsing to nothing.
                if (classified + mm == 0) SplitBar.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                LegendText.Text = $"🟢 Productive {Dur(prod)}    🔴 Unproductive {Dur(unprod)}    " +
                                  $"⚪ Neutral {Dur(neutral)}    🟣 Multimedia {Dur(mm)}";

                long active = Math.Max(0, d.ActiveSec);
                string recon;
                // No active time gives a generic line. If classified exceeds active, the surplus
                // is reported as over-counted; for example, 7h classified against 6h active
                // reports 1h more. Otherwise any positive remainder is shown as unassigned.
                if (active <= 0)
                    recon = "Reported by their PC, using the Category rules as that PC had them.";
                else if (classified > active)
                    recon = $"Reported by their PC · classified {Dur(classified)} vs {Dur(active)} active — " +
                            $"{Dur(classified - active)} MORE than the active time, so some of it is counted twice.";
                else
                    recon = $"Reported by their PC · classified {Dur(classified)} of {Dur(active)} active" +
                            (active - classified > 0 ? " · " + Dur(active - classified) + " unassigned" : "");
                ReconText.Text = recon;

                VitalActive.Text = Dur(Math.Max(0, d.ActiveSec));
                VitalIdle.Text = Dur(Math.Max(0, d.IdleSec));
                VitalDistraction.Text = Math.Max(0, d.Distractions).ToString();

                // The pill shows only when there is status text. Its colours change only when a
                // brush is also given; without text, the pill is collapsed.
                if (!string.IsNullOrWhiteSpace(statusText))
                {
                    StatusPillText.Text = statusText;
                    if (statusBrush != null)
                    {
                        StatusPillText.Foreground = statusBrush;
                        StatusPill.Background = Tint(statusBrush);
                    }
                }
                else StatusPill.Visibility = Visibility.Collapsed;

                var days = d.Days ?? new List<PersonDayBar>();
                // An empty day list gives 1, which avoids calling Max on an empty sequence.
                long dayMax = days.Count == 0 ? 1 : Math.Max(1, days.Max(x => Math.Max(0, x.ActiveSec)));
                foreach (var day in days)
                {
                    const double TrackPx = 90.0;
                    // The fraction is capped at 1, so no bar can exceed the 90px track.
                    double barTotal = Math.Min(1.0, Math.Max(0, day.ActiveSec) / (double)dayMax) * TrackPx;
                    long classifiedHere = Math.Max(0, day.ProductiveSec) + Math.Max(0, day.UnproductiveSec);
                    // The productive height is scaled within the bar, so prodH and UnprodHeight
                    // add up to barTotal whenever any time is classified. For example, a 90px bar
                    // with 2h productive and 1h unproductive gives 60 and 30.
                    double prodH = classifiedHere > 0 ? barTotal * day.ProductiveSec / classifiedHere : 0;
                    // The heights and label are written back onto the model's own PersonDayBar
                    // objects, and DaysList binds to those objects.
                    day.ProdHeight = Math.Round(prodH, 1);
                    day.UnprodHeight = classifiedHere > 0 ? Math.Round(Math.Max(0, barTotal - prodH), 1) : 0;
                    day.ActiveLabel = ShortHours(day.ActiveSec);
                }
                DaysList.ItemsSource = days;
                // The daily card is hidden when there are no days.
                DaysCard.Visibility = days.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

                SummaryBlock.Visibility = Visibility.Visible;
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"PopulateSummary: {ex}"); }
        }

        /// <summary>
        /// Zero or negative seconds give "0h". Below 9.95 hours one decimal is shown, so 9000
        /// seconds gives "2.5h". From 9.95 up the value is rounded to whole hours, so 36000 gives
        /// "10h" and never "10.0h".
        /// </summary>
        private static string ShortHours(long sec)
        {
            if (sec <= 0) return "0h";
            double h = sec / 3600.0;
            return h >= 9.95 ? $"{Math.Round(h)}h" : $"{h:0.0}h";
        }

        /// <summary>
        /// Keeps the RGB of a solid brush at alpha 28 of 255, as a faint background behind the
        /// status text. The brush is frozen. Any other brush type, or a failure, gives Transparent.
        /// </summary>
        private static Brush Tint(Brush src)
        {
            try
            {
                if (src is SolidColorBrush sb)
                {
                    var c = sb.Color;
                    var b = new SolidColorBrush(Color.FromArgb(28, c.R, c.G, c.B));
                    b.Freeze();
                    return b;
                }
            }
            catch { }
            return Brushes.Transparent;
        }

        /// <summary>
        /// Skips entries with zero or negative seconds or a blank key. It adds each remaining value
        /// to the list total and to one class total, so the percentages are relative to this list
        /// only, not the whole day.
        /// </summary>
        private static List<BreakdownRow> Build(Dictionary<string, long> agg, bool isSite, out string summary)
        {
            var rows = new List<BreakdownRow>();
            long total = 0, prod = 0, unprod = 0, neutral = 0;
            if (agg != null)
                foreach (var kv in agg)
                {
                    if (kv.Value <= 0 || string.IsNullOrWhiteSpace(kv.Key)) continue;
                    // Websites are resolved through their category policy, apps by name.
                    ItemCategory klass = isSite
                        ? CategoryManager.ResolveByCategoryPolicy(kv.Key)
                        : CategoryManager.ResolveAppByName(kv.Key);
                    // A category other than Productive or Unproductive is counted as neutral here.
                    total += kv.Value;
                    if (klass == ItemCategory.Productive) prod += kv.Value;
                    else if (klass == ItemCategory.Unproductive) unprod += kv.Value;
                    else neutral += kv.Value;

                    rows.Add(new BreakdownRow
                    {
                        Name = kv.Key,
                        // The category name the website's policy resolved to — shown so the
                        // admin can see *why* a site got its class, instead of a bare label.
                        // Blank for apps.
                        Sub = isSite ? CategoryManager.GetWebsiteCategoryName(kv.Key) : "",
                        Sec = kv.Value,
                        Klass = klass,
                        Dot = ClassBrush(klass)
                    });
                }

            // Each percentage is rounded on its own, so the column may not add up to 100. Example:
            // three equal items show 33% each, 99% in total.
            long denom = Math.Max(1, total);
            foreach (var r in rows)
            {
                r.TimeStr = Dur(r.Sec);
                r.PctStr = ((int)Math.Round(r.Sec * 100.0 / denom)) + "%";
            }

            // Productive first, then unproductive, then the rest — and longest-first
            // inside each group.
            var ordered = rows
                .OrderBy(r => Order(r.Klass))
                .ThenByDescending(r => r.Sec)
                .ToList();

            // When the total is zero, the summary reads as no activity. Otherwise it gives each
            // class's time and share of the list, then the row count and the list total.
            string what = isSite ? "websites listed" : "apps listed";
            summary = total <= 0
                ? "No activity recorded for this period."
                : $"🟢 Productive {Dur(prod)} ({Pct(prod, total)})    " +
                  $"🔴 Unproductive {Dur(unprod)} ({Pct(unprod, total)})    " +
                  $"⚪ Neutral {Dur(neutral)} ({Pct(neutral, total)})" +
                  $"    —  of the {rows.Count} {what} ({Dur(total)}), classified by this PC's rules.";
            return ordered;
        }

        /// <summary>
        /// Neutral and any other category share rank 2, so they come after Productive and
        /// Unproductive.
        /// </summary>
        private static int Order(ItemCategory c) => c switch
        {
            ItemCategory.Productive => 0,
            ItemCategory.Unproductive => 1,
            _ => 2
        };

        /// <summary>
        /// Returns "0%" when the total is zero or less, instead of dividing by it.
        /// </summary>
        private static string Pct(long part, long total)
            => total <= 0 ? "0%" : ((int)Math.Round(part * 100.0 / total)) + "%";

        /// <summary>
        /// Clamps to the range 0 to int.MaxValue before the cast, because TeamReportBuilder.Dur
        /// takes an int.
        /// </summary>
        private static string Dur(long sec) => SeldeTro.Dashboard.Team.TeamReportBuilder.Dur((int)Math.Min(int.MaxValue, Math.Max(0, sec)));

        /// <summary>
        /// Returns a frozen brush in the same colours as ClassHex. Gray is the fallback if the
        /// conversion throws.
        /// </summary>
        private static Brush ClassBrush(ItemCategory c)
        {
            string hex = c == ItemCategory.Unproductive ? "#DC2626"
                       : c == ItemCategory.Productive ? "#16A34A" : "#94A3B8";
            try { var b = (SolidColorBrush)new BrushConverter().ConvertFromString(hex); b.Freeze(); return b; }
            catch { return Brushes.Gray; }
        }

        private void OnClose(object sender, RoutedEventArgs e) => Close();

        /// <summary>
        /// Holds raw second totals for the period. Everything that reads them here clamps them to
        /// zero or more first.
        /// </summary>
        public sealed class PersonDetailModel
        {
            public long ActiveSec { get; set; }
            public long IdleSec { get; set; }
            public long ProductiveSec { get; set; }
            public long UnproductiveSec { get; set; }
            public long NeutralSec { get; set; }
            public long MultimediaSec { get; set; }
            public int Distractions { get; set; }
            public List<PersonDayBar> Days { get; set; } = new List<PersonDayBar>();
        }

        /// <summary>
        /// ActiveSec, ProductiveSec, UnproductiveSec, DateKey and DateLabel are inputs. ProdHeight,
        /// UnprodHeight and ActiveLabel are filled in by PopulateSummary for the window's bindings.
        /// </summary>
        public sealed class PersonDayBar
        {
            public long ActiveSec { get; set; }
            public long ProductiveSec { get; set; }
            public long UnproductiveSec { get; set; }
            public double ProdHeight { get; set; }
            public double UnprodHeight { get; set; }
            public string DateKey { get; set; } = "";
            public string DateLabel { get; set; } = "";
            public string ActiveLabel { get; set; } = "";
        }
    }
}
