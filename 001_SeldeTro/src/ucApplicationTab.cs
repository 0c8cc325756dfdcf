/*
 * Hosts a WPF filter chrome inside this WinForms user control and drives two application grids
 * from it, one for applications with restriction and one without. The chrome's filter, reload and
 * export events first copy the chosen date range into the dtStart and dtEnd fields. They then
 * either load data or write the visible grid to an Excel file named after that range. The control
 * also offers tab-separated clipboard copy of selected rows, and rebuilds its localized button
 * text and panel size when the culture changes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Localization;
using SeldeTro.Utility;
using NLog;


namespace SeldeTro
{
    public partial class ucApplicationTab : UserControl
    {
        public ucApplicationTab()
        {
            InitializeComponent();
            // All three constructors pass InitializeChrome to TryHost; only the two constructors
            // that take an argument also subscribe to culture changes.
            Dashboard.Tabs.WpfHosting.TryHost(InitializeChrome);
        }

        public ucApplicationTab(string Tabname)
        {
            InitializeComponent();
            Dashboard.Tabs.WpfHosting.TryHost(InitializeChrome);
            

            LocalizationManager.CultureChanged += (_, _) => ApplyLayoutAndLocalization();
        }

        public ucApplicationTab(User user)
        {
            InitializeComponent();
            Dashboard.Tabs.WpfHosting.TryHost(InitializeChrome);
            // The stored user is the one later handed to the filter call.
            _user = user;
            
            LocalizationManager.CultureChanged += (_, _) => ApplyLayoutAndLocalization();
        }


        //ใช้ WPF tab ใหม่
        private void InitializeChrome()
        {
            
            var chrome = new GridTabChromeView();
            _chrome = chrome;
            ApplyFilterChromeOptions(chrome);
            // The chrome is wrapped in an ElementHost docked to fill the control, so it resizes
            // with the tab.
            _chromeHost = new System.Windows.Forms.Integration.ElementHost
            {
                Dock = DockStyle.Fill,
                Child = chrome
            };
            Controls.Add(_chromeHost);

            // subscribe filter
            chrome.FilterChanged += (s, e) =>
            {
                // Each chrome action first copies the chosen range (and here the filter text) into the
                // fields that loading and the export file name read, then clears the old status before acting.
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                // Only the filter path captures FilterText; reload and export keep the last
                // filtered text.
                filterText = _chrome.FilterText;
                _chrome.SetFilterStatus("");
                _chrome.SetValidation("", false);

                LoadData();
            };
            chrome.ReloadRequested += (s, e) =>
            {
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                _chrome.SetFilterStatus("");
                _chrome.SetValidation("", false);

                // Reload differs from filtering by passing forceReload: true, while filtering uses
                // LoadData's default.
                LoadData(forceReload:true);
            };
            chrome.ExportRequested += (s, e) =>
            {
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                _chrome.SetFilterStatus("");
                _chrome.SetValidation("", false);

                // A non-error "exporting" status is shown while the export runs; success clears it
                // and failure replaces it with the exception message marked as an error.
                SetChromeValidation(_chrome, "exporting", false);
                try
                {
                    ExportActiveGrid();
                    _chrome.SetFilterStatus("");
                    _chrome.SetValidation("", false);
                }
                catch (Exception ex)
                {
                   // Only the exception message is logged, not the stack trace.
                   staticClassApplication.logger.Error(ex.Message);
                    SetChromeValidation(_chrome, ex.Message, true);
                }
            };
           
            // Localization runs after all handlers are wired, once the chrome is in the control
            // tree.
            this.Localize();
            ApplyLanguageToChromeBadges();

            // bootstrap dates from chrome
            dtStart = _chrome.StartDate;
            // Seeding both fields here gives the export file name a range even before any chrome
            // event fires.
            dtEnd = _chrome.EndDate;
        }

        private string ExportActiveGrid()
        {
            // The grid without restriction is used whenever it is visible; otherwise the grid with
            // restriction is exported.
            var active = sfdgApplicationWithoutRestriction.Visible ? sfdgApplicationWithoutRestriction : sfdgApplicationWithRestriction;
            // The grids are bound to lists of rows (the loads and MergeOtherPcsAsync), which are
            // written through their shown columns.
            var dt = GridRowsAsDataSet(active);
            // The name is "admin_", then "nonWhitelist_" or "whitelist_" depending on the
            // restriction grid's visibility, then the start and end dates as yyyyMMdd joined by
            // "_to_".
            string title = "admin_" + (sfdgApplicationWithRestriction.Visible ? "nonWhitelist_" : "whitelist_") + dtStart.ToString("yyyyMMdd") + "_to_" + dtEnd.ToString("yyyyMMdd");

            // The value from UtilityCl is returned, but the export handler ignores it.
            return UtilityCl.ExportDataSetToExcel(dt, title);
        }

        private void CopySelectedRowToClipboard(SfDataGrid grid)
        {
            if (grid?.SelectedItems is null) return;
            // Build text
            var lines = new System.Text.StringBuilder();

            foreach (var row in grid.SelectedItems)
            {
                // Only visible columns are copied, in column order, and a null cell becomes an
                // empty string, so a row with values "a" and null yields "a" followed by a tab.
                var cols = grid.Columns.Where(c => c.Visible).Select(c => grid.View.GetPropertyAccessProvider().GetValue(row, c.MappingName)?.ToString() ?? "");
                lines.AppendLine(string.Join("\t", cols));
            }
            // An empty selection leaves the clipboard untouched (SetText refuses empty text).
            if (lines.Length > 0) System.Windows.Forms.Clipboard.SetText(lines.ToString());
        }

        private void ApplyLayoutAndLocalization()
        {
            // Size the grids inside the panel (keep Dock settings for normal resize)
            const int gap = 60;
            pnlMain.Width = pnlMain.ClientSize.Width - gap;
            // For example, a client area 800 wide gives the panel a width of 740.
            pnlMain.Height = pnlMain.ClientSize.Height - gap;

            // Localize button text
            Application_nonWhitelist.Text = "📱 " + L.Get("nonWhitelist");
            // Both buttons share the same icon prefix, and their text comes from the
            // "nonWhitelist" and "whitelist" keys in the current culture.
            Application_whitelist.Text = "📱 " + L.Get("whitelist");

            // Update panel color based on current state
            UpdatePanelColor();
        }

        // === Handle CRUD operations for nonWhitelist list ===
        private void ApplyFilterToApplication(SfDataGrid gridWithoutRestriction, SfDataGrid gridWithRestriction, string filter, Label SelectedFilterOption, User User, DateTime StartDate, DateTime EndDate)
        {
            // Pass the User parameter to utilityConfigure.ApplyFilterTpApplication
            utilityConfigure.ApplyFilterTpApplication(gridWithoutRestriction, gridWithRestriction, filter, SelectedFilterOption, User, StartDate, EndDate);
        }

        private void ConfigureSfDatagrid_sfdgApplicationWithoutRestriction(SfDataGrid sfdg)
        {
            utilityConfigure.ConfigureSfDatagrid_sfdgApplicationWithoutRestriction(sfdg);
        }

        private void SetCopyOption(SfDataGrid grid, CopyOptions options)
        {
            grid.CopyOption = options;
        }

        private void SetPasteOption(SfDataGrid grid, PasteOptions options)
        {
            grid.PasteOption = options;
        }

        private void CopySelectedRow(SfDataGrid grid)
        {
            CopySelectedRowToClipboard(grid);
        }

        private static void SetChromeValidation(GridTabChromeView chrome, string message, bool isError)
        {
            // Being static, this helper works on any chrome instance and is not tied to _chrome.
            chrome.SetValidation(message, isError);
        }
    }
}
