using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    // Needs the web stand-in (http://127.0.0.1:5080, through ApiConfig).
    public class AccessRequestFormTests
    {
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        // Ask for a site from the lock screen's "request more" (frmAccessRequest(user, true, true)):
        // the request reaches the access-request service and is kept for the kid as pending; once the
        // parent allows it, the dialog grants the access.
        [Fact]
        public void SiteAskedForReachesTheServiceAndIsStored()
        {
            var kid = new User { Id = new Random().Next(100000, int.MaxValue), IsKid = true, Name = "Kid", AccessRequestsEnabled = true, AccessRequestsPerDay = 1 };
            string site = "ask-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example";
            using var frm = new frmAccessRequest(kid, true, true);
            frm.Show();
            var counter = Field<Label>(frm, "_lblCounter");
            for (int i = 0; i < 100 && counter.Text.Length == 0; i++) { Application.DoEvents(); Thread.Sleep(10); }
            Field<Control>(frm, "_txtSite").Text = site;
            var send = Field<Control>(frm, "_btnSendSite");
            Assert.True(send.Enabled);
            KidHome.KidHomeTests.ClickControl(send);
            for (int i = 0; i < 500 && !AccessRequestService.HasPending(kid.Id); i++) { Application.DoEvents(); Thread.Sleep(10); }

            var record = Assert.Single(AccessRequestStore.Load(kid.Id));
            Assert.Equal((AccessRequestType.Site, site, AccessRequestStatus.Pending, AccessRequestScope.Today), (record.Type, record.Target, record.Status, record.Scope));

            // The parent allows it; the kid's next "request more" applies the answer and the dialog
            // answers OK with AccessGranted, which is what lifts the lock.
            frm.Close();
            string body = "{\"requestId\":\"" + record.RequestId + "\",\"status\":\"AllowedToday\"}";
            using (var http = new System.Net.Http.HttpClient())
                http.PostAsync("http://127.0.0.1:5080/stub/decide", new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            using var again = new frmAccessRequest(kid, true, true);
            using var guard = new System.Windows.Forms.Timer { Interval = 10000 };   // no answer: closed, the test fails
            guard.Tick += (_, _) => again.Close();
            guard.Start();
            Assert.Equal(DialogResult.OK, again.ShowDialog());
            Assert.True(again.AccessGranted);
        }

        // A kid who still has a request pending asks again from the lock screen: once the pending
        // requests are polled, the blocked page is offered as the site to ask for.
        [Fact]
        public void BlockedPageIsPrefilledWhileARequestIsPending()
        {
            var kid = new User { Id = new Random().Next(100000, int.MaxValue), IsKid = true, Name = "Kid", AccessRequestsEnabled = true, AccessRequestsPerDay = 3 };
            AccessRequestStore.Save(kid.Id, new List<AccessRequestRecord> { new AccessRequestRecord { UserId = kid.Id, RequestId = Guid.NewGuid().ToString("N"), Type = AccessRequestType.Site, Target = "other.example", Status = AccessRequestStatus.Pending, SentLocal = DateTime.Now } });
            string oldUrl = staticClassApplication.currentActiveUrl;
            staticClassApplication.currentActiveUrl = "https://blocked-page.example/watch";
            try
            {
                using var frm = new frmAccessRequest(kid, true, true);
                frm.Show();
                var site = Field<Control>(frm, "_txtSite");
                for (int i = 0; i < 500 && site.Text.Length == 0; i++) { Application.DoEvents(); Thread.Sleep(10); }
                Assert.Equal("blocked-page.example", site.Text);
            }
            finally { staticClassApplication.currentActiveUrl = oldUrl; }
        }

        // Ask for access from the window's link (frmAccessRequest(user, false, true)), App tab: each app goes
        // out as an app request with the scope chosen in the (Today, Always) selector.
        [Fact]
        public void AppAskedForGoesOutWithTheChosenScope()
        {
            var kid = new User { Id = new Random().Next(100000, int.MaxValue), Name = "Kid", Pin = "5678", Email = "kid@x.test", IsKid = true };
            using var frm = new frmAccessRequest(kid, false, true);
            frm.Show();
            var when = Field<object>(frm, "_segWhenApp");
            foreach (var (index, app, scope) in new[] { (0, "today.exe", AccessRequestScope.Today), (1, "always.exe", AccessRequestScope.Always) })
            {
                for (int i = 0; i < 500 && Field<bool>(frm, "_busy"); i++) { Application.DoEvents(); Thread.Sleep(10); }
                Field<Control>(frm, "_txtApp").Text = app;
                when.GetType().GetProperty("SelectedIndex").SetValue(when, index);
                KidHome.KidHomeTests.ClickControl(Field<Control>(frm, "_btnSendApp"));
                for (int i = 0; i < 500 && !AccessRequestStore.Load(kid.Id).Any(r => r.Target == app); i++) { Application.DoEvents(); Thread.Sleep(10); }
                var record = AccessRequestStore.Load(kid.Id).Single(r => r.Target == app);
                Assert.Equal((AccessRequestType.App, scope), (record.Type, record.Scope));
            }
        }
    }
}
