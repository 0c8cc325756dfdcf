/*
 * Builds an app access request from the form's app fields and passes it to the shared SendAsync
 * flow, skipping blank names or a busy form.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        // -------------------- Send flows --------------------

        private async Task SendAppAsync()
        {
            if (_busy) return;
            string app = (_txtApp.Text ?? "").Trim();
            // A null or whitespace-only name trims to length zero and sends nothing.
            if (app.Length == 0) return;

            // The selector is (Today, Always): index 1 requests permanent access, any other today.
            var scope = _segWhenApp.SelectedIndex == 1 ? AccessRequestScope.Always : AccessRequestScope.Today;
            // App requests cover the whole site and leave both URLs empty.
            await SendAsync(AccessRequestType.App, scope, app,
                wholeSite: true,
                targetUrl: "",
                secondaryUrl: "",
                reason: _txtReasonApp.Text,
                sender: _btnSendApp);
        }
    }
}
