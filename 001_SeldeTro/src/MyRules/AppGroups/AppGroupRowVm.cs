/*
 * Observable view model for one row in an app-group list. Its IsInGroup setter also announces the
 * derived StateIcon and BadgeText, so flipping membership through Toggle refreshes every bound
 * display. IconSource, AppName, UsageText and IsHidden notify through Set. The remaining
 * properties are plain auto-properties, so later changes to them raise nothing.
 */
using System.Windows.Media;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.AppGroups
{
    // VM одной строки списка группы приложений: приложение или категория.
    public sealed class AppGroupRowVm : SeldeTro.MyRules.Common.ObservableObject
    {
        public int AppId { get; set; }
        public string ExeName { get; set; }
        public int TodayUsageSeconds { get; set; }

        private ImageSource? _iconSource;
        public ImageSource? IconSource
        {
            get => _iconSource;
            set => Set(ref _iconSource, value);
        }

        private string _appName;
        public string AppName
        {
            get => _appName;
            set => Set(ref _appName, value);
        }

        private string _usageText;
        public string UsageText
        {
            get => _usageText;
            set => Set(ref _usageText, value);
        }

        private bool _isInGroup;
        public bool IsInGroup
        {
            get => _isInGroup;
            set
            {
                // The derived properties are re-announced only when Set reports a change, so
                // assigning the current value raises nothing extra.
                if (Set(ref _isInGroup, value))
                {
                    Raise(nameof(StateIcon));
                    Raise(nameof(BadgeText));
                }
            }
        }

        // Иконка ✓ / ○.
        public string StateIcon => _isInGroup ? "✓" : "○";

        /// <summary>
        /// The badge text is looked up through L.Get on every read, so it reflects the localized
        /// string at that moment.
        /// </summary>
        public string BadgeText => _isInGroup ? L.Get("AppGroups_Badge_InGroup") : L.Get("AppGroups_Badge_NotInGroup");

        /// <summary>
        /// Assigning the property rather than the field keeps the change notifications firing.
        /// </summary>
        public void Toggle() => IsInGroup = !_isInGroup;

        private bool _isHidden;
        public bool IsHidden
        {
            get => _isHidden;
            set => Set(ref _isHidden, value);
        }

        // True if this row is a categorical bucket (not a specific application).
        public bool IsCategory { get; set; }

        public bool IsRemoteOnly { get; set; }
        /// <summary>
        /// These defaults describe a plain application row and stay in effect until a caller
        /// assigns other values.
        /// </summary>
        public string KindGlyph  { get; set; } = "💻";
        public string KindLabel  { get; set; } = "App";
        public string KindTooltip{ get; set; } = "Application";
        public string CategoryEmoji { get; set; } = "🌐";
    }
}
