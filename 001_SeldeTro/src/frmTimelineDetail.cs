using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard;

namespace SeldeTro
{
    /// <summary>
    /// Enhanced frmTimelineDetail with Item Visibility Control and Category-based Chart Display
    /// Version 2.0 - 06-09-2025
    /// </summary>
    public partial class frmTimelineDetail : Form
    {
        #region Private Fields

        // Item visibility dictionary - key is Window Title/Application Title, value is visibility
        private Dictionary<string, bool> _itemVisibility = new Dictionary<string, bool>();

        // Category filter - null means show all, otherwise show only specified category
        private ItemCategory? _categoryFilter = null;

        // Controls
        private ComboBox cmbInterval;
        private DateTimePicker dtpStartDate;

        #endregion

        #region Enhanced Properties

        /// <summary>
        /// Gets whether any items are currently hidden
        /// </summary>
        public bool HasHiddenItems => _itemVisibility.Any(x => !x.Value);

        /// <summary>
        /// Gets the count of visible items
        /// </summary>
        public int VisibleItemsCount => _itemVisibility.Count(x => x.Value);

        /// <summary>
        /// Gets the count of hidden items
        /// </summary>
        public int HiddenItemsCount => _itemVisibility.Count(x => !x.Value);

        #endregion

        #region Enhanced Backend Logic Methods

        /// <summary>
        /// ENHANCED: Loads and filters time slots based on interval and item visibility
        /// </summary>
        private async Task LoadTimeSlotsAsync()
        {
            try
            {
                // Throws if no interval is selected. The catch then reports the error and shows a
                // dialog instead of loading anything.
                string selectedInterval = cmbInterval.SelectedItem.ToString();
                int totalMinutes = ConvertIntervalToMinutes(selectedInterval);
                // Only the date part of the picker is passed on as the day limit. The time of day
                // is dropped.
                DateTime todayLimit = dtpStartDate.Value.Date;

                // Collect data on background thread
                var usageData = await Task.Run(() => CollectUsageData());

                // ENHANCED: Filter usage data by item visibility
                var visibleUsageData = FilterByItemVisibility(usageData);

                // ENHANCED: Filter by category if category filter is active
                if (_categoryFilter.HasValue)
                {
                    // Runs after the visibility filter, so a record must pass both filters to
                    // stay.
                    visibleUsageData = FilterByCategory(visibleUsageData);
                }

                // Generate time slots
                timeSlots = GenerateTimeSlots(visibleUsageData, totalMinutes, todayLimit);

                // Populate UI
                tableLayoutPanel1.Controls.Clear();
                // The rows and styles from the previous load are removed before
                // PopulateTimelineTableAsync adds exactly one 40-pixel row style per slot. Without
                // this, old styles would stack in front of the new ones.
                tableLayoutPanel1.RowStyles.Clear();
                tableLayoutPanel1.RowCount = 0;

                await PopulateTimelineTableAsync();
                setTotalTime();

                // ENHANCED: Refresh visual styling after data load
                await ApplyVisualStylingToChart(chart1);

                // ENHANCED: Update tooltips to reflect current state
                SetupItemTooltips();

                // The visible and hidden counts come from _itemVisibility, not from the loaded
                // records. Items that appear only in the data and have no dictionary entry are not
                // counted here.
                var statusMessage = $"Loaded {totalMinutes}-min intervals ({timeSlots.Count} slots) - {VisibleItemsCount} visible items";
                if (HasHiddenItems)
                {
                    statusMessage += $", {HiddenItemsCount} hidden";
                }
                if (_categoryFilter.HasValue)
                {
                    // Counts distinct item names among the records that passed both filters, and
                    // only when a category filter is active.
                    var filteredCount = visibleUsageData.Select(x => x.ItemName).Distinct().Count();
                    statusMessage += $" ({filteredCount} items in category)";
                }

                ReportStatus(statusMessage, NLogLevel.Info);
            }
            catch (Exception ex)
            {
                ReportStatus($"Error loading timeline data: {ex.Message}", NLogLevel.Error);
                MessageBox.Show($"Error loading timeline data: {ex.Message}", "Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ENHANCED: Filters usage data based on item visibility settings
        /// </summary>
        private List<RawActivityData> FilterByItemVisibility(List<RawActivityData> usageData)
        {
            try
            {
                return usageData.Where(item =>
                {
                    // Check if item should be visible based on visibility dictionary
                    if (_itemVisibility.TryGetValue(item.ItemName, out bool isVisible))
                    {
                        return isVisible;
                    }

                    // If not found in visibility dictionary, assume visible
                    // This handles cases where new items appear in data
                    return true;

                }).ToList();
            }
            catch (Exception ex)
            {
                ReportStatus($"Item visibility filtering error: {ex.Message}", NLogLevel.Error);
                // On failure the unfiltered list is returned, so hidden items can reappear rather
                // than the load failing.
                return usageData; // Return original data if filtering fails
            }
        }

        /// <summary>
        /// ENHANCED: Filters usage data based on selected category
        /// </summary>
        private List<RawActivityData> FilterByCategory(List<RawActivityData> usageData)
        {
            try
            {
                if (!_categoryFilter.HasValue)
                    return usageData;

                var filteredData = new List<RawActivityData>();
                // Built once per call so that the membership test per record is a hash lookup
                // rather than a dictionary scan.
                var visibleItems = _itemVisibility.Where(x => x.Value).Select(x => x.Key).ToHashSet();

                // Items explicitly marked hidden are dropped here. An item missing from
                // _itemVisibility is kept, like FilterByItemVisibility, which keeps unknown
                // items.
                foreach (var item in usageData.Where(u => !_itemVisibility.TryGetValue(u.ItemName, out bool shown) || shown))
                {
                    // Get category for this item
                    var category = GetItemCategorySafely(item.ItemName, item.ItemType);

                    // Only include if category matches filter
                    if (category == _categoryFilter.Value)
                    {
                        filteredData.Add(item);
                    }
                }

                var stats = $"Items: {visibleItems.Count}, Usage Records: {usageData.Count}->{filteredData.Count}";
                ReportStatus($"Category FILTERED -{stats}", NLogLevel.Info);
                return filteredData;
            }
            catch (Exception ex)
            {
                ReportStatus($"Category filtering error: {ex.Message}", NLogLevel.Error);
                // On failure all records are returned, so the category filter is effectively
                // dropped for this load.
                return usageData; // Return original data if filtering fails
            }
        }

        /// <summary>
        /// UPDATED: Original data loading with proper visibility, category filtering and chart population
        /// </summary>
        private async Task LoadOriginalDataWithVisibilityAsync()
        {
            try
            {
                // This requires an earlier LoadTimeSlotsAsync; the method does nothing until time
                // slots exist.
                if (timeSlots == null || timeSlots.Count == 0)
                {
                    ReportStatus("No time slots available for original data display", NLogLevel.Warn);
                    return;
                }

                // Collect original detailed data
                var usageData = await Task.Run(() => CollectUsageData());

                // Apply item visibility filtering
                var filteredData = FilterByItemVisibility(usageData);

                // Apply category filtering if active
                if (_categoryFilter.HasValue)
                {
                    filteredData = FilterByCategory(filteredData);
                }

                // The table is filled before the chart is updated, and visual styling is applied
                // last so it acts on the updated chart series.
                PopulateOriginalDataUI(filteredData);

                // NEW: Update chart with filtered original data
                await UpdateChartWithFilteredData(filteredData);

                // ENHANCED: Apply visual styling to the updated chart
                await ApplyVisualStylingToChart(chart1);

                var itemsCount = filteredData.Select(x => x.ItemName).Distinct().Count();
                var categoryInfo = _categoryFilter.HasValue ? $" in {_categoryFilter.Value} category" : "";
                ReportStatus($"Original data loaded: {itemsCount} visible items{categoryInfo}, {filteredData.Count} usage records", NLogLevel.Info);
            }
            catch (Exception ex)
            {
                ReportStatus($"Error loading original data: {ex.Message}", NLogLevel.Error);
                MessageBox.Show($"Error loading original data: {ex.Message}", "Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Enhanced Interval and Date Handling

        /// <summary>
        /// ENHANCED: Handles interval selection change with updated visibility integration
        /// </summary>
        private async void CmbInterval_SelectedIndexChanged(object? sender, EventArgs e)
        {
            try
            {
                // Both handlers clear the table, empty the chart and reset the legend before
                // reloading, so nothing from the previous interval or date remains while data is
                // collected.
                ReportStatus("Interval changed - refreshing timeline data...", NLogLevel.Warn);

                // Clear existing data
                tableLayoutPanel1.Controls.Clear();
                tableLayoutPanel1.RowStyles.Clear();
                tableLayoutPanel1.RowCount = 0;

                // Reset chart
                InitializeEmptyChart();

                // Reset legend to default state when switching intervals
                ResetLegendToDefault();

                // ENHANCED: Reload with current visibility settings
                await LoadTimeSlotsAsync();
            }
            catch (Exception ex)
            {
                ReportStatus($"Error handling interval change: {ex.Message}", NLogLevel.Error);
                MessageBox.Show($"Error handling interval change: {ex.Message}", "Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ENHANCED: Handles date selection change with updated visibility integration
        /// </summary>
        private async void DtpStartDate_ValueChanged(object? sender, EventArgs e)
        {
            try
            {
                ReportStatus("Start date changed - refreshing timeline data...", NLogLevel.Warn);

                // Clear existing data
                tableLayoutPanel1.Controls.Clear();
                tableLayoutPanel1.RowStyles.Clear();
                tableLayoutPanel1.RowCount = 0;

                // Reset chart
                InitializeEmptyChart();

                // Reset legend to default state when switching dates
                ResetLegendToDefault();

                // ENHANCED: Reload with current visibility settings
                await LoadTimeSlotsAsync();
            }
            catch (Exception ex)
            {
                ReportStatus($"Error handling date change: {ex.Message}", NLogLevel.Error);
                MessageBox.Show($"Error handling date change: {ex.Message}", "Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
        #region Backend Logic Methods - Optimized Version 2.0

        /// <summary>
        /// ENHANCED: Populates timeline table using optimized RawActivityData with batch operations
        /// </summary>
        private async Task PopulateTimelineTableAsync()
        {
            try
            {
                // Returns before SuspendLayout, so an empty result never leaves the table
                // suspended.
                if (timeSlots.Count == 0) return;

                string selectedInterval = cmbInterval.SelectedItem.ToString();
                int totalMinutes = ConvertIntervalToMinutes(selectedInterval);

                // Set table layout properties
                tableLayoutPanel1.SuspendLayout();
                tableLayoutPanel1.ColumnCount = 2;
                // RowCount is set before the row styles and controls are added, so that the index
                // in Controls.Add(control, column, rowIndex) falls inside the grid.
                tableLayoutPanel1.RowCount = timeSlots.Count;
                tableLayoutPanel1.AutoSize = true;
                tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.OutsetDouble;

                // Column styles
                tableLayoutPanel1.ColumnStyles.Clear();
                // Column 0 is a fixed 90 pixels for the time label. Column 1 takes the remaining
                // width for the bars.
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

                // OPTIMIZED: Pre-process total minutes levels before any rendering
                var totalMinutesLevels = PreCalculateTotalMinutesLevels();

                // Create time slot row styles
                for (int i = 0; i < timeSlots.Count; i++)
                {
                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40));
                }

                // OPTIMIZED: Use async batch processing for UI creation
                await CreateTimelineRowsAsync(totalMinutes, totalMinutesLevels);

                // ResumeLayout(false) skips the immediate layout pass. PerformLayout is then
                // queued through BeginInvoke so that it runs after the rows posted from
                // CreateTimelineRowsAsync.
                tableLayoutPanel1.ResumeLayout(false);
                await tableLayoutPanel1.FindForm()?.BeginInvoke(new Action(() =>
                    tableLayoutPanel1.PerformLayout()));

                // OPTIMIZED: Async visualization population
                await PopulateTimelineHorizontalVisualizationOptimizedAsync();

                ReportStatus($"Timeline table populated with {timeSlots.Count} rows", NLogLevel.Info);
            }
            catch (Exception ex)
            {
                ReportStatus($"Error populating timeline table: {ex.Message}", NLogLevel.Error);
            }
        }

        /// <summary>
        /// OPTIMIZED: Pre-calculates all time slot information using existing data
        /// </summary>
        private Dictionary<int, TimeSlotInfo> PreCalculateTotalMinutesLevels()
        {
            var result = new Dictionary<int, TimeSlotInfo>();

            try
            {
                if (timeSlots == null || timeSlots.Count == 0)
                    return result;

                // Pre-calculate each slot's total once
                var slotTotals = new double[timeSlots.Count];
                double maxTotalMinutes = 0;

                for (int i = 0; i < timeSlots.Count; i++)
                {
                    // Totals are kept in minutes as doubles, so a 90-second usage counts as 1.5
                    // and is not truncated.
                    slotTotals[i] = timeSlots[i].ItemUsages.Sum(x => x.TotalSeconds) / 60.0;
                    maxTotalMinutes = Math.Max(maxTotalMinutes, slotTotals[i]);
                }

                // Now determine levels without recalculating
                for (int i = 0; i < timeSlots.Count; i++)
                {
                    var slotTotal = slotTotals[i];
                    var slotStartTime = timeSlots[i].SlotStart.ToString("MMM dd HH:mm");

                    int level;
                    // An empty or zero-usage slot is level 5, the same level as the lightest slots.
                    // When every slot is empty, maxTotalMinutes stays 0 and each one still takes
                    // this branch.
                    if (slotTotal <= 0)
                        level = 5;
                    else if (slotTotal > maxTotalMinutes * 0.8)
                        level = 1;
                    else if (slotTotal > maxTotalMinutes * 0.6)
                        level = 2;
                    else if (slotTotal > maxTotalMinutes * 0.4)
                        level = 3;
                    else if (slotTotal > maxTotalMinutes * 0.2)
                        level = 4;
                    else
                        level = 5;

                    result[i] = new TimeSlotInfo
                    {
                        Level = level,
                        TotalMinutes = slotTotal,
                        StartTime = slotStartTime
                    };
                }

                var stats = string.Join(", ", result.GroupBy(r => r.Value.Level)
                    .Select(g => $"L{g.Key}:{g.Count()}"));
                ReportStatus($"Pre-calculated levels: {stats}", NLogLevel.Info);
            }
            catch (Exception ex)
            {
                ReportStatus($"Pre-calculation error: {ex.Message}", NLogLevel.Error);
            }

            return result;
        }

        /// <summary>
        /// OPTIMIZED: Creates timeline rows sequentially to avoid UI threading issues
        /// </summary>
        private async Task CreateTimelineRowsAsync(int totalMinutes, Dictionary<int, TimeSlotInfo> totalMinutesLevels)
        {
            try
            {
                // The loop runs on a pool thread, so InvokeRequired is true there and every row is
                // posted to the UI thread one at a time. rowIndex and slot are copied per
                // iteration so that each posted delegate builds its own row.
                await Task.Run(async () =>
                {
                    for (int i = 0; i < timeSlots.Count; i++)
                    {
                        int rowIndex = i;
                        var slot = timeSlots[i];

                        // Create controls on UI thread
                        if (tableLayoutPanel1.InvokeRequired)
                        {
                            // If FindForm() returns null, the null-conditional yields null, and
                            // awaiting that throws. The catch below reports it.
                            await tableLayoutPanel1.FindForm()?.BeginInvoke(new Action(() =>
                            {
                                CreateTimeSlotControlsOnUIThread(rowIndex, slot, totalMinutesLevels, totalMinutes);
                            }));
                        }
                        else
                        {
                            CreateTimeSlotControlsOnUIThread(rowIndex, slot, totalMinutesLevels, totalMinutes);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ReportStatus($"Error creating timeline rows: {ex.Message}", NLogLevel.Error);
            }
        }

        /// <summary>
        /// ENHANCED: Updated visualization populator using optimized RawActivityData
        /// </summary>
        private void CreateTimeSlotControlsOnUIThread(int rowIndex, TimeSlotData slot,
            Dictionary<int, TimeSlotInfo> totalMinutesLevels, int totalMinutes)
        {
            try
            {
                // Time label
                var timeLabel = new Label
                {
                    Text = $"{slot.SlotStart:MMM dd HH:mm}-{slot.SlotEnd:HH:mm}",
                    BackColor = Color.LightGray,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Dock = DockStyle.Fill
                };
                tableLayoutPanel1.Controls.Add(timeLabel, 0, rowIndex);

                // ENHANCED: Timeline panel with stacked bars using RawActivityData
                var timelinePanel = new Panel
                {
                    Dock = DockStyle.Fill,
                    BorderStyle = BorderStyle.None,
                    BackColor = Color.White
                };
                tableLayoutPanel1.Controls.Add(timelinePanel, 1, rowIndex);

                // ENHANCED: Add enhanced stacked bars with visual effects
                AddEnhancedStackedBarsFromOptimized(timelinePanel, slot.ItemUsages, rowIndex);

                // Add total time bar for top usages
                AddTotalTimeBarFromOptimized(rowIndex, slot.ItemUsages, totalMinutesLevels);
            }
            catch (Exception ex)
            {
                ReportStatus($"Error creating controls for row {rowIndex}: {ex.Message}", NLogLevel.Error);
            }
        }

        /// <summary>
        /// OPTIMIZED: Populates horizontal timeline visualization with async batch processing
        /// </summary>
        private async Task PopulateTimelineHorizontalVisualizationOptimizedAsync()
        {
            try
            {
                horizontalTimelinePanel.SuspendLayout();
                horizontalTimelinePanel.Controls.Clear();

                string selectedInterval = cmbInterval.SelectedItem.ToString();
                int totalMinutes = ConvertIntervalToMinutes(selectedInterval);

                // GET HOURS FROM TIME RANGES
                double totalHours = timeSlots.Sum(slot =>
                    (slot.SlotEnd - slot.SlotStart).TotalMinutes) / 60.0;

                // 30 pixels of the client width are held back from the bar area.
                double panelWidth = horizontalTimelinePanel.ClientSize.Width - 30;
                double barHeight = 40;

                // Calculate pixels per hour
                double pixelsPerHour = panelWidth / totalHours;

                // First() and Last() throw on an empty list. The catch below then logs the error
                // and resumes layout. Callers only reach this point after checking
                // timeSlots.Count.
                var startDate = timeSlots.First().SlotStart;
                var endDate = timeSlots.Last().SlotEnd;
                ReportStatus("Timeline from " + startDate.ToString("MMM dd HH:mm") +
                           " to " + endDate.ToString("MMM dd HH:mm"), NLogLevel.Info);

                // OPTIMIZED: Prepare data and create controls in batches
                await CreateTimelineVisualizationElementsAsync(panelWidth, barHeight, pixelsPerHour, totalHours);

                horizontalTimelinePanel.ResumeLayout(false);
                ReportStatus($"Optimized horizontal timeline completed", NLogLevel.Info);
            }
            catch (Exception ex)
            {
                ReportStatus($"Error populating optimized horizontal visualization: {ex.Message}", NLogLevel.Error);
                horizontalTimelinePanel.ResumeLayout(false);
            }
        }

        /// <summary>
        /// OPTIMIZED: Creates timeline visualization elements sequentially to avoid UI threading issues
        /// </summary>
        private async Task CreateTimelineVisualizationElementsAsync(double panelWidth, double barHeight,
            double pixelsPerHour, double totalHours)
        {
            try
            {
                // Pre-calculate all bar positions and sizes on background thread
                var barData = await Task.Run(() => CalculateBarPositionsBatch(panelWidth, barHeight, pixelsPerHour));
                var timeLabelData = await Task.Run(() => CalculateTimeLabelPositionsBatch(pixelsPerHour));
                var legendData = await Task.Run(() => CalculateLegendPositionBatch(panelWidth));

                // Create all controls on UI thread in optimized batch
                if (horizontalTimelinePanel.InvokeRequired)
                {
                    // The marshalled branch and the direct branch add controls in the same order:
                    // bars, then time labels, then the legend. Z-order follows the order in the
                    // Controls collection, so changing the order changes which controls overlap
                    // which.
                    await horizontalTimelinePanel.FindForm()?.BeginInvoke(new Action(() =>
                    {
                        // Create all bars at once
                        foreach (var bar in barData)
                        {
                            horizontalTimelinePanel.Controls.Add(bar);
                        }

                        // Create all time labels at once
                        foreach (var timeLabel in timeLabelData)
                        {
                            horizontalTimelinePanel.Controls.Add(timeLabel);
                        }

                        // Create legend at once
                        horizontalTimelinePanel.Controls.Add(legendData);
                    }));
                }
                else
                {
                    // Create all bars at once
                    foreach (var bar in barData)
                    {
                        horizontalTimelinePanel.Controls.Add(bar);
                    }

                    // Create all time labels at once
                    foreach (var timeLabel in timeLabelData)
                    {
                        horizontalTimelinePanel.Controls.Add(timeLabel);
                    }

                    // Create legend at once
                    horizontalTimelinePanel.Controls.Add(legendData);
                }
            }
            catch (Exception ex)
            {
                ReportStatus($"Error creating timeline elements: {ex.Message}", NLogLevel.Error);
            }
        }

        #endregion

        #region Additional Enhanced Methods

        /// <summary>
        /// ENHANCED: Returns visibility settings as dictionary - key is ItemName (from Window Title/Application Title), value is visibility
        /// This dictionary can be used by charting code to determine which items to include/exclude
        /// </summary>
        /// <returns>Dictionary where Key = ItemName (Window Title/Application Title), Value = IsVisible (true/false)</returns>
        public Dictionary<string, bool> GetItemVisibilitySettings()
        {
            try
            {
                // A copy is returned, so callers cannot change the form's visibility state through
                // it.
                var visibilityDict = new Dictionary<string, bool>(_itemVisibility);

                // Optional: Log the returned settings for debugging
                ReportStatus($"Item visibility settings retrieved: {visibilityDict.Count} items, " +
                            $"{visibilityDict.Count(x => x.Value)} visible, " +
                            $"{visibilityDict.Count(x => !x.Value)} hidden", NLogLevel.Info);

                return visibilityDict;
            }
            catch (Exception ex)
            {
                ReportStatus($"Error retrieving item visibility settings: {ex.Message}", NLogLevel.Error);

                // Return empty dictionary on error to prevent null reference issues
                return new Dictionary<string, bool>();
            }
        }

        /// <summary>
        /// ENHANCED: Updated color assignment using optimized RawActivityData properties
        /// Assigns color to a specific item using RawActivityData
        /// </summary>
        /// <param name="itemName">Item name (Window Title or Application Title)</param>
        /// <param name="color">New color to assign</param>
        /// <returns>True if color was successfully applied, False otherwise</returns>
        public bool AssignColorToItem(string itemName, Color color)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(itemName))
                {
                    ReportStatus("Cannot assign color - item name is empty", NLogLevel.Warn);
                    return false;
                }

                // ENHANCED: First search in optimized timeline data
                if (timeSlots != null && timeSlots.Count > 0)
                {
                    // Every slot is searched, not just the first match, because the same item can
                    // appear in many slots and each occurrence carries its own Color.
                    bool foundInTimeline = false;

                    foreach (var slot in timeSlots)
                    {
                        // Only the first matching usage within a slot is changed. Any further
                        // entries with the same name in that slot keep their old value.
                        var item = slot.ItemUsages.FirstOrDefault(x => x.ItemName == itemName);
                        if (item != null)
                        {
                            item.Color = color;
                            foundInTimeline = true;
                            ReportStatus($"Color assigned to optimized item '{itemName}' in timeline data", NLogLevel.Info);
                        }
                    }

                    if (foundInTimeline)
                    {
                        // The refresh is started without waiting and runs on a pool thread, so the
                        // method returns true before the UI reflects the change. Its errors are
                        // only logged.
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                await RefreshUIAfterColorAssignmentAsync();
                            }
                            catch (Exception ex)
                            {
                                ReportStatus($"Error in background UI refresh: {ex.Message}", NLogLevel.Error);
                            }
                        });
                        // A true result means the data was updated, not that the refresh
                        // succeeded.
                        return true;
                    }
                }

                ReportStatus($"Item '{itemName}' not found for color assignment", NLogLevel.Warn);
                return false;
            }
            catch (Exception ex)
            {
                ReportStatus($"Error assigning color to item '{itemName}': {ex.Message}", NLogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// ENHANCED: Updated icon assignment using optimized RawActivityData properties
        /// Assigns icon to a specific item using RawActivityData
        /// </summary>
        /// <param name="itemName">Item name (Window Title or Application Title)</param>
        /// <param name="icon">New icon to assign</param>
        /// <returns>True if icon was successfully applied, False otherwise</returns>
        public bool AssignIconToItem(string itemName, Image icon)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(itemName))
                {
                    ReportStatus("Cannot assign icon - item name is empty", NLogLevel.Warn);
                    return false;
                }

                // ENHANCED: Search in optimized timeline data
                bool foundInTimeline = false;

                // Unlike AssignColorToItem, an empty slot list is not treated separately here. The
                // loop simply finds nothing and the method returns false.
                if (timeSlots != null)
                {
                    foreach (var slot in timeSlots)
                    {
                        var item = slot.ItemUsages.FirstOrDefault(x => x.ItemName == itemName);
                        if (item != null)
                        {
                            item.Icon = icon;
                            foundInTimeline = true;
                            ReportStatus($"Icon assigned to optimized item '{itemName}' in timeline data", NLogLevel.Info);
                        }
                    }

                    if (foundInTimeline)
                    {
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                await RefreshUIAfterIconAssignmentAsync();
                            }
                            catch (Exception ex)
                            {
                                ReportStatus($"Error in background UI refresh: {ex.Message}", NLogLevel.Error);
                            }
                        });
                        return true;
                    }
                }

                ReportStatus($"Item '{itemName}' not found for icon assignment", NLogLevel.Warn);
                return false;
            }
            catch (Exception ex)
            {
                ReportStatus($"Error assigning icon to item '{itemName}': {ex.Message}", NLogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// OPTIMIZED: Fast color/icon assignment handler using RawActivityData properties
        /// </summary>
        private void ApplyAssignments(Dictionary<string, (Color color, Image icon)> itemAssignments)
        {
            try
            {
                if (itemAssignments == null || itemAssignments.Count == 0)
                {
                    ReportStatus("ApplyAssignments: No valid assignments to apply", NLogLevel.Warn);
                    return;
                }

                int appliedColorCount = 0;
                int appliedIconCount = 0;
                int foundItemsCount = 0;

                // OPTIMIZED: Apply assignments directly to RawActivityData objects
                if (timeSlots != null)
                {
                    foreach (var slot in timeSlots)
                    {
                        foreach (var item in slot.ItemUsages)
                        {
                            // Dictionary lookup is exact and case-sensitive by default, so names
                            // must match the item names exactly.
                            if (itemAssignments.TryGetValue(item.ItemName, out var assignments))
                            {
                                // This counts usage entries across all slots, not distinct items,
                                // so one item in five slots adds 5.
                                foundItemsCount++;

                                // Apply color assignment directly
                                if (assignments.color != Color.Empty)
                                {
                                    item.Color = assignments.color;
                                    appliedColorCount++;
                                }

                                // Apply icon assignment directly
                                if (assignments.icon != null)
                                {
                                    item.Icon = assignments.icon;
                                    appliedIconCount++;
                                }
                            }
                        }
                    }
                }

                // Step 3: Report results and refresh UI
                if (foundItemsCount > 0)
                {
                    var summaryMessage = $"Assignments applied directly to {foundItemsCount} optimized items";
                    if (appliedColorCount > 0) summaryMessage += $", {appliedColorCount} colors";
                    if (appliedIconCount > 0) summaryMessage += $", {appliedIconCount} icons";

                    ReportStatus($"ApplyAssignments DIRECT SUCCESS: {summaryMessage}", NLogLevel.Info);

                    // Refresh UI after processing
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            await RefreshUIAfterAssignmentsAsync();
                        }
                        catch (Exception ex)
                        {
                            ReportStatus($"Error refreshing UI after assignments: {ex.Message}", NLogLevel.Error);
                        }
                    });
                }
                else
                {
                    ReportStatus("No items found in optimized data - no assignments applied", NLogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                ReportStatus($"Error applying assignments: {ex.Message}", NLogLevel.Error);
            }
        }

        #endregion

    }
}
