using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;

using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    using MessageBox = System.Windows.MessageBox;
    using TabControl = System.Windows.Controls.TabControl;

    public partial class TeamDashboardWindow : Window
    {
        private List<OrgUsageRow> _rows = new List<OrgUsageRow>();
        private readonly ObservableCollection<SubjectVm> _subjects = new ObservableCollection<SubjectVm>();
        private ICollectionView _subjectsView;
        private TeamReportResult _lastResult;
        private List<AttendanceRow> _attendanceRows = new List<AttendanceRow>();
        private bool _loading;
        private ListCollectionView _attendanceView;
        private bool _showHidden;
        private bool _cumulative = true;          // Cumulative (whole range) vs Day-by-day (each day)
        private int _periodOffset;                 // 0 = current period; -1 = previous; +1 = next (period navigation)
        private bool _ready;                      // controls initialised — guards combo events
        private string _lastFrom = "";
        private string _lastTo = "";
        private string _pendingLogoSource;        // branding
        private readonly ObservableCollection<ColumnPick> _exportCols = new ObservableCollection<ColumnPick>();
        private string _serverFailure = "";
        private bool _serverFellBack;

        private readonly HashSet<string> _titlesHydrated = new HashSet<string>(StringComparer.Ordinal);
        private readonly HashSet<string> _titlesFailed = new HashSet<string>(StringComparer.Ordinal);

        private List<OrgUsageRow> _usersRows = new List<OrgUsageRow>();
        private bool _usersRowsLite;
        private const int UsersWindowDays = 180;
        private bool _usersLoaded;
        private bool _usersLoadingNow;
        private HashSet<string> _pickerHiddenSyncIds = new HashSet<string>(StringComparer.Ordinal);
        private List<IpLogDisplayRow> _ipRows = new List<IpLogDisplayRow>();
        private ListCollectionView _ipView;
        private List<IpPersonChoice> _ipPeople = new List<IpPersonChoice>();
        private bool _onlyUnmet;
        private string _usersMode = "apps";
        private string _usersFilter = "";
        private string _itemsFilter = "";
        private string _selSyncId;
        private string _selMachineId;
        private string _selMachineLabel;
        private bool _suppressScreenshotToggle;
        private bool _suppressOtpToggle;
        private List<DomainRowVm> _domainRows = new List<DomainRowVm>();
        private ListCollectionView _domainsView;
        private bool _classPinOk;
        private List<OverviewVm> _overviewAll = new List<OverviewVm>();
        private readonly Dictionary<string, string> _remoteSiteCat = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private bool _wiping;

        public TeamDashboardWindow()
        {
            InitializeComponent();
            // With the feature off, both the column and its filter are hidden so there is nothing
            // to filter on.
            if (!FeatureFlags.WorkHourTargets)   // Met-target column — hidden while WorkHourTargets is off
            {
                HoursMetColumn.Visibility = Visibility.Collapsed;
                if (OnlyUnmetCheck != null) OnlyUnmetCheck.Visibility = Visibility.Collapsed;
            }
            _subjectsView = CollectionViewSource.GetDefaultView(_subjects);
            _subjectsView.Filter = new Predicate<object>(SubjectFilter);
            SubjectList.ItemsSource = _subjectsView;
            // Period combo: Today / This week / This month / Custom.
            PeriodCombo.Items.Add("Today");
            PeriodCombo.Items.Add("This week");
            PeriodCombo.Items.Add("This month");
            PeriodCombo.Items.Add("Custom range");
            // Mode: Cumulative vs Day-by-day.
            ModeCombo.Items.Add("Cumulative");
            ModeCombo.Items.Add("Day-by-day");
            ModeCombo.SelectedIndex = 0;
            LoadExportColumns();
            ColumnsList.ItemsSource = _exportCols;
            // Scheduled-export cadence
            AutoCadenceCombo.Items.Add("Weekly (every Monday)");
            AutoCadenceCombo.Items.Add("Monthly (on the 1st)");
            AutoCadenceCombo.SelectedIndex = 0;
            FromPicker.SelectedDate = DateTime.Today.AddDays(-6);
            ToPicker.SelectedDate = DateTime.Today;

            // Admin-only actions.
            WipeUserBtn.Visibility = ViewerIsAdmin() ? Visibility.Visible : Visibility.Collapsed;
            SetupTab.Visibility = ViewerIsAdmin() ? Visibility.Visible : Visibility.Collapsed;
            // Domains tab is admin-only too — managing domain rules is an admin action.
            if (DomainsTab != null) DomainsTab.Visibility = ViewerIsAdmin() ? Visibility.Visible : Visibility.Collapsed;

            LoadBrandingUi();
            InitScreenshotSyncUi();
            InitAdminViewOtpUi();
            ReevaluateReportAccess();
            // Set last, so changes fired while the controls are being set up are ignored by
            // handlers that check _ready.
            _ready = true;
        }

        /// <summary>Re-run the permission gate + data fetch — called when an office sync connects/disconnects.</summary>
        private void OnOfficeStateChanged() => ReevaluateReportAccess();

        /// <summary>(Re)decide what this viewer can see and (re)load the report:
        ///  • non-admin → their own work + the people the admin lets them view.
        ///  • ADMIN → the in-office or own-PC view.</summary>
        private void ReevaluateReportAccess()
        {
            EnableReports();
            // Clearing this flag makes the next EnsureUsersDataAsync call fetch again instead of
            // reusing data loaded under the old access rules.
            _usersLoaded = false;   // per-user data must be re-fetched on refresh

            // Non-admin: SELF + the admin-allowed subjects only.
            if (!ViewerIsAdmin())
            {
                // The allowed list is taken to include the viewer, so one is subtracted; a null
                // list counts as one entry, leaving zero others.
                int other = (AllowedSubjectsOrNull()?.Count ?? 1) - 1;
                SubtitleText.Text = other <= 0 ? "Showing your own activity. (Admins see everyone.)"
                                               : $"Showing your activity + {other} {(other == 1 ? "person" : "people")} the admin lets you view.";
            }
            else
            {
                if (OrgPolicyState.IsInOffice && (OrgPolicyState.IsMaster || OrgPolicyState.ViewerIsOfficeAdmin))
                    SubtitleText.Text = "Activity reported by the PCs in your office.";
                else if (OrgPolicyState.IsInOffice)
                    SubtitleText.Text = "This PC's activity. Office-wide reports show on the master (HR) PC.";
                else
                    SubtitleText.Text = "This PC's activity. Use Sync to connect multiple PCs (home or office).";
            }
            // Resetting the period to Today triggers the load via OnPeriodChanged.
            if (PeriodCombo.SelectedIndex != 0) { PeriodCombo.SelectedIndex = 0; return; }
            LoadAsync();
        }

        /// <summary>Grey out every report control and set the top status line — used when this PC can't see a report.</summary>
        private void DisableReports(string status)
        {
            StatusText.Text = status;
            PeriodCombo.IsEnabled = false;
            RefreshButton.IsEnabled = false;
            ExportPdfButton.IsEnabled = false;
            EmailButton.IsEnabled = false;
            AutoEmailButton.IsEnabled = false;
        }

        private void EnableReports()
        {
            PeriodCombo.IsEnabled = true;
            RefreshButton.IsEnabled = true;
            ExportPdfButton.IsEnabled = true;
            EmailButton.IsEnabled = true;
            AutoEmailButton.IsEnabled = true;
        }


        private void OnTabChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from child selectors such as lists and combos inside the
            // tabs; only the TabControl's own change should switch toolbar state.
            if (!(e.OriginalSource is TabControl)) return;   // ignore bubbled events from the inner tab lists
            var att = ReferenceEquals(ReportTabs.SelectedItem, AttendanceTab);
            var overview = ReferenceEquals(ReportTabs.SelectedItem, OverviewTab);
            if (ReportControls != null) ReportControls.Visibility = Visibility.Visible;
            var gridOnly = att ? Visibility.Visible : Visibility.Collapsed;   // these controls only apply to the attendance tab
            if (ModeCombo != null) ModeCombo.Visibility = gridOnly;
            if (PeopleButton != null) PeopleButton.Visibility = (att || overview) ? Visibility.Visible : Visibility.Collapsed;
            if (ColumnsButton != null)  ColumnsButton.Visibility = gridOnly;
            if (ExportPdfButton != null)   ExportPdfButton.Visibility = gridOnly;
            if (ExportExcelButton != null) ExportExcelButton.Visibility = gridOnly;
            if (ReferenceEquals(ReportTabs.SelectedItem, UsersTab)) EnsureUsersDataAsync(force: false);
            if (DomainsTab != null && ReferenceEquals(ReportTabs.SelectedItem, DomainsTab))
                EnsureUsersDataAsync(false).ContinueWith(_ => Dispatcher.BeginInvoke(new Action(BuildDomainsTab)), TaskScheduler.Default);
        }

        public void SelectOverviewTab()
        {
            if (ReportTabs != null && OverviewTab != null) ReportTabs.SelectedItem = OverviewTab;
        }

        public void SelectAttendanceTab()
        {
            if (ReportTabs != null && AttendanceTab != null) ReportTabs.SelectedItem = AttendanceTab;
        }

        private void OnPeopleClicked(object sender, RoutedEventArgs e)
        {
            if (PeoplePopup != null) PeoplePopup.IsOpen = !PeoplePopup.IsOpen;
        }

        /// <summary>The "X hidden" chip in the Overview's filter bar also opens the people picker — same thing.</summary>
        private void OnHiddenChipClicked(object sender, MouseButtonEventArgs e)
        {
            if (PeoplePopup != null) PeoplePopup.IsOpen = true;
        }
        private async void OnCategoryRulesClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var cats = Database.GetCategories() ?? new List<string>();
                // With no stored categories the rules dialog still gets a usable default list
                // instead of an empty one.
                if (cats.Count == 0) cats = new List<string> { "Productive", "Unproductive", "Multimedia" };
                var existing = new Dictionary<string, (string Cat, int Score)>(StringComparer.Ordinal);
                // Later entries with the same key replace earlier ones, so each key keeps only one
                // category and score.
                foreach (var r in OrgPolicyClient.FetchCategoryOverrides()) existing[r.Key] = (r.Category, r.Productivity);
                var win = new CategoryRulesWindow(cats, existing) { Owner = this };
                win.ShowDialog();
                // Category rules affect the reports — reload the users data rather than waiting for the next Refresh.
                _usersLoaded = false;
                // The task is discarded on purpose; the dialog is already closed and the reload
                // runs on its own in the background.
                _ = EnsureUsersDataAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open category rules: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>"○ Viewing permissions" — admin-only: define which users a viewer may see.</summary>
        private void OnViewPermsClicked(object sender, RoutedEventArgs e)
        {
            if (!ViewerIsAdmin())
            {
                MessageBox.Show("Viewing permissions can only be opened by an admin.", "Admin only", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            try
            {
                var win = new ViewingPermissionsWindow { Owner = this };
                win.ShowDialog();
                // The admin may have changed what a viewer can see — force the next load to re-fetch.
                _usersLoaded = false;
                LoadAsync();                                                 // overview / attendance / analytics scope
                if (ReferenceEquals(ReportTabs.SelectedItem, UsersTab)) EnsureUsersDataAsync(force: false);   // re-fetch the Unit overview if it's open
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"Team ViewingPermissions: {ex}");
            }
        }

        // ─── Brand & Export ─────────────────────────────────────────────────────

        /// <summary>Populate the Brand & Export card from the stored config.</summary>
        private void LoadBrandingUi()
        {
            try
            {
                if (BrandNameBox != null) BrandNameBox.Text = ReportBranding.CompanyName;
                _pendingLogoSource = null;
                SetLogoPreview(ReportBranding.HasLogo ? ReportBranding.LogoPath : null);
                // A managed PC can view branding but not change it.
                bool managed = false;
                // If the managed check throws, the PC is treated as unmanaged and the branding
                // controls stay editable.
                try { managed = OrgPolicyService.IsManaged; } catch { }
                bool can = !managed;
                if (BrandNameBox != null) BrandNameBox.IsEnabled = can;
                if (BrandChooseBtn != null) BrandChooseBtn.IsEnabled = can;
                if (BrandRemoveBtn != null) BrandRemoveBtn.IsEnabled = can;
                if (BrandSaveBtn != null) BrandSaveBtn.IsEnabled = can;
                if (BrandStatus != null)
                {
                    BrandStatus.Foreground = HexBrush("#64748B");
                    BrandStatus.Text = managed ? "Managed by your office master PC — set the company branding there; it syncs to every PC." : "";
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("LoadBrandingUi: " + ex.Message); }
        }

        private void SetLogoPreview(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                {
                    // Decode fully into memory and release the file handle.
                    var bmp = new BitmapImage();
                    // OnLoad caching decodes the entire image during EndInit, so the stream can be
                    // closed here without leaving a file lock on the logo.
                    using (var fs = System.IO.File.OpenRead(path))
                    {
                        bmp.BeginInit();
                        bmp.CacheOption = BitmapCacheOption.OnLoad;
                        bmp.StreamSource = fs;
                        bmp.EndInit();
                    }
                    // Freezing makes the bitmap read-only and usable from other threads.
                    bmp.Freeze();
                    if (BrandLogoPreview != null) { BrandLogoPreview.Source = bmp; BrandLogoPreview.Visibility = Visibility.Visible; }
                    if (BrandLogoEmpty != null) BrandLogoEmpty.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (BrandLogoPreview != null) { BrandLogoPreview.Source = null; BrandLogoPreview.Visibility = Visibility.Collapsed; }
                    if (BrandLogoEmpty != null) BrandLogoEmpty.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("SetLogoPreview: " + ex.Message); }
        }

        private void OnChooseBrandLogo(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Title = "Choose a company logo",
                Filter = "Images (*.png;*.jpg;*.jpeg;*.gif;*.bmp)|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files (*.*)|*.*"
            };
            if (dlg.ShowDialog(this) != true) return;
            // Holding the path until Save lets the user preview several logos without writing
            // anything.
            _pendingLogoSource = dlg.FileName;              // applied when Save branding is pressed
            SetLogoPreview(dlg.FileName);                    // provisional preview
            if (BrandStatus != null) { BrandStatus.Foreground = HexBrush("#64748B"); BrandStatus.Text = "Logo selected — click Save branding to apply."; }
        }

        private void OnRemoveBrandLogo(object sender, RoutedEventArgs e)
        {
            // An empty string, unlike null, means remove; OnSaveBranding passes this difference on
            // to ApplyAdmin.
            _pendingLogoSource = "";                          // applied on Save (clears the stored logo)
            SetLogoPreview(null);
            if (BrandStatus != null) { BrandStatus.Foreground = HexBrush("#64748B"); BrandStatus.Text = "Logo will be removed when you Save."; }
        }

        /// <summary>Save the Brand & Export settings: name and optional logo.</summary>
        private async void OnSaveBranding(object sender, RoutedEventArgs e)
        {
            // Managed PCs have this button disabled in LoadBrandingUi; the check also keeps a
            // second Save from starting while one is running.
            if (BrandSaveBtn == null || !BrandSaveBtn.IsEnabled) return;
            string name = BrandNameBox?.Text ?? "";
            // The value is read before the await, so choosing another logo during the save does
            // not change what is applied.
            string src = _pendingLogoSource;   // null = unchanged, "" = remove
            BrandSaveBtn.IsEnabled = false;
            if (BrandStatus != null) { BrandStatus.Foreground = HexBrush("#64748B"); BrandStatus.Text = "Saving…"; }
            try
            {
                // The apply step runs on the thread pool so file and icon updates do not block the
                // UI thread.
                bool ok = await Task.Run(() => BrandingManager.ApplyAdmin(src, name));
                if (ok)
                {
                    // Only after success is the pending choice cleared; on failure it is kept so
                    // the user can retry Save.
                    _pendingLogoSource = null;
                    SetLogoPreview(ReportBranding.HasLogo ? ReportBranding.LogoPath : null);
                    // A window-branding failure is ignored because the stored branding has already
                    // been saved by this point.
                    try { ApplyWindowBranding(); } catch { }
                    if (BrandStatus != null) { BrandStatus.Foreground = HexBrush("#166534"); BrandStatus.Text = "Branding saved — title bar & desktop/taskbar/Start-Menu icon updated (logo appears on exports)."; }
                }
                else if (BrandStatus != null) { BrandStatus.Foreground = HexBrush("#991B1B"); BrandStatus.Text = "Save failed — try again."; }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("Branding save: " + ex);
                if (BrandStatus != null) { BrandStatus.Foreground = HexBrush("#991B1B"); BrandStatus.Text = "Save failed: " + ex.Message; }
            }
            finally { BrandSaveBtn.IsEnabled = true; }
        }

        /// <summary>Returns the currently selected date range (per PeriodCombo + the period-nav offset)
        /// as "yyyy-MM-dd" strings.</summary>
        private (string from, string to) CurrentRange()
        {
            var today = DateTime.Today;
            int idx = PeriodCombo.SelectedIndex;          // 0=Today, 1=This week, 2=This month, 3=Custom
            int off = _periodOffset;                      // shifts the period back/forward in whole-period steps
            if (idx == 1) // This week (Monday → Sunday)
            {
                // Shifts .NET's Sunday=0 DayOfWeek so Monday becomes 0; e.g. a Wednesday (3) gives
                // (3+6)%7 = 3 days back to Monday, a Sunday (0) gives 6.
                int dow = ((int)today.DayOfWeek + 6) % 7; // Monday = 0
                var monday = today.AddDays(-dow).AddDays(off * 7);
                // For the current week the end is today; for a past week it is the Sunday six days
                // after that Monday, and the clamp below keeps it from passing today.
                var sunday = off == 0 ? today : monday.AddDays(6);
                if (sunday > today) sunday = today;       // never query into the future
                return (Fmt(monday), Fmt(sunday));
            }
            if (idx == 2) // This month
            {
                // AddMonths(off) on the 1st always lands on a valid first-of-month, so no
                // day-overflow clamping is needed; e.g. off = -1 in March gives Feb 1.
                var first = new DateTime(today.Year, today.Month, 1).AddMonths(off);
                // Last day of a past month is the day before the next month's 1st, e.g. Feb 1 →
                // Mar 1 − 1 day = Feb 28 or 29.
                var last = off == 0 ? today : first.AddMonths(1).AddDays(-1);
                if (last > today) last = today;
                return (Fmt(first), Fmt(last));
            }
            if (idx == 3) // Custom — user-picked window, stepped back/forward by its own length
            {
                var from = FromPicker.SelectedDate ?? today.AddDays(-6);
                var to = ToPicker.SelectedDate ?? today;
                // Reversed pickers are swapped rather than rejected, so a backwards selection
                // still produces a valid range.
                if (to < from) { var t = to; to = from; from = t; }
                // Inclusive day count: Aug 2 to Aug 8 is 6 days apart, so len = 7, and one step
                // back moves both ends by 7 days to Jul 26 to Aug 1.
                int len = (int)(to.Date - from.Date).TotalDays + 1;
                // Unlike week and month, the custom range is not clamped to today here; CanGoNext
                // is what keeps stepping from moving it past today.
                from = from.AddDays(off * len);
                to = to.AddDays(off * len);               // lets the user look back at the previous same-length window
                return (Fmt(from), Fmt(to));
            }
            // Today mode steps one day per offset, so -1 is yesterday and -2 the day before.
            return (Fmt(today.AddDays(off)), Fmt(today.AddDays(off))); // Today
        }

        /// <summary>◀ step back one period.</summary>
        private void OnPeriodPrev(object sender, RoutedEventArgs e)
        {
            _periodOffset--;
            UpdateNavUi();
            LoadAsync();
        }

        /// <summary>▶ step forward — disabled once the next period would start in the future.</summary>
        private void OnPeriodNext(object sender, RoutedEventArgs e)
        {
            if (!CanGoNext()) return;
            _periodOffset++;
            UpdateNavUi();
            LoadAsync();
        }

        /// <summary>True when ▶ is clickable — i.e. the next period doesn't start in the future. For a custom range
        /// this checks the start of the next same-length window against today.</summary>
        private bool CanGoNext()
        {
            if (PeriodCombo == null) return false;
            if (PeriodCombo.SelectedIndex == 3)
            {
                var today = DateTime.Today;
                var from = FromPicker.SelectedDate ?? today.AddDays(-6);
                var to = ToPicker.SelectedDate ?? today;
                if (to < from) { var t = to; to = from; from = t; }
                int len = (int)(to.Date - from.Date).TotalDays + 1;
                // Forward is allowed while the next window still starts on or before today; e.g.
                // with len = 7 and offset 0 the next start is from + 7 days.
                return from.Date.AddDays((_periodOffset + 1) * len) <= today;
            }
            // Fixed periods can never step past the current one, so ▶ is only live while looking
            // at an earlier period.
            return _periodOffset < 0;
        }

        /// <summary>Pill-row label under the arrows (e.g. "Today", "Aug 2 – Aug 8", "August 2025").</summary>
        private string NavLabel()
        {
            var (from, to) = CurrentRange();
            // Parse failures leave DateTime.MinValue; since CurrentRange formats both ends as
            // yyyy-MM-dd, parsing is expected to succeed.
            DateTime.TryParse(from, out var f);
            DateTime.TryParse(to, out var t);
            switch (PeriodCombo.SelectedIndex)
            {
                case 1: return f.ToString("d MMM") + " – " + t.ToString("d MMM");   // weekly →  "Aug 2 – Aug 8"
                case 2: return f.ToString("MMMM yyyy");                             // monthly →  "August 2025"
                case 3: return f.ToString("d MMM") + " – " + t.ToString("d MMM");   // custom   →  "Aug 2 – Aug 8"
                default: // Today
                    if (_periodOffset == 0) return "Today";
                    if (_periodOffset == -1) return "Yesterday";
                    return f.ToString("ddd, d MMM");
            }
        }

        /// <summary>Refresh the arrows' enabled-state and the small period label (hidden while showing the current period to keep the bar clean).</summary>
        private void UpdateNavUi()
        {
            try
            {
                if (PeriodNextBtn != null) PeriodNextBtn.IsEnabled = CanGoNext();
                if (PeriodNavLabel != null)
                {
                    PeriodNavLabel.Text = NavLabel();
                    // Custom ranges always show the label, because the picked dates themselves are
                    // the information; fixed periods hide it only at offset 0.
                    bool isCurrent = (_periodOffset == 0 && PeriodCombo.SelectedIndex != 3);
                    PeriodNavLabel.Visibility = isCurrent ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            catch { }
        }

        /// <summary>Human label for the active period — used in the heading.</summary>
        private string PeriodLabel()
        {
            switch (PeriodCombo.SelectedIndex)
            {
                case 1: return "This week";
                case 2: return "This month";
                case 3: return "Custom range";
                default: return "Today";
            }
        }

        private static string Fmt(DateTime d) => d.ToString("yyyy-MM-dd");

        /// <summary>Changing the period resets the period-nav to "the current one" — back/forward always steps relative to what's now on screen.</summary>
        private void OnPeriodChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any period change starts again from the current period, so an offset left over from
            // the previous period type cannot carry across.
            _periodOffset = 0;
            var custom = PeriodCombo.SelectedIndex == 3;
            FromPicker.Visibility = custom ? Visibility.Visible : Visibility.Collapsed;
            ToPicker.Visibility = custom ? Visibility.Visible : Visibility.Collapsed;
            UpdateNavUi();
            // Custom is excluded because its dates are not confirmed yet; OnCustomDateChanged
            // loads once a picker changes.
            if (!custom) LoadAsync();
        }

        private void OnRefreshClicked(object sender, RoutedEventArgs e) => LoadAsync();

        private void OnCustomDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pickers are given dates in the constructor before _ready is set; this guard
            // keeps those early changes from starting a load.
            if (!_ready || PeriodCombo == null || PeriodCombo.SelectedIndex != 3) return;
            _periodOffset = 0;
            UpdateNavUi();
            LoadAsync();
        }

    }
}
