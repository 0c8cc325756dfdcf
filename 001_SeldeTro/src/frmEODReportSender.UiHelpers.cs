/*
 * Supplies the UI helpers for the end-of-day report sender form: fixed purple colors, switching
 * controls on and off around a send, status label updates from any thread, a productivity
 * percentage, and filling the user combo from the shared user list. SetBusyState stores the busy
 * flag in _isSending and goes through SetUiEnabled, so the send button's color follows its enabled
 * state.
 */
using System.Net.Http.Json;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {


        // ========================================================================
        // 1) HELPER METHODS — UI THEME, COLORS
        // ========================================================================

        /* ---------------- COLORS ---------------- */


        private static Color ColorPurple() => Color.FromArgb(231, 229, 249);
        private static Color ColorPurpleDark() => Color.FromArgb(93, 63, 211);
        private static Color ColorPurpleHover() => Color.FromArgb(84, 57, 190);
        private static Color ColorPurpleDisabled() => Color.FromArgb(180, 200, 200);

        /* ---------------- UI STATE ---------------- */

        private void SetUiEnabled(bool enabled)
        {
            btnSend.Enabled = enabled;
            // The enabled button uses the light purple, and the disabled button uses the separate
            // grey-blue disabled color.
            btnSend.BackColor = enabled ? ColorPurple() : ColorPurpleDisabled();
        }

        private void SetBusyState(bool busy)
        {
            // The form-wide _isSending flag is set before any control changes.
            _isSending = busy;

            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;

            cmbUsers.Enabled = !busy;
            SetUiEnabled(!busy);
        }

        private void UpdateStatus(string msg)
        {
            // Invoke runs the update on the label's UI thread and waits for it when the caller is
            // a background thread.
            if (lblStatus.InvokeRequired)
                lblStatus.Invoke(() => lblStatus.Text = msg);
            else
                lblStatus.Text = msg;
        }

        /* ---------------- RATIO / CALCULATION UTILITIES ---------------- */

        /// <summary>
        /// Converts Work / Break seconds to productivity percent.
        /// If no break → 100%
        /// Else Work / (Work + Break)
        /// </summary>
        private static double CalculateProductivity(long productiveSeconds, long breakSeconds)
        {
            // A zero or negative break gives 100 even when productive time is also zero, which
            // avoids dividing by zero.
            if (breakSeconds <= 0)
                return 100.0;

            // The double cast keeps integer division from truncating the ratio to 0. For example,
            // 3600 work and 1200 break gives 3600/4800 = 0.75, which returns 75.00.
            double ratio = (double)productiveSeconds / (productiveSeconds + breakSeconds);
            return Math.Round(ratio * 100.0, 2);
        }

        /* ---------------- USER LIST ---------------- */

        private async Task LoadUsersForCombo()
        {
            try
            {
                cmbUsers.Items.Clear();

                // Blank names and names equal to "admin" or "demo" after trimming are skipped,
                // ignoring case. The rest are sorted by the untrimmed Name.
                foreach (var u in staticClassApplication.liUsers
                                        .Where(u => !string.IsNullOrWhiteSpace(u.Name) &&
                                                    !string.Equals(u.Name.Trim(), "admin", StringComparison.OrdinalIgnoreCase) &&
                                                    !string.Equals(u.Name.Trim(), "demo", StringComparison.OrdinalIgnoreCase))
                                        .OrderBy(u => u.Name)
                                        .ToList())
                {
                    // Each item wraps the whole user record in Value, so a selection returns the
                    // full user.
                    cmbUsers.Items.Add(new
                    {
                        Text = u.Name,
                        Value = u
                    });
                }
            }
            catch (Exception ex)
            {
                // Clear has already run, so a failure can leave the combo empty or partly filled.
                MessageBox.Show($"Error loading users: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
