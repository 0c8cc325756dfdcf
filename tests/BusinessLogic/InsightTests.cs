using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    [Collection("DataStore")]
    public class InsightTests
    {
        // Two hours on one unproductive app: the day reports the unproductive share first (90%+
        // gives severity 3), then the top app (2 h gives severity 2); each renders as English copy.
        [Fact]
        public void DayOfUnproductiveUseGivesRankedRenderedInsights()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-insight-" + Guid.NewGuid().ToString("N"));
            DateTime day = DateTime.Today;
            using (var db = staticClassDataBaseInit.InitDatabase())
            {
                db.RunningApps.Add(new NewRunningApp { Id = 500, exename = "game.exe", appType = "UNPRODUCTIVE" });
                db.AppUserCurrentUsageDayWiseFullDetails.Add(new AppUserCurrentUsageDayWiseFullDetails { UserId = 7, AppId = 500, DtTimestamp = day.AddHours(14), DurationInSecUsage = 7200 });
                db.SaveChanges();
            }
            var kid = new User { Id = 7, IsKid = true, Age = 12, InsightTone = "neutral" };

            var insights = InsightEngine.ForKid(kid, day, 5);

            Assert.Equal(new[] { InsightKind.UnproductiveShare, InsightKind.TopApp }, insights.Select(i => i.Kind).ToArray());
            Assert.Equal(new[] { 3.0, 2.0 }, insights.Select(i => i.Severity).ToArray());
            Assert.Equal(AgeBand._11_13, insights[0].AgeBand);
            Assert.Contains("unproductive", InsightRenderer.Render(insights[0], InsightLocale.En), StringComparison.OrdinalIgnoreCase);
            Assert.Empty(InsightEngine.ForKid(new User { Id = 7, InsightsEnabled = false }, day, 5));
        }
    }
}
