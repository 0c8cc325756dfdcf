using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Tabs;
using Syncfusion.WinForms.DataGrid;
using Xunit;

namespace SeldeTro.Tests.KidHome
{
    // The Websites side tab of the kid home (as KidHomeTests opens it): its row buttons (delete,
    // important), the row menu (URL details, allow a keyword), the category the categorizer stores,
    // and the date pickers and filter box over the grid.
    [Collection("DataStore")]
    public class WebsiteTabTests
    {
        private const string Learn = "https://learn.example.org/a", Games = "https://games.example.net/b";

        private static void Pump(Func<bool> done) => KidHomeTests.Pump(done, 1500);

        private static List<WebsiteViewModel> Rows(SfDataGrid g) => KidHomeTests.Rows<WebsiteViewModel>(g);

        private static void Close(ucKidHome home) => KidHomeTests.Close(home);

        // Two visits of Learn (category "Flow homework") and one of Games; the tab shows both URLs.
        private static (ucKidHome, ucWebsiteTab, SfDataGrid, User) Open()
        {
            var home = KidHomeTests.Open((db, k) =>
            {
                db.UrlVisitedLists.AddRange(
                    new UrlVisitedList { UserId = k.Id, Url = Learn, DtTimestamp = DateTime.Today.AddSeconds(1), DurationInSec = 120 },
                    new UrlVisitedList { UserId = k.Id, Url = Learn, DtTimestamp = DateTime.Now, DurationInSec = 60 },
                    new UrlVisitedList { UserId = k.Id, Url = Games, DtTimestamp = DateTime.Today.AddSeconds(2), DurationInSec = 60 });
                db.WebsiteCategories.Add(new WebsiteCategory { UserId = k.Id, Domain = SeldeTro.Utility.UtilityCl.ExtractDomainInfo(Learn, false), Url = Learn, Category = "Flow homework", DtTimestamp = DateTime.Now });
            }, out User kid);
            var tab = KidHomeTests.Get<ucWebsiteTab>(home, "ucWebsite");
            var grid = KidHomeTests.Get<SfDataGrid>(tab, "sfdgvWebsite");
            Pump(() => Rows(grid).Count == 2);
            return (home, tab, grid, kid);
        }

        // Answers the program's modal dialogs while the test waits on them: yes to a question; a
        // details window is read, then closed.
        private static System.Windows.Forms.Timer Answer(Action<Form> read = null)
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (f.Name == "frmAskYesNo") ((Button)f.Controls["btnYes"]).PerformClick();
                    else if (f is ActivityDetailsWindow) { read?.Invoke(f); f.Close(); }
                }
            };
            t.Start();
            return t;
        }

        private static bool Press(SfDataGrid grid, User kid, string column, WebsiteViewModel row) =>
            new SfTemplateGridManager(grid, kid).TemplateColumnMaps[column].OnButtonPressed(new TemplateButtonControl { DataContext = row });

        [Fact]
        public void DeleteButtonRemovesTheUrlsVisitsFromTheStore()
        {
            var (home, _, grid, kid) = Open();
            using (Answer()) Assert.True(Press(grid, kid, TemplateGridUtils.Delete, Rows(grid).Single(r => r.Url == Learn)));
            using (var db = new CustomDbContext())
                Assert.Equal(new[] { Games }, db.UrlVisitedLists.Select(v => v.Url).ToArray());
            Pump(() => Rows(grid).Count == 1);
            Close(home);
        }

        // Important toggles the row's stored category flag; the reloaded row reads it back.
        [Fact]
        public void ImportantButtonFlagsTheStoredCategory()
        {
            var (home, tab, grid, kid) = Open();
            Assert.False(Press(grid, kid, TemplateGridUtils.ImportantWebsite, Rows(grid).Single(r => r.Url == Games)));
            Assert.True(Press(grid, kid, TemplateGridUtils.ImportantWebsite, Rows(grid).Single(r => r.Url == Learn)));
            using (var db = new CustomDbContext())
                Assert.True(db.WebsiteCategories.Single().Important);
            tab.ReloadData();
            Pump(() => Rows(grid).Count == 2 && Rows(grid).Single(r => r.Url == Learn).Important == true);
            Close(home);
        }

        // Change category (after the picker): the URL's domain gets the category, the reload shows it.
        [Fact]
        public void ChangedCategoryIsStoredForTheDomainAndShown()
        {
            var (home, tab, grid, kid) = Open();
            Assert.True(staticClassApplication.categorizer.AssignUrlToCategory(new WebsiteCategory { UserId = kid.Id, Url = Games, Category = "Games", DtTimestamp = DateTime.Now }));
            tab.ReloadData();
            Pump(() => Rows(grid).Count == 2 && Rows(grid).Single(r => r.Url == Games).Category == "Games");
            using (var db = new CustomDbContext())
                Assert.Equal(2, db.WebsiteCategories.Count());
            Close(home);
        }

        // Allow keyword: the row's second-level domain is stored as an Include keyword of its flow
        // category (asked once: the stored rule is what the next ask checks); a URL with no
        // category has none to allow it for.
        [Fact]
        public void AllowKeywordStoresTheDomainForTheFlowCategoryOnce()
        {
            var (home, _, grid, kid) = Open();
            var allow = grid.ContextMenuStrip.Items[1];
            grid.SelectedItem = Rows(grid).Single(r => r.Url == Games);
            allow.PerformClick();
            grid.SelectedItem = Rows(grid).Single(r => r.Url == Learn);
            using (Answer()) { allow.PerformClick(); allow.PerformClick(); }
            Assert.True(staticClassAllowedKeyword.ExistsIncludeEntryKeywords(kid.Id, "example", "Flow homework"));
            using (var db = new CustomDbContext())
                Assert.Equal(1, db.AllowedKeywords.Count());
            Close(home);
        }

        // URL details: the selected URL's visits per day in the range (both visits today, 3 minutes).
        [Fact]
        public void UrlDetailsShowTheUrlsVisitsPerDay()
        {
            var (home, _, grid, _) = Open();
            grid.SelectedItem = Rows(grid).Single(r => r.Url == Learn);
            string[] shown = null;
            using (Answer(f => shown = f.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text).ToArray()))
                grid.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal(new[] { DateTime.Today.ToString("yyyy-MM-dd") + " 3" }, shown);
            Close(home);
        }

        // Date search: with both dates ticked, moving the start back searches the longer range, so
        // a visit of three days ago joins today's.
        [Fact]
        public void DateSearchListsTheRangesVisits()
        {
            var (home, tab, grid, kid) = Open();
            using (var db = new CustomDbContext())
            {
                db.UrlVisitedLists.Add(new UrlVisitedList { UserId = kid.Id, Url = "https://old.example.org", DtTimestamp = DateTime.Today.AddDays(-3) });
                db.SaveChanges();
            }
            ucKidHome.tmr10Sec.Stop(); // only the search reloads (the next home starts the refresh again)
            var start = KidHomeTests.Get<DateTimePicker>(tab, "dtStartDate");
            KidHomeTests.Get<DateTimePicker>(tab, "dtEndDate").Checked = start.Checked = true;
            start.Value = DateTime.Today.AddDays(-4);
            Pump(() => Rows(grid).Count == 3);
            Close(home);
        }

        // Only the start ticked: the search runs from the start up to now (the end is unticked).
        [Fact]
        public void DateSearchWithOnlyAStartRunsToNow()
        {
            var (home, tab, grid, kid) = Open();
            using (var db = new CustomDbContext())
            {
                db.UrlVisitedLists.Add(new UrlVisitedList { UserId = kid.Id, Url = "https://old.example.org", DtTimestamp = DateTime.Today.AddDays(-3) });
                db.SaveChanges();
            }
            ucKidHome.tmr10Sec.Stop();
            var start = KidHomeTests.Get<DateTimePicker>(tab, "dtStartDate");
            start.Checked = true;
            start.Value = DateTime.Today.AddDays(-4);
            Pump(() => Rows(grid).Count == 3);
            Close(home);
        }

        // The date row above the grid leaves the grid's header row visible.
        [Fact]
        public void DateRowDoesNotCoverTheGridHeader()
        {
            var (home, tab, grid, _) = Open();
            Assert.True(grid.Top >= KidHomeTests.Get<Panel>(tab, "pnlSearch").Bottom);
            Close(home);
        }

        // Filter: the text typed in the filter box keeps the URLs that hold it.
        [Fact]
        public void FilterKeepsTheMatchingUrls()
        {
            var (home, tab, grid, _) = Open();
            KidHomeTests.Get<TextBox>(tab, "txtFilter").Text = "GAMES";
            Pump(() => Rows(grid).Count == 1);
            Assert.Equal(Games, Rows(grid).Single().Url);
            Assert.Equal("Search: GAMES", KidHomeTests.Get<Label>(tab, "lblFilterStatus").Text);
            Close(home);
        }
    }
}
