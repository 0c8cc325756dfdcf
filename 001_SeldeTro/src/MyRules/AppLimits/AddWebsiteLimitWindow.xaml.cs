using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// Dialog for "+ Add Website": creates a URL-kind RunningApps row
    /// (<see cref="AppOrUrlOrDomain.URL"/>). Unless the track-only choice is picked, it also writes
    /// one <c>AppUserDurationLimits</c> row per chosen weekday. Before saving, it rejects hosts that
    /// clash with a built-in site group, with an existing URL-kind row, or with the user's blocked or
    /// allowed site lists.
    /// </summary>
    public partial class AddWebsiteLimitWindow : Window
    {
        /// <summary>Duration dropdown choices.</summary>
        private static readonly (string Label, int Seconds, bool Blocked, bool SkipLimits)[] DurationTable =
        {
            ("30 minutes / day", 30 * 60, false, false),
            ("1 hour / day",     60 * 60, false, false),
            ("2 hours / day",    120 * 60, false, false),
            ("3 hours / day",    180 * 60, false, false),
            ("4 hours / day",    240 * 60, false, false),
            ("6 hours / day",    360 * 60, false, false),
            ("Blocked",          0, true,  false),
            ("No limit (track only)", 0, false, true)
        };

        /// <summary>Apply-to dropdown choices; the index selects the weekdays in ResolveWeekdaysFor.</summary>
        private static readonly string[] ApplyToOptions =
        {
            "Every day",
            "Weekdays only (Mon–Fri)",
            "Weekends only (Sat–Sun)"
        };

        private readonly int _userId;

        public AddWebsiteLimitWindow(User user)
        {
            // A null user maps to -1, so any limit rows are written with UserId -1 and no list
            // entry with a real user id will match in the clash checks.
            _userId = user?.Id ?? -1;
            InitializeComponent();

            ApplyToCombo.ItemsSource = ApplyToOptions;
            ApplyToCombo.SelectedIndex = 0;
            DurationCombo.ItemsSource = DurationTable.Select(d => d.Label).ToList();
            // Index 2 is "2 hours / day"; the save path falls back to this same index if the
            // selection is out of range.
            DurationCombo.SelectedIndex = 2; // 2 hours / day

            Loaded += (_, __) => NameBox.Focus();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Validate → clash checks → insert the row and the per-weekday limits → reload the runtime
        /// lists → close. The database write runs off the UI thread, under the shared context lock.
        /// </summary>
        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            StatusLabel.Text = "";
            var name = (NameBox.Text ?? "").Trim();
            var rawUrl = (UrlBox.Text ?? "").Trim();

            if (name.Length == 0) { StatusLabel.Text = L.Get("AppLimits_Web_Err_NameEmpty"); NameBox.Focus(); return; }
            if (rawUrl.Length == 0) { StatusLabel.Text = L.Get("AppLimits_Web_Err_UrlEmpty"); UrlBox.Focus(); return; }

            // An empty result means the text could not be read as a host; it is rejected before
            // any clash check runs.
            var host = WebsiteUrlMatcher.NormalizeHost(rawUrl);
            if (string.IsNullOrEmpty(host)) { StatusLabel.Text = L.Get("AppLimits_Web_Err_BadUrl"); UrlBox.Focus(); return; }

            // Clash: the host belongs to a built-in site group.
            var builtInClash = WebsiteUrlMatcher.FindBuiltInClash(host);
            // Built-in groups are checked first so a host covered by one is never added as a
            // separate site row.
            if (builtInClash != null)
            {
                MessageBox.Show(this,
                    L.Get("AppLimits_Web_Clash_BuiltIn", builtInClash),
                    L.Get("AppLimits_Web_Clash_BuiltInCaption"),
                    MessageBoxButton.OK, MessageBoxImage.Information);
                UrlBox.Focus();
                return;
            }
            // Clash: the same host already exists as a URL-kind row.
            var clash = (staticClassApplication.liRunApps ?? new System.Collections.Generic.List<NewRunningApp>())
                .Any(a => string.Equals(a.appOrUrlOrDomain, AppOrUrlOrDomain.URL.ToString(), StringComparison.OrdinalIgnoreCase)
                       && string.Equals(a.exename, host, StringComparison.OrdinalIgnoreCase));
            // Comparison is case-insensitive on both the kind and the host, so "Example.com"
            // clashes with "example.com".
            if (clash)
            {
                MessageBox.Show(this,
                    L.Get("AppLimits_Web_Clash_Duplicate", host),
                    L.Get("AppLimits_Web_Clash_DuplicateCaption"),
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Site-list clashes: the user's blocked list first, then the user's allowed list.
            var blockClash = FindSiteListClash(host, blocked: true);
            // The blocked list is checked before the allowed list, so a host on both reports only
            // the block clash.
            if (blockClash != null)
            {
                MessageBox.Show(this,
                    L.Get("AppLimits_Web_Clash_Block", blockClash),
                    L.Get("AppLimits_Web_Clash_BlockCaption"),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var allowClash = FindSiteListClash(host, blocked: false);
            if (allowClash != null)
            {
                MessageBox.Show(this,
                    L.Get("AppLimits_Web_Clash_Allow", allowClash),
                    L.Get("AppLimits_Web_Clash_AllowCaption"),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var sel = DurationCombo.SelectedIndex;
            // Guard against no selection (-1); the index must stay inside DurationTable or the
            // lookup below throws.
            if (sel < 0 || sel >= DurationTable.Length) sel = 2;
            var duration = DurationTable[sel];
            var applyIdx = ApplyToCombo.SelectedIndex;
            // Out-of-range values fall back to "Every day", which ResolveWeekdaysFor also returns
            // for any unknown index.
            if (applyIdx < 0 || applyIdx >= ApplyToOptions.Length) applyIdx = 0;
            var weekdays = ResolveWeekdaysFor(applyIdx);
            var skipLimits = duration.SkipLimits; // track-only: no limit rows

            // The button stays disabled while the background save runs, so a second click cannot
            // insert a duplicate row.
            SaveButton.IsEnabled = false;
            SaveButton.Content = L.Get("AppLimits_Web_Adding");
            try
            {
                // Runs off the UI thread; SaveWebsite takes the context lock itself, so it must
                // not touch any controls.
                await Task.Run(() => SaveWebsite(host, name, weekdays, duration.Label, duration.Seconds, skipLimits));

                // Reload the in-memory lists from the database.
                UtilityCl.LoadListOfRunningAppsFromDb();
                UtilityCl.LoadListOfAppUserDurationLimitsFromDb();

                DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AddWebsiteLimitWindow save: {ex}");
                StatusLabel.Text = L.Get("AppLimits_Web_SaveFailed", ex.Message);
                // On failure the button is restored so the user can retry; the dialog stays open
                // with the message shown.
                SaveButton.IsEnabled = true;
                SaveButton.Content = L.Get("AppLimits_Web_AddButton");
            }
        }

        /// <summary>
        /// First entry of the user's blocked list (blocked=true) or allowed list (blocked=false) that
        /// the host collides with. Returns the entry as stored, or null if none.
        /// </summary>
        private string? FindSiteListClash(string host, bool blocked)
        {
            // Lower-cased once here because HostMatchesEntry compares with ordinal Contains and
            // equality.
            var h = (host ?? "").ToLowerInvariant();
            if (h.Length == 0) return null;
            if (blocked)
            {
                foreach (var b in staticClassApplication.liBlacklist ?? new System.Collections.Generic.List<BlackList>())
                    if (b.UserId == _userId && HostMatchesEntry(h, b.urlExcluded)) return b.urlExcluded;
            }
            else
            {
                foreach (var w in staticClassApplication.liWhitelist ?? new System.Collections.Generic.List<WhiteList>())
                    if (w.UserId == _userId && HostMatchesEntry(h, w.urlExcluded)) return w.urlExcluded;
            }
            return null;
        }

        /// <summary>True when the entry's normalized host equals the host, or either one contains the other.</summary>
        private static bool HostMatchesEntry(string host, string entry)
        {
            var e = (entry ?? "").Trim().ToLowerInvariant();
            if (e.Length == 0) return false;
            var h2 = WebsiteUrlMatcher.NormalizeHost(e);
            if (h2.Length > 0 && h2 == host) return true;
            // Substring match in either direction: host "tube.com" matches entry "youtube.com",
            // and a short entry like "a" matches most hosts.
            return e.Contains(host) || host.Contains(e);
        }

        /// <summary>Insert the card row (to get its id), then one AppUserDurationLimit per weekday.</summary>
        private void SaveWebsite(string host, string display, string[] weekdays,
                                 string durationLabel, int durationSeconds, bool skipLimits)
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // Cleared before and after so entities tracked by other callers of the shared
                // context are not saved here, and these ones do not linger.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                var board = new NewRunningApp
                {
                    exename = host,
                    customname = display,
                    iconPath = "",
                    appType = ApplicationType.NEUTRAL.ToString(),
                    appOrUrlOrDomain = AppOrUrlOrDomain.URL.ToString()
                };
                staticClassApplication.ucCustomDbContextObj.RunningApps.Add(board);
                // This first save is required to obtain board.Id; the limit rows below reference
                // it as AppId.
                staticClassApplication.ucCustomDbContextObj.SaveChanges(); // board.Id for the limit rows below
                var boardId = board.Id;

                // For the track-only choice only the RunningApps row is written, so the card shows
                // no limit.
                if (!skipLimits)
                {
                    // Track-only rows get no limit rows.
                    foreach (var w in weekdays)
                        staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Add(new AppUserDurationLimit
                        {
                            UserId = _userId,
                            AppId = boardId,
                            Weekday = w,
                            DurationInSecAllowed = durationSeconds,
                            DurationSelectedText = durationLabel.Contains("Blocked") ? "Blocked" : DurationLabelToText(durationSeconds)
                        });
                    // A blocked choice stores 0 seconds with the text "Blocked"; a failure here
                    // leaves the RunningApps row already saved.
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                }
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        private static string DurationLabelToText(int seconds)
        {
            if (seconds == 30 * 60) return "30 mins";
            if (seconds == 60 * 60) return "1 hour";
            if (seconds == 120 * 60) return "2 hours";
            if (seconds == 180 * 60) return "3 hours";
            if (seconds == 240 * 60) return "4 hours";
            if (seconds == 360 * 60) return "6 hours";
            // Checked after the fixed sizes; any other positive value becomes raw seconds, e.g. 90
            // gives "90 sec".
            if (seconds <= 0) return "Blocked";
            return seconds + " sec";
        }

        /// <summary>Weekday names for the chosen Apply-to option.</summary>
        private static string[] ResolveWeekdaysFor(int applyIdx)
        {
            return applyIdx switch
            {
                1 => new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY" },
                2 => new[] { "SATURDAY", "SUNDAY" },
                _ => new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" }
            };
        }
    }
}
