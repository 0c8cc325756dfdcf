/*
 * Builds and runs the rules dashboard for one user. Each rules tab (app limits, app groups,
 * categories, downtime and free-time schedules, settings, blocked and allowed sites) gets a WPF
 * view, which is mounted once into its tab page through an ElementHost and, depending on the tab,
 * reloaded on later calls. Rule data is read from the shared lists on staticClassApplication,
 * filtered by the current user's Id. Database writes go through the shared context while holding
 * ucCustomDbContextObjLock, with the change tracker cleared around each save. The WinForms row
 * lists for app groups and sites reconcile by id: existing row controls are reused, new ones are
 * added, missing ones are hidden or disposed, and then the filter and counters are refreshed.
 * Small helpers marshal status text and reloads onto the UI thread, and the constructor assigns
 * the user only after the layout polish steps have run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.AppGroups;
using SeldeTro.MyRules.AppLimits;
using SeldeTro.MyRules.Categories;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmRunningApps : System.Windows.Forms.Form
    {
        // ----- App Groups -----
        private bool _appGroupsCardViewInitialized;
        /// <summary>
        /// Row controls cached by app Id, so each render reuses the same AppGroupRow instead of
        /// rebuilding it. Entries are never removed here; rows for apps that disappear are only
        /// hidden.
        /// </summary>
        private readonly Dictionary<int, AppGroupRow> _groupRowsByAppId = new Dictionary<int, AppGroupRow>();
        private Panel _appGroupsContainer;
        private Panel _appGroupsHeader;
        private Label _appGroupsSubtitle;
        private TextBox _appGroupsSearch;
        private Label _appGroupsSortLabel;
        private ComboBox _appGroupsSort;
        private FlowLayoutPanel _appGroupsList;
        private Panel _appGroupsFooter;
        private Label _appGroupsStatus;
        private Button _btnSaveAppGroup;
        private Button _btnSetGroupTime;
        private System.Windows.Forms.Timer _appGroupsSearchDebounce;
        private static readonly Color AGSurfaceBg = Color.White;
        private static readonly Color AGHeaderTitleColor = Color.Black;
        private static readonly Color AGSubtitleColor = Color.FromArgb(107, 114, 128);
        private static readonly Color AGBrandPurple = Color.FromArgb(126, 99, 247);

        // App Groups tab body is a WPF view hosted in an ElementHost.
        private const bool UseWpfAppGroups = true;
        /// <summary>
        /// Null until EnsureAppGroupsWpfView first runs, and that null check is the only guard
        /// against building the view twice. The view is typed dynamic, so calls such as Reload are
        /// bound at run time.
        /// </summary>
        private Control _appGroupsWpfHost;
        private dynamic _appGroupsWpfView;

        /// <summary>
        /// Creates the view on the first call and then calls Reload on every call, the first one
        /// included. EnsureSchedulesWpfViews and EnsureSettingsWpfView differ: they reload only on
        /// later calls.
        /// </summary>
        public void EnsureAppGroupsCardView()
        {
            EnsureAppGroupsWpfView();
            _appGroupsWpfView?.Reload();
        }

        /// <summary>
        /// The view receives the usr and dontaskpwd values that exist at the first call. Later
        /// reassignments of usr (see btnConfigureWorkingHours_Click) are never handed to an
        /// existing view.
        /// </summary>
        private void EnsureAppGroupsWpfView()
        {
            if (_appGroupsWpfHost != null) return;

            _appGroupsWpfView = new MyRules.AppGroups.AppGroupsView(usr, this, dontaskpwd);
            // Dock Fill makes the hosted WPF view take the whole tab page.
            _appGroupsWpfHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Fill,
                Child = _appGroupsWpfView,
                BackColor = AGSurfaceBg
            };
            // BringToFront puts the host above the controls already in tabPage3, so it covers them
            // in z-order.
            tabPage3.Controls.Add(_appGroupsWpfHost);
            _appGroupsWpfHost.BringToFront();
        }

        /// <summary>
        /// Populates (and reconciles) the App Groups flow panel from the current app list.
        /// </summary>
        private void RenderAppGroupRows()
        {
            // Does nothing until the WinForms list panel exists.
            if (_appGroupsList == null) return;

            // A missing app list is treated as empty, so the reconciliation below hides every
            // cached row.
            var apps = staticClassApplication.liRunApps ?? new List<NewRunningApp>();
            // Without a user, -1 is the id matched against UserId in the grouped record and usage
            // filters.
            int currentUserId = usr != null ? usr.Id : -1;

            // Takes the first combined-apps record whose UserId matches. If there is none, no app
            // counts as grouped.
            var groupedRecord = (staticClassApplication.liRunningAppListForCombineds
                                 ?? new List<RunningAppListForCombined>())
                                 .FirstOrDefault(c => c.UserId == currentUserId);

            // Case-insensitive set of grouped exe names. For example, "chrome; Zoom ;;" yields
            // {"chrome", "Zoom"}, so an app whose exename is "ZOOM" still counts as grouped.
            var groupedLookup = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (groupedRecord != null && !string.IsNullOrEmpty(groupedRecord.exenameCsv))
            {
                foreach (var p in groupedRecord.exenameCsv.Split(';'))
                {
                    // Each piece is trimmed, and empty pieces produced by doubled or trailing ';'
                    // are skipped. Because of this the set never holds an empty string.
                    var trimmed = p?.Trim();
                    if (!string.IsNullOrEmpty(trimmed)) groupedLookup.Add(trimmed);
                }
            }

            // Today's usage (seconds) per AppId.
            var todayKey = DateTime.Now.Date;
            // Sums today's usage per AppId for this user. For example, records of 600 s and 300 s
            // for AppId 7 give usageSeconds[7] = 900.
            var usageSeconds = new Dictionary<int, int>();
            var allUsages = staticClassApplication.liAppUserCurrentUsageDayWises
                            ?? new List<AppUserCurrentUsageDayWise>();
            for (int i = 0; i < allUsages.Count; i++)
            {
                var u = allUsages[i];
                if (u.UserId != currentUserId) continue;
                // Compares calendar dates in local time. A record stamped 23:59 yesterday is not
                // counted, even if the session ran past midnight.
                if (u.DtTimestamp.Date != todayKey) continue;
                if (usageSeconds.TryGetValue(u.AppId, out int cur))
                    usageSeconds[u.AppId] = cur + u.DurationInSecUsage;
                else
                    usageSeconds[u.AppId] = u.DurationInSecUsage;
            }

            // Layout is suspended so that adding and resizing many rows causes one layout pass.
            // The finally block resumes it even if a row throws.
            _appGroupsList.SuspendLayout();
            try
            {
                // Ids present in this pass. Every cached row whose id is absent afterwards gets
                // hidden.
                var seenIds = new HashSet<int>();
                foreach (var app in apps)
                {
                    int appId = app.Id;
                    seenIds.Add(appId);
                    // Apps with no usage record today show 0 seconds.
                    int seconds = usageSeconds.TryGetValue(appId, out int s) ? s : 0;
                    // A null exename becomes "". Since the grouped set never contains an empty
                    // string, such an app is never marked as in the group.
                    bool inGroup = groupedLookup.Contains(app.exename ?? string.Empty);

                    // A row is created only the first time an AppId is seen. The ToggleChanged
                    // handler is attached only then, so repeated renders do not stack handlers.
                    if (!_groupRowsByAppId.TryGetValue(appId, out var row))
                    {
                        row = new AppGroupRow { AppId = appId };
                        row.ToggleChanged += (_, __) => UpdateAppGroupStatus();
                        _groupRowsByAppId[appId] = row;
                        _appGroupsList.Controls.Add(row);
                    }

                    // Width is set before AppName so the row lays out its labels at the final width.
                    var clientSize = _appGroupsList.ClientSize;
                    // Target width is the client width minus the scroll bar width minus 4. With a
                    // 700 px list and a 17 px scroll bar that is 679. A value of 300 or less (for
                    // example, before the list has been laid out) leaves the width unchanged.
                    int targetWidth = clientSize.Width - SystemInformation.VerticalScrollBarWidth - 4;
                    if (targetWidth > 300 && row.Width != targetWidth) row.Width = targetWidth;

                    // The friendly name goes to AppName for display, while ExeName keeps the raw
                    // exename that the grouped lookup matches on.
                    row.AppName = ToDisplayName(app.exename);
                    row.ExeName = app.exename;
                    row.IconPath = app.iconPath;
                    row.TodayUsageSeconds = seconds;
                    row.IsInGroup = inGroup;

                    // RefreshDisplay is called after every property is assigned, so the row
                    // repaints once with consistent values.
                    row.RefreshDisplay();
                    // Rows hidden in an earlier pass are shown again when their app returns.
                    if (!row.Visible) row.Visible = true;
                }

                // Hide rows that no longer exist in the source list.
                foreach (var kvp in _groupRowsByAppId)
                {
                    // Stale rows stay in the dictionary and the panel. Hiding them keeps their
                    // controls for reuse if the app reappears.
                    if (!seenIds.Contains(kvp.Key) && kvp.Value.Visible)
                        kvp.Value.Visible = false;
                }
            }
            finally
            {
                _appGroupsList.ResumeLayout();
            }

            // Filter and sort run after reconciliation so they see the final set of rows, and the
            // status is updated last.
            ApplyAppGroupsFilterAndSort();
            UpdateAppGroupStatus();
        }

        /// <summary>
        /// Persists the user's group selection by calling the existing SaveSelectedApps() helper.
        /// </summary>
        private async Task SaveAppGroupAsync()
        {
            // Any exception from SaveSelectedApps is caught and discarded, so the returned task
            // always completes without a fault.
            try
            {
                await SaveSelectedApps();
            }
            catch { }
        }

        // Owns one ToolTip for the whole rules tab.
        internal ToolTip GetRulesToolTip()
        {
            // Created on the first request and then returned every time, so all rule rows share
            // one ToolTip. A tip appears after 450 ms, stays up to 10 s, and moving between
            // controls reshows after 200 ms.
            if (_toolTipRules == null)
                _toolTipRules = new System.Windows.Forms.ToolTip
                {
                    AutoPopDelay = 10000,
                    InitialDelay = 450,
                    ReshowDelay = 200,
                    ShowAlways = true,
                    UseFading = true,
                    UseAnimation = true
                };
            return _toolTipRules;
        }

        // ----- App Limits -----
        private bool _appLimitsCardViewInitialized;
        /// <summary>
        /// App-limit cards cached by app Id, keyed the same way as _groupRowsByAppId.
        /// </summary>
        private readonly Dictionary<int, AppLimitCard> _cardsByAppId = new Dictionary<int, AppLimitCard>();

        private Panel _appLimitsContainer;
        private Panel _appLimitsHeader;
        private Label _appLimitsSubtitle;
        private TextBox _appLimitsSearch;
        private Label _appLimitsSortLabel;
        private ComboBox _appLimitsSort;
        private FlowLayoutPanel _appLimitsCardFlow;
        private Button _btnAddAppLimit;
        private System.Windows.Forms.Timer _searchDebounce;
        private System.Windows.Forms.ToolTip _toolTipRules;

        private static readonly Color SurfaceBg = Color.White;
        private static readonly Color HeaderTitleColor = Color.Black;
        private static readonly Color HeaderSubtitleColor = Color.FromArgb(107, 114, 128);

        // App Limits tab body is a WPF view hosted in an ElementHost.
        private const bool UseWpfAppLimits = true;
        /// <summary>
        /// Null until EnsureAppLimitsWpfView runs. Like the other WPF hosts, that null check is the
        /// once-only guard.
        /// </summary>
        private Control _appLimitsWpfHost;
        private dynamic _appLimitsWpfView;

        /// <summary>
        /// Local data carrier used when sorting app-limit rows.
        /// </summary>
        private sealed class AppLimitRowData
        {
            /// <summary>
            /// One instance per app row. It bundles the values a sort compares so they are computed
            /// once per row rather than once per comparison.
            /// </summary>
            public NewRunningApp App;
            public int TodayUsage;
            public bool HasLimit;
            public bool IsBlocked;
            public int LimitSec;
            public DateTime LastSeen;
            public string DisplayName;
        }

        /// <summary>
        /// One-time builder for the WPF App Limits tab. Mounts an
        /// AppLimitsView (WPF) inside tabPage1 via ElementHost.
        /// </summary>
        private void EnsureAppLimitsWpfView()
        {
            // Builds the view only once. Unlike EnsureAppGroupsCardView, this method never calls
            // Reload.
            if (_appLimitsWpfHost != null) return;

            _appLimitsWpfView = new MyRules.AppLimits.AppLimitsView(usr, this, dontaskpwd);
            _appLimitsWpfHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Fill,
                Child = _appLimitsWpfView,
                BackColor = SurfaceBg
            };
            // The host is added to tabPage1 and brought in front of that page's existing controls.
            tabPage1.Controls.Add(_appLimitsWpfHost);
            _appLimitsWpfHost.BringToFront();
        }

        /// <summary>
        /// Earliest usage timestamp recorded today, or now when nothing was recorded yet.
        /// </summary>
        private static DateTime ResolveTrackingStartedToday(List<AppUserCurrentUsageDayWise> usages, DateTime todayDate)
        {
            // Filters by date only, not by user, so callers pass an already user-filtered list.
            // For example, today's stamps 09:40 and 08:15 return 08:15. The usages list itself
            // must not be null.
            var todays = usages.Where(u => u.DtTimestamp.Date == todayDate).ToList();
            // With no record today, the current time is returned, which makes tracking appear to
            // start now.
            if (todays.Count == 0) return DateTime.Now;
            return todays.Min(u => u.DtTimestamp);
        }

        // Friendly display names for tracked apps
        private static readonly Dictionary<string, string> _friendlyAppNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Minecraft.Windows", "Minecraft" },
            { "WindowsAlarms", "Clock & Alarms" },
            { "WindowsCalculator", "Calculator" },
            { "WindowsColorPicker", "Color Picker" },
            { "WindowsFeedbackHub", "Feedback Hub" },
            { "WindowsMaps", "Maps" },
            { "WindowsSoundRecorder", "Sound Recorder" },
            { "Microsoft.Windows.Photos", "Photos" },
            { "Microsoft.WindowsStore", "Microsoft Store" },
            { "Microsoft.WindowsOfficeHub", "Office" },
            { "Zoom.Zoom", "Zoom" },
            { "WhatsAppDesktop", "WhatsApp" },
            { "Telegram.Desktop", "Telegram" },
            { "Discord", "Discord" },
            { "SlackDesktop", "Slack" },
            { "Skype.Skype", "Skype" }
        };

        /// <summary>
        /// Reverse-lookup: return the original exe/tracking name for a friendly display name.
        /// Falls back to the input if no mapping exists.
        /// </summary>
        internal static string FromDisplayName(string displayName)
        {
            // Null, empty or whitespace input is returned unchanged.
            if (string.IsNullOrWhiteSpace(displayName)) return displayName;
            // Linear scan over the values with a case-insensitive comparison. For example,
            // "calculator" returns "WindowsCalculator" and "Office" returns
            // "Microsoft.WindowsOfficeHub". Any name that is not a value here comes back
            // unchanged.
            foreach (var kv in _friendlyAppNames)
            {
                if (string.Equals(kv.Value, displayName, StringComparison.OrdinalIgnoreCase))
                    return kv.Key;
            }
            return displayName; // already in original form
        }

        /// <summary>
        /// Adds the extra links and shortcuts to the App Limits and App Groups tabs.
        /// </summary>
        public void PolishAppLimitsAndGroupsTabs()
        {
            // Each is wrapped in a try/catch so a layout edge-case can't break the tab.
            try { AddClearAllLimitsLink(); } catch { }
            // Each call has its own try, so a failure adding the first link does not stop the
            // shortcut from being added.
            try { AddGroupedAppsShortcut(); } catch { }
        }

        /// <summary>
        /// Controls added by PolishAppLimitsAndGroupsTabs. They stay null if their helper throws.
        /// </summary>
        private LinkLabel _lnkClearAllLimits;
        private LinkLabel _lnkSetGroupedAppsLimit;
        private Button _btnSetGroupedAppsLimit;

        /// <summary>
        /// Win32 GetGuiResources returns the number of GDI or USER handles held by a process,
        /// depending on uiFlags.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "GetGuiResources")]
        private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

        /// <summary>Confirm + bulk-remove every limit for this user.</summary>
        private async System.Threading.Tasks.Task ClearAllLimitsAsync()
        {
            // Nothing is removed unless AuthenticateParentAction returns true.
            if (!AuthenticateParentAction()) return;

            // Without a user, -1 selects the limits to delete.
            int userId = usr?.Id ?? -1;
            // The database work runs on a thread pool thread so the form stays responsive. The
            // lock serialises it with every other user of the shared context.
            int deleted = await Task.Run(() =>
            {
                int removed = 0;
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    // With no context the lambda returns 0 right away, skipping the cache reload
                    // as well.
                    if (db == null) return 0;
                    // ToList materialises the matches before RemoveRange, and its count becomes
                    // the number reported to the user.
                    var limits = db.AppUserDurationLimits.Where(c => c.UserId == userId).ToList();
                    removed = limits.Count;
                    if (removed > 0)
                    {
                        db.AppUserDurationLimits.RemoveRange(limits);
                        db.SaveChanges();
                        // Detaching all entities after the save keeps later queries on the shared
                        // context from returning stale tracked objects.
                        db.ChangeTracker.Clear();
                    }
                }
                // The cached list is reloaded outside the lock but still on the background thread,
                // before the result is returned.
                UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
                return removed;
            });
            // The pluralisation gives "Removed 1 limit." for one deletion and "Removed 3 limits."
            // for three, so zero reads "Removed 0 limits.".
            staticClassApplication.ShowCustomDialog("Cleared",
                $"Removed {deleted} limit{(deleted == 1 ? "" : "s")}.");

            if (deleted > 0)
            {
                // LoadAllData is queued with BeginInvoke and only when something was deleted, so
                // an empty clear leaves the tabs as they are.
                BeginInvoke(new System.Action(LoadAllData));
            }
        }

        // Emoji shown next to each category name.
        private static readonly Dictionary<string, string> _categoryEmoji = new(StringComparer.OrdinalIgnoreCase)
        {
            { "Game", "🎮" },
            { "Social", "💬" },
            { "Browser", "🌐" },
            { "Productivity", "📈" },
            { "Office", "📈" },
            { "Editor", "✏️" },
            { "Video", "🎬" },
            { "Music", "🎵" },
            { "Other", "📦" },
        };

        // ----- Category filtering -----
        private bool _categoryFilteringViewInitialized;
        /// <summary>
        /// Category rows keyed by name, case-insensitively, so "game" and "Game" address the same
        /// row.
        /// </summary>
        private readonly Dictionary<string, CategoryRow> _catRowsByName = new Dictionary<string, CategoryRow>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Allowed category names as of the last save. SaveCategoriesAsync replaces it with a fresh
        /// case-insensitive set each time.
        /// </summary>
        private HashSet<string> _catInitialAllowed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private Panel _catContainer;
        private Panel _catHeader;
        private Label _catSubtitle;
        private TextBox _catSearch;
        private Label _catFilterLabel;
        private ComboBox _catFilter;
        private FlowLayoutPanel _catList;
        private Panel _catFooter;
        private Label _catStatus;
        private Button _btnSaveCat;
        private System.Windows.Forms.Timer _catSearchDebounce;

        private static readonly Color CatSurfaceBg = Color.White;
        private static readonly Color CatHeaderTitleColor = Color.Black;
        private static readonly Color CatSubtitleColor = Color.FromArgb(107, 114, 128);
        private static readonly Color CatBrandPurple = Color.FromArgb(126, 99, 247);
        private static readonly Color CatGrayDisabled = Color.FromArgb(224, 224, 224);
        private static readonly Color CatGrayDisabledText = Color.FromArgb(160, 160, 160);

        private const bool UseWpfCategories = true;
        private Control _categoriesWpfHost;
        private dynamic _categoriesWpfView;

        // ----- Main dashboard chrome -----
        private const bool UseWpfChrome = true;
        private Control _chromeWpfHost;
        private dynamic _chromeWpfView;

        /// <summary>
        /// Overlay hidden by HideBusy. When it is null, HideBusy does nothing.
        /// </summary>
        private Panel _busyOverlay;

        private bool isUpdatingDuration;
        private bool dontaskpwd;
        private User usr;
        private List<string> allCategories;
        private List<string> globalCategories;
        private BindingSource bindingSource;
        private DataTable categoriesDataTable;
        /// <summary>
        /// Static, so one lock object is shared by every instance of this form.
        /// </summary>
        private static readonly object _whitelistLock = new object();
        private SeldeTro.UtilityFolder.InfoIcon _tabHelpIcon;
        private Dictionary<int, string> previousSelections = new Dictionary<int, string>();
        /// <summary>
        /// Initial and maximum count of 1, so at most one caller holds it at a time; WaitAsync lets
        /// async code wait without blocking a thread.
        /// </summary>
        private readonly SemaphoreSlim durationUpdateLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// One state object per sites tab. GetSiteState picks between this one and _allowState by
        /// SiteListMode.
        /// </summary>
        private readonly SiteViewState _blockState = new SiteViewState();
        private readonly SiteViewState _allowState = new SiteViewState();

        private const int TabHeaderHeight = 56;
        private const int SearchBoxWidth = 200;
        private const int RightPanelWidth = 360;
        private bool _tabHeadersPolished;

        /// <summary>
        /// InitializeComponent runs first so the polish and wiring steps find their designer
        /// controls. usr and dontaskpwd are stored only after those steps, so none of them can rely
        /// on the user.
        /// </summary>
        public frmRunningApps(User usr, bool dontaskpwd = false)
        {
            InitializeComponent();
            // The form gets no taskbar button of its own.
            ShowInTaskbar = false;
            AddMaxDeleteControls();
            ConfigureTimePickers();
            PolishSettingsTab();
            PolishAppLimitsAndGroupsTabs();
            PolishTabHeaders();
            WireSettingsDirtyTracker();
            this.usr = usr;
            this.dontaskpwd = dontaskpwd;
            LocalizeUi();
            // CultureChanged is subscribed here and removed in FormClosed, so the event no longer
            // refers to the closed form.
            LocalizationManager.CultureChanged += OnUiCultureChanged;
            FormClosed += (s, e) => LocalizationManager.CultureChanged -= OnUiCultureChanged;
        }

        private void OnUiCultureChanged(object s, EventArgs e)
        {
            // Culture changes arriving after disposal are ignored.
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                // BeginInvoke queues LocalizeUi onto the UI thread without waiting, so the thread
                // that raised the culture change is not blocked.
                BeginInvoke(new System.Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }

        private void UpdateTimeSettings()
        {
            // Unlike OnUiCultureChanged, this uses Invoke, which blocks the calling thread until
            // UpdateTimeSettingsInternal finishes on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new System.Action(UpdateTimeSettingsInternal));
                return;
            }
            UpdateTimeSettingsInternal();
        }

        private void SafeInitializeDataGridView()
        {
            // Same blocking marshal pattern: grid initialisation always runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new System.Action(InitializeDataGridView));
                return;
            }
            InitializeDataGridView();
        }

        private void SafeLoadCategories()
        {
            // LoadCategories is run on the UI thread, with the caller waiting for it to finish.
            if (InvokeRequired)
            {
                Invoke(new System.Action(LoadCategories));
                return;
            }
            LoadCategories();
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // Only combo box editors are changed; other editing controls pass through
                // untouched.
                if (e.Control is ComboBox combo)
                {
                    combo.DropDownStyle = ComboBoxStyle.DropDownList;
                    // The grid reuses its editing control across cells, so the handler is removed
                    // before it is added. This keeps exactly one subscription however often
                    // editing starts.
                    combo.DropDown -= ComboBox_DropDown;
                    combo.DropDown += ComboBox_DropDown;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets DroppedDown back to false as soon as the list opens, so the drop-down list closes
        /// right after it appears.
        /// </summary>
        private void ComboBox_DropDown(object sender, EventArgs e) => ((ComboBox)sender).DroppedDown = false;

        /// <summary>
        /// Refilters the applications grid on every keystroke in the search box.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e) => FilterDataGridView(txtbxApplicationSearch.Text);

        /// <summary>
        /// Reads the cached whitelist filtered to the current user; usr must not be null here.
        /// </summary>
        private List<WhiteList> GetUrlExceptionList() =>
            staticClassApplication.liWhitelist.Where(c => c.UserId == usr.Id).ToList();

        private List<BlackList> GetUrlDenyList() =>
            staticClassApplication.liBlacklist.Where(c => c.UserId == usr.Id).ToList();

        /// <summary>
        /// The entry is found in the cached list and then removed through the shared context while
        /// holding the lock. Afterwards the change tracker is cleared and the cache is reloaded
        /// from the database.
        /// </summary>
        private void DeleteUrlException(int id)
        {
            var entry = staticClassApplication.liWhitelist.Where(c => c.Id == id).FirstOrDefault();
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.liWhitelist.Remove(entry);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
            UtilityCl.LoadListOfWhiteListFromDb();
        }

        /// <summary>
        /// Blacklist counterpart of DeleteUrlException: same order of lookup, removal, save,
        /// tracker clear and cache reload.
        /// </summary>
        private void DeleteUrlDeny(int id)
        {
            var entry = staticClassApplication.liBlacklist.Where(c => c.Id == id).FirstOrDefault();
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.liBlacklist.Remove(entry);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
            UtilityCl.LoadListOfBlackListFromDb();
        }

        private void ShowBlockStatus(string message, Color color)
        {
            // When called off the UI thread, the colour and text are set inside Invoke on the
            // label's thread, and the call waits for that to finish.
            if (lblBlockSaveStatus.InvokeRequired)
            {
                lblBlockSaveStatus.Invoke(new System.Action(() =>
                {
                    lblBlockSaveStatus.ForeColor = color;
                    lblBlockSaveStatus.Text = message;
                }));
                return;
            }
            lblBlockSaveStatus.ForeColor = color;
            lblBlockSaveStatus.Text = message;
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
            // Any old status message is cleared when the tab index changes.
            lblApplicationSaveStatus.Text = string.Empty;
        }

        /// <summary>
        /// Clears the app-wide reference to this form as it closes.
        /// </summary>
        private void frmRunningApps_FormClosing(object sender, FormClosingEventArgs e) => staticClassApplication.frmRunningAppsObj = null;

        private void ShowStatus(string message, Color color)
        {
            if (lblTimeblockSaveStatus.InvokeRequired)
            {
                lblTimeblockSaveStatus.Invoke(new System.Action(() =>
                {
                    lblTimeblockSaveStatus.Text = message;
                    lblTimeblockSaveStatus.ForeColor = color;
                }));
                return;
            }
            lblTimeblockSaveStatus.Text = message;
            lblTimeblockSaveStatus.ForeColor = color;
        }

        private void cmbxScreenCaptureInterval_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 arrives when there is no item to draw, for example an empty
            // selection, so nothing is painted.
            if (e.Index < 0) return;
            var combo = (ComboBox)sender;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // The selected item gets the system highlight background; every other item is drawn on
            // white.
            if (selected)
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            else
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            // The brush created here is disposed by the using block, while the system and stock
            // brushes above are shared and are not disposed.
            using (Brush brush = new SolidBrush(selected ? SystemColors.HighlightText : combo.ForeColor))
            {
                e.Graphics.DrawString(combo.Items[e.Index].ToString(), combo.Font, brush, e.Bounds);
            }
            e.DrawFocusRectangle();
        }

        private void dgvCombinedApps_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            var row = dgvCombinedApps.Rows[e.RowIndex];
            // Column 2's value decides the colour: true paints the row light green, anything else
            // white.
            if (Convert.ToBoolean(row.Cells[2].Value))
                row.DefaultCellStyle.BackColor = Color.FromArgb(230, 255, 230);
            else
                row.DefaultCellStyle.BackColor = Color.White;
        }

        /// <summary>
        /// Grid data errors are suppressed rather than thrown.
        /// </summary>
        private void dgvApplications_DataError(object sender, DataGridViewDataErrorEventArgs e) => e.ThrowException = false;

        private void dgvAgeRelated_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                var row = dgvAgeRelated.Rows[e.RowIndex];
                // A false value in column 1 paints the row light red. The try swallows any
                // exception from the row lookup or the conversion.
                if (!Convert.ToBoolean(row.Cells[1].Value))
                    row.DefaultCellStyle.BackColor = Color.FromArgb(255, 232, 232);
                else
                    row.DefaultCellStyle.BackColor = Color.White;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pass 2: builder is Ensure + Reload. Mounts a CategoriesView (WPF) on tabPage8.
        /// </summary>
        private void EnsureCategoriesWpfView()
        {
            // Builds the categories view once on tabPage8. No Reload is issued here.
            if (_categoriesWpfHost != null) return;

            _categoriesWpfView = new MyRules.Categories.CategoriesView(usr, this, dontaskpwd);
            _categoriesWpfHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Fill,
                Child = _categoriesWpfView,
                BackColor = CatSurfaceBg
            };
            tabPage8.Controls.Add(_categoriesWpfHost);
            _categoriesWpfHost.BringToFront();
        }

        /// <summary>
        /// Persists the per-category allow/block state for this user.
        /// </summary>
        private async Task SaveCategoriesAsync()
        {
            // The list starts with the "--Select--" entry, followed by the names of rows that are
            // still live and marked allowed.
            var marked = new List<string> { "--Select--" };
            marked.AddRange(_catRowsByName.Values
                .Where(r => r != null && !r.IsDisposed && r.IsAllowed)
                .Select(r => r.CategoryName));

            // The save runs synchronously on the calling thread before any button feedback is
            // shown.
            staticClassApplication.SaveAppCategoryOfCombined(usr, marked);

            if (_btnSaveCat != null && !_btnSaveCat.IsDisposed)
            {
                _btnSaveCat.Text = "Saving…";
                _btnSaveCat.Enabled = false;
            }

            // Button feedback lasts about 3.6 s: "Saving…" for 1.8 s, then "Saved ✓" for 1.8 s,
            // then the dirty state is recomputed.
            await Task.Delay(1800);

            // The form may have closed during the delay, so it is checked again before touching
            // controls.
            if (this.IsDisposed) return;
            this.Invoke((MethodInvoker)(() =>
            {
                if (_btnSaveCat == null || _btnSaveCat.IsDisposed) return;
                _btnSaveCat.Text = "Saved ✓";
                // The snapshot is taken from the rows as they are now, so any toggles made during
                // the first delay count as saved.
                _catInitialAllowed = _catRowsByName.Values
                    .Where(r => r != null && !r.IsDisposed && r.IsAllowed)
                    .Select(r => r.CategoryName)
                    .ToHashSet(StringComparer.OrdinalIgnoreCase);
            }));
            await Task.Delay(1800);

            if (this.IsDisposed) return;
            // After the second pause, UpdateCategoryDirtyState runs on the UI thread, provided the
            // button still exists.
            this.Invoke((MethodInvoker)(() =>
            {
                if (_btnSaveCat == null || _btnSaveCat.IsDisposed) return;
                UpdateCategoryDirtyState();
            }));
        }

        public void NotifyWpfChromeLoaded()
        {
            // No-op when the chrome view has not been created.
            _chromeWpfView?.HideLoadingOverlay();
        }

        private void HideBusy()
        {
            if (_busyOverlay != null) _busyOverlay.Visible = false;
        }

        /// <summary>
        /// Shows or hides the employee mode specific UI elements
        /// </summary>
        private void UpdateEmployeeModeDisplay()
        {
            // Only a checked employee radio button counts; a null control reads as not employee
            // mode.
            bool isEmployeeMode = rbModeEmployee?.Checked == true;

            // Enable/disable the configure button
            if (btnConfigureWorkingHours != null)
            {
                btnConfigureWorkingHours.Visible = isEmployeeMode;
            }

            // Trigger tab change to refresh the current tab's display with new mode
            button6.PerformClick();
        }

        /// <summary>
        /// Opens the employee working hours configuration form
        /// </summary>
        private void btnConfigureWorkingHours_Click(object sender, EventArgs e)
        {
            using (var configForm = new frmConfigureWorkingHours(usr, dontaskpwd))
            {
                // usr is refreshed only when the dialog returns OK; cancelling leaves the current
                // object in place.
                if (configForm.ShowDialog() == DialogResult.OK)
                {
                    // Re-read user data from database to confirm
                    usr = staticClassApplication.liUsers.FirstOrDefault(u => u.Id == usr.Id);
                    UpdateEmployeeModeDisplay();
                }
            }
        }

        private void rbModeProductivity_CheckedChanged(object sender, EventArgs e)
        {
            // Only shows or hides the working-hours button. Unlike UpdateEmployeeModeDisplay, it
            // does not click button6.
            bool isEmployeeMode = rbModeEmployee?.Checked == true;

            // Hides/shows the "Set Working Hours" button based on the selected work mode
            if (btnConfigureWorkingHours != null)
            {
                btnConfigureWorkingHours.Visible = isEmployeeMode;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Standard disposal: the designer component container is disposed only on an explicit
            // Dispose, then the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ----- Schedules WPF panes -----
        // The downtime and free-time tabs each host a SchedulesView (WPF).
        private const bool UseWpfSchedules = true;
        private Control _downtimeWpfHost;
        private dynamic _downtimeWpfView;
        private Control _freeTimeWpfHost;
        private dynamic _freeTimeWpfView;

        /// <summary>
        /// Creates both Schedules WPF views on first call and reloads them afterwards.
        /// </summary>
        public void EnsureSchedulesWpfViews()
        {
            if (_downtimeWpfHost == null)
            {
                // The downtime and free-time panes use the same view class, told apart by
                // TimeSlotMode, and sit on tabPage2 and tabPage7.
                _downtimeWpfView = new Dashboard.Schedules.SchedulesView(Dashboard.Schedules.TimeSlotMode.Downtime, usr, this, dontaskpwd);
                _downtimeWpfHost = new System.Windows.Forms.Integration.ElementHost
                {
                    Dock = DockStyle.Fill,
                    Child = _downtimeWpfView
                };
                tabPage2.Controls.Add(_downtimeWpfHost);
                _downtimeWpfHost.BringToFront();
            }
            else
            {
                _downtimeWpfView?.Reload();
            }

            if (_freeTimeWpfHost == null)
            {
                _freeTimeWpfView = new Dashboard.Schedules.SchedulesView(Dashboard.Schedules.TimeSlotMode.FreeTime, usr, this, dontaskpwd);
                _freeTimeWpfHost = new System.Windows.Forms.Integration.ElementHost
                {
                    Dock = DockStyle.Fill,
                    Child = _freeTimeWpfView
                };
                tabPage7.Controls.Add(_freeTimeWpfHost);
                _freeTimeWpfHost.BringToFront();
            }
            else
            {
                _freeTimeWpfView?.Reload();
            }
        }

        // ----------- Settings dirty tracker -----------
        private bool _settingsDirtyArmed = false;
        private static readonly Color SettingsDirtyAmber = Color.FromArgb(0xC9, 0x88, 0x1F);
        private static readonly Color SettingsBrandDark;
        private static readonly Color SettingsSection;
        private static readonly Color SettingsDivider;
        private static readonly Color SettingsAccentBar;

        private const bool UseWpfSettings = true;
        private Control _settingsWpfHost;
        private dynamic _settingsWpfView;

        /// <summary>
        /// Hooks every settings control to the dirty tracker.
        /// </summary>
        public void WireSettingsDirtyTracker()
        {
            if (chkbxRandomPics != null) chkbxRandomPics.CheckedChanged += OnAnySettingChanged;
            if (cmbxScreenCaptureInterval != null) cmbxScreenCaptureInterval.SelectedIndexChanged += OnAnySettingChanged;
            if (chkbxSendScreenshotInMail != null) chkbxSendScreenshotInMail.CheckedChanged += OnAnySettingChanged;
            if (chkbxAllowDelete != null) chkbxAllowDelete.CheckedChanged += OnAnySettingChanged;
            if (nudMaxDeletesPerDay != null) nudMaxDeletesPerDay.ValueChanged += OnAnySettingChanged;
            if (chkbxCloseWindowOnViolation != null) chkbxCloseWindowOnViolation.CheckedChanged += OnAnySettingChanged;
            if (rbModeEmployee != null) rbModeEmployee.CheckedChanged += OnAnySettingChanged;
            if (rbModeParent != null) rbModeParent.CheckedChanged += OnAnySettingChanged;
            if (rbModeProductivity != null) rbModeProductivity.CheckedChanged += OnAnySettingChanged;
        }

        /// <summary>
        /// Sets _settingsDirtyArmed, which starts out false.
        /// </summary>
        public void ArmSettingsDirtyTracker() => _settingsDirtyArmed = true;

        /// <summary>
        /// Hosts a SettingsView WPF panel on tabPage6.
        /// Idempotent: creates once, reloads thereafter.
        /// </summary>
        public void EnsureSettingsWpfView()
        {
            // Created once on tabPage6; later calls only reload the existing view.
            if (_settingsWpfHost == null)
            {
                _settingsWpfView = new Dashboard.Settings.SettingsView(usr, this, dontaskpwd);
                _settingsWpfHost = new System.Windows.Forms.Integration.ElementHost
                {
                    Dock = DockStyle.Fill,
                    Child = _settingsWpfView,
                };
                tabPage6.Controls.Add(_settingsWpfHost);
                _settingsWpfHost.BringToFront();
            }
            else
            {
                _settingsWpfView?.Reload();
            }
        }

        /// <summary>
        /// Loosens the spacing of the screenshot monitoring controls.
        /// </summary>
        private void RelaxMonitoringRowSpacing()
        {
            // Without the container panel, none of the spacing is applied.
            if (flowLayoutPanel19 == null)
                return;

            // Container 1: Eye Monitoring.
            if (chkbxRandomPics != null)
            {
                // Padding values are left, top, right, bottom. SetFlowBreak starts a new line
                // after the control, so each option gets its own line.
                chkbxRandomPics.Margin = new Padding(0, 4, 0, 0);
                chkbxRandomPics.Padding = new Padding(0);
                flowLayoutPanel19.SetFlowBreak(chkbxRandomPics, true);
            }
            if (label6 != null)
                label6.Margin = new Padding(28, 12, 8, 0);
            if (cmbxScreenCaptureInterval != null)
            {
                cmbxScreenCaptureInterval.Margin = new Padding(0, 10, 0, 0);
                flowLayoutPanel19.SetFlowBreak(cmbxScreenCaptureInterval, true);
            }
            if (chkbxSendScreenshotInMail != null)
            {
                chkbxSendScreenshotInMail.Margin = new Padding(0, 10, 0, 0);
                chkbxSendScreenshotInMail.Padding = new Padding(0);
                flowLayoutPanel19.SetFlowBreak(chkbxSendScreenshotInMail, true);
            }
            if (chkbxAllowDelete != null)
            {
                chkbxAllowDelete.Margin = new Padding(0, 10, 0, 0);
                chkbxAllowDelete.Padding = new Padding(0);
            }
            if (lblMaxDeletes != null)
                lblMaxDeletes.Margin = new Padding(28, 14, 8, 0);
            if (nudMaxDeletesPerDay != null)
                nudMaxDeletesPerDay.Margin = new Padding(0, 10, 0, 0);
        }

        // ----- Allowed Sites + Blocked Sites -----
        // Both tabs host a SitesView (WPF) in an ElementHost, discriminated by SiteListMode.
        private const bool UseWpfSites = true;
        private Control _blockSitesWpfHost;
        private dynamic _blockSitesWpfView;
        private Control _allowSitesWpfHost;
        private dynamic _allowSitesWpfView;

        private static readonly Color SitesSurfaceBg = Color.White;
        private static readonly Color SitesTitleColor = Color.Black;
        private static readonly Color SitesSubtitleColor = Color.FromArgb(107, 114, 128);
        private static readonly Color SitesRedAccent = Color.FromArgb(190, 50, 50);
        private static readonly Color SitesGreenAccent = Color.FromArgb(40, 140, 80);

        /// <summary>
        /// WinForms state for one sites tab. RowsById is initialised on construction, so it is
        /// never null.
        /// </summary>
        private class SiteViewState
        {
            public bool Initialized;
            public Panel Container;
            public Panel Header;
            public Label Subtitle;
            public Label Helper;
            public TextBox Search;
            public Label Count;
            public Button AddBtn;
            public FlowLayoutPanel List;
            public System.Windows.Forms.Timer SearchDebounce;
            public Dictionary<int, SiteListRow> RowsById = new Dictionary<int, SiteListRow>();
        }

        /// <summary>
        /// A value-type snapshot of one site entry. Note is filled only for allowed sites and stays
        /// null for blocked ones.
        /// </summary>
        private struct SiteRowData
        {
            public int Id;
            public string Url;
            public bool FullDomain;
            public bool FullYoutubeChannel;
            public string YoutubeChannelName;
            public string Note;
        }

        /// <summary>
        /// Every mode other than Block maps to the allow state.
        /// </summary>
        private SiteViewState GetSiteState(SiteListMode mode)
            => mode == SiteListMode.Block ? _blockState : _allowState;

        /// <summary>
        /// Ensures the block-mode sites view exists and reloads it.
        /// </summary>
        public void EnsureBlockSitesView()
        {
            // Creates the view if needed and then reloads it, the first call included.
            EnsureSitesWpfView(SiteListMode.Block);
            _blockSitesWpfView?.Reload();
        }

        /// <summary>Public shim for the allow-mode sites tab.</summary>
        public void EnsureAllowSitesView()
        {
            EnsureSitesWpfView(SiteListMode.Allow);
            _allowSitesWpfView?.Reload();
        }

        private void EnsureSitesWpfView(SiteListMode mode)
        {
            bool isBlock = mode == SiteListMode.Block;
            // Each mode checks its own host, so the two tabs are built independently.
            if (isBlock && _blockSitesWpfHost != null) return;
            if (!isBlock && _allowSitesWpfHost != null) return;

            var view = new MyRules.Sites.SitesView(mode, usr, this, dontaskpwd);
            var host = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Fill,
                Child = view,
                BackColor = SitesSurfaceBg,
            };
            (isBlock ? tabPage4 : tabPage5).Controls.Add(host);
            host.BringToFront();

            // The host and view fields are set only after the host has been added to its tab page.
            if (isBlock) { _blockSitesWpfHost = host; _blockSitesWpfView = view; }
            else { _allowSitesWpfHost = host; _allowSitesWpfView = view; }
        }

        /// <summary>
        /// Reads the current rows from staticClassApplication.liBlacklist /
        /// liWhitelist for the given mode and user.
        /// </summary>
        private List<SiteRowData> ReadSiteRowData(SiteListMode mode, int userId)
        {
            if (mode == SiteListMode.Block)
            {
                // Missing cache lists are treated as empty. Block rows leave Note unset.
                return (staticClassApplication.liBlacklist ?? new List<BlackList>())
                    .Where(b => b.UserId == userId)
                    .Select(b => new SiteRowData
                    {
                        Id = b.Id,
                        Url = b.urlExcluded,
                        FullDomain = b.fullDomainAllow,
                        FullYoutubeChannel = b.fullYoutubeChannelAllow,
                        YoutubeChannelName = b.youtubeChannelName,
                    })
                    .ToList();
            }

            // Allowed rows also carry ApprovalNote(w) as their note.
            return (staticClassApplication.liWhitelist ?? new List<WhiteList>())
                .Where(w => w.UserId == userId)
                .Select(w => new SiteRowData
                {
                    Id = w.Id,
                    Url = w.urlExcluded,
                    FullDomain = w.fullDomainAllow,
                    FullYoutubeChannel = w.fullYoutubeChannelAllow,
                    YoutubeChannelName = w.youtubeChannelName,
                    Note = ApprovalNote(w)
                })
                .ToList();
        }

        private void RenderSiteRows(SiteListMode mode)
        {
            var s = GetSiteState(mode);
            if (s.List == null) return;

            int userId = usr?.Id ?? -1;
            var rows = ReadSiteRowData(mode, userId);

            // Layout is suspended for the whole reconciliation and resumed in finally.
            s.List.SuspendLayout();
            try
            {
                // Width is the client width minus the scroll bar width minus 4. For example, 500
                // with a 17 px scroll bar gives 479, while any result of 300 or less falls back to
                // 660.
                int targetWidth = s.List.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4;
                if (targetWidth <= 300) targetWidth = 660;

                var seenIds = new HashSet<int>();
                foreach (var row in rows)
                {
                    seenIds.Add(row.Id);

                    // A card is created once per record id. Its remove handler captures the id and
                    // mode at creation, so later renders do not add more handlers.
                    if (!s.RowsById.TryGetValue(row.Id, out var card))
                    {
                        card = new SiteListRow { Mode = mode, RecordId = row.Id };
                        int captured = row.Id;
                        card.RemoveClicked += async (_, __) => await OnRemoveSiteClicked(captured, mode);
                        s.RowsById[row.Id] = card;
                        s.List.Controls.Add(card);
                    }

                    // Card values are overwritten on every render, so edits made elsewhere show up
                    // after the next render.
                    card.Url = row.Url;
                    card.FullDomain = row.FullDomain;
                    card.FullYoutubeChannel = row.FullYoutubeChannel;
                    card.YoutubeChannelName = row.YoutubeChannelName;
                    card.Note = row.Note;
                    if (card.Width != targetWidth) card.Width = targetWidth;
                    card.RefreshDisplay();
                }

                // Iterates a snapshot so entries can be removed from RowsById inside the loop.
                // Unlike app-group rows, stale site cards are removed and disposed rather than
                // hidden.
                foreach (var stale in s.RowsById.ToList())
                {
                    if (!seenIds.Contains(stale.Key))
                    {
                        s.List.Controls.Remove(stale.Value);
                        // A failing Dispose is ignored so the dictionary entry is still removed.
                        try { stale.Value.Dispose(); } catch { }
                        s.RowsById.Remove(stale.Key);
                    }
                }
            }
            finally
            {
                s.List.ResumeLayout();
            }

            ApplySiteFilter(mode);
            // The count passed is the total number of this user's entries, not the number left
            // visible by the search filter.
            UpdateSiteCount(mode, rows.Count);
        }

        private void ApplySiteFilter(SiteListMode mode)
        {
            var s = GetSiteState(mode);
            if (s.List == null) return;
            // A null search box counts as an empty term, and the term is trimmed before matching.
            string term = (s.Search?.Text ?? string.Empty).Trim();

            s.List.SuspendLayout();
            try
            {
                foreach (var card in s.RowsById.Values)
                {
                    if (card == null || card.IsDisposed) continue;
                    // An empty term shows every card. Otherwise a case-insensitive substring match
                    // on the URL or the channel name is enough: "tube" matches "youtube.com".
                    bool visible = string.IsNullOrEmpty(term)
                        || (card.Url ?? string.Empty).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0
                        || (card.YoutubeChannelName ?? string.Empty).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0;
                    // Visible is written only when it changes, avoiding needless layout work.
                    if (card.Visible != visible) card.Visible = visible;
                }
            }
            finally
            {
                s.List.ResumeLayout();
            }
        }

        /// <summary>
        /// Opens the Add Site modal, inserts the entry into BlackList/WhiteList
        /// and repaints the list.
        /// </summary>
        private async Task OnAddSiteClicked(SiteListMode mode)
        {
            // The dialog is modal, owned by this form, and disposed when the method ends.
            using var dlg = new FrmAddSiteDialog(mode);
            var result = dlg.ShowDialog(this);
            if (result != DialogResult.OK) return;

            string url = dlg.ResultUrl;
            // Input shorter than 4 characters after trimming is dropped without a message; "a.b"
            // is rejected, "a.bc" accepted.
            if ((url ?? string.Empty).Trim().Length < 4) return;

            bool fullDomain = dlg.ResultFullDomain;
            bool fullYt = dlg.ResultFullYoutubeChannel;
            string ytName = dlg.ResultYoutubeChannelName ?? string.Empty;

            int userId = usr?.Id ?? -1;

            // The insert runs through PerformActionWithBusyAsync, and the list is re-rendered once
            // it finishes.
            await PerformActionWithBusyAsync(() => InsertSiteEntry(mode, url, userId, fullDomain, fullYt, ytName));
            RenderSiteRows(mode);
        }

        private void InsertSiteEntry(SiteListMode mode, string url, int userId, bool fullDomain, bool fullYt, string ytName)
        {
            // Host-normalised lowercase key plus the URL as the user typed it.
            string hostKey = (url ?? string.Empty).Trim().ToLowerInvariant();
            // Two forms of the same input: "  YouTube.com/Kids " is stored as urlExcluded
            // "youtube.com/kids" and as UrlAsTyped "YouTube.com/Kids".
            string truthful = (url ?? string.Empty).Trim();
            string channel = ytName ?? string.Empty;

            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // Clearing first means only the new entry is tracked when SaveChanges runs. The
                // second clear leaves the shared context empty for its next user.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();

                if (mode == SiteListMode.Block)
                {
                    // Block entries use the same fullDomainAllow and fullYoutubeChannelAllow
                    // fields as allow entries; only the target table differs.
                    var entry = new BlackList
                    {
                        urlExcluded = hostKey,
                        UserId = userId,
                        DtTimestamp = DateTime.Now,
                        fullDomainAllow = fullDomain,
                        fullYoutubeChannelAllow = fullYt,
                        youtubeChannelName = channel,
                        UrlAsTyped = truthful,
                    };
                    staticClassApplication.ucCustomDbContextObj.liBlacklist.Add(entry);
                }
                else
                {
                    var entry = new WhiteList
                    {
                        urlExcluded = hostKey,
                        UserId = userId,
                        DtTimestamp = DateTime.Now,
                        fullDomainAllow = fullDomain,
                        fullYoutubeChannelAllow = fullYt,
                        youtubeChannelName = channel,
                        UrlAsTyped = truthful,
                    };
                    staticClassApplication.ucCustomDbContextObj.liWhitelist.Add(entry);
                }

                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        /// <summary>
        /// Handles the Remove link click on a SiteListRow by deleting the
        /// entry through DeleteSiteEntry and repainting the list.
        /// </summary>
        private async Task OnRemoveSiteClicked(int recordId, SiteListMode mode)
        {
            // Deletes through PerformActionWithBusyAsync, then re-renders; the stale card is
            // removed by that render.
            await PerformActionWithBusyAsync(() => DeleteSiteEntry(mode, recordId));
            RenderSiteRows(mode);
        }

        private void DeleteSiteEntry(SiteListMode mode, int recordId)
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // With the tracker cleared, Find cannot return a tracked copy and looks the key up
                // in the database.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                if (mode == SiteListMode.Block)
                {
                    var entry = staticClassApplication.ucCustomDbContextObj.liBlacklist.Find(recordId);
                    // An unknown id removes nothing, and the SaveChanges below then has no changes
                    // to write.
                    if (entry != null) staticClassApplication.ucCustomDbContextObj.liBlacklist.Remove(entry);
                }
                else
                {
                    var entry = staticClassApplication.ucCustomDbContextObj.liWhitelist.Find(recordId);
                    if (entry != null) staticClassApplication.ucCustomDbContextObj.liWhitelist.Remove(entry);
                }
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        // ----- Designer controls -----
        private IContainer components;
        private DataGridView dgvApplications;
        private TextBox txtbxApplicationSearch;
        private CheckBox chkbxTimeOne;
        private DateTimePicker dtpTimeOneStart;
        private DateTimePicker dtpTimeOneEnd;
        private DateTimePicker dtpTimeTwoEnd;
        private DateTimePicker dtpTimeTwoStart;
        private CheckBox chkbxTimeTwo;
        private DateTimePicker dtpTimeThreeEnd;
        private DateTimePicker dtpTimeThreeStart;
        private CheckBox chkbxTimeThree;
        /// <summary>
        /// Tab pages as used by the Ensure methods above: tabPage1 app limits, tabPage2 downtime,
        /// tabPage3 app groups, tabPage4 blocked sites, tabPage5 allowed sites, tabPage6 settings,
        /// tabPage7 free time, tabPage8 categories.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private CheckBox chkbxFullDomainDeny;
        /// <summary>
        /// Written only through ShowBlockStatus, which marshals to the UI thread.
        /// </summary>
        private Label lblBlockSaveStatus;
        private TextBox txtbxBlockSearch;
        private DataGridView dgvDeny;
        private Label label3;
        private TextBox txtbxUrlBlock;
        private TabPage tabPage5;
        private TextBox txtbxAllowSearch;
        private DataGridView dgvAllow;
        private TabPage tabPage6;
        private BindingSource bsAllow;
        private BindingSource bsDeny;
        /// <summary>
        /// Rows are tinted by dgvCombinedApps_RowPrePaint from the value in column 2.
        /// </summary>
        private DataGridView dgvCombinedApps;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel4;
        /// <summary>
        /// Written only through ShowStatus, which marshals to the UI thread.
        /// </summary>
        private Label lblTimeblockSaveStatus;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel6;
        private FlowLayoutPanel flowLayoutPanel11;
        /// <summary>
        /// Cleared by tabControl1_TabIndexChanged.
        /// </summary>
        private Label lblApplicationSaveStatus;
        private FlowLayoutPanel flowLayoutPanel10;
        private FlowLayoutPanel flowLayoutPanel9;
        private Label label8;
        private FlowLayoutPanel flowLayoutPanel8;
        private Label lblApplicationSearchCount;
        private FlowLayoutPanel flowLayoutPanel14;
        private Label lblCombinedAppsSaveStatus;
        private FlowLayoutPanel flowLayoutPanel12;
        private Label label10;
        private Label lblBlockSearchCount;
        private Label lblAllowSearchCount;
        private Label lblGeneralSaveStatus;
        private FlowLayoutPanel flowLayoutPanel18;
        private Label label4;
        /// <summary>
        /// Its children's margins and flow breaks are set by RelaxMonitoringRowSpacing.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanel19;
        private CheckBox chkbxRandomPics;
        private Label label6;
        /// <summary>
        /// Items are painted by cmbxScreenCaptureInterval_DrawItem, and index changes feed the
        /// settings dirty tracker.
        /// </summary>
        private ComboBox cmbxScreenCaptureInterval;
        private Label lblCombinedAppsSearchCount;
        private TextBox txtbxCombinedAppsSearch;
        private Label label21;
        private Label lblKidName;
        private FlowLayoutPanel flowLayoutPanel20;
        private DataGridViewTextBoxColumn appIdDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn appIdDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn idDataGridViewTextBoxColumn1;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private FlowLayoutPanel panel5;
        private Panel panel6;
        private FlowLayoutPanel panel9;
        private FlowLayoutPanel panel7;
        private FlowLayoutPanel flowLayoutPanel15;
        private Label label12;
        private Panel panel10;
        private FlowLayoutPanel panel13;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label9;
        private FlowLayoutPanel panel14;
        private TabPage tabPage7;
        private Panel panel15;
        private FlowLayoutPanel flowLayoutPanel7;
        private Label lblTimeallowSaveStatus;
        private FlowLayoutPanel flowLayoutPanel17;
        private CheckBox chkbxTimeThreeAllow;
        private DateTimePicker dtpTimeThreeStartAllow;
        private DateTimePicker dtpTimeThreeEndAllow;
        private FlowLayoutPanel flowLayoutPanel21;
        private CheckBox chkbxTimeTwoAllow;
        private DateTimePicker dtpTimeTwoStartAllow;
        private DateTimePicker dtpTimeTwoEndAllow;
        private FlowLayoutPanel flowLayoutPanel22;
        private CheckBox chkbxTimeOneAllow;
        private DateTimePicker dtpTimeOneStartAllow;
        private DateTimePicker dtpTimeOneEndAllow;
        private FlowLayoutPanel flowLayoutPanel23;
        private Label label7;
        private FlowLayoutPanel flowLayoutPanel25;
        private CheckBox chkbxTimeFour;
        private DateTimePicker dtpTimeFourStart;
        private DateTimePicker dtpTimeFourEnd;
        private FlowLayoutPanel flowLayoutPanel24;
        private CheckBox chkbxTimeFourAllow;
        private DateTimePicker dtpTimeFourStartAllow;
        private DateTimePicker dtpTimeFourEndAllow;
        private DataGridViewTextBoxColumn urlExcludedDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn userIdDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dtTimestampDataGridViewTextBoxColumn1;
        private DataGridViewCheckBoxColumn fullDomainAllowDataGridViewCheckBoxColumn1;
        private Button button2;
        private Button button3;
        private Button button1;
        private Button button4;
        /// <summary>
        /// Clicked in code by UpdateEmployeeModeDisplay after the mode changes.
        /// </summary>
        private Button button6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private FlowLayoutPanel flowLayoutPanel5;
        private FlowLayoutPanel flowLayoutPanel13;
        private FlowLayoutPanel flowLayoutPanel27;
        private Label label11;
        private FlowLayoutPanel flowLayoutPanel26;
        private TextBox txtbxUrlAllow;
        private CheckBox chkbxAllow_fullDomain;
        private FlowLayoutPanel flowLayoutPanel16;
        private Button button7;
        private Label lblAllowSaveStatus;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private PictureBox pbUser;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn chkbxSelect;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn ProcessName;
        private DataGridViewTextBoxColumn CustomName;
        private DataGridViewComboBoxColumn cmbxMon;
        private DataGridViewComboBoxColumn cmbxTue;
        private DataGridViewComboBoxColumn cmbxWed;
        private DataGridViewComboBoxColumn cmbxThur;
        private DataGridViewComboBoxColumn cmbxFri;
        private DataGridViewComboBoxColumn cmbxSat;
        private DataGridViewComboBoxColumn cmbxSun;
        private PictureBox pictureBox13;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private System.Windows.Forms.ToolTip toolTip1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private CheckBox chkbxAllowFullYoutubeChannel;
        private Label lblYoutubeChannelAllow;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private CheckBox chkbxDenyFullYoutubeChannel;
        private Label lblYoutubeChannelDeny;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn26;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn25;
        private TabPage tabPage8;
        private Panel panel8;
        private FlowLayoutPanel flowLayoutPanel30;
        private Button btnAgeRelated;
        private Label lblAgeRelatedStatus;
        private FlowLayoutPanel flowLayoutPanel31;
        private PictureBox pictureBox4;
        private TextBox txtbxAgeRelated;
        private Label lblAgeRelatedCount;
        private FlowLayoutPanel flowLayoutPanel32;
        private Label label15;
        /// <summary>
        /// Rows are tinted light red by dgvAgeRelated_RowPrePaint when column 1 is false.
        /// </summary>
        private DataGridView dgvAgeRelated;
        private Panel pnlLoading;
        private Label lblLoading;
        private PictureBox pbLoading;
        private Panel panel11;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel28;
        private CheckBox chkbxCloseWindowOnViolation;
        private CheckBox chkbxSendScreenshotInMail;
        private FlowLayoutPanel flowLayoutPanel33;
        private Label label2;
        /// <summary>
        /// The three mode radio buttons feed the dirty tracker, and rbModeEmployee alone controls
        /// whether btnConfigureWorkingHours is visible.
        /// </summary>
        private RadioButton rbModeProductivity;
        private RadioButton rbModeEmployee;
        private RadioButton rbModeParent;
        /// <summary>
        /// The delete option and its daily maximum are both wired to the settings dirty tracker.
        /// </summary>
        private CheckBox chkbxAllowDelete;
        private Label lblMaxDeletes;
        private NumericUpDown nudMaxDeletesPerDay;
        /// <summary>
        /// Shown only in employee mode; its click opens frmConfigureWorkingHours.
        /// </summary>
        private Button btnConfigureWorkingHours;
        private DataGridViewTextBoxColumn urlExcludedDataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn fullDomainAllowDataGridViewCheckBoxColumn2;
        private DataGridViewCheckBoxColumn fullYoutubeChannelAllowDataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn youtubeChannelNameDataGridViewTextBoxColumn1;
        private DataGridViewLinkColumn dataGridViewLinkColumn1;
        private DataGridViewTextBoxColumn idDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn urlExcluded;
        private DataGridViewCheckBoxColumn fullDomainAllow;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewLinkColumn Delete;
        private DataGridViewTextBoxColumn Column1;
    }
}
