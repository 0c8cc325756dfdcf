/*
 * Saves a user's app time limits from the editor. It builds one limit per weekday and an "EXTRA"
 * entry, and for users who are not kids it adds a bonus entry for the current period, set to 0.
 * For kid users it warns when any value is above 240 minutes and asks for the admin PIN unless
 * that check is switched off. It then writes the limits on a background thread, reloads the cached
 * limit list and closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class FrmAppLimitEditor : Form
    {
        /// <summary>
        /// Lets callers start the save without awaiting it.
        /// </summary>
        private async void SaveAllDays()
        {
            await OnSaveClicked();
        }

        private async Task OnSaveClicked()
        {
            // When nothing has changed, the method saves nothing and leaves the form open.
            if (!IsDirty())
                return;

            // The button stays disabled while saving, and each cancel path below turns it back on.
            _btnSave.Enabled = false;
            List<AppUserDurationLimit> _limits = new List<AppUserDurationLimit>();
            foreach (var day in _daysInWeek)
            {
                // Each weekday combo box must hold integer text, or int.Parse throws before
                // anything is written.
                _limits.Add(new AppUserDurationLimit
                {
                    AppUserId = _user.AppUserId,
                    DayOfWeek = day,
                    MaxDurationMinutes = int.Parse(_cbDurations[day].Text)
                });
            }

            _limits.Add(new AppUserDurationLimit
            {
                AppUserId = _user.AppUserId,
                DayOfWeek = "EXTRA",
                MaxDurationMinutes = int.Parse(_cbExtra.Text)
            });

            // The bonus key follows the period; for example, period 2 gives "BONUS-2".
            if (!_user.IsKid)
            {
                // ✅ Also save bonus time for current period (1 or 2)
                _limits.Add(new AppUserDurationLimit
                {
                    AppUserId = _user.AppUserId,
                    DayOfWeek = $"BONUS-{_user.Period}",
                    MaxDurationMinutes = 0 // 👈 Always reset to 0 when Admin or Special saves!
                });
            }

            // 👇 Check if trying to save a very high daily limit
            int maxLimit = _limits.Where(x => x.AppUserId == _user.AppUserId).Select(x => x.MaxDurationMinutes).Max();
            // The maximum also counts the EXTRA entry, so weekdays at 120 with extra at 300 give
            // 300 and trigger the warning.
            if (maxLimit > 240)
            {
                if (_user != null)
                {
                    if (_user.IsKid)
                    {
                        var result = MessageBox.Show(
                                "Are you sure you want to set a daily app usage time that exceeds 240 minutes (4 hours)?",
                                "High Daily Limit Warning",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning);

                        if (result != DialogResult.Yes)
                        {
                            _btnSave.Enabled = true;
                            return; // ❌ Cancel saving
                        }
                    }
                }
            }

            // If the PIN dialog is cancelled or the PIN is invalid, the button and the dirty state
            // are restored.
            if (_user != null && _user.IsKid && !_dontAskPwd)
            {
                using var pwdForm = new ValidateAdminPIN();

                if (pwdForm.ShowDialog(this) != DialogResult.OK || !pwdForm.IsValid)
                {
                    _btnSave.Enabled = true;
                    UpdateDirtyState();
                    return;
                }
            }

            // The database writes run off the UI thread, one call per limit in list order.
            await Task.Run(() =>
            {
                foreach (var limit in _limits)
                {
                    SeldeTro.ApiService.AppUserDurationService.InsertOrUpdateLimit(limit);
                }
            });

            // The cache reloads only after every write has finished, so it holds the new limits.
            SeldeTro.Utility.UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
