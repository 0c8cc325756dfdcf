/*
 * A rules-broken tab control that lists rule violations for a date range in a Syncfusion grid,
 * driven by a hosted WPF chrome that holds the title, date pickers, filter box and an extra
 * cleanup button. The chrome's search and filter events feed LoadData, which reads dates and
 * filter text into fields, serializes loads through a task chain and discards stale requests by
 * generation number. After the local rows are loaded, rows from other PCs may be fetched, filtered
 * and merged into the grid. The Ctrl+C shortcut and the context menu copy the selected row as
 * text.
 */
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Dashboard.RulesBroken;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Localization;
using SeldeTro.UtilityFolder;

namespace SeldeTro
{
    public partial class ucRulesBrokenTab : UserControl
    {
        /// <summary>
        /// Nothing loads while this is null, because LoadData returns before any work.
        /// </summary>
        private User? _user;
        private DateTime dtStart = DateTime.Today;
        private DateTime dtEnd = DateTime.Today;
        private string filterText = string.Empty;
        /// <summary>
        /// ElementHost holding the WPF chrome; it is docked at the top and sets where pnlMain
        /// begins.
        /// </summary>
        private Control? _chromeHost;
        /// <summary>
        /// Held as dynamic so members such as SetLoading and ShowRemoteFetchStatus bind at run
        /// time; null when no chrome was created.
        /// </summary>
        private dynamic? _chrome;
        private Panel? _gridLoadingOverlay;
        /// <summary>
        /// Completes when the most recent load finishes, so each new load waits for the one before
        /// it.
        /// </summary>
        private Task _loadChain = Task.CompletedTask;
        /// <summary>
        /// Incremented by every LoadData call; a load that sees a higher value has been superseded.
        /// </summary>
        private int _loadGeneration;

        public ucRulesBrokenTab()
        {
            InitializeComponent();
            WpfHosting.TryHost(HostWpfChrome);
            LocalizeUi();
            LocalizationManager.CultureChanged += OnCultureChanged;
            Disposed += OnDisposed;
        }

        #region Form Functions
        private void LocalizeUi()
        {
            // The chrome exists only if HostWpfChrome ran, so its labels are refreshed only in
            // that case.
            if (_chrome != null)
            {
                _chrome.Title = L.Get("RulesBroken.Title");
                _chrome.ShowExtraButton(L.Get("RulesBroken.ToggleRemote"));
            }
            btnSearch.Text = L.Get("Search.Button");
            txtFilter.PlaceholderText = L.Get("Filter.Placeholder");
        }

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            if (IsDisposed) return;
            // CultureChanged may be raised off the UI thread, so the update is marshalled to the
            // control's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }

        private void HostWpfChrome()
        {
            // The chrome supplies its own date and filter inputs, so the WinForms panels are
            // hidden and its events reuse the same handlers.
            pnlSearch.Visible = false;
            pnlFilter.Visible = false;
            var chrome = new GridTabChromeView();
            _chrome = chrome;
            chrome.Title = L.Get("RulesBroken.Title");
            chrome.SearchRequested += btnSearch_Click;
            chrome.FilterChanged += txtFilter_TextChanged;
            chrome.ShowExtraButton(L.Get("RulesBroken.ToggleRemote"));
            chrome.ExtraButtonClicked += Chrome_ExtraButtonClicked;
            _chromeHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Top,
                AutoSize = false,
                Child = chrome
            };
            Controls.Add(_chromeHost);
            _chromeHost.BringToFront();
            _chromeHost.SizeChanged += (_, _) => ForceMainReflow();
            ForceMainReflow();
            SizeChanged += (_, _) => ForceMainReflow();
            HandleCreated += (_, _) => ForceMainReflow();
        }

        /// <summary>
        /// Docking the panel as Fill does not place it below the ElementHost, so pnlMain is
        /// positioned by hand. For example, with a 1100x650 client area and a host bottom of 80, it
        /// gets bounds (0, 80, 1100, 570).
        /// </summary>
        private void ForceMainReflow()
        {
            if (pnlMain == null || _chromeHost == null) return;
            var client = ClientSize;
            if (client.Width <= 0 || client.Height <= 0) return;
            int top = _chromeHost.Bottom;
            // Before layout runs, Bottom can still be 0, so the host's height is used as the top
            // edge.
            if (top <= 0)
                top = _chromeHost.Height;
            pnlMain.SuspendLayout();
            pnlMain.Dock = DockStyle.None;
            pnlMain.SetBounds(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top));
            pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlMain.ResumeLayout(true);
        }

        private void ucRulesBrokenTab_Load(object? sender, EventArgs e)
        {
            UxHelpers.AttachFloatingHelpIcon(this, "RulesBroken", "Rules Broken", "Lists every rule violation recorded for the selected period.");
            ConfigureGrid();
            LoadData();
        }

        /// <summary>
        /// The grid's own copy is turned off so that Ctrl+C goes only through
        /// CopySelectedRowToClipboard.
        /// </summary>
        private void ConfigureGrid()
        {
            sfdgvRulebroken.Dock = DockStyle.Fill;
            sfdgvRulebroken.ConfigureRulesBroken();
            sfdgvRulebroken.CopyOption = CopyOptions.None;
            sfdgvRulebroken.PasteOption = PasteOptions.None;
            SetupContextMenu();
            sfdgvRulebroken.KeyDown += SfDgvRulebroken_KeyDown;
        }

        private void SetupContextMenu()
        {
            var contextMenu = new ContextMenuStrip();

            var copyItem = new ToolStripMenuItem(L.Get("Toolbar.CopySelected"), null, (s, e) => CopySelectedRowToClipboard());
            copyItem.ShortcutKeys = Keys.Control | Keys.C;

            contextMenu.Items.Add(copyItem);

            sfdgvRulebroken.ContextMenuStrip = contextMenu;
        }

        private void SfDgvRulebroken_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.Control && !e.Shift && e.KeyCode == Keys.C)
            {
                CopySelectedRowToClipboard();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds one "Header : value" line for each visible column whose MappingName matches a
        /// property of the selected item. Columns with no matching property are skipped, and dates
        /// use a fixed sortable format. Any failure is logged and not rethrown.
        /// </summary>
        private void CopySelectedRowToClipboard()
        {
            try
            {
                var selectedItem = sfdgvRulebroken.SelectedItem;
                if (selectedItem == null) return;

                var lines = new List<string>();
                foreach (GridColumn column in sfdgvRulebroken.Columns)
                {
                    if (!column.Visible) continue;
                    System.Reflection.PropertyInfo? property = selectedItem.GetType().GetProperty(column.MappingName);
                    if (property == null) continue;
                    var raw = property.GetValue(selectedItem);
                    string value = raw?.ToString() ?? string.Empty;
                    if (raw is DateTime timestamp)
                        value = timestamp.ToString("yyyy-MM-dd HH:mm:ss");
                    lines.Add(column.HeaderText + " : " + value);
                }

                var text = string.Join("\n", lines);
                if (string.IsNullOrEmpty(text)) return;
                Clipboard.SetText(text);
                _chrome?.SetValidation(L.Get("Toolbar.Copied"), false);
            }
            catch (System.Exception ex)
            {
                staticClassApplication.logger.Error("Failed to copy grid row to clipboard: " + ex.Message);
            }
        }
        #endregion

        #region Search
        private void btnSearch_Click(object? sender, EventArgs e)
        {
            var chrome = _chrome;
            if (chrome == null) return;
            // Only the date parts are compared, so a start and end on the same day pass the check.
            if (chrome.StartDate.Date > chrome.EndDate.Date)
            {
                chrome.SetValidation(L.Get("Search.Validation.Range"), true);
                return;
            }
            dtStart = chrome.StartDate;
            dtEnd = chrome.EndDate;
            filterText = chrome.FilterText.Trim();
            LoadData();
        }

        /// <summary>
        /// Each keystroke starts a full reload, and the generation check in LoadData drops the ones
        /// that have been overtaken.
        /// </summary>
        private void txtFilter_TextChanged(object? sender, EventArgs e)
        {
            var chrome = _chrome;
            if (chrome == null) return;
            dtStart = chrome.StartDate;
            dtEnd = chrome.EndDate;
            filterText = chrome.FilterText;
            LoadData();
        }

        /// <summary>
        /// Three quick calls with generations 1, 2 and 3 show how it works. Call 2 waits for call
        /// 1, then finds 2 != 3 and returns. Call 3 waits for call 2 and then runs. Only the latest
        /// load clears the loading indicators.
        /// </summary>
        private async void LoadData()
        {
            if (_user == null) return;
            // Loads run one after another; a load superseded by a newer request is skipped.
            int generation = ++_loadGeneration;
            var previous = _loadChain;
            var done = new TaskCompletionSource<bool>();
            _loadChain = done.Task;
            _chrome?.SetLoading(true);
            ShowGridLoading(true);
            try
            {
                // Waiting here keeps two loads from writing to the grid at the same time.
                await previous;
                if (generation != _loadGeneration) return;
                await utilityConfigure.LoadSfDataGridRuleBroken(sfdgvRulebroken, filterText, lblFilterStatus, lblSearchValidation, _user, dtStart, dtEnd);
                if (generation != _loadGeneration) return;
                await MergeOtherPcsAsync();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error($"Failed to load rules broken data: {ex.Message}");
            }
            finally
            {
                // This completes even on error or early return; otherwise every later load would
                // wait forever.
                done.TrySetResult(true);
            }
            if (generation == _loadGeneration)
            {
                _chrome?.SetLoading(false);
                _chrome?.SetFilterStatus(lblFilterStatus?.Text ?? string.Empty);
                ShowGridLoading(false);
            }
        }

        /// <summary>
        /// Appends remote rows to whatever the local load put in the grid and sorts everything
        /// newest first. It returns without changes when remote use is off or no rows pass the
        /// filter.
        /// </summary>
        private async Task MergeOtherPcsAsync()
        {
            if (!RemoteActivityData.ShouldUseRemote(_user)) return;
            try
            {
                var outcome = await RemoteActivityData.FetchWithStatusAsync(_user!.SyncId, dtStart, dtEnd);
                _chrome?.ShowRemoteFetchStatus(outcome);
                List<RulesBrokenViewModel> list = RemoteActivityData.BuildRules(RemoteActivityData.OtherPcs(outcome.Rows));

                // The match is a case-insensitive substring search on the message or the exe name.
                // A null field yields null, and null >= 0 is false, so such a row does not match
                // on that field.
                if (!string.IsNullOrWhiteSpace(filterText))
                    list = list.Where(x => x.RuleBreakMessage?.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                           x.exename?.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0)
                               .ToList();
                if (list.Count == 0) return;

                var existing = sfdgvRulebroken.DataSource as IEnumerable<RulesBrokenViewModel>;
                List<RulesBrokenViewModel> merged;
                if (existing is null)
                    merged = list.OrderByDescending(x => x.DtTimestamp).ToList();
                else
                    merged = existing.Concat(list).ToList()
                        .OrderByDescending(x => x.DtTimestamp)
                        .ToList();
                sfdgvRulebroken.DataSource = merged;
                sfdgvRulebroken.Refresh();
                // This replaces the count set by the local load, so it includes the remote rows.
                if (lblFilterStatus != null)
                    lblFilterStatus.Text = $"{merged.Count} record(s)";
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error($"Failed to merge rules broken on other PCs: {ex.Message}");
            }
        }
        #endregion

        /// <summary>
        /// Creates the overlay the first time it is needed and fills the grid's parent with it. It
        /// does nothing until the grid has a parent.
        /// </summary>
        private void ShowGridLoading(bool show)
        {
            if (sfdgvRulebroken.Parent == null) return;
            if (_gridLoadingOverlay == null)
            {
                _gridLoadingOverlay = new Panel
                {
                    BackColor = Color.FromArgb(245, 247, 250)
                };
                _gridLoadingOverlay.Controls.Add(new Label
                {
                    Text = "Loading...",
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Font = new Font("Segoe UI", 11F, FontStyle.Bold),
                    ForeColor = Color.FromArgb(64, 64, 64)
                });
                sfdgvRulebroken.Parent.Controls.Add(_gridLoadingOverlay);
                _gridLoadingOverlay.Dock = DockStyle.Fill;
            }
            _gridLoadingOverlay.Visible = show;
            // Bringing the overlay to the front places it above the grid it covers.
            if (show)
                _gridLoadingOverlay.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private IContainer? components = null;
        private Panel pnlMain;
        private Panel pnlDataGrid;
        private SfDataGrid sfdgvRulebroken;
        private Panel pnlFilter;
        private FlowLayoutPanel flpFilter;
        private PictureBox pictureBox1;
        private TextBox txtFilter;
        private Label lblFilterStatus;
        private Panel pnlSearch;
        private Label lblSearchValidation;
        private FlowLayoutPanel flpSearch;
        private DateTimePicker dtStartDate;
        private DateTimePicker dtEndDate;
        private Button btnSearch;

        private void InitializeComponent()
        {
            GridBordersInfo gridBordersInfo1 = new GridBordersInfo();
            GridBordersInfo gridBordersInfo2 = new GridBordersInfo();
            pnlMain = new Panel();
            pnlDataGrid = new Panel();
            sfdgvRulebroken = new SfDataGrid();
            pnlFilter = new Panel();
            flpFilter = new FlowLayoutPanel();
            pictureBox1 = new PictureBox();
            txtFilter = new TextBox();
            lblFilterStatus = new Label();
            pnlSearch = new Panel();
            lblSearchValidation = new Label();
            flpSearch = new FlowLayoutPanel();
            dtStartDate = new DateTimePicker();
            dtEndDate = new DateTimePicker();
            btnSearch = new Button();
            pnlMain.SuspendLayout();
            pnlDataGrid.SuspendLayout();
            ((ISupportInitialize)sfdgvRulebroken).BeginInit();
            pnlFilter.SuspendLayout();
            flpFilter.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            pnlSearch.SuspendLayout();
            flpSearch.SuspendLayout();
            SuspendLayout();
            // 
            // pnlMain
            // 
            pnlMain.Controls.Add(pnlDataGrid);
            pnlMain.Controls.Add(pnlFilter);
            pnlMain.Controls.Add(pnlSearch);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Padding = new Padding(10);
            pnlMain.Size = new Size(1100, 650);
            pnlMain.TabIndex = 0;
            // 
            // pnlDataGrid
            // 
            pnlDataGrid.Controls.Add(sfdgvRulebroken);
            pnlDataGrid.Dock = DockStyle.Fill;
            pnlDataGrid.Location = new Point(10, 110);
            pnlDataGrid.Margin = new Padding(0);
            pnlDataGrid.Name = "pnlDataGrid";
            pnlDataGrid.Size = new Size(1080, 530);
            pnlDataGrid.TabIndex = 2;
            // 
            // sfdgvRulebroken
            // 
            sfdgvRulebroken.AccessibleName = "Table";
            sfdgvRulebroken.AllowEditing = false;
            sfdgvRulebroken.AllowGrouping = false;
            sfdgvRulebroken.AllowResizingColumns = true;
            sfdgvRulebroken.AllowResizingHiddenColumns = true;
            sfdgvRulebroken.AllowSelectionOnMouseDown = true;
            sfdgvRulebroken.AllowTriStateSorting = true;
            sfdgvRulebroken.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
            sfdgvRulebroken.DetailsViewPadding = new Padding(0);
            sfdgvRulebroken.Dock = DockStyle.Fill;
            sfdgvRulebroken.Font = new Font("Segoe UI", 10F);
            sfdgvRulebroken.HeaderRowHeight = 40;
            sfdgvRulebroken.Location = new Point(0, 0);
            sfdgvRulebroken.Margin = new Padding(0);
            sfdgvRulebroken.Name = "sfdgvRulebroken";
            sfdgvRulebroken.PasteOption = PasteOptions.None;
            sfdgvRulebroken.PreviewRowHeight = 49;
            sfdgvRulebroken.RowHeight = 36;
            sfdgvRulebroken.Size = new Size(1080, 530);
            sfdgvRulebroken.Style.BorderColor = Color.FromArgb(226, 230, 236);
            sfdgvRulebroken.Style.CellStyle.Borders = gridBordersInfo1;
            sfdgvRulebroken.Style.CellStyle.Font.Bold = false;
            sfdgvRulebroken.Style.CellStyle.Font.Italic = false;
            sfdgvRulebroken.Style.CellStyle.Font.Size = 10F;
            sfdgvRulebroken.Style.CellStyle.TextColor = Color.FromArgb(33, 37, 41);
            sfdgvRulebroken.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            sfdgvRulebroken.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            sfdgvRulebroken.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            sfdgvRulebroken.Style.CurrentCellStyle.BackColor = Color.FromArgb(232, 240, 254);
            sfdgvRulebroken.Style.HeaderStyle.BackColor = Color.FromArgb(33, 52, 82);
            sfdgvRulebroken.Style.HeaderStyle.Borders = gridBordersInfo2;
            sfdgvRulebroken.Style.HeaderStyle.Font.Bold = true;
            sfdgvRulebroken.Style.HeaderStyle.TextColor = Color.White;
            sfdgvRulebroken.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            sfdgvRulebroken.TabIndex = 0;
            sfdgvRulebroken.Text = "sfDataGrid1";
            // 
            // pnlFilter
            // 
            pnlFilter.AutoSize = true;
            pnlFilter.Controls.Add(flpFilter);
            pnlFilter.Dock = DockStyle.Top;
            pnlFilter.Location = new Point(10, 60);
            pnlFilter.Margin = new Padding(0);
            pnlFilter.Name = "pnlFilter";
            pnlFilter.Padding = new Padding(0, 5, 0, 5);
            pnlFilter.Size = new Size(1080, 50);
            pnlFilter.TabIndex = 1;
            // 
            // flpFilter
            // 
            flpFilter.AutoSize = true;
            flpFilter.Controls.Add(pictureBox1);
            flpFilter.Controls.Add(txtFilter);
            flpFilter.Controls.Add(lblFilterStatus);
            flpFilter.Dock = DockStyle.Fill;
            flpFilter.Location = new Point(0, 5);
            flpFilter.Margin = new Padding(0);
            flpFilter.Name = "flpFilter";
            flpFilter.Size = new Size(1080, 40);
            flpFilter.TabIndex = 0;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = SeldeTro.Properties.Resources.search;
            pictureBox1.Location = new Point(3, 8);
            pictureBox1.Margin = new Padding(3, 8, 0, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(24, 24);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // txtFilter
            // 
            txtFilter.BackColor = Color.FromArgb(248, 249, 250);
            txtFilter.BorderStyle = BorderStyle.FixedSingle;
            txtFilter.Font = new Font("Segoe UI", 11F);
            txtFilter.Location = new Point(30, 3);
            txtFilter.Margin = new Padding(3);
            txtFilter.Name = "txtFilter";
            txtFilter.PlaceholderText = "Filter";
            txtFilter.Size = new Size(350, 32);
            txtFilter.TabIndex = 1;
            txtFilter.TextChanged += txtFilter_TextChanged;
            // 
            // lblFilterStatus
            // 
            lblFilterStatus.Anchor = AnchorStyles.Left;
            lblFilterStatus.AutoSize = true;
            lblFilterStatus.Font = new Font("Segoe UI", 9F);
            lblFilterStatus.ForeColor = Color.FromArgb(108, 117, 125);
            lblFilterStatus.Location = new Point(393, 10);
            lblFilterStatus.Margin = new Padding(10, 0, 3, 0);
            lblFilterStatus.Name = "lblFilterStatus";
            lblFilterStatus.Size = new Size(0, 20);
            lblFilterStatus.TabIndex = 2;
            // 
            // pnlSearch
            // 
            pnlSearch.Controls.Add(lblSearchValidation);
            pnlSearch.Controls.Add(flpSearch);
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Location = new Point(10, 10);
            pnlSearch.Margin = new Padding(0);
            pnlSearch.Name = "pnlSearch";
            pnlSearch.Padding = new Padding(0);
            pnlSearch.Size = new Size(1080, 50);
            pnlSearch.TabIndex = 0;
            // 
            // lblSearchValidation
            // 
            lblSearchValidation.AutoSize = true;
            lblSearchValidation.Dock = DockStyle.Right;
            lblSearchValidation.Font = new Font("Segoe UI", 9F);
            lblSearchValidation.ForeColor = Color.FromArgb(220, 53, 69);
            lblSearchValidation.Location = new Point(1080, 0);
            lblSearchValidation.Margin = new Padding(3, 0, 3, 0);
            lblSearchValidation.Name = "lblSearchValidation";
            lblSearchValidation.Size = new Size(0, 20);
            lblSearchValidation.TabIndex = 1;
            // 
            // flpSearch
            // 
            flpSearch.Controls.Add(dtStartDate);
            flpSearch.Controls.Add(dtEndDate);
            flpSearch.Controls.Add(btnSearch);
            flpSearch.Dock = DockStyle.Left;
            flpSearch.Location = new Point(0, 0);
            flpSearch.Margin = new Padding(0);
            flpSearch.Name = "flpSearch";
            flpSearch.Padding = new Padding(0, 5, 0, 0);
            flpSearch.Size = new Size(600, 50);
            flpSearch.TabIndex = 0;
            // 
            // dtStartDate
            // 
            dtStartDate.CustomFormat = "dd MMM yyyy";
            dtStartDate.Font = new Font("Segoe UI", 10F);
            dtStartDate.Format = DateTimePickerFormat.Custom;
            dtStartDate.Location = new Point(3, 8);
            dtStartDate.Margin = new Padding(3);
            dtStartDate.Name = "dtStartDate";
            dtStartDate.Size = new Size(180, 30);
            dtStartDate.TabIndex = 0;
            // 
            // dtEndDate
            // 
            dtEndDate.CustomFormat = "dd MMM yyyy";
            dtEndDate.Font = new Font("Segoe UI", 10F);
            dtEndDate.Format = DateTimePickerFormat.Custom;
            dtEndDate.Location = new Point(189, 8);
            dtEndDate.Margin = new Padding(3, 3, 10, 3);
            dtEndDate.Name = "dtEndDate";
            dtEndDate.Size = new Size(180, 30);
            dtEndDate.TabIndex = 1;
            // 
            // btnSearch
            // 
            btnSearch.BackColor = Color.FromArgb(0, 120, 215);
            btnSearch.FlatStyle = FlatStyle.Flat;
            btnSearch.Font = new Font("Segoe UI", 10F);
            btnSearch.ForeColor = Color.White;
            btnSearch.Location = new Point(382, 7);
            btnSearch.Margin = new Padding(3, 2, 3, 3);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(110, 32);
            btnSearch.TabIndex = 2;
            btnSearch.Text = "Search";
            btnSearch.UseVisualStyleBackColor = false;
            btnSearch.Click += btnSearch_Click;
            // 
            // ucRulesBrokenTab
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Font = new Font("Segoe UI", 9F);
            Margin = new Padding(0);
            Name = "ucRulesBrokenTab";
            Size = new Size(1100, 650);
            Load += ucRulesBrokenTab_Load;
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            pnlDataGrid.ResumeLayout(false);
            ((ISupportInitialize)sfdgvRulebroken).EndInit();
            pnlFilter.ResumeLayout(false);
            pnlFilter.PerformLayout();
            flpFilter.ResumeLayout(false);
            flpFilter.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            pnlSearch.ResumeLayout(false);
            pnlSearch.PerformLayout();
            flpSearch.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// LocalizationManager.CultureChanged is reached through the type, so the subscription
        /// would otherwise hold this control after disposal.
        /// </summary>
        private void OnDisposed(object? sender, EventArgs e)
        {
            LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        private void Chrome_ExtraButtonClicked(object? sender, EventArgs e)
        {
            var window = new RulesBrokenCleanupWindow();
            var openForms = Application.OpenForms;
            // The WPF window is owned by the first open WinForms form, so it stays above the
            // application while it is modal.
            if (openForms.Count > 0)
                new System.Windows.Interop.WindowInteropHelper(window).Owner = openForms[0].Handle;
            window.ShowDialog();
            // A reload runs only when the cleanup window reports that it deleted data.
            if (window.DataDeleted)
                LoadData();
        }
    }
}
