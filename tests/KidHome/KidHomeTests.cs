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
            var home = new ucKidHome();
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

        [Fact]
        public void SideTabIconsSwitchTheShownTab()
        {
            ucKidHome home = Open((_, _) => { }, out _);
            ClickControl(Get<PictureBox>(home, "pictureBox5"));
            Assert.Equal("APPLICATIONS", Get<Label>(home, "lblTitle").Text);
            Assert.True(Get<Panel>(home, "pnlTabApplication").Visible);
            Assert.True(Get<ucApplicationTab>(home, "ucApplication").Visible);

            ClickControl(Get<PictureBox>(home, "pictureBox11"));
            Assert.Equal("WEBSITES", Get<Label>(home, "lblTitle").Text);
            Assert.True(Get<Panel>(home, "pnlTabWebsite").Visible);
            Assert.False(Get<Panel>(home, "pnlTabApplication").Visible);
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
        // others the allowed list; the filter keeps matching exes only.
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
            Pump(() => Rows<ApplicationViewModel>(limited).Count == 1);
            Assert.Equal(("notes.exe", 120L), Rows<ApplicationViewModel>(allowed).Select(a => (a.ProcessExe, a.DurationUsedInSecs)).Single());
            var game = Rows<ApplicationViewModel>(limited).Single();
            Assert.Equal(("game.exe", (long?)1800, (long?)1200), (game.ProcessExe, game.DurationRestrictionInSecs, game.TimeRemainingInSecs));

            utilityConfigure.ApplyFilterTpApplication(allowed, limited, "GAME", new Label(), kid, DateTime.Today, DateTime.Today);
            Assert.Empty(Rows<ApplicationViewModel>(allowed));
            Assert.Single(Rows<ApplicationViewModel>(limited));
            Close(home);
        }

        // Websites: one row per visited URL of the kid in the range; Domains: the latest visit per
        // domain; another user's and older rows stay out.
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
                    new DomainVisitedList { UserId = kid.Id, Domain = "learn.example.org", DtTimestamp = DateTime.Now },
                    new DomainVisitedList { UserId = kid.Id, Domain = "old.example.org", DtTimestamp = DateTime.Today.AddDays(-3) });
            }, out _);
            var sites = Get<SfDataGrid>(Get<ucWebsiteTab>(home, "ucWebsite"), "sfdgvWebsite");
            var domains = Get<SfDataGrid>(Get<ucDomainTab>(home, "ucDomain"), "sfdgvDomain");
            Pump(() => Rows<WebsiteViewModel>(sites).Count > 0 && Rows<DomainViewModel>(domains).Count > 0);
            var site = Rows<WebsiteViewModel>(sites).Single();
            Assert.Equal(("https://learn.example.org/a", 3), (site.Url, site.DurationInSec));
            Assert.Equal("learn.example.org", Rows<DomainViewModel>(domains).Single().Domain);
            Close(home);
        }

        // Rules broken: the kid's latest break per program in the range, newest first.
        [Fact]
        public void RulesBrokenTabListsTheKidsBreaks()
        {
            ucKidHome home = Open((db, kid) => db.RulesBrokens.AddRange(
                new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Time limit reached", DtTimestamp = DateTime.Today.AddSeconds(1) },
                new RulesBroken { UserId = kid.Id, exename = "game.exe", RuleBreakMessage = "Blocked at night", DtTimestamp = DateTime.Now },
                new RulesBroken { UserId = kid.Id, exename = "chat.exe", RuleBreakMessage = "Blocked app", DtTimestamp = DateTime.Today.AddSeconds(2) }), out _);
            var grid = Get<SfDataGrid>(Get<ucRulesBrokenTab>(home, "ucRulesBroken"), "sfdgvRulebroken");
            Pump(() => Rows<RulesBrokenViewModel>(grid).Count > 0);
            Assert.Equal(new[] { "game.exe: Blocked at night", "chat.exe: Blocked app" },
                Rows<RulesBrokenViewModel>(grid).Select(r => r.exename + ": " + r.RuleBreakMessage));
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
