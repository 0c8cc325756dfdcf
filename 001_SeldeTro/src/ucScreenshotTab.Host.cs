using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    // The kid home (ucKidHome.LoadAndTabs.cs) hands each tab its user through Initialize, checks IsLoaded
    // before the first show and calls ReloadData on its refresh.
    public partial class ucScreenshotTab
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

        /// <summary>
        /// Loads the current page of the user's screenshots into the gallery; the gallery reports
        /// the unpaged total back, which sets the pager. Without the WPF gallery the tab's own
        /// ListView shows the page.
        /// </summary>
        private void LoadData()
        {
            if (_user == null) return;
            Action<int> onTotal = total =>
            {
                totalImageCount = total;
                UpdatePager();
            };
            if (_gallery == null)
            {
                List<RandomPics> rows;
                using (var db = new CustomDbContext())
                    rows = db.RandomPicss.AsNoTracking().Where(x => x.UserId == _user.Id).ToList();
                utilityConfigure.SearchValidationScreenshot(lvScreenshot, rows, imglstScreenshot, new List<Image?>(), lblFilterStatus, lblSearchValidation,
                    filterText ?? "", dtStart, dtEnd, currentPage, pageSize, false, onTotal);
                return;
            }
            _gallery.SetUser(_user);
            _gallery.Reload(filterText, dtStart, dtEnd, currentPage, pageSize, onTotal);
        }

        private int PageCount => Math.Max(1, (totalImageCount + pageSize - 1) / pageSize);

        private void UpdatePager()
        {
            lblPageInfo.Text = $"{currentPage} / {PageCount} ({totalImageCount})";
            SetPagerButton(btnFirst, currentPage > 1);
            SetPagerButton(btnPrevious, currentPage > 1);
            SetPagerButton(btnNext, currentPage < PageCount);
            SetPagerButton(btnLast, currentPage < PageCount);
        }

        private static void SetPagerButton(Button button, bool enabled)
        {
            button.Enabled = enabled;
            button.BackColor = enabled ? PagerEnabledBg : PagerDisabledBg;
            button.ForeColor = enabled ? Color.White : Color.Gray;
        }

        private void GoToPage(int page)
        {
            currentPage = Math.Min(Math.Max(1, page), PageCount);
            LoadData();
        }

        private void btnFirst_Click(object sender, EventArgs e) => GoToPage(1);
        private void btnPrevious_Click(object sender, EventArgs e) => GoToPage(currentPage - 1);
        private void btnNext_Click(object sender, EventArgs e) => GoToPage(currentPage + 1);
        private void btnLast_Click(object sender, EventArgs e) => GoToPage(PageCount);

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
