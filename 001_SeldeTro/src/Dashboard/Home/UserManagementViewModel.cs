using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Properties;
using SeldeTro.Utility;

namespace SeldeTro.Dashboard.Home
{
    /// <summary>
    /// Parent-account home: a grid (or list) of compact kid cards, the auto-login choice and the
    /// first-run setup checklist. Each card carries its own select/edit/remove (see KidCompactCardVm).
    /// </summary>
    public sealed class UserManagementViewModel : ObservableObject
    {
        /// <summary>Choices for the auto-login dropdown: each account on the machine.</summary>
        public ObservableCollection<AutoLoginChoiceVm> AutoLoginChoices { get; } = new ObservableCollection<AutoLoginChoiceVm>();

        public UserManagementViewModel()
        {
            Cards = new ObservableCollection<KidCompactCardVm>();
            CardsView = (ListCollectionView)CollectionViewSource.GetDefaultView(Cards);
            CardsView.Filter = CardFilter;
            SortOptions = new List<string> {
                L.Get("Home_Sort_NameAsc"), L.Get("Home_Sort_RecentDesc"), L.Get("Home_Sort_RecentAsc"), L.Get("Home_Sort_NoActivity") };
            // This is assigned to the field, not through SelectedSort, so ApplySort runs once
            // below rather than twice.
            _selectedSort = SortOptions[0];
            ApplySort();
        }

        /// <summary>The kid cards (rebuilt by Reload). CardsView is the filtered+sorted window onto this.</summary>
        public ObservableCollection<KidCompactCardVm> Cards { get; }

        /// <summary>The view bound by the grid and the list — filtered by SearchText, sorted by SelectedSort.</summary>
        public ListCollectionView CardsView { get; }

        // Free-text filter over the kid card name (case-insensitive substring).
        private string _searchText = "";
        public string SearchText
        {
            get => _searchText;
            set { if (Set(ref _searchText, value)) { CardsView.Refresh(); Raise(nameof(SearchWatermarkVisibility)); } }
        }
        public Visibility SearchWatermarkVisibility => string.IsNullOrEmpty(_searchText) ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>Sort option labels (localised) — index aligned with CardComparer modes.</summary>
        public List<string> SortOptions { get; }

        private string _selectedSort;
        public string SelectedSort
        {
            get => _selectedSort;
            set { if (Set(ref _selectedSort, value)) ApplySort(); }
        }

        // Card size — persisted (HKCU Software\BrimeRex\CardScale).
        private double _cardScale = LoadCardScale();
        public double CardScale
        {
            get => _cardScale;
            set { if (Set(ref _cardScale, value)) SaveCardScale(value); }
        }
        private static double LoadCardScale()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\BrimeRex"))
                {
                    // The scale is stored as an invariant-culture string. Anything unparsable or
                    // outside 0.5–1.0 falls back to 1.0, so a hand-edited value like "2" or "0,8"
                    // cannot size the cards badly.
                    if (key?.GetValue("CardScale") is string s
                        && double.TryParse(s, System.Globalization.NumberStyles.Any,
                                           System.Globalization.CultureInfo.InvariantCulture, out var v)
                        && v >= 0.5 && v <= 1.0) return v;
                }
            }
            catch { }
            return 1.0;
        }
        private static void SaveCardScale(double v)
        {
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(@"Software\BrimeRex"))
                    key.SetValue("CardScale", v.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            catch { }
        }

        // Grid ⇄ List — persisted (HKCU Software\BrimeRex\UserMgmtListView).
        private bool _listView = LoadListView();
        public bool IsListView
        {
            get => _listView;
            set
            {
                if (Set(ref _listView, value))
                {
                    // Persist before raising, so a failed registry write still lets the bound
                    // views switch. The four raised properties all derive from _listView and have
                    // no setters of their own.
                    SaveListView(value);
                    Raise(nameof(IsCardViewMode));
                    Raise(nameof(CardsGridVisibility));
                    Raise(nameof(ListVisibility));
                    Raise(nameof(CardSizeVisibility));
                }
            }
        }
        /// <summary>
        /// Two-way bindings push both true and false. Only a value that disagrees with the current
        /// mode flips IsListView, so unchecking the already-off radio does nothing.
        /// </summary>
        public bool IsCardViewMode { get => !_listView; set { if (value == _listView) IsListView = !value; } }

        public Visibility CardsGridVisibility =>
            (CardsVisibility == Visibility.Visible && !_listView) ? Visibility.Visible : Visibility.Collapsed;
        public Visibility ListVisibility =>
            (CardsVisibility == Visibility.Visible && _listView) ? Visibility.Visible : Visibility.Collapsed;
        public Visibility CardSizeVisibility => _listView ? Visibility.Collapsed : Visibility.Visible;

        private static bool LoadListView()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\BrimeRex"))
                    return key?.GetValue("UserMgmtListView") is int v && v == 1;
            }
            catch { return false; }
        }
        private static void SaveListView(bool v)
        {
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(@"Software\BrimeRex"))
                    key.SetValue("UserMgmtListView", v ? 1 : 0, RegistryValueKind.DWord);
            }
            catch { }
        }

        private bool CardFilter(object o)
        {
            // A blank or whitespace-only search shows every card. Otherwise the trimmed text is
            // matched, so "  ann " finds "Joanna".
            if (string.IsNullOrWhiteSpace(_searchText)) return true;
            if (o is not KidCompactCardVm c) return false;
            // A card with a null Name never matches a non-blank search, because -1 fails the >= 0
            // test.
            return (c.Name?.IndexOf(_searchText.Trim(), StringComparison.OrdinalIgnoreCase) ?? -1) >= 0;
        }
        private void ApplySort()
        {
            // The selected label is matched back to its position, so SortOptions must stay in
            // CardComparer's mode order. An unknown or null label falls back to mode 0, the first
            // option.
            int i = SortOptions?.IndexOf(_selectedSort ?? "") ?? 0;
            if (i < 0) i = 0;
            CardsView.CustomSort = new CardComparer(i);
        }


        private AutoLoginChoiceVm _selectedAutoLogin;
        public AutoLoginChoiceVm SelectedAutoLogin { get => _selectedAutoLogin; set => Set(ref _selectedAutoLogin, value); }

        /// <summary>The auto-login combo — hidden while the PIN gate is up or when there is no
        /// account to choose from.</summary>
        public Visibility AutoLoginVisibility =>
            (_loginRequired || AutoLoginChoices.Count < 1) ? Visibility.Collapsed : Visibility.Visible;

        private bool _loginRequired;
        /// <summary>No one is logged in — hide the cards behind the PIN gate.</summary>
        public bool LoginRequired
        {
            get => _loginRequired;
            set
            {
                if (Set(ref _loginRequired, value))
                {
                    Raise(nameof(CardsVisibility));
                    Raise(nameof(EmptyStateVisibility));
                    Raise(nameof(LoginRequiredVisibility));
                    Raise(nameof(AutoLoginVisibility));
                    Raise(nameof(CardsGridVisibility));
                    Raise(nameof(ListVisibility));
                }
            }
        }
        public Visibility LoginRequiredVisibility => _loginRequired ? Visibility.Visible : Visibility.Collapsed;

        // ---- first-run parent setup checklist ----
        private int _doneCount;
        public int SetupDoneCount { get => _doneCount; set => Set(ref _doneCount, value); }

        // Progress line at the head of the checklist card.
        private string _setupSummary;
        public string SetupSummary { get => _setupSummary; set => Set(ref _setupSummary, value); }
        private Visibility _setupVisibility;
        public Visibility SetupVisibility { get => _setupVisibility; set => Set(ref _setupVisibility, value); }
        private bool _hasKid, _hasWorkingHours, _hasAppLimit, _hasAdminEmail, _hasReportEnabled;
        public bool ChipKidDone { get => _hasKid; set => Set(ref _hasKid, value); }
        public bool ChipHoursDone { get => _hasWorkingHours; set => Set(ref _hasWorkingHours, value); }
        public bool ChipAppLimitDone { get => _hasAppLimit; set => Set(ref _hasAppLimit, value); }
        public bool ChipAdminEmailDone { get => _hasAdminEmail; set => Set(ref _hasAdminEmail, value); }
        public bool ChipReportDone { get => _hasReportEnabled; set => Set(ref _hasReportEnabled, value); }

        // Cards-vs-empty toggle lives on the ViewModel — XAML DataContext bindings don't walk to
        // the host window's code-behind properties reliably.
        private bool _hasAnyKid;
        public bool HasAnyKid { get => _hasAnyKid; set { if (Set(ref _hasAnyKid, value)) { Raise(nameof(CardsVisibility)); Raise(nameof(EmptyStateVisibility)); Raise(nameof(CardsGridVisibility)); Raise(nameof(ListVisibility)); } } }
        public Visibility CardsVisibility => _loginRequired
            ? Visibility.Collapsed : (_hasAnyKid ? Visibility.Visible : Visibility.Collapsed);
        /// <summary>Friendly "no kids yet" canvas when there are no kid cards and no login gate.</summary>
        public Visibility EmptyStateVisibility => _loginRequired
            ? Visibility.Collapsed : (_hasAnyKid ? Visibility.Collapsed : Visibility.Visible);

        /// <summary>True while best-effort remote activity is loading (auto, background).</summary>
        private bool _isFetchingRemote;
        public bool IsFetchingRemote
        {
            get => _isFetchingRemote;
            set { if (Set(ref _isFetchingRemote, value)) Raise(nameof(RemoteSyncVisibility)); }
        }
        public Visibility RemoteSyncVisibility => _isFetchingRemote ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>Rebuilds the kid cards (avatar + today's activity + last active) and the auto-login choices. Cheap enough to call
        /// after each add/remove. Also refreshes the first-run setup checklist.</summary>
        public void Reload()
        {
            // Cards is cleared even on the login-gated path, so no previous viewer's kids linger
            // behind the PIN gate.
            Cards.Clear();
            // Nobody logged on: the kid list is hidden behind the PIN gate.
            LoginRequired = staticClassApplication.CurrentLoggedInUser == null;
            if (LoginRequired)
            {
                HasAnyKid = false;
                // HasAnyKid is forced false while gated. CardsVisibility is already collapsed by
                // LoginRequired, and EmptyStateVisibility too.
                CardsView.Refresh();
                RefreshSetupChecklist();
                return;
            }
            var kids = (staticClassApplication.liUsers ?? new List<User>()).Where(u => u.IsKid).ToList();
            // A non-admin sees only their own card plus the kids granted to them; admins see all.
            try
            {
                var me = staticClassApplication.CurrentLoggedInUser;
                if (!ViewerIsAdmin())
                {
                    // A null result means unconstrained, but this branch only runs for non-admins,
                    // where AllowedSubjectsOrNull always returns a set. The viewer's own card is
                    // matched by Id, so it shows even without a SyncId.
                    var allowed = AllowedSubjectsOrNull(); // null = unconstrained
                    kids = kids.Where(u => (me != null && u.Id == me.Id)
                        || (allowed != null && !string.IsNullOrEmpty(u.SyncId) && allowed.Contains(u.SyncId)))
                        .ToList();
                }
            }
            catch { }
            // Today's PCOnTime usage per kid.
            int? pcOnTimeAppId = null;
            // When no PCOnTime app row exists, all cards get blank activity text rather than "no
            // activity".
            try { pcOnTimeAppId = staticClassApplication.liRunApps?.FirstOrDefault(c => c.exename == ProcessNames.PcOnTime.ToString())?.Id; } catch { }
            var today = DateTime.Now.Date;
            foreach (var u in kids)
            {
                var card = new KidCompactCardVm
                {
                    User = u,
                    Name = u.Name ?? "",
                    Avatar = LoadAvatar(u),
                    CanRemove = u.Id != 2 // no delete for the seed default account
                };
                if (pcOnTimeAppId.HasValue)
                {
                    try
                    {
                        List<AppUserCurrentUsageDayWise> rows;
                        // The shared DbContext is only touched under its lock, because EF Core
                        // contexts are not safe for concurrent use.
                        lock (staticClassApplication.ucCustomDbContextObjLock)
                            rows = staticClassApplication.ucCustomDbContextObj.AppUserCurrentUsageDayWises
                                .Where(r => r.DtTimestamp.Date == today && r.UserId == u.Id && r.AppId == pcOnTimeAppId!.Value)
                                .ToList();
                        // Only the first matching row is shown. If several rows share today's date
                        // for the same user and app, which one comes first depends on the query.
                        if (rows.Count > 0)
                        {
                            card.ActivityText = SeldeTro.Utility.UtilityCl.ConvertSecondsToHMS(rows[0].DurationInSecUsage);
                            card.LastActiveText = "(" + SeldeTro.Utility.UtilityCl.GetTimeAgo(rows[0].DtTimestamp) + ")";
                            card.LastActiveUtc = rows[0].DtTimestamp;
                        }
                        else { card.ActivityText = L.Get("Home_NoActivity"); card.LastActiveText = "—"; }
                    }
                    catch { card.ActivityText = "—"; card.LastActiveText = ""; }
                }
                else card.ActivityText = card.LastActiveText = "";
                Cards.Add(card);
            }

            // empty-state visibility is a deterministic turn of plain properties.
            HasAnyKid = Cards.Count > 0;
            // Added cards are not re-sorted or re-filtered automatically by the custom sort and
            // filter, so the refresh is needed.
            CardsView.Refresh(); // re-apply the selected criteria after (re)loading the cards

            // Auto-login: any account (kids or other admins) can be the one Activate logs into.
            AutoLoginChoices.Clear();
            // Kids sort first (true before false), then names case-insensitively. Null entries are
            // skipped, but an unnamed user still gets the "User <Id>" label.
            foreach (var u in (staticClassApplication.liUsers ?? new List<User>()).Where(u => u != null).OrderByDescending(u => u.IsKid).ThenBy(u => u.Name, StringComparer.OrdinalIgnoreCase))
            {
                string label = string.IsNullOrWhiteSpace(u.Name) ? "User " + u.Id : u.Name;
                if (!u.IsKid) label += " (Admin)";
                AutoLoginChoices.Add(new AutoLoginChoiceVm { Id = u.Id, Name = label });
            }
            var cfg = staticClassApplication.GetAutoLoginUserId();
            // The saved choice wins. If it is unset or no longer present, the seed account with Id
            // 2 is used, then the first entry. The result is null only when the list is empty.
            _selectedAutoLogin = (cfg.HasValue ? AutoLoginChoices.FirstOrDefault(c => c.Id == cfg.Value) : null)
                ?? AutoLoginChoices.FirstOrDefault(c => c.Id == 2) // the seed default account
                ?? AutoLoginChoices.FirstOrDefault();
            Raise(nameof(SelectedAutoLogin));
            // AutoLoginVisibility depends on the choice count, which the collection does not raise
            // on its own.
            Raise(nameof(AutoLoginVisibility));
            RefreshSetupChecklist();
        }

        /// <summary>Last activity + today's seconds from the server for cards without local
        /// activity. Lite principle: one "lite" usage request — all kids on the master, only the
        /// granted subjects elsewhere; nothing at all outside an office.</summary>
        public async Task FillRemoteActivityAsync()
        {
            bool fetching = false;
            try
            {
                if (!OrgPolicyState.IsInOffice) return; // not part of an office: nothing remote to read
                // Only cards with no local activity and a SyncId are filled, so server data never
                // overwrites today's local usage.
                var kidCards = Cards.Where(c => c.User != null && !c.HasActivity && !string.IsNullOrEmpty(c.User.SyncId)).ToList();
                if (kidCards.Count == 0) return;

                string today = DateTime.Now.ToString("yyyy-MM-dd");
                List<OrgUsageRow>? usage = null;
                if (OrgPolicyState.IsMaster)
                {
                    // The flag is set only once a request is really about to go out. The finally
                    // block clears it only when this call set it, so the early returns never
                    // flicker the sync indicator.
                    IsFetchingRemote = true;
                    fetching = true;
                    var r = await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, today, today, view: "lite");
                    if (r != null && r.ok) usage = r.usage;
                }
                else
                {
                    // Only the viewer's granted syncIds — never sibling counts.
                    var allowed = AllowedSubjectsOrNull();
                    if (allowed == null) return;
                    string mine = ViewerSyncId();
                    // The viewer's own SyncId is left out of the granted query. Their own card is
                    // expected to carry local activity.
                    var subjects = allowed.Where(s => !string.IsNullOrEmpty(s) && s != mine).ToList();
                    if (subjects.Count == 0) return;
                    IsFetchingRemote = true;
                    fetching = true;
                    var r = await OrgPolicyHttp.UsageQueryGrantedAsync(OrgPolicyState.OrgCode, today, today, mine, subjects, view: "lite");
                    if (r != null && r.ok) usage = r.usage;
                }
                if (usage == null || usage.Count == 0) return;

                // syncId → best (max active) today row
                var bySync = new Dictionary<string, OrgUsageRow>(StringComparer.Ordinal);
                foreach (var row in usage)
                {
                    // Rows for another date are ignored, even though the query asks for today
                    // only. The comparison uses the same local "yyyy-MM-dd" string.
                    if (string.IsNullOrEmpty(row.syncId) || row.usageDate != today) continue;
                    // Duplicate rows for one syncId keep the largest activeSec. For example, rows
                    // of 1200 and 3400 seconds show 3400.
                    if (!bySync.TryGetValue(row.syncId, out var existing) || existing.activeSec < row.activeSec)
                        bySync[row.syncId] = row;
                }
                bool needsRefresh = false;
                foreach (var card in kidCards)
                {
                    // A card whose server row lacks lastActivityUtc still gets its activity text,
                    // but keeps its previous last-active values.
                    if (!bySync.TryGetValue(card.User.SyncId, out var row)) continue;
                    card.ActivityText = SeldeTro.Utility.UtilityCl.ConvertSecondsToHMS(row.activeSec);
                    var t = ParseUtcToLocal(row.lastActivityUtc);
                    if (t.HasValue)
                    {
                        card.LastActiveText = "(" + SeldeTro.Utility.UtilityCl.GetTimeAgo(t.Value) + ")";
                        card.LastActiveUtc = t;
                    }
                    needsRefresh = true;
                }
                // The refresh lets the "recent" and "no activity" sorts pick up the new
                // LastActiveUtc values.
                if (needsRefresh) CardsView.Refresh();
            }
            catch (Exception ex)
            {
                // All failures, including network errors, are only logged as a warning. The cards
                // keep whatever they showed before.
                staticClassApplication.logger?.Warn("UserManagement remote activity: " + ex.Message);
            }
            finally
            {
                if (fetching) IsFetchingRemote = false;
            }
        }

        // ---------- grant helpers ----------

        internal static bool ViewerIsAdmin()
        {
            try
            {
                var cu = staticClassApplication.CurrentLoggedInUser;
                // A null current user, or one whose lookup throws, counts as not admin.
                return cu != null && !cu.IsKid;
            }
            catch { return false; }
        }

        internal static string ViewerSyncId()
        {
            try
            {
                var cu = staticClassApplication.CurrentLoggedInUser;
                if (cu == null) return "";
                // The SyncId is read from liUsers by Id, not from CurrentLoggedInUser. An unknown
                // user gives "".
                return (staticClassApplication.liUsers ?? new List<User>())
                    .FirstOrDefault(u => u.Id == cu.Id)?.SyncId ?? "";
            }
            catch { return ""; }
        }

        /// <summary>Child viewer: granted subjects ∪ own syncId. Null = admin/unconstrained.</summary>
        internal static HashSet<string>? AllowedSubjectsOrNull()
        {
            if (ViewerIsAdmin()) return null;
            string mine = ViewerSyncId() ?? "";
            // Grant matching is ordinal and case-sensitive. The viewer's own SyncId is added only
            // when self-view is allowed for it.
            var allowed = new HashSet<string>(ViewGrantStore.GetSubjectsFor(mine), StringComparer.Ordinal);
            if (!string.IsNullOrEmpty(mine) && ViewGrantStore.SelfViewAllowed(mine)) allowed.Add(mine);
            return allowed;
        }

        private static DateTime? ParseUtcToLocal(string? iso)
        {
            if (string.IsNullOrEmpty(iso)) return null;
            // A string without an offset is treated as UTC. One with an offset is converted to UTC
            // first, then to local time.
            if (DateTime.TryParse(iso, System.Globalization.CultureInfo.InvariantCulture,
                                  System.Globalization.DateTimeStyles.AdjustToUniversal
                                  | System.Globalization.DateTimeStyles.AssumeUniversal, out var utc))
                return utc.ToLocalTime();
            return null;
        }

        /// <summary>User's saved photo (ImageName) if set and present on disk; else the bundled
        /// kid picture; else a name-derived coloured initial badge — never the missing-image placeholder.</summary>
        private static ImageSource LoadAvatar(User user)
        {
            try
            {
                // A photo that fails to load falls through to the bundled picture rather than to
                // the badge.
                if (!string.IsNullOrEmpty(user?.ImageName) && File.Exists(user.ImageName))
                {
                    var fromFile = WpfIconHelper.LoadFromPath(user.ImageName, 160);
                    if (fromFile != null) return fromFile;
                }
            }
            catch { }

            try
            {
                // The resource bitmap is disposed after conversion, so FromBitmap must not keep a
                // reference to it.
                using var bmp = Resources.kid;
                var fromRes = WpfIconHelper.FromBitmap(bmp);
                if (fromRes != null) return fromRes;
            }
            catch { }

            return WpfIconHelper.BuildFallback(user?.Name, 160);
        }

        // ---------- first-run setup checklist ----------

        /// <summary>Derive the welcome checklist from stored state (nothing extra persisted).
        /// The checklist hides once all five items are done.</summary>
        public void RefreshSetupChecklist()
        {
            try
            {
                ChipKidDone = (staticClassApplication.liUsers ?? new List<User>()).Any(u => u.IsKid);
                ChipAdminEmailDone = !string.IsNullOrWhiteSpace(staticClassApplication.loggedUserObj?.EmailSubmitted);

                // "Your kids' working hours": some kid has non-default tracking times. We pass the
                // would-be defaults (Monday..Friday 10:00–19:00) explicitly so this stops counting
                // untouched household-default kids — only a kid whose times/days actually differ.
                long defaultStart = new TimeSpan(10, 0, 0).Ticks;
                long defaultEnd = new TimeSpan(19, 0, 0).Ticks;
                const string defaultDays = "Monday,Tuesday,Wednesday,Thursday,Friday";
                // A null start or end time counts as default. But null, empty or reordered active
                // days count as changed, because the days are compared as one exact string.
                ChipHoursDone = (staticClassApplication.liUsers ?? new List<User>()).Where(u => u.IsKid).Any(u =>
                    (u.TrackingStartTimeTicks.HasValue && u.TrackingStartTimeTicks.Value != defaultStart) ||
                    (u.TrackingEndTimeTicks.HasValue && u.TrackingEndTimeTicks.Value != defaultEnd) ||
                    !string.Equals((u.TrackingActiveDays ?? ""), defaultDays, StringComparison.OrdinalIgnoreCase));

                // "Daily app limits": any limit row counts as configured.
                bool hasAppLimit = false;
                try
                {
                    // A null context leaves hasAppLimit false, because `== true` treats the null
                    // result as not done.
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                        hasAppLimit = staticClassApplication.ucCustomDbContextObj?.AppUserDurationLimits.Any() == true;
                }
                catch { }
                ChipAppLimitDone = hasAppLimit;

                // The report chip needs both a positive MaxEmailsPerDay and an admin email. A null
                // loggedUserObj gives false.
                ChipReportDone = staticClassApplication.loggedUserObj?.MaxEmailsPerDay > 0 && ChipAdminEmailDone;

                int done = (ChipKidDone ? 1 : 0) + (ChipHoursDone ? 1 : 0) + (ChipAppLimitDone ? 1 : 0) + (ChipAdminEmailDone ? 1 : 0) + (ChipReportDone ? 1 : 0);
                SetupDoneCount = done;
                SetupSummary = L.Get("Home_Setup_Progress", done);
                // The checklist shows the progress line until all five chips are done, and stays
                // hidden only while all of them stay true.
                SetupVisibility = done >= 5 ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                // If an exception is thrown partway through, the chips already set keep their new
                // values, while the count and summary keep their old ones.
                staticClassApplication.logger?.Error("WPF setup checklist: " + ex.Message);
            }
        }
    }
}
