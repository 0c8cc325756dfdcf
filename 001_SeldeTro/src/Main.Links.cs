using System;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    /// <summary>
    /// The window's links and tray items that open other parts' windows: reports, team, help,
    /// ask for access, change PIN, pause restriction, log in, the purchase offer.
    /// </summary>
    public partial class Main : Form
    {
        partial void WireLinkEvents()
        {
            lnkLblReports.LinkClicked += lnkLblReports_LinkClicked;
            lnklblTeam.LinkClicked += lnklblTeam_LinkClicked;
            lnkLblHelpAbout.LinkClicked += lnkLblHelpAbout_LinkClicked;
            lnklblAskAccess.LinkClicked += lnklblAskAccess_LinkClicked;
            lnklblChangeAdminPin.LinkClicked += lnklblChangeAdminPin_LinkClicked;
            lnklblPauseRestriction.LinkClicked += lnklblPauseRestriction_LinkClicked;
            lnklblLogin.LinkClicked += lnklblLogin_LinkClicked;
            lnklblGoPro.LinkClicked += (s, e) => MyLicenseIsNotValid();
            pbGoPro.Click += (s, e) => MyLicenseIsNotValid();
            myRulesToolStripMenuItem.Click += myRulesToolStripMenuItem_Click;
            zenModeToolStripMenuItem.Click += (s, e) => { ShowMainWindow(); BringHomeScreen(); };
            RefreshTeamNavVisibility();
        }

        private void lnkLblReports_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => new frmEODReportSender().Show(this);

        private void lnklblTeam_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => new SeldeTro.Dashboard.Team.TeamDashboardWindow().Show();

        private void lnkLblHelpAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new System.Windows.Window
            {
                Title = lnkLblHelpAbout.Text,
                Content = new SeldeTro.Dashboard.Help.HelpView(),
                Width = 900,
                Height = 650,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen
            }.Show();
        }

        /// <summary>A kid asks for more time or a site; a granted request takes effect at once.</summary>
        private void lnklblAskAccess_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            User? user = staticClassApplication.CurrentLoggedInUser;
            if (user == null)
                return;
            using (frmAccessRequest frm = new frmAccessRequest(user, false, true))
                frm.ShowDialog(this);
        }

        private void lnklblChangeAdminPin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            User? admin = staticClassApplication.liUsers?.FirstOrDefault(u => !u.IsKid);
            if (admin == null)
                return;
            using (frmEditAdminPinOnce frm = new frmEditAdminPinOnce(admin))
                frm.ShowDialog(this);
        }

        /// <summary>Opens the rules window of the logged-in user (as the My Rules card does); with no one logged in, the home.</summary>
        private void myRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            User? user = staticClassApplication.CurrentLoggedInUser;
            if (user == null)
            {
                ShowMainWindow();
                BringHomeScreen();
                return;
            }
            using (frmRunningApps frm = new frmRunningApps(user, false))
                frm.ShowDialog(this);
        }

        private void lnklblPauseRestriction_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (frmRelaxRestriction frm = new frmRelaxRestriction())
                frm.ShowDialog(this);
        }

        private void lnklblLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (FrmLogin frm = new FrmLogin())
                frm.ShowDialog(this);
            OnCurrentLoggedInUserChangedAsync();
            UpdateLoggedUserMessageOnTop();
            BringHomeScreen();
        }

        /// <summary>The team link shows only on a PC that is part of an office.</summary>
        private void RefreshTeamNavVisibility() => lnklblTeam.Visible = OrgPolicyState.IsInOffice;
    }
}
