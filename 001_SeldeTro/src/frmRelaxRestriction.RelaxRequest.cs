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
using SeldeTro.Localization;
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
                string lastStatus = null;
                _fbApprovalHelper.StatusChanged += s => { lastStatus = s; BeginInvoke(new Action(() => _fbShowRequest?.Invoke(FbReqState.Waiting, s))); };
                // As the pause view: the first address of the parent (the first non-kid user), and
                // the kid's first address, or the kid's name without one.
                var kid = staticClassApplication.CurrentLoggedInUser;
                string adminEmail = FbFirstAddress(staticClassApplication.liUsers?.FirstOrDefault(u => !u.IsKid)?.Email);
                string kidEmail = FbFirstAddress(kid.Email) ?? kid.Name?.Trim();
                _fbApprovalInFlight = true;
                try
                {
                    // Awaited, so the handler stays here until the parent answers or the
                    // five-minute wait ends; the answer is shown on the request card.
                    var outcome = await _fbApprovalHelper.RequestApprovalAsync(adminEmail, kidEmail, DateTime.Now, TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(5));
                    var (state, text) = outcome switch
                    {
                        // As the pause view on Granted: the user's pause end is set and recorded.
                        PauseApprovalHelper.Outcome.Granted => (FbReqState.Approved, L.Get("Pause_Req_Approved",
                            PauseEverything.Start(staticClassApplication.currentActiveUserId, TimeSpan.FromMinutes(20), $"approved by email ({adminEmail})", false).ToString("t"))),
                        PauseApprovalHelper.Outcome.Denied => (FbReqState.Denied, L.Get("Pause_Req_Denied")),
                        PauseApprovalHelper.Outcome.TimedOut => (FbReqState.Error, L.Get("Pause_Req_TimedOut")),
                        _ => (FbReqState.Error, lastStatus)
                    };
                    _fbShowRequest?.Invoke(state, text);
                }
                finally
                {
                    // Runs in finally so the helper is disposed and the connection released even
                    // when the request throws or the wait ends without an answer.
                    await _fbApprovalHelper.DisposeAsync();
                    // Clearing the field leaves no disposed helper behind for a later click to
                    // reach.
                    _fbApprovalHelper = null;
                    _fbApprovalInFlight = false;
                }
            }
        }
    }
}
