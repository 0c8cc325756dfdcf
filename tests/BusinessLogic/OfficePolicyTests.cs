using System.Net.Http;
using System.Text;
using System.Text.Json;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    // The round trip needs the stand-in servers (stubs/start-servers.sh): OrgPolicyHttp posts to
    // http://127.0.0.1:5080/api through ApiConfig.
    [Collection("DataStore")]
    public class OfficePolicyTests
    {
        private static async Task Post(string fn, object body)
        {
            using var http = new HttpClient();
            (await http.PostAsync("http://127.0.0.1:5080/api/" + fn + "?code=k", new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        }

        // The master PC (another machine id) creates the office and publishes the policy this
        // program exports; this PC joins and takes the kid and the blocked site into its store; the
        // master then publishes a changed policy and this PC's sync applies the new daily limit.
        [Fact]
        public async Task JoinedPcAppliesTheOfficePolicyAndItsLaterChanges()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-office-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.liUsers = null;
            staticClassApplication.loggedUserObj = new loggedUser();
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            db.Users.Add(new User { SyncId = "kid-7", Name = "Kid", IsKid = true });
            db.SaveChanges();
            db.liBlacklist.Add(new BlackList { UserId = db.Users.Single().Id, urlExcluded = "games.example" });
            db.SaveChanges();
            var doc = OrgPolicyExporter.Build();
            string code = Guid.NewGuid().ToString("N").Substring(0, 9).ToUpperInvariant();
            OrgPolicyState.Clear();
            try
            {
                await Post("azFnOfficeCreate", new { officeCode = code, machineId = "pc-master", adminEmail = "boss@localhost" });
                await Post("azFnOfficePush", new { officeCode = code, machineId = "pc-master", snapshotJson = JsonSerializer.Serialize(doc) });
                db.Users.RemoveRange(db.Users); db.liBlacklist.RemoveRange(db.liBlacklist); db.SaveChanges();

                var (outcome, _) = await OrgPolicyService.JoinOfficeAsync(code.Substring(0, 3) + "-" + code.Substring(3), "PC-B", null, null);
                Assert.Equal(OrgPolicyService.JoinOutcome.Success, outcome);
                Assert.True(OrgPolicyState.IsMember);
                using (var read = new CustomDbContext())
                {
                    var kid = read.Users.Single(u => u.SyncId == "kid-7");
                    Assert.Equal("games.example", read.liBlacklist.Single(b => b.UserId == kid.Id).urlExcluded);
                }

                doc.users[0].categoryLimits.Add(new OrgCategoryLimitDto { categoryName = "Games", weekday = "MON", durationInSecAllowed = 1800 });
                await Post("azFnOfficePush", new { officeCode = code, machineId = "pc-master", snapshotJson = JsonSerializer.Serialize(doc) });
                Assert.True(await OrgPolicyService.SyncNowAsync());
                using (var read = new CustomDbContext())
                {
                    var limit = read.CategoryDurationLimits.Single();
                    Assert.Equal(("Games", 1800), (limit.CategoryName, limit.DurationInSecAllowed));
                    Assert.Equal("games.example", read.liBlacklist.Single().urlExcluded);
                }
            }
            finally { OrgPolicyState.Clear(); }
        }

        private static OrgUserRulesDto Rules(int chromeSecs, params string[] exes)
        {
            var r = new OrgUserRulesDto();
            foreach (var e in exes) r.appLimits.Add(new OrgAppLimitDto { exename = e, weekday = "Mon", durationInSecAllowed = e == "chrome.exe" ? chromeSecs : 600 });
            r.siteBlacklist.Add(new OrgSiteDto { urlExcluded = "b.example" });
            r.siteBlacklist.Add(new OrgSiteDto { urlExcluded = " a.example " });
            return r;
        }

        // The same policy in another order (and with stray blanks) hashes the same, so an unchanged
        // policy is not pushed again; a changed limit changes the hash.
        [Fact]
        public void RulesHashIgnoresOrderButSeesAChangedRule()
        {
            var a = Rules(3600, "chrome.exe", "game.exe");
            var b = Rules(3600, "game.exe", "chrome.exe");
            b.siteBlacklist.Reverse();
            b.siteBlacklist[0].urlExcluded = "a.example";
            Assert.Equal(OrgPolicyHash.ComputeRules(a), OrgPolicyHash.ComputeRules(b));
            Assert.NotEqual(OrgPolicyHash.ComputeRules(a), OrgPolicyHash.ComputeRules(Rules(1800, "chrome.exe", "game.exe")));
            Assert.Matches("^[0-9a-f]{64}$", OrgPolicyHash.ComputeRules(a));
        }
    }
}
