/*
 * Reloads the timeline data and exports the loaded records to CSV as two button handlers on the
 * detail form. Apply raises _isLoading and disables its own button while LoadDataAsync runs.
 * Export asks for a file path, then builds and writes the CSV on a thread-pool thread. The columns
 * depend on _isApplicationMode and _isCombinedMode, and header and rows must follow the same
 * rules. Errors from either handler are shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Enums;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.Dashboard.TimelineAnalysis;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        private async void btnApply_Click(object? sender, EventArgs e)
        {
            // The flag and button are reset in finally, so a failed load still clears them and
            // re-enables Apply.
            _isLoading = true;
            btnApply.Enabled = false;
            try
            {
                await LoadDataAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error loading data: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _isLoading = false;
                btnApply.Enabled = true;
            }
        }

        private async void btnExportReport_Click(object? sender, EventArgs e)
        {
            using var dialog = new SaveFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv",
                FileName = _isApplicationMode 
                    ? $"App_Report_{_records.FirstOrDefault()?.ApplicationName ?? "Data"}_{DateTime.Now:yyyyMMdd}.csv" 
                    : $"TimeLog_{DateTime.Now:yyyyMMdd_HHmmss}.csv"
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string path = dialog.FileName;
                try
                {
                    string exportedPath = await Task.Run(() =>
                    {
                        // Fields containing a comma, quote, CR or LF are wrapped in quotes with
                        // inner quotes doubled. For example, a,"b becomes "a,""b". A null value
                        // becomes an empty field.
                        static string Escape(object? value)
                        {
                            string text = value?.ToString() ?? string.Empty;
                            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0
                                ? "\"" + text.Replace("\"", "\"\"") + "\""
                                : text;
                        }

                        string csvHeader = _isApplicationMode 
                            ? "StartedAt,DurationSeconds,WindowTitle,SessionId,SessionDate,Username,MachineName"
                            : "StartedAt,DurationSeconds,WindowTitle,SessionId,SessionDate,Username,MachineName,ApplicationName,ApplicationPath";

                        // EventType is appended last here and at the end of each row, which keeps
                        // the columns aligned.
                        if (_isCombinedMode) csvHeader += ",EventType";
                        
                        var csvLines = new List<string> { csvHeader };
                        foreach (var record in _records)
                        {
                            // StartedAt uses the round-trip "O" format; DurationSeconds and
                            // SessionId are written unescaped.
                            string line = $"{record.StartedAt:O},{record.DurationSeconds},{Escape(record.WindowTitle)},{record.SessionId},{record.SessionDate:yyyy-MM-dd},{Escape(record.Username)},{Escape(record.MachineName)}";
                            
                            if (!_isApplicationMode)
                            {
                                line += $",{Escape(record.ApplicationName)},{Escape(record.ApplicationPath)}";
                            }

                            if (_isCombinedMode) line += $",{Escape(record.EventType)}";
                            csvLines.Add(line);
                        }
                        
                        // Any existing file at the path is overwritten; with no records the file
                        // holds only the header.
                        System.IO.File.WriteAllLines(path, csvLines);
                        return path;
                    });

                    if (!string.IsNullOrEmpty(exportedPath))
                    {
                        // UseShellExecute opens the file in the system's default handler for .csv.
                        Process.Start(new ProcessStartInfo { FileName = exportedPath, UseShellExecute = true });
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Export failed: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
