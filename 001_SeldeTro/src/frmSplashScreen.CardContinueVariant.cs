/*
 * Handles the click that finishes account setup on the splash form. It reads the admin and
 * second-account names and PINs from text boxes and checks them in a fixed order. At the first
 * failure it shows a warning and focuses the relevant field, clearing it as well when the PINs
 * mismatch. On success it updates the first user with IsAdmin == 1 and the lowest-Id user with
 * IsKid, saves both through the shared database context, sets step3Complete and closes the form.
 * The button stays disabled while it runs and is re-enabled on every exit except success.
 */
using System;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace SeldeTro
{
    public partial class frmSplashScreen : System.Windows.Forms.Form
    {
        private async void _btnStep3Continue_Click(object? sender, EventArgs e)
        {
            // Nothing happens if the button field is null, since every exit path below toggles it
            // through that field.
            if (_btnAccountsContinue == null)
                return;

            // The button is disabled up front so clicks during the save and the delay cannot start
            // a second run, and each early return below turns it back on.
            _btnAccountsContinue.Enabled = false;

            // A null text box reads as an empty string, so a missing box counts as blank input and
            // fails the required checks.
            var fullAdminName = _txtAdminName?.Text?.Trim() ?? "";
            var adminPin = _txtAdminPin?.Text?.Trim() ?? "";
            var confirmPin = _txtAdminConfirm?.Text?.Trim() ?? "";
            var subName = _txtSubName?.Text?.Trim() ?? "";
            var subPin = _txtSubPin?.Text?.Trim() ?? "";
            var subConfirm = _txtSubConfirm?.Text?.Trim() ?? "";

            if (string.IsNullOrEmpty(fullAdminName))
            {
                MessageBox.Show("Please enter the Admin's full name.", staticClassApplication.AppCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (_txtAdminName != null)
                    _txtAdminName.Focus();
                _btnAccountsContinue.Enabled = true;
                return;
            }
            if (string.IsNullOrEmpty(adminPin))
            {
                MessageBox.Show("Please enter the Admin PIN.", staticClassApplication.AppCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (_txtAdminPin != null)
                    _txtAdminPin.Focus();
                _btnAccountsContinue.Enabled = true;
                return;
            }
            // The empty test runs first, so a blank PIN gets the "please enter" message rather
            // than the format message.
            if (!IsValid4DigitPin(adminPin))
            {
                MessageBox.Show("Admin PIN must be 4 digits.", staticClassApplication.AppCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (_txtAdminPin != null)
                    _txtAdminPin.Focus();
                _btnAccountsContinue.Enabled = true;
                return;
            }
            // Both values are trimmed, so " 1234" matches "1234". On a mismatch both boxes are
            // cleared so the pair is typed again.
            if (adminPin != confirmPin)
            {
                MessageBox.Show("Admin PIN and confirmation do not match.", staticClassApplication.AppCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (_txtAdminPin != null)
                    _txtAdminPin.Clear();
                if (_txtAdminConfirm != null)
                    _txtAdminConfirm.Clear();
                if (_txtAdminPin != null)
                    _txtAdminPin.Focus();
                _btnAccountsContinue.Enabled = true;
                return;
            }
            // The second account's checks run only when a name is given. A blank name skips them,
            // whatever its PIN boxes hold.
            if (!string.IsNullOrEmpty(subName))
            {
                if (string.IsNullOrEmpty(subPin))
                {
                    MessageBox.Show("Please enter the Sub admin PIN.", staticClassApplication.AppCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (_txtSubPin != null)
                        _txtSubPin.Focus();
                    _btnAccountsContinue.Enabled = true;
                    return;
                }
                if (!IsValid4DigitPin(subPin))
                {
                    MessageBox.Show("Sub admin PIN must be 4 digits.", staticClassApplication.AppCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (_txtSubPin != null)
                        _txtSubPin.Focus();
                    _btnAccountsContinue.Enabled = true;
                    return;
                }
                if (subPin != subConfirm)
                {
                    MessageBox.Show("Sub admin PIN and confirmation do not match.", staticClassApplication.AppCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (_txtSubPin != null)
                        _txtSubPin.Clear();
                    if (_txtSubConfirm != null)
                        _txtSubConfirm.Clear();
                    if (_txtSubPin != null)
                        _txtSubPin.Focus();
                    _btnAccountsContinue.Enabled = true;
                    return;
                }
                // For example, admin 1234 and second account 1234 stops here, and only the second
                // account's boxes are cleared, which keeps the admin PIN.
                if (adminPin == subPin)
                {
                    MessageBox.Show("Admin PIN and Sub admin PIN must be different.", staticClassApplication.AppCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (_txtSubPin != null)
                        _txtSubPin.Clear();
                    if (_txtSubConfirm != null)
                        _txtSubConfirm.Clear();
                    if (_txtSubPin != null)
                        _txtSubPin.Focus();
                    _btnAccountsContinue.Enabled = true;
                    return;
                }
            }

            try
            {
                // Both accounts come from the in-memory list liUsers and must already exist,
                // because this step only updates them and never creates any.
                var adminUser = staticClassApplication.liUsers.FirstOrDefault(u => u.IsAdmin == 1);
                var subUser = staticClassApplication.liUsers
                    .Where(u => u.IsKid)
                    .OrderBy(u => u.Id)
                    .FirstOrDefault();
                // Both accounts are required even when no second name was entered, since both are
                // passed to Update below.
                if (adminUser == null || subUser == null)
                {
                    MessageBox.Show("Could not find admin or sub admin account. Please contact support.",
                        staticClassApplication.AppCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _btnAccountsContinue.Enabled = true;
                    return;
                }

                var adminLabel = string.IsNullOrWhiteSpace(fullAdminName) ? "Admin" : fullAdminName;
                adminUser.Name = adminLabel;
                adminUser.Pin = adminPin;
                // The second account takes the entered values only when a name was given, as only
                // then were its PINs checked.
                if (!string.IsNullOrEmpty(subName))
                {
                    subUser.Name = subName;
                    subUser.Pin = subPin;
                }
                // Locking the shared context keeps this use from running alongside other code that
                // locks the same object. ChangeTracker.Clear after saving detaches both entities,
                // so later Update calls on this context do not clash with instances still tracked.
                lock (staticClassApplication.ucCustomDbContextObj)
                {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(adminUser);
                    staticClassApplication.ucCustomDbContextObj.Users.Update(subUser);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                // The form stays open briefly before closing, with the button still disabled.
                // step3Complete is set before Close so the finally block leaves the button off and
                // code reading the flag after closing sees success.
                await Task.Delay(800);
                step3Complete = true;
                Close();
            }
            catch (Exception ex)
            {
                // Clearing tracking after a failure drops the pending changes, so a later
                // SaveChanges on the shared context does not write them. The objects in liUsers
                // still hold the new Name and Pin values.
                lock (staticClassApplication.ucCustomDbContextObj)
                {
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }
                MessageBox.Show("Error saving accounts: " + ex.Message, staticClassApplication.AppCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This re-enables the button after a caught error, which the catch block does not
                // do, and it skips that step after a successful save.
                if (!step3Complete && _btnAccountsContinue != null)
                    _btnAccountsContinue.Enabled = true;
            }
        }
    }
}
