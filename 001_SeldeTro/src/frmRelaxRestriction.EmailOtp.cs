/*
 * Emails a PIN to the first loaded user who has an email address, then shows the send result and
 * its colour in the given status label.
 */
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        private enum FbReqState { Idle, Waiting, Approved, Denied, Error }

        private async void SendEmailOtp(Label lblStatus)
        {
            // If the user list is null or no user has an email address, the method returns early
            // and leaves the label unchanged.
            var user = staticClassApplication.liUsers?.FirstOrDefault(x => !string.IsNullOrEmpty(x.Email));
            if (user == null) return;
            var (success, message) = await ForgotPinHelper.SendPinAsync(user);
            lblStatus.ForeColor = success ? FbGreenFg : FbRedFg;
            lblStatus.Text = message;
        }
    }
}
