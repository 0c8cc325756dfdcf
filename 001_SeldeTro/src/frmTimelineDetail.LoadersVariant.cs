/*
 * Loads activity records from the database, keeps those inside a start/end window, sums their
 * durations per identifier in one-minute slots and draws each sum as a bar on chartTimeline. Every
 * chart loader follows the same path: it builds RawActivityData rows, passes them to
 * ProcessTimelineData, and hands the slots to UpdateTimelineChart, which rebuilds the single
 * "ActivitySeries". The window comes from the shared _startDateTime field and the dtpEndTime
 * picker, both converted to UTC. _isApplicationMode, set in LoadApplicationData, decides the bar
 * styling. DetailedUsage reuses the slotting to build category and item totals for a report, and
 * errors everywhere end in a message box instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.TimelineAnalysis;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        /// <summary>
        /// With no cached rows, reads the domain-visit table and the per-day usage detail table and
        /// appends one to the other. With cached rows, only the window filter and sort are applied,
        /// though a context is still opened. Calling it with no arguments resolves to this overload
        /// rather than the one taking a context.
        /// </summary>
        private void LoadApplicationTimelineData(IEnumerable<RawActivityData> cached = null)
        {
            try
            {
                using (var dbRead = new CustomDbContext())
                {
                    // The window is half-open: a record exactly at the start is kept, one exactly
                    // at the end is dropped. The filter and sort run in memory after AsEnumerable,
                    // over every row read from both tables.
                    List<RawActivityData> rawData = cached == null
                        ? dbRead.DomainVisitedLists
                            .Select(x => new RawActivityData
                            {
                                Identifier = x.DomainName,
                                StartTime = x.VisitedAt,
                                DurationSeconds = x.DurationInSec,
                            })
                            .AsEnumerable()
                            .Concat(dbRead.AppUserCurrentUsageDayWiseFullDetailss
                                .Select(x => new RawActivityData
                                {
                                    Identifier = x.DomainName,
                                    StartTime = x.VisitedAt,
                                    DurationSeconds = x.DurationInSec,
                                })
                                .AsEnumerable())
                            .Where(x => x.StartTime >= _startDateTime.ToUniversalTime() && x.StartTime < dtpEndTime.Value.ToUniversalTime())
                            .OrderBy(x => x.StartTime)
                            .ToList()
                        : cached
                            .Where(x => x.StartTime >= _startDateTime.ToUniversalTime() && x.StartTime < dtpEndTime.Value.ToUniversalTime())
                            .OrderBy(x => x.StartTime)
                            .ToList();

                    var processedData = ProcessTimelineData(rawData);
                    UpdateTimelineChart(processedData);
                    UpdateChartAppearanceForApplicationMode();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error loading application timeline data: {ex.Message}",
                               "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// _isApplicationMode is false in combined view, because LoadApplicationData sets it to the
        /// negation of _isCombinedMode. Application mode gets 10-pixel bars, a label on every X
        /// interval, a flat 2D area and a "Minutes" Y title that matches the minute values
        /// UpdateTimelineChart plots. The other branch changes only the width to 30 pixels and
        /// leaves the interval, 3D and title settings as they were.
        /// </summary>
        private void UpdateChartAppearanceForApplicationMode()
        {
            // For application mode (either single or combined), set specialized properties
            if (_isApplicationMode)
            {
                chartTimeline.Series["ActivitySeries"]["PixelPointWidth"] = "10";

                chartTimeline.ChartAreas["TimelineArea"].AxisX.LabelStyle.Interval = 1;

                // Remove 3D effect for cleaner bar appearance
                chartTimeline.ChartAreas["TimelineArea"].Area3DStyle.Enable3D = false;

                // Make the Y-axis clearer for time duration
                chartTimeline.ChartAreas["TimelineArea"].AxisY.Title = "Minutes";
            }
            else
            {
                // For regular mode, use the original styling
                chartTimeline.Series["ActivitySeries"]["PixelPointWidth"] = "30";
            }
        }

        /// <summary>
        /// Updates the Timeline Chart with the processed data.
        /// </summary>
        private void UpdateTimelineChart(List<TimeSlotData> data)
        {
            _chrome.ResetChart();

            const string flat = "ActivitySeries";
            // Removes every series except "ActivitySeries" by ordinal name match. After RemoveAt
            // the index steps back, so the series that shifts into the freed position is checked
            // rather than skipped.
            for (var si = 0; si < chartTimeline.Series.Count; si++)
            {
                if (!string.Equals(chartTimeline.Series[si].Name, flat, StringComparison.Ordinal))
                    chartTimeline.Series.RemoveAt(si--);
            }

            // The lookup expects "ActivitySeries" to exist already, because the loop above never
            // creates it.
            var serie = chartTimeline.Series[flat];
            serie.Points.Clear();
            foreach (var slotData in data)
            {
                foreach (var itemUsage in slotData.Items)
                {
                    // Each item in each slot becomes one point, added slot by slot without an X
                    // value. Its Y value is in minutes, and double division makes 90 seconds plot
                    // as 1.5 rather than 1. A slot with no items adds no point.
                    var dp = new DataPoint { YValues = new[] { (double)itemUsage.TotalSeconds / 60 } };
                    dp.Label = FormatDurationLabel(itemUsage.TotalSeconds);
                    serie.Points.Add(dp);
                }
            }

            _chrome.PinTimelineChart();
            chartTimeline.Invalidate();
        }

        /// <summary>
        /// Reads only the domain-visit table and then copies _chrome.ShowLegend into the legend
        /// checkbox. Any exception, including one thrown while charting, shows the error and charts
        /// GenerateSampleData output instead, and the checkbox is not synced on that path.
        /// </summary>
        private void LoadTimelineData()
        {
            try
            {
                // Connect to your existing database
                using (var context = new CustomDbContext())
                {
                    var rawData = context.DomainVisitedLists
                        .Select(x => new RawActivityData
                        {
                            Identifier = x.DomainName,
                            StartTime = x.VisitedAt,
                            DurationSeconds = x.DurationInSec,
                        }).AsEnumerable().Where(x =>
                        x.StartTime >= _startDateTime.ToUniversalTime() && x.StartTime < dtpEndTime.Value.ToUniversalTime()).OrderBy(x => x.StartTime).ToList();

                    // Process the data for display
                    var processedData = ProcessTimelineData(rawData);

                    // Update chart with processed data
                    UpdateTimelineChart(processedData);
                    chkShowLegend.Checked = _chrome.ShowLegend;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error loading timeline data: {ex.Message}",
                               "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // If database fails, fall back to sample data
                var processedData = ProcessTimelineData(GenerateSampleData());
                UpdateTimelineChart(processedData);
            }
        }

        /// <summary>
        /// Builds 100 random records in three batches that start at _startDateTime, at five minutes
        /// and at ten minutes, holding 50, 30 and 20 records. Each record is offset 0 to 289
        /// seconds into its batch. Durations run 5–29, 5–19 and 5–24 seconds, since Random.Next
        /// excludes its upper bound. A new unseeded Random gives different data on each call, and
        /// with 60-second slots each batch spreads over five or six slots.
        /// </summary>
        private List<RawActivityData> GenerateSampleData()
        {
            var sampleData = new List<RawActivityData>();
            var random = new Random();

            // Generate data samples that will be grouped into 5-minute intervals
            for (int i = 0; i < 50; i++) // Generate enough samples for one 5-minute period
            {
                string identifier;

                // Sample identifiers across three categories
                int categoryIndex = random.Next(3);

                switch (categoryIndex)
                {
                    case 0: // Software application
                        string[] softwareApps = { "chrome.exe", "edge.exe", "WhatsAppDesktop.exe", "word.exe", "excel.exe" };

                        identifier = softwareApps[random.Next(softwareApps.Length)];
                        break;

                    case 1: // Software application
                        string[] softwareAppsNoTitle = { "discord.exe", "spotify.exe", "skype.exe", "notepad.exe", "explorer.exe" };
                        identifier = softwareAppsNoTitle[random.Next(softwareAppsNoTitle.Length)];
                        break;

                    case 2: // Website
                        string[] websites = { "google.com", "youtube.com", "facebook.com", "github.com", "stackoverflow.com" };
                        identifier = websites[random.Next(websites.Length)];
                        break;

                    default:
                        identifier = "unknown.exe";
                        break;
                }

                // An offset below 290 keeps every first-batch record ahead of the second batch at
                // the five-minute mark.
                var startTime = _startDateTime.AddSeconds(random.Next(0, 290)); // Within 5 minutes
                var durationSeconds = random.Next(5, 30);

                sampleData.Add(new RawActivityData
                {
                    Identifier = identifier,
                    StartTime = startTime,
                    DurationSeconds = durationSeconds,
                });
            }

            // Generate second time slot data
            var secondTimeSlotData = new List<RawActivityData>();
            var secondPeriodStart = _startDateTime.AddMinutes(5);
            for (int i = 0; i < 30; i++)
            {
                string identifier;

                int categoryIndex = random.Next(3);

                switch (categoryIndex)
                {
                    case 0: // Software application
                        string[] softwareApps2 = { "chrome.exe", "edge.exe", "WhatsAppDesktop.exe", "word.exe" };

                        identifier = softwareApps2[random.Next(softwareApps2.Length)];
                        break;

                    case 1: // Software application
                        string[] softwareAppsNoTitle2 = { "discord.exe", "spotify.exe", "skype.exe", "cmd.exe", "vscode.exe" };
                        identifier = softwareAppsNoTitle2[random.Next(softwareAppsNoTitle2.Length)];
                        break;

                    case 2: // Website
                        string[] websites = { "google.com", "youtube.com", "twitter.com", "github.com" };
                        identifier = websites[random.Next(websites.Length)];
                        break;

                    default:
                        identifier = "unknown.exe";
                        break;
                }

                secondTimeSlotData.Add(new RawActivityData
                {
                    Identifier = identifier,
                    StartTime = secondPeriodStart.AddSeconds(random.Next(0, 290)),
                    DurationSeconds = random.Next(5, 20),
                });
            }

            // Generate third time slot data
            var thirdTimeSlotData = new List<RawActivityData>();
            var thirdPeriodStart = _startDateTime.AddMinutes(10);
            for (int i = 0; i < 20; i++)
            {
                string identifier;

                int categoryIndex = random.Next(3);

                switch (categoryIndex)
                {
                    case 0: // Software application
                        string[] softwareApps3 = { "excel.exe", "powerpoint.exe", "chrome.exe" };

                        identifier = softwareApps3[random.Next(softwareApps3.Length)];
                        break;

                    case 1: // Software application
                        string[] softwareAppsNoTitle3 = { "explorer.exe", "cmd.exe", "notepad.exe" };
                        identifier = softwareAppsNoTitle3[random.Next(softwareAppsNoTitle3.Length)];
                        break;

                    case 2: // Website
                        string[] websites = { "bbc.co.uk", "office.com", "github.com" };
                        identifier = websites[random.Next(websites.Length)];
                        break;

                    default:
                        identifier = "unknown.exe";
                        break;
                }

                thirdTimeSlotData.Add(new RawActivityData
                {
                    Identifier = identifier,
                    StartTime = thirdPeriodStart.AddSeconds(random.Next(0, 290)),
                    DurationSeconds = random.Next(5, 25),
                });
            }

            // Combine samples from all time periods
            return sampleData.Concat(secondTimeSlotData).Concat(thirdTimeSlotData).ToList();
        }

        /// <summary>
        /// Returns one entry per minute from the earliest slot to the latest, including empty ones.
        /// Example: groups at minutes 100, 100 and 103 give firstSlot 100. The first group builds
        /// slot 0 with both minute-100 items, the second adds nothing, and the third builds empty
        /// slots 1 and 2 and then slot 3, for four entries. Each new slot collects every group with
        /// its minute, so input order does not matter.
        /// </summary>
        private List<TimeSlotData> ProcessTimelineData(List<RawActivityData> rawData)
        {
            const int slotSeconds = 60;

            var slots = new List<TimeSlotData>();
            if (rawData == null || rawData.Count == 0)
                return slots;

            // The key is the minute since the Unix epoch plus the exact identifier: 00:02:30 is
            // 150 s, 150 / 60 = 2.5, floored to slot 2. Identifiers compare case-sensitively, so
            // "Chrome.exe" and "chrome.exe" stay separate. The subtraction ignores DateTime.Kind.
            // The grouping is deferred, so Min, the foreach and each Where regroup rawData.
            var by = rawData.GroupBy(x => new { slot = (long)Math.Floor((x.StartTime - DateTime.UnixEpoch).TotalSeconds / slotSeconds), x.Identifier });
            var firstSlot = by.Min(x => x.Key.slot);
            foreach (var identifier in by)
            {
                // When this offset lies beyond the slots already built, the loop fills every
                // missing slot up to it.
                var idx = (int)(identifier.Key.slot - firstSlot);

                for (int i = slots.Count; i <= idx; i++)
                {
                    var itemUsages = new List<ItemUsageInSlot>();
                    // A dotted identifier that does not end in ".exe" (any case) is a Website:
                    // "github.com" is a Website, while "CHROME.EXE" and "notepad" are Software.
                    // Each item gets a fresh GUID on every call.
                    foreach(var item in by.Where(x => x.Key.slot == firstSlot + i))
                        itemUsages.Add(new ItemUsageInSlot
                        {
                            Id = Guid.NewGuid().ToString(),
                            Name = item.Key.Identifier,
                            TotalSeconds = item.Sum(x => x.DurationSeconds),
                            Category = item.Key.Identifier.Contains('.') && !item.Key.Identifier.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? ItemCategory.Website : ItemCategory.Software
                        });
                    // Hour receives the absolute minute index since the epoch, not an hour of the
                    // day.
                    slots.Add(new TimeSlotData { Hour = (int)(firstSlot + i), Items = itemUsages });
                }
            }

            return slots;
        }

        /// <summary>
        /// A null or empty name stops with a warning before any state changes, even in combined
        /// mode, where the name is otherwise unused. Application mode then loads that process's
        /// running-app records, and combined mode loads the domain and usage-detail tables.
        /// </summary>
        private void LoadApplicationData(string processName)
        {
            try
            {
                if (string.IsNullOrEmpty(processName))
                {
                    MessageBox.Show("No application name provided", "Error",
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                _isApplicationMode = !_isCombinedMode;

                if (_isApplicationMode)
                {
                    Text = $"Timeline Activity ({processName})";
                    if (txtSearch != null)
                    {
                        txtSearch.Text = processName ?? "";
                    }
                }
                else
                {
                    Text = "Timeline Activity (Combined View)";
                    if (txtSearch != null)
                    {
                        txtSearch.Text = "";
                    }
                }

                if (_isApplicationMode)
                {
                    using (var ctx = new CustomDbContext())
                    {
                        // Passing a context selects the running-app overload filtered by name, and
                        // the using block disposes the context afterwards.
                        LoadApplicationTimelineData(ctx, processName);
                    }
                }
                else
                {
                    // With no arguments only the cached-rows overload matches.
                    LoadApplicationTimelineData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error loading application data: {ex.Message}",
                               "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Passing a null context makes the overload create its own context and read stored records
        /// for processName. The chart is redrawn before those rows are returned.
        /// </summary>
        private List<RawActivityData> GenerateSampleDataForProcess(string processName)
        {
            return LoadApplicationTimelineData(context: null, processName: processName);
        }

        /// <summary>
        /// When processName is given the window is skipped, so every stored record of that name is
        /// charted and the slot list spans its whole history minute by minute. On error it returns
        /// an empty list after the message box.
        /// </summary>
        private List<RawActivityData> LoadApplicationTimelineData(CustomDbContext context, string processName = null)
        {
            try
            {
                context ??= new CustomDbContext();

                // The name filter runs in the query. Grouping, window and sort run in memory,
                // where rows sharing ProfileId, Name and Timestamp collapse to the first one.
                // Hours become seconds, so 0.25 becomes 900.
                var rawData = context.Set<NewRunningApp>().Where(x => processName == null || x.Name == processName).AsEnumerable().GroupBy(x => new { x.ProfileId, x.Name, x.Timestamp }).Select(x => x.First()).Select(x => new RawActivityData
                {
                    Identifier = x.Name,
                    StartTime = x.Timestamp,
                    DurationSeconds = x.DurationInHours * 3600,
                    IdleSeconds = x.IdleTimeInSec,
                }).Distinct().Where(x => processName != null || (x.StartTime >= _startDateTime.ToUniversalTime() && x.StartTime < dtpEndTime.Value.ToUniversalTime())).OrderBy(x => x.StartTime).ToList();

                // Process the raw data 
                var processedData = ProcessTimelineData(rawData);
                UpdateTimelineChart(processedData);
                UpdateChartAppearanceForApplicationMode();

                return rawData;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error loading application timeline data: {ex.Message}",
                               "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return [];
            }
        }

        /// <summary>
        /// Uses the dtpStartDate to dtpEndDate window, not the chart loaders' window, and does not
        /// collapse repeated rows. With no data it returns the empty report without touching the
        /// grid. After an exception it returns whatever was filled so far.
        /// </summary>
        public DetailedUsageReportModel DetailedUsage(bool applicationUsageFocus = true)
        {
            var report = new DetailedUsageReportModel();
            try
            {
                var windowFrom = dtpStartDate.Value;
                var windowTo = dtpEndDate.Value;

                using var ctx = new CustomDbContext();

                var analysisSlots = ctx.Set<NewRunningApp>()
                    .Where(x => (x.Timestamp >= windowFrom.ToUniversalTime() && x.Timestamp < windowTo.ToUniversalTime()))
                    .Select(x => new RawActivityData
                    {
                        Identifier = x.Name,
                        StartTime = x.Timestamp,
                        DurationSeconds = x.DurationInHours * 3600,
                        IdleSeconds = x.IdleTimeInSec,
                    }).ToList();
                if (analysisSlots == null || analysisSlots.Count == 0)
                    return report;

                var classBins = ProcessTimelineData(analysisSlots);
                if (classBins.Count == 0)
                    return report;

                // bucketSecs and bucketSample compare names case-insensitively, so names that
                // ProcessTimelineData kept apart by case merge here. bucketSample keeps the first
                // kind and category seen for each name. maxSegment is the grand total of seconds,
                // not a maximum.
                var tally = new Dictionary<ItemCategory, int>();
                var bucketSecs = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                var bucketSample = new Dictionary<string, (string Kind, ItemCategory Cat)>(StringComparer.OrdinalIgnoreCase);
                var maxSegment = 0;
                for (var ri = 0; ri < classBins.Count; ++ri)
                {
                    var cell = classBins[ri];
                    foreach (var seg in cell.Items)
                    {
                        if (seg == null)
                            continue;

                        tally.TryAdd(seg.Category, 0);
                        tally[seg.Category] += seg.TotalSeconds;

                        var label = seg.Name ?? "Unknown";
                        bucketSecs.TryAdd(label, 0);
                        bucketSecs[label] += seg.TotalSeconds;
                        maxSegment += seg.TotalSeconds;
                        if (!bucketSample.ContainsKey(label))
                            bucketSample[label] = (ClassifyActivityKind(seg.Name ?? ""), seg.Category);
                    }
                }

                // Shares are taken against the grand total, largest first: Software at 2700 s and
                // Website at 900 s out of 3600 give 75.0 and 25.0.
                foreach (var kv in tally.OrderByDescending(x => x.Value).ToList())
                {
                    report.CategoryDistribution.Add(new DetailedUsageMetricRow
                    {
                        Name = kv.Key.ToString(),
                        Kind = "Category",
                        Category = kv.Key.ToString(),
                        Seconds = kv.Value,
                        SharePct = maxSegment > 0 ? 100.0 * kv.Value / maxSegment : 0,
                    });
                }

                // The default true keeps every name. Otherwise only names containing the drop-down
                // text, ignoring case, are kept, unless that text is "All".
                var focus = applicationUsageFocus ? "All" : _applicationFilterDropDown.Text;
                var filteredSlots = focus.Equals("All", StringComparison.OrdinalIgnoreCase)
                    ? bucketSecs.Select(kv => new { key = kv.Key, Name = kv.Key, seconds = kv.Value }).ToList()
                    : bucketSecs.Keys.Where(k => k.Contains(focus, StringComparison.OrdinalIgnoreCase)).Select(k => new { key = k, Name = bucketSample[k].Item1, seconds = bucketSecs[k] }).ToList();

                var acc = new Dictionary<string, (string Kind, ItemCategory Cat, int Se)>(StringComparer.OrdinalIgnoreCase);
                foreach (var fslot in filteredSlots)
                {
                    var kind = bucketSample[fslot.key].Kind;
                    var useName = fslot.key;
                    var key =  useName;
                    if (!acc.ContainsKey(key))
                        acc[key] = (kind, bucketSample[fslot.key].Cat, 0);
                    var ag = acc[key];
                    ag.Se += fslot.seconds;
                    acc[key] = ag;
                }

                // The rollup covers only the filtered names, so a filter matching 600 s and 200 s
                // yields 75 and 25 percent regardless of other apps.
                var analyticsRollup = 0;
                foreach (var v in acc.Values)
                    analyticsRollup += v.Se;

                // Only the 200 largest become rows, but their shares use the full filtered rollup,
                // so beyond 200 names the listed shares sum below 100.
                foreach (var kv in acc.OrderByDescending(x => x.Value.Se).Take(200).ToList())
                {
                    report.Items.Add(new DetailedUsageRow
                    {
                        Name = kv.Key,
                        Kind = kv.Value.Kind,
                        Category = kv.Value.Cat.ToString(),
                        Seconds = kv.Value.Se,
                        SharePct = analyticsRollup > 0 ? 100.0 * kv.Value.Se / analyticsRollup : 0,
                    });
                }

                UpdateDetailedUsageGrid(report);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error building detailed usage report: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return report;
        }
    }
}
