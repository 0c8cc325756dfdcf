/*
 * Builds one self-contained HTML page as a string from a report model in a single pass over a
 * StringBuilder: inline CSS, a header, four summary tiles with percentage bars, an optional
 * embedded chart, the breakdown table, a legend, an explanatory note and a footer. Small private
 * helpers format durations, percentages, category pills and the name column header, and escape
 * free text. The model's ShowKind flag switches the whole layout between a combined
 * apps-and-websites view and a single-kind view. Nothing is shared between calls, so the output
 * depends only on the model passed in.
 */
using System;
using System.Globalization;
using System.Text;
using SeldeTro.Utility;

namespace SeldeTro.Dashboard.TimelineAnalysis
{
    /// <summary>
    /// Renders the Detailed Usage Report as a single self-contained HTML page:
    /// white sheet, summary cards, an optional chart and the breakdown table.
    /// </summary>
    public static class DetailedUsageReportHtml
    {
        /// <summary>
        /// Returns the complete markup; callers get a string they can save, show or print, with no
        /// external CSS or images needed.
        /// </summary>
        public static string Build(DetailedUsageReportModel m)
        {
            // A null model is swapped for a fresh default instance, so the page still renders
            // using whatever defaults that model carries.
            m = m ?? new DetailedUsageReportModel();
            // The denominator is clamped to at least 1, so a zero or negative total yields 0%
            // everywhere instead of dividing by zero.
            int denom = Math.Max(1, m.TotalSeconds);
            // Each share is rounded on its own, so the three need not sum to 100: thirds of 3
            // seconds give 33 + 33 + 33 = 99.
            int prodPct = Pct(m.ProductiveSeconds, denom);
            int unprodPct = Pct(m.UnproductiveSeconds, denom);
            int neutPct = Pct(m.NeutralSeconds, denom);

            var h = new StringBuilder();
            h.Append("<!doctype html><html><head><meta charset='utf-8'/>");
            h.Append("<style>");
            // print-color-adjust, plus its webkit-prefixed form, asks the browser to keep
            // background colours when printing or exporting, so tiles, bars and pills keep their
            // fills.
            h.Append("body{margin:0;background:#fff;font-family:'Segoe UI',Arial,sans-serif;color:#0f172a;"
                     + "print-color-adjust:exact;-webkit-print-color-adjust:exact;}");
            h.Append(".page{padding:4px 8px 12px;}");
            h.Append(".header{display:flex;justify-content:space-between;border-top:3px solid #4f46e5;"
                     + "padding:13px 2px 11px;}");
            h.Append(".brand{font-size:11px;font-weight:700;letter-spacing:.16em;text-transform:uppercase;color:#64748b;}");
            h.Append(".title{font-size:23px;font-weight:800;margin-top:4px;color:#1e293b;}");
            h.Append(".meta{font-size:13px;margin-top:6px;color:#475569;}");
            h.Append(".right{text-align:right;color:#64748b;font-size:12px;}");
            h.Append(".tiles{display:flex;gap:12px;margin-top:15px;}");
            h.Append(".tile{flex:1;border:1px solid #e2e8f0;border-radius:10px;padding:11px 14px;}");
            h.Append(".lab{font-size:11px;font-weight:700;text-transform:uppercase;letter-spacing:.08em;}");
            h.Append(".val{font-size:20px;font-weight:800;margin-top:5px;color:#1e293b;}");
            h.Append(".sub{font-size:11px;color:#64748b;margin-top:2px;}");
            h.Append(".bar{height:6px;border-radius:3px;background:#eef2f6;margin-top:9px;overflow:hidden;}");
            // The coloured fill of each bar is an i element whose inline width is the tile's
            // percentage; the bar's overflow:hidden clips any width past 100%.
            h.Append(".bar>i{display:block;height:100%;}");
            h.Append(".sec{font-size:12px;font-weight:800;color:#334155;margin:20px 0 9px;"
                     + "text-transform:uppercase;letter-spacing:.07em;}");
            h.Append(".chartimg{width:100%;border:1px solid #e2e8f0;border-radius:8px;}");
            h.Append("table{width:100%;border-collapse:collapse;font-size:12px;}");
            h.Append("th{background:#f1f5f9;color:#334155;text-align:left;padding:8px 10px;font-size:11px;"
                     + "font-weight:700;border-bottom:2px solid #cbd5e1;}");
            h.Append("td{padding:7px 10px;border-bottom:1px solid #eef2f6;}");
            h.Append(".pill{display:inline-block;padding:2px 9px;border-radius:10px;font-size:10.5px;font-weight:700;}");
            h.Append(".prod{background:#dcfce7;color:#15803d;}.unprod{background:#fee2e2;color:#991b1b;}"
                     + ".neut{background:#e2e8f0;color:#475569;}");
            h.Append(".kind{display:inline-block;padding:2px 8px;border-radius:8px;font-size:10px;font-weight:700;}"
                     + ".app{background:#dbeafe;color:#1d4ed8;}.web{background:#ffedd5;color:#c2410c;}");
            h.Append(".num{text-align:right;font-variant-numeric:tabular-nums;}");
            h.Append(".legend{display:flex;gap:18px;font-size:11.5px;color:#475569;margin-top:11px;flex-wrap:wrap;}");
            h.Append(".dot{display:inline-block;width:9px;height:9px;border-radius:50%;margin-right:6px;vertical-align:middle;}");
            h.Append(".note{margin-top:16px;border-radius:10px;padding:12px 15px;font-size:11.5px;line-height:1.55;}");
            h.Append(".footer{display:flex;justify-content:space-between;margin-top:18px;border-top:1px solid #e2e8f0;"
                     + "padding-top:10px;color:#64748b;font-size:11px;}");
            h.Append("</style></head><body><div class='page'>");

            // Header
            h.Append("<div class='header'><div>");
            h.Append("<div class='brand'>&#128737; Kaizen Focus</div>");
            h.Append("<div class='title'>Detailed Usage Report</div>");
            // Every free-text model field goes through E before insertion, so a name containing
            // angle brackets or ampersands stays text instead of becoming markup.
            h.Append($"<div class='meta'>{E(m.UserName)} &nbsp;&middot;&nbsp; <b>{E(m.ModeLabel)}</b> "
                     + $"&middot; {E(m.ViewLabel)} &nbsp;&middot;&nbsp; {E(m.RangeLabel)}</div>");
            h.Append("</div><div class='right'>");
            // HMS clamps negative seconds to 0 before handing them to the shared duration
            // formatter.
            h.Append($"<div style='font-size:14px;font-weight:700;color:#334155'>{HMS(m.TotalSeconds)} active</div>");
            h.Append($"<div style='margin-top:8px'>{m.Slots} slots &middot; {E(m.IntervalLabel)}</div>");
            h.Append($"<div style='margin-top:4px'>Generated {E(m.GeneratedLabel)}</div>");
            h.Append("</div></div>");

            // Summary tiles
            h.Append("<div class='tiles'>");
            h.Append($"<div class='tile'><div class='lab' style='color:#4f46e5'>Total active</div>"
                     + $"<div class='val'>{HMS(m.TotalSeconds)}</div><div class='sub'>across {m.Slots} slots</div></div>");
            // The same rounded percentage feeds both the caption and the bar width; with 3600
            // total and 2700 productive seconds, both read 75%.
            h.Append($"<div class='tile'><div class='lab' style='color:#15803d'>Productive</div>"
                     + $"<div class='val'>{HMS(m.ProductiveSeconds)}</div><div class='sub'>{prodPct}% of active</div>"
                     + $"<div class='bar'><i style='width:{prodPct}%;background:#22c55e'></i></div></div>");
            h.Append($"<div class='tile'><div class='lab' style='color:#991b1b'>Unproductive</div>"
                     + $"<div class='val'>{HMS(m.UnproductiveSeconds)}</div><div class='sub'>{unprodPct}% of active</div>"
                     + $"<div class='bar'><i style='width:{unprodPct}%;background:#ef4444'></i></div></div>");
            h.Append($"<div class='tile'><div class='lab' style='color:#475569'>Neutral</div>"
                     + $"<div class='val'>{HMS(m.NeutralSeconds)}</div><div class='sub'>{neutPct}% of active</div>"
                     + $"<div class='bar'><i style='width:{neutPct}%;background:#94a3b8'></i></div></div>");
            h.Append("</div>");

            // Chart, embedded as a base64 image
            if (!string.IsNullOrEmpty(m.ChartBase64))
            {
                h.Append("<div class='sec'>Activity over time</div>");
                h.Append($"<img class='chartimg' src='data:image/png;base64,{m.ChartBase64}'/>");
            }

            // Main breakdown table — single table for apps AND websites (combined view gets a Type tag)
            h.Append("<div class='sec'>Full breakdown" + (m.ShowKind ? " &mdash; apps &amp; websites together" : "") + "</div>");
            // The combined view uses a generic "Name" header, because its rows mix apps and
            // websites. Otherwise the header comes from ModeLabel through NameHeader.
            h.Append("<table><tr><th style='width:34px'>#</th><th>" + (m.ShowKind ? "Name" : E(NameHeader(m.ModeLabel))) + "</th>");
            if (m.ShowKind) h.Append("<th>Type</th>");
            h.Append("<th>Category</th><th class='num'>Time</th><th class='num'>Share</th></tr>");
            // Row numbers start at 1 and follow the order of Items as enumerated.
            int n = 1;
            foreach (var it in m.Items)
            {
                h.Append($"<tr><td>{n++}</td><td>{E(it.Name)}</td>");
                if (m.ShowKind)
                {
                    // Only the exact, case-sensitive value "App" gets the app style. Any other
                    // Kind, including "" or "app", is styled as web, though the text shown is
                    // still the raw Kind.
                    var kc = it.Kind == "App" ? "app" : "web";
                    h.Append($"<td><span class='kind {kc}'>{E(it.Kind)}</span></td>");
                }
                // SharePct is taken from the item as is, not recomputed here. Invariant culture
                // keeps the decimal point a dot whatever the machine locale, e.g. 12.345 prints as
                // "12.3".
                h.Append($"<td>{Pill(it.Category)}</td>"
                         + $"<td class='num'>{HMS(it.Seconds)}</td>"
                         + $"<td class='num'>{it.SharePct.ToString("0.0", CultureInfo.InvariantCulture)}%</td></tr>");
            }
            // The placeholder's colspan matches the column count: #, name, category, time and
            // share make 5, and the Type column makes 6.
            if (m.Items.Count == 0)
                h.Append("<tr><td colspan='" + (m.ShowKind ? "6" : "5") + "' style='text-align:center;color:#94a3b8;padding:18px;'>No activity in this period.</td></tr>");
            h.Append("</table>");

            // Legend
            h.Append("<div class='legend'>");
            if (m.ShowKind)
            {
                h.Append("<span><span class='kind app'>App</span>&nbsp; desktop application</span>");
                h.Append("<span><span class='kind web'>Web</span>&nbsp; website</span>");
            }
            h.Append("<span><span class='dot' style='background:#22c55e'></span>Productive</span>");
            h.Append("<span><span class='dot' style='background:#ef4444'></span>Unproductive</span>");
            h.Append("<span><span class='dot' style='background:#94a3b8'></span>Neutral</span>");
            h.Append("</div>");

            // The note follows ShowKind: the combined view explains why browser apps are left out,
            // and the single-kind view explains how times and shares are measured.
            if (m.ShowKind)
                        h.Append("<div class='note' style='background:#fff7ed;border:1px solid #fed7aa;color:#9a3412'><b>Combined view.</b> "
                     + "Apps and websites are listed together with a <b>Type</b> tag. Browser apps "
                     + "(chrome, edge&hellip;) are left out &mdash; their time is already counted as the "
                     + "individual websites visited, so including both would double-count it.</div>");
            else
                        h.Append("<div class='note' style='background:#f8fafc;border:1px solid #e2e8f0;color:#475569'>"
                     + "<b>How to read this.</b> Times are total <i>active</i> usage in the selected period "
                     + "(idle time excluded). Each entry is classified Productive / Unproductive / Neutral from the "
                     + "global category rules; <b>Share</b> is its portion of total active time.</div>");

            h.Append($"<div class='footer'><span>Kaizen Focus &middot; Detailed Usage Report &middot; "
                     + $"{E(m.UserName)}</span><span>focus-product.example</span></div>");
            h.Append("</div></body></html>");
            return h.ToString();
        }

        /// <summary>
        /// A mode label starting with "App" in any case, such as "Apps", gives "Application".
        /// Anything else, including null or empty, gives "Website / Domain".
        /// </summary>
        private static string NameHeader(string mode)
        {
            if (!string.IsNullOrEmpty(mode) && mode.StartsWith("App", StringComparison.OrdinalIgnoreCase))
                return "Application";
            return "Website / Domain";
        }

        /// <summary>
        /// Math.Round uses its default midpoint-to-even rounding, so 12.5 becomes 12 and 13.5
        /// becomes 14.
        /// </summary>
        private static int Pct(int part, int total) =>
            total > 0 ? (int)Math.Round(100.0 * part / total) : 0;

        // Reuse the app's shared duration formatter.
        private static string HMS(int sec) =>
            UtilityCl.ConvertSecondsToReadableTime(Math.Max(0, sec));

        /// <summary>
        /// Matching is by lowercase prefix, so "Productive" and "PRODUCTION" get the productive
        /// pill and "Unproductive" the unproductive one. Null or any other text, such as
        /// "Distracting", falls through to Neutral.
        /// </summary>
        private static string Pill(string cat)
        {
            var c = (cat ?? "").ToLowerInvariant();
            if (c.StartsWith("prod")) return "<span class='pill prod'>Productive</span>";
            if (c.StartsWith("unprod")) return "<span class='pill unprod'>Unproductive</span>";
            return "<span class='pill neut'>Neutral</span>";
        }

        /// <summary>HTML-escape user/app/domain text so names with &lt; &gt; &amp; don't break the markup.</summary>
        private static string E(string s)
        {
            // Null or empty input gives an empty string. The ampersand is replaced first so
            // entities added by the later replacements are not escaped twice: "a<b" becomes
            // "a&lt;b", whereas replacing it last would give "a&amp;lt;b".
            if (string.IsNullOrEmpty(s)) return "";
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
