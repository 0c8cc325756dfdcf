using System.Data;
using NLog;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.Licensing;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.UtilityFolder;
using SeldeTro.Services;
using SeldeTro.Localization;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.Tabs;

namespace SeldeTro
{
    public partial class ucDomainTab : UserControl
    {
        public ucDomainTab()
        {
            // Maintain license registration using the same utility as other tabs
            LicenseUtilityHelper.VerifyLicense();

            // The localization subscription, grid setup and chrome creation that follow all touch
            // Designer-created controls, so they have to come after this call.
            InitializeComponent();

            // Initialize localization system
            LocalizeUi();
            
            // Subscribe to language changes
            this.localization.LanguageChanged += OnLanguageChanged;

            // Let the grid fill its container
            sfdgvDomain.Dock = DockStyle.Fill;

            // Configure common grid UX
            ConfigureGrid();
            
                // Set up context menu
            utilityConfigure.ConfigureDomainView(sfdgvDomain);

            // Replace legacy header with shared ChromeHeader
            SetupChrome();

            // Defer initial data load until the control is loaded.
            this.Load += delegate { LoadData(); };
        }

        /// <summary>
        /// Configure grid columns and appearance
        /// </summary>
        private void ConfigureGrid()
        {
            // Keep grid aligned with the main dashboard views (plan alignment).
            sfdgvDomain.AutoGenerateColumns = false;

            // Match tab-page background to avoid a 1px visual gap when switching tabs.
            this.BackColor = SeldeTro.UtilityFolder.DashboardThemeCache.CardBackColor;
            pnlMain.BackColor = SeldeTro.UtilityFolder.DashboardThemeCache.CardBackColor;
        }

        private void SetupChrome()
        {
            // Hide the legacy header row from the Designer (still present in the UserControl).
            flpSearch.Visible = false;
            dgHeader.Visible = false;

            // _chrome is created only here, which is why SearchRecord and UpdateDomainCount check
            // it for null before using it.
            _chrome = new GridTabChromeView();
            _chrome.Dock = DockStyle.Fill;

            // Prime initial state before first paint to avoid default/fallback label text flash.
            _chrome.IsLoading = true;
            _chrome.Title = L.Get("Domain.Title");
            _chrome.LastUpdatedText = L.Get("FolderBrowse.LoadingLabel");
            _chrome.ShowRuleCount = false;

            _chrome.RefreshClicked += (_, __) => LoadData();

            // The host takes its height from the WPF view once, when it is built, so later size
            // changes inside the view do not resize it.
            _chromeHost = new ElementHost
            {
                Dock = DockStyle.Top,
                Height = (int)_chrome.Height,
                Child = _chrome
            };

            // Insert into the same top docking block as the Designer search row.
            // Stacking top-docked: first added is farthest from edge.
            pnlMain.Controls.Add(_chromeHost);
        }

        /// <summary>
        /// Load domain category records from database
        /// </summary>
        private void LoadData()
        {
            // Reuse the Search flow so Load and post-changes refresh use the same ordering/binding path.
            SearchRecord();
        }

        /// <summary>
        /// Bind domain category records to the grid and apply the standard DataGrid skin.
        /// </summary>
        private void SearchRecord()
        {
            try
            {
                sfdgvDomain.AllowEditing = false;

                // ToList runs the query right away, so the grid binds to a snapshot ordered by
                // Domain, and rows added to the database later appear only after another refresh.
                sfdgvDomain.ItemsSource = staticClassApplication.ucCustomDbContextObj
                    .WebsiteCategories
                    .OrderBy(x => x.Domain)
                    .Select(x => new DomainViewModel
                    {
                        Domain = x.Domain,
                        CategoryWebsite = x.Category
                    })
                    .ToList();

                // The columns are looked up by name and skipped when missing, so a grid without
                // them still binds without throwing.
                if (sfdgvDomain.Columns["Domain"] != null)
                {
                    sfdgvDomain.Columns["Domain"].MappingName = nameof(DomainViewModel.Domain);
                    sfdgvDomain.Columns["Domain"].HeaderText = "Domain";
                }

                if (sfdgvDomain.Columns["CategoryWebsite"] != null)
                {
                    sfdgvDomain.Columns["CategoryWebsite"].MappingName = nameof(DomainViewModel.CategoryWebsite);
                    sfdgvDomain.Columns["CategoryWebsite"].HeaderText = "Category";
                }

                if (_chrome != null)
                    _chrome.Visible = true;

                // Apply standard DataGrid skin (same utility used across the dashboard)
                GridThemeHelper.ApplyStandardSkin(sfdgvDomain);
                GridThemeHelper.EnableAllColumnsAutoFit(sfdgvDomain);
                // A failure here or on the next line is swallowed, so an optional grid feature
                // cannot stop the record count and log below from being updated.
                try { GridThemeHelper.EnableStandardFilterBar(sfdgvDomain); } catch { }
                try { GridThemeHelper.EnableStandardTopScrollbar(sfdgvDomain, pnlMain); } catch { }
                sfdgvDomain.AutoSizeColumnsMode = AutoSizeColumnsMode.AllCells;

                // The count is read from View.Records, so it reflects the view (for example after
                // filtering) rather than the raw list.
                UpdateDomainCount();

                var logger = staticClassApplication.logger;
                logger.Info($"Domain grid loaded with {sfdgvDomain.View?.Records.Count ?? 0} records");
            }
            catch(Exception ex)
            {
                var logger = staticClassApplication.logger;
                logger.Error($"Error Search Data: {ex.Message}");
                ShowTemporaryMessage(ex.Message);
            }
        }

        /// <summary>
        /// Update domain count display
        /// </summary>
        private void UpdateDomainCount()
        {
            if (sfdgvDomain.View != null)
            {
                // Clearing IsLoading below is the only place where the loading state set in
                // SetupChrome is turned off.
                var count = sfdgvDomain.View.Records.Count;
                if (_chrome != null)
                {
                    _chrome.Title = L.Get("Domain.Title");
                    _chrome.RecordCountText = count.ToString();
                    _chrome.IsLoading = false;
                    // The placeholder {0} in the localized text is swapped for the local time, for
                    // example "2024-05-01 14:03:09".
                    _chrome.LastUpdatedText = L.GetSafe("Grids.Status.LastUpdated", t => t.Replace("{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                }
            }
        }

        /// <summary>
        /// Show a temporary message at the top of the tab.
        /// </summary>
        private void ShowTemporaryMessage(string message)
        {
            ShowExpiringAlert(message);
        }

        /// <summary>
        /// Delete selected record
        /// </summary>
        private void DeleteSelectedRecord()
        {
            try
            {
                if (sfdgvDomain.SelectedItem is DomainViewModel selectedDomain)
                {
                    // The entity is looked up before the prompt, and a missing row does not block
                    // the later WebsiteTimeOutList removal.
                    WebsiteCategory? website = staticClassApplication.ucCustomDbContextObj.WebsiteCategories.FirstOrDefault(x => x.Domain == selectedDomain.Domain);

                    DialogResult dr = MessageBox.Show("Are you 100% sure delete this record from database?", "Delete Domain Record", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (dr == DialogResult.Yes)
                    {
                        if (website != null)
                        {
                            staticClassApplication.ucCustomDbContextObj.WebsiteCategories.Remove(website);
                        }

                        // Matching timeout entries for the same domain are removed too, so nothing
                        // refers to a domain that no longer has a category. Only the first match
                        // is removed.
                        WebsiteTimeOutList? tempweb = staticClassApplication.ucCustomDbContextObj.WebsiteTimeOutList?.FirstOrDefault(x => x.Domain == selectedDomain.Domain);
                        if (tempweb != null)
                        {
                            staticClassApplication.ucCustomDbContextObj.WebsiteTimeOutList?.Remove(tempweb);
                        }

                        // Both removals go out in a single SaveChanges call. If it throws, the
                        // catch below reports the error and the grid is not refreshed.
                        staticClassApplication.ucCustomDbContextObj.SaveChanges();
                        ShowTemporaryMessage($"Deleted record for domain '{selectedDomain.Domain}' from database");
                        // SearchRecord already updates the count, so the call after it repeats
                        // that work.
                        SearchRecord();
                        UpdateDomainCount();
                    }
                }
            }
            catch (Exception ex)
            {
                var logger = staticClassApplication.logger;
                logger.Error($"Error delete record: {ex.Message}");
                ShowTemporaryMessage($"Error delete record: {ex.Message}");
            }
        }


        /// <summary>
        /// Copy selected row to clipboard
        /// </summary>
        private void CopySelectedRowToClipboard()
        {
            // The copy goes ahead only when the selected item is a DomainViewModel, so nothing is
            // copied when there is no selection.
            if (sfdgvDomain.SelectedItem is DomainViewModel selectedDomain)
            {
                sfdgvDomain.CopyOption = CopyOptions.CopyData;
                // Passing true includes the column headers in the text placed on the clipboard.
                var copiedContent = sfdgvDomain.CopySelectionToString(true);
                Clipboard.SetText(copiedContent);
            }
        }

        /// <summary>
        /// Handle key press events for copy functionality
        /// </summary>
        private void sfdgvDomain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                CopySelectedRowToClipboard();
            }
        }

        private void sfdgvDomain_ItemDoubleClick(object sender, GridRowItemEventArgs e)
        {
            // The dialog opens only for a single selection, which keeps the SelectedItems[0] casts
            // below unambiguous.
            if (sfdgvDomain.SelectedItems.Count == 1)
            {
                frmChangeWebCategory form = new frmChangeWebCategory(((DomainViewModel)sfdgvDomain.SelectedItems[0]).Domain, String.Empty);
                form.CurrentCategory = ((DomainViewModel)sfdgvDomain.SelectedItems[0]).CategoryWebsite;

                DialogResult dr = form.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    // The domain comes back from the dialog and may differ from the row that was
                    // clicked. If it has no row, nothing is saved and the grid is not refreshed.
                    if (staticClassApplication.ucCustomDbContextObj.WebsiteCategories.FirstOrDefault(x => x.Domain == form.SelectedDomain) != null)
                    {
                        WebsiteCategory? website = staticClassApplication.ucCustomDbContextObj.WebsiteCategories.FirstOrDefault(x => x.Domain == form.SelectedDomain);
                        if (website != null)
                        {
                            website.Category = form.SelectedCategory;
                            staticClassApplication.ucCustomDbContextObj.SaveChanges();
                        }

                        SearchRecord();
                        ShowTemporaryMessage($"Updated category for domain '{form.SelectedDomain}'");
                    }
                }

                // The form is disposed whether or not OK was chosen. An exception thrown before
                // this line skips the dispose.
                form.Dispose();
            }
        }

        private void OnLanguageChanged(object? sender, EventArgs e)
        {
            // Reset size constraints from previous language
            if (sfdgvDomain != null)
            {
                foreach (var col in sfdgvDomain.Columns)
                {
                    // Width limits are reset so that widths fitted to the previous language's text
                    // do not clip or pad the new headers.
                    col.MinimumWidth = 40;
                    col.MaximumWidth = 10000;
                    col.AutoSizeColumnsMode = AutoSizeColumnsMode.AllCells;
                }
            }
            
            LocalizeUi();
            // Auto-fit is run again after relocalizing because header text length changes with the
            // language.
            try { GridThemeHelper.EnableAllColumnsAutoFit(sfdgvDomain); } catch { }
            UpdateDomainCount();
            
            // Force immediate visual refresh
            sfdgvDomain?.Refresh();
        }
    }
}
