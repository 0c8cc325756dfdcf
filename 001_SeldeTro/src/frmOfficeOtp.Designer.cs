namespace SeldeTro;

using System;
using System.Drawing;
using System.Windows.Forms;
using Localization;

/// <summary>
/// frmOfficeOtp's designer part: the constructor its callers use (office code, purpose, this PC's
/// name), the results they read (OtpGuid, EnteredOtp, NetworkFailed) and the plain layout.
/// </summary>
public partial class frmOfficeOtp
{
    static frmOfficeOtp()
    {
        BRAND = Color.FromArgb(37, 99, 235);
        MUTED = Color.FromArgb(100, 116, 139);
        ERROR = Color.FromArgb(220, 38, 38);
    }

    public frmOfficeOtp(string code, string purpose, string pcName)
    {
        _code = code;
        _purpose = purpose;
        _pcName = pcName;
        InitializeComponent();
    }

    /// <summary>The id of the code the server sent; the verification and the caller use it.</summary>
    public string? OtpGuid { get; private set; }

    /// <summary>The code the user typed, once the server accepted it.</summary>
    public string? EnteredOtp { get; private set; }

    /// <summary>True when the last request got no reply at all.</summary>
    public bool NetworkFailed { get; private set; }

    private void InitializeComponent()
    {
        _lblInfo = new Label { AutoSize = false, Location = new Point(16, 16), Size = new Size(360, 48), ForeColor = MUTED };
        _txtOtp = new TextBox { Location = new Point(16, 72), Size = new Size(160, 24), MaxLength = 6, Font = new Font(FontFamily.GenericMonospace, 14f) };
        _btnVerify = new Button { Location = new Point(192, 70), Size = new Size(100, 30), Text = "OK", BackColor = BRAND, ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
        _lnkResend = new LinkLabel { Location = new Point(16, 112), AutoSize = true, Enabled = false, Text = "Resend" };
        _lblError = new Label { Location = new Point(16, 136), Size = new Size(360, 36), ForeColor = ERROR };
        SuspendLayout();
        ClientSize = new Size(392, 184);
        Controls.AddRange(new Control[] { _lblInfo, _txtOtp, _btnVerify, _lnkResend, _lblError });
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = _code;
        Shown += frmOfficeOtp_Shown;
        _btnVerify.Click += btnVerify_Click;
        _lnkResend.LinkClicked += lnkResend_LinkClicked;
        _txtOtp.KeyDown += txtOtp_KeyDown;
        ResumeLayout(false);
    }
}
