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
    /// (Main.AppInit/RestoreSession/StartupLicense), the service timers (Main.PollCycles/PeriodicRecheck), usage written to the store, reports, the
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
                // First run: with no parent account in the store, the setup wizard makes one first.
                if (staticClassApplication.liUsers?.Any(u => !u.IsKid) != true)
                {
                    using (frmSplashScreen wizard = new frmSplashScreen())
                        wizard.ShowDialog(this);
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                        Utility.UtilityCl.LoadListOfUsersFromDb();
                }
                RestoreSessionOnStartup();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex, "StartSession");
            }
        }

        /// <summary>The tracking tick's 10 seconds of the foreground app, added for the logged-in user.</summary>
        partial void RecordForegroundUsage(string exeName, string title)
        {
            User? user = staticClassApplication.CurrentLoggedInUser;
            if (user == null)
                return;
            int appId = FindOrAddRunningAppId(exeName);
            UsageTrackingHelper.TrackUsageAsync(user.Id, appId, 10);
            AddTodayUsage(user, appId, 10);
            RecordTitleSpan(title);
        }

        /// <summary>
        /// The window title's span in AppTitleUsages, which the reports, the TITLE tab and PC activity read:
        /// the title of the last tick stretches its row to now, another title starts a row of its own.
        /// </summary>
        private static void RecordTitleSpan(string title)
        {
            if (string.IsNullOrEmpty(title))
                return;
            DateTime now = DateTime.Now;
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                CustomDbContext db = staticClassApplication.ucCustomDbContextObj;
                AppTitleUsage? last = db.AppTitleUsages.OrderByDescending(t => t.Id).FirstOrDefault();
                if (last != null && last.AppTitle == title && last.DateandTimeUpdated >= now.AddSeconds(-20))
                    last.DateandTimeUpdated = now;
                else
                    db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = title, DateandTime = now.AddSeconds(-10), DateandTimeUpdated = now, DtTimestamp = now });
                db.SaveChanges();
            }
        }

        partial void FlushPendingUsage() => UsageTrackingHelper.FlushAllPendingEntries();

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

        /// <summary>The id of the app in the store's app list; a new exe is added to it (and to the shared list My Rules and the limit check read).</summary>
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
                    lock (staticClassApplication.liRunAppsLock)
                        staticClassApplication.liRunApps?.Add(app);
                }
                return app.Id;
            }
        }

        partial void RefreshStartupView()
        {
            OnCurrentLoggedInUserChangedAsync();
            BringHomeScreen();
        }

    }
}
