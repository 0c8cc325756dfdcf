using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Auth;
using Label = System.Windows.Forms.Label;

namespace SeldeTro
{
    public partial class FrmLogin : Form
    {
        // WPF login host. The WinForms login is built lazily as a fallback
        // when WPF is unreachable or the lock form is visible.
        private System.Windows.Forms.Integration.ElementHost? _wpfHost;
        private LoginView? _wpfView;
        private bool _wpfHosted;

        // Controls of the WinForms fallback, created by BuildWinFormsFallbackUi().
        private ComboBox? _fbCombo;
        private TextBox? _fbPin;
        private Label? _fbStatus;

        /// <summary>
        /// The combo shows Display through ToString while Id identifies the chosen user.
        /// </summary>
        private sealed class FbUser
        {
            public int Id;
            public string Display = "";

            public override string ToString() => Display;
        }

        /// <summary>Hosts the WPF login view, falling back to the WinForms UI when WPF cannot be used.</summary>
        private void HostWpfLogin()
        {
            // Any failure while building the WPF host, not just an unreachable WPF, ends in the
            // WinForms fallback, so the form always gets a login UI.
            try
            {
                // With the lock form showing, the login is raised to topmost so it stays reachable
                // above it.
                if (staticClassApplication.LockFormVisible) TopMost = true;

                if (staticClassApplication.LockFormVisible || !IsWpfReachableOnThisThread())
                {
                    BuildWinFormsFallbackUi();
                    return;
                }

                // Controls are copied to a list first because removing from Controls while
                // enumerating it would invalidate the enumeration.
                var existing = new List<Control>();
                foreach (Control control in Controls) existing.Add(control);
                foreach (var control in existing) Controls.Remove(control);

                _wpfView = new LoginView();
                _wpfView.LoggedIn += OnWpfLoggedIn;
                _wpfHost = new System.Windows.Forms.Integration.ElementHost
                {
                    Dock = DockStyle.Fill,
                    Child = _wpfView
                };
                Controls.Add(_wpfHost);
            }
            catch (Exception)
            {
                BuildWinFormsFallbackUi();
            }
        }

        private async Task FallbackForgotPin()
        {
            // With no selection or a non-FbUser item the id becomes 0, and the method returns
            // quietly unless a user with that id exists.
            int selectedId = (_fbCombo?.SelectedItem as FbUser)?.Id ?? 0;
            User? user = staticClassApplication.liUsers?.FirstOrDefault(u => u.Id == selectedId);
            if (user == null) return;

            var (_, message) = await ForgotPinHelper.SendPinAsync(user);
            SetFbStatus(message);
        }
    }
}
