using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using SeldeTro.Dashboard.Screenshots;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.UtilityFolder;

namespace SeldeTro
{
    /// <summary>
    /// Screenshot browser tab: shows a user's screenshots in a paged gallery with a name filter
    /// and a date range, and opens <see cref="ScreenshotDetailWindow"/> on double-click.
    /// </summary>
    public partial class ucScreenshotTab : UserControl
    {
        private BusinessLogic.User _user;
        private DateTime dtStart;
        private DateTime dtEnd = DateTime.Now;
        private string filterText = string.Empty;
        private int currentPage = 1;
        private int pageSize = 25;
        private int totalImageCount = 0;
        // WPF host for the shared grid-tab chrome (filter + date range + search + validation).
        // Replaces the WinForms pnlFilter / pnlSearch rows.
        private Control _chromeHost;
        private dynamic _chrome;
        // WPF host for the screenshot gallery. Replaces the WinForms lvScreenshot ListView;
        // the pagination bar below it stays WinForms.
        private Control _galleryHost;
        private dynamic _gallery;

        // Pager button colours for the enabled / disabled states.
        private static readonly Color PagerEnabledBg = Color.FromArgb(11, 5, 224);
        private static readonly Color PagerDisabledBg = Color.FromArgb(245, 246, 247);

        private System.ComponentModel.IContainer components;
        private Panel pnlMain;
        private Panel pnlListView;
        private ListView lvScreenshot;
        private ImageList imglstScreenshot;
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
        private Label label1;
        private Panel pnlPagination;
        private FlowLayoutPanel flpPagination;
        private Button btnFirst;
        private Button btnPrevious;
        private Label lblPageInfo;
        private Button btnNext;
        private Button btnLast;

        public ucScreenshotTab()
        {
            InitializeComponent();

            label1.Visible = false;

            // WPF grid-tab chrome (filter + dates + Search + feedback), hosted in place of the
            // old WinForms filter and search rows.
            WpfHosting.TryHost(HostWpfChrome);

            // WPF screenshot gallery, filling the area the old ListView occupied.
            WpfHosting.TryHost(HostWpfGallery);

            LocalizeUi();
            // Subscribe so the UC re-labels itself live when the user switches the
            // global language without a restart.
            Localization.LocalizationManager.CultureChanged += OnCultureChanged;
            // Unsubscribe on dispose so the static event does not keep this control alive or call
            // into a disposed control.
            Disposed += (_, _) => Localization.LocalizationManager.CultureChanged -= OnCultureChanged;
        }

        #region WPF gallery host

        /// <summary>
        /// Replaces the WinForms screenshot ListView with the shared <see cref="ScreenshotsGalleryView"/>.
        /// Double-click on a card opens the detail window.
        /// </summary>
        private void HostWpfGallery()
        {
            // The ListView is removed rather than hidden so the gallery host takes the whole
            // panel.
            pnlListView.Controls.Remove(lvScreenshot);

            var gallery = new ScreenshotsGalleryView();
            _gallery = gallery;
            gallery.ScreenshotOpenRequested += OnGalleryScreenshotOpenRequested;

            _galleryHost = new ElementHost { Dock = DockStyle.Fill, Child = gallery };
            pnlListView.Controls.Add(_galleryHost);
        }

        /// <summary>
        /// Detail view for a gallery card: the current page's items with the opened one focused,
        /// owned by the hosting form. The list is reloaded afterwards.
        /// </summary>
        private void OnGalleryScreenshotOpenRequested(object sender, ScreenshotItemVm item)
        {
            try
            {
                IReadOnlyList<ScreenshotItemVm> items = _gallery.CurrentItems;
                // The index is taken from the same snapshot passed to the window, so it matches
                // that list; -1 if the id is not on the current page.
                int start = items.ToList().FindIndex(i => i.Id == item.Id);
                var window = new ScreenshotDetailWindow(items, start);
                var owner = FindForm();
                // Owner is set only when the form has a native handle, so the WPF window stays
                // above and modal to the WinForms form; without it the dialog can fall behind the
                // host.
                if (owner != null && owner.IsHandleCreated)
                {
                    new WindowInteropHelper(window).Owner = owner.Handle;
                }
                window.ShowDialog();
                // Reload after the dialog closes so the gallery reflects anything changed in the
                // detail window.
                LoadData();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error opening screenshot: " + ex.Message);
            }
        }

        #endregion

        #region WPF grid-tab chrome host

        /// <summary>
        /// Hides the WinForms pnlSearch / pnlFilter rows and hosts the shared
        /// <see cref="GridTabChromeView"/> at the top of the tab instead. Its Search validates
        /// the date range and reloads; a filter change reloads directly.
        /// </summary>
        private void HostWpfChrome()
        {
            pnlSearch.Visible = false;
            pnlFilter.Visible = false;

            var chrome = new GridTabChromeView
            {
                Title = Localization.L.Get("Timezone (optional):")
            };
            _chrome = chrome;
            chrome.SearchRequested += (_, _) =>
            {
                // Only the calendar dates are compared, so a start later in the day than the end
                // on the same date is accepted.
                if (_chrome.StartDate.Date > _chrome.EndDate.Date)
                {
                    _chrome.SetValidation(Localization.L.Get("Start Date can't be greater than End date!"), true);
                    return;
                }
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                // Search trims the filter text, while a filter change below passes it as typed.
                filterText = _chrome.FilterText.Trim();
                // Any new query restarts at page 1 so the current page never points past the new
                // result set.
                currentPage = 1;
                LoadData();
            };
            // A filter change skips the date validation that Search performs, so a reversed range
            // can reach LoadData from here.
            chrome.FilterChanged += (_, _) =>
            {
                dtStart = _chrome.StartDate;
                dtEnd = _chrome.EndDate;
                filterText = _chrome.FilterText;
                currentPage = 1;
                LoadData();
            };
            _chromeHost = new ElementHost { Dock = DockStyle.Top, AutoSize = true, Child = chrome };
            Controls.Add(_chromeHost);
            // Docked controls lay out in reverse z-order; bringing the chrome to the front keeps
            // it above the main area rather than under it.
            _chromeHost.BringToFront();

            // Keep the main area laid out below the chrome whenever either is resized.
            _chromeHost.SizeChanged += (_, _) => ForceMainReflow();
            // Reflow is triggered on chrome resize, tab resize and handle creation, because the
            // auto-sized WPF chrome can change height after construction.
            ForceMainReflow();
            SizeChanged += (_, _) => ForceMainReflow();
            HandleCreated += (_, _) => ForceMainReflow();
        }

        private void OnCultureChanged(object sender, EventArgs e)
        {
            // The event can fire after the control is disposed, if it is raised before the
            // Disposed handler unsubscribes.
            if (IsDisposed) return;
            // The culture event may come from another thread; controls must be updated on the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LocalizeUi));
                return;
            }
            LocalizeUi();
        }

        private void LocalizeUi()
        {
            if (_chrome != null)
                _chrome.Title = Localization.L.Get("Timezone (optional):");
            btnSearch.Text = Localization.L.Get("Search");
            label1.Text = Localization.L.Get("to");
            // The WinForms controls are still relabelled even though their rows are hidden, since
            // they remain part of the control tree.
            txtFilter.PlaceholderText = Localization.L.Get("Filter by name");
        }

        #endregion
    }
}
