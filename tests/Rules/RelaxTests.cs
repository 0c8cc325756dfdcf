using SeldeTro.BusinessLogic;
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

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
