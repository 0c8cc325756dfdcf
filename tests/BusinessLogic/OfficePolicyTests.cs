using SeldeTro.BusinessLogic.OrgPolicy;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    public class OfficePolicyTests
    {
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
