using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro.BusinessLogic.DTO
{
    // gap: needed by ucApplicationTab.cs/.4.cs, ucDomainTab.2.cs/.5.cs, ucWebsiteTab.6.cs and
    // ucRulesBrokenTab.cs. Each loader reads the rows from the store off the UI thread and binds
    // them through the existing SearchValidation* / ChangeStatusOf* helpers.
    public static partial class utilityConfigure
    {
        public static async Task LoadSfDataGridRuleBroken(SfDataGrid grid, string filter, Label lblFilterStatus, Label lblSearchValidation, User user, DateTime dtStart, DateTime dtEnd)
        {
            var rows = await Task.Run(() =>
            {
                using var db = new CustomDbContext();
                return db.RulesBrokens.AsNoTracking().ToList();
            });
            SearchValidationApplication(grid, rows, lblFilterStatus, lblSearchValidation, user, filter ?? "", dtStart, dtEnd);
        }

        public static async Task LoadSfDataGridDomainView(SfDataGrid grid, string filter, Label lblFilterStatus, Label lblSearchValidation, User user, DateTime dtStart, DateTime dtEnd)
        {
            var rows = await Task.Run(() =>
            {
                using var db = new CustomDbContext();
                return db.DomainVisitedLists.AsNoTracking().ToList();
            });
            SearchValidationDomainVisit(grid, rows, lblFilterStatus, lblSearchValidation, user, filter ?? "", dtStart, dtEnd);
        }

        /// <summary>
        /// The user's visited URLs in the date range (calendar dates, inclusive), one row per URL
        /// with its latest visit and the summed minutes, newest first; an empty filter keeps all.
        /// </summary>
        public static async Task LoadSfDataGridWebsiteView(SfDataGrid grid, string filter, Label lblFilterStatus, Label lblSearchValidation, User user, DateTime dtStart, DateTime dtEnd)
        {
            string f = (filter ?? "").Trim().ToLower();
            var rows = await Task.Run(() =>
            {
                using var db = new CustomDbContext();
                var visits = db.UrlVisitedLists.AsNoTracking()
                    .Where(x => x.UserId == user.Id && x.DtTimestamp >= dtStart.Date && x.DtTimestamp < dtEnd.Date.AddDays(1))
                    .ToList()
                    .Where(x => f.Length == 0 || (x.Url ?? "").ToLower().Contains(f))
                    .ToList();
                var categories = db.WebsiteCategories.AsNoTracking().ToList();
                return visits.GroupBy(x => x.Url).Select(g =>
                {
                    var last = g.OrderByDescending(x => x.DtTimestamp).First();
                    string domain = SeldeTro.Utility.UtilityCl.ExtractDomainInfo(last.Url, false);
                    int seconds = g.Sum(x => x.DurationInSec);
                    return new WebsiteViewModel
                    {
                        Url = last.Url,
                        DtTimestamp = last.DtTimestamp,
                        RecordId = last.Id,
                        UserId = last.UserId,
                        CategoryWebsite = categories.FirstOrDefault(c => c.Domain == domain)?.Category,
                        FavIcon = last.FavIcon,
                        DurationInSec = seconds / 60 == 0 ? 1 : seconds / 60
                    };
                }).OrderByDescending(x => x.DtTimestamp).ToList();
            });
            lblSearchValidation.Visible = rows.Count == 0;
            lblFilterStatus.Text = f.Length == 0 ? "All Result" : $"Search: {filter}";
            grid.DataSource = null;
            grid.DataSource = rows;
        }

        public static async Task LoadSfDataGridApplication(SfDataGrid gridWithoutRestriction, SfDataGrid gridWithRestriction, string filter, Label lblFilterStatus, Label lblSearchValidation, User user, DateTime dtStart, DateTime dtEnd)
        {
            // The grid helper reads the usage rows from the shared list, so it is refreshed first.
            staticClassApplication.liAppUserCurrentUsageDayWises = await Task.Run(() =>
            {
                using var db = new CustomDbContext();
                return db.AppUserCurrentUsageDayWises.AsNoTracking().ToList();
            });
            ChangeStatusOfAppRestrictionEvnSetter(gridWithRestriction, gridWithoutRestriction, user, lblFilterStatus, lblSearchValidation, dtStart, dtEnd, filter ?? "");
        }

        public static void ApplyFilterTpApplication(SfDataGrid gridWithoutRestriction, SfDataGrid gridWithRestriction, string filter, Label lblFilterStatus, User user, DateTime dtStart, DateTime dtEnd)
            => ChangeStatusOfAppRestrictionEvnSetter(gridWithRestriction, gridWithoutRestriction, user, lblFilterStatus, lblFilterStatus, dtStart, dtEnd, filter ?? "");

        public static void ConfigureSfDatagrid_sfdgApplicationWithoutRestriction(SfDataGrid grid)
        {
            grid.AllowEditing = false;
            grid.AllowSorting = true;
            grid.AutoGenerateColumns = true;
        }

        public static void ConfigureDomainView(SfDataGrid grid)
        {
            grid.AllowEditing = false;
            grid.AllowSorting = true;
            grid.AutoGenerateColumns = true;
        }
    }
}
