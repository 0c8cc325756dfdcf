using System.IO;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.AppLimits;

namespace SeldeTro
{
    partial class FrmAddAppLimit
    {
        // Simple value holder for an installed app
        private class InstalledAppInfo
        {
            public string DisplayName { get; set; }
            public string ExeName { get; set; }
        }

        private ListView _lvInstalled;

        public FrmAddAppLimit(User user)
        {
            _user = user;
            _userId = user?.Id ?? -1;
            InitializeComponent();
            LocalizeUi();
        }

        private void InitializeComponent()
        {
            _toolTip = new ToolTip();
            _icons = new ImageList();
            _titleLabel = new Label { AutoSize = true, Font = new Font(Font.FontFamily, 12f, FontStyle.Bold) };
            _subtitle = new Label { AutoSize = true };
            _txtSearchInstalled = new TextBox { Dock = DockStyle.Top };
            _txtSearchRunning = new TextBox { Dock = DockStyle.Top };
            _lblStatusInstalled = new Label { AutoSize = true, Dock = DockStyle.Top };
            _lblStatusRunning = new Label { AutoSize = true, Dock = DockStyle.Top };
            _lvInstalled = new ListView { Dock = DockStyle.Fill, View = View.List, CheckBoxes = true, SmallImageList = _icons };
            _lvRunning = new ListView { Dock = DockStyle.Fill, View = View.List, CheckBoxes = true, SmallImageList = _icons };
            _tabInstalled = new TabPage();
            _tabInstalled.Controls.AddRange(new Control[] { _lvInstalled, _lblStatusInstalled, _txtSearchInstalled });
            _tabRunning = new TabPage();
            _tabRunning.Controls.AddRange(new Control[] { _lvRunning, _lblStatusRunning, _txtSearchRunning });
            _tabs = new TabControl { Width = 440, Height = 260 };
            _tabs.TabPages.AddRange(new[] { _tabInstalled, _tabRunning });
            _lblApply = new Label { AutoSize = true };
            _cmbApplyTo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            _cmbApplyTo.Items.AddRange(ApplyToOptions);
            _cmbApplyTo.SelectedIndex = 0;
            _lblLimit = new Label { AutoSize = true };
            _cmbDuration = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            foreach (var d in DurationOptions) _cmbDuration.Items.Add(d.label);
            _cmbDuration.SelectedIndex = 2;
            _lblSelected = new Label { AutoSize = true };
            var reload = new Button { AutoSize = true, Text = "⟳" };
            _btnCancel = new Button { AutoSize = true, DialogResult = DialogResult.Cancel };
            _btnAdd = new Button { AutoSize = true };
            _txtSearchInstalled.TextChanged += (s, e) => ApplyInstalledFilter();
            reload.Click += ForceReloadButton_Click;
            _btnAdd.Click += async (s, e) => await AddSelectedAppsAsync();

            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Width = 440 };
            buttons.Controls.AddRange(new Control[] { _btnAdd, _btnCancel, reload, _lblSelected });
            var body = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(16) };
            body.Controls.AddRange(new Control[] { _titleLabel, _subtitle, _tabs, _lblApply, _cmbApplyTo, _lblLimit, _cmbDuration, buttons });
            Controls.Add(body);
            ClientSize = new Size(480, 520);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btnAdd;
            CancelButton = _btnCancel;
        }

        void LocalizeUi()
        {
            Text = _titleLabel.Text = L.Get("AppLimits_Add_Title");
            _subtitle.Text = L.Get("AppLimits_Add_Subtitle");
            _tabInstalled.Text = L.Get("AppLimits_Add_TabInstalled");
            _tabRunning.Text = L.Get("tab_running");
            _lblApply.Text = L.Get("AppLimits_Add_ApplyTo");
            _lblLimit.Text = L.Get("AppLimits_Add_Limit");
            _btnCancel.Text = L.Get("Common_Cancel");
            _btnAdd.Text = L.Get("AppLimits_Add_Button");
        }

        private static string ToDisplayName(string exename) => frmRunningApps.ToDisplayName(exename);

        // "Apply to" target expansion, in the day strings stored on AppUserDurationLimit.
        private static string[] ResolveWeekdaysFor(int applyIdx) => applyIdx switch
        {
            1 => new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY" },
            2 => new[] { "SATURDAY", "SUNDAY" },
            _ => new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" },
        };

        private static List<InstalledAppInfo> ScanInstalledApps()
            => InstalledAppScanner.Scan().Select(i => new InstalledAppInfo { DisplayName = i.DisplayName, ExeName = i.ExeName }).ToList();

        private void ApplyInstalledFilter()
        {
            string q = (_txtSearchInstalled.Text ?? "").Trim();
            _lvInstalled.BeginUpdate();
            _lvInstalled.Items.Clear();
            foreach (var app in _allInstalled ?? new List<InstalledAppInfo>())
            {
                if (q.Length > 0 && (app.DisplayName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0
                    && (app.ExeName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                _lvInstalled.Items.Add(new ListViewItem(app.DisplayName) { Tag = app });
            }
            _lvInstalled.EndUpdate();
            _btnAdd.Enabled = true;
        }

        private void RefreshInstalledStatusLabel()
            => _lblStatusInstalled.Text = _installScanError != null ? L.Get("AppLimits_Add_ScanFailed", _installScanError)
                : _installedCount.HasValue ? L.Get("AppLimits_Add_InstalledCountN", _installedCount.Value) : "";

        // Loads the running app's stored icon into the list's images once; returns its key ("" = none).
        private string EnsureIconForRunning(NewRunningApp app)
        {
            string key = app.exename ?? "";
            if (_icons.Images.ContainsKey(key)) return key;
            if (string.IsNullOrEmpty(app.iconPath) || !File.Exists(app.iconPath)) return "";
            try { _icons.Images.Add(key, Image.FromFile(app.iconPath)); return key; }
            catch { return ""; }
        }

        // Per pick: find or create the NewRunningApp row by lower(exename), then one
        // AppUserDurationLimit row per (UserId, AppId, Weekday), updated in place when it exists.
        private void SavePickedLimits(List<(string ExeName, string DisplayName, int? RunningAppId)> picks,
            (string label, int seconds, bool needsApprover, bool needsTgt) duration, string[] weekdays, bool skipLimits)
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                var db = staticClassApplication.ucCustomDbContextObj;
                db.ChangeTracker.Clear();
                foreach (var pick in picks)
                {
                    int appId = pick.RunningAppId
                        ?? db.RunningApps.FirstOrDefault(r => r.exename.ToLower() == pick.ExeName.ToLower())?.Id ?? 0;
                    if (appId == 0)
                    {
                        var app = new NewRunningApp { exename = pick.ExeName, customname = pick.DisplayName, appType = ApplicationType.NEUTRAL.ToString(), iconPath = "" };
                        db.RunningApps.Add(app);
                        db.SaveChanges();
                        appId = app.Id;
                    }
                    if (skipLimits) continue;
                    foreach (string day in weekdays)
                    {
                        // Rows added earlier in this loop are not saved yet, so the tracked ones are
                        // searched first: two picks of one app update one row per day.
                        var row = db.AppUserDurationLimits.Local.FirstOrDefault(l => l.UserId == _userId && l.AppId == appId && l.Weekday == day)
                            ?? db.AppUserDurationLimits.FirstOrDefault(l => l.UserId == _userId && l.AppId == appId && l.Weekday == day);
                        if (row == null)
                            db.AppUserDurationLimits.Add(row = new AppUserDurationLimit { UserId = _userId, AppId = appId, Weekday = day });
                        row.DurationInSecAllowed = duration.seconds;
                        row.DurationSelectedText = duration.label;
                    }
                }
                db.SaveChanges();
                db.ChangeTracker.Clear();
            }
        }
    }
}
