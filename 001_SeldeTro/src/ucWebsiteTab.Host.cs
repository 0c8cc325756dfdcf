using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Tabs;

namespace SeldeTro
{
    // The kid home (ucKidHome.LoadAndTabs.cs) hands each tab its user through Initialize, checks IsLoaded
    // before the first show and calls ReloadData on its refresh.
    public partial class ucWebsiteTab
    {
        private User _user;
        private DateTime dtStart;
        private DateTime dtEnd;
        private string filterText;
        private dynamic _chrome;
        private int _loadSeq;
        private Button btnSearch;

        // The kid home creates the tab for the user on show (ucKidHome.Designer.cs); its constructor
        // is in ucWebsiteTab.cs.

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

        /// <summary>The filter box: its text (not the hint) filters the URLs on the next load.</summary>
        private void others_TextChanged(object sender, EventArgs e)
        {
            string text = txtFilter.Text == Localization.L.Get("Type something to filter...") ? "" : txtFilter.Text.Trim();
            if (text == (filterText ?? "")) return;
            filterText = text;
            LoadData();
        }

        /// <summary>A range whose start is after its end is reported under the dates and not searched.</summary>
        private void ValidateDateRange(DateTime start, DateTime end, Label lblValidation)
        {
            bool valid = start <= end;
            lblValidation.Text = valid ? "" : Localization.L.Get("The start date must be before the end date.");
            if (!valid) return;
            dtStart = start;
            dtEnd = end;
            LoadData();
        }

        /// <summary>The "Loading..." cover over the grid while a load runs.</summary>
        private void ShowGridLoading(bool show)
        {
            if (_gridLoadingOverlay.Parent == null)
            {
                if (!show) return;
                _gridLoadingOverlay.BackColor = Color.FromArgb(245, 247, 250);
                _gridLoadingOverlay.Dock = DockStyle.Fill;
                _gridLoadingOverlay.Controls.Add(new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                pnlDataGrid.Controls.Add(_gridLoadingOverlay);
            }
            _gridLoadingOverlay.Visible = show;
            if (show) _gridLoadingOverlay.BringToFront();
        }
    }
}
