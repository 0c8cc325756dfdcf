/*
 * Handles the form's lifetime: the constructor builds the controls, applies the theme, loads users
 * and wires up the load and close handlers. Closing cancels any running send and clears the
 * sending flag.
 */
using SeldeTro;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;
using Microsoft.EntityFrameworkCore;
using System;
using System.Security;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEODReportSender : System.Windows.Forms.Form
    {
        public frmEODReportSender()
        {
            UsernameHelper.Initialize();
            InitializeComponent();
            ApplyPolishDarkTheme();
            GetAllUsers();
            this.Load += new System.EventHandler(this.frmEODReportSender_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEODReportSender_FormClosed);
            this.FormClosing += new FormClosingEventHandler(frmEODReportSender_FormClosing);
        }

        private void frmEODReportSender_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // The null-conditional calls cover the case where no send ever created a token source;
            // cancelling before disposing lets a running send see the cancellation.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _isSending = false;
        }

        private void frmEODReportSender_Load(object sender, EventArgs e)
        {
            // The group is only enabled here; when the box is unchecked, the group keeps whatever
            // state the designer gave it.
            if (chkSendToKid.Checked)
            {
                grpRecipients.Enabled = true;
            }
        }
    }
}
