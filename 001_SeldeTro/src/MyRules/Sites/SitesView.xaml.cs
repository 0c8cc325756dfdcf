/*
 * Lets a parent view, add and remove entries on a user's blocked or allowed site lists, including
 * YouTube channel entries. Adds run through a fixed chain: an org-policy check, the AddSiteWindow
 * dialog, a Pro check, an admin PIN when a kid is logged in, then duplicate and cross-list checks
 * against the shared static lists. Database writes happen on a worker thread under the shared
 * context lock. After each write, the matching static list in staticClassApplication is reloaded
 * before the view model reloads its rows.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.MyRules.Sites;

/// <summary>
/// "My rules > My sites" CRUD UserControl.
/// </summary>
public partial class SitesView : UserControl
{
    /// <summary>
    /// User whose lists are edited; when null, every lookup and insert uses user id -1.
    /// </summary>
    private readonly User? _user;
    /// <summary>
    /// WinForms owner passed to WpfModalHelper so the add dialog opens modal over the hosting
    /// window.
    /// </summary>
    private readonly System.Windows.Forms.IWin32Window? _parentWindow;
    /// <summary>
    /// When true, kid sessions skip the admin PIN prompt on both add and remove.
    /// </summary>
    private readonly bool _dontAskPwd;

    /// <summary>
    /// Bound as DataContext; its Rows collection is what OnRowRemoveRequested searches by record
    /// id.
    /// </summary>
    private readonly SitesViewModel _vm;
    /// <summary>
    /// List that the plain Add button targets; the dropdown items name their list explicitly
    /// instead.
    /// </summary>
    private readonly SiteListMode _mode;

    /// <summary>
    /// Parameterless form for the XAML designer or default hosting: Block list, no user, no owner
    /// window, PIN required for kids.
    /// </summary>
    public SitesView() : this(SiteListMode.Block, null, null, false) { }

    public SitesView(SiteListMode mode, User? user, System.Windows.Forms.IWin32Window? parentWindow, bool dontAskPwd)
    {
        _user = user;
        _parentWindow = parentWindow;
        _dontAskPwd = dontAskPwd;
        _mode = mode;

        // InitializeComponent must run first, because OrgPolicyBanner.Apply below needs the named
        // buttons it creates.
        InitializeComponent();
        // The view model is created and bound before Reload, so the first rows load into the bound
        // instance.
        _vm = new SitesViewModel(user, mode);
        DataContext = _vm;
        _vm.Reload();

        // Org policy: hide the "add sites" actions when every add path is disabled.
        OrgPolicyBanner.Apply(this, AddSingleButton, AddSiteDropdownButton);
    }

    /// <summary>Reload after callers that touch shared staticClassApplication lists.</summary>
    public void Reload() => _vm?.Reload();

    // ────── Add site (simple / advanced through AddSiteWindow) ──────
    private async void OnAddClicked(object? sender, RoutedEventArgs e)
    {
        await AddSiteFlowAsync(_mode);
    }

    // "Add site" dropdown.
    private void OnAddSiteDropdownClicked(object sender, RoutedEventArgs e)
    {
        // Opens the button's context menu below it on a normal click; without setting
        // PlacementTarget the menu would not be anchored to the button.
        if (sender is not Button btn || btn.ContextMenu == null) return;
        btn.ContextMenu.PlacementTarget = btn;
        btn.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        btn.ContextMenu.IsOpen = true;
    }

    /// <summary>
    /// Each dropdown item forces its own list, whatever _mode is.
    /// </summary>
    private async void OnAddBlockClicked(object sender, RoutedEventArgs e)
    {
        try { await AddSiteFlowAsync(SiteListMode.Block); }
        catch (Exception ex) { MessageBox.Show(ex.Message, "Add site", MessageBoxButton.OK, MessageBoxImage.Warning); }
    }

    private async void OnAddAllowClicked(object sender, RoutedEventArgs e)
    {
        try { await AddSiteFlowAsync(SiteListMode.Allow); }
        catch (Exception ex) { MessageBox.Show(ex.Message, "Add site", MessageBoxButton.OK, MessageBoxImage.Warning); }
    }

    /// <summary>
    /// Every early return leaves the database and lists unchanged; an exception from any step is
    /// logged and shown as a save-failed message.
    /// </summary>
    private async Task AddSiteFlowAsync(SiteListMode addMode)
    {
        // Org policy gate — when the Sites pane is managed, no parent/kid path can add an entry.
        if (SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged)
            return;

        try
        {
            var addWin = new AddSiteWindow(addMode);
            // Anything other than OK, including closing the window, cancels the add.
            if (WpfModalHelper.ShowDialogOver(addWin, _parentWindow) != true) return;
            // Gate runs after the user has committed to the action (i.e. they hit OK),
            // so the pitch only appears when they actually try to add a Sites entry.
            if (!UtilityCl.RequirePro(SeldeTro.Localization.L.Get("Pro_Web_Msg"), SeldeTro.Localization.L.Get("Pro_Web_Title"))) return;

            // The PIN is required only when a user is logged in, that user is a kid, and the view
            // was not opened with dontAskPwd.
            if (staticClassApplication.CurrentLoggedInUser != null &&
                staticClassApplication.CurrentLoggedInUser.IsKid &&
                !_dontAskPwd)
            {
                using var pinDlg = new ValidateAdminPIN();
                if (pinDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pinDlg.IsValid)
                {
                    MessageBox.Show(L.Get("Sites_PinFailed_Add_Body"), L.Get("Sites_PinFailed_Add_Caption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            // Falls back to -1 when no user was supplied, and the same value is then used for the
            // checks and the insert.
            int userId = _user?.Id ?? -1;
            string url = addWin.ResultUrl ?? "";
            string ytName = addWin.ResultYoutubeChannelName ?? "";

            // Dup / cross-list warning.
            bool fullDomain = addWin.ResultFullDomain;
            // The YouTube flag decides which field the checks compare: the channel name when set,
            // otherwise the URL.
            bool includeYt = addWin.ResultIncludeYoutubeChannel;

            // YouTube channel: checks run on the channel name only.
            if (includeYt)
            {
                // URL is passed empty here, so only the channel name is compared; the duplicate
                // check runs before the clash check, so a name already on the same list shows the
                // duplicate notice even if it is also on the other list.
                string? dupYt = FindSameListDuplicate(addMode, "", true, ytName, userId);
                if (dupYt != null)
                {
                    MessageBox.Show(dupYt, L.Get("Sites_Dup_Caption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                string? clashYt = FindCrossListClash(addMode, "", true, ytName, userId);
                if (clashYt != null)
                {
                    MessageBox.Show(clashYt, L.Get("Sites_Clash_Caption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            else
            {
                // An empty or whitespace URL matches nothing in either check, so it passes through
                // to the insert.
                string? dup = FindSameListDuplicate(addMode, url, false, "", userId);
                if (dup != null)
                {
                    MessageBox.Show(dup, L.Get("Sites_Dup_Caption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                string? clash = FindCrossListClash(addMode, url, false, "", userId);
                if (clash != null)
                {
                    MessageBox.Show(clash, L.Get("Sites_Clash_Caption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            // The insert runs off the UI thread; the await returns to the UI thread for the reload
            // and any message box.
            await Task.Run(() =>
            {
                // If the YouTube box was ticked but the name is blank, the name checks above found
                // nothing and the URL entry with fullDomain is saved here, without the URL checks
                // having run.
                if (includeYt && !string.IsNullOrWhiteSpace(ytName))
                    InsertSiteEntry(addMode, url, userId, false, true, ytName);
                else
                    InsertSiteEntry(addMode, url, userId, fullDomain, false, "");
            });

            // Only the list that was written is reloaded from the database.
            if (addMode == SiteListMode.Block) UtilityCl.LoadListOfBlackListFromDb();
            else UtilityCl.LoadListOfWhiteListFromDb();
            _vm.Reload();
        }
        catch (Exception ex)
        {
            staticClassApplication.logger?.Error($"SitesView add failed: {ex}");
            MessageBox.Show(L.Get("Sites_SaveFailed_Body", ex.Message), L.Get("Sites_SaveFailed_Caption"), MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>Same list, same URL / same YouTube channel name already exists.</summary>
    internal static string? FindSameListDuplicate(
        SiteListMode mode, string url, bool fullYt, string? ytName, int userId)
    {
        // Both inputs are trimmed and compared case-insensitively, so " Example.COM" matches a
        // stored "example.com".
        string u = (url ?? "").Trim();
        string y = (ytName ?? "").Trim();
        if (mode == SiteListMode.Block)
        {
            // A null static list is treated as empty, so the check returns null.
            foreach (var b in staticClassApplication.liBlacklist ?? new System.Collections.Generic.List<BlackList>())
            {
                // Only entries of the same user id count; -1 entries are compared only with other
                // -1 entries.
                if (b.UserId != userId) continue;
                // URL duplicates are looked for only among entries that are not YouTube channel
                // entries, and channel duplicates only among channel entries.
                if (!fullYt && !string.IsNullOrEmpty(u) && !b.fullYoutubeChannelAllow &&
                    string.Equals(b.urlExcluded, u, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Dup_UrlInBlock", u);
                if (fullYt && !string.IsNullOrEmpty(y) && b.fullYoutubeChannelAllow &&
                    string.Equals(b.youtubeChannelName, y, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Dup_YtInBlock", y);
            }
        }
        else
        {
            foreach (var w in staticClassApplication.liWhitelist ?? new System.Collections.Generic.List<WhiteList>())
            {
                if (w.UserId != userId) continue;
                if (!fullYt && !string.IsNullOrEmpty(u) && !w.fullYoutubeChannelAllow &&
                    string.Equals(w.urlExcluded, u, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Dup_UrlInAllow", u);
                if (fullYt && !string.IsNullOrEmpty(y) && w.fullYoutubeChannelAllow &&
                    string.Equals(w.youtubeChannelName, y, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Dup_YtInAllow", y);
            }
        }
        // Null means no duplicate; otherwise the result is the localized message to show.
        return null;
    }

    /// <summary>
    /// New Block entry clashes with an Allow entry (or allow ⇒ block), or YouTube exists on the other list.
    /// </summary>
    private static string? FindCrossListClash(
        SiteListMode mode, string url, bool fullYt, string? ytName, int userId)
    {
        // Uses the same trimming, user filter and case-insensitive comparison as
        // FindSameListDuplicate, but searches the opposite list.
        string u = (url ?? "").Trim();
        string y = (ytName ?? "").Trim();
        if (mode == SiteListMode.Block)
        {
            foreach (var w in staticClassApplication.liWhitelist ?? new System.Collections.Generic.List<WhiteList>())
            {
                if (w.UserId != userId) continue;
                // Unlike the duplicate check, this does not look at the entry's YouTube flag, so a
                // URL matches any entry on the other list with that urlExcluded.
                if (!string.IsNullOrEmpty(u) && string.Equals(w.urlExcluded, u, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Clash_UrlInAllow", u);
                // A channel name is compared only when the new entry is a YouTube one, again
                // against every opposite-list entry regardless of its flag.
                if (fullYt && !string.IsNullOrEmpty(y) && string.Equals(w.youtubeChannelName, y, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Clash_YtInAllow", y);
            }
        }
        else
        {
            foreach (var b in staticClassApplication.liBlacklist ?? new System.Collections.Generic.List<BlackList>())
            {
                if (b.UserId != userId) continue;
                if (!string.IsNullOrEmpty(u) && string.Equals(b.urlExcluded, u, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Clash_UrlInBlock", u);
                if (fullYt && !string.IsNullOrEmpty(y) && string.Equals(b.youtubeChannelName, y, StringComparison.OrdinalIgnoreCase))
                    return L.Get("Sites_Clash_YtInBlock", y);
            }
        }
        return null;
    }

    /// <summary>
    /// Writes one row through the shared DbContext; runs on a worker thread, so all context access
    /// goes through the lock.
    /// </summary>
    private static void InsertSiteEntry(SiteListMode mode, string url, int userId,
        bool fullDomain, bool fullYt, string ytName)
    {
        // urlExcluded stores the trimmed, lower-cased form, while UrlAsTyped keeps the user's
        // casing; "  News.Site.COM " is saved as "news.site.com" and "News.Site.COM".
        string cleaned = (url ?? string.Empty).Trim().ToLowerInvariant();
        string typed = (url ?? string.Empty).Trim();
        // The channel name is not trimmed here, unlike in the checks.
        string yt = ytName ?? string.Empty;
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            // Clearing before and after means SaveChanges writes only this new row and leaves
            // nothing tracked for the next caller of the shared context.
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            if (mode == SiteListMode.Block)
            {
                var bl = new BlackList
                {
                    urlExcluded = cleaned,
                    UserId = userId,
                    DtTimestamp = DateTime.Now,
                    fullDomainAllow = fullDomain,
                    fullYoutubeChannelAllow = fullYt,
                    youtubeChannelName = yt,
                    UrlAsTyped = typed
                };
                staticClassApplication.ucCustomDbContextObj.liBlacklist.Add(bl);
            }
            else
            {
                var wl = new WhiteList
                {
                    urlExcluded = cleaned,
                    UserId = userId,
                    DtTimestamp = DateTime.Now,
                    fullDomainAllow = fullDomain,
                    fullYoutubeChannelAllow = fullYt,
                    youtubeChannelName = yt,
                    UrlAsTyped = typed
                };
                staticClassApplication.ucCustomDbContextObj.liWhitelist.Add(wl);
            }
            // A save failure throws out of the lock and Task.Run, so the exception reaches the
            // catch in AddSiteFlowAsync.
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
        }
    }

    // ────── Per-row action wiring ──────
    /// <summary>
    /// Per-row DB delete, then reloads the in-memory list and the rows.
    /// </summary>
    private async void OnRowRemoveRequested(object sender, int recordId)
    {
        // When the pane is managed by org policy, removal is silently ignored.
        if (SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged)
            return;

        try
        {
            // If the row is no longer in the view model, for example after a reload, the request
            // is dropped.
            SiteRowVm? row = _vm.Rows.FirstOrDefault(r => r.RecordId == recordId);
            if (row == null) return;

            SiteListMode rowMode = row.Mode;
            // The confirm text names the URL, else the channel name, else a generic localized
            // label.
            string label = !string.IsNullOrWhiteSpace(row.Url) ? row.Url! :
                           !string.IsNullOrWhiteSpace(row.YoutubeChannelName) ? row.YoutubeChannelName! :
                           L.Get("Sites_ThisSite");

            // The dialog defaults to No, so pressing Enter or closing it cancels.
            var confirm = MessageBox.Show(
                rowMode == SiteListMode.Block
                    ? L.Get("Sites_ConfirmRemove_Block_Body", label)
                    : L.Get("Sites_ConfirmRemove_Allow_Body", label),
                L.Get("Sites_ConfirmRemove_Caption"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);
            if (confirm != MessageBoxResult.Yes) return;

            // Same PIN rule as adding: a logged-in kid must pass the admin PIN unless dontAskPwd
            // was given.
            if (staticClassApplication.CurrentLoggedInUser != null &&
                staticClassApplication.CurrentLoggedInUser.IsKid &&
                !_dontAskPwd)
            {
                using var pinDlg = new ValidateAdminPIN();
                if (pinDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pinDlg.IsValid)
                {
                    MessageBox.Show(L.Get("Sites_PinFailed_Remove_Body"), L.Get("Sites_PinFailed_Remove_Caption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            // The row's own mode picks the table, so the record id is looked up in the list the
            // row came from.
            await Task.Run(() => DeleteSiteEntry(rowMode, recordId));

            // The list is refreshed from the database before the view model reloads.
            if (rowMode == SiteListMode.Block) UtilityCl.LoadListOfBlackListFromDb();
            else UtilityCl.LoadListOfWhiteListFromDb();
            _vm.Reload();
        }
        catch (Exception ex)
        {
            staticClassApplication.logger?.Error($"SitesView remove failed: {ex}");
            MessageBox.Show(L.Get("Sites_RemoveFailed_Body", ex.Message), L.Get("Sites_RemoveFailed_Caption"), MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>
    /// Removes by primary key under the shared context lock and clears tracking before and after,
    /// as InsertSiteEntry does.
    /// </summary>
    private static void DeleteSiteEntry(SiteListMode mode, int recordId)
    {
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            if (mode == SiteListMode.Block)
            {
                var b = staticClassApplication.ucCustomDbContextObj.liBlacklist.Find(recordId);
                // An id no longer in the table is skipped; SaveChanges then runs with nothing to
                // write.
                if (b != null)
                    staticClassApplication.ucCustomDbContextObj.liBlacklist.Remove(b);
            }
            else
            {
                var w = staticClassApplication.ucCustomDbContextObj.liWhitelist.Find(recordId);
                if (w != null)
                    staticClassApplication.ucCustomDbContextObj.liWhitelist.Remove(w);
            }
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
        }
    }
}
