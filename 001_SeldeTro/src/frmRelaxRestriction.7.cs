using BrimeRex;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;
using Syncfusion.Licensing;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection.Emit;
using System.Security.Policy;
using System.Text.Json;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using static System.ComponentModel.Design.ObjectSelectorEditor;
using Process = System.Diagnostics.Process;


namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        private async void cmdRelaxRestriction_Click(object sender, EventArgs e)
        {
            // KIDS only: requesting a Relax asks the parent for approval.
            // We only REQUEST when no approval is already pending.
            if (staticClassApplication.CurrentLoggedInUser != null && staticClassApplication.CurrentLoggedInUser.IsKid && !_fbApprovalInFlight)
            {
                // A fresh helper is built for each request on the shared persistent connection and
                // is never reused across clicks.
                _fbApprovalHelper = new PauseApprovalHelper(SignalRConnectivity.PERSISTENT_CONNECTION);
                try
                {
                    // Awaited, so the handler stays here until the parent answers or the
                    // five-minute wait ends.
                    await _fbApprovalHelper.RequestApprovalAsync(staticClassApplication.FirebaseID, CommonWithConfig.DeviceId, DateTime.Now, TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(5));
                }
                finally
                {
                    // Runs in finally so the helper is disposed and the connection released even
                    // when the request throws or the wait ends without an answer.
                    await _fbApprovalHelper.DisposeAsync();
                    // Clearing the field leaves no disposed helper behind for a later click to
                    // reach.
                    _fbApprovalHelper = null;
                }
            }
        }
    }
}
