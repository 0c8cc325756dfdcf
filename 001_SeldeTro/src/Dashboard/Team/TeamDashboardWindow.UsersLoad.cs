/*
 * Loads the team dashboard's per-user usage rows for the UsersWindowDays days up to today, and
 * later fills in top-title data for one sync id on demand. EnsureUsersDataAsync picks its source
 * from the viewer's org role: a full server query for an in-office master, a granted query for an
 * office admin, or locally built rows merged with granted usage for anyone else. It stores the
 * result in _usersRows, sets _usersRowsLite and then builds the users tab. HydrateTitlesAsync
 * patches rows in that same _usersRows list and records each id's outcome in _titlesHydrated or
 * _titlesFailed, which every reload clears.
 */
using KaizenModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using SeldeTro;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    public partial class TeamDashboardWindow : Window
    {
        private async Task EnsureUsersDataAsync(bool force = false)
        {
            // Skips the load once rows are present, unless force asks for a reload.
            if (_usersLoaded && !force)
                return;
            // A call made while a load is in flight returns at once instead of queuing, so a
            // forced refresh during a load is dropped.
            if (_usersLoadingNow)
                return;
            // The flag is set before the first await so overlapping calls see it, and the finally
            // block resets it even when loading throws.
            _usersLoadingNow = true;
            SetUsersLoading(true);
            try
            {
                try
                {
                    List<OrgUsageRow> list;
                    string to = DateTime.Today.ToString("yyyy-MM-dd");
                    // With UsersWindowDays of 30, from is 30 days before to, and both are
                    // date-only strings.
                    string from = DateTime.Today.AddDays(-UsersWindowDays).ToString("yyyy-MM-dd");
                    // Clearing title state here means the reloaded rows start without titles, so
                    // titles are fetched again for any id.
                    _titlesHydrated.Clear();
                    _titlesFailed.Clear();
                    bool flag = false;
                    if (OrgPolicyState.IsInOffice && OrgPolicyState.IsMaster)
                    {
                        OrgPolicyHttp.UsageQueryResult result =
                            await
                            OrgPolicyHttp.UsageQueryAsync(
                            OrgPolicyState.OrgCode,
                            from,
                            to,
                            "lite",
                            null);
                        // A zero HttpStatus counts as no response and falls back to local rows,
                        // while a "not_master" reply counts as a response but yields an empty
                        // list.
                        if (result.HttpStatus != 0 && (result.ok || result.status == "not_master"))
                        {
                            if (!result.ok)
                                list = new List<OrgUsageRow>();
                            else
                            {
                                // Server rows are narrowed to the known roster, and a null usage
                                // list is treated as empty.
                                list = FilterToKnownRoster(result.usage ?? new List<OrgUsageRow>());
                                flag = true;
                            }
                        }
                        else
                        {
                            // Local rows are built on a worker thread so the window stays
                            // responsive during the build.
                            list =
                                await
                                Task.Run(() =>
                                FilterToKnownRoster(BuildLocalUsageRows(from, to)));
                        }
                    }
                    else if (OrgPolicyState.ViewerIsOfficeAdmin)
                    {
                        string sid = staticClassApplication.CurrentLoggedInUser?.SyncId ?? "";
                        OrgPolicyHttp.UsageQueryResult result =
                            await
                            OrgPolicyHttp.UsageQueryGrantedAsync(
                            OrgPolicyState.OrgCode,
                            from,
                            to, sid,
                            new List<string>(),
                            "lite");
                        // Unlike the master branch, any result with a nonzero status is accepted,
                        // and a null result or zero status falls back to local rows that are not
                        // roster-filtered.
                        if (result != null && result.HttpStatus != 0)
                        {
                            if (!result.ok)
                                list = new List<OrgUsageRow>();
                            else
                            {
                                list = FilterToKnownRoster(result.usage ?? new List<OrgUsageRow>());
                                flag = true;
                            }
                        }
                        else
                        {
                            list =
                                await
                                Task.Run(() => BuildLocalUsageRows(from, to) ?? new List<OrgUsageRow>());
                        }
                    }
                    else
                    {
                        // Other viewers start from local rows and add granted usage on top, and
                        // the lite flag then simply follows IsInOffice.
                        list =
                            await
                            Task.Run(() =>
                            BuildLocalUsageRows(from,
                            to));
                        list =
                            await
                            MergeGrantedUsageIntoAsync(list, from, to);
                        flag = OrgPolicyState.IsInOffice;
                    }
                    _usersRowsLite = flag;
                    // With an allow-list, a row must match by email, and a row that has a sync id
                    // must match by that too; null means no restriction.
                    var allowed = AllowedSubjectsOrNull();
                    if (allowed != null)
                        list = list.Where(r =>
                        {
                            if (!allowed.Contains(r.userEmail))
                                return false;
                            if (string.IsNullOrEmpty(r.syncId))
                                return true;
                            return allowed.Contains(r.syncId);
                        }).ToList();
                    // Rows and the loaded flag are set before the tab and top items are built.
                    _usersRows = list;
                    _usersLoaded = true;
                    BuildUsersTab();
                    RenderTopItems();
                }
                catch (Exception ex)
                {
                    // _usersLoaded is left untouched, so a first load that fails is tried again on
                    // the next call.
                    staticClassApplication.logger?.Error("EnsureUsersData: " + ex);
                    if (UsersPermNote != null)
                        UsersPermNote.Text = "Couldn't load — tap Refresh to try again.";
                    if (TopItemsTitle != null)
                        TopItemsTitle.Text = "Couldn't load";
                    if (TopItemsNote != null)
                        TopItemsNote.Text = "";
                }
            }
            finally
            {
                _usersLoadingNow = false;
                // The Refresh button is re-enabled whatever the outcome.
                if (UsersRefreshBtn != null)
                    UsersRefreshBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Fetches topTitlesJson for one sync id and copies it into matching rows of _usersRows. An
        /// empty id is ignored.
        /// </summary>
        private async Task HydrateTitlesAsync(string syncId)
        {
            if (string.IsNullOrEmpty(syncId))
                return;
            List<OrgUsageRow> orgUsageRowList = null;
            try
            {
                if (OrgPolicyState.IsInOffice && OrgPolicyState.IsMaster)
                {
                    OrgPolicyHttp.UsageQueryResult result =
                        await
                        OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, DateTime.Today.AddDays(-UsersWindowDays).ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"), "lite,topTitlesJson", new List<string>()
                        {
                            syncId
                        });
                    // A null or failed result leaves the list null, which marks the id as failed
                    // below.
                    if (result != null && result.ok)
                        orgUsageRowList = result.usage;
                }
                else
                {
                    // Outside the office no query is made, and an empty list marks the id as
                    // hydrated with no titles.
                    if (OrgPolicyState.IsInOffice)
                    {
                        string empty = staticClassApplication.CurrentLoggedInUser?.SyncId ?? "";
                        OrgPolicyHttp.UsageQueryResult result =
                            await
                            OrgPolicyHttp.UsageQueryGrantedAsync(OrgPolicyState.OrgCode, DateTime.Today.AddDays(-UsersWindowDays).ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"), empty, new List<string>()
                            {
                                syncId
                            }, "lite,topTitlesJson");
                        if (result != null && result.ok)
                            orgUsageRowList = result.usage;
                    }
                    else
                        orgUsageRowList = new List<OrgUsageRow>();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged as warnings, and the still-null list records the id
                // as failed.
                staticClassApplication.logger?.Warn("HydrateTitles: " + ex.Message);
            }
            if (orgUsageRowList == null)
                _titlesFailed.Add(syncId);
            else
            {
                // Keys join the machine id and the usage date with '|', so machine "M1" on date d
                // gives "M1|d". Matching is exact, and a later row with the same key overwrites an
                // earlier one.
                Dictionary<string, string> titleByDevDay = new Dictionary<string, string>(StringComparer.Ordinal);
                foreach (OrgUsageRow orgUsageRow in orgUsageRowList)
                {
                    if (orgUsageRow.syncId == syncId && !string.IsNullOrEmpty(orgUsageRow.topTitlesJson))
                        titleByDevDay[orgUsageRow.machineId + "|" + orgUsageRow.usageDate] = orgUsageRow.topTitlesJson;
                }
                foreach (OrgUsageRow orgUsageRow in _usersRows)
                {
                    string str;
                    // Only rows still lacking titles are filled, so values that are already
                    // present are kept.
                    if (orgUsageRow.syncId == syncId && string.IsNullOrEmpty(orgUsageRow.topTitlesJson) && titleByDevDay.TryGetValue(orgUsageRow.machineId + "|" + orgUsageRow.usageDate, out str))
                        orgUsageRow.topTitlesJson = str;
                }
                // The id counts as hydrated even when no row received titles.
                _titlesHydrated.Add(syncId);
            }
        }
    }
}
