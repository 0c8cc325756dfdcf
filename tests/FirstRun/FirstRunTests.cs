using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace SeldeTro.Tests.FirstRun
{
    // The wizard and e-mail registration need the stand-in servers (stubs/start-servers.sh): the
    // one-time code is mailed by the web stand-in into $SMTP_STUB_DIR (default /tmp/smtp-stub).
    [Collection("DataStore")]
    public class FirstRunTests
    {
        internal static readonly string MailDir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "smtp-stub");

        // The forms' awaits resume on this thread (as under Application.Run), which Pump drives; the
        // mail cap is the process's rolling count, which earlier tests' mails may have used up.
        static void NewStore()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ((Queue<DateTime>)typeof(EmailRateLimiter).GetField("_sendTimes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-firstrun-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var lu = new loggedUser { name = "", pin = "" };
            staticClassApplication.ucCustomDbContextObj.loggedUsers.Add(lu);
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            staticClassApplication.loggedUserObj = lu;
        }

        internal static string CodeMailedTo(string email)
        {
            var mail = Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).LastOrDefault(t => t.Contains("To: " + email));
            return mail == null ? null : Regex.Match(mail, @": (\d{6})\s*$").Groups[1].Value;
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void Pump(Func<bool> until, int ms = 15000)
        {
            for (var end = DateTime.Now.AddMilliseconds(ms); !until() && DateTime.Now < end;) { Application.DoEvents(); Thread.Sleep(20); }
        }

        // The code dialog the wizard opens modally: once the code is in the mail, type it and verify;
        // a dialog still open after 15 s (no code came) is closed, so the test fails instead of hanging.
        static Timer AnswerCodeDialogs()
        {
            var t = new Timer { Interval = 100 };
            var end = DateTime.Now.AddSeconds(15);
            t.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<frmVerifyEmailOtp>().FirstOrDefault(f => f.Visible);
                if (dlg != null && DateTime.Now > end) { dlg.Close(); return; }
                string code = dlg == null ? null : CodeMailedTo(dlg.Email);
                var box = dlg == null ? null : Field<TextBox>(dlg, "_txtOtp");
                if (string.IsNullOrEmpty(code) || box.Text == code) return;
                box.Text = code;
                Field<Button>(dlg, "_btnVerify").PerformClick();
            };
            t.Start();
            return t;
        }

        // First run: the admin (name, e-mail proved by the mailed code, 4-digit PIN) and the optional
        // second account (a kid) are stored with their PINs; the restriction button ends the wizard.
        [Fact]
        public void WizardStoresAdminAndSecondAccountWithPins()
        {
            NewStore();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using var wizard = new frmSplashScreen();
            wizard.Show();
            Application.DoEvents();
            var c = wizard.Controls;
            TextBox Box(string n) => (TextBox)c.Find(n, true).Single();
            Box("txtbxName").Text = "Ana"; Box("txtbxEmail").Text = $"admin{tag}@example.com";
            Box("txtbxPin").Text = "4821"; Box("txtbxConfirmPin").Text = "4821";
            using var answer = AnswerCodeDialogs();
            ((Button)c.Find("btnSave", true).Single()).PerformClick();
            Pump(() => c.Find("flpStep2", true).Single().Visible);
            Assert.True(c.Find("flpStep2", true).Single().Visible, "the admin step did not finish: no mailed code?");
            Box("txtbxNameUser").Text = "Kid"; Box("txtbxEmailUser").Text = $"kid{tag}@example.com";
            Box("txtbxPinUser").Text = "1357"; Box("txtbxConfirmPinUser").Text = "1357";
            ((Button)c.Find("btnSaveUser", true).Single()).PerformClick();
            Pump(() => c.Find("flpStep3", true).Single().Visible);
            ((Button)c.Find("btnRestriction", true).Single()).PerformClick();

            Assert.False(wizard.Visible);
            using var db = new CustomDbContext();
            var users = db.Users.ToList();
            Assert.Equal("4821", users.Single(u => u.Email == $"admin{tag}@example.com" && u.Name.Equals("ana", StringComparison.OrdinalIgnoreCase)).Pin);
            var kid = users.Single(u => u.Email == $"kid{tag}@example.com" && u.Name.Equals("kid", StringComparison.OrdinalIgnoreCase));
            Assert.Equal("1357", kid.Pin);
            Assert.True(kid.IsKid);
            Assert.True(File.Exists(Path.Combine(staticClassApplication.appPath, "admin.pub.xml")));
        }

        // E-mail registration: a wrong code is refused and nothing is stored; the mailed code is
        // accepted, the address is stored on the login row and the dialog closes.
        [Fact]
        public void EmailRegistrationAcceptsOnlyTheMailedCode()
        {
            NewStore();
            string email = $"reg{Guid.NewGuid().ToString("N").Substring(0, 8)}@example.com";
            using var form = new frmSplashScreenGetEmail();
            form.Show();
            var c = form.Controls;
            ((TextBox)c.Find("txtbxEmail", true).Single()).Text = email;
            ((Button)c.Find("btnEmailSubmit", true).Single()).PerformClick();
            Pump(() => c.Find("flpVerifyOtp", true).Single().Visible && CodeMailedTo(email) != null);
            string code = CodeMailedTo(email);
            Assert.Matches(@"^\d{6}$", code);

            var otp = (TextBox)c.Find("txtbxOtp", true).Single();
            var verify = (Button)c.Find("btnVerifyOtp", true).Single();
            otp.Text = code == "000000" ? "111111" : "000000";
            verify.PerformClick();
            Pump(() => verify.Enabled);
            Assert.True(form.Visible);
            using (var db = new CustomDbContext())
                Assert.Null(db.loggedUsers.Single().EmailSubmitted);

            otp.Text = code;
            verify.PerformClick();
            Pump(() => !form.Visible);
            Assert.False(form.Visible);
            using (var db = new CustomDbContext())
                Assert.Equal(email, db.loggedUsers.Single().EmailSubmitted);
        }

        // Today's task updates: a user's rows inside the window come back newest end first, without
        // deleted rows, other users' rows or rows outside the window; UpdateDayUpdated removes one.
        // First run: the main window's start opens the wizard while the store has no parent account.
        [Fact]
        public void StartOpensTheWizardWhileNoParentAccountExists()
        {
            NewStore();
            staticClassApplication.CurrentLoggedInUser = null;
            bool seen = false;
            using var closer = new Timer { Interval = 100 };
            closer.Tick += (_, _) =>
            {
                if (Application.OpenForms.OfType<frmSplashScreen>().FirstOrDefault() is not { } wizard) return;
                seen = true;
                staticClassApplication.ClosingAllowed = true;
                wizard.Close();
            };
            closer.Start();
            using Main main = new Main();
            try
            {
                main.Show();
                Pump(() => seen, 30000);
                Assert.True(seen);
            }
            finally
            {
                closer.Stop();
                staticClassApplication.ClosingAllowed = false;
                main.Close();
                Start.StartTests.StopWatchdogsStartedByTests();
            }
        }

        [Fact]
        public void DailyTaskUpdatesAreReadBackAndRemoved()
        {
            NewStore();
            DateTime day = DateTime.Today;
            var db = staticClassApplication.ucCustomDbContextObj;
            db.DailyTaskUpdate.AddRange(
                new DailyTaskUpdate { UserId = 7, StartTime = day.AddHours(9), EndTime = day.AddHours(10) },
                new DailyTaskUpdate { UserId = 7, StartTime = day.AddHours(11), EndTime = day.AddHours(12) },
                new DailyTaskUpdate { UserId = 7, StartTime = day.AddHours(13), EndTime = day.AddHours(14), IsDeleted = true },
                new DailyTaskUpdate { UserId = 8, StartTime = day.AddHours(9), EndTime = day.AddHours(9.5) },
                new DailyTaskUpdate { UserId = 7, StartTime = day.AddDays(-2), EndTime = day.AddDays(-2).AddHours(1) });
            db.SaveChanges();

            var rows = DailyUpdateHelper.GetAllDayUpdateByDates(7, day, day.AddDays(1));
            Assert.Equal(new[] { day.AddHours(12), day.AddHours(10) }, rows.Select(r => r.EndTime.Value));

            Assert.True(DailyUpdateHelper.UpdateDayUpdated(rows[0].Id));
            Assert.Equal(day.AddHours(10), DailyUpdateHelper.GetAllDayUpdateByDates(7, day, day.AddDays(1)).Single().EndTime);
        }
    }
}
