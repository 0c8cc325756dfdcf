using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    // The logic behind the WPF dashboard views (WPF itself does not run under Mono).
    // Needs the stand-in servers (stubs/start-servers.sh): web services on 127.0.0.1:5080.
    public class DashboardTests
    {
        const string Web = "http://127.0.0.1:5080";

        // PauseRestrictionView's emergency request: the helper posts the request, waits on the approval hub,
        // and the admin's grant (the stand-in's /stub/decide) ends the wait as Granted.
        [Fact]
        public async Task PauseEmergencyRequest_AdminGrant_IsGranted()
        {
            var helper = new PauseApprovalHelper();
            var wait = helper.RequestApprovalAsync("admin@x.test", "kid@x.test", DateTime.Now.AddMinutes(5),
                TimeSpan.FromMinutes(5), TimeSpan.FromSeconds(30));
            using var http = new HttpClient();
            for (int i = 0; i < 100 && (helper.RequestId == null || !(await http.GetStringAsync(Web + "/stub/data")).Contains(helper.RequestId)); i++)
                await Task.Delay(100);
            var body = "{\"requestId\":\"" + helper.RequestId + "\",\"status\":\"granted\"}";
            (await http.PostAsync(Web + "/stub/decide", new StringContent(body, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
            Assert.Equal(PauseApprovalHelper.Outcome.Granted, await wait);
        }
    }
}
