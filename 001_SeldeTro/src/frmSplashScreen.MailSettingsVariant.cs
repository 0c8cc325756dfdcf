/*
 * Fills the splash form from the stored settings of one user, then may hand off to an OTP check or
 * a running-apps dialog and close. Both handlers pick the same user: the one with the lowest
 * UserId among users whose Email is not blank. On load, the alert flags, mail server values,
 * numeric limits and decrypted PINs and password are copied into the form's controls. If the two
 * PIN boxes then match, an OTP dialog runs and the form closes. The running-apps handler opens its
 * dialog for that user, sets step3Complete, waits briefly and closes.
 */
using SeldeTro.BusinessLogic;
using Microsoft.EntityFrameworkCore;
using NLog;
using SautinSoft.PdfVision;
using Syncfusion.WinForms.DataGrid.Styles;
using Syncfusion.WinForms.DataGrid;
using System.Data;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Resources;
using KaizenLicenseUtility;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using static System.Net.WebRequestMethods;
using File = System.IO.File;

namespace SeldeTro;

public partial class frmSplashScreen : Form
{
    async void Form_Load(object? sender, EventArgs e)
    {
        // If users 5 and 2 both have an email, user 2 is chosen; the result is null when no user
        // has an email.
        SeldeTro.BusinessLogic.User? currentUser = staticClassApplication.liUsers
            .Where(liu => !string.IsNullOrWhiteSpace(liu.Email))
            .OrderBy(liu => liu.UserId)
            .FirstOrDefault();

        // Nothing in these handlers enables Save again.
        btnSave.Enabled = false;

        try
        {
            if (currentUser != null)
            {
                // Settings are copied only when a stored admin password exists; otherwise the
                // controls keep their existing text.
                switch (!string.IsNullOrWhiteSpace(currentUser.EmailAdminPassword))
                {
                    case true:
                            chkbxRequireOtpAtLogin.Checked = currentUser.RequireOtpAtLogin;
                            chkbxSendEmailAlertLicenseExpiry.Checked = currentUser.SendEmailAlertLicenseExpiry;
                            chkbxSendEmailAlertUser.Checked = currentUser.SendEmailAlertUser;
                            ckbxCloseAllRunningApps.Checked = currentUser.CloseAllRunningApps;

                            // The decrypted PINs feed the match check that decides whether the OTP
                            // dialog opens.
                            txtbxConfirmPinUser.Text = Encryption.DecryptString(currentUser.UserConfirmPin);
						
                            txtbxPinUser.Text = Encryption.DecryptString(currentUser.UserPin);
                            txtbxFromEmailUser.Text = (currentUser.Email ?? string.Empty).Trim();
                            txtbxSmtpServerUser.Text = currentUser.SmtpServer;

                            // The email is trimmed and compared ignoring case; for this one
                            // address the password is decrypted with the application salt instead
                            // of the default overload.
                            if (string.Equals((currentUser.Email ?? string.Empty).Trim(), @"backup@mailbox.example",
                                    StringComparison.OrdinalIgnoreCase))
                                txtbxEmailAdminPswdUser.Text = Encryption.DecryptString(currentUser.EmailAdminPassword,
                                    staticClassProtect.AppSalt);
                            else
                                txtbxEmailAdminPswdUser.Text = Encryption.DecryptString(currentUser.EmailAdminPassword);

                            txtbxSmtpPortUser.Text = currentUser.SmtpPort.ToString();
                            txtbxDaysToDisableAdminUser.Text = currentUser.DaysToDisableAdmin.ToString();
                            txtbxNbrOfDaysBeforeLicenseExpiration.Text = currentUser.NumberOfDaysBeforeLicenseExpiration.ToString();
                            txtbxToEmailUser.Text = currentUser.ToEmail;

                            txtbxMinutesPasswordExpires.Text = currentUser.DefaultMinutesPasswordNeverExpires.ToString();
                        break;
                }
            }

            // The comparison is on trimmed text, so "1234 " matches "1234".
            if (!string.IsNullOrWhiteSpace(txtbxPinUser.Text) &&
                !string.IsNullOrWhiteSpace(txtbxConfirmPinUser.Text) &&
                txtbxPinUser.Text.Trim() == txtbxConfirmPinUser.Text.Trim())
            {
                using (frmVerifyEmailOtp verifyOtp = new frmVerifyEmailOtp(currentUser))
                {
                    verifyOtp.ShowDialog();
                }

                // The form closes after the OTP dialog, whatever that dialog returned.
                Close();
            }
        }
        catch (Exception ex)
        {
            // Any failure is only logged, and the form stays open.
            EventLogger.LogToFile(@"Error found... " + ex, EventLogger.LogLevel.Error);
        }
    }

    async void btnRunningApps_Click(object? sender, EventArgs e)
    {
        SeldeTro.BusinessLogic.User? currentUser = staticClassApplication.liUsers
            .Where(liu => !string.IsNullOrWhiteSpace(liu.Email))
            .OrderBy(liu => liu.UserId)
            .FirstOrDefault();

        using (frmRunningApps frmRunning = new frmRunningApps(currentUser, true))
        {
            frmRunning.ShowDialog();
        }

        // The flag is set once the dialog closes, whatever it returned.
        step3Complete = true;

        // Pauses half a second before the form closes.
        await Task.Delay(500);

        Close();
    }
}
