using System.Net.Http;
using System.Text;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    // Needs the stand-in servers (stubs/start-servers.sh): requests go to http://127.0.0.1:5080
    // through ApiConfig; POST /stub/decide plays the parent's answer.
    [Collection("DataStore")]
    public class AccessRequestTests
    {
        private static async Task Decide(string requestId, string status, int? minutes = null)
        {
            string body = "{\"requestId\":\"" + requestId + "\",\"status\":\"" + status + "\"" + (minutes.HasValue ? ",\"approvedMinutes\":" + minutes : "") + "}";
            using var http = new HttpClient();
            (await http.PostAsync("http://127.0.0.1:5080/stub/decide", new StringContent(body, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        }

        // A kid asks for a site and for a pause; the parent allows the site for today and the
        // pause for 20 minutes; the poll applies both once: an allow-list row that ends tonight
        // and a pause of all rules.
        [Fact]
        public async Task SentRequestsAreAppliedWhenTheParentAllowsThem()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-access-" + Guid.NewGuid().ToString("N"));
            staticClassDataBaseInit.InitDatabase().Dispose();
            var kid = new User { Id = new Random().Next(100000, int.MaxValue), IsKid = true, Name = "Kid", AccessRequestsPerDay = 2 };
            string site = "site-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example";

            SendResult sent = await AccessRequestService.SendAsync(kid, AccessRequestType.Site, AccessRequestScope.Today, site, true, "https://" + site, "", "homework");
            SendResult pause = await AccessRequestService.SendAsync(kid, AccessRequestType.Pause, AccessRequestScope.Today, "20", true, "", "", "");
            Assert.True(sent.Ok && pause.Ok, sent.Text + pause.Text);
            Assert.True(AccessRequestService.HasPending(kid.Id));
            Assert.False(AccessRequestService.ScopedRequestsAvailable(kid));
            Assert.False((await AccessRequestService.SendAsync(kid, AccessRequestType.Site, AccessRequestScope.Today, "other.example", true, "", "", "")).Ok);

            await Decide(sent.RequestId, "AllowedToday");
            await Decide(pause.RequestId, "AllowedToday", 20);
            var applied = new List<AccessRequestRecord>();
            Action<AccessRequestRecord> onApplied = r => { if (r.UserId == kid.Id) applied.Add(r); };
            AccessRequestService.DecisionApplied += onApplied;
            try { await AccessRequestService.PollAndApplyAsync(true); }
            finally { AccessRequestService.DecisionApplied -= onApplied; }

            Assert.Equal(2, applied.Count);
            Assert.All(applied, r => Assert.True(r.Applied && r.Status == AccessRequestStatus.AllowedToday));
            Assert.False(AccessRequestService.HasPending(kid.Id));
            using (var db = new CustomDbContext())
            {
                var row = Assert.Single(db.liWhitelist.Where(w => w.UserId == kid.Id).ToList());
                Assert.Equal((site, true, DateTime.Today.AddDays(1)), (row.UrlAsTyped, row.fullDomainAllow, row.ExpiresAt.Value));
            }
            DateTime? pausedUntil = PauseEverything.ActiveUntil(kid.Id);
            Assert.True(pausedUntil > DateTime.Now.AddMinutes(19) && pausedUntil < DateTime.Now.AddMinutes(21));

            // A second poll applies nothing again.
            AccessRequestService.DecisionApplied += onApplied;
            try { await AccessRequestService.PollAndApplyAsync(true); }
            finally { AccessRequestService.DecisionApplied -= onApplied; }
            Assert.Equal(2, applied.Count);
        }
    }
}
