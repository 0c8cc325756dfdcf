using Newtonsoft.Json;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using Xunit;

namespace SeldeTro.Tests.Logic
{
    [Collection("DataStore")]
    public class LogicTests
    {
        private static CustomDbContext NewStore()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-logic-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.liUsers = null;
            staticClassApplication.loggedUserObj = new loggedUser();
            return staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
        }

        // This PC creates the office; its first sync pushes the kid's usage of the last days (the
        // game counts as unproductive, the idle pseudo-app not at all); the master's usage query reads
        // today's row back. Needs the stand-in servers (stubs/start-servers.sh).
        [Fact]
        public async Task OfficeUsageExport_PushesTheStoresUsageDays()
        {
            var db = NewStore();
            db.Users.Add(new User { SyncId = "kid-use", Name = "Kid", IsKid = true });
            db.RunningApps.Add(new NewRunningApp { Id = 501, exename = "game.exe", appType = "UNPRODUCTIVE" });
            db.RunningApps.Add(new NewRunningApp { Id = 502, exename = "word.exe", appType = "PRODUCTIVE" });
            db.SaveChanges();
            int kid = db.Users.Single().Id;
            var now = DateTime.Now.Date.AddHours(1);
            foreach (var (app, sec) in new[] { (501, 600), (502, 300), (8, 900) })
                db.AppUserCurrentUsageDayWiseFullDetails.Add(new AppUserCurrentUsageDayWiseFullDetails { UserId = kid, AppId = app, DtTimestamp = now, Date = now.Date, DurationInSecUsage = sec });
            db.SaveChanges();
            OrgPolicyState.Clear();
            try
            {
                var (ok, code) = await OrgPolicyService.FetchMyCodeAsync();
                Assert.True(ok, code);
                Assert.Equal(OrgPolicyService.CreateOutcome.Success, await OrgPolicyService.CreateOfficeAsync(code, "PC-A"));
                var row = Assert.Single(await RemoteActivityData.FetchAsync("kid-use", DateTime.Today, DateTime.Today));
                Assert.Equal((900, 600, 300), (row.activeSec, row.unproductiveSec, row.productiveSec));
            }
            finally { OrgPolicyState.Clear(); }
        }

        private static RuleTemplatePayload Template() => new RuleTemplatePayload
        {
            rules = new OrgUserRulesDto
            {
                appLimits = { new OrgAppLimitDto { exename = "chrome.exe", weekday = "Mon", durationInSecAllowed = 1200 } },
                webCategories = { new OrgWebCategoryDto { domain = "games.example", produCategory = "UNPRODUCTIVE" } }
            }
        };

        private static (User, int) KidWithOwnRules(CustomDbContext db)
        {
            db.Users.Add(new User { SyncId = "kid-t", Name = "Kid", IsKid = true });
            db.RunningApps.Add(new NewRunningApp { exename = "chrome.exe", appType = "NEUTRAL" });
            db.SaveChanges();
            var user = db.Users.Single();
            db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = user.Id, AppId = db.RunningApps.Single().Id, Weekday = "Mon", DurationInSecAllowed = 600 });
            db.liBlacklist.Add(new BlackList { UserId = user.Id, urlExcluded = "games.example" });
            db.SaveChanges();
            return (user, user.Id);
        }

        // A stored template is read back and applied to the kid (add mode) without Pro: the free cap is
        // reported and the Pro-only app limit is left out; the template's site category is written and
        // the kid's own limit and blocked site stay.
        [Fact]
        public void RuleTemplate_AppliedToAKid_WritesWhatTheFreeVersionAllows()
        {
            var db = NewStore();
            staticClassApplication.isUserPro = false;
            var (user, id) = KidWithOwnRules(db);
            RuleTemplateStore.Add("School", JsonConvert.SerializeObject(Template()));

            var payload = RuleTemplateService.Deserialize(RuleTemplateStore.FindByName("school").PayloadJson);
            Assert.NotNull(RuleTemplateService.FreeCapViolation(payload));
            Assert.True(Assert.Single(RuleTemplateService.Apply(payload, new List<User> { user }, false)).Item2);
            using var read = new CustomDbContext();
            Assert.Equal("UNPRODUCTIVE", read.WebsiteCategorysProd.Single(c => c.UserId == id && c.Domain == "games.example").ProduCategory);
            Assert.Equal(600, read.AppUserDurationLimits.Single(l => l.UserId == id).DurationInSecAllowed);
            Assert.Single(read.liBlacklist.Where(b => b.UserId == id));
        }

        // Replace mode: the kid's own rules go, only the template's (free) part stays; a user not in the
        // store is not applied.
        [Fact]
        public void RuleTemplate_ReplaceDropsTheUsersOwnRules()
        {
            var db = NewStore();
            staticClassApplication.isUserPro = false;
            var (user, id) = KidWithOwnRules(db);
            var results = RuleTemplateService.Apply(Template(), new List<User> { user, new User { Id = 999 } }, true);
            Assert.Equal(new[] { true, false }, results.Select(r => r.Item2));
            using var read = new CustomDbContext();
            Assert.Empty(read.liBlacklist.Where(b => b.UserId == id));
            Assert.Empty(read.AppUserDurationLimits.Where(l => l.UserId == id));
            Assert.Single(read.WebsiteCategorysProd.Where(c => c.UserId == id));
        }

        // The PC-state sampler: each slice takes the state of the last start/shutdown before its end;
        // a slice is active when a tracked interval overlaps it; the summary adds the slices up.
        [Fact]
        public void TelemetrySampler_SlicesPcStateAndTracking()
        {
            var t = new DateTime(2026, 3, 2, 9, 0, 0);
            var events = new List<SystemStateEvent> { new() { Timestamp = t.AddMinutes(50), EventType = "PC-Shutdown" }, new() { Timestamp = t.AddMinutes(10), EventType = "PC-Startup" } };
            var pc = SystemStateAnalytics.BuildPcStateBuckets(events, t, t.AddHours(1), 15);
            Assert.Equal("On On On Off", string.Join(" ", pc.Select(b => b.PcState)));
            var track = SystemStateAnalytics.BuildTrackingBuckets(new List<(DateTime, DateTime)> { (t.AddMinutes(20), t.AddMinutes(25)) }, t, t.AddHours(1), 15);
            Assert.Equal(new[] { false, true, false, false }, track.Select(b => b.TrackingWasActive));
            Assert.StartsWith("PC on: 0h 45m; Active: 0h 15m", SystemStateAnalytics.BuildSummary(pc, track, t, t.AddHours(1), 15));
        }

        // The application grid's sort rules: an unset restriction or remaining time sorts as 0 seconds,
        // used time and last active sort by value, a foreign row is refused; a friendly name classifies
        // through its exe name.
        [Fact]
        public void ApplicationViewModels_SortAndClassify()
        {
            var rows = new List<object>
            {
                new ApplicationViewModel { ApplicationName = "b", DurationRestrictionInSecs = 3600, TimeRemainingInSecs = null, DurationUsedInSecs = 5, LastActive = new DateTime(2026, 1, 2) },
                new ApplicationViewModel { ApplicationName = "a", DurationRestrictionInSecs = null, TimeRemainingInSecs = 60, DurationUsedInSecs = 50, LastActive = new DateTime(2026, 1, 3) },
                new ApplicationViewModel { ApplicationName = "c", DurationRestrictionInSecs = 60, TimeRemainingInSecs = 10, DurationUsedInSecs = 1, LastActive = new DateTime(2026, 1, 1) }
            };
            string Order(IComparer<object> c) => string.Concat(rows.OrderBy(r => r, c).Cast<ApplicationViewModel>().Select(r => r.ApplicationName));
            Assert.Equal("acb", Order(new DurationRestrictionInSecsDisplayComparerWITH()));
            Assert.Equal("bca", Order(new TimeRemainingInSecsDisplayComparerWITH()));
            Assert.Equal("cba", Order(new DurationInSecsDisplayComparerWITH()));
            Assert.Equal("cba", Order(new LastActiveDisplayComparerWITH()));
            Assert.Throws<ArgumentException>(() => new LastActiveDisplayComparerWITH().Compare("x", rows[0]));
            Assert.Equal(WebsiteUrlMatcher.AppKind.App, new ApplicationCombinedViewModel { ApplicationName = "Office" }.Kind);
        }
    }
}
