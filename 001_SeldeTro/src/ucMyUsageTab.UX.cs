/*
 * Updates the profile and monitoring parts of the tab. ApplyProfilePageLoaded fills the status,
 * email and kid-link labels, tags their card panels and then refreshes through
 * OnContentTabChanged; the tab buttons switch TabControl1 pages. CreateReadOnlyCheckbox and
 * EnforceUXForBackupOrAdditionalMonitoring add and remove disabled checkboxes in AppsMonitored,
 * matched by a name built from the app name. The label updater either writes directly or re-enters
 * itself on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        private void ApplyProfilePageLoaded(UserSettings us, string status)
        {
            // Label: Status lblProfileConnectionStatus
            lblProfileConnectionStatus.Text = status;
            
            // Card state for the Connected indicator card
            var cardConnected = ((Panel)lblProfileConnectionStatus.Parent);
            // The tags are set on the parents of the status and kid-link labels, so both labels
            // must sit directly inside Panels or the casts throw.
            cardConnected.Tag = "InProfilePage_Connection";

            // Label: Email lblUtEmailAddress
            lblUtEmailAddress.Text = _user.Email;

            // Label: Kid links card
            
            var cardKidLinks = ((Panel)lblProfileKidLinksCount.Parent);
            cardKidLinks.Tag = "InProfilePage_KidLinks";
            lblProfileKidLinksCount.Text = us.KaizenTamagotchiId;


            // Refresh content area based on current tab
            OnContentTabChanged();
        }

        private void BtnCheckViolations_Click(object sender, EventArgs e)
        {
            TabControl1.SelectedIndex = 1;
            OnContentTabChanged();
            btnTabUsageRefresh.Visible = false;
        }

        private void btnProfilePage_Click(object sender, EventArgs e)
        {
            i = 0;
            TabControl1.SelectedIndex = 0;
            btnTabUsageRefresh.Visible = false;
            StartOrResumeExistingInstance(_user.UserName);
        }
        
        

        /// <summary>
        /// The text is the name the registry gives for the app's id when its name maps to a
        /// non-zero id, otherwise the name as passed. The checkbox ends disabled and is placed two
        /// rows below the row the layout helper returns, never above row 0.
        /// </summary>
        private void CreateReadOnlyCheckbox(string appName, string tooltip)
        {
            int col, row;

            // Get next available position
            (col, row) = AddHelpers.CreateGridLayoutManager(appName, AppsMonitored, perRow: 2);

            // Strong type as CheckBoxAdv
            var cb = new CheckBoxAdv
            {
                Text = AppRegistry.GetApplicationById(appName) == 0
                    ? appName
                    : AppRegistry.GetApplicationById(AppRegistry.GetApplicationById(appName)),
                Dock = DockStyle.Fill,
                Margin = new Padding(6, 8, 6, 8),
                ForeColor = Color.White,
                AutoSize = false,
                Size = new Size(300, 40),
                Cursor = Cursors.No,
                Font = new Font("Segoe UI", 10, FontStyle.Regular),
                Name = $"chkDisplay_{appName.Replace(".", "_")}",
                Enabled = true
            };

            // Create tooltip if provided
            if (!string.IsNullOrWhiteSpace(tooltip))
            {
                // A new ToolTip is created for each checkbox, and only when the tooltip text is
                // not blank.
                var chkToolTip = new ToolTip();
                chkToolTip.SetToolTip(cb, tooltip);
                SimpleLogger.Log($"[TOOLTIP] Added tooltip '{tooltip}' to {appName}");
            }
            
            // Add to table layout at calculated position
            cb.Enabled = false;
            AppsMonitored.Controls.Add(cb, col, (row + 2) < 0 ? 0 : (row + 2));
        }

        private void EnforceUXForBackupOrAdditionalMonitoring(string appName, bool isenabled)
        {
            SimpleLogger.Log(
                $"[APP-AUTODISCOVERY] DEBUG: addAdditional triggered for '{appName}' with enabled={isenabled}");


            // Removal finds the checkbox by the same chkDisplay_ name, with dots turned into
            // underscores, that CreateReadOnlyCheckbox gave it, so "a.b" is looked up as
            // chkDisplay_a_b.
            if (isenabled)
            {
                // Add as separate read-only checkbox
                CreateReadOnlyCheckbox(appName, "Additional monitoring (Backup)");
                SimpleLogger.Log($"[APP-AUTODISCOVERY] Created separate read-only checkbox for '{appName}' - added");
            }
            else
            {
                // REMOVE from TableLayoutPanel
                AppsMonitored.Controls.Remove(FindCheckboxByName($"chkDisplay_{appName.Replace(".", "_")}"));
            }
        }

        private void UpdateChartTitle(string selectedText)
        {
            // Get the parent card panel first
            var usageCard = ((Panel)chartBreakdown.Parent);

            // If we know what they picked, update to single selection
            if (!string.IsNullOrEmpty(selectedText))
            {
                // The card's first Label is taken as its title and its first Panel as the click
                // area; First throws if the card has neither.
                usageCard.Controls.OfType<Label>().First()
                    .Text = $"{selectedText} Usage";

                // The Click handler is attached once, so each click runs
                // BtnCheckActivity_Click a single time.
                var clickArea = usageCard.Controls.OfType<Panel>().First();
                clickArea.Click -= BtnCheckActivity_Click;
                clickArea.Click += BtnCheckActivity_Click;
            }
            else
            {
                // If multiple or none selected, make it generic
                usageCard.Controls.OfType<Label>().First()
                    .Text = "Selected Usage";
            }
        }

        private void UpdateProfileValidationLabel(string message, bool warning = false)
        {
            // Called from another thread, the method re-runs itself through SafeInvoke and then
            // takes the direct branch; exceptions from that call are logged, not thrown.
            if (InvokeRequired)
                try
                {
                    SimpleLogger.Log("[DEBUG] InvokeRequired = true, invoking on UI thread");
                    this.SafeInvoke(d => { d.UpdateProfileValidationLabel(message, warning); });
                }
                catch (Exception ex)
                {
                    SimpleLogger.LogError(ex);
                }
            else
            {
                SimpleLogger.Log("[DEBUG] InvokeRequired = false, updating directly");
                lblProfileValidation.Text = message;
                var warningRed = Color.FromArgb(220, 38, 38); // WarningRed from GetSessionColorTheme

                // Warning messages get the red background and others the dark default, each time
                // the text changes.
                lblProfileValidation.BackColor = warning
                    ? warningRed
                    : Color.FromArgb(40, 40, 50);
            }
        }
    }
}
