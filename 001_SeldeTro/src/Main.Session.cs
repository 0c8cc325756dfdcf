using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using KaizenLicenseUtility;
using KaizenModel;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// The start's steps that rest on other parts: the session restore and licence check at start
    /// (Main.18/24/27), the service timers (Main.19/29), usage written to the store, reports, the
    /// admin PIN before a kid's exit.
    /// </summary>
    public partial class Main : Form
    {
        partial void WireSessionEvents()
        {
            sendReportsToolStripMenuItem.Click += sendReportsToolStripMenuItem_Click;
        }

        async partial void StartSession()
        {
            try
            {
                await InitializeApplicationAsync();
                RestoreSessionOnStartup();
                await CheckLicenseAtStartup();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex, "StartSession");
            }
        }

        partial void StartSessionTimers()
        {
            tmrLicCheckAndPing.Interval = TimeSpan.FromHours(1).TotalMilliseconds;
            tmrLicCheckAndPing.Elapsed += (s, e) => BeginInvoke(new Action(RunPeriodicLicenseRecheck));
            tmrLicCheckAndPing.Start();

            tmrAccessRequestPoll.Interval = TimeSpan.FromMinutes(1).TotalMilliseconds;
            tmrAccessRequestPoll.Elapsed += (s, e) => RefreshAccessRequestsAsync(null);
            tmrAccessRequestPoll.Start();

            tmrOrgPolicy = new System.Timers.Timer(TimeSpan.FromMinutes(5).TotalMilliseconds);
            tmrOrgPolicy.Elapsed += (s, e) => PollOrgPolicy();
            tmrOrgPolicy.Start();
        }

        /// <summary>The tracking tick's 10 seconds of the foreground app, added for the logged-in user.</summary>
        partial void RecordForegroundUsage(string exeName, string title)
        {
            User? user = staticClassApplication.CurrentLoggedInUser;
            if (user != null)
                UsageTrackingHelper.TrackUsageAsync(user.Id, FindOrAddRunningAppId(exeName), 10);
        }

        partial void FlushPendingUsage() => UsageTrackingHelper.FlushAllPendingEntries();

        /// <summary>A kid's exit needs the admin PIN (ValidateAdminPIN) first.</summary>
        partial void ConfirmExitPin(ref bool allowed)
        {
            using ValidateAdminPIN pin = new ValidateAdminPIN();
            pin.ShowDialog(this);
            allowed = pin.IsValid;
        }

        private async void sendReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendReportsToolStripMenuItem.Enabled = false;
            try
            {
                bool sent = await _automaticReportSender.SendAutomaticReportMethod(staticClassApplication.CurrentLoggedInUser);
                notifyIcon1.ShowBalloonTip(3000, Text, sent ? "Reports sent" : "Reports were not sent", sent ? ToolTipIcon.Info : ToolTipIcon.Warning);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex, "Send reports");
            }
            finally
            {
                sendReportsToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>The id of the app in the store's app list; a new exe is added to it.</summary>
        private static int FindOrAddRunningAppId(string exeName)
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                CustomDbContext db = staticClassApplication.ucCustomDbContextObj;
                NewRunningApp? app = db.RunningApps.FirstOrDefault(r => r.exename == exeName);
                if (app == null)
                {
                    app = new NewRunningApp { exename = exeName };
                    db.RunningApps.Add(app);
                    db.SaveChanges();
                }
                return app.Id;
            }
        }

        partial void RefreshStartupView()
        {
            OnCurrentLoggedInUserChangedAsync();
            BringHomeScreen();
        }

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

    }
}
