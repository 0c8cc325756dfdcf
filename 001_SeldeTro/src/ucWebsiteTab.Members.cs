using System;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Localization;

namespace SeldeTro
{
    // The members ucWebsiteTab.cs calls and does not hold, in the WPF-chrome form of ucDomainTab.Host.cs.
    public partial class ucWebsiteTab
    {
        /// <summary>LoadDataGridFilter's reload: the search chrome over the grid is made once (where WPF
        /// runs), then the grid loads.</summary>
        private void HostWpfChrome()
        {
            if (_chromeHost == null) WpfHosting.TryHost(MakeChrome);
            LoadData();
        }

        private void MakeChrome()
        {
            var chrome = new GridTabChromeView { Title = L.Get("Websites") };
            _chrome = chrome;
            chrome.SearchRequested += (_, _) => ValidateDateRange(chrome.StartDate, chrome.EndDate, lblSearchValidation);
            chrome.FilterChanged += (_, _) => { filterText = chrome.FilterText.Trim(); LoadData(); };
            _chromeHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Top, Child = chrome };
            pnlSearch.Visible = false;
            pnlFilter.Visible = false;
            Controls.Add(_chromeHost);
            _chromeHost.BringToFront();
        }

        /// <summary>The row menu: the selected URL's details (its visits per day in the range, the
        /// details flow of ucWebsiteTab.PointerTables.cs) and allowing its keyword for its category.</summary>
        private void SetupRowMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add(L.Get("URL details"), null, (_, _) =>
            {
                if (sfdgvWebsite.SelectedItem is WebsiteViewModel w && !string.IsNullOrWhiteSpace(w.Url))
                    ActivityDetailsWindow.ShowForUrl(this, _user, w.Url, dtStart, dtEnd);
            });
            menu.Items.Add(L.Get("Allow keyword"), null, (_, _) => ProcessRowCategoryAndSourceAllow(true, true, true));
            sfdgvWebsite.ContextMenuStrip = menu;
        }

        /// <summary>Before a new data source: the sort is cleared (the new rows come newest first).</summary>
        private void ResetSortThenGroupRestore() => sfdgvWebsite.SortColumnDescriptions.Clear();

        /// <summary>On leaving the search: the selected rows go to the clipboard (URL, title, category).</summary>
        private void SelectAndCopyRecords()
        {
            var rows = sfdgvWebsite.SelectedItems.OfType<WebsiteViewModel>().ToList();
            if (rows.Count == 0) return;
            Clipboard.SetText(string.Join(Environment.NewLine, rows.Select(r => $"{r.Url}\t{r.Title}\t{r.Category}")));
        }

        /// <summary>A retried filter ends the loading state it left.</summary>
        private void catchTrimProgressBar(string stage)
        {
            TraceLogger.Info("[Website." + stage + "]", "loading cleared");
            _chrome?.SetLoading(false);
            ShowGridLoading(false);
        }
    }
}
