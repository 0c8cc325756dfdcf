using System.Windows.Forms;

namespace SeldeTro
{
    // gap: needed by frmWelcomeTour.cs (each tour row's "open" button acts on the main window)
    public partial class Main : Form
    {
        public void TourShowAddKidHint() { ShowMainWindow(); BringHomeScreen(); }

        public void TourShowRestrictionsHint() { ShowMainWindow(); BringHomeScreen(); }

        public void TourOpenReports() => new frmEODReportSender().Show(this);

        public void TourOpenAdminDetails() { ShowMainWindow(); BringHomeScreen(); }

        public void TourOpenHelp() { ShowMainWindow(); lnkLblHelpAbout.Focus(); }
    }
}
