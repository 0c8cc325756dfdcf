using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Tests.DataStore;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.AdminPin
{
    [Collection("DataStore")]
    public class LoginTests
    {
        // FrmLogin as Main's log-in link opens it (Main.Links.cs, still listed until the team and help
        // windows build). Without WPF (Mono) it builds its own WinForms login, admins first: a wrong
        // PIN is refused, forgot PIN mails the chosen user's PIN (SMTP stand-in 127.0.0.1:2525, mails
        // in /tmp/smtp-stub), the right PIN logs the user in and is remembered for the next start.
        [Fact]
        public void FallbackLoginRefusesWrongPinMailsForgottenPinAndLogsIn()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            StoreTests.NewDataPath();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var dad = new User { Name = "Dad", Pin = "2468", Email = $"d{tag}@example.com" };
            db.Users.AddRange(new User { Name = "Kid", IsKid = true, Pin = "1357" }, dad);
            db.SaveChanges();
            db.ChangeTracker.Clear();
            UtilityCl.LoadAllSqliteData();
            staticClassApplication.CurrentLoggedInUser = null;
            staticClassApplication.LockFormVisible = false;
            using var frm = new FrmLogin();
            T F<T>(string n) => (T)typeof(FrmLogin).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
            try
            {
                frm.Show();
                Label status = F<Label>("_fbStatus");
                F<TextBox>("_fbPin").Text = "9999";
                frm.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal(L.Get("Auth_Status_InvalidUserOrPin"), status.Text);
                KidHome.KidHomeTests.ClickLink(frm.Controls.OfType<LinkLabel>().Single());
                for (DateTime end = DateTime.Now.AddSeconds(15); status.Text == L.Get("Auth_Status_InvalidUserOrPin") && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
                Assert.Contains("1 machine accounts", status.Text);
                string dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "smtp-stub");
                Assert.Contains("2468", Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Single(t => t.Contains($"d{tag}@example.com")));
                F<TextBox>("_fbPin").Text = "2468";
                frm.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal(dad.Id, staticClassApplication.CurrentLoggedInUser?.Id);
                Assert.Equal(dad.Id, staticClassApplication.GetAutoLoginUserId());
            }
            finally
            {
                staticClassApplication.CurrentLoggedInUser = null;
                ((Queue<DateTime>)typeof(EmailRateLimiter).GetField("_sendTimes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            }
        }
    }
}
