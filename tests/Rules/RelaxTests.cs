using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using System.Windows.Forms;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    public class RelaxTests
    {
        // Pause the rules: the dialog's pause view (WPF) cannot open under Mono, so the dialog falls
        // back to its WinForms layout; a wrong PIN is refused, the parent's PIN pauses the active user.
        [Fact]
        public void ParentPinPausesTheActiveUserThroughTheFallback()
        {
            var (users, active) = (staticClassApplication.liUsers, staticClassApplication.currentActiveUserId);
            staticClassApplication.liUsers = new List<User> { new User { Id = 1, IsKid = true, Pin = "1111" }, new User { Id = 2, Pin = "4321" } };
            staticClassApplication.currentActiveUserId = 987671;
            try
            {
                using var frm = new frmRelaxRestriction();
                frm.Show();
                for (int i = 0; i < 100 && !(frm.AcceptButton is Button b && b.Parent is FlowLayoutPanel); i++) { Application.DoEvents(); Thread.Sleep(10); }
                var pin = All(frm).OfType<TextBox>().Single();
                var apply = (Button)frm.AcceptButton;
                pin.Text = "1111";
                apply.PerformClick();
                Assert.False(frm.IsValid);
                Assert.False(staticClassApplication.diRelaxRestrictionUpto.ContainsKey("987671"));

                All(frm).OfType<ComboBox>().Single().SelectedIndex = 1; // five minutes
                pin.Text = "4321";
                apply.PerformClick();
                Assert.True(frm.IsValid);
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                var until = staticClassApplication.diRelaxRestrictionUpto["987671"];
                Assert.InRange(until, DateTime.Now.AddMinutes(4), DateTime.Now.AddMinutes(5));
            }
            finally
            {
                staticClassApplication.diRelaxRestrictionUpto.Remove("987671");
                (staticClassApplication.liUsers, staticClassApplication.currentActiveUserId) = (users, active);
            }
        }

        // A kid asks the parent from the fallback's request card: the request reaches the approval service
        // with the parent's address and is mailed to the parent; the parent's approval shows on the card
        // with the end of the pause it starts for the active user.
        [Fact]
        public void KidsRequestReachesTheParentAndShowsTheAnswer()
        {
            var (users, current, active) = (staticClassApplication.liUsers, staticClassApplication.CurrentLoggedInUser, staticClassApplication.currentActiveUserId);
            string parentMail = "mom-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@x.test";
            var kid = new User { Id = 2, Name = "Sam", Pin = "5678", Email = "kid@x.test", IsKid = true };
            staticClassApplication.liUsers = new List<User> { new User { Id = 1, Name = "Mom", Pin = "1234", Email = parentMail }, kid };
            staticClassApplication.CurrentLoggedInUser = kid;
            staticClassApplication.currentActiveUserId = 987672;
            try
            {
                using var frm = new frmRelaxRestriction();
                frm.Show();
                KidHome.KidHomeTests.Pump(() => All(frm).OfType<LinkLabel>().Any(l => l.Visible && l.Text == L.Get("Pause_Req_Send")));
                KidHome.KidHomeTests.ClickLink(All(frm).OfType<LinkLabel>().Single(l => l.Text == L.Get("Pause_Req_Send")));
                using var http = new System.Net.Http.HttpClient();
                Newtonsoft.Json.Linq.JToken request = null;
                KidHome.KidHomeTests.Pump(() => (request = Newtonsoft.Json.Linq.JObject.Parse(http.GetStringAsync("http://127.0.0.1:5080/stub/data").Result)["requests"]
                    .FirstOrDefault(r => (string)r["adminEmail"] == parentMail)) != null, 500);
                Assert.Equal("kid@x.test", (string)request["kidEmail"]);
                Assert.NotNull(Reports.AutomaticReportTests.MailWith("To: " + parentMail, "Pause request from kid@x.test"));

                string body = "{\"requestId\":\"" + request["requestId"] + "\",\"status\":\"granted\"}";
                http.PostAsync("http://127.0.0.1:5080/stub/decide", new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
                KidHome.KidHomeTests.Pump(() => PauseEverything.ActiveUntil(987672) is DateTime until && All(frm).OfType<Label>().Any(l => l.Text == L.Get("Pause_Req_Approved", until.ToString("t"))), 1000);
                Assert.InRange(PauseEverything.ActiveUntil(987672).Value, DateTime.Now.AddMinutes(19), DateTime.Now.AddMinutes(20));
            }
            finally
            {
                staticClassApplication.diRelaxRestrictionUpto.Remove("987672");
                (staticClassApplication.liUsers, staticClassApplication.CurrentLoggedInUser, staticClassApplication.currentActiveUserId) = (users, current, active);
            }
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
