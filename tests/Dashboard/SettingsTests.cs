using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    [Collection("DataStore")]
    public class SettingsTests
    {
        static void NewStore()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-dash-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
        }

        // HolidayCalendarWindow's save: names trimmed, a repeat (any case) dropped, dates kept in order, and a
        // user linked to a calendar that is gone loses the link; the settings' picker reads the calendars back.
        [Fact]
        public void HolidayCalendars_SavedAndReadBack_StaleUserLinkCleared()
        {
            NewStore();
            var db = staticClassApplication.ucCustomDbContextObj;
            db.Users.Add(new User { Name = "kid", HolidayCalendarName = "Old" });
            db.SaveChanges();
            string dates = HolidayCalendarService.SerializeDates(new List<HolidayDateItem> {
                new HolidayDateItem { date = "2026-12-25", label = "Christmas" }, new HolidayDateItem { date = "2026-01-01", label = "New Year" } });

            HolidayCalendarService.SaveAll(new List<HolidayCalendar> {
                new HolidayCalendar { Name = " School ", DatesJson = dates }, new HolidayCalendar { Name = "school", DatesJson = "[]" } });

            var cal = HolidayCalendarService.LoadAll().Single();
            Assert.Equal("School", cal.Name);
            Assert.Equal(new[] { "2026-01-01", "2026-12-25" }, HolidayCalendarService.ParseDates(cal.DatesJson).Select(d => d.date).ToArray());
            using var read = new CustomDbContext();
            Assert.Null(read.Users.Single().HolidayCalendarName);
        }

        // The "send PIN by email" links (AdminPinValidationView, LoginView, EditPinView, PauseRestrictionView):
        // the PIN goes to every address on the admin's account, here through the mail stand-in.
        // Needs the stand-in servers (stubs/start-servers.sh).
        [Fact]
        public async Task ForgotPin_MailsPinToEachAddress()
        {
            NewStore();
            string a = "p" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@x.test", b = "q" + a;
            var (ok, message) = await ForgotPinHelper.SendPinAsync(new User { Name = "Parent", Email = a + "; " + b, Pin = "4321" });
            Assert.True(ok, message);
            Assert.Contains("2 machine accounts", message);
            var dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub";
            var mails = Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Where(t => t.Contains(a)).ToList();
            Assert.Equal(2, mails.Count);
            Assert.All(mails, m => Assert.Contains("4321", m));
        }
    }
}
