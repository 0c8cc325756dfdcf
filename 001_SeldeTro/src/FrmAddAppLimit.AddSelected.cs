/*
 * Turns the checked rows of the installed and running app lists into limit records that are saved
 * on a worker thread. It then reloads the cached running-app and duration-limit data and closes
 * the dialog with OK, or with Cancel when nothing was checked. A separate handler rescans
 * installed apps in the background and refreshes the filtered list and its status label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class FrmAddAppLimit : Form
    {
        private async Task AddSelectedAppsAsync()
        {
            int durationIndex = _cmbDuration.SelectedIndex;
            // An out-of-range selection, such as -1 when nothing is chosen, falls back to option
            // index 2.
            if (durationIndex < 0 || durationIndex >= DurationOptions.Length)
                durationIndex = 2;
            var duration = DurationOptions[durationIndex];

            int applyToIndex = _cmbApplyTo.SelectedIndex;
            // Same guard, falling back to index 0.
            if (applyToIndex < 0 || applyToIndex >= ApplyToOptions.Length)
                applyToIndex = 0;
            var weekdays = ResolveWeekdaysFor(applyToIndex);

            // Running-app picks carry their Id; installed picks carry null for it.
            var picks = new List<(string ExeName, string DisplayName, int? RunningAppId)>();
            foreach (ListViewItem item in _lvInstalled.CheckedItems)
            {
                // Rows whose Tag is not the expected type are silently skipped.
                if (item.Tag is InstalledAppInfo info)
                    picks.Add((info.ExeName, info.DisplayName, null));
            }
            foreach (ListViewItem item in _lvRunning.CheckedItems)
            {
                if (item.Tag is NewRunningApp app)
                    picks.Add((app.exename, ToDisplayName(app.exename), app.Id));
            }

            // With no checked rows nothing is saved.
            if (picks.Count == 0)
            {
                this.DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            var skipLimits = duration.Item4;
            // The reloads below start only after saving finishes, so they read the newly stored
            // rows.
            await Task.Run(() => SavePickedLimits(picks, duration, weekdays, skipLimits));
            UtilityCl.LoadListOfRunningAppsFromDb();
            UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        public async void ForceReloadButton_Click(object sender, EventArgs e)
        {
            _btnAdd.Enabled = false;
            try
            {
                _allInstalled = await Task.Run(ScanInstalledApps);
                ApplyInstalledFilter();
                _installedCount = _allInstalled.Count;
                _installScanError = null;
                RefreshInstalledStatusLabel();
            }
            catch
            {
                // On a failed scan the previous list, count and error field stay as they were.
                _btnAdd.Enabled = true;
            }
        }
    }
}
