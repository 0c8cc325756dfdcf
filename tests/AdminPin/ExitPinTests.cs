using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Tests.KidHome;
using Xunit;

namespace SeldeTro.Tests.AdminPin
{
    // ValidateAdminPIN and frmEditAdminPinOnce host WPF views (AdminPinValidationView, AdminSettingsView)
    // that Mono lacks: the forms open without them, and the views' answers are given as the views give them
    // (the PIN comparison and the PIN change's store write live in those views and do not run here).
    [Collection("DataStore")]
    public class ExitPinTests
    {
        // Runs `act` on the dialog of type T once its modal loop (opened by the caller next) is idle.
        internal static void WhenOpen<T>(Action<T> act) where T : Form
        {
            EventHandler idle = null;
            idle = (_, _) =>
            {
                if (Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible) is not T form) return;
                Application.Idle -= idle;
                act(form);
            };
            Application.Idle += idle;
        }

        internal static void Answer(ValidateAdminPIN pin, bool valid) => typeof(ValidateAdminPIN).GetMethod("HandlePinValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pin, new object[] { null, valid });

        // The tray's Exit of a kid asks for the admin PIN first: closed unanswered, the program keeps
        // running. The exit confirmation is the WPF ExitConfirmWindow (under Mono it cannot open, so the
        // exit stays unconfirmed); its OK runs ExitApplication: the watchdog is told to stop (signal file).
        [Fact]
        public void KidsExitNeedsTheAdminPinAndTheConfirmedExitSignalsTheWatchdog()
        {
            string signal = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "KaizenFocus", "KaizenFocus_Exit_Signal.tmp");
            using Main main = Start.LimitTests.Setup();
            try
            {
                File.Delete(signal);
                staticClassApplication.exitConfirmed = false;
                bool asked = false;
                WhenOpen<ValidateAdminPIN>(pin => { asked = true; pin.Close(); });
                KidHomeTests.Get<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick();
                Assert.True(asked);
                Assert.False(staticClassApplication.exitConfirmed);
                Assert.False(File.Exists(signal));
                typeof(Main).GetMethod("ExitApplication", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                Assert.True(staticClassApplication.exitConfirmed);
                Assert.True(File.Exists(signal));
                Application.DoEvents(); // takes Application.Exit's quit off the queue, or the next dialog here would end at once
            }
            finally { File.Delete(signal); staticClassApplication.exitConfirmed = false; staticClassApplication.CurrentLoggedInUser = null; }
        }

        // Main's Change PIN link opens the one-time admin PIN change for the store's admin (the first
        // account that is not a kid); the view's saved answer closes it with OK.
        [Fact]
        public void ChangePinLinkOpensThePinChangeOfTheAdmin()
        {
            using Main main = Start.LimitTests.Setup();
            try
            {
                User admin = null;
                DialogResult result = DialogResult.None;
                WhenOpen<frmEditAdminPinOnce>(frm =>
                {
                    admin = frm.usr;
                    typeof(frmEditAdminPinOnce).GetMethod("OnContactsCompleted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, true });
                    result = frm.DialogResult;
                });
                KidHomeTests.ClickLink(KidHomeTests.Get<LinkLabel>(main, "lnklblChangeAdminPin"));
                Assert.Equal("parent", admin?.Name);
                Assert.Equal(DialogResult.OK, result);
            }
            finally { staticClassApplication.CurrentLoggedInUser = null; }
        }
    }
}
