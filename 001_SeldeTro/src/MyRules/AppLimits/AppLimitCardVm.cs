/*
 * Holds the bindable display state of one app-limit card and works it out in ApplyState from the
 * app row, today's usage in seconds and the daily limit in seconds. ApplyState tries four cases in
 * order: blocked today, no limit, early in the day, and finally a percentage band that picks the
 * status text and colours. Brushes are static frozen instances that every card shares. Display
 * properties notify through Set, while AppId, ExeName and the raw numbers are plain
 * auto-properties that raise nothing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// View-model for one app card, bound through AppLimitCardControl. The colour properties are
    /// frozen, shared SolidColorBrush instances.
    /// </summary>
    public sealed class AppLimitCardVm : ObservableObject
    {
        // ── Brushes (frozen, shared) ──
        private static readonly Brush MetricNeutralBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x0F, 0x17, 0x2A)));
        private static readonly Brush SubtleBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x6B, 0x72, 0x80)));
        private static readonly Brush StatusGreenBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x16, 0xA3, 0x4A)));
        private static readonly Brush StatusAmberBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xF5, 0x9E, 0x0B)));
        private static readonly Brush StatusRedBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xEF, 0x44, 0x44)));
        private static readonly Brush StatusSolidRedBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xDC, 0x26, 0x26)));
        private static readonly Brush PillBgGreenBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xDC, 0xFC, 0xE7)));
        private static readonly Brush PillBgAmberBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xFE, 0xF3, 0xC7)));
        private static readonly Brush PillBgRedBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xFE, 0xE2, 0xE2)));
        private static readonly Brush PillBgSubtleBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xF1, 0xF5, 0xF9)));
        /// <summary>
        /// Freeze makes each brush unchangeable, which is what lets one static instance be shared
        /// by every card.
        /// </summary>
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        /// <summary>
        /// Only ApplyState fills these two. They do not notify, so changing them later does not
        /// update any binding.
        /// </summary>
        public int AppId { get; set; }
        public string ExeName { get; set; }

        private ImageSource? _iconSource;
        public ImageSource? IconSource { get => _iconSource; set => Set(ref _iconSource, value); }

        private string _appName;
        public string AppName { get => _appName; set => Set(ref _appName, value); }

        private string _metricText;
        public string MetricText { get => _metricText; set => Set(ref _metricText, value); }

        /// <summary>
        /// These starting brushes let a card draw sensibly before its first ApplyState call.
        /// </summary>
        private Brush _metricBrush = MetricNeutralBrush;
        public Brush MetricBrush { get => _metricBrush; set => Set(ref _metricBrush, value); }

        private double _progressFraction;
        public double ProgressFraction { get => _progressFraction; set => Set(ref _progressFraction, value); }

        private bool _progressVisible;
        public bool ProgressVisible { get => _progressVisible; set => Set(ref _progressVisible, value); }

        private Brush _progressBrush = StatusGreenBrush;
        public Brush ProgressBrush { get => _progressBrush; set => Set(ref _progressBrush, value); }

        private string _percentText;
        public string PercentText { get => _percentText; set => Set(ref _percentText, value); }

        private string _statusText;
        public string StatusText { get => _statusText; set => Set(ref _statusText, value); }

        private Brush _statusBrush = SubtleBrush;
        public Brush StatusBrush { get => _statusBrush; set => Set(ref _statusBrush, value); }

        private Brush _statusPillBg = PillBgSubtleBrush;
        public Brush StatusPillBg { get => _statusPillBg; set => Set(ref _statusPillBg, value); }

        private string _scheduleSummary;
        public string ScheduleSummary { get => _scheduleSummary; set => Set(ref _scheduleSummary, value); }

        private string _allowanceText = "";
        public string AllowanceText
        {
            get => _allowanceText;
            // AllowanceVisibility is computed from _allowanceText, so it is raised only when Set
            // reports that the text changed.
            set { if (Set(ref _allowanceText, value)) Raise(nameof(AllowanceVisibility)); }
        }

        /// <summary>Visibility of the allowance chip: visible only when AllowanceText is set.</summary>
        public Visibility AllowanceVisibility =>
            string.IsNullOrEmpty(_allowanceText) ? Visibility.Collapsed : Visibility.Visible;

        private string _editButtonText = "Edit";
        public string EditButtonText { get => _editButtonText; set => Set(ref _editButtonText, value); }

        // ── Kind badge (app, domain or URL) ──
        private string _kindGlyph = "💻";
        public string KindGlyph { get => _kindGlyph; set => Set(ref _kindGlyph, value); }

        private string _kindLabel = "App";
        public string KindLabel { get => _kindLabel; set => Set(ref _kindLabel, value); }

        private string _kindTooltip = "Application";
        public string KindTooltip { get => _kindTooltip; set => Set(ref _kindTooltip, value); }

        /// <summary>Whether the card is hidden; changing it also updates the Hide button text.</summary>
        private bool _isHidden;
        public bool IsHidden
        {
            get => _isHidden;
            set { if (Set(ref _isHidden, value)) Raise(nameof(HideButtonText)); }
        }

        public string HideButtonText => _isHidden ? L.Get("AppLimits_Card_Unhide") : L.Get("AppLimits_Card_Hide");

        /// <summary>
        /// ApplyState stores these raw values next to the formatted text. Setting them directly
        /// changes nothing on screen, because only ApplyState recomputes the text and brushes.
        /// </summary>
        public int TodayUsageSeconds { get; set; }
        public int DailyLimitSeconds { get; set; }
        public bool HasLimit { get; set; }
        public bool IsBlockedToday { get; set; }
        public DateTime LastSeen { get; set; }

        /// <summary>
        /// Recompute the entire display state from the app, today's usage and its limit. The board
        /// calls this after it merges usage and limits.
        /// </summary>
        public void ApplyState(NewRunningApp app, string displayName, int todayUsage, int limitSec,
            bool hasLimit, bool isBlocked, DateTime trackingStarted, string scheduleSummary, DateTime lastSeen)
        {
            AppId = app.Id;
            ExeName = app.exename;
            // The name falls back in order: the display name, then the exe name, then "(unnamed)"
            // when both are null or empty.
            AppName = string.IsNullOrEmpty(displayName) ? (app.exename ?? "(unnamed)") : displayName;
            TodayUsageSeconds = todayUsage;
            DailyLimitSeconds = limitSec;
            HasLimit = hasLimit;
            IsBlockedToday = isBlocked;
            LastSeen = lastSeen;
            ScheduleSummary = scheduleSummary ?? "";

            // AppName must be set first, because the icon lookup takes the resolved name along
            // with the app.
            IconSource = WpfIconHelper.ResolveAppIcon(app, AppName, 40);

            // Kind badge.
            var kind = WebsiteUrlMatcher.ClassifyAppKind(app);
            var info = WebsiteUrlMatcher.GetKindChipInfo(kind);
            KindGlyph = info.Glyph; KindLabel = info.Label; KindTooltip = info.Tooltip;

            // Cards without a limit offer "set limit" instead of "edit" on the same button.
            EditButtonText = hasLimit ? L.Get("AppLimits_Card_Edit") : L.Get("AppLimits_Card_SetLimit");

            // Blocked wins over every other case, even when hasLimit is true. It returns early and
            // leaves ProgressBrush as it was, which is fine because the bar is hidden.
            if (isBlocked)
            {
                MetricText = L.Get("AppLimits_Metric_Blocked");
                MetricBrush = StatusSolidRedBrush;
                ProgressVisible = false;
                ProgressFraction = 0;
                PercentText = "";
                StatusText = L.Get("AppLimits_Status_BlockedToday");
                StatusBrush = StatusSolidRedBrush;
                StatusPillBg = PillBgRedBrush;
                return;
            }

            // With no limit there is nothing to measure against, so the card shows only today's
            // usage and hides the bar.
            if (!hasLimit)
            {
                MetricText = L.Get("AppLimits_Metric_UsedToday", FormatTime(todayUsage));
                MetricBrush = MetricNeutralBrush;
                ProgressVisible = false;
                ProgressFraction = 0;
                PercentText = L.Get("AppLimits_Percent_NoLimit");
                StatusText = L.Get("AppLimits_Status_FreeUse");
                StatusBrush = SubtleBrush;
                StatusPillBg = PillBgSubtleBrush;
                return;
            }

            // Rounded and capped at 100, and 0 when the limit is 0. For example, 5400 s used of
            // 7200 s gives 75. Math.Round rounds halves to even, so 12.5 becomes 12.
            int pct = limitSec > 0 ? (int)Math.Min(100, Math.Round(todayUsage * 100.0 / limitSec)) : 0;
            ProgressVisible = true;
            // The bar fraction is capped at 1.0 so it never overruns. For example, 9000 s of 7200
            // s gives 1.0, not 1.25.
            ProgressFraction = limitSec > 0 ? Math.Min(1.0, (double)todayUsage / limitSec) : 0;

            // Either condition alone counts as early: tracking started under 30 minutes ago, or
            // less than 5 minutes used. For example, 240 s used of a 180 s limit still shows the
            // neutral "just started" status at 100%.
            bool earlyInDay = (DateTime.Now - trackingStarted).TotalMinutes < 30 || todayUsage < 5 * 60;
            if (earlyInDay)
            {
                MetricText = L.Get("AppLimits_Metric_OfLimit", FormatTime(todayUsage), FormatTime(limitSec));
                MetricBrush = MetricNeutralBrush;
                PercentText = $"{pct}%";
                StatusText = L.Get("AppLimits_Status_JustStarted");
                StatusBrush = SubtleBrush;
                StatusPillBg = PillBgSubtleBrush;
                ProgressBrush = StatusGreenBrush;
                return;
            }

            // From here on, the shown text is the same for every band, and only the status and
            // colours differ.
            MetricText = L.Get("AppLimits_Metric_OfLimit", FormatTime(todayUsage), FormatTime(limitSec));
            MetricBrush = MetricNeutralBrush;
            PercentText = $"{pct}%";

            // The bands are checked from highest to lowest, so each percentage takes the first
            // band it reaches. 100 and above is solid red, 80–99 red, 50–79 amber, and below 50
            // green. For example, 75 gives amber.
            if (pct >= 100)
            {
                StatusText = L.Get("AppLimits_Status_LimitReached");
                StatusBrush = StatusSolidRedBrush;
                StatusPillBg = PillBgRedBrush;
                ProgressBrush = StatusSolidRedBrush;
            }
            else if (pct >= 80)
            {
                StatusText = L.Get("AppLimits_Status_AlmostUp");
                StatusBrush = StatusRedBrush;
                StatusPillBg = PillBgRedBrush;
                ProgressBrush = StatusRedBrush;
            }
            else if (pct >= 50)
            {
                StatusText = L.Get("AppLimits_Status_MidDayCheck");
                StatusBrush = StatusAmberBrush;
                StatusPillBg = PillBgAmberBrush;
                ProgressBrush = StatusAmberBrush;
            }
            else
            {
                StatusText = L.Get("AppLimits_Status_PlentyLeft");
                StatusBrush = StatusGreenBrush;
                StatusPillBg = PillBgGreenBrush;
                ProgressBrush = StatusGreenBrush;
            }
        }

        /// <summary>
        /// Leftover seconds are dropped. For example, 3660 gives "1h 1m", 3600 gives "1h", 59 gives
        /// "0m", and zero or negative gives "0m".
        /// </summary>
        private static string FormatTime(int seconds)
        {
            if (seconds <= 0) return "0m";
            var h = seconds / 3600;
            var m = (seconds % 3600) / 60;
            if (h > 0 && m > 0) return $"{h}h {m}m";
            if (h > 0) return $"{h}h";
            return $"{m}m";
        }
    }
}
