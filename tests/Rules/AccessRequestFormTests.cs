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
        // the request reaches the access-request service, is kept for the kid as pending, and the
        // counter then says no request is left (one a day).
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
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(send, new object[] { EventArgs.Empty });
            for (int i = 0; i < 500 && !AccessRequestService.HasPending(kid.Id); i++) { Application.DoEvents(); Thread.Sleep(10); }

            var record = Assert.Single(AccessRequestStore.Load(kid.Id));
            Assert.Equal((AccessRequestType.Site, site, AccessRequestStatus.Pending, AccessRequestScope.Today), (record.Type, record.Target, record.Status, record.Scope));
            for (int i = 0; i < 50 && send.Enabled; i++) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.False(send.Enabled);
        }
    }
}
