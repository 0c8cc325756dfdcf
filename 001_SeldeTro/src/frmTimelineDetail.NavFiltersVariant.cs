/*
 * Loads a timeline detail window and keeps its process list in step with the filters in an
 * embedded chrome view. The chrome view holds the category, folding, legend and domain-only
 * filters, the website list and the navigation tree. Form_Load reads the date range, starts
 * LoadDataAsync, copies legend visibility from the chrome and fills the process list. Each filter
 * handler then re-runs LoadDataAsync, PopulateProcesses or both, so the list and the loaded data
 * follow the current selection. The productivity combo is the shared point: category changes write
 * into it, and PopulateProcesses re-applies it after every refill. AddOnLogMessage, with
 * CleantitleInfo, decides true or false for one entry from its title, domain and duration,
 * consulting the database and the chrome's Constraints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.CustomMessageBox;
using SeldeTro.Dashboard;
using SeldeTro.Dashboard.TimelineAnalysis;
using SeldeTro.UtilityFolder;
using static SeldeTro.UtilityClass;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        /// <summary>
        /// Returns the argument unchanged; no cleanup is applied to the executable name.
        /// </summary>
        public string ProcessExecutableCleanup(string processExe)
        {
            return processExe;
        }
        /// <summary>
        /// Runs a fixed sequence of checks, and the first one that decides returns. Title checks
        /// lowercase both sides, so they are case-insensitive.
        /// </summary>
        public bool AddOnLogMessage(string? titleInfo, string? mappedDomain, TimeSpan duration)
        {
            // A missing title is treated as empty so the title checks below can run.
            titleInfo ??= string.Empty;
            // This runs before title cleaning and before the domain null check, so such entries
            // return true even when no domain was mapped.
            if (titleInfo.ToLower().Contains("no tab screenshot available"))
            {
                return true;
            }

            // Strips the browser name from the title so the later "contains domain" and constraint
            // checks only see the page part.
            CleantitleInfo(ref titleInfo);


            // Every entry that gets past the screenshot check needs a domain; without one the
            // result is false.
            if (mappedDomain is null)
            {
                return false;
            }
            bool match;
            // Opens a new context for each call, so each entry costs one query; Any stops at the
            // first row whose cleanedDomain equals the mapped domain exactly.
            using (var db = new CustomDbContext())
            {
                match = db.DomainVisitedLists.Any(d => d.cleanedDomain == mappedDomain);
            }

            // Example: title "Weather - Google Search - Google Chrome" is cleaned to "Weather -
            // Google Search - ", and if the domain is not in DomainVisitedLists the result is
            // true.
            if (!match && (titleInfo.ToLower().Contains("google search")))
            {
                return true;
            }

            // Forty seconds or longer returns false whatever the domain, so 39.9 seconds goes on
            // to the next checks and 40.0 stops here.
            if (duration >= TimeSpan.FromSeconds(40))
            {
                return false;
            }

            // Example: domain "github.com" with title "user/repo · GitHub.com" returns false.
            // Otherwise the final expression returns true only when no enabled Constraints key
            // matches. In CATEGORY legend mode the key must equal the domain; in FOLDING mode the
            // cleaned title must contain the key. In any other mode nothing matches, so the result
            // is true.
            if (match || titleInfo.ToLower().Contains(mappedDomain.ToLower()))
            {
                return false;
            }

            // Deep match check from cache
            return !_chrome.Constraints!.Any(kvp =>
                kvp.Value &&
                (
                    (_chrome.cmbLegendFilter.SelectedItem.ToString() == "CATEGORY" &&
                     kvp.Key.Equals(mappedDomain, StringComparison.OrdinalIgnoreCase)) ||

                    (_chrome.cmbLegendFilter.SelectedItem.ToString() == "FOLDING" &&
                     titleInfo.ToLower().Contains(kvp.Key.ToLower()))
                )
            );
        }
        /// <summary>
        /// Removes a browser name from the title in place through the ref parameter. Only the first
        /// family found is handled, in the order Edge, Chrome, Firefox. Replace with
        /// OrdinalIgnoreCase removes every occurrence of the name, not just the ending, and leaves
        /// separators such as " - " behind. A null or empty title is returned as is.
        /// </summary>
        private static void CleantitleInfo(ref string? titleInfo)
        {
            if (string.IsNullOrEmpty(titleInfo))
            {
                return;
            }
            if (titleInfo.Contains("Microsoft Edge") == true)
            {
                if (titleInfo.Trim().ToLower().EndsWith("Microsoft Edge"))
                {
                    titleInfo = titleInfo.Replace("Microsoft Edge", "", StringComparison.OrdinalIgnoreCase);
                }
                else if ((titleInfo.Trim().ToLower().EndsWith("microsoft edge")))
                {
                    // Reached when the trimmed, lowercased title ends with the name, e.g. "Docs -
                    // Microsoft Edge" becomes "Docs - ".
                    titleInfo = titleInfo.Replace("microsoft edge", "", StringComparison.OrdinalIgnoreCase);
                }
            }
            else if (titleInfo.Contains("Google Chrome") == true)
            {
                if (titleInfo.Trim().ToLower().EndsWith("Google Chrome"))
                {
                    titleInfo = titleInfo.Replace("Google Chrome", "", StringComparison.OrdinalIgnoreCase);
                }
                else if ((titleInfo.Trim().ToLower().EndsWith("google chrome")))
                {
                    titleInfo = titleInfo.Replace("google chrome", "", StringComparison.OrdinalIgnoreCase);
                }
            }
            else if (titleInfo.Contains("Mozilla Fire Fox") == true || titleInfo.Contains("Firefox") == true)
            {
                // The Firefox branch is entered for either spelling; the two-word form is tried
                // before "firefox". A title that contains a name but does not end with it is left
                // unchanged.
                if (titleInfo.Trim().ToLower().EndsWith("Mozilla Fire Fox"))
                {
                    titleInfo = titleInfo.Replace("Mozilla Fire Fox", "", StringComparison.OrdinalIgnoreCase);
                }
                else if ((titleInfo.Trim().ToLower().EndsWith("mozilla fire fox")))
                {
                    titleInfo = titleInfo.Replace("mozilla fire fox", "", StringComparison.OrdinalIgnoreCase);
                }
                else if (titleInfo.Trim().ToLower().EndsWith("Firefox"))
                {
                    titleInfo = titleInfo.Replace("Firefox", "", StringComparison.OrdinalIgnoreCase);
                }
                else if ((titleInfo.Trim().ToLower().EndsWith("firefox")))
                {
                    // Example: "Search results — Mozilla Firefox" ends with "firefox", so it
                    // becomes "Search results — Mozilla ".
                    titleInfo = titleInfo.Replace("firefox", "", StringComparison.OrdinalIgnoreCase);
                }
            }
        }


        /// <summary>
        /// The date range must be read first because LoadDataAsync and PopulateProcesses both query
        /// by _startDateTime and _endDateTime. Any exception along the way is logged and shown in a
        /// message box instead of reaching the caller.
        /// </summary>
        private async void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // ✅ NEW: Debug timezone info
                var (offset, abbreviation) = TimeZoneManager.GetCurrentTimezoneInfo();
                LogManager.WriteLog($"=== TIME ZONE INFO ===", LogManager.enmLogLevel.Business);
                LogManager.WriteLog($"Current Offset: {offset}", LogManager.enmLogLevel.Business);
                LogManager.WriteLog($"Abbreviation: {abbreviation}", LogManager.enmLogLevel.Business);
                LogManager.WriteLog($"Machine Timezone: {TimeZoneInfo.Local.DisplayName}", LogManager.enmLogLevel.Business);

                // Get date/time from parent
                (_startDateTime, _endDateTime) = getStartEndDateTime();
                // The pickers show the range taken from the parent; the fields stay the source
                // used by the queries.
                dtpStartDate.Value = _startDateTime;
                dtpEndTime.Value = _endDateTime;

                LogManager.WriteLog("Loading timeline data...", LogManager.enmLogLevel.Business);

                // ✅ Load data directly from database (no need for ProcessExecutableCleanup)
                LoadDataAsync();

                // Apply initial visibility states from chrome component
                if (_itemVisibility != null)
                {
                    // Overwrites each key with the chrome's state, only when the visibility map
                    // exists; keys the chrome does not return keep their values.
                    foreach (var kvp in _chrome.GetVisibility())
                    {
                        _itemVisibility[kvp.Key] = kvp.Value;
                    }
                }
                PopulateProcesses();
                ItemsName();

                LogManager.WriteLog("Timeline analysis view loaded successfully", LogManager.enmLogLevel.Business);
            }
            catch (Exception ex)
            {
                var errorMessage = ClsCommon.GetExceptionDetails(ex);
                LogManager.WriteLog($"Error in Form Load: {errorMessage}", LogManager.enmLogLevel.Business);
                ShowCustomMessageBox($"Error loading timeline analysis: {errorMessage}");
            }
        }
        /// <summary>
        /// Populates the list of running processes for the selected time period.
        /// </summary>
        private async void PopulateProcesses()
        {
            // Called from Form_Load and several filter handlers, so the status always names the
            // current range.
            UpdateStatus($"Loading data for {_startDateTime.ToString("dd-MM-yyyy hh:mm tt")} to {_endDateTime.ToString("dd-MM-yyyy hh:mm tt")}...");

            try
            {
                // Get all foldings from DB
                var rows = await Task.Run(() => getAppDomainData(_startDateTime, _endDateTime));
                // After the await the code is back on the UI thread, so touching clbProcesses
                // below is allowed.
                LogManager.WriteLog($"PopulateProcesses count: {rows.Count}", LogManager.enmLogLevel.Business);

                // Records the current call stack, which shows which handler triggered this refill.
                LogManager.WriteLog((new System.Diagnostics.StackTrace()).ToString(), LogManager.enmLogLevel.Critical);

                // Clearing and re-adding every row as checked resets any earlier filter state.
                clbProcesses.Items.Clear();

                foreach (var process in rows)
                {
                    clbProcesses.Items.Add(process, true);
                }
                UpdateStatus($"{clbProcesses.Items.Count} running processes");
                // When a productivity filter other than All is active it is re-applied by calling
                // its handler directly, which unchecks everything and re-checks the matches.
                if (!string.Equals(cmbProductivityFilter.SelectedItem?.ToString(), "All", StringComparison.OrdinalIgnoreCase))
                    OnProdFilterCombo_Changed(cmbProductivityFilter, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                LogManager.WriteLog($"Error populating processes: {ClsCommon.GetExceptionDetails(ex)}", LogManager.enmLogLevel.Business);
                // On failure the list is left as it was before the error and only the status is
                // reset.
                UpdateStatus("0 running processes");
            }
        }
        /// <summary>
        /// Raised by the productivity combo, and also called from PopulateProcesses after a refill.
        /// </summary>
        private async void OnProdFilterCombo_Changed(object sender, EventArgs e)
        {
            try
            {
                var selectedProductivityFilter = cmbProductivityFilter.SelectedItem.ToString();
                UpdateStatus($"Processing running processes for Productivity: {selectedProductivityFilter}...");

                // "All" unchecks the checked rows rather than checking every row.
                if (selectedProductivityFilter.ToLower() == "all")
                {
                    foreach (int i in clbProcesses.CheckedIndices)
                    {
                        clbProcesses.SetItemChecked(i, false);
                    }
                }

                // Only these three values query the database; any other value only updates the
                // status line.
                if (selectedProductivityFilter.ToLower() == "productive" ||
                    selectedProductivityFilter.ToLower() == "unproductive" ||
                    selectedProductivityFilter.ToLower() == "neutral")
                {
                    LogManager.WriteLog($"\nProductivity filter Apply for : {selectedProductivityFilter}", LogManager.enmLogLevel.Business);

                    // Get process data from DB
                    var processData = await Task.Run(() =>
                        getAppDomainData(_startDateTime, _endDateTime, selectedProductivityFilter)
                    );

                    // Uncheck all currently selected items
                    foreach (int i in clbProcesses.CheckedIndices)
                        clbProcesses.SetItemChecked(i, false);

                    // Check items matching productivity
                    for (int i = 0; i < clbProcesses.Items.Count; i++)
                    {
                        var process = clbProcesses.Items[i].ToString();
                        // Rows are matched by their ToString() text against the filtered list
                        // returned for the same date range.
                        if (processData.Contains(process))
                            clbProcesses.SetItemChecked(i, true);
                    }
                }

                UpdateStatus($"{selectedProductivityFilter} running processes Productivity populated");
            }
            catch (Exception ex)
            {
                LogManager.WriteLog($"Error populating processes: {ClsCommon.GetExceptionDetails(ex)}", LogManager.enmLogLevel.Business);
                UpdateStatus("0 running processes");
            }
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so e.NewValue is the state the item is about
        /// to take.
        /// </summary>
        private void CclbImportantWebsites_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                // Unchecking any website clears select-all and sets the legend filter back to its
                // first entry.
                if (e.NewValue == CheckState.Unchecked)
                {
                    if (_chrome?.chkSelectAllLegends != null)
                        _chrome.chkSelectAllLegends.Checked = false;
                    if (_chrome?.cmbLegendFilter != null)
                        _chrome.cmbLegendFilter.SelectedIndex = 0;
                    return;
                }

                var selectedItem = _chrome.clbImportantWebsites.Items[e.Index].ToString();
                UpdateStatus($"Filtering by DOMAIN: {selectedItem}");

                // Keeps only one website checked. Unchecking each previously checked item raises
                // this handler again with Unchecked, which runs the reset branch above.
                for (int i = 0; i < _chrome.clbImportantWebsites.Items.Count; i++)
                {
                    if (i != e.Index)
                        _chrome.clbImportantWebsites.SetItemChecked(i, false);
                }

                var rows = getFullData(_startDateTime, _endDateTime);
                foreach (var row in rows)
                {
                    row.cleanedDomain = row.cleanedDomain
                        .Replace("https://", "").Replace("http://", "")
                        .Replace("w3.org", "", StringComparison.OrdinalIgnoreCase)
                        .Replace("www.", "").Replace("ww.", "");
                }

                IEnumerable<RawActivityData> foldings;
                // Domain-only mode needs an exact domain match; otherwise a title that contains
                // the item also counts.
                if (_chrome.chkShowDomainOnly.Checked)
                    foldings = rows.Where(r => r.cleanedDomain.Equals(selectedItem, StringComparison.OrdinalIgnoreCase));
                else
                    foldings = rows.Where(r =>
                        (!string.IsNullOrEmpty(r.cleanedTitle) && r.cleanedTitle.Contains(selectedItem, StringComparison.OrdinalIgnoreCase)) ||
                        r.cleanedDomain.Equals(selectedItem, StringComparison.OrdinalIgnoreCase));

                // The query is lazy and is evaluated here only for the count in the log.
                // LoadDataAsync and PopulateProcesses then reload using their own queries.
                LogManager.WriteCommonLevelLog($"Domain-based filtering applied. Found {foldings.Count()} matching entries.", LogManager.enmLogLevel.Business);
                LoadDataAsync();
                PopulateProcesses();
            }
            catch (Exception ex)
            {
                LogManager.WriteLog($"Error in CclbImportantWebsites_ItemCheck: {ClsCommon.GetExceptionDetails(ex)}", LogManager.enmLogLevel.Business);
                ShowCustomMessageBox($"Error filtering websites: {ClsCommon.GetExceptionDetails(ex)}");
            }
        }

        private void OnshowDomainOnly_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Handles the form's own domain-only checkbox, which InitializeComponent creates
                // disabled. The chrome's checkbox goes to OnShowDomainOnly_CheckedChanged.
                UpdateStatus($"{chkShowDomainOnly.Text} - {chkShowDomainOnly.Checked}");

                // ✅ LOAD DATA FROM DATABASE
                LoadDataAsync();

                // Then populate processes list
                PopulateProcesses();
                LogManager.WriteLog(
                    $"domainOnly={chkShowDomainOnly.Checked}",
                    LogManager.enmLogLevel.Business
                );
            }
            catch (Exception ex)
            {
                LogManager.WriteLog($"Error in OnshowDomainOnly_CheckedChanged: {ClsCommon.GetExceptionDetails(ex)}",
                    LogManager.enmLogLevel.Business);
                ShowCustomMessageBox($"Error toggling domain only mode: {ClsCommon.GetExceptionDetails(ex)}");
            }
        }
        private void ItemsName()
        {
        }

        private void OnnHTANavFilters_Click(object sender, EventArgs e)
        {
            // Logs the text of the tree's selected node on click.
            LogManager.WriteLog($"treeview Node {_chrome.htaNavigationFilters.SelectedNode.Text}", LogManager.enmLogLevel.Business);

        }

        private void OnnHTANavFilters_AfterCheck(object sender, TreeViewEventArgs e)
        {
            LogManager.WriteLog($"checknode event,checknode.checknode.node.Name : {e.Node!.Name},checknode.checkedNode.node.IsSelected : {e.Node.IsSelected}", LogManager.enmLogLevel.Business);

        }

        private void htaNavigationFilters_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action != TreeViewAction.Expand)
                return;

            // Lazy loading: only a node holding exactly one child with the text "loading..." is
            // filled. Later expansions find real children and return early.
            if (e.Node!.Nodes.Count != 1)
                return;

            if (e.Node.Nodes[0].Text != "loading...")
                return;

            // The placeholder is removed before the details are added, so it never sits beside
            // them.
            e.Node.Nodes.Clear();


            // The details are looked up by the expanding node's text.
            foreach (var detail in ExecutionLocation.GetFoldingDetails(e.Node.Text)!)
            {
                e.Node.Nodes.Add(detail);
            }
        }

        private void OncmbLegendFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void OnCheckSelectAllLegends(object sender, EventArgs e)
        {
        }
        private void OnResetLegend_Click(object sender, EventArgs e)
        {
        }
        private void CleanupItemList()
        {
        }

        /// <summary>
        /// Builds the controls in code. The productivity combo gets SelectedIndex 0, and the
        /// domain-only checkbox is set unchecked, before their handlers are attached, so neither
        /// handler runs during construction. The chrome view is created with null data. Each
        /// handler attached to it has a matching removal in Dispose, and Form_Load is hooked last.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new Panel();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtpStartDate = new DateTimePicker();
            this.cmbProductivityFilter = new ComboBox();
            this.chkShowDomainOnly = new CheckBox();
            this.clbProcesses = new CheckedListBox();

            this.SuspendLayout();
            this.Controls.Add(this.pnlMain);
            this.cmbProductivityFilter.Items.AddRange(new object[] {
                                                                    "All",
                                                                    "Productive",
                                                                    "Unproductive",
                                                                    "Neutral"});
            this.cmbProductivityFilter.SelectedIndex = 0;
            this.cmbProductivityFilter.SelectedIndexChanged += OnProdFilterCombo_Changed;
            this.chkShowDomainOnly.Enabled = false;
            this.chkShowDomainOnly.Checked = false; // default unchecked
            this.chkShowDomainOnly.CheckedChanged += OnshowDomainOnly_CheckedChanged;
            // ============================================
            // Main Form Properties
            // ============================================
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = SeldeTro.Theme.Canvas;
            this.ForeColor = SeldeTro.Theme.TextPrimary;
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular);

            // ============================================
            // Main Content Panel (Chart Area) - HOSTS CHROME
            // ============================================
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.BackColor = SeldeTro.Theme.Surface;
            this.pnlMain.Padding = new Padding(0);

            // ✅ Create chrome component (header/footer/sidebar)
            _chrome = new SeldeTro.Dashboard.TimelineAnalysis.TimelineChromeView(
                summaryData: null, // No KPI logic in this form
                coreData: null,    // No core logic
                ved: null          // No navigation
            );

            // Wire chrome events
            _chrome.htaNavigationFilters.Click += OnnHTANavFilters_Click;
            _chrome.clbImportantWebsites.ItemCheck += CclbImportantWebsites_ItemCheck;
            _chrome.cmbLegendFilter.SelectedIndexChanged += OncmbLegendFilter_SelectedIndexChanged;
            _chrome.chkSelectAllLegends.CheckedChanged += OnCheckSelectAllLegends;
            _chrome.btnResetLegendFilter.Click += OnResetLegend_Click;
            _chrome.Dock = DockStyle.Fill;
            _chrome.chkShowDomainOnly.CheckedChanged += OnShowDomainOnly_CheckedChanged;
            _chrome.cmbCategoryFilter.SelectedIndexChanged += OnCategoryFilter_Changed;
            _chrome.cmbFoldingFilter.SelectedIndexChanged += OnFoldingFilter_Changed;


            // Add chrome to content panel
            this.pnlMain.Controls.Add(_chrome);

            // ============================================
            // Form
            // ============================================
            this.Controls.Add(this.pnlMain);
            this.Text = "Daily Timeline Analysis - " + UserInformation.userName;
            this.Load += Form_Load;

            this.ResumeLayout(false);
        }
        private void OnShowDomainOnly_CheckedChanged(object sender, EventArgs e)
        {
            // The chrome's checkbox only reloads data; it does not refill the process list.
            LoadDataAsync();
        }
        /// <summary>
        /// Owner-draws a list view header: a light gray fill, centered text in the form's font,
        /// then a gray border.
        /// </summary>
        private void lsvReports_DrawColumnHeader(object? sender, DrawListViewColumnHeaderEventArgs e)
        {
            if (e.Header is not null)
            {
                // Fill the header background
                e.Graphics!.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), e.Bounds);

                // Draw the column header text
                TextRenderer.DrawText(
                    e.Graphics,
                    e.Header.Text,
                    this.Font,
                    e.Bounds,
                    Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

                // Optional: Draw border for header (looks cleaner)
                using var pen = new Pen(Color.Gray, 1);
                // The border is drawn last so it sits on top of the fill.
                e.Graphics.DrawRectangle(pen, e.Bounds);
            }
        }
        void ListView_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel gray border around the whole list view after its normal painting.
            ListView lv = (ListView)sender;

            // Define border pen
            using (Pen borderPen = new Pen(Color.Gray, 1))
            {
                // Absolute rectangle (outer border)
                Rectangle rect = new Rectangle(0, 0, lv.Width - 1, lv.Height - 1);
                // Width and height are reduced by one because DrawRectangle covers one extra
                // pixel, which would put the right and bottom edges outside the control.
                e.Graphics.DrawRectangle(borderPen, rect);
            }
        }
        /// <summary>
        /// The early returns leave the method entirely, so the styling after the try block applies
        /// only to ItemName cells with non-blank text. It still applies if the icon lookup throws.
        /// </summary>
        private void ThreeD_Grid_QueryCellStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryCellStyleEventArgs e)
        {
            try
            {
                if (e.Column.HeaderText != "ItemName")
                    return;

                string? itemName = e.DisplayText?.Trim();
                if (string.IsNullOrWhiteSpace(itemName))
                    return;

                // The cell text is used as the key into the icon cache.
                SeldeTro.BusinessLogic.ItemInfo? info = kaizen.GetAppIconFromCache(itemName);

                if (info?.AppIcon == null)
                {
                }
                else
                {
                    // A hand cursor and centered icon are set only when a cached icon exists.
                    e.Style.Cursor = Cursors.Hand;
                    e.Style.Image = info.AppIcon;
                    e.Style.ImageAlignment = Syncfusion.WinForms.DataGrid.Styles.ImageAlignment.Center;
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteLog("ThreeD_Grid_QueryCellStyle exception:" + ClsCommon.GetExceptionDetails(ex),
                                   LogManager.enmLogLevel.Debug);
            }

            // Gives each styled cell black text, light gray borders on all four sides, no padding
            // and centered content.
            e.Style.TextColor = System.Drawing.Color.Black;
            e.Style.Borders.Bottom = new Syncfusion.WinForms.DataGrid.Styles.Pen(System.Drawing.Color.LightGray, 1);
            e.Style.Borders.Right = new Syncfusion.WinForms.DataGrid.Styles.Pen(System.Drawing.Color.LightGray, 1);
            e.Style.Borders.Top = new Syncfusion.WinForms.DataGrid.Styles.Pen(System.Drawing.Color.LightGray, 1);
            e.Style.Borders.Left = new Syncfusion.WinForms.DataGrid.Styles.Pen(System.Drawing.Color.LightGray, 1);
            e.Style.CellPadding = new System.Windows.Forms.Padding(0);
            e.Style.VerticalAlignment = Syncfusion.WinForms.DataGrid.Styles.VerticalAlignment.Middle;
            e.Style.HorizontalAlignment = Syncfusion.WinForms.DataGrid.Styles.HorizontalAlignment.Center;
        }
        /// <summary>
        /// Setting SelectedItem raises OnProdFilterCombo_Changed when the selection actually
        /// changes. Example: choosing "Productive" checks only the productive processes.
        /// PopulateProcesses then refills the list and re-applies that filter.
        /// </summary>
        private void OnCategoryFilter_Changed(object sender, EventArgs e)
        {
            string selectedCategory = _chrome.cmbCategoryFilter.SelectedItem.ToString();

            if (selectedCategory != "All")
            {
                // Update productivity filter with search category
                cmbProductivityFilter.SelectedItem = selectedCategory;
                LogManager.WriteLog($"[CATEGORY FILTER] Set to: {selectedCategory}", LogManager.enmLogLevel.Business);
            }
            else
            {
                // Reset productivity combo to "All"
                cmbProductivityFilter.SelectedItem = "All";
                LogManager.WriteLog($"[CATEGORY FILTER] Reset to: all", LogManager.enmLogLevel.Business);
            }
            PopulateProcesses();
            LoadDataAsync();
        }

        private void OnFoldingFilter_Changed(object sender, EventArgs e)
        {
            // Remembers the category so it can be restored after the reset.
            string _CategoryValue = _chrome.cmbCategoryFilter.SelectedItem.ToString();
            // Resets productivity to All, which unchecks every row through its handler.
            cmbProductivityFilter.SelectedItem = "All";
            _chrome.cmbCategoryFilter.SelectedItem = "All";
            // Resetting the category to All and then back raises OnCategoryFilter_Changed when the
            // value differs. A non-All category is therefore written into the productivity combo
            // again after the reset above. If the category was already All, neither assignment
            // changes anything.
            _chrome.cmbCategoryFilter.SelectedItem = _CategoryValue;

            PopulateProcesses();
            LoadDataAsync();
        }

        private void OnCheckAllProcesses(object sender, EventArgs e)
        {
            // Every process row takes the chrome's select-all state, checked or unchecked.
            bool checkAll = _chrome.chkSelectAllLegends.Checked;
            for (int i = 0; i < clbProcesses.Items.Count; i++)
                clbProcesses.SetItemChecked(i, checkAll);
            UpdateStatus("Application Filters all check/uncheck");
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose chrome components
                if (_chrome != null)
                {
                    // Removes each handler attached in InitializeComponent, so the chrome and
                    // combo no longer call back into this form.
                    _chrome.htaNavigationFilters.Click -= OnnHTANavFilters_Click;
                    _chrome.clbImportantWebsites.ItemCheck -= CclbImportantWebsites_ItemCheck;
                    _chrome.cmbLegendFilter.SelectedIndexChanged -= OncmbLegendFilter_SelectedIndexChanged;
                    _chrome.chkSelectAllLegends.CheckedChanged -= OnCheckSelectAllLegends;
                    _chrome.btnResetLegendFilter.Click -= OnResetLegend_Click;
                    _chrome.chkShowDomainOnly.CheckedChanged -= OnShowDomainOnly_CheckedChanged;
                    _chrome.cmbCategoryFilter.SelectedIndexChanged -= OnCategoryFilter_Changed;
                    _chrome.cmbFoldingFilter.SelectedIndexChanged -= OnFoldingFilter_Changed;
                    cmbProductivityFilter.SelectedIndexChanged -= OnProdFilterCombo_Changed;
                    // AddOnLogMessage dereferences Constraints, so it must not run once the form
                    // has been disposed.
                    _chrome.Constraints = null;
                }

                // Dispose panels if needed
                pnlMain?.Controls.Clear();
            }
            // The base call runs whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
