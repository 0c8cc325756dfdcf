using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro
{
    // The designer part the first commit lacks: the constructor, the palette statics and an
    // InitializeComponent that creates and lays out the fields the tab's pieces use.
    public partial class ucMyUsageTab
    {
        static ucMyUsageTab()
        {
            INSIGHTS_BG = Color.FromArgb(248, 250, 252);
            CARD_BORDER = Color.FromArgb(226, 232, 240);
            HEADER_FG = Color.FromArgb(15, 23, 42);
            SUBTLE_FG = Color.FromArgb(100, 116, 139);
            SEVERITY_ACCENT = new[] { Color.FromArgb(34, 197, 94), Color.FromArgb(234, 179, 8), Color.FromArgb(249, 115, 22), Color.FromArgb(220, 38, 38) };
            IdleCountdownColor = Color.FromArgb(100, 116, 139);
            IdleCountdownDoneColor = Color.FromArgb(220, 38, 38);
            IdleElapsedColor = Color.FromArgb(100, 116, 139);
            IdleElapsedIdleColor = Color.FromArgb(234, 179, 8);
            ShowAdvancedSubTabs = true;
            ShowCoachingSubTab = false;
            ShowPcActivitySubTab = true;
            PresetOnBg = UtilityColorManager.GetColorOrFallback("NAVY/ACCENT_HEX_INT");
            PresetOffFg = Color.FromArgb(15, 23, 42);
            StepperBorder = UtilityColorManager.GetColorOrFallback("NEUTRAL_GREY/BORDER_HEX_INT");
        }

        public ucMyUsageTab()
        {
            InitializeComponent();
            BuildRangeStepper();
            ApplyHiddenSubTabs();
            InitializeTimeSlotComboBox();
            InitializeIpTrackingGrid();
            LocalizeUi();
            HookPcActivityResize();
            ApplyRangePreset(UsageRangePreset.Day);
            SelectTab(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new ToolTip(components);
            pnlMain = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

            // sub-tab bar: one column per cell
            pnlTabBar = new Panel { Dock = DockStyle.Top, Height = 40 };
            tlpTabBar = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 1, ColumnCount = 4 };
            for (int i = 0; i < 4; i++) tlpTabBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            tabStats = new Panel { Name = "tabStats", Dock = DockStyle.Fill, Margin = new Padding(1) };
            tabSummary = new Panel { Name = "tabSummary", Dock = DockStyle.Fill, Margin = new Padding(1) };
            tabPcActivity = new Panel { Name = "tabPcActivity", Dock = DockStyle.Fill, Margin = new Padding(1) };
            tabEmailReport = new Panel { Name = "tabEmailReport", Dock = DockStyle.Fill, Margin = new Padding(1) };
            tabCoaching = new Panel { Name = "tabCoaching", Visible = false };
            tabTimeline = new Panel { Name = "tabTimeline", Visible = false };
            tabIpTracking = new Panel { Name = "tabIpTracking", Visible = false };
            pnlTabBar.Controls.Add(tlpTabBar);

            // date range search
            pnlSearch = new Panel { Dock = DockStyle.Top, Height = 64 };
            flpSearch = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, WrapContents = false };
            label1 = new Label { Text = "From", AutoSize = true, Margin = new Padding(6, 10, 3, 0) };
            dtStartDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            label2 = new Label { Text = "To", AutoSize = true, Margin = new Padding(6, 10, 3, 0) };
            dtEndDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            btnSearch = new Button { Text = "Search", AutoSize = true };
            btnSearch.Click += btnSearch_Click;
            dtStartDate.ValueChanged += RangeDate_ValueChanged;
            dtEndDate.ValueChanged += RangeDate_ValueChanged;
            btnDetailedTimeline = new Button { Text = "Timeline", AutoSize = true };
            btnDetailedTimeline.Click += (s, e) => { SelectTab(1); ActivateView(rbTimeline, null); };
            flpSearch.Controls.AddRange(new Control[] { label1, dtStartDate, label2, dtEndDate, btnSearch, btnDetailedTimeline });
            lblSearchValidation = new Label { Dock = DockStyle.Bottom, Height = 20, ForeColor = Color.FromArgb(220, 38, 38), Visible = false };
            pnlSearch.Controls.Add(lblSearchValidation);
            pnlSearch.Controls.Add(flpSearch);

            // chart view choice and time slot
            pnlChartControls = new Panel { Dock = DockStyle.Top, Height = 56 };
            grpChartView = new GroupBox { Text = "Chart view", Dock = DockStyle.Left, Width = 520 };
            rbSummary = new RadioButton { Text = "Summary", Checked = true, AutoSize = true, Location = new Point(10, 22) };
            rbTimeline = new RadioButton { Text = "Timeline", AutoSize = true, Location = new Point(130, 22) };
            rbSystemTimeline = new RadioButton { Text = "System timeline", AutoSize = true, Location = new Point(250, 22) };
            rbIpTracking = new RadioButton { Text = "IP tracking", AutoSize = true, Location = new Point(400, 22) };
            foreach (var rb in new[] { rbSummary, rbTimeline, rbSystemTimeline, rbIpTracking }) rb.CheckedChanged += ChartView_CheckedChanged;
            grpChartView.Controls.AddRange(new Control[] { rbSummary, rbTimeline, rbSystemTimeline, rbIpTracking });
            pnlTimeSlotControls = new Panel { Dock = DockStyle.Left, Width = 220, Visible = false };
            label22 = new Label { Text = "Time slot", AutoSize = true, Location = new Point(10, 22) };
            cmbTimeSlot = new ComboBox { Location = new Point(90, 18), Width = 80 };
            pnlTimeSlotControls.Controls.AddRange(new Control[] { label22, cmbTimeSlot });
            pnlChartControls.Controls.Add(pnlTimeSlotControls);
            pnlChartControls.Controls.Add(grpChartView);

            // stat cards: picture, caption and value in each flow panel, three to a row
            tableLayoutPanelStats = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3, AutoScroll = true, Padding = new Padding(8) };
            for (int i = 0; i < 3; i++)
            {
                tableLayoutPanelStats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33f));
                tableLayoutPanelStats.RowStyles.Add(new RowStyle(SizeType.Absolute, 96f));
            }
            FlowLayoutPanel Card(out PictureBox pic, out Label caption, out Label value, string text)
            {
                pic = new PictureBox { Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
                caption = new Label { Text = text, AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
                value = new Label { Text = "-", AutoSize = true, Font = new Font(Font.FontFamily, 12f, FontStyle.Bold) };
                var card = new FlowLayoutPanel { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle, Margin = new Padding(6) };
                card.Controls.AddRange(new Control[] { pic, caption, value });
                card.SetFlowBreak(caption, true);
                return card;
            }
            flowLayoutPanel12 = Card(out pictureBox2, out label9, out lblProfileTotalTime, "Total time");
            flowLayoutPanel13 = Card(out pictureBox5, out label11, out lblProfilePcActiveTime, "Active time");
            flowLayoutPanel14 = Card(out pictureBox6, out label13, out lblProfileIdleTime, "Idle time");
            flowLayoutPanel15 = Card(out pictureBox7, out label15, out lblProfileMultimediaTime, "Multimedia");
            flowLayoutPanel25 = Card(out pictureBox11, out label14, out lblProfileYoutubeTime, "YouTube");
            flowLayoutPanel29 = Card(out pictureBox12, out label18, out lblProfileYoutubeShortsTime, "YouTube Shorts");
            flowLayoutPanel16 = Card(out pictureBox8, out label17, out lblProfileRulesBroken, "Rules broken");
            flowLayoutPanel17 = Card(out pictureBox9, out label19, out lblProfileFirstActivityTs, "First activity");
            flowLayoutPanel18 = Card(out pictureBox10, out label21, out lblProfileLastActivityTs, "Last activity");
            var cards = new[] { flowLayoutPanel12, flowLayoutPanel13, flowLayoutPanel14, flowLayoutPanel15, flowLayoutPanel25, flowLayoutPanel29, flowLayoutPanel16, flowLayoutPanel17, flowLayoutPanel18 };
            for (int i = 0; i < cards.Length; i++) tableLayoutPanelStats.Controls.Add(cards[i], i % 3, i / 3);

            chartActivityTimeline = new Chart { Dock = DockStyle.Fill, Visible = false };
            chartActivityTimeline.ChartAreas.Add(new ChartArea("Main"));
            sfdgvIpTracking = new SfDataGrid { Dock = DockStyle.Fill, Visible = false };

            // fill views first, then the top strips (the last added docks first, at the top)
            pnlMain.Controls.Add(tableLayoutPanelStats);
            pnlMain.Controls.Add(chartActivityTimeline);
            pnlMain.Controls.Add(sfdgvIpTracking);
            pnlMain.Controls.Add(pnlChartControls);
            pnlMain.Controls.Add(pnlSearch);
            pnlMain.Controls.Add(pnlTabBar);
            Controls.Add(pnlMain);
            Name = "ucMyUsageTab";
            Size = new Size(1000, 640);
        }
    }
}
