/*
 * Runs a one-time-code dialog. When the form is shown it requests a code from OrgPolicyHttp for
 * the stored code, purpose and PC name. The Verify button or the Enter key sends the typed code
 * back for checking. A successful request stores OtpGuid, which verification needs. An HttpStatus
 * of 0 is recorded in NetworkFailed as a network failure. The dialog closes with OK after a
 * verified code, setting EnteredOtp, or with Abort on a NOT_IN_GROUP answer.
 */
namespace SeldeTro;

using Localization;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.OrgPolicy;

public partial class frmOfficeOtp : Form
{
    private readonly string _code;
    private readonly string _purpose;
    private readonly string _pcName;

    private Label _lblInfo;
    private Label _lblError;
    private TextBox _txtOtp;
    private Button _btnVerify;
    private LinkLabel _lnkResend;
    /// <summary>
    /// Makes RequestOtpAsync return at once while a request is pending, so a resend click cannot
    /// start an overlapping request.
    /// </summary>
    private bool _requestInFlight;

    private static readonly System.Drawing.Color BRAND;
    private static readonly System.Drawing.Color MUTED;
    private static readonly System.Drawing.Color ERROR;

    private async void frmOfficeOtp_Shown(object? sender, EventArgs e)
    {
        await RequestOtpAsync(first: true);
    }

    private async void btnVerify_Click(object? sender, EventArgs e)
    {
        await VerifyAsync();
    }

    private async void lnkResend_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
    {
        await RequestOtpAsync(first: false);
    }

    private async void txtOtp_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Enter) return;
        // Suppressing the key press stops the Enter key from being handled further by the text
        // box.
        e.SuppressKeyPress = true;
        await VerifyAsync();
    }

    private async Task RequestOtpAsync(bool first)
    {
        System.Windows.Forms.Timer t;

        if (_requestInFlight) return;
        _requestInFlight = true;

        _lblError.Text = string.Empty;

        try
        {
            var result = await OrgPolicyHttp.OfficeOtpRequestAsync(_code, _purpose, _pcName);

            // A status of 0 is treated as no response, and the message differs between the first
            // send and a resend.
            if (result.HttpStatus == 0)
            {
                NetworkFailed = true;
                _lblInfo.Text = first ? L.Get("OTP_NETWORK_ERROR") : L.Get("OTP_NETWORK_RESEND");
                return;
            }

            NetworkFailed = false;

            if (result.ok)
            {
                OtpGuid = result.otpGuid;
                _lblInfo.Text = L.Get("OTP_SENT_FMT", result.expireMinutes, result.maskedEmail);
            }
            else if (result.reason == "NOT_IN_GROUP")
            {
                // Ends the dialog with Abort, a result distinct from OK, instead of offering a
                // resend.
                DialogResult = DialogResult.Abort;
                Close();
            }
            else
            {
                _lblInfo.Text = result.message ?? L.Get("OTP_ERR_TRY_RESEND");
            }
        }
        finally
        {
            _requestInFlight = false;

            // This runs on every exit, including early returns and the NOT_IN_GROUP close: a
            // one-shot 15000 ms timer re-enables the resend link and then stops and disposes
            // itself.
            t = new System.Windows.Forms.Timer() { Interval = 15000 };
            t.Tick += delegate (object? obj, EventArgs e)
            {
                _lnkResend.Enabled = true;
                t.Stop();
                t.Dispose();
            };
            t.Start();
        }
    }

    private async Task VerifyAsync()
    {
        _lblError.Text = string.Empty;
        _btnVerify.Enabled = false;

        try
        {
            var otp = (_txtOtp.Text ?? string.Empty).Trim();
            // Only a trimmed entry of exactly six characters is sent, and only once a request has
            // set OtpGuid. For example, "12345" shows the length error.
            if (otp.Length != 6 || string.IsNullOrEmpty(OtpGuid))
            {
                _lblError.Text = L.Get("OTP_ERR_LENGTH");
                return;
            }

            var result = await OrgPolicyHttp.OfficeOtpVerifyAsync(_code, OtpGuid, otp, _purpose);

            if (result.ok)
            {
                EnteredOtp = otp;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // This is checked after ok because a failed call comes back with ok false.
            if (result.HttpStatus == 0)
            {
                _lblError.Text = L.Get("OTP_NETWORK_ERROR");
                return;
            }

            _lblError.Text = result.message ?? L.Get("OTP_ERR_GENERIC");
        }
        finally
        {
            // Re-enables Verify on every exit path, including the invalid-input return.
            _btnVerify.Enabled = true;
        }
    }
}
