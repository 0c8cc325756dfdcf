using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The kid home (ucKidHome.LoadAndTabs.cs) hands each tab its user through Initialize, checks IsLoaded
    // before the first show and calls ReloadData on its refresh.
    public partial class ucDomainTab
    {
        public ucDomainTab()
        {
            InitializeComponent();
            Dashboard.Tabs.WpfHosting.TryHost(HostWpfChrome);
            ConfigureGrid();
            SetupGridCopyFunctionality();
            LocalizeUi();
        }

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
            ApplyFilterAsync();
        }

        public void ReloadData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ReloadData));
                return;
            }
            ApplyFilterAsync();
        }
    
        // The members the flattened steps of ucDomainTab.cs call (CallLoadData, CallConfigureGrid,
        // CallLocalizeUi, CallHostWpfChrome, CallSetupGridCopyFunctionality), in the WPF-chrome
        // form of ucRulesBrokenTab and ucDomainTab.ApplyFilter.cs.
        private void LoadData() => ApplyFilterAsync();

        private void ConfigureGrid()
        {
            sfdgvDomain.Dock = DockStyle.Fill;
            utilityConfigure.ConfigureDomainView(sfdgvDomain);
        }

        private void LocalizeUi()
        {
            if (_chrome != null)
                _chrome.Title = L.Get("Domains");
            btnSearch.Text = L.Get("Search");
        }

        private void HostWpfChrome()
        {
            pnlSearch.Visible = false;
            pnlFilter.Visible = false;
            var chrome = new GridTabChromeView { Title = L.Get("Domains") };
            _chrome = chrome;
            chrome.SearchRequested += (_, _) =>
            {
                if (_chrome.StartDate.Date > _chrome.EndDate.Date)
                {
                    _chrome.SetValidation(L.Get("Start Date can't be greater than End date!"), true);
                    return;
                }
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                filterText = _chrome.FilterText.Trim();
                LoadData();
            };
            chrome.FilterChanged += (_, _) =>
            {
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                filterText = _chrome.FilterText;
                LoadData();
            };
            _chromeHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Top, AutoSize = false, Child = chrome };
            Controls.Add(_chromeHost);
            _chromeHost.BringToFront();
            _chromeHost.SizeChanged += (_, _) => ForceMainReflow();
            ForceMainReflow();
            SizeChanged += (_, _) => ForceMainReflow();
            HandleCreated += (_, _) => ForceMainReflow();
        }

        /// <summary>Ctrl+C and the context menu copy the selected row ("copy a row").</summary>
        private void SetupGridCopyFunctionality()
        {
            var menu = new ContextMenuStrip();
            var copy = new ToolStripMenuItem(L.Get("Toolbar.CopySelected"), null, (_, _) => CopySelectedRow());
            copy.ShortcutKeys = Keys.Control | Keys.C;
            menu.Items.Add(copy);
            sfdgvDomain.ContextMenuStrip = menu;
            sfdgvDomain.KeyDown += (_, e) =>
            {
                if (e.Control && !e.Shift && e.KeyCode == Keys.C)
                {
                    CopySelectedRow();
                    e.Handled = true;
                }
            };
        }

        private void CopySelectedRow()
        {
            if (sfdgvDomain.SelectedItem is not DomainViewModel row) return;
            Clipboard.SetText(row.Domain + "\t" + row.DtTimestamp.ToString("yyyy-MM-dd HH:mm:ss"));
            _chrome?.SetValidation(L.Get("Toolbar.Copied"), false);
        }

        /// <summary>Adds other PCs' domains to the grid when the user's activity is also kept remotely.</summary>
        private async Task MergeOtherPcsAsync(int seq)
        {
            if (!RemoteActivityData.ShouldUseRemote(_user)) return;
            try
            {
                var outcome = await RemoteActivityData.FetchWithStatusAsync(_user.SyncId, dtStart, dtEnd);
                if (seq != _loadSeq) return;
                _chrome?.ShowRemoteFetchStatus(outcome);
                List<DomainViewModel> other = RemoteActivityData.BuildDomains(RemoteActivityData.OtherPcs(outcome.Rows));
                if (!string.IsNullOrWhiteSpace(filterText))
                    other = other.Where(x => x.Domain?.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                if (other.Count == 0) return;
                var current = sfdgvDomain.DataSource as IEnumerable<DomainViewModel>;
                sfdgvDomain.DataSource = current == null ? other : current.Concat(other).OrderByDescending(x => x.DtTimestamp).ToList();
                sfdgvDomain.Refresh();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Failed to merge domains on other PCs: " + ex.Message);
            }
        }

        private void ShowGridLoading(bool show)
        {
            if (_gridLoadingOverlay == null)
            {
                if (!show) return;
                _gridLoadingOverlay = new Panel { BackColor = Color.FromArgb(245, 247, 250), Dock = DockStyle.Fill };
                _gridLoadingOverlay.Controls.Add(new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 11F, FontStyle.Bold), ForeColor = Color.FromArgb(64, 64, 64) });
                pnlDataGrid.Controls.Add(_gridLoadingOverlay);
            }
            _gridLoadingOverlay.Visible = show;
            if (show) _gridLoadingOverlay.BringToFront();
        }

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
