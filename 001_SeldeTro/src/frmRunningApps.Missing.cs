using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    // The members frmRunningApps' own code calls that no file held.
    public partial class frmRunningApps
    {
        /// <summary>Opened by ucMyRules / ucKidHome / the splash wizard; LoginView calls it again after a login.</summary>
        public void frmRunningApps_Load(object sender, EventArgs e)
        {
            staticClassApplication.frmRunningAppsObj = this;
            LoadAllData();
            ArmSettingsDirtyTracker();
            // The whole My Rules surface is the WPF MainDashboardView; without WPF (Mono) the
            // WinForms tabs stay as they are.
            if (UseWpfChrome)
            {
                try { EnsureChromeWpfView(); NotifyWpfChromeLoaded(); }
                catch (Exception ex) { staticClassApplication.logger?.Error($"frmRunningApps chrome: {ex.Message}"); }
            }
        }

        private void EnsureChromeWpfView()
        {
            if (_chromeWpfHost != null) return;
            _chromeWpfView = new Dashboard.MainDashboardView(usr, this, dontaskpwd);
            _chromeWpfHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = _chromeWpfView };
            Controls.Add(_chromeWpfHost);
            _chromeWpfHost.BringToFront();
        }

        private void LocalizeUi()
        {
            Text = L.Get("MyRules_Title");
            tabPage1.Text = L.Get("MyRules_Tab_AppLimits");
            tabPage2.Text = L.Get("MyRules_Tab_Downtime");
            tabPage3.Text = L.Get("MyRules_Tab_AppGroups");
            tabPage4.Text = L.Get("MyRules_Tab_BlockedSites");
            tabPage5.Text = L.Get("MyRules_Tab_AllowedSites");
            tabPage6.Text = L.Get("MyRules_Tab_Settings");
            tabPage7.Text = L.Get("MyRules_Tab_FreeTime");
            tabPage8.Text = L.Get("MyRules_Tab_Categories");
        }

        private void AddMaxDeleteControls()
        {
            chkbxAllowDelete = new CheckBox { AutoSize = true, Text = L.Get("MyRules_AllowScreenshotDelete") };
            lblMaxDeletes = new Label { AutoSize = true, Text = L.Get("MyRules_MaxDeletesPerDay") };
            nudMaxDeletesPerDay = new NumericUpDown { Minimum = 0, Maximum = 100, Width = 60 };
            chkbxAllowDelete.CheckedChanged += (s, e) => nudMaxDeletesPerDay.Enabled = chkbxAllowDelete.Checked;
            flowLayoutPanel19.Controls.AddRange(new Control[] { chkbxAllowDelete, lblMaxDeletes, nudMaxDeletesPerDay });
        }

        private IEnumerable<DateTimePicker> TimePickers() => new[]
        {
            dtpTimeOneStart, dtpTimeOneEnd, dtpTimeTwoStart, dtpTimeTwoEnd, dtpTimeThreeStart, dtpTimeThreeEnd, dtpTimeFourStart, dtpTimeFourEnd,
            dtpTimeOneStartAllow, dtpTimeOneEndAllow, dtpTimeTwoStartAllow, dtpTimeTwoEndAllow, dtpTimeThreeStartAllow, dtpTimeThreeEndAllow, dtpTimeFourStartAllow, dtpTimeFourEndAllow
        }.Where(d => d != null);

        private void ConfigureTimePickers()
        {
            foreach (var d in TimePickers())
            {
                d.Format = DateTimePickerFormat.Custom;
                d.CustomFormat = "hh:mm tt";
                d.ShowUpDown = true;
            }
        }

        private void PolishSettingsTab() => RelaxMonitoringRowSpacing();

        private void PolishTabHeaders()
        {
            if (_tabHeadersPolished) return;
            tabControl1.SizeMode = TabSizeMode.Fixed;
            tabControl1.ItemSize = new Size(120, TabHeaderHeight);
            _tabHeadersPolished = true;
        }

        private void OnAnySettingChanged(object sender, EventArgs e)
        {
            if (!_settingsDirtyArmed || lblGeneralSaveStatus == null) return;
            lblGeneralSaveStatus.ForeColor = SettingsDirtyAmber;
            lblGeneralSaveStatus.Text = L.Get("MyRules_UnsavedChanges");
        }

        private void UpdateTimeSettingsInternal()
        {
            if (usr == null) return;
            void Set(CheckBox c, DateTimePicker s, DateTimePicker t, DateTime? a, DateTime? b)
            {
                c.Checked = a.HasValue && b.HasValue;
                if (a.HasValue && a.Value >= DateTimePicker.MinimumDateTime) s.Value = a.Value;
                if (b.HasValue && b.Value >= DateTimePicker.MinimumDateTime) t.Value = b.Value;
            }
            Set(chkbxTimeOne, dtpTimeOneStart, dtpTimeOneEnd, usr.dtOneStartDeny, usr.dtOneEndDeny);
            Set(chkbxTimeTwo, dtpTimeTwoStart, dtpTimeTwoEnd, usr.dtTwoStartDeny, usr.dtTwoEndDeny);
            Set(chkbxTimeThree, dtpTimeThreeStart, dtpTimeThreeEnd, usr.dtThreeStartDeny, usr.dtThreeEndDeny);
            Set(chkbxTimeFour, dtpTimeFourStart, dtpTimeFourEnd, usr.dtFourStartDeny, usr.dtFourEndDeny);
            Set(chkbxTimeOneAllow, dtpTimeOneStartAllow, dtpTimeOneEndAllow, usr.dtOneStartAllow, usr.dtOneEndAllow);
            Set(chkbxTimeTwoAllow, dtpTimeTwoStartAllow, dtpTimeTwoEndAllow, usr.dtTwoStartAllow, usr.dtTwoEndAllow);
            Set(chkbxTimeThreeAllow, dtpTimeThreeStartAllow, dtpTimeThreeEndAllow, usr.dtThreeStartAllow, usr.dtThreeEndAllow);
            Set(chkbxTimeFourAllow, dtpTimeFourStartAllow, dtpTimeFourEndAllow, usr.dtFourStartAllow, usr.dtFourEndAllow);
        }

        private void InitializeDataGridView()
        {
            bindingSource = new BindingSource { DataSource = (staticClassApplication.liRunApps ?? new List<NewRunningApp>()).ToList() };
            dgvApplications.AutoGenerateColumns = true;
            dgvApplications.DataSource = bindingSource;
            if (usr != null && staticClassApplication.liWhitelist != null) bsAllow.DataSource = GetUrlExceptionList();
            if (usr != null && staticClassApplication.liBlacklist != null) bsDeny.DataSource = GetUrlDenyList();
        }

        private void LoadCategories()
        {
            globalCategories = _categoryEmoji.Keys.ToList();
            allCategories = globalCategories.ToList();
        }

        private void LoadAllData()
        {
            SafeInitializeDataGridView();
            SafeLoadCategories();
            UpdateTimeSettings();
        }

        private void ShowBusy()
        {
            if (_busyOverlay == null)
            {
                _busyOverlay = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
                _busyOverlay.Controls.Add(new Label { Text = L.Get("MyRules_Working"), AutoSize = true, Location = new Point(20, 20) });
                Controls.Add(_busyOverlay);
            }
            _busyOverlay.Visible = true;
            _busyOverlay.BringToFront();
        }

        /// <summary>Runs the store work off the UI thread, then reloads the cached site lists the rows are drawn from.</summary>
        private async Task PerformActionWithBusyAsync(Action action)
        {
            ShowBusy();
            try
            {
                await Task.Run(action);
                UtilityCl.LoadListOfBlackListFromDb();
                UtilityCl.LoadListOfWhiteListFromDb();
            }
            finally { HideBusy(); }
        }

        private Task SaveSelectedApps() => Task.Run(() =>
        {
            int userId = usr?.Id ?? -1;
            var exes = _groupRowsByAppId.Values.Where(r => r.IsInGroup).Select(r => r.ExeName).ToList();
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                var db = staticClassApplication.ucCustomDbContextObj;
                db.ChangeTracker.Clear();
                db.RunningAppListForCombineds.RemoveRange(db.RunningAppListForCombineds.Where(r => r.UserId == userId).ToList());
                if (exes.Count > 0)
                    db.RunningAppListForCombineds.Add(new RunningAppListForCombined { UserId = userId, exenameCsv = string.Join(";", exes) });
                db.SaveChanges();
                db.ChangeTracker.Clear();
            }
            UtilityCl.LoadListOfRunningAppListForCombinedFromDb();
        });

        /// <summary>Friendly name of a tracked app ("Microsoft.WindowsOfficeHub" gives "Office"); other names come back as given.</summary>
        internal static string ToDisplayName(string exename)
        {
            if (string.IsNullOrWhiteSpace(exename)) return exename;
            return _friendlyAppNames.TryGetValue(exename, out var friendly) ? friendly : exename;
        }

        private void UpdateSiteCount(SiteListMode mode, int count)
        {
            var s = GetSiteState(mode);
            if (s.Count != null) s.Count.Text = L.Get("MyRules_SiteCount", count);
        }

        private void UpdateCategoryDirtyState()
        {
            if (_btnSaveCat == null || _btnSaveCat.IsDisposed) return;
            var now = _catRowsByName.Values.Where(r => r != null && !r.IsDisposed && r.IsAllowed).Select(r => r.CategoryName);
            bool dirty = !_catInitialAllowed.SetEquals(now);
            _btnSaveCat.Enabled = dirty;
            _btnSaveCat.Text = dirty ? L.Get("MyRules_SaveChanges") : L.Get("MyRules_Saved");
        }

        private void UpdateAppGroupStatus()
        {
            if (_appGroupsStatus == null) return;
            _appGroupsStatus.Text = L.Get("MyRules_AppsInGroup", _groupRowsByAppId.Values.Count(r => r.IsInGroup));
        }

        private void ApplyAppGroupsFilterAndSort()
        {
            if (_appGroupsList == null) return;
            string term = (_appGroupsSearch?.Text ?? "").Trim();
            foreach (var row in _groupRowsByAppId.Values)
                row.Visible = term.Length == 0 || (row.AppName ?? "").IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0;
            // Sort 0 = by name, 1 = by today's usage (most first).
            var ordered = _appGroupsSort?.SelectedIndex == 1
                ? _groupRowsByAppId.Values.OrderByDescending(r => r.TodayUsageSeconds)
                : _groupRowsByAppId.Values.OrderBy(r => r.AppName, StringComparer.OrdinalIgnoreCase);
            int i = 0;
            foreach (var row in ordered) _appGroupsList.Controls.SetChildIndex(row, i++);
        }

        // The grid is bound, and its binding's current row can't be hidden: the binding is given
        // the apps one of whose columns holds the text instead of the rows being hidden.
        private void FilterDataGridView(string text)
        {
            string term = (text ?? "").Trim();
            bindingSource.DataSource = (staticClassApplication.liRunApps ?? new List<NewRunningApp>()).Where(a => term.Length == 0 ||
                System.ComponentModel.TypeDescriptor.GetProperties(a).Cast<System.ComponentModel.PropertyDescriptor>().Any(p => p.IsBrowsable && (p.GetValue(a)?.ToString() ?? "").IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            lblApplicationSearchCount.Text = bindingSource.Count.ToString();
        }

        /// <summary>Kid sessions need the parent PIN unless the caller waived it (dontaskpwd).</summary>
        private bool AuthenticateParentAction()
        {
            if (dontaskpwd || staticClassApplication.CurrentLoggedInUser?.IsKid != true) return true;
            using var pin = new ValidateAdminPIN();
            return pin.ShowDialog(this) == DialogResult.OK && pin.IsValid;
        }

        /// <summary>Same note the WPF site rows show for a site allowed through an access request.</summary>
        private static string ApprovalNote(WhiteList w)
            => new MyRules.Sites.SiteRowVm { Source = w.Source, ApprovedUtc = w.ApprovedUtc, ExpiresAt = w.ExpiresAt }.ApprovalNote;

        private void AddClearAllLimitsLink()
        {
            _lnkClearAllLimits = new LinkLabel { Text = L.Get("MyRules_ClearAllLimits"), AutoSize = true, Dock = DockStyle.Bottom };
            _lnkClearAllLimits.LinkClicked += async (s, e) => await ClearAllLimitsAsync();
            tabPage1.Controls.Add(_lnkClearAllLimits);
        }

        private void AddGroupedAppsShortcut()
        {
            _lnkSetGroupedAppsLimit = new LinkLabel { Text = L.Get("MyRules_SetGroupedAppsLimit"), AutoSize = true, Dock = DockStyle.Bottom };
            _lnkSetGroupedAppsLimit.LinkClicked += (s, e) => tabControl1.SelectedTab = tabPage3;
            tabPage1.Controls.Add(_lnkSetGroupedAppsLimit);
        }
    }
}
