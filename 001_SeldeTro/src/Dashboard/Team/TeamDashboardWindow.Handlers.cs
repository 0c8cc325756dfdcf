using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace SeldeTro.Dashboard.Team
{
    using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

    // Header, table, export, mail and auto-mail handlers that the window's layout wires.
    public partial class TeamDashboardWindow : Window
    {
        /// <summary>Attendance columns offered for export, in their default order (keys of AttendanceRow.Cell).</summary>
        private static readonly string[] ExportColumnKeys =
        {
            "Date", "Day", "UserName", "UserEmail", "Login", "Logout", "TotalHrs", "ActiveHrs", "IdleHrs", "Multimedia",
            "ProductiveHrs", "UnproductiveHrs", "NeutralHrs", "RulesBroken", "DailyHrsMet", "MultimediaPct",
            "ProductivePct", "UnproductivePct", "Status", "Overtime",
        };

        private void LoadExportColumns()
        {
            _exportCols.Clear();
            foreach (var key in ExportColumnKeys)
                _exportCols.Add(new ColumnPick { Key = key, Label = key });
        }

        private static string[] SplitRecipients(string text) =>
            (text ?? "").Split(new[] { ';', ',', ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim()).Where(s => s.Contains("@")).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();

        // ---- table filters ---------------------------------------------------
        private bool AttendanceFilter(object o)
        {
            if (o is not AttendanceRow r) return true;
            if (r.IsHidden && !_showHidden) return false;
            if (_onlyUnmet && !r.HoursNotMet) return false;
            var q = TableSearchBox?.Text?.Trim();
            return string.IsNullOrEmpty(q)
                || (r.UserName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0
                || (r.UserEmail ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void OnTableSearchChanged(object sender, TextChangedEventArgs e) => _attendanceView?.Refresh();

        private void OnOnlyUnmetChanged(object sender, RoutedEventArgs e)
        {
            _onlyUnmet = OnlyUnmetCheck.IsChecked == true;
            _attendanceView?.Refresh();
        }

        private void OnShowHiddenChanged(object sender, RoutedEventArgs e)
        {
            _showHidden = ShowHiddenCheck.IsChecked == true;
            _attendanceView?.Refresh();
        }

        private void OnRowHideToggle(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkContentElement)?.DataContext is not AttendanceRow row) return;
            row.IsHidden = !row.IsHidden;
            _attendanceView?.Refresh();
        }

        private void OnIncludeAllUsersChanged(object sender, RoutedEventArgs e)
        {
            if (_ready) _ = LoadAsync();
        }

        /// <summary>Cumulative (whole range) or day-by-day attendance.</summary>
        private void OnModeChanged(object sender, SelectionChangedEventArgs e)
        {
            _cumulative = ModeCombo.SelectedIndex != 1;
            if (_ready) Recompute();
        }

        // ---- export columns popup --------------------------------------------
        private void OnColumnsClicked(object sender, RoutedEventArgs e) => ColumnsPopup.IsOpen = true;

        private void OnColumnUp(object sender, RoutedEventArgs e) => MoveColumn(-1);

        private void OnColumnDown(object sender, RoutedEventArgs e) => MoveColumn(+1);

        private void MoveColumn(int delta)
        {
            int i = ColumnsList.SelectedIndex, j = i + delta;
            if (i < 0 || j < 0 || j >= _exportCols.Count) return;
            _exportCols.Move(i, j);
            ColumnsList.SelectedIndex = j;
        }

        private void OnColumnsReset(object sender, RoutedEventArgs e) => LoadExportColumns();

        /// <summary>Shows the attendance grid's columns in the picked set.</summary>
        private void OnColumnsPopupClosed(object sender, EventArgs e)
        {
            var on = new HashSet<string>(_exportCols.Where(c => c.IsChecked).Select(c => c.Key), StringComparer.Ordinal);
            foreach (var col in AttendanceGrid.Columns)
                if (!string.IsNullOrEmpty(col.SortMemberPath) && ExportColumnKeys.Contains(col.SortMemberPath))
                    col.Visibility = on.Contains(col.SortMemberPath) ? Visibility.Visible : Visibility.Collapsed;
        }

        private List<ColumnPick> PickedColumns()
        {
            var picked = _exportCols.Where(c => c.IsChecked).ToList();
            return picked.Count > 0 ? picked : _exportCols.ToList();
        }

        // ---- export ----------------------------------------------------------
        private string ReportHtml() => TeamReportHtml.BuildHtml(_lastResult, DateTime.Now.ToString("dd MMM yyyy HH:mm"));

        private async void OnExportPdfClicked(object sender, RoutedEventArgs e)
        {
            if (_lastResult == null) { StatusText.Text = "Nothing to export yet."; return; }
            var dlg = new SaveFileDialog { Filter = "PDF document (*.pdf)|*.pdf", FileName = "Team_Report_" + _lastFrom + "_" + _lastTo + ".pdf" };
            if (dlg.ShowDialog(this) != true) return;
            var html = ReportHtml();
            StatusText.Text = "Creating PDF…";
            var path = await System.Threading.Tasks.Task.Run(() => TeamReportExporter.ToPdf(html, dlg.FileName, null));
            StatusText.Text = string.IsNullOrEmpty(path) ? "Couldn't create the PDF. " + TeamReportExporter.LastError : "PDF saved to " + path;
        }

        /// <summary>Attendance rows with the picked columns as a CSV file that Excel opens.</summary>
        private void OnExportExcelClicked(object sender, RoutedEventArgs e)
        {
            if (_attendanceRows == null || _attendanceRows.Count == 0) { StatusText.Text = "Nothing to export yet."; return; }
            var dlg = new SaveFileDialog { Filter = "Excel (CSV) (*.csv)|*.csv", FileName = "Team_Attendance_" + _lastFrom + "_" + _lastTo + ".csv" };
            if (dlg.ShowDialog(this) != true) return;
            var cols = PickedColumns();
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", cols.Select(c => Csv(c.Label))));
            foreach (var row in _attendanceRows.Where(r => AttendanceFilter(r)))
                sb.AppendLine(string.Join(",", cols.Select(c => Csv(row.Cell(c.Key)))));
            File.WriteAllText(dlg.FileName, sb.ToString(), new UTF8Encoding(true));
            StatusText.Text = "Excel file saved to " + dlg.FileName;
        }

        private static string Csv(string v) => "\"" + (v ?? "").Replace("\"", "\"\"") + "\"";

        // ---- mail ------------------------------------------------------------
        private void OnEmailClicked(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(EmailRecipientsBox.Text)) EmailRecipientsBox.Text = TeamReportSettings.Recipients;
            EmailPopupStatus.Text = "";
            EmailPopup.IsOpen = true;
        }

        private async void OnEmailSendClicked(object sender, RoutedEventArgs e)
        {
            if (_lastResult == null) { EmailPopupStatus.Text = "Nothing to send yet."; return; }
            var recips = SplitRecipients(EmailRecipientsBox.Text);
            if (recips.Length == 0) { EmailPopupStatus.Text = "Enter at least one address."; return; }
            EmailPopupStatus.Text = "Sending…";
            var html = ReportHtml();
            var r = await System.Threading.Tasks.Task.Run(() => TeamReportExporter.EmailReport("Team Activity Report — " + PeriodLabel(), html, recips));
            EmailPopupStatus.Text = r.Item2;
        }

        private void OnAutoEmailClicked(object sender, RoutedEventArgs e)
        {
            AutoEnableCheck.IsChecked = TeamReportSettings.Enabled;
            AutoDailyCheck.IsChecked = TeamReportSettings.DailyDigestEnabled;
            AutoCadenceCombo.SelectedIndex = TeamReportSettings.Monthly ? 1 : 0;
            AutoRecipientsBox.Text = TeamReportSettings.Recipients;
            AutoEmailStatus.Text = "";
            AutoEmailPopup.IsOpen = true;
        }

        private void OnAutoSaveClicked(object sender, RoutedEventArgs e)
        {
            var recips = SplitRecipients(AutoRecipientsBox.Text);
            TeamReportSettings.Recipients = string.Join(";", recips);
            TeamReportSettings.Enabled = AutoEnableCheck.IsChecked == true;
            TeamReportSettings.DailyDigestEnabled = AutoDailyCheck.IsChecked == true;
            TeamReportSettings.Monthly = AutoCadenceCombo.SelectedIndex == 1;
            AutoEmailStatus.Text = recips.Length == 0 && (TeamReportSettings.Enabled || TeamReportSettings.DailyDigestEnabled)
                ? "Saved — add a recipient, or nothing is sent."
                : "Saved.";
        }

        private void OnAutoSendNowClicked(object sender, RoutedEventArgs e) => OnRunNowClicked(sender, e);

        // ---- users tab -------------------------------------------------------
        private async void OnWipeUserData(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_selSyncId)) { StatusText.Text = "Pick a person first."; return; }
            var parts = (_selMachineLabel ?? "").Split(new[] { '·' }, 2);
            await WipeUserOnMachineAsync(_selSyncId, _selMachineId, parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : "");
            await EnsureUsersDataAsync(force: true);
        }
    }
}
