using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;
using SeldeTro.Tests.AdminPin;
using SeldeTro.Tests.Reports;
using Xunit;
using static SeldeTro.Tests.KidHome.KidHomeTests;

namespace SeldeTro.Tests.Start
{
    // The tray menu, the window's links and the midnight timer of Main, driven as the program drives them.
    [Collection("DataStore")]
    public class MainWindowTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        static void Click(Main main, string link) => ClickLink(Get<LinkLabel>(main, link));

        // The tray balloon Mono shows (its NotifyIcon.BalloonWindow form).
        static Form Balloon() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "BalloonWindow");

        // The start's one-minute midnight check: on the same day a tick changes nothing; the first tick of a
        // new day ends the day's extension and SOS access and writes the usage still pending to the store.
        [Fact]
        public void MidnightTickStartsTheNewDay()
        {
            using Main main = LimitTests.Setup();
            try
            {
                int kid = staticClassApplication.CurrentLoggedInUser.Id;
                staticClassApplication._ipTrackingService ??= new Utility.IpTrackingService(null);   // as Main's load makes it
                LimitTests.Tick(main);
                int pending = 0;
                Pump(() => (pending = new UsageTrackingHelper().GetTodaysAppUsageTime(kid, 700)) >= 10);
                Assert.True(pending >= 10);
                typeof(Main).GetMethod("InitializeMidnightResetTimer", Private).Invoke(main, null);
                var timer = Get<System.Windows.Forms.Timer>(main, "midnightResetTimer");
                void Tick() => typeof(System.Windows.Forms.Timer).GetMethod("OnTick", Private).Invoke(timer, new object[] { EventArgs.Empty });
                (staticClassApplication.TodayExtendedSeconds, staticClassApplication.isSOSAccess) = (600, true);
                Tick();
                Assert.Equal((600, true), (staticClassApplication.TodayExtendedSeconds, staticClassApplication.isSOSAccess));
                typeof(Main).GetField("lastCheckedDate", Private).SetValue(main, DateTime.Today.AddDays(-1));
                Tick();
                Assert.Equal((0, false), (staticClassApplication.TodayExtendedSeconds, staticClassApplication.isSOSAccess));
                Assert.Equal(0, new UsageTrackingHelper().GetTodaysAppUsageTime(kid, 700));
                using var read = new CustomDbContext();
                Assert.Equal(pending, read.AppUserCurrentUsageDayWiseFullDetails.Where(u => u.UserId == kid && u.AppId == 700).Sum(u => u.DurationInSecUsage));
            }
            finally { LimitTests.Unlock(); staticClassApplication.TodayExtendedSeconds = 0; }
        }

        // The tray's Status shows in a balloon whether tracking runs now.
        [Fact]
        public void TrayStatusTellsWhetherTrackingRuns()
        {
            using Main main = LimitTests.Setup();
            try
            {
                Get<ToolStripMenuItem>(main, "workStatusToolStripMenuItem").PerformClick();
                Pump(() => Balloon() != null);
                Assert.StartsWith(staticClassApplication.ShouldTrackingBeActive() ? "Tracking is on" : "Tracking is paused", Balloon().Text);
            }
            finally { Balloon()?.Close(); LimitTests.Unlock(); }
        }

        // The tray's Send reports mails today's report of the logged-in user (SMTP stand-in), records it as sent and says so.
        [Fact]
        public void TraySendReportsMailsTodaysReport()
        {
            using Main main = LimitTests.Setup();
            try
            {
                var db = staticClassApplication.ucCustomDbContextObj;
                User kid = staticClassApplication.CurrentLoggedInUser;
                (kid.Name, kid.Email) = ("Kid " + Guid.NewGuid().ToString("N").Substring(0, 8), "parent@x.test");
                db.Update(kid);
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Homework.docx - Word", DateandTime = DateTime.Today, DateandTimeUpdated = DateTime.Today.AddMinutes(40) });
                db.SaveChanges();
                var item = Get<ToolStripMenuItem>(main, "sendReportsToolStripMenuItem");
                item.PerformClick();
                Pump(() => item.Enabled);
                Assert.Equal("Reports sent", Balloon()?.Text);
                Assert.NotNull(AutomaticReportTests.MailWith(kid.Name));
                using var read = new CustomDbContext();
                Assert.Contains(read.EmailSendRecords.ToList(), r => r.IsSent && r.DtTimestamp == DateTime.Today);
            }
            finally { Balloon()?.Close(); LimitTests.Unlock(); }
        }

        // The tray's Today's task stores the logged-in user's update of today (text, note, goals met);
        // opened again, it edits that entry instead of adding one.
        [Fact]
        public void TrayTodaysTaskStoresAndEditsTodaysEntry()
        {
            using Main main = LimitTests.Setup();
            try
            {
                var item = Get<ToolStripMenuItem>(main, "updateTodaysTaskToolStripMenuItem");
                string count = null;
                ExitPinTests.WhenOpen<frmDailyUpdate>(f =>
                {
                    Get<TextBox>(f, "txtTodaysUpdate").Text = "Maths homework";
                    Get<TextBox>(f, "txtMessageToManager").Text = "Need help";
                    count = Get<Label>(f, "lblCharCountUpdate").Text;
                    Get<RadioButton>(f, "rbYes").Checked = true;
                    Get<Button>(f, "btnSave").PerformClick();
                });
                item.PerformClick();
                Assert.Equal("14 / 2000", count);
                (string text, bool yes) = (null, false);
                ExitPinTests.WhenOpen<frmDailyUpdate>(f =>
                {
                    (text, yes) = (Get<TextBox>(f, "txtTodaysUpdate").Text, Get<RadioButton>(f, "rbYes").Checked);
                    Get<TextBox>(f, "txtTodaysUpdate").Text = "Maths and reading";
                    Get<RadioButton>(f, "rbNo").Checked = true;
                    Get<Button>(f, "btnSave").PerformClick();
                });
                item.PerformClick();
                Assert.Equal(("Maths homework", true), (text, yes));
                using var db = new CustomDbContext();
                var row = db.DailyTaskUpdate.Single();
                Assert.Equal((staticClassApplication.CurrentLoggedInUser.Id, "Maths and reading", "Need help", (bool?)false),
                    (row.UserId, row.TodaysUpdate, row.MessageToManager, row.GoalsAchieved));
            }
            finally { LimitTests.Unlock(); }
        }

        // The parent's home shows one card per kid of the store at start, and again after a refresh
        // that reads the users anew.
        [Fact]
        public void ParentsHomeShowsACardPerKid()
        {
            using Main main = LimitTests.Setup();
            (staticClassApplication.CurrentLoggedInUser, staticClassApplication.ParentHomeflpKids) = (null, null);
            try
            {
                main.Show();
                string[] Cards() => staticClassApplication.ParentHomeflpKids?.Controls.OfType<ucKidCompact>().Select(c => c.usr.Name).ToArray() ?? new string[0];
                Pump(() => Cards().Length > 0);
                Assert.Equal(new[] { "kid" }, Cards());
                staticClassApplication.ucCustomDbContextObj.Users.Add(new User { Name = "kid2", IsKid = true });
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucHomeObj.RefreshUserFlp(true);
                Assert.Equal(new[] { "kid", "kid2" }, Cards());
            }
            finally { main.Close(); LimitTests.Unlock(); StartTests.StopWatchdogsStartedByTests(); }
        }

        // Logged in as the parent, a kid card's Open shows the kid on the kid home with her rows of today
        // (Applications); Home brings back the parent's home for the parent.
        [Fact]
        public void KidCardOpenShowsTheKidAndHomeReturnsToTheParent()
        {
            using Main main = LimitTests.Setup();
            var db = staticClassApplication.ucCustomDbContextObj;
            User parent = db.Users.Single(u => !u.IsKid);
            parent.Pin = "4821";
            db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { UserId = db.Users.Single(u => u.IsKid).Id, AppId = 700, Date = DateTime.Today, DtTimestamp = DateTime.Now, DurationInSecUsage = 600 });
            db.SaveChanges();
            db.ChangeTracker.Clear();
            UtilityCl.LoadListOfUsersFromDb();
            (staticClassApplication.CurrentLoggedInUser, staticClassApplication.ParentHomeflpKids) = (null, null);
            staticClassApplication.SetAutoLoginUserId(0);
            try
            {
                main.Show();
                Pump(() => staticClassApplication.ParentHomeflpKids?.Controls.Count > 0);
                ExitPinTests.WhenOpen<FrmLogin>(login =>
                {
                    (typeof(FrmLogin).GetField("_fbPin", Private).GetValue(login) as TextBox).Text = "4821";
                    ((Button)login.AcceptButton).PerformClick();
                });
                Click(main, "lnklblLogin");
                ClickControl(staticClassApplication.ParentHomeflpKids.Controls.OfType<ucKidCompact>().Single().btnOpen);
                ucKidHome home = staticClassApplication.ucKidHomeObj;
                var apps = Get<Syncfusion.WinForms.DataGrid.SfDataGrid>(Get<ucApplicationTab>(home, "ucApplication"), "sfdgApplicationWithoutRestriction");
                ClickControl(Get<PictureBox>(home, "pictureBox5"));
                Pump(() => Get<Label>(home, "lblNameUserStats").Text == "kid" && Rows<ApplicationViewModel>(apps).Count == 1);
                Assert.True(home.Visible && !staticClassApplication.ucHomeObj.Visible);
                Assert.Equal(("game.exe", 600L), Rows<ApplicationViewModel>(apps).Select(a => (a.ProcessExe, a.DurationUsedInSecs)).Single());
                Click(main, "lnklblHome");
                Assert.True(staticClassApplication.ucHomeObj.Visible && !home.Visible);
                Assert.Equal(parent.Id, staticClassApplication.CurrentLoggedInUser?.Id);
            }
            finally { main.Close(); LINQtoSQLClassesDataContext.fldstrLoggedInUserName = null; LimitTests.Unlock(); StartTests.StopWatchdogsStartedByTests(); }
        }

        // The card's remove takes the kid out of the store; Home and log out do not bring her card back.
        [Fact]
        public void RemovedKidsCardDoesNotComeBack()
        {
            using Main main = LimitTests.Setup();
            staticClassApplication.ucCustomDbContextObj.Users.Add(new User { Name = "kid2", IsKid = true });
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            UtilityCl.LoadListOfUsersFromDb();
            (staticClassApplication.CurrentLoggedInUser, staticClassApplication.ParentHomeflpKids) = (null, null);
            staticClassApplication.SetAutoLoginUserId(0);
            try
            {
                main.Show();
                string[] Cards() => staticClassApplication.ParentHomeflpKids?.Controls.OfType<ucKidCompact>().Select(c => c.usr.Name).ToArray() ?? new string[0];
                Pump(() => Cards().Length == 2);
                staticClassApplication.CurrentLoggedInUser = LINQtoSQLClassesDataContext.fldstrLoggedInUserName = staticClassApplication.liUsers.Single(u => !u.IsKid);
                ClickControl(Get<PictureBox>(staticClassApplication.ParentHomeflpKids.Controls.OfType<ucKidCompact>().Single(c => c.usr.Name == "kid2"), "pbRemoveUser"));
                Pump(() => Cards().Length == 1);
                Click(main, "lnklblHome");
                Assert.Equal(new[] { "kid" }, Cards());
                Click(main, "lnklblLogout");
                Assert.Equal(new[] { "kid" }, Cards());
                using var read = new CustomDbContext();
                Assert.DoesNotContain(read.Users.ToList(), u => u.Name == "kid2");
            }
            finally { main.Close(); LINQtoSQLClassesDataContext.fldstrLoggedInUserName = null; LimitTests.Unlock(); StartTests.StopWatchdogsStartedByTests(); }
        }

        // The tray's My rules opens the My Rules window (frmRunningApps) of the logged-in user.
        [Fact]
        public void TrayMyRulesOpensTheRulesOfTheLoggedInUser()
        {
            using Main main = LimitTests.Setup();
            try
            {
                User shown = null;
                ExitPinTests.WhenOpen<frmRunningApps>(f => { shown = Get<User>(f, "usr"); f.Close(); });
                Get<ToolStripMenuItem>(main, "myRulesToolStripMenuItem").PerformClick();
                Assert.Equal(staticClassApplication.CurrentLoggedInUser.Id, shown?.Id);
            }
            finally { LimitTests.Unlock(); }
        }

        // Ask for access opens the request dialog of the logged-in kid; from the window (not the lock) no
        // blocked page is offered as the site to ask for.
        [Fact]
        public void AskForAccessLinkOpensTheKidsRequest()
        {
            using Main main = LimitTests.Setup();
            try
            {
                staticClassApplication.currentActiveUrl = "https://games.example/play";
                (User kid, string site) = (null, null);
                ExitPinTests.WhenOpen<frmAccessRequest>(f => { kid = Get<User>(f, "_kid"); site = Get<Control>(f, "_txtSite").Text; f.Close(); });
                Click(main, "lnklblAskAccess");
                Assert.Equal(staticClassApplication.CurrentLoggedInUser.Id, kid?.Id);
                Assert.Equal("", site);
            }
            finally { staticClassApplication.currentActiveUrl = null; LimitTests.Unlock(); }
        }

        // Pause restriction opens the pause dialog; Reports opens the report sender beside the window.
        [Fact]
        public void PauseAndReportsLinksOpenTheirWindows()
        {
            using Main main = LimitTests.Setup();
            try
            {
                bool paused = false;
                ExitPinTests.WhenOpen<frmRelaxRestriction>(f => { paused = true; f.Close(); });
                Click(main, "lnklblPauseRestriction");
                Assert.True(paused);
                Click(main, "lnkLblReports");
                Form reports = Assert.Single(main.OwnedForms.OfType<frmEODReportSender>());
                Assert.True(reports.Visible);
                reports.Close();
            }
            finally { LimitTests.Unlock(); }
        }

        // BrimeRex.exe started with an argument (Program.Main, in a domain of its own as in a new process: it leaves
        // its error handlers behind): the window comes up minimised and off the taskbar (Xvfb has no window manager,
        // so X reports no minimised state); the tray's Open brings it back onto the taskbar.
        [Fact]
        public void ArgumentStartsMinimisedOffTheTaskbarAndTrayOpenShowsIt()
        {
            AppDomain domain = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var start = (ProgramStart)domain.CreateInstanceAndUnwrap(typeof(ProgramStart).Assembly.FullName, typeof(ProgramStart).FullName);
                Assert.Equal("start: off taskbar; open: Normal, on taskbar", start.Run());
            }
            finally { StartTests.StopWatchdogsStartedByTests(); AppDomain.Unload(domain); }
        }

        public class ProgramStart : MarshalByRefObject
        {
            public string Run()
            {
                using Main seed = LimitTests.Setup();
                staticClassApplication.CurrentLoggedInUser = null;
                staticClassApplication.SetAutoLoginUserId(0);
                Type program = typeof(Main).Assembly.GetType("SeldeTro.Program");
                string result = "not loaded";
                DateTime end = DateTime.Now.AddSeconds(30);
                using var check = new System.Windows.Forms.Timer { Interval = 100 };
                check.Tick += (_, _) =>
                {
                    var main = (Main)program.GetField("mainInstance").GetValue(null);
                    if ((staticClassApplication.frmMain != main || main.Controls.Find("flowLayoutPanel4", true)[0].Visible) && DateTime.Now < end) return;
                    check.Stop();
                    result = "start: " + (main.ShowInTaskbar ? "on" : "off") + " taskbar; ";
                    Get<ToolStripMenuItem>(main, "openToolStripMenuItem").PerformClick();
                    result += $"open: {main.WindowState}, {(main.ShowInTaskbar ? "on" : "off")} taskbar";
                    main.Close();
                };
                check.Start();
                program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { "/tray" } });
                return result;
            }
        }

        // Log in of the kid inside the tracking hours starts the tracking tick's timer (at start it runs only
        // for a user restored from the last session).
        [Fact]
        public void LogInOfTheKidStartsTheTrackingTick()
        {
            using Main main = LimitTests.Setup();
            // The kid has a PIN and is inside its tracking hours.
            var db = staticClassApplication.ucCustomDbContextObj;
            User kid = db.Users.Single(u => u.IsKid);
            kid.Pin = "1357";
            kid.TrackingStartTime = TimeSpan.Zero;
            kid.TrackingEndTime = TimeSpan.FromDays(1);
            db.SaveChanges();
            db.ChangeTracker.Clear();
            UtilityCl.LoadListOfUsersFromDb();
            staticClassApplication.CurrentLoggedInUser = null;
            staticClassApplication.SetAutoLoginUserId(0);
            try
            {
                main.Show();
                Pump(() => !main.Controls.Find("flowLayoutPanel4", true)[0].Visible);
                staticClassApplication.tmr10Sec.Stop();
                ExitPinTests.WhenOpen<FrmLogin>(login =>
                {
                    var users = typeof(FrmLogin).GetField("_fbCombo", Private).GetValue(login) as ComboBox;
                    users.SelectedIndex = users.Items.Count - 1;
                    (typeof(FrmLogin).GetField("_fbPin", Private).GetValue(login) as TextBox).Text = "1357";
                    ((Button)login.AcceptButton).PerformClick();
                });
                Click(main, "lnklblLogin");
                Assert.Equal(kid.Id, staticClassApplication.CurrentLoggedInUser?.Id);
                Assert.True(staticClassApplication.tmr10Sec.Enabled);
            }
            finally { staticClassApplication.tmr10Sec.Stop(); main.Close(); StartTests.StopWatchdogsStartedByTests(); LimitTests.Unlock(); }
        }

        // Home shows the logged-in kid's home; Log out forgets the kid (also for the next start) and shows the parents' home.
        [Fact]
        public void HomeShowsTheKidsHomeAndLogOutTheParents()
        {
            using Main main = LimitTests.Setup();
            User kid = staticClassApplication.CurrentLoggedInUser;
            staticClassApplication.CurrentLoggedInUser = null;
            staticClassApplication.SetAutoLoginUserId(0);
            try
            {
                main.Show();
                Pump(() => !main.Controls.Find("flowLayoutPanel4", true)[0].Visible);
                staticClassApplication.CurrentLoggedInUser = LINQtoSQLClassesDataContext.fldstrLoggedInUserName = kid;
                staticClassApplication.SetAutoLoginUserId(kid.Id);
                Click(main, "lnklblHome");
                Assert.True(staticClassApplication.ucKidHomeObj.Visible);
                Assert.False(staticClassApplication.ucHomeObj.Visible);
                Click(main, "lnklblLogout");
                Assert.Null(staticClassApplication.CurrentLoggedInUser);
                Assert.Equal(0, staticClassApplication.GetAutoLoginUserId() ?? 0);
                Assert.True(staticClassApplication.ucHomeObj.Visible);
                Assert.False(staticClassApplication.ucKidHomeObj.Visible);
            }
            finally { main.Close(); StartTests.StopWatchdogsStartedByTests(); LimitTests.Unlock(); }
        }
    }
}
