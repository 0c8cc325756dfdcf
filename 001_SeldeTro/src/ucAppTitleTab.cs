using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// The kid home's "TITLE" tab: the window titles recorded on this PC today, newest first.
    /// </summary>
    public class ucAppTitleTab : UserControl
    {
        private readonly SfDataGrid sfdgAppTitle;
        private User _user;

        public ucAppTitleTab()
        {
            sfdgAppTitle = new SfDataGrid { Dock = DockStyle.Fill, AllowEditing = false, AutoGenerateColumns = true };
            Controls.Add(sfdgAppTitle);
        }

        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Initialize(user)));
                return;
            }
            _user = user;
            IsLoaded = true;
            ReloadData();
        }

        public async void ReloadData()
        {
            if (_user == null) return;
            DateTime from = DateTime.Today;
            // The title rows carry no user: they are this PC's, as the reports read them.
            var rows = await Task.Run(() =>
            {
                using var db = new CustomDbContext();
                return db.AppTitleUsages.AsNoTracking()
                    .Where(x => x.DateandTime >= from)
                    .OrderByDescending(x => x.DateandTime)
                    .ToList();
            });
            if (IsDisposed) return;
            this.InvokeIfRequired(() => sfdgAppTitle.DataSource = rows);
        }
    }
}
