using System.Net.Http;
using SeldeTro.BusinessLogic;
using SeldeTro.Email;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    [Collection("DataStore")]
    public class StoresTests
    {
        private static CustomDbContext NewStore()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-stores-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.liUsers = null;
            return staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
        }

        // A parent lets a viewer see two kids and a kid see their own activity; the grants and the
        // self-view switch read back, and replacing the subjects drops the old ones.
        [Fact]
        public void ViewGrantsAreKeptPerViewer()
        {
            var db = NewStore();
            db.Users.Add(new User { Id = 3, SyncId = "kid-3", IsKid = true, CanViewOwnActivity = false });
            db.SaveChanges();

            ViewGrantStore.SetSubjectsFor("viewer", new[] { "kid-3", "kid-4" });
            ViewGrantStore.SetSelfViewAllowed("kid-3", true);
            Assert.Equal(new[] { "kid-3", "kid-4" }, ViewGrantStore.GetSubjectsFor("viewer").OrderBy(s => s).ToArray());
            Assert.True(ViewGrantStore.SelfViewAllowed("kid-3"));
            Assert.True(ViewGrantStore.SelfViewAllowedByUserId(3));

            ViewGrantStore.SetSubjectsFor("viewer", new[] { "kid-4" });
            Assert.Equal(new[] { "kid-4" }, ViewGrantStore.GetSubjectsFor("viewer").ToArray());
            Assert.Equal(new[] { "kid-4" }, ViewGrantStore.GetAll()["viewer"].ToArray());
        }

        // Calendars are saved once per name (trimmed, any case); a user linked to a removed
        // calendar loses the link; the date labels read back per calendar.
        [Fact]
        public void HolidayCalendarsSaveAndUnlinkRemovedOnes()
        {
            var db = NewStore();
            db.Users.Add(new User { Id = 5, HolidayCalendarName = "Old" });
            db.SaveChanges();
            string dates = HolidayCalendarService.SerializeDates(new List<HolidayDateItem> { new HolidayDateItem { date = "2026-12-25", label = "Christmas" } });

            HolidayCalendarService.SaveAll(new List<HolidayCalendar>
            {
                new HolidayCalendar { Name = " School ", DatesJson = dates },
                new HolidayCalendar { Name = "school", DatesJson = "[]" },
            });

            Assert.Equal(new[] { "School" }, HolidayCalendarService.LoadAll().Select(c => c.Name).ToArray());
            Assert.Equal("Christmas", HolidayCalendarService.BuildDateLabelSets()["SCHOOL"]["2026-12-25"]);
            using var read = new CustomDbContext();
            Assert.Null(read.Users.Single(u => u.Id == 5).HolidayCalendarName);
        }

        // Templates are found by name without case; saving under an existing name overwrites it.
        [Fact]
        public void RuleTemplatesAreFoundAndOverwrittenByName()
        {
            NewStore();
            RuleTemplateStore.Add("Weekdays", "{\"a\":1}");
            RuleTemplateStore.Add("weekdays", "{\"a\":2}");
            var t = RuleTemplateStore.FindByName("WEEKDAYS");
            Assert.Equal("{\"a\":2}", t.PayloadJson);
            RuleTemplateStore.OverwritePayload(t.Id, "{\"a\":3}");
            Assert.Equal("{\"a\":3}", Assert.Single(RuleTemplateStore.GetAll()).PayloadJson);
            RuleTemplateStore.Delete(t.Id);
            Assert.Null(RuleTemplateStore.FindByName("Weekdays"));
        }

        // A quote never repeats the previous one.
        [Fact]
        public void QuotesDoNotRepeatBackToBack()
        {
            var last = QuoteService.GetRandomQuote();
            for (int i = 0; i < 50; i++)
            {
                var next = QuoteService.GetRandomQuote();
                Assert.False(string.IsNullOrEmpty(next.msg));
                Assert.NotEqual(last.msg, next.msg);
                last = next;
            }
        }

        // Needs the stand-in servers: the contact reaches the campaign function at the web stand-in.
        [Fact]
        public async Task CampaignContactIsStored()
        {
            string email = "c" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            Assert.True(await new EmailCampaignService().AddContactToCampaignAsync(email, "Ana", "Lee", "m1", "1.0"));
            using var http = new HttpClient();
            Assert.Contains(email, await http.GetStringAsync("http://127.0.0.1:5080/stub/data"));
        }
    }
}
