using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using KaizenLicenseUtility;
using KaizenModel;
using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    /// <summary>
    /// Main's start and its handlers: what the designer wires (load, shown, links, tray menu), the
    /// timers the fields in Main.cs hold, and the methods the other Main parts call.
    /// </summary>
    public partial class Main : Form
    {
        partial void WireEvents()
        {
            Load += Main_Load;
            Shown += Main_Shown;
            Resize += Main_Resize;
            FormClosed += Main_FormClosed;
            notifyIcon1.DoubleClick += notifyIcon_DoubleClick;
            notifyIcon1.MouseClick += notifyIcon_MouseClick;
            openToolStripMenuItem.Click += openToolStripMenuItem_Click;
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            workStatusToolStripMenuItem.Click += workStatusToolStripMenuItem_Click;
            updateTodaysTaskToolStripMenuItem.Click += updateTodaysTaskToolStripMenuItem_Click;
            lnklblLogout.LinkClicked += lnklblLogout_LinkClicked;
            lnklblExit.LinkClicked += lnklblExit_LinkClicked;
            lnklblHome.LinkClicked += lnklblHome_LinkClicked;
            WireSessionEvents();
            WireLinkEvents();
        }

        // The start's steps that rest on other parts (store services, licence client, reports,
        // usage tracking, the PIN dialog) are in Main.Session.cs.
        partial void WireSessionEvents();
        partial void WireLinkEvents();
        partial void StartSession();
        partial void StartSessionTimers();
        partial void RecordForegroundUsage(string exeName, string title);
        partial void FlushPendingUsage();
        partial void ConfirmExitPin(ref bool allowed);
        partial void RefreshStartupView();

        /// <summary>
        /// Opens the store, builds the home screens, puts back the last session, runs the licence
        /// check and starts the timers.
        /// </summary>
        private async void Main_Load(object sender, EventArgs e)
        {
            staticClassApplication.frmMain = this;
            staticClassApplication.notifyIcon = notifyIcon1;
            lblVersion.Text = "v" + LicUtilityCl.ProductInstalledVersion;
            // The usage the tracking tick records goes through the IP tracking service (UsageTrackingHelper.TrackUsageAsync).
            staticClassApplication._ipTrackingService ??= new IpTrackingService(null);
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj ??= staticClassDataBaseInit.InitDatabase();
                }
                StartSession();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex, "Main_Load");
            }
            // The timers (tracking, midnight reset, watchdog) do not wait for the licence
            // server's answer.
            StartTimers();
            try
            {
                await CheckLicenseAtStartup();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex, "CheckLicenseAtStartup");
            }
        }

        private void Main_Shown(object sender, EventArgs e)
        {
            // The boot cover stays only while a stored lock is being put back.
            if (!staticClassApplication.LockFormVisible)
                BootCover.Close();
        }

        /// <summary>A closed panel leaves no timer behind to start the watchdog or the tracking again.</summary>
        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            isClosing = true;
            watchdogTimer?.Stop();
            midnightResetTimer?.Stop();
            staticClassApplication.tmr10Sec?.Stop();
            notifyIcon1.Visible = false;
        }

        /// <summary>Minimised, the panel leaves the taskbar and lives in the tray.</summary>
        private void Main_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                ShowInTaskbar = false;
            else
                _previousWindowState = WindowState;
        }

        private void ShowMainWindow()
        {
            Show();
            WindowState = _previousWindowState == FormWindowState.Minimized ? FormWindowState.Normal : _previousWindowState;
            // After the restore: while still minimised, the resize handler takes it off the taskbar again.
            ShowInTaskbar = true;
            Activate();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e) => ShowMainWindow();

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ShowMainWindow();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e) => ShowMainWindow();

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) => ShowExitConfirmationDialog();

        private void lnklblExit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => ShowExitConfirmationDialog();

        /// <summary>The status item shows whether tracking runs now, as its tooltip describes the plan.</summary>
        private void workStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool tracking = staticClassApplication.ShouldTrackingBeActive();
            string text = (tracking ? "Tracking is on" : "Tracking is paused")
                + (string.IsNullOrEmpty(workStatusToolStripMenuItem.ToolTipText) ? "" : " - " + workStatusToolStripMenuItem.ToolTipText);
            notifyIcon1.ShowBalloonTip(3000, Text, text, ToolTipIcon.Info);
        }

        private void updateTodaysTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frmDailyUpdate form = new frmDailyUpdate())
                form.ShowDialog(this);
        }

        /// <summary>
        /// Home: back from a viewed kid to the signed-in account (ReloadKidHomeAsync), then that
        /// account's home; with no one signed in, the viewed kid is let go and no account reloaded.
        /// </summary>
        private async void lnklblHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Task back = Task.CompletedTask;
            if (staticClassApplication.CurrentLoggedInUser != LINQtoSQLClassesDataContext.fldstrLoggedInUserName)
            {
                if (LINQtoSQLClassesDataContext.fldstrLoggedInUserName == null)
                    staticClassApplication.CurrentLoggedInUser = null;
                else
                    back = staticClassApplication.ucKidHomeObj.ReloadKidHomeAsync();
            }
            BringHomeScreen();
            await back;
        }

        /// <summary>
        /// Log out; five clicks within ten seconds also close every lock form (the emergency way
        /// out the click list in Main.cs keeps).
        /// </summary>
        private void lnklblLogout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DateTime now = DateTime.Now;
            logoutClickTimestamps.Add(now);
            logoutClickTimestamps.RemoveAll(t => (now - t).TotalSeconds > 10);
            staticClassApplication.CurrentLoggedInUser = null;
            LINQtoSQLClassesDataContext.fldstrLoggedInUserName = null;
            staticClassApplication.currentActiveUserId = 0;
            staticClassApplication.SetAutoLoginUserId(0);
            RefreshStartupView();
            UpdateLoggedUserMessageOnTop();
        }

        // ---- start pieces called by Main.AppInit / Main.RestoreSession / Main.StartupLicense ----

        /// <summary>On the UI thread: places both home screens in the content panel and shows the right one.</summary>
        private void InitializeApplication()
        {
            foreach (Control home in new Control[] { staticClassApplication.ucHomeObj, staticClassApplication.ucKidHomeObj })
            {
                if (home == null || flpMain.Controls.Contains(home))
                    continue;
                home.Dock = DockStyle.Fill;
                home.Visible = false;
                flpMain.Controls.Add(home);
            }
            flowLayoutPanel4.Visible = false;
            UpdateLoggedUserMessageOnTop();
            BringHomeScreen();
        }

        /// <summary>Loads the store's lists (users, app list, limits, today's usage, rules broken ...) that the tick's limit check reads, and makes the folders the program writes to.</summary>
        private async Task OneTimeInitialization()
        {
            await Task.Run(() =>
            {
                foreach (string dir in new[] { staticClassApplication.DirectoryScreenshots, staticClassApplication.DirectoryApplicationsImage, staticClassApplication.DirectoryFavicon })
                {
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                }
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    UtilityCl.LoadAllSqliteData();
                }
            });
        }

        /// <summary>The user to sign in at start: the one remembered for automatic log-in, if still there.</summary>
        private User? FindStartupUser()
        {
            int userId = staticClassApplication.GetAutoLoginUserId() ?? 0;
            if (userId <= 0)
                return null;
            return staticClassApplication.ucCustomDbContextObj?.Users.FirstOrDefault(u => u.Id == userId);
        }

        /// <summary>Shows who is logged in at the top of the window.</summary>
        public void UpdateLoggedUserMessageOnTop()
        {
            User? user = staticClassApplication.CurrentLoggedInUser;
            lblLoggedInAs.Visible = user != null;
            lblLoggedUser.Visible = user != null;
            lblLoggedUser.Text = user?.Name ?? string.Empty;
            Text = user == null ? "BrimeRex" : "BrimeRex - " + user.Name;
        }

        /// <summary>The kid home for a kid, the parent's home otherwise.</summary>
        private void BringHomeScreen()
        {
            bool kid = staticClassApplication.CurrentLoggedInUser?.IsKid ?? false;
            Control? show = kid ? staticClassApplication.ucKidHomeObj : staticClassApplication.ucHomeObj;
            Control? hide = kid ? staticClassApplication.ucHomeObj : staticClassApplication.ucKidHomeObj;
            if (hide != null)
                hide.Visible = false;
            if (show != null)
            {
                show.Visible = true;
                show.BringToFront();
            }
            if (!kid)
                staticClassApplication.ucHomeObj?.RefreshUserFlp(false);
        }

        private void RefreshAskAccessLink()
        {
            User? user = staticClassApplication.CurrentLoggedInUser;
            lnklblAskAccess.Visible = user != null && user.IsKid && user.AccessRequestsEnabled;
        }

        /// <summary>Shows the lock or the heads-up the focus-lock engine decided.</summary>
        private void ApplyFocusDecision(FocusDecision decision)
        {
            switch (decision.Action)
            {
                case FocusAction.ShowLock:
                    staticClassApplication.FocusLockUntilUtc = decision.UntilUtc;
                    staticClassApplication.FocusLockLockMinutes = decision.LockMin;
                    staticClassApplication.FocusLockIsRestBreak = decision.IsRestBreak;
                    staticClassApplication.FocusLockUiMode = FocusUiMode.Locked;
                    ShowFormOnAllScreensSafe();
                    break;
                case FocusAction.ShowHeadsUp:
                    staticClassApplication.FocusLockHeadsUpUntilUtc = decision.UntilUtc;
                    staticClassApplication.FocusLockUiMode = FocusUiMode.HeadsUp;
                    notifyIcon1.ShowBalloonTip(5000, Text, $"Focus lock in {Math.Max(0, (int)(decision.UntilUtc - DateTime.UtcNow).TotalMinutes)} min", ToolTipIcon.Warning);
                    break;
                case FocusAction.Clear:
                    staticClassApplication.FocusLockUiMode = FocusUiMode.None;
                    break;
            }
        }

        /// <summary>Puts a lock form on every screen (each registered in liLockForms).</summary>
        internal void ShowFormOnAllScreensSafe()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ShowFormOnAllScreensSafe));
                return;
            }
            if (staticClassApplication.LockFormVisible && (staticClassApplication.liLockForms?.Count ?? 0) > 0)
                return;
            staticClassApplication.liLockForms ??= new System.Collections.Generic.List<LockForm>();
            staticClassApplication.LockFormVisible = true;
            foreach (Screen screen in Screen.AllScreens)
            {
                try
                {
                    LockForm lockForm = new LockForm();
                    lockForm.StartPosition = FormStartPosition.Manual;
                    lockForm.Bounds = screen.Bounds;
                    lock (staticClassApplication._lockObject)
                        staticClassApplication.liLockForms.Add(lockForm);
                    lockForm.Show();
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger.Error(ex, "ShowFormOnAllScreensSafe");
                }
            }
            staticClassApplication.liLockForms.FirstOrDefault()?.StartUnlockCountdown();
            BootCover.Close();
        }

        /// <summary>
        /// Starts or stops the tracking timer to match the decision. A logged-in user's timer keeps
        /// running outside the tracking hours: each tick checks them, so tracking begins with them.
        /// </summary>
        private void ApplyTrackingState(bool shouldTrack)
        {
            if (staticClassApplication.tmr10Sec == null)
                return;
            if (shouldTrack || staticClassApplication.CurrentLoggedInUser != null)
                staticClassApplication.tmr10Sec.Start();
            else
                staticClassApplication.tmr10Sec.Stop();
        }

        // ---- timers ----

        private void StartTimers()
        {
            if (staticClassApplication.tmr10Sec == null)
            {
                staticClassApplication.tmr10Sec = new System.Timers.Timer(10000);
                staticClassApplication.tmr10Sec.Elapsed += (s, e) => BeginInvoke(new Action(TrackingTick));
            }
            ApplyTrackingState(staticClassApplication.CurrentLoggedInUser != null && staticClassApplication.ShouldTrackingBeActive());

            StartSessionTimers();
            InitializeMidnightResetTimer();
            StartWatchdogTimer();
        }

        /// <summary>
        /// Every 10 seconds: the foreground app (and its window title) is added as 10 seconds of
        /// usage for the logged-in user, then checked against today's limit.
        /// </summary>
        private void TrackingTick()
        {
            if (tmr10Sec_Elapsed_isRunning || staticClassApplication.LockFormVisible)
                return;
            tmr10Sec_Elapsed_isRunning = true;
            try
            {
                User? user = staticClassApplication.CurrentLoggedInUser;
                if (user == null || !staticClassApplication.ShouldTrackingBeActive())
                    return;
                // A zen session's milestones; once its time is up this ends it as completed.
                if (ZenModeService.IsActive && ZenModeService.CheckMilestone() is string milestone)
                    ShowZenMilestone(milestone);
                string exeName = GetForegroundExeName();
                if (string.IsNullOrEmpty(exeName))
                    return;
                staticClassApplication.currentActiveExe = exeName;
                staticClassApplication.currentWinTitle = GetForegroundTitle();
                RecordForegroundUsage(exeName, staticClassApplication.currentWinTitle);
                CheckProcessVoilation(null, exeName);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex, "TrackingTick");
            }
            finally
            {
                tmr10Sec_Elapsed_isRunning = false;
            }
        }

        /// <summary>The milestone notice (a WPF window, so named apart from the tick).</summary>
        private static void ShowZenMilestone(string milestone) => Dashboard.ZenMode.ZenModeMilestoneWindow.ShowMilestone(milestone, !ZenModeService.IsActive);

        private static string GetForegroundExeName()
        {
            try
            {
                IntPtr hWnd = GetForegroundWindow();
                GetWindowThreadProcessId(hWnd, out uint pid);
                using Process process = Process.GetProcessById((int)pid);
                return process.ProcessName + ".exe";
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is ArgumentException)
            {
                return string.Empty;
            }
        }

        private static string GetForegroundTitle()
        {
            try
            {
                IntPtr hWnd = GetForegroundWindow();
                var text = new System.Text.StringBuilder(GetWindowTextLength(hWnd) + 1);
                GetWindowText(hWnd, text, text.Capacity);
                return text.ToString();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return string.Empty;
            }
        }

        /// <summary>Checks every minute whether the day changed; the first check after midnight starts the new day.</summary>
        private void InitializeMidnightResetTimer()
        {
            midnightResetTimer ??= new System.Windows.Forms.Timer();
            midnightResetTimer.Stop();
            midnightResetTimer.Tick -= MidnightResetTimer_Tick;
            midnightResetTimer.Tick += MidnightResetTimer_Tick;
            midnightResetTimer.Interval = 60000;
            midnightResetTimer.Start();
        }

        private void MidnightResetTimer_Tick(object sender, EventArgs e)
        {
            DateTime today = DateTime.Now.Date;
            if (today == lastCheckedDate)
            {
                return;
            }
            lastCheckedDate = today;
            midnightResetDoneToday = false;
            FlushPendingUsage();
            staticClassApplication.TodayExtendedSeconds = 0;
            staticClassApplication.isSOSAccess = false;
            UtilityCl.LoadListOfRunningAppsFromDb();
            midnightResetDoneToday = true;
        }

        /// <summary>The 4-second watchdog check: starts LABWtchr.exe (beside this program) when it is not running.</summary>
        private void StartWatchdogTimer()
        {
            WATCHDOG_EXE_NAME ??= "LABWtchr.exe";
            watchdogTimer = new System.Windows.Forms.Timer { Interval = CHECK_INTERVAL_MS };
            watchdogTimer.Tick += (s, e) => EnsureWatchdogRunning();
            watchdogTimer.Start();
        }

        internal bool EnsureWatchdogRunning()
        {
            if (isClosing)
                return false;
            string name = Path.GetFileNameWithoutExtension(WATCHDOG_EXE_NAME ?? "LABWtchr.exe");
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WATCHDOG_EXE_NAME ?? "LABWtchr.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            if (mono ? IsMonoProcessRunning(path) : Process.GetProcessesByName(name).Any())
                return false;
            if (!File.Exists(path))
                return false;
            try
            {
                ProcessStartInfo start = mono
                    ? new ProcessStartInfo("mono", "\"" + path + "\"")
                    : new ProcessStartInfo(path);
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                Process.Start(start)?.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"Watchdog start failed: {ex.Message}");
                return false;
            }
        }

        [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>Under Mono an .exe runs as "mono"; its command line names the program (resolved from the process's folder).</summary>
        private static bool IsMonoProcessRunning(string exePath)
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    string[] args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0');
                    if (args.Length < 2 || !Path.GetFileName(args[0]).StartsWith("mono", StringComparison.Ordinal))
                        continue;
                    var buffer = new byte[4096];
                    int length = readlink(Path.Combine(dir, "cwd"), buffer, buffer.Length);
                    string cwd = length > 0 ? System.Text.Encoding.UTF8.GetString(buffer, 0, length) : "/";
                    if (args.Skip(1).Any(a => a.Length > 0 && string.Equals(Path.GetFullPath(Path.Combine(cwd, a)), exePath, StringComparison.Ordinal)))
                        return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        // ---- licence ----

        private static string LicCachePath => LicCacheRegPath ??= @"SOFTWARE\SeldeTro\LicenseCache";

        /// <summary>Stores the last answer the licence server gave, with the time it was given.</summary>
        private void PersistLicenseCache(string status)
        {
            try
            {
                using RegistryKey key = Registry.CurrentUser.CreateSubKey(LicCachePath);
                key.SetValue("Status", status ?? string.Empty);
                key.SetValue("CheckedUtc", DateTime.UtcNow.ToString("o"));
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"PersistLicenseCache: {ex.Message}");
            }
        }

        private static (string? status, DateTime? checkedUtc) ReadLicenseCache()
        {
            try
            {
                using RegistryKey? key = Registry.CurrentUser.OpenSubKey(LicCachePath);
                if (key == null)
                    return (null, null);
                string? status = key.GetValue("Status")?.ToString();
                DateTime? when = DateTime.TryParse(key.GetValue("CheckedUtc")?.ToString(), null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime t) ? t : null;
                return (status, when);
            }
            catch (Exception)
            {
                return (null, null);
            }
        }

        /// <summary>
        /// Offline (server not reached): a valid answer stored less than the grace period ago keeps
        /// the program usable; otherwise false.
        /// </summary>
        private bool TryApplyOfflineLicenseGrace()
        {
            var (status, checkedUtc) = ReadLicenseCache();
            if (checkedUtc == null || status != MagicString.Valid.ToString())
                return false;
            if ((DateTime.UtcNow - checkedUtc.Value).TotalHours > LicOfflineGraceHours)
                return false;
            staticClassApplication.isUserPro = true;
            return true;
        }

        private bool LicenseRecheckDue()
        {
            var (_, checkedUtc) = ReadLicenseCache();
            return checkedUtc == null || (DateTime.UtcNow - checkedUtc.Value).TotalHours >= LicRecheckDueHours;
        }

        private bool IsCurrentUserActive() => staticClassApplication.CurrentLoggedInUser != null;

        /// <summary>Records the machine's public address for the logged-in user (the IP-tracking service decides whether it changed).</summary>
        private async void CheckAndTrackIp()
        {
            try
            {
                await staticClassApplication._ipTrackingService.TrackUserIpAsync(staticClassApplication.currentActiveUserId);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"CheckAndTrackIp: {ex.Message}");
            }
        }

        /// <summary>Without a licence the Pro features go and the purchase offer is shown.</summary>
        private void ApplyLicenseLock()
        {
            staticClassApplication.isUserPro = false;
            LicUtilityCl.LicenseCheckResponse = MagicString.LicenseInvalid.ToString();
            staticClassApplication.CurrentFeatures = LicenseFeatures.GetFeatures(LicUtilityCl.ProductName, null, null);
            CheckLicenseStatus();
        }

        private void HandleLicenseRecheckFailure() => ApplyLicenseLock();

        /// <summary>Shows the plan in the window and the tray.</summary>
        private void CheckLicenseStatus()
        {
            bool pro = staticClassApplication.isUserPro;
            UpdateSystemTrayIcon(pro);
            UpdatePlanTypeDisplay(pro);
            lblPlanType.Text = staticClassApplication.CurrentFeatures?.GetDisplayType() ?? string.Empty;
            lnklblGoPro.Visible = !pro;
        }

        private void _Main_Shown_DML_SaveChanges_InitProchosting()
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                using var context = new CustomDbContext();
                loggedUser? row = context.loggedUsers.FirstOrDefault(u => u.Id == staticClassApplication.loggedUserObj.Id);
                if (row != null)
                {
                    row.LicenseKey = LicUtilityCl.LicenseKey ?? row.LicenseKey;
                    context.SaveChanges();
                }
            }
            PersistLicenseCache(MagicString.Valid.ToString());
            CheckLicenseStatus();
        }


        // ---- exit ----

        /// <summary>
        /// A kid needs the admin PIN first; then the exit is confirmed and the program ends, with
        /// the watchdog told to stop.
        /// </summary>
        private void ShowExitConfirmationDialog()
        {
            bool allowed = true;
            if (staticClassApplication.CurrentLoggedInUser?.IsKid ?? false)
                ConfirmExitPin(ref allowed);
            if (!allowed)
                return;
            // The confirm window is WPF: where WPF is missing (Mono) it cannot open and the exit stays unconfirmed.
            bool confirmed = false;
            SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(() => confirmed = new SeldeTro.Dashboard.Auth.ExitConfirmWindow().ShowDialog() == true);
            if (!confirmed)
                return;
            ExitApplication();
        }

        internal void ExitApplication()
        {
            staticClassApplication.exitConfirmed = true;
            isClosing = true;
            watchdogTimer?.Stop();
            SignalWatchdogExit();
            FlushPendingUsage();
            notifyIcon1.Visible = false;
            Application.Exit();
        }

        /// <summary>Tells LABWtchr to stop (its named event and its signal file), so it does not start the program again.</summary>
        private static void SignalWatchdogExit()
        {
            try
            {
                using EventWaitHandle exitEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "Local\\KaizenFocus_Exit_Event");
                exitEvent.Set();
            }
            catch (Exception)
            {
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Program.ExitSignalFilePath)!);
                File.WriteAllText(Program.ExitSignalFilePath, DateTime.Now.ToString("o"));
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"SignalWatchdogExit: {ex.Message}");
            }
        }
    }
}
