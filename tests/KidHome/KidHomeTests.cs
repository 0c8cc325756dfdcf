using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using Syncfusion.WinForms.DataGrid;
using Xunit;

namespace SeldeTro.Tests.KidHome
{
    // The kid home as Main builds it (new ucKidHome(), shown for the signed-in kid): ReloadData
    // hands every side tab the kid, each tab reads the kid's rows from the store.
    [Collection("DataStore")]
    public class KidHomeTests
    {
        internal static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // Mono's WindowsFormsSynchronizationContext posts through one static control, owned by the
        // thread that first made one (maybe another test's); the kid home's awaits come back here instead
        // (new controls would install that context again, so that is off while a test runs).
        internal sealed class TestThreadContext : SynchronizationContext
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback, object)> _posted = new();
            public override void Post(SendOrPostCallback d, object state) => _posted.Enqueue((d, state));
            public void RunPosted() { while (_posted.TryDequeue(out var w)) w.Item1(w.Item2); }
        }

        internal static readonly TestThreadContext Context = new TestThreadContext();

        internal static void Pump(Func<bool> done, int tries = 2000)
        {
            for (int i = 0; i < tries && !done(); i++) { Context.RunPosted(); Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(done());
        }

        // A control clicked as the user clicks it (its Click event).
        internal static void ClickControl(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        // What a user sees at the middle of target is target (or a part of it): the topmost visible control there, from the form down.
        internal static void AssertOnTop(Control target)
        {
            Control at = target.FindForm();
            Point p = at.PointToClient(target.PointToScreen(new Point(target.Width / 2, target.Height / 2)));
            for (Control next; (next = at.Controls.Cast<Control>().FirstOrDefault(c => c.Visible && c.Bounds.Contains(p))) != null; at = next)
                p.Offset(-next.Left, -next.Top);
            Assert.True(at == target || target.Contains(at), at.Name + " covers " + target.Name);
        }

        // A link clicked as the user clicks it (LinkClicked with the link's first area).
        internal static void ClickLink(LinkLabel link) =>
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });

        internal static ucKidHome Open(Action<CustomDbContext, User> seed, out User kid)
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-kidhome-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            using (var db = new CustomDbContext())
            {
                kid = new User { Name = "Mia", IsKid = true };
                db.Users.Add(kid);
                db.SaveChanges();
                seed(db, kid);
                db.SaveChanges();
            }
            staticClassApplication.CurrentLoggedInUser = kid;
            // The kid home's awaits come back to this (UI) thread, as in the program.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(Context);
            var home = new ucKidHome { Dock = DockStyle.Fill }; // as Main places it
            var form = new Form { Size = new Size(900, 700) };
            form.Controls.Add(home);
            form.Show();
            Task load = home.ReloadData(3);
            Pump(() => load.IsCompleted);
            for (int i = 0; i < 30; i++) { Context.RunPosted(); Application.DoEvents(); Thread.Sleep(10); }
            return home;
        }

        internal static void Close(ucKidHome home)
        {
            home.FindForm().Close();
            WindowsFormsSynchronizationContext.AutoInstall = true;
        }

        internal static List<T> Rows<T>(SfDataGrid grid) => ((IEnumerable<T>)grid.DataSource ?? new List<T>()).ToList();

        // The tab strip as a user meets it: each tab icon is on top where it is clicked and opens
        // its tab (the others hidden); the back, refresh, home and exit icons are on top too.
        [Fact]
        public void EveryTabIconIsOnTopAndOpensItsTab()
        {
            ucKidHome home = Open((_, _) => { }, out _);
            var tabs = new[] { ("pictureBox2", "DOMAIN BLOCK", "pnlTabDomain"), ("pictureBox4", "RULE BROKEN", "pnlTabRulesbroken"),
                ("pictureBox5", "APPLICATIONS", "pnlTabApplication"), ("pictureBox11", "WEBSITES", "pnlTabWebsite"), ("pictureBox12", "SCREENSHOTS", "pnlTabScreenshot"),
                ("pictureBox10", "RULE SETUP", "pnlTabProfile"), ("pictureBox8", "TIME LIMIT", "pnlTabRestriction"), ("pictureBox6", "MY USAGE", "pnlTabMyUsage"), ("pictureBox7", "ZEN MODE", "pnlTabZenMode") };
            foreach (var (icon, title, panel) in tabs)
            {
                var pb = Get<PictureBox>(home, icon);
                AssertOnTop(pb);
                ClickControl(pb);
                Application.DoEvents();
                Assert.Equal(title, Get<Label>(home, "lblTitle").Text);
                Assert.Equal(new[] { panel }, tabs.Select(t => t.Item3).Distinct().Where(n => Get<Panel>(home, n).Visible));
                Assert.Contains(Get<Panel>(home, panel).Controls.Cast<Control>(), c => c.Visible);
            }
            foreach (string nav in new[] { "pictureBox13", "pictureBox14", "pictureBox15", "pictureBox16" })
                AssertOnTop(Get<PictureBox>(home, nav));
            Close(home);
        }

        // TIME LIMIT covers itself with the loading panel at each opening and uncovers its card
        // once the card has the kid (nothing hid the panel until the next refresh).
        [Fact]
        public void TimeLimitTabUncoversItsCard()
        {
            ucKidHome home = Open((_, _) => { }, out _);
            ucKidHome.tmr10Sec.Stop(); // the refresh would hide it too
            ClickControl(Get<PictureBox>(home, "pictureBox8"));
            Pump(() => !Get<Panel>(home, "pnlLoadingOverlay").Visible);
            AssertOnTop(Get<ucMyRules>(home, "ucMyRules"));
            Close(home);
        }

        // The kid's day: game.exe 600 s under today's 1800-s limit, notes.exe 120 s with none; returns notes.exe.
        internal static NewRunningApp SeedLimitedGameAndNotes(CustomDbContext db, User kid)
        {
            var game = new NewRunningApp { exename = "game.exe" };
            var notes = new NewRunningApp { exename = "notes.exe" };
            db.RunningApps.AddRange(game, notes);
            db.SaveChanges();
            db.AppUserCurrentUsageDayWises.AddRange(
                new AppUserCurrentUsageDayWise { UserId = kid.Id, AppId = game.Id, Date = DateTime.Today, DtTimestamp = DateTime.Now, DurationInSecUsage = 600 },
                new AppUserCurrentUsageDayWise { UserId = kid.Id, AppId = notes.Id, Date = DateTime.Today, DtTimestamp = DateTime.Now, DurationInSecUsage = 120 });
            db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = kid.Id, AppId = game.Id, Weekday = DateTime.Today.DayOfWeek.ToString(), DurationInSecAllowed = 1800 });
            return notes;
        }

        // Programs with a time limit are the not-allowed list (with today's time left), the
        // others the allowed list, shown uncovered once loaded; the filter keeps matching exes only.
        [Fact]
        public void ApplicationsTabListsAllowedAndLimitedAppsFromTheStore()
        {
            ucKidHome home = Open((db, kid) =>
            {
                NewRunningApp notes = SeedLimitedGameAndNotes(db, kid);
                db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { UserId = kid.Id + 1, AppId = notes.Id, Date = DateTime.Today, DtTimestamp = DateTime.Now, DurationInSecUsage = 50 });
            }, out User kid);
            var tab = Get<ucApplicationTab>(home, "ucApplication");
            var allowed = Get<SfDataGrid>(tab, "sfdgApplicationWithoutRestriction");
            var limited = Get<SfDataGrid>(tab, "sfdgApplicationWithRestriction");
            ClickControl(Get<PictureBox>(home, "pictureBox5"));
            Pump(() => Rows<ApplicationViewModel>(limited).Count == 1);
            for (int i = 0; i < 30; i++) { Context.RunPosted(); Application.DoEvents(); }
            AssertOnTop(allowed);
            Assert.Equal(("notes.exe", 120L), Rows<ApplicationViewModel>(allowed).Select(a => (a.ProcessExe, a.DurationUsedInSecs)).Single());
            var game = Rows<ApplicationViewModel>(limited).Single();
            Assert.Equal(("game.exe", (long?)1800, (long?)1200), (game.ProcessExe, game.DurationRestrictionInSecs, game.TimeRemainingInSecs));

            utilityConfigure.ApplyFilterTpApplication(allowed, limited, "GAME", new Label(), kid, DateTime.Today, DateTime.Today);
            Assert.Empty(Rows<ApplicationViewModel>(allowed));
            Assert.Single(Rows<ApplicationViewModel>(limited));
            Close(home);
        }

        // Websites: one row per visited URL of the kid in the range, with its seconds; Domains: the
        // latest visit per domain, with its seconds; another user's and older rows stay out.
        [Fact]
        public void WebsitesAndDomainsTabsListTheKidsVisits()
        {
            ucKidHome home = Open((db, kid) =>
            {
                db.UrlVisitedLists.AddRange(
                    new UrlVisitedList { UserId = kid.Id, Url = "https://learn.example.org/a", DtTimestamp = DateTime.Today.AddSeconds(1), DurationInSec = 120 },
                    new UrlVisitedList { UserId = kid.Id, Url = "https://learn.example.org/a", DtTimestamp = DateTime.Now, DurationInSec = 60 },
                    new UrlVisitedList { UserId = kid.Id, Url = "https://old.example.org", DtTimestamp = DateTime.Today.AddDays(-3) },
                    new UrlVisitedList { UserId = kid.Id + 1, Url = "https://other.example.org", DtTimestamp = DateTime.Now });
                db.DomainVisitedLists.AddRange(
                    new DomainVisitedList { UserId = kid.Id, Domain = "learn.example.org", DtTimestamp = DateTime.Today.AddSeconds(1) },
                    new DomainVisitedList { UserId = kid.Id, Domain = "learn.example.org", DtTimestamp = DateTime.Now, DurationInSec = 300 },
                    new DomainVisitedList { UserId = kid.Id, Domain = "old.example.org", DtTimestamp = DateTime.Today.AddDays(-3) });
            }, out _);
            var sites = Get<SfDataGrid>(Get<ucWebsiteTab>(home, "ucWebsite"), "sfdgvWebsite");
            var domains = Get<SfDataGrid>(Get<ucDomainTab>(home, "ucDomain"), "sfdgvDomain");
            Pump(() => Rows<WebsiteViewModel>(sites).Count > 0 && Rows<DomainViewModel>(domains).Count > 0);
            var site = Rows<WebsiteViewModel>(sites).Single();
            Assert.Equal(("https://learn.example.org/a", 180, "00:03:00"), (site.Url, site.DurationInSec, site.DurationInSecDisplay));
            Assert.Equal(("learn.example.org", 300), Rows<DomainViewModel>(domains).Select(d => (d.Domain, d.DurationInSec)).Single());
            Close(home);
        }

        // Domains: the kid's own latest visit to a domain stays listed when another user visited
        // that domain later.
        [Fact]
        public void DomainsKeepTheKidsVisitWhenAnotherUserVisitedLater()
        {
            var grid = new SfDataGrid();
            utilityConfigure.SearchValidationDomainVisit(grid, new List<DomainVisitedList>
            {
                new DomainVisitedList { UserId = 7, Domain = "learn.example.org", DtTimestamp = DateTime.Today.AddHours(8), DurationInSec = 300 },
                new DomainVisitedList { UserId = 8, Domain = "learn.example.org", DtTimestamp = DateTime.Today.AddHours(9), DurationInSec = 60 },
            }, new Label(), new Label(), new User { Id = 7, IsKid = true }, "", DateTime.Today, DateTime.Today);
            Assert.Equal(("learn.example.org", 300), Rows<DomainViewModel>(grid).Select(d => (d.Domain, d.DurationInSec)).Single());
        }

        // Rules broken: the kid's latest break per program in the range, newest first; the tab's first
        // show sets the grid's own columns over the rows already loaded.
        [Fact]
        public void RulesBrokenTabListsTheKidsBreaks()
        {
            ucKidHome home = Open((db, kid) => db.RulesBrokens.AddRange(
                new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Time limit reached", DtTimestamp = DateTime.Today.AddSeconds(1) },
                new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Blocked at night", DtTimestamp = DateTime.Now },
                new RulesBroken { UserId = kid.Id, exename = "chat.exe", RuleBreakMessage = "Blocked app", DtTimestamp = DateTime.Today.AddSeconds(2) }), out _);
            var grid = Get<SfDataGrid>(Get<ucRulesBrokenTab>(home, "ucRulesBroken"), "sfdgvRulebroken");
            Pump(() => Rows<RulesBrokenViewModel>(grid).Count > 0);
            ClickControl(Get<PictureBox>(home, "pictureBox4"));
            Pump(() => grid.Columns.Count == 3 && Rows<RulesBrokenViewModel>(grid).Count > 0);
            Assert.Equal(new[] { "game.exe: Blocked at night", "chat.exe: Blocked app" },
                Rows<RulesBrokenViewModel>(grid).Select(r => r.exename + ": " + r.RuleBreakMessage));
            Assert.Equal(new[] { "Date", "Application", "Rule broken" }, grid.Columns.Select(c => c.HeaderText));
            Close(home);
        }

        // The home's 10-second refresh: the tick reloads the shown kid's tabs, so a row stored
        // after the home opened shows up.
        [Fact]
        public void RefreshTickReloadsTheTabsFromTheStore()
        {
            ucKidHome home = Open((_, _) => { }, out User kid);
            var grid = Get<SfDataGrid>(Get<ucRulesBrokenTab>(home, "ucRulesBroken"), "sfdgvRulebroken");
            using (var db = new CustomDbContext())
            {
                db.RulesBrokens.Add(new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Blocked app", DtTimestamp = DateTime.Now });
                db.SaveChanges();
            }
            Assert.Empty(Rows<RulesBrokenViewModel>(grid));
            ucKidHome.tmr10Sec.Interval = 10; // the tick now instead of in 10 s
            Pump(() => Rows<RulesBrokenViewModel>(grid).Count == 1);
            Close(home);
        }

        // The parent's list (Main's ucHome) holds a card per kid: the parent's remove takes the kid
        // out of the store and its card off the list.
        [Fact]
        public void ParentRemovesAKidCard()
        {
            ucKidHome home = Open((_, _) => { }, out User kid);
            staticClassApplication.CurrentLoggedInUser = new User { Name = "Dad" };
            var parentHome = new ucHome();
            var card = new ucKidCompact(kid);
            staticClassApplication.ParentHomeflpKids.Controls.Add(card);
            home.FindForm().Controls.Add(parentHome);
            ClickControl(Get<PictureBox>(card, "pbRemoveUser"));
            Pump(() => card.IsDisposed);
            Assert.Empty(staticClassApplication.ParentHomeflpKids.Controls);
            using (var db = new CustomDbContext()) Assert.False(db.Users.Any(u => u.Id == kid.Id));
            Close(home);
        }

        // A kid card taken off the parent's list stops its 10-second activity refresh.
        [Fact]
        public void RemovedKidCardStopsItsActivityRefresh()
        {
            ucKidHome home = Open((_, _) => { }, out User kid);
            var card = new ucKidCompact(kid);
            home.FindForm().Controls.Add(card);
            var timer = Get<System.Timers.Timer>(card, "tmrUpdateActivityData");
            Pump(() => timer.Enabled);
            card.Dispose();
            Assert.False(timer.Enabled);
            Close(home);
        }

        // Screenshots: the kid's pictures of the range are listed; a picture whose file is gone
        // and another user's are left out.
        [Fact]
        public void ScreenshotsTabListsTheKidsPictures()
        {
            string shot = Path.Combine(Path.GetTempPath(), "brimerex-shot-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bmp = new Bitmap(40, 30)) bmp.Save(shot);
            ucKidHome home = Open((db, kid) => db.RandomPicss.AddRange(
                new RandomPics { UserId = kid.Id, FullPicturePath = shot, DtTimestamp = DateTime.Now },
                new RandomPics { UserId = kid.Id, FullPicturePath = shot + ".gone.png", DtTimestamp = DateTime.Today.AddSeconds(3) },
                new RandomPics { UserId = kid.Id + 1, FullPicturePath = shot, DtTimestamp = DateTime.Now }), out _);
            var list = Get<ListView>(Get<ucScreenshotTab>(home, "ucScreenshot"), "lvScreenshot");
            Pump(() => list.Items.Count > 0);
            Assert.Equal(new[] { shot }, list.Items.Cast<ListViewItem>().Select(i => ((RandomPics)i.Tag).FullPicturePath));
            Close(home);
        }
    }
}
