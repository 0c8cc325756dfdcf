/*
 * Turns a flat list of usage rows into one dashboard view model per PC per calendar day. Build
 * groups the rows by machine id and date, newest day first, asks RemoteActivityData for that
 * group's state events and SystemStateAnalytics for 5-minute state buckets across the day.
 * Adjacent buckets are merged into runs so each band's tooltip describes its whole run, and state
 * totals, first boot, last shutdown, an annotated event list and a coverage line are all derived
 * from the same events. Brushes are frozen, and state brushes are cached in a static dictionary
 * that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using Color = System.Windows.Media.Color;
using Brush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>
    /// One PC-day, built from the state events that PC reported.
    ///
    /// <para>
    /// Stretches without any event are shown as <see cref="PcState.Unknown"/>:
    /// the events are edges (logon, lock, sleep, boot), not a liveness signal.
    /// </para>
    /// </summary>
    public sealed class MachineDayVm
    {
        public string MachineName { get; set; } = "";
        /// <summary>The stable identity, for the tooltip — two PCs can share a display name.</summary>
        public string MachineIdentifier { get; set; } = "";
        /// <summary>
        /// Set from the parsed day with the "ddd, dd MMM yyyy" pattern, so day and month names
        /// follow the current culture.
        /// </summary>
        public string DateText { get; set; } = "";
        /// <summary>Who used this PC that day, if the rows carried names.</summary>
        public string PeopleText { get; set; } = "";

        /// <summary>
        /// One entry per bucket, in bucket order, not one per run; buckets in the same run carry
        /// identical tooltip text.
        /// </summary>
        public List<BandVm> Bands { get; set; } = new();

        /// <summary>
        /// These four totals count past buckets only and read "—" when a state never occurs.
        /// </summary>
        public string OnText { get; set; } = "";
        public string LockedText { get; set; } = "";
        public string SleepText { get; set; } = "";
        public string OffText { get; set; } = "";

        public string FirstBootText { get; set; } = "";
        public string LastShutdownText { get; set; } = "";

        /// <summary>
        /// An optional carried-in line comes first, then one line per event of the day.
        /// </summary>
        public List<MachineEventVm> EventLines { get; set; } = new();
        public string EventsHeader { get; set; } = "";

        /// <summary>
        /// How much of the day is backed by this PC's own events, and how much
        /// of it has no data.
        /// </summary>
        public string CoverageText { get; set; } = "";

        /// <summary>
        /// Shown for a PC-day that produced no state events.
        /// </summary>
        public string NoDataText { get; set; } = "";

        /// <summary>Build one <see cref="MachineDayVm"/> per machine per day that appears in <c>rows</c>.</summary>
        public static List<MachineDayVm> Build(List<OrgUsageRow> rows, string noDataText)
        {
            var result = new List<MachineDayVm>();
            // Null or empty input gives an empty list rather than an exception.
            if (rows == null || rows.Count == 0) return result;

            // Rows that are null or have no usageDate are dropped, and a null machineId groups
            // under "". Days are sorted as strings, which matches calendar order only for sortable
            // forms such as yyyy-MM-dd.
            var grouped = rows
                .Where(r => r != null && !string.IsNullOrEmpty(r.usageDate))
                .GroupBy(r => (machine: r.machineId ?? "", day: r.usageDate ?? ""))
                .OrderByDescending(g => g.Key.day)
                .ThenBy(g => g.First().machineName ?? g.First().machineIdentifier ?? "", StringComparer.OrdinalIgnoreCase);

            foreach (var g in grouped)
            {
                // Only the group's first row supplies the name and identifier, even if later rows
                // differ.
                var any = g.First();
                // TryParse uses the current culture; a group whose date does not parse is skipped
                // without a card.
                if (!DateTime.TryParse(g.Key.day, out var day)) continue;

                var vm = new MachineDayVm
                {
                    MachineName = FirstNonEmpty(any.machineName, any.machineIdentifier, "(unnamed PC)"),
                    MachineIdentifier = any.machineIdentifier ?? "",
                    DateText = day.ToString("ddd, dd MMM yyyy"),
                    PeopleText = string.Join(", ", g
                        .Select(r => r.userName ?? "")
                        .Where(n => n.Length > 0)
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)),
                    NoDataText = noDataText
                };

                var ownRows = g.ToList();
                // Only this machine-day's rows are passed in, yet the events may still carry
                // timestamps before the day, which the carried-in line below relies on.
                var events = RemoteActivityData.BuildPcStateEvents(ownRows);

                // With no events the card has no bands or totals; NoData switches the view to
                // NoDataText.
                if (events.Count == 0)
                {
                    vm.NoData = true;
                    result.Add(vm);
                    continue;
                }

                // The window is local midnight to the next midnight, so buckets cover exactly this
                // calendar day.
                DateTime start = day.Date;
                DateTime end = day.Date.AddDays(1);

                // 5-minute buckets: 288 of them per day.
                const int bucketMinutes = 5;
                var buckets = SystemStateAnalytics.BuildPcStateBuckets(events, start, end, bucketMinutes);

                // Merge adjacent same-state buckets into runs, so each bucket's
                // tooltip describes the whole run it belongs to.
                //
                // Past and future buckets are never merged together.
                DateTime now = DateTime.Now;
                // Maps each bucket index to the index of the merged run it belongs to.
                var bandOf = new int[buckets.Count];
                var merged = new List<(PcState state, DateTime s, DateTime e, bool future)>();
                for (int i = 0; i < buckets.Count; i++)
                {
                    // Only buckets later than the current clock count as future, so past days
                    // never have any.
                    bool future = buckets[i].WindowStart > now;
                    // A bucket extends the previous run only when both its state and its
                    // past/future flag match.
                    if (merged.Count > 0 && merged[merged.Count - 1].future == future
                        && merged[merged.Count - 1].state == buckets[i].PcState)
                    {
                        var last = merged[merged.Count - 1];
                        merged[merged.Count - 1] = (last.state, last.s, buckets[i].WindowEnd, future);
                    }
                    else merged.Add((buckets[i].PcState, buckets[i].WindowStart, buckets[i].WindowEnd, future));
                    // Recorded after the merge or add, so it always points at the run that now
                    // contains bucket i.
                    bandOf[i] = merged.Count - 1;
                }

                var totals = new Dictionary<PcState, int>();
                for (int i = 0; i < buckets.Count; i++)
                {
                    var m = merged[bandOf[i]];
                    // Future buckets get the pale brush and are left out of totals, so the totals
                    // add up to elapsed time only.
                    if (m.future)
                    {
                        vm.Bands.Add(new BandVm { Fill = FutureBrush, Tooltip = "Not yet — the clock hasn't reached this part of the day." });
                        continue;
                    }
                    // For an On run from 09:00 to 10:30 the tooltip reads "On · 09:00 → 10:30 · 1h
                    // 30m" followed by the state description.
                    vm.Bands.Add(new BandVm
                    {
                        Fill = BrushFor(m.state),
                        Tooltip = $"{Label(m.state)}  ·  {m.s:HH:mm} → {m.e:HH:mm}  ·  {Dur(m.e - m.s)}"
                                  + Environment.NewLine + Describe(m.state)
                    });
                    // Keyed by the bucket's own state, which always equals its run's state.
                    totals[buckets[i].PcState] = totals.TryGetValue(buckets[i].PcState, out var c) ? c + 1 : 1;
                }

                // Each count is multiplied by the bucket length: 18 On buckets make 90 minutes,
                // shown as "1h 30m".
                vm.OnText = Hm(totals, PcState.On, bucketMinutes);
                vm.LockedText = Hm(totals, PcState.Locked, bucketMinutes);
                vm.SleepText = Hm(totals, PcState.Sleep, bucketMinutes);
                vm.OffText = Hm(totals, PcState.Off, bucketMinutes);

                // Events within this day.
                var dayEvents = events.Where(e => e.Timestamp >= start && e.Timestamp < end).ToList();

                // First Boot / Last Shutdown (first/last of this PC's day's
                // boot+shutdown events). "—" if none.
                var firstBoot = dayEvents.FirstOrDefault(e =>
                    string.Equals(e.EventType, "Boot", StringComparison.OrdinalIgnoreCase));
                // First and last are taken by position in the event list, so they match clock
                // order only if the events arrive sorted.
                var lastShutdown = dayEvents.LastOrDefault(e =>
                    string.Equals(e.EventType, "ShutdownClean", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(e.EventType, "ShutdownDirty", StringComparison.OrdinalIgnoreCase));
                vm.FirstBootText = firstBoot != null ? firstBoot.Timestamp.ToString("HH:mm") : "—";
                vm.LastShutdownText = lastShutdown != null ? lastShutdown.Timestamp.ToString("HH:mm") : "—";

                // The last event before this day, listed as the state carried in.
                var carriedIn = events.LastOrDefault(e => e.Timestamp < start);
                // Shows the state the day began in, so a day with no events of its own still
                // explains its bands.
                if (carriedIn != null)
                {
                    vm.EventLines.Add(new MachineEventVm
                    {
                        Text = $"{carriedIn.Timestamp:dd MMM  HH:mm:ss}   {EventLabel(carriedIn.EventType)}" + "   — before this day; state carried in",
                        Colour = EvMuted
                    });
                }

                // A boot within 10 minutes of a shutdown reads as a restart.
                for (int i = 0; i < dayEvents.Count; i++)
                {
                    // The restart check looks only at the event directly before a boot within this
                    // day, so a boot that follows a shutdown on the previous day keeps the plain
                    // label.
                    var e = dayEvents[i];
                    string label = EventLabel(e.EventType);
                    if (string.Equals(e.EventType, "Boot", StringComparison.OrdinalIgnoreCase)
                        && i > 0)
                    {
                        var prev = dayEvents[i - 1];
                        bool prevIsShutdown = string.Equals(prev.EventType, "ShutdownClean", StringComparison.OrdinalIgnoreCase)
                            || string.Equals(prev.EventType, "ShutdownDirty", StringComparison.OrdinalIgnoreCase);
                        // A shutdown at 12:00:00 followed by a boot at 12:03:30 becomes "Restarted
                        // (back up 3m after shutting down)".
                        if (prevIsShutdown && (e.Timestamp - prev.Timestamp).TotalMinutes <= 10)
                            label = "Restarted (back up " + Dur(e.Timestamp - prev.Timestamp) + " after shutting down)";
                    }
                    // Power events are set in semibold so boots and shutdowns stand out in the
                    // list.
                    vm.EventLines.Add(new MachineEventVm
                    {
                        Text = $"{e.Timestamp:dd MMM  HH:mm:ss}   {label}",
                        Colour = EventColour(e.EventType),
                        Weight = IsPowerEvent(e.EventType) ? FontWeights.SemiBold : FontWeights.Normal
                    });
                }

                vm.EventsHeader = dayEvents.Count == 1 ? "1 event on this PC" : $"{dayEvents.Count} events on this PC";

                // Unknown buckets are counted only in the past, so the rest of today is not
                // reported as missing data.
                int gapBuckets = totals.TryGetValue(PcState.Unknown, out var gap) ? gap : 0;
                string unknownNote = gapBuckets > 0
                    ? "  ·  " + Dur(TimeSpan.FromMinutes(gapBuckets * bucketMinutes)) + " with no data"
                    : "  ·  whole day covered";
                // Events can be non-empty while dayEvents is empty when every event predates the
                // day; e.g. 7 unknown buckets add "35m with no data".
                vm.CoverageText = dayEvents.Count == 0
                    ? "No events on this day — the state shown is carried over from the previous day" + unknownNote
                    : $"Reported by this PC: {dayEvents.Count} event{(dayEvents.Count == 1 ? "" : "s")}, {dayEvents.First().Timestamp:HH:mm} → {dayEvents.Last().Timestamp:HH:mm}" + unknownNote;

                result.Add(vm);
            }

            return result;
        }

        public System.Windows.Visibility EventsVisibility => EventLines.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Set only in Build when the PC produced no events at all.
        /// </summary>
        public bool NoData { get; set; }
        public Visibility TimelineVisibility => NoData ? Visibility.Collapsed : Visibility.Visible;
        public Visibility NoDataVisibility => NoData ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Seconds are dropped: 90 minutes gives "1h 30m", 45 minutes gives "45m", and anything
        /// below one minute gives "under a minute".
        /// </summary>
        static string Dur(TimeSpan t)
        {
            if (t.TotalMinutes < 1) return "under a minute";
            var hours = (int)t.TotalHours;
            return hours > 0 ? $"{hours}h {t.Minutes:00}m" : $"{t.Minutes}m";
        }

        /// <summary>
        /// Shares Dur's hour-and-minute pattern, but always shows hours and returns "—" for zero
        /// buckets.
        /// </summary>
        static string Hm(Dictionary<PcState, int> counts, PcState s, int bucketMinutes)
        {
            int buckets = counts.TryGetValue(s, out var c) ? c : 0;
            var t = TimeSpan.FromMinutes(buckets * bucketMinutes);
            if (t.TotalMinutes < 1) return "—";
            return $"{(int)t.TotalHours}h {t.Minutes:00}m";
        }

        /// <summary>
        /// Whitespace-only values are skipped as well as null and empty ones, and an empty string
        /// comes back if none qualify.
        /// </summary>
        static string FirstNonEmpty(params string[] vals)
        {
            foreach (var v in vals) if (!string.IsNullOrWhiteSpace(v)) return v;
            return "";
        }

        /// <summary>
        /// Plain-language label for an event type in the per-PC events list.
        /// </summary>
        static string EventLabel(string type) => (type ?? "").ToLowerInvariant() switch
        {
            "logon" => "Signed in",
            "logoff" => "Signed out",
            "lock" => "Screen locked",
            "unlock" => "Screen unlocked",
            "sleep" => "Went to sleep",
            "resume" => "Woke from sleep",
            "boot" => "Powered on",
            "shutdownclean" => "Shut down",
            "shutdowndirty" => "Shut down unexpectedly (power loss or forced off)",
            "appstart" => "Kaizen Focus started",
            "appstop" => "Kaizen Focus stopped",
            _ => type ?? ""
        };

        /// <summary>
        /// Exactly the types that get the semibold weight in the event list.
        /// </summary>
        static bool IsPowerEvent(string type) =>
            string.Equals(type ?? "", "Boot", StringComparison.OrdinalIgnoreCase)
            || string.Equals(type ?? "", "ShutdownClean",  StringComparison.OrdinalIgnoreCase)
            || string.Equals(type ?? "", "ShutdownDirty",  StringComparison.OrdinalIgnoreCase);

        /// <summary>Green=power on, slate=shut down, red=unexpected shutdown, blue=sleep/wake, amber=lock/logon/logoff/unlock.</summary>
        static Brush EventColour(string type)
        {
            // Any type not listed, including app start and stop, falls back to the muted colour.
            return (type ?? "").ToLowerInvariant() switch
            {
                "boot" => EvGreen,
                "shutdownclean" => EvSlate,
                "shutdowndirty" => EvRed,
                "sleep" or "resume" => EvBlue,
                "lock" or "logon" or "logoff" or "unlock" => EvAmber,
                _ => EvMuted
            };
        }

        /// <summary>
        /// Created once and frozen, so every view model shares the same brush objects.
        /// </summary>
        static readonly Brush EvGreen = FrozenBrush(22, 163, 74);
        static readonly Brush EvRed = FrozenBrush(220, 38, 38);
        static readonly Brush EvSlate = FrozenBrush(51, 65, 85);
        static readonly Brush EvBlue = FrozenBrush(59, 130, 246);
        static readonly Brush EvAmber = FrozenBrush(180, 130, 9);
        static readonly Brush EvMuted = FrozenBrush(148, 163, 184);

        static Brush FrozenBrush(byte r, byte g, byte b) => Frozen(Color.FromRgb(r, g, b));

        /// <summary>
        /// Unknown and any state without its own case share the "No data" description.
        /// </summary>
        static string Describe(PcState s)
        {
            return s switch
            {
                PcState.On => "Awake and in use — signed in with the screen unlocked.",
                PcState.Locked => "Powered on but locked — signed in, screen locked.",
                PcState.Sleep => "Suspended — sleep or standby.",
                PcState.Off => "Powered down. Inferred, not observed: the app cannot report while the PC is off.",
                _ => "No data — this PC reported nothing for this stretch."
            };
        }

        static string Label(PcState s) => s switch
        {
            PcState.On => "On", PcState.Locked => "Locked", PcState.Sleep => "Sleep",
            PcState.Off => "Off", _ => "No data"
        };

        /// <summary>
        /// Lazily converts the analytics colour for a state into a frozen WPF brush and caches it,
        /// so later calls reuse the same object.
        /// </summary>
        static Brush BrushFor(PcState s)
        {
            if (_brushes.TryGetValue(s, out var b)) return b;
            var c = SystemStateAnalytics.StateColor(s);
            var brush = Frozen(Color.FromRgb(c.R, c.G, c.B));
            _brushes[s] = brush;
            return brush;
        }

        static readonly Dictionary<PcState, Brush> _brushes = new();
        /// <summary>
        /// The pale fill for parts of today the clock has not reached yet.
        /// </summary>
        static readonly Brush FutureBrush = Frozen(Color.FromRgb(241, 245, 249));

        /// <summary>
        /// A frozen brush cannot be changed afterwards, which lets it be shared freely between
        /// instances and threads.
        /// </summary>
        static Brush Frozen(Color c)
        {
            var b = new SolidColorBrush(c);
            b.Freeze();
            return b;
        }
    }
}
