/*
 * Handles the save button of a first registration step. It checks the email, name and PIN text
 * boxes and refuses an email already stored in the shared database context. It then shows an email
 * one-time-code dialog. Only when that dialog returns OK does it store the new user under the
 * shared database lock, await key pair generation from the entered PIN, and switch the form from
 * the step-one panel to step two. After validation the wait cursor is always cleared, and the save
 * button is re-enabled unless the save succeeds.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class frmSplashScreen : Form
    {
        /// <summary>
        /// Each check shows a message and returns early, so the order of the checks decides which
        /// message the user sees first.
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {
            string _email = txtbxEmail.Text.Trim();
            string _name = txtbxName.Text.Trim();

            if (string.IsNullOrWhiteSpace(_email))
            {
                MessageBox.Show(
                    "Please enter your email address.",
                    "Required Field",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );

                return;
            }

            if (string.IsNullOrWhiteSpace(_name))
            {
                MessageBox.Show(
                    "Please enter your name.",
                    "Required Field",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );

                return;
            }

            // Email is a member that the checks below and the code dialog read, so it stays set
            // even when a later check rejects the input.
            Email = _email;

            var user = staticClassApplication.ucCustomDbContextObj.Users
                .FirstOrDefault(u => u.Email == _email);

            // With no match, user is null and becomes an empty string, which never equals the
            // non-empty Email, so only a found record blocks registration.
            if (string.Equals((user?.Email ?? string.Empty).Trim(), Email, StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show(
                    "The account is already registered.",
                    "Account already registered",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

            if (!System.Net.Mail.MailAddress.TryCreate(Email, out var mailAddress) || !mailAddress.Address.Equals(Email))
            {
                MessageBox.Show(
                    "The account is invalid.",
                    "Account Invalid",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

            if (string.IsNullOrWhiteSpace(txtbxPin.Text))
            {
                MessageBox.Show(
                    "Please enter your Authentication Pin.",
                    "Required Field",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );

                return;
            }

            if (string.IsNullOrWhiteSpace(txtbxConfirmPin.Text))
            {
                MessageBox.Show(
                    "Please confirm your Authentication Pin.",
                    "Required Field",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );

                return;
            }

            // Both PINs are trimmed before comparing, so "1234 " and "1234" count as matching.
            if (txtbxPin.Text.Trim() != txtbxConfirmPin.Text.Trim())
            {
                MessageBox.Show(
                    "Authentication Pin must match.",
                    "Pin Authentication NOT Match",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return;
            }

            // The button is disabled before the modal dialog opens, so it can't start a second
            // save while this one is running.
            Application.UseWaitCursor = true;
            btnSave.Enabled = false;

            using (var frmEmailOtp = new frmVerifyEmailOtp(Email, ClientGuid, true))
            {
                var dialogResult = frmEmailOtp.ShowDialog(this);

                if (dialogResult == DialogResult.OK)
                {
                    try
                    {
                        Debug.WriteLine($"New Staff added to {staticClassApplication.DatabaseName}");

                        user = new User
                        {
                            Name = _name,
                            Email = _email,
                            Pin = txtbxPin.Text.Trim(),
                        };

                        // The lock serializes use of the shared context. Clearing the tracker
                        // afterwards leaves no tracked entities behind for the context's next
                        // user.
                        lock (staticClassApplication.dbLock)
                        {
                            staticClassApplication.ucCustomDbContextObj.Users.Update(user);
                            staticClassApplication.ucCustomDbContextObj.SaveChanges();
                            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                        }

                        // This call is awaited outside the lock because C# does not allow await
                        // inside a lock body.
                        await GenerateKeyPairs(txtbxPin.Text);

                        step1Complete = true;
                        flpStep1.Visible = false;
                        flpStep2.Visible = true;
                        flpStep3.Visible = false;
                        BackColor = flpStep2.BackColor;
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Exception @btnSave_Click {0}", ex.ToString());
                        MessageBox.Show(
                            "The account could not be saved. Please try again.",
                            "Save Failed",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                        );
                        // Only the button is restored here; the wait cursor is cleared just below
                        // on both paths.
                        btnSave.Enabled = true;
                    }

                    Application.UseWaitCursor = false;

                    // Returning here skips the reset below, so after a successful save the button
                    // stays disabled.
                    return;
                }
            }

            // Reached when the code dialog closes with any result other than OK, which restores
            // the form so the user can try again.
            Application.UseWaitCursor = false;
            btnSave.Enabled = true;
        }
    }
}
