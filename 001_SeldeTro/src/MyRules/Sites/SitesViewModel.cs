/*
 * Builds the site list shown for one user. Reload reads the static blacklist and whitelist
 * collections and keeps the entries whose UserId matches. It turns them into SiteRowVm rows in
 * _all, adds today's usage seconds from the visited-domain and visited-URL lists, then calls
 * ApplyFilter to rebuild Rows and CountText. Changing the sort, search or filter choice re-runs
 * ApplyFilter against _all without reading the static lists again. Reload must therefore run once
 * before any row appears.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.Sites;

/// <summary>
/// ViewModel pour la liste des sites autorisés / bloqués d'un user.
/// Charge depuis staticClassApplication.liBlacklist / liWhitelist,
/// filtre par user, applique le tri/filtre/recherche client-side.
/// </summary>
public sealed class SitesViewModel : ObservableObject
{
    /// <summary>
    /// May be null. Reload then uses uid -1, so only records whose UserId is -1 would be listed.
    /// </summary>
    private readonly User _user;
    private string _selectedSort;
    private string _filterChoice;
    private string _countText;
    private string _helperText;
    private string _addButtonText;
    private bool _isBlock;
    private bool _isBothMode;

    /// <summary>Choix de filtre (combo en mode Both). Libellés traduits depuis L.</summary>
    public static string FilterAll => L.Get("Sites_Filter_All");
    public static string FilterBlocked => L.Get("Sites_Filter_Blocked");
    public static string FilterAllowed => L.Get("Sites_Filter_Allowed");

    /// <summary>
    /// A new array is built on each access, using the current translated labels.
    /// </summary>
    public static string[] BothFilterChoices => new[] { FilterAll, FilterBlocked, FilterAllowed };

    /// <summary>
    /// Mode d'affichage. <see cref="SiteListMode.Block"/> ou
    /// <see cref="SiteListMode.Allow"/> => liste d'une seule liste.
    /// <see cref="SiteListMode.Both"/> => fusion des deux listes, distinguées
    /// par <see cref="SiteRowVm.Mode"/>.
    /// </summary>
    public SiteListMode Mode { get; }

    /// <summary>
    /// Starts empty, which ApplyFilter treats as no text search.
    /// </summary>
    private string _searchText = "";

    /// <summary>
    /// Every row loaded for the user, in load order, before filtering. Rows is rebuilt from it, and
    /// Reload clears and refills it.
    /// </summary>
    private readonly List<SiteRowVm> _all = new();

    public SitesViewModel(User user, SiteListMode mode)
    {
        _user = user;
        Mode = mode;
        Rows = new ObservableCollection<SiteRowVm>();
        IsBothMode = mode == SiteListMode.Both;
        // Starts on the "all" label, so Both mode shows both kinds until another choice is made.
        _filterChoice = FilterAll;
        FilterChoices = new List<string>(BothFilterChoices);
        SortChoices = new List<string>
        {
            L.Get("Sort_ListOrder"),
            L.Get("Sort_MostTimeToday"),
        };
        // Index 0 is list order. OrderedRows only changes the order when the selection sits at
        // index 1.
        _selectedSort = SortChoices[0];
    }

    /// <summary>Lignes affichées (filtrées/triées).</summary>
    public ObservableCollection<SiteRowVm> Rows { get; }

    public List<string> FilterChoices { get; }
    public List<string> SortChoices { get; }

    public string SelectedSort
    {
        get => _selectedSort;
        set
        {
            // When Set reports a change, the displayed rows are rebuilt from _all; no reload from
            // the static lists happens.
            if (Set(ref _selectedSort, value)) ApplyFilter();
        }
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            if (Set(ref _searchText, value)) ApplyFilter();
        }
    }

    public string FilterChoice
    {
        get => _filterChoice;
        set
        {
            if (Set(ref _filterChoice, value)) ApplyFilter();
        }
    }

    /// <summary>"{n} sites autorisés" ou "{n} sites bloqués".</summary>
    public string CountText
    {
        get => _countText;
        set => Set(ref _countText, value);
    }

    public string HelperText
    {
        get => _helperText;
        set => Set(ref _helperText, value);
    }

    public string AddButtonText
    {
        get => _addButtonText;
        set => Set(ref _addButtonText, value);
    }

    /// <summary>True pour le mode <see cref="SiteListMode.Block"/>, false sinon.</summary>
    public bool IsBlock
    {
        get => _isBlock;
        set => Set(ref _isBlock, value);
    }

    /// <summary>True pour le mode <see cref="SiteListMode.Both"/>.</summary>
    public bool IsBothMode
    {
        get => _isBothMode;
        set
        {
            // IsSingleMode is computed from this flag, so its change notification has to be raised
            // here by hand.
            if (Set(ref _isBothMode, value)) Raise(nameof(IsSingleMode));
        }
    }

    /// <summary>Inverse utile pour binder la visibilité quand on est en mode Block ou Allow.</summary>
    public bool IsSingleMode => !_isBothMode;

    /// <summary>
    /// Recharge depuis staticClassApplication.liBlacklist / liWhitelist +
    /// applique filtre/tri.
    /// </summary>
    public void Reload()
    {
        int uid = _user?.Id ?? -1;
        // Mode is fixed at construction, but Reload re-derives both flags from it on every call.
        IsBlock = Mode == SiteListMode.Block;
        IsBothMode = Mode == SiteListMode.Both;
        if (Mode == SiteListMode.Block)
        {
            HelperText = L.Get("Sites_Helper_Block");
            AddButtonText = L.Get("Sites_AddButton_Block");
        }
        else if (Mode == SiteListMode.Allow)
        {
            HelperText = L.Get("Sites_Helper_Allow");
            AddButtonText = L.Get("Sites_AddButton_Allow");
        }
        else
        {
            HelperText = L.Get("Sites_Helper_Both");
            // Both mode gets an empty add-button label.
            AddButtonText = "";
        }

        // Clearing before refilling keeps repeated Reload calls from duplicating rows.
        _all.Clear();

        // Both mode sets both flags. Blocked rows are added first, then allowed rows, which gives
        // the default list order.
        bool wantBlock = Mode == SiteListMode.Block || Mode == SiteListMode.Both;
        bool wantAllow = Mode == SiteListMode.Allow || Mode == SiteListMode.Both;

        if (wantBlock)
        {
            // A null static list is treated as empty.
            foreach (var b in staticClassApplication.liBlacklist ?? new List<BlackList>())
            {
                if (b.UserId != uid) continue;
                // ShowKindBadge is on only in Both mode. Blocked rows carry no Source, ApprovedUtc
                // or ExpiresAt.
                _all.Add(new SiteRowVm
                {
                    RecordId = b.Id,
                    Mode = SiteListMode.Block,
                    Url = b.urlExcluded,
                    FullDomain = b.fullDomainAllow,
                    FullYoutubeChannel = b.fullYoutubeChannelAllow,
                    YoutubeChannelName = b.youtubeChannelName,
                    UrlAsTyped = b.UrlAsTyped,
                    ShowKindBadge = IsBothMode,
                });
            }
        }

        if (wantAllow)
        {
            foreach (var w in staticClassApplication.liWhitelist ?? new List<WhiteList>())
            {
                if (w.UserId != uid) continue;
                _all.Add(new SiteRowVm
                {
                    RecordId = w.Id,
                    Mode = SiteListMode.Allow,
                    Url = w.urlExcluded,
                    FullDomain = w.fullDomainAllow,
                    FullYoutubeChannel = w.fullYoutubeChannelAllow,
                    YoutubeChannelName = w.youtubeChannelName,
                    UrlAsTyped = w.UrlAsTyped,
                    Source = w.Source,
                    ApprovedUtc = w.ApprovedUtc,
                    ExpiresAt = w.ExpiresAt,
                    ShowKindBadge = IsBothMode,
                });
            }
        }

        // Enrichit le temps d'utilisation aujourd'hui depuis les listes déjà
        // chargées (DomainVisitedLists + UrlVisitedLists).
        FillTodayUsage(uid);

        // Usage must be filled in before filtering because the "most time today" sort reads
        // TodayUsageSeconds.
        ApplyFilter();
    }

    /// <summary>
    /// Calcule pour chaque ligne sa durée d'utilisation aujourd'hui (agrégée depuis
    /// <c>DomainVisitedLists</c> pour les domaines, <c>UrlVisitedLists</c> pour les URLs
    /// précises), filtrée par user et par date courante.
    /// </summary>
    private void FillTodayUsage(int userId)
    {
        try
        {
            // Uses the local date, and each visit timestamp is compared by its Date part only.
            var today = System.DateTime.Now.Date;
            // Visited entries are normalized once with Norm so they compare consistently with
            // Norm(row.Url).
            var dom = (staticClassApplication.liDomainVisitedLists ?? new List<DomainVisitedList>())
                .Where(d => d.UserId == userId && d.DtTimestamp.Date == today)
                .Select(d => (Norm(d.Domain), d.DurationInSec))
                .ToList();
            var url = (staticClassApplication.liUrlVisitedLists ?? new List<UrlVisitedList>())
                .Where(u => u.UserId == userId && u.DtTimestamp.Date == today)
                .Select(u => (Norm(u.Url), u.DurationInSec))
                .ToList();

            // Rows flagged as a full YouTube channel, and rows whose normalized URL is empty, end
            // up with 0 seconds.
            foreach (var row in _all)
            {
                int seconds = 0;
                if (!row.FullYoutubeChannel)
                {
                    string key = Norm(row.Url);
                    if (key.Length > 0)
                    {
                        // match exact ou endsWith ($d.domain.$row) → couvre www / sous-domaines
                        if (row.FullDomain)
                            seconds = dom.Where(d => d.Item1 == key || d.Item1.EndsWith("." + key)).Sum(d => d.DurationInSec);
                        else
                            seconds = url.Where(u => u.Item1 == key || u.Item1.StartsWith(key + "?") || u.Item1.StartsWith(key + "/")).Sum(u => u.DurationInSec);
                    }
                }

                row.TodayUsageSeconds = seconds;
                row.TodayUsageText = L.Get("Categories_UsageToday", FormatTime(seconds));
            }
        }
        catch (System.Exception ex)
        {
            // The exception is logged and not rethrown, so Reload still filters. Rows processed
            // before the failure keep their new values; the rest keep whatever they held before.
            staticClassApplication.logger?.Warn("Sites today usage: " + ex.Message);
        }
    }

    private static string Norm(string s)
    {
        s = (s ?? "").Trim().ToLowerInvariant();
        if (s.StartsWith("https://")) s = s.Substring(8);
        else if (s.StartsWith("http://")) s = s.Substring(7);
        if (s.StartsWith("www.")) s = s.Substring(4);
        return s.TrimEnd('/');
    }

    private static string FormatTime(int sec)
    {
        // Anything under a minute shows "0m". 3725 s gives h=1 and m=125/60=2, so "1h 2m"; 150 s
        // gives "2m".
        if (sec < 60) return "0m";
        int h = sec / 3600;
        int m = (sec % 3600) / 60;
        return h > 0 ? $"{h}h {m}m" : $"{m}m";
    }

    /// <summary>
    /// Ordonne <see cref="_all"/> selon le tri sélectionné.
    /// </summary>
    private IEnumerable<SiteRowVm> OrderedRows()
    {
        // Index 1 sorts by descending seconds, breaking ties by Url ignoring case, with null
        // treated as empty. Any other selection, including null or an unknown label, keeps _all
        // order.
        if (SortChoices.IndexOf(_selectedSort ?? "") == 1)
            return _all.OrderByDescending(v => v.TodayUsageSeconds).ThenBy(v => v.Url ?? "", System.StringComparer.OrdinalIgnoreCase);
        return _all; // tri par défaut : ordre dans liBlacklist/liWhitelist
    }

    private void ApplyFilter()
    {
        // A trimmed empty needle disables the text search.
        string needle = (_searchText ?? "").Trim();

        Rows.Clear();
        int kept = 0;
        // On compte par mode séparément.
        int blockedCount = 0;
        int allowedCount = 0;
        foreach (var row in OrderedRows())
        {
            if (IsBothMode)
            {
                // The kind filter applies only in Both mode. In the single modes _all already
                // holds one kind.
                if (_filterChoice == FilterBlocked && row.Mode != SiteListMode.Block) continue;
                if (_filterChoice == FilterAllowed && row.Mode != SiteListMode.Allow) continue;
            }
            // A row passes the search if its Url or its YouTube channel name contains the needle,
            // ignoring case.
            if (needle.Length > 0
                && (row.Url ?? "").IndexOf(needle, System.StringComparison.OrdinalIgnoreCase) < 0
                && (row.YoutubeChannelName ?? "").IndexOf(needle, System.StringComparison.OrdinalIgnoreCase) < 0)
                continue;

            Rows.Add(row);
            // Only displayed rows are counted, so the count reflects both the filter and the
            // search.
            if (row.Mode == SiteListMode.Block) blockedCount++; else allowedCount++;
        }

        if (IsBothMode)
        {
            int total = blockedCount + allowedCount;
            if (total == 0)
            {
                CountText = L.Get("Sites_Count_None");
                return;
            }
            // A total of exactly 1 uses the singular key. The summary then receives the total text
            // and the blocked and allowed counts.
            string totalTxt = total == 1 ? L.Get("Sites_Count_Total_One") : L.Get("Sites_Count_Total_Many", total);
            CountText = L.Get("Sites_Count_BothSummary", totalTxt, blockedCount, allowedCount);
            return;
        }

        kept = blockedCount + allowedCount;
        // In the single modes one of the two counters is always 0, so kept is the number of shown
        // rows of that kind.
        if (Mode == SiteListMode.Block) { CountText = kept == 1 ? L.Get("Sites_Count_Blocked_One") : L.Get("Sites_Count_Blocked_Many", kept); }
        else { CountText = kept == 1 ? L.Get("Sites_Count_Allowed_One") : L.Get("Sites_Count_Allowed_Many", kept); }
    }

    /// <summary>
    /// Nombre d'entrées chargées pour ce user, indépendamment du filtre courant.
    /// </summary>
    public int CurrentUserCount() => _all.Count;

    /// <summary>Nombre d'entrées en mode spécifique. Utile en mode Both.</summary>
    public int CurrentUserCount(SiteListMode kind)
    {
        int n = 0;
        // Counts rows in _all regardless of the current filter or search.
        foreach (var r in _all) if (r.Mode == kind) n++;
        return n;
    }
}
