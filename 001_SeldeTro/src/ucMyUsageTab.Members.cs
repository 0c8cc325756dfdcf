using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Common;
using SeldeTro.Dashboard.Team;
using SeldeTro.Localization;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro
{
    // The members the tab's pieces call and the first commit does not hold, written from their
    // call sites: the range presets and stepper, the stat cards, the sub-tab bar and its views
    // (stats, summary/timeline chart, IP list, PC activity, email report) and the insights panel.
    // The store reads and range arithmetic live in MyUsageStore.
    public partial class ucMyUsageTab
    {
        // ── Loading ───────────────────────────────────────────────────────
        private async Task LoadDataAsync()
        {
            if (_user == null) return;
            ShowBusyOverlay();
            try
            {
                await RenderRemoteProfileAndStatsAsync();
                await LoadTimelineDataAsync();
                await LoadIpTrackingDataAsync();
                RefreshInsightsIfActive();
                SelectTab(_activeTabIndex);
            }
            catch (Exception ex)
            {
                UpdateProfileValidationLabel(ex.Message);
            }
            finally
            {
                if (_busyOverlay != null) _busyOverlay.Visible = false;
            }
        }

        private List<object> GetUserUsageData() =>
            _user == null ? new List<object>() : MyUsageStore.UsageRows(_user.Id, dtStart, dtEnd).Cast<object>().ToList();

        private UsageStatistics CalculateUsageStatistics(List<object> items)
        {
            var (total, first, last) = MyUsageStore.Totals(items.OfType<AppUserCurrentUsageDayWise>());
            return new UsageStatistics { TotalTime = total, FirstActivity = first ?? DateTime.MinValue, LastActivity = last ?? DateTime.MinValue };
        }

        private (UsageStatistics Stats, int Rules) BuildLocalProfileStats()
        {
            if (_user == null) return (null, 0);
            return (CalculateUsageStatistics(GetUserUsageData()), MyUsageStore.RulesBrokenCount(_user.Id, dtStart, dtEnd));
        }

        /// <summary>Fills the stat cards and the profile chart; null stats leave the cards as they are.</summary>
        private void UpdateProfileUI(UsageStatistics stats = null, int rulesBroken = 0)
        {
            if (InvokeRequired) { Invoke(new Action(() => UpdateProfileUI(stats, rulesBroken))); return; }
            if (stats == null) return;
            lblProfileTotalTime.Text = FormatHms(stats.TotalTime);
            lblProfilePcActiveTime.Text = FormatHms(Math.Max(0, stats.TotalTime - stats.IdleTime));
            lblProfileIdleTime.Text = FormatHms(stats.IdleTime);
            lblProfileMultimediaTime.Text = FormatHms(stats.MultimediaTime);
            lblProfileYoutubeTime.Text = FormatHms(stats.YoutubeTime);
            lblProfileYoutubeShortsTime.Text = FormatHms(stats.YoutubeShortsTime);
            lblProfileRulesBroken.Text = rulesBroken.ToString();
            lblProfileFirstActivityTs.Text = stats.FirstActivity == DateTime.MinValue ? "-" : stats.FirstActivity.ToString("g");
            lblProfileLastActivityTs.Text = stats.LastActivity == DateTime.MinValue ? "-" : stats.LastActivity.ToString("g");
            _lastStats = stats;
        }

        private static string FormatHms(int seconds) => $"{seconds / 3600}h {seconds / 60 % 60:00}m {seconds % 60:00}s";
        private static string FormatMmSs(int seconds) => $"{seconds / 60:00}:{seconds % 60:00}";
        private static string FormatVerboseMmSs(int seconds) => $"{seconds / 60}m {seconds % 60}s";
        private static DateTime MondayOf(DateTime value) => MyUsageStore.MondayOf(value);

        private void UpdateProfileValidationLabel(string message)
        {
            if (InvokeRequired) { BeginInvoke(new Action(() => UpdateProfileValidationLabel(message))); return; }
            lblSearchValidation.Text = message;
            lblSearchValidation.Visible = !string.IsNullOrEmpty(message);
        }

        // ── Date range, presets and stepper ──────────────────────────────
        private bool ValidateDateRange(DateTime start, DateTime end, Label validationLabel)
        {
            bool ok = start.Date <= end.Date;
            validationLabel.Text = ok ? "" : T("MYUSAGE.VALIDATION.START_AFTER_END", "The start date is after the end date.");
            validationLabel.Visible = !ok;
            return ok;
        }

        private void SetRangeAndSearch(DateTime start, DateTime end)
        {
            _settingRange = true;
            try
            {
                dtStartDate.Value = start.Date;
                dtEndDate.Value = end.Date;
            }
            finally { _settingRange = false; }
            dtStart = start.Date;
            dtEnd = end.Date.AddDays(1).AddSeconds(-1);
            UpdateStepperLook();
            LoadData();
        }

        private void ApplyRangePreset(UsageRangePreset preset)
        {
            _rangePreset = preset;
            if (preset == UsageRangePreset.Custom) { UpdateStepperLook(); return; }
            var (start, end) = MyUsageStore.RangeFor((int)preset, dtEndDate.Value);
            SetRangeAndSearch(start, end);
        }

        private void StepRange(int step)
        {
            var (start, end) = MyUsageStore.Step((int)_rangePreset, dtStartDate.Value, dtEndDate.Value, step);
            SetRangeAndSearch(start, end);
        }

        /// <summary>A date picked by hand makes the range custom; dates the code sets (_settingRange) do not.</summary>
        private void RangeDate_ValueChanged(object sender, EventArgs e)
        {
            if (_settingRange) return;
            _rangePreset = UsageRangePreset.Custom;
            UpdateStepperLook();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (!ValidateDateRange(dtStartDate.Value, dtEndDate.Value, lblSearchValidation)) return;
            _rangePreset = UsageRangePreset.Custom;
            SetRangeAndSearch(dtStartDate.Value, dtEndDate.Value);
        }

        private void BuildRangeStepper()
        {
            if (_presetStrip != null) return;
            Button Make(string key, EventHandler click)
            {
                var b = new Button { Text = key, AutoSize = true, FlatStyle = FlatStyle.Flat, Margin = new Padding(2) };
                b.FlatAppearance.BorderColor = StepperBorder;
                b.Click += click;
                return b;
            }
            _btnPrevRange = Make(T("MYUSAGE.RANGE.PREV", "<"), (s, e) => StepRange(-1));
            _btnPresetDay = Make(T("MYUSAGE.RANGE.DAY", "Day"), (s, e) => ApplyRangePreset(UsageRangePreset.Day));
            _btnPresetWeek = Make(T("MYUSAGE.RANGE.WEEK", "Week"), (s, e) => ApplyRangePreset(UsageRangePreset.Week));
            _btnPresetMonth = Make(T("MYUSAGE.RANGE.MONTH", "Month"), (s, e) => ApplyRangePreset(UsageRangePreset.Month));
            _btnNextRange = Make(T("MYUSAGE.RANGE.NEXT", ">"), (s, e) => StepRange(1));
            _presetStrip = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(8, 0, 0, 0) };
            _presetStrip.Controls.AddRange(new Control[] { _btnPrevRange, _btnPresetDay, _btnPresetWeek, _btnPresetMonth, _btnNextRange });
            flpSearch.Controls.Add(_presetStrip);
        }

        private void UpdateStepperLook()
        {
            foreach (var (button, preset) in new[] { (_btnPresetDay, UsageRangePreset.Day), (_btnPresetWeek, UsageRangePreset.Week), (_btnPresetMonth, UsageRangePreset.Month) })
            {
                if (button == null) continue;
                bool on = _rangePreset == preset;
                button.BackColor = on ? PresetOnBg : SystemColors.Control;
                button.ForeColor = on ? Color.White : PresetOffFg;
            }
        }

        // ── Sub-tab bar ───────────────────────────────────────────────────
        private void ApplyHiddenSubTabs()
        {
            tabCoaching.Visible = ShowCoachingSubTab;
            tabPcActivity.Visible = ShowPcActivitySubTab;
            tabTimeline.Visible = tabIpTracking.Visible = ShowAdvancedSubTabs;
        }

        private void EnsureTabCellsArray()
        {
            if (_tabCells.Length == 0)
                _tabCells = new[] { tabStats, tabSummary, tabPcActivity, tabEmailReport };
        }

        private void ConfigureTabCell(Panel cell, string text, int column)
        {
            var label = cell.Controls.OfType<Label>().FirstOrDefault();
            if (label == null)
            {
                label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = TabFont, Cursor = Cursors.Hand };
                label.Click += (s, e) => SelectTab(column);
                cell.Click += (s, e) => SelectTab(column);
                label.MouseEnter += (s, e) => { _hoverTabIndex = column; PaintTabCells(); };
                label.MouseLeave += (s, e) => { _hoverTabIndex = -1; PaintTabCells(); };
                cell.Controls.Add(label);
            }
            label.Text = text;
            cell.Tag = new TabCellInfo { Index = column, Text = text, ActiveBg = _tabStyles[column % _tabStyles.Length].PillFill };
            if (cell.Parent != tlpTabBar) tlpTabBar.Controls.Add(cell, column, 0);
        }

        private void LocalizeTabCells()
        {
            EnsureTabCellsArray();
            for (int i = 0; i < _tabCells.Length; i++) ConfigureTabCell(_tabCells[i], T(_tabTextKeys[i], TabFallbackText[i]), i);
            PaintTabCells();
        }

        private void PaintTabCells()
        {
            for (int i = 0; i < _tabCells.Length; i++)
            {
                var style = _tabStyles[i % _tabStyles.Length];
                _tabCells[i].BackColor = i == _activeTabIndex ? style.PillFill : i == _hoverTabIndex ? style.Separator : style.IdleBg;
                _tabCells[i].ForeColor = i == _activeTabIndex ? style.TextLight : style.Bottom;
            }
        }

        private void SelectTab(int index)
        {
            if (_suppressTabReentry) return;
            _suppressTabReentry = true;
            try
            {
                EnsureTabCellsArray();
                _activeTabIndex = Math.Max(0, Math.Min(index, _tabCells.Length - 1));
                PaintTabCells();
                HidePcActivityStatsPanel();
                HideInsightsPanel();
                if (_emailReportHost != null) _emailReportHost.Visible = false;
                pnlChartControls.Visible = _activeTabIndex == 1;
                switch (_activeTabIndex)
                {
                    case 0: ShowStatsView(); break;
                    case 1: ActivateView(rbTimeline.Checked ? rbTimeline : rbIpTracking.Checked ? rbIpTracking : rbSummary, null); break;
                    case 2: _ = LoadPcActivityAsync(false); break;
                    default: ActivateEmailReportView(); break;
                }
            }
            finally { _suppressTabReentry = false; }
        }

        // ── Views ─────────────────────────────────────────────────────────
        private void ShowOnly(Control visible)
        {
            foreach (Control c in new Control[] { tableLayoutPanelStats, chartActivityTimeline, sfdgvIpTracking })
                c.Visible = c == visible;
            visible?.BringToFront();
        }

        private void ShowStatsView()
        {
            ShowOnly(tableLayoutPanelStats);
            if (_pnlInsightsHost != null && _user != null) ShowInsightsHost();
        }

        /// <summary>Shows the view of the checked chart radio, then runs the caller's follow-up.</summary>
        private void ActivateView(RadioButton radio, Action after)
        {
            if (radio != null && !radio.Checked) radio.Checked = true;
            _isIpTrackingView = radio == rbIpTracking;
            _isTimelineView = radio == rbTimeline || radio == rbSystemTimeline;
            pnlTimeSlotControls.Visible = _isTimelineView;
            if (_isIpTrackingView) ShowOnly(sfdgvIpTracking);
            else if (_isTimelineView) { DrawTimeline(); ShowOnly(chartActivityTimeline); }
            else ShowSummaryChart();
            after?.Invoke();
        }

        private void ChartView_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton rb && rb.Checked && _activeTabIndex == 1) ActivateView(rb, null);
        }

        private static Chart ResetChart(Chart chart)
        {
            chart.Series.Clear();
            chart.Titles.Clear();
            if (chart.ChartAreas.Count == 0) chart.ChartAreas.Add(new ChartArea("Main"));
            return chart;
        }

        /// <summary>Seconds of use per app over the range, largest first, as a bar chart.</summary>
        private void ShowSummaryChart()
        {
            var series = new Series("Apps") { ChartType = SeriesChartType.Column };
            foreach (var (app, seconds) in _appSummary.Take(15)) series.Points.AddXY(app, Math.Round(seconds / 60.0, 1));
            ResetChart(chartActivityTimeline).Series.Add(series);
            ShowOnly(chartActivityTimeline);
        }

        /// <summary>The given figures as the profile chart; the last value is the chart's sixth column.</summary>
        private void ShowSummaryChart(UsageStatistics stats, int other)
        {
            if (stats == null) return;
            ShowProfileUsageChart(chartActivityTimeline, stats.TotalTime, stats.IdleTime, stats.MultimediaTime, stats.YoutubeTime, stats.YoutubeShortsTime, other);
            ShowOnly(chartActivityTimeline);
        }

        private void ShowProfileUsageChart(Chart chart, int total, int idle, int multimedia, int youtube, int shorts, int other)
        {
            var series = new Series("Profile") { ChartType = SeriesChartType.Column };
            int[] values = { total, idle, multimedia, youtube, shorts, other };
            string[] names = { "Total", "Idle", "Multimedia", "YouTube", "Shorts", "Other" };
            for (int i = 0; i < values.Length; i++) series.Points.AddXY(names[i], Math.Round(values[i] / 60.0, 1));
            ResetChart(chart).Series.Add(series);
        }

        private async Task LoadTimelineDataAsync()
        {
            if (_user == null) return;
            int userId = _user.Id; DateTime start = dtStart, end = dtEnd; int minutes = _timeSlotMinutes;
            var rows = await Task.Run(() => MyUsageStore.UsageRows(userId, start, end));
            _appSummary = await Task.Run(() => MyUsageStore.AppSummary(rows));
            _timeSlotData = MyUsageStore.Slots(rows, minutes).Select(s => new TimeSlotData { SlotStart = s.Slot, TotalSeconds = s.Seconds }).ToList();
            if (_activeTabIndex == 1 && !_isIpTrackingView)
            {
                if (_isTimelineView) DrawTimeline(); else ShowSummaryChart();
            }
        }

        private void DrawTimeline()
        {
            var series = new Series("Apps timeline") { ChartType = SeriesChartType.Column };
            foreach (var slot in _timeSlotData ?? new List<TimeSlotData>())
                series.Points.AddXY(slot.SlotStart.ToString("dd MMM HH:mm"), Math.Round(slot.TotalSeconds / 60.0, 1));
            var chart = ResetChart(chartActivityTimeline);
            chart.Series.Add(series);
            if (series.Points.Count > 0)
                chart.ChartAreas[0].AxisY.Interval = CalculateYAxisInterval((int)Math.Ceiling(series.Points.Max(p => p.YValues[0])));
        }

        /// <summary>About five gridlines up to the given maximum, never less than 1.</summary>
        private int CalculateYAxisInterval(int maxValue) => Math.Max(1, (int)Math.Ceiling(maxValue / 5.0));

        private void InitializeTimeSlotComboBox()
        {
            cmbTimeSlot.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTimeSlot.Items.Clear();
            foreach (int m in new[] { 15, 30, 60, 120 }) cmbTimeSlot.Items.Add(m);
            cmbTimeSlot.SelectedItem = 60;
            _timeSlotMinutes = 60;
            cmbTimeSlot.SelectedIndexChanged += (s, e) =>
            {
                _timeSlotMinutes = (int)cmbTimeSlot.SelectedItem;
                _ = LoadTimelineDataAsync();
            };
        }

        // ── IP tracking list ──────────────────────────────────────────────
        private void InitializeIpTrackingGrid()
        {
            sfdgvIpTracking.AutoGenerateColumns = false;
            foreach (var (name, key) in new[] { ("IPAddress", T("MYUSAGE.IP.ADDRESS", "IP address")), ("Application", T("MYUSAGE.IP.LOCATION", "Location")), ("FirstSeen", T("MYUSAGE.IP.FIRST_SEEN", "First seen")), ("LastChecked", T("MYUSAGE.IP.LAST_CHECKED", "Last checked")) })
                sfdgvIpTracking.Columns.Add(new GridTextColumn { MappingName = name, HeaderText = key });
            ConfigureInternetTableUI();
        }

        private async Task LoadIpTrackingDataAsync()
        {
            if (_user == null) return;
            int userId = _user.Id; DateTime start = dtStart, end = dtEnd;
            var logs = await Task.Run(() => MyUsageStore.IpLogs(userId, start, end));
            int id = 1;
            sfdgvIpTracking.DataSource = logs.GroupBy(l => l.IPAddress).Select(g => new IpTrackingDisplay
            {
                Id = id++, IPAddress = g.Key ?? "", Ip = g.Key ?? "", Application = g.First().IpCityStateCountry ?? "",
                FirstSeen = g.Min(l => l.dtTs), LastChecked = g.Max(l => l.LastCheckTime ?? l.dtTs), When = g.Max(l => l.dtTs), IpCount = g.Count()
            }).ToList();
        }

        private void CopySelectedRowToClipboard()
        {
            if (sfdgvIpTracking.SelectedItem is IpTrackingDisplay row)
                CopyToClipboard(string.Join("\t", row.IPAddress, row.Application, row.FirstSeen.ToString("g"), row.LastChecked.ToString("g")));
        }

        private void CopyCellValueToClipboard()
        {
            string text = sfdgvIpTracking.CopySelectionToString(false);
            if (!string.IsNullOrEmpty(text)) CopyToClipboard(text);
        }

        // ── PC activity ───────────────────────────────────────────────────
        private async Task LoadPcActivityAsync(bool forceReload)
        {
            if (_user == null) return;
            if (!forceReload && _pcSummary != null && _pcSummaryRange == (dtStart, dtEnd)) { ShowPcActivity(); return; }
            // The range stops now: hours still to come are neither on nor tracked.
            int userId = _user.Id; DateTime start = dtStart, end = dtEnd.AddSeconds(1) < DateTime.Now ? dtEnd.AddSeconds(1) : DateTime.Now;
            const int minutes = 5;
            var (events, pc, track) = await Task.Run(() =>
            {
                var events = SystemStateAnalytics.LoadEventsInRange(start, end);
                return (events, SystemStateAnalytics.BuildPcStateBuckets(events, start, end, minutes),
                        SystemStateAnalytics.BuildTrackingBuckets(SystemStateAnalytics.LoadActivityTimestampsInRange(userId, start, end), start, end, minutes));
            });
            double span = Math.Max(1, (end - start).TotalMinutes);
            var on = TimeSpan.FromMinutes(pc.Count(b => b.PcState == PcState.On) * minutes);
            var tracked = TimeSpan.FromMinutes(track.Count(b => b.TrackingWasActive) * minutes);
            var trackRun = track.AsEnumerable().Reverse().TakeWhile(b => b.TrackingWasActive).Count();
            _pcSummary = new PcActivitySummary
            {
                PeriodStart = start, PeriodEnd = end, TotalPcOnInRange = on, TotalTrackingInRange = tracked,
                PcOnPercent = on.TotalMinutes * 100 / span, TrackingPercent = tracked.TotalMinutes * 100 / span,
                PcRunningSinceTimestamp = SystemStateAnalytics.PcOnSince(events, end),
                AppRunningSinceDuration = trackRun > 0 ? TimeSpan.FromMinutes(trackRun * minutes) : null,
            };
            _pcSummaryRange = (dtStart, dtEnd);
            var pcSeries = new Series("PC on") { ChartType = SeriesChartType.Line };
            var trackSeries = new Series("Tracking") { ChartType = SeriesChartType.Line };
            for (int i = 0; i < pc.Count; i++)
            {
                pcSeries.Points.AddXY(pc[i].WindowStart, pc[i].PcState == PcState.On ? 1 : 0);
                trackSeries.Points.AddXY(track[i].WindowStart, track[i].TrackingWasActive ? 0.5 : 0);
            }
            var chart = ResetChart(chartActivityTimeline);
            chart.Series.Add(pcSeries);
            chart.Series.Add(trackSeries);
            if (_activeTabIndex == 2) ShowPcActivity();
        }

        private void ShowPcActivity()
        {
            HideInsightsPanel();
            ShowOnly(chartActivityTimeline);
            EnsurePcActivityStatsPanel();
            var s = _pcSummary;
            _lblPcSince.Text = s?.PcRunningSinceTimestamp?.ToString("g") ?? "-";
            _lblAppSince.Text = s?.AppRunningSinceDuration is TimeSpan d ? FormatHms((int)d.TotalSeconds) : "-";
            _lblTotalPcOn.Text = s == null ? "-" : $"{FormatHms((int)s.TotalPcOnInRange.TotalSeconds)} ({s.PcOnPercent:0}%)";
            _lblTotalTracking.Text = s == null ? "-" : $"{FormatHms((int)s.TotalTrackingInRange.TotalSeconds)} ({s.TrackingPercent:0}%)";
            _pnlPcActivityStats.Visible = true;
            pnlMain.Controls.SetChildIndex(_pnlPcActivityStats, 1);
            ApplyPcActivityLayout(stats: true);
        }

        private void EnsurePcActivityStatsPanel()
        {
            if (_pnlPcActivityStats != null && !_pnlPcActivityStats.IsDisposed) return;
            _pnlPcActivityStats = new Panel { Dock = DockStyle.Top, Height = PcActivityStatsHeight, Visible = false };
            Label Cap(string text) => new Label { Text = text, AutoSize = true, ForeColor = SUBTLE_FG };
            Label Val() => new Label { AutoSize = true, Font = new Font(Font.FontFamily, 11f, FontStyle.Bold), Text = "-" };
            _capPcSince = Cap(T("MYUSAGE.PC.SINCE", "PC on since")); _lblPcSince = Val();
            _capAppSince = Cap(T("MYUSAGE.APP.SINCE", "Tracking for")); _lblAppSince = Val();
            _capTotalPcOn = Cap(T("MYUSAGE.PC.TOTAL_ON", "PC on in range")); _lblTotalPcOn = Val();
            _capTotalTracking = Cap(T("MYUSAGE.TRACKING.TOTAL", "Tracked in range")); _lblTotalTracking = Val();
            _capInfoIcon = new Label { Text = "ⓘ", AutoSize = true };
            toolTip1.SetToolTip(_capInfoIcon, T("MYUSAGE.PC.INFO", "PC on: time the computer was running. Tracked: time with recorded activity."));
            _pnlPcActivityStats.Controls.AddRange(new Control[] { _capPcSince, _lblPcSince, _capAppSince, _lblAppSince, _capTotalPcOn, _lblTotalPcOn, _capTotalTracking, _lblTotalTracking, _capInfoIcon });
            LayoutPcStatsHorizontally();
            pnlMain.Controls.Add(_pnlPcActivityStats);
        }

        private void LocalizePcActivityStats()
        {
            if (_pnlPcActivityStats == null) return;
            _capPcSince.Text = T("MYUSAGE.PC.SINCE", "PC on since");
            _capAppSince.Text = T("MYUSAGE.APP.SINCE", "Tracking for");
            _capTotalPcOn.Text = T("MYUSAGE.PC.TOTAL_ON", "PC on in range");
            _capTotalTracking.Text = T("MYUSAGE.TRACKING.TOTAL", "Tracked in range");
        }

        /// <summary>Four caption/value pairs side by side, each a quarter of the strip's width.</summary>
        private void LayoutPcStatsHorizontally()
        {
            if (_pnlPcActivityStats == null) return;
            int w = Math.Max(120, _pnlPcActivityStats.Width / 4);
            var pairs = new[] { (_capPcSince, _lblPcSince), (_capAppSince, _lblAppSince), (_capTotalPcOn, _lblTotalPcOn), (_capTotalTracking, _lblTotalTracking) };
            for (int i = 0; i < pairs.Length; i++)
            {
                pairs[i].Item1.Location = new Point(12 + i * w, 16);
                pairs[i].Item2.Location = new Point(12 + i * w, 44);
            }
            _capInfoIcon.Location = new Point(Math.Max(0, _pnlPcActivityStats.Width - 24), 4);
        }

        private void HidePcActivityStatsPanel()
        {
            if (_pnlPcActivityStats != null) _pnlPcActivityStats.Visible = false;
            ApplyPcActivityLayout(stats: false);
        }

        /// <summary>With the stats strip shown, the chart keeps at least its minimum height.</summary>
        private void ApplyPcActivityLayout(bool stats)
        {
            chartActivityTimeline.MinimumSize = stats ? new Size(0, PcActivityMinChartHeight) : Size.Empty;
            ResizePcActivityChart();
        }

        private void ResizePcActivityChart()
        {
            LayoutPcStatsHorizontally();
            ForceMainReflow();
        }

        private void HookPcActivityResize()
        {
            if (_pcResizeHooked) return;
            _pcResizeHooked = true;
            pnlMain.Resize += (s, e) => ResizePcActivityChart();
        }

        private void ForceMainReflow()
        {
            pnlMain.PerformLayout();
            pnlMain.Invalidate(true);
        }

        // ── Email report (WPF view in an ElementHost) and the section chrome ──
        private void ActivateEmailReportView()
        {
            if (_emailReportHost == null && !Dashboard.Tabs.WpfHosting.TryHost(HostEmailReportView))
                return;
            _emailReportView?.PrepareForUser(_user);
            ShowOnly(null);
            _emailReportHost.Visible = true;
            _emailReportHost.BringToFront();
        }

        private void HostEmailReportView()
        {
            var view = new MyActivityReportView();
            _emailReportView = view;
            _emailReportHost = new ElementHost { Dock = DockStyle.Fill, Child = view };
            pnlMain.Controls.Add(_emailReportHost);
        }

        private void HostWpfChromeStrip()
        {
            if (_chromeHost != null) return;
            Dashboard.Tabs.WpfHosting.TryHost(() =>
            {
                var chrome = new SectionTitleChromeView { Title = T("MYUSAGE.TITLE", "My Usage"), Subtitle = T("MYUSAGE.SUBTITLE", "Your computer use for the chosen dates") };
                _chrome = chrome;
                _chromeHost = new ElementHost { Dock = DockStyle.Top, Height = 56, Child = chrome };
                Controls.Add(_chromeHost);
            });
        }

        private void ShowBusyOverlay()
        {
            if (_busyOverlay == null)
            {
                _busyOverlay = new Panel { Dock = DockStyle.Top, Height = 4, BackColor = TabSelectedAccent };
                pnlMain.Controls.Add(_busyOverlay);
            }
            _busyOverlay.Visible = true;
            _busyOverlay.BringToFront();
        }

        // ── Insights ──────────────────────────────────────────────────────
        private void EnsureInsightsPanel()
        {
            if (_pnlInsightsHost != null) return;
            _lblInsightsHeader = new Label { Text = T("MYUSAGE.INSIGHTS.HEADER", "Insights"), Dock = DockStyle.Top, Height = 24, ForeColor = HEADER_FG };
            _lblInsightsEmpty = new Label { Text = T("MYUSAGE.INSIGHTS.EMPTY", "No insights for this range."), AutoSize = true, ForeColor = SUBTLE_FG };
            _pnlInsights = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            _pnlInsightsHost = new Panel { Dock = DockStyle.Right, Width = 320, BackColor = INSIGHTS_BG, Visible = false };
            _pnlInsightsHost.Controls.Add(_pnlInsights);
            _pnlInsightsHost.Controls.Add(_lblInsightsHeader);
            pnlMain.Controls.Add(_pnlInsightsHost);
        }

        private void RebuildInsightCards()
        {
            EnsureInsightsPanel();
            _pnlInsights.Controls.Clear();
            var insights = _user == null ? new List<Insight>() : InsightEngine.ForKid(_user, dtEnd.Date, 5);
            if (insights.Count == 0) _pnlInsights.Controls.Add(_lblInsightsEmpty);
            foreach (var insight in insights)
            {
                var card = new Label
                {
                    AutoSize = false, Width = 290, Height = 64, BorderStyle = BorderStyle.FixedSingle,
                    ForeColor = SEVERITY_ACCENT[Math.Min(SEVERITY_ACCENT.Length - 1, (int)(insight.Severity * SEVERITY_ACCENT.Length))],
                    Text = KindCaption(insight.Kind) + Environment.NewLine + InsightRenderer.Render(insight, InsightLocale.En),
                };
                _pnlInsights.Controls.Add(card);
            }
        }

        private static string KindCaption(InsightKind kind) => T("MYUSAGE.INSIGHT." + kind.ToString().ToUpperInvariant(), kind.ToString());

        /// <summary>The translation of key, or the English text while the key has no entry.</summary>
        private static string T(string key, string english) { string t = L.Get(key); return t == key ? english : t; }
        private static readonly string[] TabFallbackText = { "Stats", "Summary", "PC Activity", "Email report" };

        private void RefreshInsightsIfActive()
        {
            if (_activeTabIndex != 0 || _user == null) return;
            RebuildInsightCards();
            ShowInsightsHost();
        }

        // Docked just above the fill view (index 0), below the top strips, so it sits beside the view.
        private void ShowInsightsHost()
        {
            _pnlInsightsHost.Visible = true;
            pnlMain.Controls.SetChildIndex(_pnlInsightsHost, 1);
        }

        private void HideInsightsPanel()
        {
            if (_pnlInsightsHost != null) _pnlInsightsHost.Visible = false;
        }

        // ── Small builders ────────────────────────────────────────────────
        /// <summary>A stat card (caption over value); configure places it. Returns the value label.</summary>
        private static Label BuildStatCard(string title, string value, out Label titleLabel, out Label valueLabel, Action<Control> configure)
        {
            titleLabel = new Label { Text = title, AutoSize = true };
            valueLabel = new Label { Text = value, AutoSize = true, Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f, FontStyle.Bold) };
            var card = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            card.Controls.Add(titleLabel);
            card.Controls.Add(valueLabel);
            configure?.Invoke(card);
            return valueLabel;
        }

        /// <summary>A grey card for a day with no data in a day strip.</summary>
        private static Control BuildPlaceholderCard(DateTime date, int index) =>
            new Label { Name = "placeholder" + index, Text = date.ToString("ddd dd"), ForeColor = Color.Gray, AutoSize = false, Size = new Size(64, 48), TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };

        /// <summary>True when every sampled pixel equals the first one (nothing drawn).</summary>
        private bool IsBitmapBlank(Bitmap bitmap)
        {
            if (bitmap == null) return true;
            Color first = bitmap.GetPixel(0, 0);
            for (int y = 0; y < bitmap.Height; y += Math.Max(1, bitmap.Height / 20))
                for (int x = 0; x < bitmap.Width; x += Math.Max(1, bitmap.Width / 20))
                    if (bitmap.GetPixel(x, y).ToArgb() != first.ToArgb()) return false;
            return true;
        }

        private void LocalizeUi()
        {
            label1.Text = T("MYUSAGE.FROM", "From");
            label2.Text = T("MYUSAGE.TO", "To");
            btnSearch.Text = T("MYUSAGE.SEARCH", "Search");
            grpChartView.Text = T("MYUSAGE.CHART_VIEW", "Chart view");
            rbSummary.Text = T("MYUSAGE.VIEW.SUMMARY", "Summary");
            rbTimeline.Text = T("MYUSAGE.VIEW.TIMELINE", "Timeline");
            rbSystemTimeline.Text = T("MYUSAGE.VIEW.SYSTEM_TIMELINE", "System timeline");
            rbIpTracking.Text = T("MYUSAGE.VIEW.IP_TRACKING", "IP tracking");
            label22.Text = T("MYUSAGE.TIME_SLOT", "Time slot");
            LocalizeTabCells();
            LocalizePcActivityStats();
        }

        private UsageStatistics _lastStats;
        private List<(string App, int Seconds)> _appSummary = new List<(string App, int Seconds)>();
        private PcActivitySummary _pcSummary;
        private (DateTime, DateTime) _pcSummaryRange;
    }
}
