/*
 * Filters the shared in-memory lists on staticClassApplication by inclusive date range (and, for
 * URLs, by user and search text) and shapes the matches into view models. It binds them to
 * Syncfusion grids and labels through Invoke, so the control updates run on the thread that owns
 * each grid. searchWebsiteViewUrlwise turns URL visits into one row per distinct URL, with a
 * category and total minutes. ChangeStatusOfAppRestrictionEvnSetter clears and then refills two
 * application grids in turn from the day-wise usage list. The remaining helpers report a grid's
 * row count and add up durations per category.
 */
using Syncfusion.WinForms.DataGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        // Summary:
        //     Search Website URLs by Match Criteria
        public static void searchWebsiteViewUrlwise(SfDataGrid sfdgWebsiteView,
            DescendType descendantType, User usr, Label lblSearchResult, Label lblSearchValidationWebsiteView,
            DateTime dtStartWebsiteViewNClass, DateTime dtEndWebsiteViewNClass, string filter)
        {
            // Only the date parts are compared, so both the start and end days are included. The
            // URL match is a case-insensitive substring test against the trimmed filter, and a
            // blank filter matches every URL in range. Sorting newest first means the first record
            // met for each URL below is its latest visit.
            List<UrlVisitedList> liUrlVisitedListDatabaseBased = staticClassApplication.liUrlVisitedLists
                .Where(x => x.DtTimestamp.Date >= dtStartWebsiteViewNClass.Date && x.DtTimestamp.Date <= dtEndWebsiteViewNClass.Date
                && x.UserId == usr.Id && x.Url.ToLower().Contains(filter.Trim().ToLower()))
                .OrderByDescending(x => x.DtTimestamp).ToList();

            List<WebsiteViewModel> WebsiteViewDisplays = new List<WebsiteViewModel>();
            IEnumerator<UrlVisitedList> enumLiUrlVisitedListDatabaseBased = liUrlVisitedListDatabaseBased.GetEnumerator();

            while (enumLiUrlVisitedListDatabaseBased.MoveNext())
            {
                UrlVisitedList UrlVisitedListRecentOnly = enumLiUrlVisitedListDatabaseBased.Current;

                // Skipping URLs already added keeps one row per URL, and because of the descending
                // sort that row is built from the most recent visit.
                if (WebsiteViewDisplays.Any(x => x.Url == UrlVisitedListRecentOnly.Url))
                    continue;

                // URLs whose extracted domain has no entry in the category list are left out of
                // the results entirely, even if they matched the filter.
                string Domain = SeldeTro.Utility.UtilityCl.ExtractDomainInfo(UrlVisitedListRecentOnly.Url, false);
                WebsiteCategory? dsDomainFound = staticClassApplication.liWebsiteCategorys.FirstOrDefault(x => x.Domain == Domain);

                if (dsDomainFound != null)
                {
                    string categoryName = dsDomainFound.Category;
                    // The first record for this URL in the sorted list is the current one, so the
                    // row's timestamp, id and icon come from the latest visit.
                    WebsiteViewModel WebsiteViewSingle = liUrlVisitedListDatabaseBased.Where(x => x.Url == UrlVisitedListRecentOnly.Url)
                        .Select(x => new WebsiteViewModel()
                        {
                            Url = x.Url,
                            DtTimestamp = x.DtTimestamp,
                            RecordId = x.Id,
                            UserId = x.UserId,
                            CategoryWebsite = categoryName,
                            FavIcon = x.FavIcon
                        }).FirstOrDefault();

                    if (WebsiteViewSingle != null)
                    {
                        // Durations are summed over every visit to this URL within the range, then
                        // integer-divided into whole minutes, with zero raised to one. For
                        // example, 45 + 50 = 95 seconds gives 1, 30 seconds gives 0 and is shown
                        // as 1, and 150 seconds gives 2. The DurationInSec field of the row
                        // therefore holds minutes.
                        int intDuration = liUrlVisitedListDatabaseBased.Where(x => x.Url == WebsiteViewSingle.Url).Sum(x => x.DurationInSec);
                        WebsiteViewSingle.DurationInSec = (intDuration / 60) == 0 ? 1 : (intDuration/60);

                        WebsiteViewDisplays.Add(WebsiteViewSingle);
                    }
                }
            }
            // With no rows, the grid is emptied and both labels are hidden before the message box
            // is shown.
            if (WebsiteViewDisplays.Count == 0)
            {
                sfdgWebsiteView.Invoke((Action)delegate
                {
                    sfdgWebsiteView.DataSource = null;
                    lblSearchResult.Visible = lblSearchValidationWebsiteView.Visible = false;
                });
                MessageBox.Show("No records found...", "Timeline Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                sfdgWebsiteView.Invoke((Action)delegate
                {
                    lblSearchResult.Visible = lblSearchValidationWebsiteView.Visible = true;
                    // The count shown is the number of distinct URLs, not the number of visits,
                    // followed by the filter text as typed.
                    lblSearchResult.Text = "Found " + WebsiteViewDisplays.Count + " results for <" + filter + ">";
                    sfdgWebsiteView.DataSource = WebsiteViewDisplays;
                });
            }
        }

        public static void ChangeStatusOfAppRestrictionEvnSetter(SfDataGrid sfdgWithRestriction, SfDataGrid sfdgWithoutRestriction,
            User usr, Label lblSearchResult, Label lblSearchValidation,
            DateTime dtStart, DateTime dtEnd, string filter)
        {
            string filterText = filter.ToLower().Trim();
            //Application Restricted by Limited Permission Attached
            sfdgWithRestriction.Invoke((Action)delegate
            {
                // The grid is emptied first, so it stays blank rather than keeping earlier results
                // if no rows are found below.
                sfdgWithRestriction.DataSource = null;
            });

            // Rows whose IsKid is true are excluded, and only rows whose start date falls within
            // the inclusive range are kept. ToList fixes the result, so the grid is bound to a
            // snapshot.
            var recentAppUserWithoutRestriction = staticClassApplication.liAppUserCurrentUsageDayWises.Where(x => x.IsKid == false);

            var enumRecentRestricted = recentAppUserWithoutRestriction.Where(x => x.DtStart.Date >= dtStart.Date && x.DtStart.Date <= dtEnd.Date)
                .Select(x => new ApplicationViewModel
                {
                    ProcessFile = x.ProcessFile, 
                    ProcessTitle = x.ProcessTitle,
                    ProcessExe = x.ProcessExe, 
                    AppIcon = x.AppIcon, DtStart = x.DtStart, 
                    DtEnd = x.DtEnd, DurationInSec = Convert.ToInt32(x.DurationInSec), DurationInTimeFormat = x.DurationInTime,
                    ProcessCategory = x.ApplicationCategory
                }).ToList();

            int intCountOfRecordsRestriction = enumRecentRestricted.Count();

            // The grid is filled only when a label named lblCountOfRecords is found by a recursive
            // search of the controls of sfdgWithoutRestriction. Otherwise this grid stays cleared.
            if (intCountOfRecordsRestriction != 0)
            {
                var lblCountOfRecords = sfdgWithoutRestriction.Controls.Find("lblCountOfRecords", true).FirstOrDefault() as Label;
                if (lblCountOfRecords != null)
                {
                    // Set data source for the second DataGrid
                    sfdgWithRestriction.Invoke((Action)delegate
                    {
                        // Update count of records for the grid containing app restriction functionalities
                        lblCountOfRecords.Text = "Total Records Found: " + intCountOfRecordsRestriction;
                        sfdgWithRestriction.DataSource = enumRecentRestricted;
                        // The filter is refreshed after the data source is set, so any column filters
                        // already set on the grid are applied to the new rows.
                        sfdgWithRestriction.View.RefreshFilter(true);
                    });
                }
            }

            //Application Not Restricted
            sfdgWithoutRestriction.Invoke((Action)delegate
            {
                // This grid is cleared for the same reason as the first one, before its rows are
                // rebuilt.
                sfdgWithoutRestriction.DataSource = null;
            });

            var recentAppsNotRestricted = staticClassApplication.liAppUserCurrentUsageDayWises.AsEnumerable().Where(x => x.IsKid == false);
            // Unlike the first grid's rows, these rows also carry DtJSPrefTime.
            var enumRecent = recentAppsNotRestricted.Where(x => x.DtStart.Date >= dtStart.Date && x.DtStart.Date <= dtEnd.Date).Select(x => new ApplicationViewModel
            {
                ProcessFile = x.ProcessFile, 
                ProcessTitle = x.ProcessTitle, DurationInTimeFormat = x.DurationInTime,
                ProcessExe = x.ProcessExe, AppIcon = x.AppIcon, DtStart = x.DtStart, DurationInSec = Convert.ToInt32(x.DurationInSec),
                DtEnd = x.DtEnd, DtJSPrefTime = x.DtJSPrefTime, ProcessCategory = x.ApplicationCategory
            }).ToList();
            
            int intCountOfRecords = enumRecent.Count();

            // Change visibility settings
            sfdgWithoutRestriction.Invoke((Action)delegate
            {
                // Both search labels are shown only when this second query found rows. The first
                // grid's count does not affect them.
                lblSearchResult.Visible = lblSearchValidation.Visible = (intCountOfRecords == 0) ? false : true;
            });

            if (intCountOfRecords != 0)
            {
                var lblCountOfRecords = sfdgWithoutRestriction.Controls.Find("lblCountOfRecords", true).FirstOrDefault() as Label;
                if (lblCountOfRecords != null)
                {
                    // Set data source for the first DataGrid
                    sfdgWithoutRestriction.Invoke((Action)delegate
                    {
                        // Update count of records
                        lblCountOfRecords.Text = "Total Records Found: " + intCountOfRecords;
                        sfdgWithoutRestriction.DataSource = enumRecent;
                        // Refreshing after binding applies any column filters already set on the
                        // grid to the new rows.
                        sfdgWithoutRestriction.View.RefreshFilter(true);
                    });
                }
            }
        }

        /// <summary>
        /// The count comes from the grid view's current Records list, which reflects what the view
        /// holds. When no view exists yet, 0 is returned and the label is left unchanged.
        /// </summary>
        public static int getTotalRecordsCount(SfDataGrid dataGrid, Label lblCountOfRecords)
        {
            if (dataGrid.View != null)
            {
                // Access Records List and its count
                int Count = dataGrid.View.Records.Count;
                lblCountOfRecords.Text = "Total Records Found: " + Count;
                return Count;
            }
            return 0;
        }
        /// <summary>
        /// Adds each item's DurationInSec to a running total keyed by category, keeping whatever
        /// unit the items carry. For example, (Social, 120), (Social, 60) and (Work, 30) give
        /// Social 180 and Work 30. An empty list returns an empty dictionary, and a null category
        /// would throw, because a dictionary key cannot be null.
        /// </summary>
        public static Dictionary<string, int> CalculateTotalDuration(List<NewEnumDurationDay> recentByDateDateSet)
        {
            Dictionary<string, int> categoryDurations = new Dictionary<string, int>();

            foreach (NewEnumDurationDay item in recentByDateDateSet)
            {
                string category = item.Category;
                int durationInMinutes = item.DurationInSec;

                // Increment the duration for the specific category
                if (categoryDurations.ContainsKey(category))
                    categoryDurations[category] += durationInMinutes;
                else
                    categoryDurations[category] = durationInMinutes;
            }
            return categoryDurations;
        }
    }
}
