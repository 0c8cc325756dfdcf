/*
 * Drives two steps of the splash-screen wizard. Step one stores a PIN and email on a user, and
 * step two signs up a new user after OTP verification. Both paths write the User through the
 * shared static database context under its lock, save it, clear the change tracker, and then
 * switch which step panel is visible. SaveUser stops silently at the first failing check: required
 * fields, email format, the modal OTP dialog, then PIN match. Step one disables btnSave when the
 * alert box is checked, and SaveUser re-enables it on every exit.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmSplashScreen : Form
    {
        #region PrivateMethods

        #region NextPanelEvents
        private async void nextbtnStep1_Click(object sender, EventArgs e)
        {
            User objModelUserData = null;
            try
            {
                string strEmail = txtbxEmail.Text;

                // An invalid email ends the handler with no message, and the panels stay as they
                // are.
                if (!UtilityCl.IsValidEmail(strEmail))
                    return;

                if (chkbxSendEmailAlert.Checked)
                {
                    // With alerts checked, an existing user whose email matches ignoring case is
                    // reused, so Update changes that record. If no user matches, or the box is
                    // unchecked, a new User is created below.
                    objModelUserData = staticClassApplication.liUsers
                                                .Where(x => string.Equals(x.Email, strEmail, StringComparison.OrdinalIgnoreCase))
                                                .FirstOrDefault();
                    btnSave.Enabled = false;
                }

                objModelUserData = objModelUserData ?? new User();
                objModelUserData.Pin = txtbxPin.Text.Trim();
                objModelUserData.Email = strEmail;

                // The lock serializes use of the shared context. Clearing the tracker afterwards
                // detaches the saved entity, so the next Update starts from an empty tracker.
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(objModelUserData);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                // Because the delay is awaited, the UI stays responsive for the 10 seconds before
                // the panels switch.
                await Task.Delay(10000);

                // Hide/show panels
                step1Complete = true;

                flpStep1.Visible = false;
                flpStep2.Visible = true;
                flpStep3.Visible = false;
                // The form background follows the panel now shown.
                BackColor = flpStep2.BackColor;
            }
            catch (Exception ex)
            {
                // Any failure leaves the form on step one without showing an error.
                return;
            }
        }
        #endregion NextPanelEvents

        #region SignUpCode

        /// <summary>
        /// Validate user input data
        /// </summary>
        /// <returns></returns>
        private bool ValidateInputData()
        {
            bool getResult = false;
            try
            {
                string strEmailUser = txtbxEmailUser.Text.Trim();
                string strNameUser = txtbxNameUser.Text.Trim();

                // Both values were trimmed, so input made only of spaces fails here.
                if (string.IsNullOrWhiteSpace(strEmailUser))
                    return false;

                if (string.IsNullOrWhiteSpace(strNameUser))
                    return false;

                getResult = true;
            }
            catch (Exception ex)
            {
                getResult = false;
            }
            return getResult;
        }

        /// <summary>
        /// Validate the email format
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public bool IsValidEmail(string email)
        {
            bool getResult = false;
            try
            {
                if (string.IsNullOrWhiteSpace(email))
                    return false;

                // MailAddress throws on a malformed string, and the catch below turns that into
                // false.
                MailAddress mailAddress = new MailAddress(email);
                if (mailAddress.Address != email)
                    return false;

                getResult = true;
            }
            catch
            {
                getResult = false;
            }
            return getResult;
        }

        /// <summary>
        /// Validate PIN and Confirm PIN match
        /// </summary>
        /// <returns></returns>
        private bool ValidatePIN()
        {
            bool getResult = false;
            try
            {
                string pin = txtbxPinUser.Text;
                string confirmPin = txtbxConfirmPinUser.Text;

                if (string.IsNullOrWhiteSpace(pin) || string.IsNullOrWhiteSpace(confirmPin))
                    return false;

                // Only pin is trimmed, and case is ignored. "1234 " matches "1234", but "1234"
                // does not match "1234 ".
                if (!string.Equals(pin.Trim(), confirmPin, StringComparison.OrdinalIgnoreCase))
                    return false;

                getResult = true;
            }
            catch (Exception ex)
            {
                getResult = false;
            }
            return getResult;
        }

        /// <summary>
        /// Save user details upto submit GetOTP.
        /// </summary>
        private async void SaveUser()
        {
            User objModelUserData = null;
            try
            {
                // Extract input values
                string strEmail = txtbxEmailUser.Text.Trim();
                string strName = txtbxNameUser.Text.Trim();

                if (!ValidateInputData())
                    return;

                // The email must pass both this form's check and UtilityCl's check.
                if (!IsValidEmail(strEmail) || !UtilityCl.IsValidEmail(strEmail))
                    return;

                // Create and show OTP verification form
                using (frmVerifyEmailOtp otpForm = new frmVerifyEmailOtp(strEmail, ClientGuid, false))
                {
                    // The OTP dialog is modal. Any result other than OK aborts before the PIN is
                    // checked, so calling SaveUser again after a PIN mismatch opens the dialog
                    // again.
                    var result = otpForm.ShowDialog(this);
                    if (result != DialogResult.OK)
                        return;
                }

                if (!ValidatePIN())
                    return;

                // Create a user object
                objModelUserData = new User
                {
                    Name = strName,
                    Pin = txtbxPinUser.Text.Trim(),
                    Email = strEmail,
                    IsKid = true
                };

                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(objModelUserData);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                flpStep2.Visible = false;
                flpStep3.Visible = true;
                // step2Complete and step3Complete are set only after this 20-second wait.
                await Task.Delay(20000);

                step2Complete = true;
                step3Complete = true;
            }
            catch (Exception ex)
            {
                // Failures in the dialog or the save are reported in a message box.
                MessageBox.Show($"Error: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // This finally block runs on every exit, including the early returns.
                btnSave.Enabled = true;
            }
        }
        #endregion SignUpCode
        #endregion PrivateMethods
    }
}
