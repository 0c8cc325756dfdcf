using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro.BusinessLogic.DTO
{
    // The tabs' grid loaders and columns, called by ucApplicationTab.cs, ucApplicationTab.LoadGrids.cs, ucDomainTab.ApplyFilter.cs,
    // ucWebsiteTab.LoadData.cs and ucRulesBrokenTab.cs. Each loader reads the rows from the store off the UI
    // thread and binds them through the existing SearchValidation* helpers (the application grids: see
    // LoadSfDataGridApplication; ChangeStatusOfAppRestrictionEvnSetter reads usage columns this
    // store does not have).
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
        /// with its latest visit and the summed seconds, newest first; an empty filter keeps all.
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
                    var category = categories.FirstOrDefault(c => c.Domain == domain);
                    return new WebsiteViewModel
                    {
                        Url = last.Url,
                        DtTimestamp = last.DtTimestamp,
                        RecordId = last.Id,
                        UserId = last.UserId,
                        CategoryWebsite = category?.Category ?? "",
                        // ucWebsiteTab.cs's important/change-category buttons find the row by these.
                        CategoryId = category?.Id,
                        Important = category?.Important,
                        DurationInSec = seconds
                    };
                }).OrderByDescending(x => x.DtTimestamp).ToList();
            });
            lblSearchValidation.Visible = rows.Count == 0;
            lblFilterStatus.Text = f.Length == 0 ? "All Result" : $"Search: {filter}";
            grid.DataSource = null;
            grid.DataSource = rows;
        }

        /// <summary>
        /// The user's programs used in the date range (calendar dates, inclusive), one row per program
        /// with its summed seconds and last use: programs with a time limit go to the restricted grid
        /// (limit and today's time left), the others to the unrestricted grid; a filter keeps the
        /// programs whose exe or shown name holds it.
        /// </summary>
        public static async Task LoadSfDataGridApplication(SfDataGrid gridWithoutRestriction, SfDataGrid gridWithRestriction, string filter, Label lblFilterStatus, Label lblSearchValidation, User user, DateTime dtStart, DateTime dtEnd)
        {
            var (free, limited) = await Task.Run(() => ReadApplicationRows(user, dtStart, dtEnd, filter));
            BindApplicationRows(gridWithoutRestriction, gridWithRestriction, free, limited, filter, lblFilterStatus, lblSearchValidation);
        }

        public static void ApplyFilterTpApplication(SfDataGrid gridWithoutRestriction, SfDataGrid gridWithRestriction, string filter, Label lblFilterStatus, User user, DateTime dtStart, DateTime dtEnd)
        {
            var (free, limited) = ReadApplicationRows(user, dtStart, dtEnd, filter);
            BindApplicationRows(gridWithoutRestriction, gridWithRestriction, free, limited, filter, lblFilterStatus, lblFilterStatus);
        }

        private static (List<ApplicationViewModel> free, List<ApplicationViewModel> limited) ReadApplicationRows(User user, DateTime dtStart, DateTime dtEnd, string filter)
        {
            string f = (filter ?? "").Trim();
            using var db = new CustomDbContext();
            DateTime from = dtStart.Date, to = dtEnd.Date.AddDays(1), today = DateTime.Today;
            var usage = db.AppUserCurrentUsageDayWises.AsNoTracking()
                .Where(x => x.UserId == user.Id && x.Date >= from && x.Date < to).ToList();
            var apps = db.RunningApps.AsNoTracking().ToList().ToDictionary(a => a.Id);
            string weekday = today.DayOfWeek.ToString();
            var limits = db.AppUserDurationLimits.AsNoTracking().Where(x => x.UserId == user.Id).ToList()
                .GroupBy(x => x.AppId)
                .ToDictionary(g => g.Key, g => (g.FirstOrDefault(x => string.Equals(x.Weekday, weekday, StringComparison.OrdinalIgnoreCase)) ?? g.First()).DurationInSecAllowed);
            var rows = usage.GroupBy(x => x.AppId).Where(g => apps.ContainsKey(g.Key)).Select(g =>
            {
                var app = apps[g.Key];
                long used = g.Sum(x => (long)x.DurationInSecUsage);
                var row = new ApplicationViewModel
                {
                    ProcessExe = app.exename,
                    ApplicationName = string.IsNullOrEmpty(app.customname) ? app.exename : app.customname,
                    ProcessTitle = app.appDisplayName,
                    ProcessIcon = app.iconPath,
                    DurationUsedInSecs = used,
                    DurationUsed = SeldeTro.Utility.UtilityCl.ConvertSecondsToHMS(used),
                    LastActive = g.Max(x => x.DtTimestamp)
                };
                if (limits.TryGetValue(g.Key, out int allowed))
                {
                    long usedToday = g.Where(x => x.Date.Date == today).Sum(x => (long)x.DurationInSecUsage);
                    row.DurationRestrictionInSecs = allowed;
                    row.TimeRemainingInSecs = Math.Max(0, allowed - usedToday);
                }
                return row;
            })
            .Where(r => f.Length == 0 || (r.ProcessExe ?? "").IndexOf(f, StringComparison.OrdinalIgnoreCase) >= 0 || (r.ApplicationName ?? "").IndexOf(f, StringComparison.OrdinalIgnoreCase) >= 0)
            .OrderByDescending(r => r.LastActive).ToList();
            return (rows.Where(r => r.DurationRestrictionInSecs == null).ToList(), rows.Where(r => r.DurationRestrictionInSecs != null).ToList());
        }

        private static void BindApplicationRows(SfDataGrid gridWithoutRestriction, SfDataGrid gridWithRestriction, List<ApplicationViewModel> free, List<ApplicationViewModel> limited, string filter, Label lblFilterStatus, Label lblSearchValidation)
        {
            lblSearchValidation.Visible = free.Count + limited.Count == 0;
            lblFilterStatus.Text = string.IsNullOrWhiteSpace(filter) ? "All Result" : $"Search: {filter}";
            gridWithoutRestriction.DataSource = null;
            gridWithoutRestriction.DataSource = free;
            gridWithRestriction.DataSource = null;
            gridWithRestriction.DataSource = limited;
        }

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

        /// <summary>The rules-broken grid's columns (when, program, message), for ucRulesBrokenTab.cs.</summary>
        public static void ConfigureRulesBroken(this SfDataGrid grid)
        {
            grid.AutoGenerateColumns = false;
            grid.AllowEditing = false;
            grid.AllowSorting = true;
            grid.Columns.Clear();
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.DtTimestamp), HeaderText = "Date" });
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.exename), HeaderText = "Application" });
            grid.Columns.Add(new GridTextColumn { MappingName = nameof(RulesBrokenViewModel.RuleBreakMessage), HeaderText = "Rule broken" });
        }
    }
}
