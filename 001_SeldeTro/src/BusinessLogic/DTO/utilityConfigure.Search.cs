/*
 * Filters in-memory record lists by a text filter and/or a date range and binds the result to
 * WinForms controls: Syncfusion grids, or a ListView filled through LoadSearchPictures. Every
 * method has the same shape: it branches on an empty filter, builds a result list, shows the
 * validation label only when that list is empty, sets the result label text and binds the rows
 * newest first. The domain and application searches keep only the latest record per key and, when
 * the user's IsKid is true, only that user's records. All inputs come in as parameters, and no
 * state is kept between calls.
 */
using KaizenLicenseUtility;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Styles;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.WebSockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SeldeTro.BusinessLogic.DTO
{
    public static partial class utilityConfigure
    {
        /// <summary>
        /// Matches the filter as a case-insensitive substring of Domain. An empty filter shows
        /// every category, and the date range plays no part here.
        /// </summary>
        public static void SearchValidation(SfDataGrid sfdgWebsite, List<WebsiteCategory> websiteCategorys, Label lblSearchResult,Label lblValidation, string filter)
        {
            if (filter != "")
            {
                List<WebsiteCategory> liWebsiteCategorys = new List<WebsiteCategory>();
                foreach (WebsiteCategory web in websiteCategorys)
                {
                    // Both the raw and the trimmed filter are tried. With filter " news" and
                    // Domain "news.com", the first test fails on the leading space and the second
                    // passes.
                    if (web.Domain.ToLower().Contains(filter.ToLower()) || web.Domain.ToLower().Contains(filter.Trim().ToLower()))
                    {
                        liWebsiteCategorys.Add(web);
                    }
                }

                // Shows the validation label only when no category matched.
                if (liWebsiteCategorys.Count() == 0)
                {
                    lblValidation.Visible = true;
                }
                else
                {
                    lblValidation.Visible = false;
                }

                lblSearchResult.Text = $"Search: {filter}";

                // Clears the binding first, so the grid rebuilds from the new list.
                sfdgWebsite.DataSource = null;

                // ToList creates a new list, so sorting for display leaves the caller's list in
                // its original order.
                sfdgWebsite.DataSource = liWebsiteCategorys.OrderByDescending(x => x.DtTimestamp).ToList();
            }
            else
            {
                // Without a filter, the label reflects whether the full input list is empty.
                if (websiteCategorys.Count == 0)
                {
                    lblValidation.Visible = true;
                }
                else
                {
                    lblValidation.Visible = false;
                }
                
                lblSearchResult.Text = $"All Category";

                sfdgWebsite.DataSource = null;

                sfdgWebsite.DataSource = websiteCategorys.OrderByDescending(x => x.DtTimestamp).ToList();
            }
        }

        /// <summary>
        /// In the filtered branch, only FullPicturePath is matched and startDate and endDate are
        /// ignored. Only the unfiltered branch applies the date range. page and pageSize are passed
        /// to LoadSearchPictures unchanged, and totalCount is the number of matches before any
        /// paging.
        /// </summary>
        public static void SearchValidationScreenshot(ListView lvScreenshot, List<RandomPics> randomPicss, ImageList imgList, List<Image?> screenshotImage, Label lblSearchResult,Label lblValidation, string filter, DateTime startDate, DateTime endDate, int page, int pageSize, bool showInfoMessages, Action<int> onTotalCountReady)
        {
            if (filter != "")
            {
                List<RandomPics> liRandomPicss = new List<RandomPics>();

                foreach (RandomPics row in randomPicss)
                {
                    // Uses the same raw-or-trimmed, case-insensitive test as SearchValidation.
                    if (row.FullPicturePath.ToLower().Contains(filter.ToLower()) || row.FullPicturePath.ToLower().Contains(filter.Trim().ToLower()))
                    {
                        liRandomPicss.Add(row);
                    }
                }

                // Counts the matches before ordering or paging, so the callback receives the full
                // number of matches.
                int totalCount = liRandomPicss.Count;

                if (totalCount == 0)
                {
                    lblValidation.Visible = true;
                }
                else
                {
                    lblValidation.Visible = false;
                }

                lblSearchResult.Text = $"Result: {filter}";

                lvScreenshot.Visible = false;

                LoadSearchPictures(
                   lvScreenshot,
                   liRandomPicss.OrderByDescending(x => x.DtTimestamp).ToList(),
                   imgList,
                   screenshotImage,
                   totalCount,
                   page,
                   pageSize,
                   showInfoMessages
                );

                // The callback runs only after LoadSearchPictures returns. The null-conditional
                // call skips a null callback.
                onTotalCountReady?.Invoke(totalCount);
            }
            else
            {
                List<RandomPics> liRandomPicss = new List<RandomPics>();

                lblSearchResult.Text = $"All Result";

                lvScreenshot.Visible = false;

                // Drops the time part so whole days are compared.
                DateTime dtStart = startDate.Date;
                // The end becomes the midnight after endDate, which makes the range half-open. If
                // startDate is 10:30 on day A and endDate is any time on day B, the range is
                // midnight of A up to midnight after B, so a picture taken at 23:59 on B is still
                // included.
                DateTime dtEnd = endDate.Date.AddDays(1);

                // Applies the date range only. Pictures of every user are kept, because this
                // method takes no user.
                liRandomPicss = randomPicss.Where(x => x.DtTimestamp >= dtStart && x.DtTimestamp < dtEnd).ToList();

                int totalCount = liRandomPicss.Count;

                if (totalCount == 0)
                {
                    lblValidation.Visible = true;
                }
                else
                {
                    lblValidation.Visible = false;
                }

                LoadSearchPictures(
                   lvScreenshot,
                   liRandomPicss.OrderByDescending(x => x.DtTimestamp).ToList(),
                   imgList,
                   screenshotImage,
                   totalCount,
                   page,
                   pageSize,
                   showInfoMessages
                );

                // Reports the count after the date filter, matching what was passed to
                // LoadSearchPictures.
                onTotalCountReady?.Invoke(totalCount);
            }
        }

        /// <summary>
        /// Builds one row per domain, holding the newest visit within the inclusive date range.
        /// Unless usr.IsKid is true, visits from all users are kept.
        /// </summary>
        public static void SearchValidationDomainVisit(SfDataGrid sfdgDomainView, List<DomainVisitedList> domainViewDisplays, Label lblSearchResult, Label lblSearchValidationApplication, User usr, string filter, DateTime dtStartDomainViewNClass, DateTime dtEndDomainViewNClass)
        {
            if (filter != "")
            {
                // Latest record per domain, newest first.
                var latestDomainsView = domainViewDisplays
                    .Where(x => x.DtTimestamp.Date >= dtStartDomainViewNClass.Date && x.DtTimestamp.Date <= dtEndDomainViewNClass.Date && x.Domain.ToLower().Contains(filter.ToLower().Trim()) && (usr.IsKid != true || x.UserId == usr.Id))                       // Filter the records by domain and date range
                    .GroupBy(x => x.Domain)                                               // Group the records by the domain
                    .Select(g => g.OrderByDescending(x => x.DtTimestamp).FirstOrDefault())// Select the latest record in each group
                    .ToList();

                // For a kid account the query above already keeps only the kid's records, so the
                // latest record per domain is the kid's own latest visit.

                List<DomainViewModel> liDomainViewDisplays = new List<DomainViewModel>();

                // Grouping used the exact Domain string, so "Example.com" and "example.com" become
                // two rows even though the filter match ignores case. Only Domain, DtTimestamp,
                // UserId and DurationInSec are copied into the view model.
                foreach (DomainVisitedList domainView in latestDomainsView)
                {
                    DomainViewModel dvm = new DomainViewModel();

                    dvm.Domain = domainView.Domain;
                    dvm.DtTimestamp = domainView.DtTimestamp;
                    dvm.UserId = domainView.UserId;
                    dvm.DurationInSec = domainView.DurationInSec;

                    liDomainViewDisplays.Add(dvm);
                }

                // An empty result shows the shared validation label and hides it otherwise.
                if (liDomainViewDisplays.Count == 0)
                {
                    lblSearchValidationApplication.Visible = true;
                }
                else
                {
                    lblSearchValidationApplication.Visible = false;
                }

                lblSearchResult.Text = $"Search: {filter}";

                sfdgDomainView.DataSource = null;

                // Each row already holds the newest visit for its domain. This ordering puts the
                // most recently visited domains first.
                sfdgDomainView.DataSource = liDomainViewDisplays.OrderByDescending(x => x.DtTimestamp).ToList();

                // Refreshes only when the grid has a View object; the guard skips the call when
                // View is null.
                if (sfdgDomainView.View != null)
                {
                    sfdgDomainView.View.Refresh();
                }
            }
            else
            {
                // Latest record per domain, newest first.
                var latestDomainsView = domainViewDisplays
                    .Where(x => x.DtTimestamp.Date >= dtStartDomainViewNClass.Date && x.DtTimestamp.Date <= dtEndDomainViewNClass.Date && (usr.IsKid != true || x.UserId == usr.Id))           // Filter the records by date range
                    .GroupBy(x => x.Domain)                                               // Group the records by the domain
                    .Select(g => g.OrderByDescending(x => x.DtTimestamp).FirstOrDefault())// Select the latest record in each group
                    .ToList();

                // As in the filtered branch, the kid's records are selected before the latest
                // record per domain is chosen.

                List<DomainViewModel> liDomainViewDisplays = new List<DomainViewModel>();

                // The rows are copied the same way as in the filtered branch.
                foreach (DomainVisitedList domainView in latestDomainsView)
                {
                    DomainViewModel dvm = new DomainViewModel();

                    dvm.Domain = domainView.Domain;
                    dvm.DtTimestamp = domainView.DtTimestamp;
                    dvm.UserId = domainView.UserId;
                    dvm.DurationInSec = domainView.DurationInSec;

                    liDomainViewDisplays.Add(dvm);
                }

                if (liDomainViewDisplays.Count == 0)
                {
                    lblSearchValidationApplication.Visible = true;
                }
                else
                {
                    lblSearchValidationApplication.Visible = false;
                }

                // Uses a fixed label text because no filter is in effect.
                lblSearchResult.Text = $"All domain";

                sfdgDomainView.DataSource = null;

                // The rows are ordered newest first, as in the filtered branch.
                sfdgDomainView.DataSource = liDomainViewDisplays.OrderByDescending(x => x.DtTimestamp).ToList();

                if (sfdgDomainView.View != null)
                {
                    sfdgDomainView.View.Refresh();
                }
            }
        }

        /// <summary>
        /// Builds one row per exename, holding the newest rule-break event within the inclusive
        /// date range. Unless usr.IsKid is true, events from every user are included.
        /// </summary>
        public static void SearchValidationApplication(SfDataGrid sfdgRuleBroken, List<RulesBroken> rulesBrokens, Label lblSearchResult, Label lblSearchValidationApplication, User usr, string filter, DateTime dtStartApplicationNClass, DateTime dtEndApplicationNClass)
        {
            // The filter is matched case-insensitively after trimming, against exename only.
            // RuleBreakMessage and FullPicturePath are not searched.
            if (filter != "")
            {
                // Latest record per application, newest first.
                var latestRulesBrokens = rulesBrokens
                    .Where(x => x.DtTimestamp.Date >= dtStartApplicationNClass.Date && x.DtTimestamp.Date <= dtEndApplicationNClass.Date && x.exename.ToLower().Contains(filter.ToLower().Trim()) && (usr.IsKid != true || x.UserId == usr.Id))                       // Filter the records by application and date range
                    .GroupBy(x => x.exename)                                               // Group the records by the application
                    .Select(g => g.OrderByDescending(x => x.DtTimestamp).FirstOrDefault())// Select the latest record in each group
                    .ToList();

                // For a kid account the query above already keeps only the kid's events, so the
                // latest event per exename is the kid's own.

                List<RulesBrokenViewModel> ruleBrokenDisplays = new List<RulesBrokenViewModel>();

                // Grouping is on the exact exename string, so names that differ only in case
                // produce separate rows. Each row copies the message, timestamp, exename, picture
                // path and user id.
                foreach (RulesBroken res in latestRulesBrokens)
                {
                    RulesBrokenViewModel rbvm = new RulesBrokenViewModel();

                    rbvm.RuleBreakMessage= res.RuleBreakMessage;
                    rbvm.DtTimestamp = res.DtTimestamp;
                    rbvm.exename = res.exename;
                    rbvm.FullPicturePath = res.FullPicturePath;
                    rbvm.UserId = res.UserId;

                    ruleBrokenDisplays.Add(rbvm);
                }

                // The label is toggled the same way as in the domain search, because both searches
                // share the label passed as lblSearchValidationApplication.
                if (ruleBrokenDisplays.Count == 0)
                {
                    lblSearchValidationApplication.Visible = true;
                }
                else
                {
                    lblSearchValidationApplication.Visible = false;
                }

                lblSearchResult.Text = $"Search: {filter}";

                sfdgRuleBroken.DataSource = null;

                // Sorts by the latest event per application, so the application that broke a rule
                // most recently comes first.
                sfdgRuleBroken.DataSource = ruleBrokenDisplays.OrderByDescending(x => x.DtTimestamp).ToList();

                // Refreshes only when the View exists, as in SearchValidationDomainVisit.
                if (sfdgRuleBroken.View != null)
                {
                    sfdgRuleBroken.View.Refresh();
                }
            }
            else
            {
                // Latest record per application, newest first.
                var latestRulesBrokens = rulesBrokens
                    .Where(x => x.DtTimestamp.Date >= dtStartApplicationNClass.Date && x.DtTimestamp.Date <= dtEndApplicationNClass.Date && (usr.IsKid != true || x.UserId == usr.Id))           // Filter the records by date range
                    .GroupBy(x => x.exename)                                               // Group the records by the application
                    .Select(g => g.OrderByDescending(x => x.DtTimestamp).FirstOrDefault())// Select the latest record in each group
                    .ToList();

                // As in the filtered branch, the kid's events are selected before the latest
                // event per exename is chosen.

                List<RulesBrokenViewModel> ruleBrokenDisplays = new List<RulesBrokenViewModel>();

                // The rows are copied the same way as in the filtered branch.
                foreach (RulesBroken res in latestRulesBrokens)
                {
                    RulesBrokenViewModel rbvm = new RulesBrokenViewModel();

                    rbvm.RuleBreakMessage = res.RuleBreakMessage;
                    rbvm.DtTimestamp = res.DtTimestamp;
                    rbvm.exename = res.exename;
                    rbvm.FullPicturePath = res.FullPicturePath;
                    rbvm.UserId = res.UserId;

                    ruleBrokenDisplays.Add(rbvm);
                }

                if (ruleBrokenDisplays.Count == 0)
                {
                    lblSearchValidationApplication.Visible = true;
                }
                else
                {
                    lblSearchValidationApplication.Visible = false;
                }

                // Sets the fixed text shown when no filter is in effect.
                lblSearchResult.Text = $"All processed";

                sfdgRuleBroken.DataSource = null;

                // The rows are bound newest first, as in the filtered branch.
                sfdgRuleBroken.DataSource = ruleBrokenDisplays.OrderByDescending(x => x.DtTimestamp).ToList();

                // Refreshes only when the View exists, as in the other grid searches.
                if (sfdgRuleBroken.View != null)
                {
                    sfdgRuleBroken.View.Refresh();
                }
            }
        }

    }
}
