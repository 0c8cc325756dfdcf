/*
 * Drives the timeline detail form's report toolbar and the popup windows it opens. The toolbar and
 * filter buttons build a new context menu on each click. Each menu entry sets a button caption,
 * sets the filterType mode or calls another handler, such as a report button. Each report handler
 * creates a ReportGenerationService bound to this form and derives an inclusive day range from the
 * two date pickers. It then passes the resulting DataTable or chart data to one of the dialog
 * builders, which open windows owned by this form. The click handlers catch their own exceptions,
 * so a failed report is logged and shown in the status line rather than ending the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.TimelineAnalysis;
using SeldeTro.Utility;
using NLog;

namespace SeldeTro
{
    /// <summary>
    /// Timeline Detail Form cho quản lý Timeline và User
    /// </summary>
    public partial class frmTimelineDetail : Form
    {
        #region Private Variables

        /// <summary>
        /// Current filter type (All, User, Department)
        /// </summary>
        private enum FilterType { All, User, Department }
        #endregion

        #region Event Handler Methods for Toolbar Controls
        /// <summary>
        /// Handle report type button click
        /// </summary>
        private void btnReportType_Click(object sender, EventArgs e)
        {
            // All four entries only set the caption and then call UpdateStatistics. In the code
            // shown, the caption is the only place the chosen report type is recorded.
            try
            {
                // Create a context menu for report types
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add("Summary Report", null, (s, args) =>
                {
                    // The caption is written before UpdateStatistics runs, so anything that reads
                    // btnReportType.Text during the refresh already sees the new choice.
                    btnReportType.Text = "Summary Report";
                    UpdateStatistics();
                });
                menu.Items.Add("Detailed Report", null, (s, args) =>
                {
                    btnReportType.Text = "Detailed Report";
                    UpdateStatistics();
                });
                menu.Items.Add("Chart Analysis", null, (s, args) =>
                {
                    btnReportType.Text = "Chart Analysis";
                    UpdateStatistics();
                });
                menu.Items.Add("Productivity Report", null, (s, args) =>
                {
                    btnReportType.Text = "Productivity Report";
                    UpdateStatistics();
                });

                // The point (0, Height) is relative to the button, so the menu opens flush under
                // its lower-left corner. For a button 30 pixels tall, it appears 30 pixels below
                // the button's top.
                menu.Show(btnReportType, new Point(0, btnReportType.Height));
            }
            catch (Exception ex)
            {
                // Only building and showing the menu are covered here. An entry's lambda runs
                // later, when the item is clicked, outside this try block.
                logger.Error(ex, "Error showing report type menu");
            }
        }

        #endregion

        #region Enhanced UI Methods

        /// <summary>
        /// Gives visible feedback by rebuilding the filter combo and briefly nudging every grid
        /// column, with short sleeps between steps. It runs synchronously on the calling thread, so
        /// the form is held for the whole sequence.
        /// </summary>
        private void ShowThemedRefreshEffect(string message = "Cập nhật dữ liệu...")
        {
            try
            {
                // The busy flag is raised first and cleared in the finally block, so it is reset
                // whether the effect completes or throws.
                SetReportsBusy(true);

                // The null-conditional checks skip this step when the combo is missing or empty.
                // It is also skipped when nothing is selected, since there would be no selection
                // to restore.
                if (cmbFilter?.Items?.Count > 0 && cmbFilter.SelectedIndex >= 0)
                {
                    // The selection is captured before Clear because clearing the items resets the
                    // selection to none.
                    var current = cmbFilter.SelectedItem;
                    var items = cmbFilter.Items.Cast<object>()
                        .ToList();
                    cmbFilter.Items.Clear();

                    // Items are re-added one by one with a 50 ms pause each, so a list of 8
                    // entries adds about 400 ms.
                    foreach (var item in items)
                    {
                        cmbFilter.Items.Add(item);
                        Thread.Sleep(50);
                    }

                    // The saved object is looked up with IndexOf, which compares by Equals, over
                    // the re-added list. The same objects were put back, so the original position
                    // is found again. A -1 result leaves the combo unselected.
                    var index = cmbFilter.Items.Cast<object>().ToList().IndexOf(current);
                    if (index >= 0)
                        cmbFilter.SelectedIndex = index;
                }

                // Grids that are null or have no columns fail the check below and are passed over.
                var grids = new[] { dgvRawRecords, dgvSummary, dgvTopItems, dgvTimeSlotDetail, dgvUserSummary };
                foreach (var grid in grids)
                {
                    if (grid?.Columns?.Count > 0)
                    {
                        foreach (DataGridViewColumn col in grid.Columns)
                        {
                            // Each column is narrowed by 5 pixels, but never below 10, and then
                            // set back to its saved width. A 12-pixel column goes to 10 and back
                            // to 12.
                            var width = col.Width;
                            col.Width = Math.Max(10, width - 5);
                            // Each column costs 30 ms plus 50 ms. A grid with 6 columns adds about
                            // 480 ms, and this is summed over all five grids.
                            Thread.Sleep(30);
                            col.Width = width;
                            Thread.Sleep(50);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // On failure the statistics are refreshed instead, so the view is still updated
                // even if the effect stops partway.
                logger.Error(ex, "Error in refresh effect");
                UpdateStatistics();
            }
            finally
            {
                SetReportsBusy(false);
            }
        }

        /// <summary>
        /// Waits until the requested milliseconds have passed on the wall clock, polling every 10
        /// ms. It can return up to one poll later than asked. It breaks out after the first sleep
        /// once shouldStop is set. A value of 0 or less returns without sleeping. The calling
        /// thread is blocked the whole time.
        /// </summary>
        private void ModernDelay(int milliseconds)
        {
            var start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < milliseconds)
            {
                Thread.Sleep(10);
                if (shouldStop) break;
            }
        }

        /// <summary>
        /// Marshals the refresh effect onto the form's UI thread with Invoke. Invoke waits for the
        /// delegate to finish, so a background caller is blocked for the full effect. The form's
        /// window handle must already exist for Invoke to succeed.
        /// </summary>
        private void RefreshHandler(string message = "Cập nhật dữ liệu...")
        {
            this.Invoke((MethodInvoker)delegate
            {
                ShowModernRefreshEffect(message);
            });
        }

        #region Event Handler Methods

        /// <summary>
        /// Handle complete performance analysis button click
        /// </summary>
        private void btnFullAnalysis_Click(object sender, EventArgs e)
        {
            // Builds the productivity report for the picked days and shows it in a plain grid
            // window. A fresh service is created on each click, with this form passed to it.
            try
            {
                var reportService = new SeldeTro.BusinessLogic.ReportGenerationService(this);

                // Get current date filter or use bounded historical range
                DateTime? startDate = null,
                          endDate = null;

                // If either picker is null, both bounds stay null and are passed that way.
                // Otherwise the start is midnight of the From day and the end is 23:59:59 of the
                // To day. Picking the same day in both pickers therefore covers that whole day.
                if (dtpFromDate != null && dtpToDate != null)
                {
                    startDate = dtpFromDate.Value.Date;
                    endDate = dtpToDate.Value.Date.AddDays(1).AddSeconds(-1); // End of selected day
                }

                // Mark: Show performance analysis report - Hiển thị báo cáo hiệu suất sử dụng
                ShowGenericReport("Complete Performance Analysis - Phân tích hiệu suất toàn diện",
                    reportService.GenerateProductivityReport(startDate, endDate));

                // This is reached only when generating the report did not throw. ShowGenericReport
                // handles its own display errors, so those do not reach the catch below.
                UpdateCoreStatus("✅ Performance analysis completed successfully", Color.Green);
            }
            catch (Exception ex)
            {
                // This failure goes to reportLogger and to the red status line only. Unlike the
                // other report buttons, no error box is shown.
                reportLogger.Error(ex, "Error generating performance analysis report");
                UpdateCoreStatus("❌ Failed to generate performance analysis", Color.Red);
            }
        }

        /// <summary>
        /// Handle summary report button click
        /// </summary>
        private void btnSummaryRpt_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same range rule as the full analysis button: both pickers must exist,
                // and the end is pushed to the last second of the chosen To day.
                SeldeTro.BusinessLogic.ReportGenerationService rptSvc = new SeldeTro.BusinessLogic.ReportGenerationService(this);
                DateTime? sDt = null, eDt = null;
                if (dtpFromDate != null && dtpToDate != null)
                {
                    sDt = dtpFromDate.Value.Date;
                    eDt = dtpToDate.Value.Date.AddDays(1).AddSeconds(-1);
                }
                // Mark: Show summary report - Hiển thị báo cáo tổng hợp
                var summaryReport = rptSvc.GenerateTimelineSummaryReport(sDt, eDt);
                Timeline_ShowReport("Summary Report - Tổng quan hiệu suất sử dụng", summaryReport);

                UpdateCoreStatus("✅ Summary report generated successfully", Color.Green);
                LogInfo("Summary report generated");
            }
            catch (Exception ex)
            {
                reportLogger.Error(ex, "Error generating summary report");
                UpdateCoreStatus("❌ Summary report failed", Color.Red);
                // The exception text is appended to the message shown to the user. This happens
                // after logging and the status update.
                ShowError("Failed to generate summary report: " + ex.Message);
            }
        }

        /// <summary>
        /// Handle detailed report button click
        /// </summary>
        private void btnDetailedRpt_Click(object sender, EventArgs e)
        {
            try
            {
                // Activity analysis data goes to the Syncfusion grid with highlighting requested.
                // That highlighting only takes effect if the returned table has a column named
                // exactly "Total Usage".
                SeldeTro.BusinessLogic.ReportGenerationService rptSvc = new SeldeTro.BusinessLogic.ReportGenerationService(this);
                DateTime? sDt = null, eDt = null;
                if (dtpFromDate != null && dtpToDate != null)
                {
                    sDt = dtpFromDate.Value.Date;
                    eDt = dtpToDate.Value.Date.AddDays(1).AddSeconds(-1);
                }
                // Mark: Show detailed report in a data grid - Hiển thị báo cáo chi tiết
                ShowSyncfusionGridDialog("Detailed Analytics Report - Báo cáo phân tích chi tiết",
                    rptSvc.GenerateActivityAnalysisReport(sDt, eDt), true);

                UpdateCoreStatus("✅ Detailed report generated successfully", Color.Green);
                LogInfo("Detailed report generated");
            }
            catch (Exception ex)
            {
                reportLogger.Error(ex, "Error generating detailed report");
                UpdateCoreStatus("❌ Detailed report failed", Color.Red);
                ShowError("Failed to generate detailed report: " + ex.Message);
            }
        }

        /// <summary>
        /// Handle chart report button click
        /// </summary>
        private void btnChartRpt_Click(object sender, EventArgs e)
        {
            try
            {
                // Chart data comes from a dictionary read by key and cast to concrete list types.
                // A missing key or a different list type throws, and the catch below turns that
                // into the red status and an error box.
                SeldeTro.BusinessLogic.ReportGenerationService rptSvc = new SeldeTro.BusinessLogic.ReportGenerationService(this);
                DateTime? sDt = null, eDt = null;
                if (dtpFromDate != null && dtpToDate != null)
                {
                    sDt = dtpFromDate.Value.Date;
                    eDt = dtpToDate.Value.Date.AddDays(1).AddSeconds(-1);
                }
                // A null checkbox counts as unchecked, so split is false in that case.
                bool split = chkSplitSession?.Checked ?? false; // reuse checkbox for splitSession
                var chartData = rptSvc.GetTimelineChartData(sDt, eDt, split);
                List<string> cat = (List<string>)chartData["labels"];
                // Mark: Prepare data for the chart control - Chuẩn bị dữ liệu cho hiển thị trên biểu đồ
                List<int> values = (List<int>)chartData["data"];
                List<Color> cols = (List<Color>)chartData["colors"];
                Chart myChart = new Chart();
                myChart.Dock = DockStyle.Fill;
                Legend myChLeg = new Legend();
                myChart.Legends.Add(myChLeg);
                ChartArea myArea = new ChartArea("MainArea");
                myArea.AxisX.Title = "Application / Process";
                myArea.AxisX.LabelStyle.Angle = 0;
                myArea.AxisY.Title = "Usage Duration (minutes)";
                // Fixing the minimum at zero makes every bar measure from zero instead of from an
                // auto-chosen baseline.
                myArea.AxisY.Minimum = 0;
                myChart.ChartAreas.Add(myArea);
                Series mySeries = new Series("Usage Time");
                mySeries.ChartType = SeriesChartType.Column;
                mySeries.ToolTip = "#VALX: #VALY{N1}";
                mySeries.Color = Color.Crimson;
                // The labels drive the loop, so the values list must have at least as many entries
                // as there are labels. Each value is divided by 60.0 to match the minutes axis.
                // For example, 5400 becomes 90.0, and the tooltip shows "label: 90.0" with one
                // decimal.
                for (int i = 0; i < cat.Count; i++)
                {
                    mySeries.Points.AddXY(cat[i], values[i] / 60.0);
                }

                myChart.Series.Add(mySeries);

                // The chart is handed to the generic dialog, which docks it to fill a maximized
                // window.
                ShowGenericDialog("📈 Usage Chart", myChart);
                UpdateCoreStatus("✅ Chart report generated successfully", Color.Green);
                LogInfo("Chart report generated");
            }
            catch (Exception ex)
            {
                reportLogger.Error(ex, "Error generating chart report");
                UpdateCoreStatus("❌ Chart report failed", Color.Red);
                ShowError("Failed to generate chart report: " + ex.Message);
            }
        }

        #endregion

        #endregion

        #region Dialog and Report Methods

        /// <summary>
        /// Show a generic dialog with content
        /// </summary>
        private void ShowGenericDialog(string title, Control content)
        {
            // Hosts any control in a new window owned by this form and returns right away, because
            // Show is not modal. Owned windows are minimized and closed together with their owner.
            // The 800 x 600 size only applies when the window is restored, since it opens
            // maximized.
            try
            {
                var dialog = new Form
                {
                    Text = title,
                    Size = new Size(800, 600),
                    StartPosition = FormStartPosition.CenterParent,
                    Owner = this,
                    WindowState = FormWindowState.Maximized
                };

                // Docking is forced to Fill whatever the caller set, so the content always takes
                // the whole client area.
                content.Dock = DockStyle.Fill;
                dialog.Controls.Add(content);

                dialog.Show();
            }
            catch (Exception ex)
            {
                reportLogger.Error(ex, "Error showing report dialog");
                ShowError("Failed to display report");
            }
        }

        /// <summary>
        /// Show a generic report with grid
        /// </summary>
        private void ShowGenericReport(string reportTitle, DataTable data)
        {
            try
            {
                // Opens a 1000 x 700 window at normal size holding a read-only grid. The grid
                // binds to the caller's DataTable directly.
                var reportForm = new Form
                {
                    Text = reportTitle,
                    Size = new Size(1000, 700),
                    StartPosition = FormStartPosition.CenterParent,
                    Owner = this,
                    WindowState = FormWindowState.Normal
                };

                Control dataGridViewReport = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    DataSource = data,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                    AllowUserToResizeColumns = true,
                    ReadOnly = true,
                    RowHeadersVisible = false
                };

                reportForm.Controls.Add(dataGridViewReport);
                reportForm.Show();
            }
            catch (Exception ex)
            {
                // The title is included in the log entry so that a failure can be matched to its
                // report.
                reportLogger.Error(ex, "Error showing report: " + reportTitle);
                ShowError("Failed to display report");
            }
        }

        #endregion

        #region Syncfusion Dialog Methods

        /// <summary>
        /// Show grid dialog using Syncfusion SfDataGrid
        /// </summary>
        private void ShowSyncfusionGridDialog(string title, DataTable dataTable, bool hasUsageColumn)
        {
            try
            {
                // Builds a maximized Syncfusion grid window with one text column per DataTable
                // column. When requested, it highlights high "Total Usage" values. If any step
                // throws, it falls back to the plain grid window.
                var dialog = new Form
                {
                    Text = title,
                    Size = new Size(1200, 800),
                    StartPosition = FormStartPosition.CenterParent,
                    Owner = this,
                    WindowState = FormWindowState.Maximized
                };

                // Create Syncfusion SfDataGrid
                Syncfusion.WinForms.DataGrid.SfDataGrid sfDataGrid = new Syncfusion.WinForms.DataGrid.SfDataGrid
                {
                    Dock = DockStyle.Fill,
                    DataSource = dataTable,
                    AutoGenerateColumns = false,
                    AllowSorting = true,
                    AllowResizingColumns = true,
                    AllowEditing = false,
                    AllowFiltering = true,
                    SelectionMode = Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode.Single,
                    EditMode = Syncfusion.WinForms.DataGrid.Enums.EditMode.SingleClick,
                    HeaderRowHeight = 35
                };

                // Add columns based on data table structure
                foreach (DataColumn col in dataTable.Columns)
                {
                    // Automatic column generation is off, so only the columns added in this loop
                    // appear. Each one maps to its DataTable column by name and uses that name as
                    // its header.
                    var gridColumn = new Syncfusion.WinForms.DataGrid.GridTextColumn
                    {
                        MappingName = col.ColumnName,
                        HeaderText = col.ColumnName,
                        AllowEditing = false,
                        AllowSorting = true,
                        AllowFiltering = true
                    };

                    // Apply specific formatting for certain columns
                    if (col.ColumnName.ToLower().Contains("time") || col.ColumnName.ToLower().Contains("usage"))
                    {
                        // Matching lowercases the name and checks whether it contains a word. So
                        // "Total Usage", "Timestamp" and "Record Count" align right, while "Item"
                        // aligns left. The time/usage test runs first, so a name matching both
                        // groups takes this branch, with the same result.
                        gridColumn.CellStyle.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                    else if (col.ColumnName.ToLower().Contains("count") || col.ColumnName.ToLower().Contains("number"))
                    {
                        gridColumn.CellStyle.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                    else
                    {
                        gridColumn.CellStyle.HorizontalAlignment = HorizontalAlignment.Left;
                    }

                    sfDataGrid.Columns.Add(gridColumn);
                }

                // If has usage column, highlight high usage items
                if (hasUsageColumn && dataTable.Columns.Contains("Total Usage"))
                {
                    // Add conditional formatting for high usage (more than 60 minutes)
                    sfDataGrid.QueryCellStyle += (s, e) =>
                    {
                        try
                        {
                            // The handler is raised for each cell the grid styles. Only data cells
                            // of the "Total Usage" column are changed, and cells without a data
                            // row are skipped.
                            if (e.Column.MappingName == "Total Usage" && e.DataRow != null)
                            {
                                var rowData = ((DataRowView)e.DataRow.RowData).Row;
                                // The value is converted to an integer and compared with 60: 75 is
                                // highlighted and 60 is not. A value that cannot be converted
                                // throws, is caught below, and leaves that cell with the default
                                // style.
                                var usageMinutes = Convert.ToInt32(rowData["Total Usage"]);
                                if (usageMinutes > 60)
                                {
                                    e.Style.BackColor = Color.FromArgb(255, 240, 240); // Light red for high usage
                                    e.Style.TextColor = Color.FromArgb(139, 0, 139); // Dark magenta text
                                    e.Style.Font.Bold = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Log error but continue
                            System.Diagnostics.Debug.WriteLine("Error in QueryCellStyle: " + ex.Message);
                        }
                    };
                }

                dialog.Controls.Add(sfDataGrid);
                dialog.Show();
                LogInfo("Successfully showed Syncfusion grid dialog with Office2010 style: " + title);
            }
            catch (Exception ex)
            {
                // The same table is reopened in the plain DataGridView window, so the user still
                // sees the data if the Syncfusion setup fails.
                reportLogger.Error(ex, "Error showing Syncfusion grid dialog");
                // Fallback to original method
                ShowGenericReport(title, dataTable);
            }
        }

        /// <summary>
        /// Test the enhanced visual design
        /// </summary>
        private void TestEnhancedVisualDesign()
        {
            try
            {
                // Runs the blocking refresh effect first, then updates the summary label, and ends
                // with a modal message box that waits for the user.
                LogInfo("Testing enhanced visual design...");
                ShowThemedRefreshEffect();
                // A null label is skipped, so the method still reaches the message box.
                if (lblSummaryInfo != null)
                {
                    lblSummaryInfo.Text = "✅ Visual enhancements applied successfully! Time Tracking Analysis with Office 2010.";
                    lblSummaryInfo.ForeColor = Color.FromArgb(0, 102, 204); // Professional blue
                }
                LogInfo("Enhanced visual design test completed successfully");
                MessageBox.Show("Visual enhancements applied successfully!\n\nFeatures enhanced:\n" +
                               " Office 2010 color scheme\n Professional typography\n Modern form styling\n Enhanced menu design", "Visual Design Enhanced", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogError($"Error testing enhanced visual design: {ex.Message}");
                UpdateCoreStatus("❌ Enhanced visual design failed", Color.Red);
                ShowError($"Failed to apply enhanced visual design: {ex.Message}");
            }
        }

        /// <summary>
        /// Show Activity Analysis Dialog
        /// </summary>
        private void ShowActivityAnalysisDialog()
        {
            try
            {
                // Builds a non-modal window with one tab holding a summary grid and a line chart.
                // Both are filled from values fixed in this code, not from the report service.
                var dialog = new Form
                {
                    Text = "Activity Analysis",
                    Size = new Size(900, 650),
                    StartPosition = FormStartPosition.CenterParent,
                    Owner = this,
                    BackColor = Color.FromArgb(245, 246, 250)
                };

                // Create tab control
                TabControl tabControl = new TabControl
                {
                    Dock = DockStyle.Fill,
                    BackColor = Color.WhiteSmoke
                };

                // Add main tab
                TabPage mainTab = new TabPage
                {
                    Text = "Activity Analysis",
                    BackColor = Color.FromArgb(221, 181, 255),
                    ForeColor = Color.White
                };
                tabControl.TabPages.Add(mainTab);

                // Create time summary panel
                Panel summaryPanel = new Panel
                {
                    Dock = DockStyle.Fill,
                    BackColor = Color.FromArgb(221, 181, 255),
                    Padding = new Padding(20)
                };

                Label summaryTitle = new Label
                {
                    Text = "Time Summary",
                    Font = new Font("Segoe UI", 14, FontStyle.Bold),
                    ForeColor = Color.White,
                    Location = new Point(20, 20),
                    Size = new Size(300, 30)
                };

                // Create summary grid
                var summaryGrid = new DataGridView
                {
                    Location = new Point(20, 60),
                    Size = new Size(840, 200),
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    RowHeadersVisible = false,
                    BackgroundColor = Color.White,
                    BorderStyle = BorderStyle.FixedSingle
                };

                // Add columns to summary grid
                summaryGrid.Columns.Add("Date", "Date");
                // AddSummaryData fills these five columns by position, so its row values must
                // follow this order: date, total time, activity type, records, summary.
                summaryGrid.Columns.Add("Time", "Total Time");
                summaryGrid.Columns.Add("Activity", "Activity Type");
                summaryGrid.Columns.Add("Records", "Records");
                summaryGrid.Columns.Add("Summary", "Summary");

                // Add sample data
                AddSummaryData(summaryGrid);

                // Create line chart panel
                Panel chartPanel = new Panel
                {
                    Location = new Point(20, 280),
                    Size = new Size(400, 250),
                    BackColor = Color.FromArgb(221, 181, 255),
                    BorderStyle = BorderStyle.FixedSingle
                };

                Label chartTitle = new Label
                {
                    Text = "Time Distribution",
                    Font = new Font("Segoe UI", 12, FontStyle.Bold),
                    ForeColor = Color.White,
                    Location = new Point(15, 15),
                    Size = new Size(200, 25)
                };

                // Create line chart
                var lineChart = new Chart
                {
                    Location = new Point(15, 50),
                    Size = new Size(370, 180),
                    BackColor = Color.FromArgb(221, 181, 255),
                    BorderlineColor = Color.Transparent
                };

                // The nested initializers change the existing AxisX and AxisY objects of the new
                // ChartArea rather than replacing them.
                var chartArea = new ChartArea("MainArea")
                {
                    BackColor = Color.FromArgb(240, 240, 240),
                    AxisX = { LabelStyle = { ForeColor = Color.Black } },
                    AxisY = { LabelStyle = { ForeColor = Color.Black } }
                };

                // The line uses the same color as the surrounding panel and chart, and is drawn
                // over the light gray plot area set on chartArea.
                var series = new Series("TimeProgress")
                {
                    ChartType = SeriesChartType.Line,
                    Color = Color.FromArgb(221, 181, 255),
                    LegendText = "Time Progress"
                };

                // Add sample data points for line chart (minutes)
                series.Points.AddXY(0, 0);
                // X positions 0 to 5 carry fixed minute values. The largest is 220, which fits
                // under the Y maximum of 300 set below.
                series.Points.AddXY(1, 180);
                series.Points.AddXY(2, 175);
                series.Points.AddXY(3, 220);
                series.Points.AddXY(4, 135);
                series.Points.AddXY(5, 0);   // 0 minutes for last day

                chartArea.AxisX.Minimum = 0;
                chartArea.AxisX.Maximum = 5;
                chartArea.AxisX.MajorGrid.Enabled = false;
                chartArea.AxisY.Minimum = 0;
                // Fixed bounds stop both axes from auto-scaling. X spans exactly the six points,
                // and Y runs from 0 to 300.
                chartArea.AxisY.Maximum = 300;

                lineChart.Series.Add(series);
                lineChart.ChartAreas.Add(chartArea);

                // Add controls to panels
                summaryPanel.Controls.AddRange(new Control[] { summaryTitle, summaryGrid });
                chartPanel.Controls.AddRange(new Control[] { chartTitle, lineChart });

                // Add panels to the main tab
                mainTab.Controls.AddRange(new Control[] { summaryPanel, chartPanel });

                // Show the dialog
                dialog.Controls.Add(tabControl);
                // Show is not modal, so this method returns as soon as the window appears and the
                // log entry follows immediately.
                dialog.Show();

                LogInfo("Activity Analysis dialog shown");
            }
            catch (Exception ex)
            {
                LogError($"Error showing Activity Analysis dialog: {ex.Message}");
                ShowError("Failed to show Activity Analysis dialog");
            }
        }

        /// <summary>
        /// Add sample summary data to the grid
        /// </summary>
        private void AddSummaryData(DataGridView grid)
        {
            // Adds five fixed rows, then styles the rows, the header and the column widths. Row
            // styling comes after the rows exist because it loops over them.
            try
            {
                // Values map to columns by position. The empty third value lands in Activity Type,
                // and the entry counts land in Records.
                grid.Rows.Add("Jun. 29 Jr.", "3h", "", "2 entries, 2 tracking", "Timeline analysis - Time tracking");
                grid.Rows.Add("Jun. 30 Mo.", "2h", "", "2 entries, 2 tracking", "Package development - Weekly planning");
                grid.Rows.Add("Jul. 1 Di.", "1h", "", "2 entries, 2 tracking", "Visual Studio work - UI enhancement");
                grid.Rows.Add("Jul. 2 Mi.", "10m", "", "2 entries, 2 tracking", "Research timeline features - Office 2010 design");
                grid.Rows.Add("Jul. 3 Do.", "10m", "", "1 entries, 1 tracking", "Documentation");

                // Style the grid rows
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Even indexes get the light gray shade: row 0 is gray, row 1 white, row 2
                    // gray, and so on. The style is set per row, so rows added after this loop
                    // keep the default look.
                    row.DefaultCellStyle.BackColor = row.Index % 2 == 0 ? Color.FromArgb(250, 250, 250) : Color.White;
                    row.DefaultCellStyle.Font = new Font("Segoe UI", 9);
                }

                // Style the header
                grid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(221, 181, 255);
                grid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
                grid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Bold);

                // Auto-resize columns
                grid.AutoResizeColumns();

                LogInfo("Summary data added to Activity Analysis grid");
            }
            catch (Exception ex)
            {
                LogError($"Error adding summary data: {ex.Message}");
            }
        }

        #endregion

        #region Nested Data Structures

        /// <summary>
        /// Chứa thông tin về thời gian hoạt động
        /// </summary>
        private class RawActivityData
        {
            public string Identifier { get; set; }
            public DateTime Timestamp { get; set; }
            public int DurationSeconds { get; set; }
        }

        private class TimeSlotData
        {
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            /// <summary>
            /// TopItems has no initializer, so it is null until a list is assigned.
            /// </summary>
            public List<ItemUsageInSlot> TopItems { get; set; }
        }

        /// <summary>
        /// Lưu trữ thông tin mức sử dụng của một item/application trong time slot
        /// </summary>
        private class ItemUsageInSlot
        {
            public string Identifier { get; set; }
            public string DisplayName { get; set; }   // Tên hiển thị (có thể khác Identifier)
            public int TotalSeconds { get; set; }
        }

        /// <summary>
        /// Item cho báo cáo, thể hiện thông tin chi tiết của một loại hoạt động
        /// </summary>
        private sealed class RptItem
        {
            public string Name;  // Tên hiển thị của item
            public string Kind;  // "APP", "WEB", hoặc "UNKNOWN"
            public ItemCategory Cat; // "PRODUCTIVE", "NEUTRAL", "DISTRACTION"
            public int Seconds;  // Tổng thời gian sử dụng tính bằng giây
        }

        #endregion

        /// <summary>
        /// Handle Filter Type button click
        /// </summary>
        private void BtnFilterType_Click(object sender, EventArgs e)
        {
            // Entries that change the mode assign filterType before calling ApplyFilter and write
            // the caption afterward.
            try
            {
                ContextMenuStrip menu = new ContextMenuStrip();

                menu.Items.Add("📊 Show All Data", null, (s, args) =>
                {
                    filterType = FilterType.All;
                    ApplyFilter();
                    btnFilterType.Text = "Show All";
                });

                menu.Items.Add("👤 User Analysis", null, (s, args) =>
                {
                    filterType = FilterType.User;
                    ApplyFilter();
                    btnFilterType.Text = "User Analysis";
                });

                menu.Items.Add("🏢 Department Analysis", null, (s, args) =>
                {
                    filterType = FilterType.Department;
                    ApplyFilter();
                    btnFilterType.Text = "Dept Analysis";
                });

                // The "-" text adds a separator line rather than a clickable item.
                menu.Items.Add("-");

                menu.Items.Add("📈 Activity Trends", null, (s, args) =>
                {
                    // Activity Trends sets the same All mode as Show All Data and differs only in
                    // the caption it writes.
                    filterType = FilterType.All;
                    ApplyFilter();
                    btnFilterType.Text = "Activity Trends";
                });

                menu.Items.Add("🎯 Productive Time Only", null, (s, args) =>
                {
                    // The Productive and Distraction entries leave filterType unchanged, so
                    // ApplyFilter runs with whichever mode was chosen last. Only the caption
                    // records these choices.
                    ApplyFilter();
                    btnFilterType.Text = "Productive Only";
                });

                menu.Items.Add("⚠️ Distraction Analysis", null, (s, args) =>
                {
                    ApplyFilter();
                    btnFilterType.Text = "Distraction Analysis";
                });

                menu.Items.Add("-");

                ToolStripMenuItem classificationMenu = new ToolStripMenuItem("🏷️ Classification");
                classificationMenu.DropDownItems.Add("Change Selected Classification", null, (s, args) =>
                {
                    // Opens the modal classification dialog, which needs a row selected in the
                    // summary grid.
                    ShowClassificationDialog();
                });
                classificationMenu.DropDownItems.Add("Bulk Classification Update", null, (s, args) =>
                {
                });
                classificationMenu.DropDownItems.Add("Auto-Classify Unknown", null, (s, args) =>
                {
                });
                menu.Items.Add(classificationMenu);

                ToolStripMenuItem reportMenu = new ToolStripMenuItem("📋 Quick Reports");
                // Reuses the summary button handler, so the range comes from the date pickers.
                reportMenu.DropDownItems.Add("Today's Summary", null, (s, args) => btnSummaryRpt_Click(s, args));
                // The week and month entries both invoke the same comprehensive analysis handler.
                reportMenu.DropDownItems.Add("This Week Analysis", null, (s, args) => btnComprehensiveAnalysis_Click(s, args));
                reportMenu.DropDownItems.Add("Monthly Trends", null, (s, args) => btnComprehensiveAnalysis_Click(s, args));
                menu.Items.Add(reportMenu);

                // Show the popup below the trigger button
                menu.Show(btnFilterType, new Point(0, btnFilterType.Height));
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error showing filter menu");
            }
        }

        /// <summary>
        /// Hiển thị dialog phân loại ứng dụng
        /// </summary>
        private void ShowClassificationDialog()
        {
            try
            {
                // Only full-row selections count, through SelectedRows. A grid with no selected
                // rows, or no grid at all, leads to the guidance message and returns.
                DataGridViewRow selectedRow = dgvSummary?.SelectedRows?.Count > 0 ? dgvSummary.SelectedRows[0] : null;
                if (selectedRow == null)
                {
                    // Log detailed selection attempt - Ghi log chi tiết về việc thử chọn
                    LogInfo("No row selected from dgvSummary, SelectedRows count: " + (dgvSummary?.SelectedRows?.Count ?? 0));

                    Placeholder_ExecutionRequestReport("🏷️ Application Classification",
                        "Please select an application to classify first.\n\n" +
                        "📋 Steps:\n" +
                        "1. Go to 'Record Logs Data' tab to view individual app usage\n" +
                        "2. Select an application row by clicking\n" +
                        "3. Click 'Classify App' button again\n\n" +
                        "Current selection: No application selected", "Info");
                    return;
                }

                // Item and Category are read from cells by column name. The display copy is cut to
                // 47 characters plus "..." when the name is longer than 50. A 60-character name
                // therefore shows as 50 characters, while the full name is passed on for saving.
                string appName = selectedRow.Cells["Item"].Value?.ToString(),
                       category = selectedRow.Cells["Category"].Value?.ToString(),
                       displayName = (appName.Length > 50 ? appName.Substring(0, 47) + "..." : appName);

                var dialog = new Form
                {
                    Text = "Classify Application",
                    Size = new Size(400, 300),
                    StartPosition = FormStartPosition.CenterParent,
                    FormBorderStyle = FormBorderStyle.FixedDialog,
                    MaximizeBox = false,
                    MinimizeBox = false,
                    BackColor = Color.FromArgb(245, 246, 250) // Office 2010 background
                };

                Label lblTitle = new Label
                {
                    AutoSize = false,
                    Text = "Classify Application",
                    Font = new Font("Segoe UI", 10, FontStyle.Bold),
                    Size = new Size(360, 25),
                    Location = new Point(20, 15),
                    ForeColor = Color.FromArgb(59, 44, 51) // Office 2010 primary text
                };

                Label lblApp = new Label
                {
                    Text = string.Format("Application: {0}", displayName),
                    Font = new Font("Segoe UI", 9),
                    Size = new Size(360, 25),
                    Location = new Point(20, 50),
                    ForeColor = Color.FromArgb(71, 55, 62)
                };

                Label lblCurrent = new Label
                {
                    Text = string.Format("Current Classification: {0}", category),
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    Size = new Size(360, 25),
                    Location = new Point(20, 80),
                    ForeColor = Color.FromArgb(0, 102, 204)
                };

                // Items is filled before SelectedIndex in the initializer, which is required
                // because an index outside the list throws. The starting choice uses an exact,
                // case-sensitive match: PRODUCTIVE is 0, NEUTRAL 1, DISTRACTION 2. Anything else,
                // including a null category, selects UNKNOWN at index 3.
                ComboBox cmbNewCategory = new ComboBox
                {
                    Items = { "PRODUCTIVE", "NEUTRAL", "DISTRACTION", "UNKNOWN" },
                    Size = new Size(200, 28),
                    Location = new Point(20, 120),
                    DropDownStyle = ComboBoxStyle.DropDownList,
                    SelectedIndex = category == "PRODUCTIVE" ? 0 : category == "NEUTRAL" ? 1 : category == "DISTRACTION" ? 2 : 3
                };

                Label lblComment = new Label
                {
                    AutoSize = false,
                    Text = "Reason (optional):",
                    Font = new Font("Segoe UI", 9),
                    Size = new Size(360, 25),
                    Location = new Point(20, 155),
                    ForeColor = Color.FromArgb(71, 55, 62)
                };

                TextBox txtComment = new TextBox
                {
                    Size = new Size(360, 25),
                    Location = new Point(20, 185),
                    Font = new Font("Segoe UI", 9),
                    BorderStyle = BorderStyle.FixedSingle
                };

                Button btnSave = new Button
                {
                    Text = "Lưu phân loại",
                    Size = new Size(120, 35),
                    Location = new Point(250, 220),
                    BackColor = Color.FromArgb(0, 102, 204), // Office 2010 primary button
                    ForeColor = Color.White,
                    FlatStyle = FlatStyle.Flat,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold)
                };
                btnSave.FlatAppearance.BorderSize = 0;
                // The lambda captures the combo, the text box, the full application name and the
                // dialog, so SaveClassification reads the user's choice at click time.
                btnSave.Click += (s, e) => SaveClassification(cmbNewCategory, txtComment, appName, dialog);

                dialog.Controls.AddRange(new Control[] { lblTitle, lblApp, lblCurrent, cmbNewCategory, lblComment, txtComment, btnSave });
                // ShowDialog makes this form the owner and blocks until the dialog closes.
                dialog.ShowDialog(this);
            }
            catch (Exception ex)
            {
                reportLogger.Error(ex, "Error showing classification dialog"); // Use the specific report logger
                LogError($"خطأ في عرض نافذة التصنيف: {ex.Message}"); // Include error details in Arabic log message
            }
        }
    }
}
