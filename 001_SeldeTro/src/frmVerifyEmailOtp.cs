/*
 * Runs a modal check that the user can read mail at an address. When the dialog is first shown it
 * asks EmailOtpService to mail a code, and the user then types six digits and presses Verify,
 * which passes them to EmailOtpService.VerifyAsync. Both calls use a purpose chosen by the admin
 * flag, and a call counts as done only when its result equals MagicString.Success as a string. The
 * client id can arrive late through UpdateClientGuid, and until it is set, sending and verifying
 * both stop early with a status message. Success closes the dialog with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;
using KaizenModel;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro;

/// <summary>
/// Modal dialog that mails a 6-digit code to the given address and
/// closes with DialogResult.OK once the entered code is confirmed.
/// </summary>
public class frmVerifyEmailOtp : Form
{
    private readonly string _email;
    /// <summary>
    /// Chooses both the heading text and the purpose passed to every send and verify call.
    /// </summary>
    private readonly bool _isAdminEmail;
    /// <summary>
    /// Not readonly because UpdateClientGuid can replace it after construction; while it is empty,
    /// no code is sent or checked.
    /// </summary>
    private string _clientGuid;

    // ─── Controls ───
    private readonly Label _lblTitle;
    private readonly Label _lblIntro;
    private readonly Label _lblStatus;
    private readonly TextBox _txtOtp;
    private readonly Button _btnVerify;
    private readonly Button _btnCancel;
    private readonly LinkLabel _lnkResend;

    private static readonly Color BrandPrimary    = Color.FromArgb(245, 158, 11);
    private static readonly Color BrandPrimaryHov = Color.FromArgb(217, 119, 6);
    private static readonly Color BrandDark       = Color.FromArgb(28, 25, 23);
    private static readonly Color BgPage          = Color.FromArgb(250, 250, 249);
    private static readonly Color TextPrimary     = Color.FromArgb(28, 25, 23);
    private static readonly Color TextSecondary   = Color.FromArgb(120, 113, 108);
    private static readonly Color StatusPending   = Color.FromArgb(120, 113, 108);
    private static readonly Color StatusOk        = Color.FromArgb(22, 163, 74);
    private static readonly Color StatusErr       = Color.FromArgb(185, 28, 28);

    public frmVerifyEmailOtp(string email, string clientGuid, bool isAdminEmail)
    {
        _email        = email ?? "";
        _clientGuid   = clientGuid ?? "";
        _isAdminEmail = isAdminEmail;

        _lblTitle  = new Label();
        _lblIntro  = new Label();
        _lblStatus = new Label();
        _txtOtp    = new TextBox();
        _btnVerify = new Button();
        _btnCancel = new Button();
        _lnkResend = new LinkLabel();

        BuildUi();

        // The first send waits until the dialog is on screen, so its status message is visible. It
        // passes isResend false, so Verify stays enabled during that send.
        Shown += async (_, _) => await SendOtpAsync(false);

        // Re-localize the UI when the language is switched while the
        // dialog is open.
        LocalizationManager.CultureChanged += OnCultureChanged;
        // CultureChanged is reached through the type name rather than through this form, so the
        // handler is removed on close; otherwise the closed form would stay subscribed.
        FormClosed += (_, _) => LocalizationManager.CultureChanged -= OnCultureChanged;
    }

    public string Email => _email;

    public bool IsAdminEmail => _isAdminEmail;

    private void OnCultureChanged(object? sender, EventArgs e)
    {
        if (IsDisposed) return;
        // WinForms controls may only be changed on the thread that created them, so a change
        // raised on another thread is queued onto the UI thread with BeginInvoke.
        if (InvokeRequired)
        {
            BeginInvoke(new Action(LocalizeUi));
            return;
        }
        LocalizeUi();
    }

    /// <summary>
    /// Applies the current language to the window title, labels and
    /// buttons. Called from <see cref="OnCultureChanged"/>.
    /// </summary>
    private void LocalizeUi()
    {
        Text                = L.Get("OtpForm.Title.Window");

        _lblTitle.Text      = L.Get(_isAdminEmail ? "OtpForm.Title.Heading.Admin" : "OtpForm.Title.Heading");
        // Uses the same keys as BuildUi, so a language switch gives the same texts the dialog
        // opened with, now in the new language.
        _lblIntro.Text      = L.Get("OtpForm.Intro", _email);

        _btnVerify.Text     = L.Get("OtpForm.Button.Verify");
        _lnkResend.Text     = L.Get("OtpForm.Link.Resend");
        _btnCancel.Text     = L.Get("OtpForm.Button.Cancel");
    }

    /// <summary>
    /// Stores the client id once it becomes known.
    /// </summary>
    public void UpdateClientGuid(string? clientGuid)
    {
        // Only stores the value. If the send from Shown already stopped at the empty-id check,
        // nothing resends by itself; the next click on the resend link uses the new id.
        _clientGuid = clientGuid ?? "";
    }

    // ─── Build UI ──────────────────────────────────────────

    private void BuildUi()
    {
        // Form
        FormBorderStyle         = FormBorderStyle.FixedDialog;
        MaximizeBox             = false;
        MinimizeBox             = false;
        ShowIcon                = false;
        StartPosition           = FormStartPosition.CenterParent;
        ClientSize              = new Size(440, 280);
        BackColor               = BgPage;
        Font                    = new Font("Segoe UI", 9F);
        Text                    = L.Get("OtpForm.Title.Window");

        // Title
        _lblTitle.Location      = new Point(24, 22);
        _lblTitle.AutoSize      = true;
        _lblTitle.ForeColor     = BrandDark;
        _lblTitle.Font          = new Font("Segoe UI", 11F, FontStyle.Bold);
        _lblTitle.Text          = L.Get(_isAdminEmail ? "OtpForm.Title.Heading.Admin" : "OtpForm.Title.Heading");

        // Intro
        _lblIntro.Location      = new Point(24, 56);
        _lblIntro.Size          = new Size(392, 36);
        _lblIntro.Font          = new Font("Segoe UI", 9F);
        _lblIntro.ForeColor     = TextSecondary;
        _lblIntro.Text          = L.Get("OtpForm.Intro", _email);

        // OTP input
        _txtOtp.Location        = new Point(24, 96);
        _txtOtp.Size            = new Size(392, 40);
        _txtOtp.Font            = new Font("Segoe UI", 22F, FontStyle.Bold);
        // MaxLength and the digit filter keep typed input to six digits at most;
        // VerifyClickedAsync still checks for exactly six.
        _txtOtp.MaxLength       = 6;
        _txtOtp.TextAlign       = HorizontalAlignment.Center;
        _txtOtp.BorderStyle     = BorderStyle.FixedSingle;
        _txtOtp.BackColor       = Color.White;
        _txtOtp.KeyPress       += NumericOnly_KeyPress;

        // Status
        _lblStatus.Location     = new Point(24, 148);
        _lblStatus.AutoSize     = false;
        _lblStatus.Size         = new Size(392, 30);
        _lblStatus.TextAlign    = ContentAlignment.MiddleLeft;
        _lblStatus.ForeColor    = StatusPending;
        _lblStatus.Text         = "";

        // Verify button
        _btnVerify.Location     = new Point(24, 184);
        _btnVerify.Size         = new Size(392, 40);
        _btnVerify.Text         = L.Get("OtpForm.Button.Verify");
        _btnVerify.BackColor    = BrandPrimary;
        _btnVerify.FlatStyle    = FlatStyle.Flat;
        _btnVerify.FlatAppearance.BorderSize = 0;
        _btnVerify.ForeColor    = Color.White;
        _btnVerify.Font         = new Font("Segoe UI", 10.5F, FontStyle.Bold);
        _btnVerify.Cursor       = Cursors.Hand;
        // The hover colour is applied only while the button is enabled, so it does not change
        // colour while a send or check is running.
        _btnVerify.MouseEnter   += (_, _) =>
        {
            if (_btnVerify.Enabled) _btnVerify.BackColor = BrandPrimaryHov;
        };
        _btnVerify.MouseLeave   += (_, _) =>
        {
            if (_btnVerify.Enabled) _btnVerify.BackColor = BrandPrimary;
        };
        _btnVerify.Click        += async (_, _) => await VerifyClickedAsync();

        // Cancel / resend links
        _lnkResend.Location     = new Point(24, 244);
        _lnkResend.AutoSize     = true;
        _lnkResend.Font         = new Font("Segoe UI", 9F);
        _lnkResend.LinkColor    = TextSecondary;
        _lnkResend.Text         = L.Get("OtpForm.Link.Resend");
        // A resend passes isResend true, which also disables Verify until the send finishes.
        _lnkResend.LinkClicked += async (_, _) => await SendOtpAsync(true);

        // Right-aligned with the same 24 px margin as the left side: 440 - 24 - 110 = 306, so the
        // button spans from 306 to 416.
        _btnCancel.Location     = new Point(ClientSize.Width - 24 - 110, 240);
        _btnCancel.Size         = new Size(110, 30);
        _btnCancel.Text         = L.Get("OtpForm.Button.Cancel");
        _btnCancel.BackColor    = Color.White;
        _btnCancel.ForeColor    = TextPrimary;
        _btnCancel.FlatStyle    = FlatStyle.Flat;
        _btnCancel.FlatAppearance.BorderColor = Color.FromArgb(204, 204, 200);
        _btnCancel.Cursor       = Cursors.Hand;
        _btnCancel.Click       += (_, _) =>
        {
            DialogResult = DialogResult.Cancel;
            Close();
        };

        Controls.AddRange(new Control[]
        {
            _lblTitle, _lblIntro, _txtOtp, _lblStatus, _btnVerify,
            _lnkResend, _btnCancel
        });

        // Enter clicks Verify and Esc clicks Cancel, so the keyboard follows the same paths as the
        // mouse.
        AcceptButton = _btnVerify;
        CancelButton = _btnCancel;
    }

    /// <summary>
    /// Asks the service to mail a new OTP to <see cref="_email"/> after the
    /// local rate-limit check has allowed it.
    /// </summary>
    private async Task SendOtpAsync(bool isResend)
    {
        // Without a client id nothing is sent, and the status shows a waiting message in the
        // neutral colour rather than an error.
        if (string.IsNullOrEmpty(_clientGuid))
        {
            _lblStatus.ForeColor = StatusPending;
            _lblStatus.Text      = L.Get("Verify.Status.WaitingForClientInfo");
            return;
        }

        // VerifyClickedAsync makes the same choice, so a code is checked under the same purpose it
        // was sent for.
        var purpose = _isAdminEmail
            ? EmailOtpService.Purpose.AdminHostingerBizmail
            : EmailOtpService.Purpose.AdminLocal;

        // The rate limit is checked before any control is disabled, so a blocked attempt leaves
        // the buttons unchanged and shows the limiter's own message.
        var check = EmailRateLimiter.Check();
        if (check.Result == EmailRateLimiter.CheckResult.BLOCKED)
        {
            _lblStatus.ForeColor = StatusErr;
            _lblStatus.Text      = check.UserMessage;
            return;
        }

        // Both controls are enabled again in the finally block, even when SendAsync throws.
        if (isResend) _btnVerify.Enabled = false;
        _lnkResend.Enabled   = false;
        _lblStatus.ForeColor = StatusPending;
        _lblStatus.Text      = L.Get("Verify.Status.SendingCode");

        try
        {
            var result = await EmailOtpService.SendAsync(_email, purpose, _clientGuid);

            // Any result other than the success text, null included, is shown as an unreachable
            // sender.
            if (result != null && result == MagicString.Success.ToString())
            {
                _lblStatus.ForeColor = StatusPending;
                _lblStatus.Text      = L.Get("Verify.Status.Sent");
            }
            else
            {
                _lblStatus.ForeColor = StatusErr;
                _lblStatus.Text      = L.Get("Verify.Status.SenderUnreachable");
            }
        }
        finally
        {
            _btnVerify.Enabled = true;
            _lnkResend.Enabled = true;
        }
    }

    // ─── Verify click ──────────────────────────────────────

    private async Task VerifyClickedAsync()
    {
        // Surrounding spaces are trimmed before the length check, so "123456 " counts as six
        // characters and passes.
        var raw = (_txtOtp.Text ?? "").Trim();

        if (raw.Length != 6)
        {
            _lblStatus.ForeColor = StatusErr;
            _lblStatus.Text      = L.Get("Otp.StatusCode");
            return;
        }

        // VerifyAsync does not take the client id, but checking is still refused until the id is
        // set.
        if (string.IsNullOrEmpty(_clientGuid))
        {
            _lblStatus.ForeColor = StatusErr;
            _lblStatus.Text      = L.Get("Verify.Status.ClientNotReady");
            return;
        }

        // Verify is disabled during the call, so a second click or Enter cannot start a parallel
        // check.
        _btnVerify.Enabled      = false;
        _lblStatus.ForeColor    = StatusPending;
        _lblStatus.Text         = L.Get("Token.Analysis.Validating");

        var purpose = _isAdminEmail
            ? EmailOtpService.Purpose.AdminHostingerBizmail
            : EmailOtpService.Purpose.AdminLocal;

        var result = await EmailOtpService.VerifyAsync(_email, raw, purpose);

        if (result != null && result == MagicString.Success.ToString())
        {
            _lblStatus.ForeColor = StatusOk;
            _lblStatus.Text      = L.Get("Verify.Status.Success");
            // The 600 ms pause keeps the success message on screen before the dialog closes with
            // OK.
            await Task.Delay(600);
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        _lblStatus.ForeColor = StatusErr;
        _lblStatus.Text      = L.Get("Otp.WrongCode");
        // After a wrong code the button is enabled again, so the user can retry the same code
        // without a resend.
        _btnVerify.Enabled   = true;
    }

    // ─── Input filters ─────────────────────────────────────

    private static void NumericOnly_KeyPress(object? sender, KeyPressEventArgs e)
    {
        // Control characters such as Backspace pass through so editing still works; any other
        // non-digit is dropped by setting Handled.
        if (char.IsControl(e.KeyChar)) return;
        if (!char.IsDigit(e.KeyChar)) e.Handled = true;
    }
}
