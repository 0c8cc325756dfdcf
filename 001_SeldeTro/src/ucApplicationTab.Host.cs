using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The kid home (ucKidHome.LoadAndTabs.cs) hands each tab its user through Initialize, checks IsLoaded
    // before the first show and calls ReloadData on its refresh.
    public partial class ucApplicationTab
    {
        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            // The kid home may call this from a worker thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Initialize(user)));
                return;
            }
            _user = user;
            IsLoaded = true;
            LoadData();
        }

        public void ReloadData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ReloadData));
                return;
            }
            LoadData();
        }

        // The chrome's reload passes forceReload; both paths load the grids afresh.
        private void LoadData(bool forceReload = false) => LoadGrids();
    
        // The function-pointer tables of ucApplicationTab.LoadGrids.cs.
        private static nint[] RemoveOngetFinalStringMapped;
        private static nint[] CompletionStateGetRange;
        private static nint[] DirectoryInitOnly;
        private static nint[] FlagsUCOMIConnectionPointContainer;
        private static nint[] GetObjRefForProxyPinvokeImpl;

        /// <summary>The chrome's extra button is this tab's Excel export.</summary>
        private void ApplyFilterChromeOptions(GridTabChromeView chrome)
        {
            chrome.Title = L.Get("Applications");
            chrome.ShowExtraButton(L.Get("Export"));
        }

        private void ApplyLanguageToChromeBadges()
        {
            if (_chrome == null) return;
            ApplyFilterChromeOptions(_chrome);
        }

        /// <summary>The grid's rows as one table of its shown columns (the export writes it).</summary>
        private static System.Data.DataSet GridRowsAsDataSet(Syncfusion.WinForms.DataGrid.SfDataGrid grid)
        {
            var columns = grid.Columns.Where(c => c.Visible).ToList();
            var table = new System.Data.DataTable();
            foreach (var c in columns) table.Columns.Add(c.HeaderText ?? c.MappingName);
            foreach (object row in grid.DataSource as System.Collections.IEnumerable ?? new object[0])
                table.Rows.Add(columns.Select(c => (object)(grid.View.GetPropertyAccessProvider().GetValue(row, c.MappingName)?.ToString() ?? "")).ToArray());
            var ds = new System.Data.DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>The button of the list on show gets the accent colour.</summary>
        private void UpdatePanelColor()
        {
            bool restricted = sfdgApplicationWithRestriction.Visible;
            Application_nonWhitelist.BackColor = restricted ? Color.FromArgb(11, 5, 224) : Color.FromArgb(245, 246, 247);
            Application_nonWhitelist.ForeColor = restricted ? Color.White : Color.Black;
            Application_whitelist.BackColor = restricted ? Color.FromArgb(245, 246, 247) : Color.FromArgb(11, 5, 224);
            Application_whitelist.ForeColor = restricted ? Color.Black : Color.White;
        }

        private void ShowList(bool restricted)
        {
            sfdgApplicationWithRestriction.Visible = restricted;
            sfdgApplicationWithoutRestriction.Visible = !restricted;
            UpdatePanelColor();
        }

        private void Application_whitelist_Click(object sender, EventArgs e) => ShowList(false);
        private void Application_nonWhitelist_Click(object sender, EventArgs e) => ShowList(true);

        /// <summary>Other PCs' rows are filtered on exe or title, ignoring case.</summary>
        private bool MatchesFilter(ApplicationViewModel app)
            => (app.ProcessExe?.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) ?? -1) >= 0
            || (app.ProcessTitle?.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) ?? -1) >= 0;

        /// <summary>A "Loading..." cover over the grids while a load runs, as in ucRulesBrokenTab.</summary>
        private void ShowGridLoading(bool show)
        {
            if (_gridLoadingOverlay == null)
            {
                if (!show) return;
                _gridLoadingOverlay = new Panel { BackColor = Color.FromArgb(245, 247, 250), Dock = DockStyle.Fill };
                _gridLoadingOverlay.Controls.Add(new Label
                {
                    Text = "Loading...",
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Font = new Font("Segoe UI", 11F, FontStyle.Bold),
                    ForeColor = Color.FromArgb(64, 64, 64)
                });
                pnlDataGrid.Controls.Add(_gridLoadingOverlay);
            }
            _gridLoadingOverlay.Visible = show;
            if (show) _gridLoadingOverlay.BringToFront();
        }

        /// <summary>Lays the main area out below the chrome, as ucRulesBrokenTab does.</summary>
        private void ForceMainReflow()
        {
            if (pnlMain == null || _chromeHost == null) return;
            if (ClientSize.Width <= 0 || ClientSize.Height <= 0) return;
            int top = _chromeHost.Bottom > 0 ? _chromeHost.Bottom : _chromeHost.Height;
            pnlMain.SuspendLayout();
            pnlMain.Dock = DockStyle.None;
            pnlMain.SetBounds(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top));
            pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlMain.ResumeLayout(true);
        }
    }
}
