/*
 * Runs a filter dialog for the timeline: the user picks applications, websites or both, a
 * categorized or individual view, processes, a time window and chart display flags. Result is
 * seeded in the constructor from the given range, with the same default flags as
 * TimelineChartSnapshot.FromData. Reset and ApplySelection then update it. The constructor must
 * run InitializeComponent first, then create the hidden chart host before laying it out, and only
 * then fill the range pickers and wire events. Export applies the current selection, gets a
 * snapshot from Result or the preview controller, and writes it as a PNG file.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        private readonly DateTime _initialStart;
        private readonly DateTime _initialEnd;
        /// <summary>
        /// Compared case-insensitively, so names that differ only in case count as one process.
        /// </summary>
        private readonly HashSet<string> _initialSelectedProcesses;
        /// <summary>
        /// Created hidden; its bounds always follow the form's client size.
        /// </summary>
        private readonly Panel _chartHost;

        public TimelineFilterResult Result { get; private set; }

        public frmTimelineDetail(DateTime start, DateTime end, IEnumerable<string>? initialProcesses = null)
        {
            InitializeComponent();
            _initialStart = start;
            _initialEnd = end;
            _initialSelectedProcesses = new HashSet<string>(initialProcesses ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);

            Result = new TimelineFilterResult
            {
                StartLocal = start,
                EndLocal = end,
                ShowLegend = false,
                ShowDataLabels = true,
                ShowGrid = false,
                StackedView = false,
                ShowDomainOnly = false
            };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            InitializePaletteControls();

            // IntegralHeight off keeps the list at its designer height instead of shrinking it to
            // a whole number of rows.
            clbProcesses.Sorted = true;
            clbProcesses.MultiColumn = true;
            clbProcesses.IntegralHeight = false;
            clbProcesses.CheckOnClick = true;
            // Brings the list to the front so it is drawn above any control it overlaps.
            clbProcesses.BringToFront();

            _chartHost = CreateChartHost();
            Controls.Add(_chartHost);

            LayoutChartHost();
            InitializeRangeControls();
            WireEvents();
        }

        private void InitializePaletteControls()
        {
        }

        /// <summary>
        /// Fills the client area with 20 px left, right and top margins and a 24 px bottom margin.
        /// For the designer's 664×372 client size this gives (20, 20, 624, 328). The minimum size
        /// is 240×220.
        /// </summary>
        private void LayoutChartHost()
        {
            int margin = 20;
            int top = 20;
            int width = ClientSize.Width - (margin * 2);
            int height = ClientSize.Height - top - 24;
            _chartHost.SetBounds(margin, top, Math.Max(240, width), Math.Max(220, height));
        }

        private Panel CreateChartHost()
        {
            var panel = new Panel
            {
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = Color.White,
                Visible = false
            };
            // The handler reapplies bounds derived from the form's client size, not the panel's
            // own size, so any other size set on the panel is overwritten.
            panel.Resize += (_, _) => LayoutChartHost();
            return panel;
        }

        private void InitializeRangeControls()
        {
            // The date pickers get the date part, passed through ClampUi with each picker's
            // MinDate and MaxDate. The time pickers get only the time of day, placed on today's
            // date.
            dtpStartDate.Value = _initialStart.Date.ClampUi(dtpStartDate.MinDate, dtpStartDate.MaxDate);
            dtpStartTime.Value = DateTime.Today.Add(_initialStart.TimeOfDay);

            dtpEndDate.Value = _initialEnd.Date.ClampUi(dtpEndDate.MinDate, dtpEndDate.MaxDate);
            dtpEndTime.Value = DateTime.Today.Add(_initialEnd.TimeOfDay);
        }

        private void WireEvents()
        {
            txtSearch.TextChanged += (_, _) => FilterList();
            // btnApply also carries DialogResult.OK, so the dialog closes after ApplySelection
            // runs.
            btnApply.Click += (_, _) => ApplySelection();
            btnClose.Click += (_, _) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };

            FormClosing += (_, e) =>
            {
                // Only closes that are not OK are handled here. Cancel, the X button or Escape
                // always closes the dialog, whatever the selection. Apply, which returns OK,
                // skips this branch.
                if (DialogResult == DialogResult.Cancel ||
                    DialogResult == DialogResult.None ||
                    DialogResult == DialogResult.Abort)
                {
                    // A cancelled selection is discarded, so it is not validated.
                    e.Cancel = false;
                }
            };
        }

        /// <summary>
        /// All five radio buttons share this handler. Switching a choice raises CheckedChanged on
        /// both the button being cleared and the one being set, so the list refreshes twice.
        /// </summary>
        private void Radio_CheckedChanged(object? sender, EventArgs e)
        {
            RefreshProcessList();
        }

        private void btnManageCategories_Click(object? sender, EventArgs e)
        {
            using var frm = new frmManageCategories();
            // Only an OK result reloads categories. They are loaded before seeding and refreshing,
            // so both see the updated categories.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                CategoryLoader.Instance.EnsureLoaded();
                SeedDefaultProcessCategoryMembershipsIfEmpty();
                RefreshProcessList();
                PreviewController.Current.Invalidate();
            }
        }

        private void btnSelectAll_Click(object? sender, EventArgs e)
        {
            SetAllItemsChecked(true);
        }

        private void btnDeselectAll_Click(object? sender, EventArgs e)
        {
            SetAllItemsChecked(false);
        }

        private void btnInvertSelection_Click(object? sender, EventArgs e)
        {
            for (int i = 0; i < clbProcesses.Items.Count; i++)
            {
                clbProcesses.SetItemChecked(i, !clbProcesses.GetItemChecked(i));
            }
        }

        private void btnReset_Click(object? sender, EventArgs e)
        {
            // Start is the top of the current hour and end is now: at 14:37 the window becomes
            // 14:00 to 14:37 today.
            Result.StartLocal = DateTime.Now.Date.AddHours(DateTime.Now.Hour);
            Result.EndLocal = DateTime.Now;

            dtpStartDate.Value = Result.StartLocal.Value.Date.ClampUi(dtpStartDate.MinDate, dtpStartDate.MaxDate);
            dtpStartTime.Value = DateTime.Today.Add(Result.StartLocal.Value.TimeOfDay);

            dtpEndDate.Value = Result.EndLocal.Value.Date.ClampUi(dtpEndDate.MinDate, dtpEndDate.MaxDate);
            dtpEndTime.Value = DateTime.Today.Add(Result.EndLocal.Value.TimeOfDay);

            Result.ShowLegend = false;
            Result.ShowDataLabels = true;
            Result.ShowGrid = false;
            Result.StackedView = false;
            Result.ShowDomainOnly = false;

            chkShowLegend.Checked = false;
            chkShowDataLabels.Checked = true;
            chkShowGrid.Checked = false;
            chkStackedView.Checked = false;
            chkShowDomainOnly.Checked = false;
            // Checking these buttons can itself raise CheckedChanged and refresh the list; the
            // explicit refresh below covers the case where they were already checked.
            rbApplications.Checked = true;
            rbViewCategorized.Checked = true;

            RefreshProcessList();
            // The selection is cleared after the refresh so the rebuilt list starts with nothing
            // checked.
            ClearSelection();
            lblStatus.Text = "Filters reset.";
        }

        /// <summary>
        /// As an async void handler it catches every exception itself. The finally block re-enables
        /// the button even when the save dialog is cancelled.
        /// </summary>
        private async void btnExport_Click(object? sender, EventArgs e)
        {
            try
            {
                btnExport.Enabled = false;

                using var sfd = new SaveFileDialog
                {
                    Filter = "PNG Image (*.png)|*.png",   // the chart renders as PNG only
                    FileName = $"timeline_{DateTime.Now:yyyyMMdd}"
                };
                if (sfd.ShowDialog() != DialogResult.OK)
                    return;

                // Applied first so that Result, and the filters built from it, match the current
                // controls.
                ApplySelection();

                var filters = new TelemetryHistoryController.ActiveSessionTimelineFilters
                {
                    SelectedProcesses = Result.SelectedProcesses,
                    DomainsOnly = Result.ShowDomainOnly,
                    NewWindowStartLocal = Result.StartLocal,
                    NewWindowEndLocal = Result.EndLocal,
                    SkipDiskPersistence = true
                };

                // A snapshot delegate on Result takes precedence over fetching a fresh timeline
                // from the preview controller.
                var export = Result.ExportSnapshot is not null
                    ? Result.ExportSnapshot()
                    : await PreviewController.Current.GetTimelineWithFragmentMapAsync(filters, Result.Palette);

                if (!export.HasData || export.Snapshot is null)
                {
                    MessageBox.Show("No timeline data to export.", "Export Timeline",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The export result and its inner snapshot are checked separately, and either
                // being empty gives the same message.
                if (!export.Snapshot.HasData)
                {
                    MessageBox.Show("No timeline data to export.", "Export Timeline",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The returned value is discarded; the status line reports success.
                _ = TimelineProcessChartControl.RenderAsPngFile(export.Snapshot, sfd.FileName);
                lblStatus.Text = $"Exported: {System.IO.Path.GetFileName(sfd.FileName)}";
            }
            catch (Exception ex)
            {
                // A failure is logged, shown in a message box and also left in the status line.
                XLogger.Error(ex, "frmTimelineDetail export failed");
                MessageBox.Show($"Export failed: {ex.Message}", "Export Timeline",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                lblStatus.Text = $"Export failed: {ex.Message}";
            }
            finally
            {
                btnExport.Enabled = true;
            }
        }
    }
}
