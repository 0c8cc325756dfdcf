using System;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class Main : Form
    {
        // frmWelcomeTour.cs calls these: each tour row's "open" button acts on the main window.
        public void TourShowAddKidHint() { ShowMainWindow(); BringHomeScreen(); }

        public void TourShowRestrictionsHint() { ShowMainWindow(); BringHomeScreen(); }

        public void TourOpenReports() => new frmEODReportSender().Show(this);

        public void TourOpenAdminDetails() { ShowMainWindow(); BringHomeScreen(); }

        public void TourOpenHelp() { ShowMainWindow(); lnkLblHelpAbout.Focus(); }

        // Dashboard/Update/UpdaterWindow.xaml.cs calls this once the installer script runs: the
        // dashboard exits so the script can replace the files.
        public void BeginUpdateExit() => BeginInvoke(new Action(() => Environment.Exit(0)));
    }
}
