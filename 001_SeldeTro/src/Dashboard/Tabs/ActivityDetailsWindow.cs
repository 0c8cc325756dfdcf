using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.Tabs
{
    /// <summary>
    /// Details of one domain or URL for the date range of the tab that opens it (ucDomainTab.cs,
    /// ucWebsiteTab.PointerTables.cs): the domain's URLs with their time and last visit, or the URL's visits
    /// per day.
    /// </summary>
    public class ActivityDetailsWindow : Form
    {
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        private ActivityDetailsWindow(string title, string firstColumn)
        {
            Text = title;
            Size = new System.Drawing.Size(720, 480);
            StartPosition = FormStartPosition.CenterParent;
            _list.Columns.Add(firstColumn, 380);
            _list.Columns.Add(L.Get("Minutes"), 90);
            _list.Columns.Add(L.Get("Last visit"), 180);
            Controls.Add(_list);
        }

        private void AddRow(string first, int seconds, DateTime last)
            => _list.Items.Add(new ListViewItem(new[] { first, Math.Max(1, seconds / 60).ToString(), last.ToString("yyyy-MM-dd HH:mm") }));

        private static IQueryable<UrlVisitedList> Visits(CustomDbContext db, User user, DateTime start, DateTime end)
            => db.UrlVisitedLists.AsNoTracking()
                .Where(x => x.UserId == user.Id && x.DtTimestamp >= start.Date && x.DtTimestamp < end.Date.AddDays(1));

        public static void ShowForDomain(Control owner, User user, string domain, DateTime start, DateTime end)
        {
            using var window = new ActivityDetailsWindow(domain, "URL");
            using (var db = new CustomDbContext())
            {
                var rows = Visits(db, user, start, end).ToList()
                    .Where(x => (x.Url ?? "").IndexOf(domain ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                    .GroupBy(x => x.Url)
                    .Select(g => (Url: g.Key, Seconds: g.Sum(x => x.DurationInSec), Last: g.Max(x => x.DtTimestamp)))
                    .OrderByDescending(x => x.Last);
                foreach (var r in rows) window.AddRow(r.Url, r.Seconds, r.Last);
            }
            window.ShowDialog(owner?.FindForm());
        }

        public static void ShowForUrl(Control owner, User user, string url, DateTime start, DateTime end)
        {
            using var window = new ActivityDetailsWindow(url, L.Get("Day"));
            using (var db = new CustomDbContext())
            {
                var rows = Visits(db, user, start, end).Where(x => x.Url == url).ToList()
                    .GroupBy(x => x.DtTimestamp.Date)
                    .Select(g => (Day: g.Key, Seconds: g.Sum(x => x.DurationInSec), Last: g.Max(x => x.DtTimestamp)))
                    .OrderByDescending(x => x.Day);
                foreach (var r in rows) window.AddRow(r.Day.ToString("yyyy-MM-dd"), r.Seconds, r.Last);
            }
            window.ShowDialog(owner?.FindForm());
        }
    }
}
