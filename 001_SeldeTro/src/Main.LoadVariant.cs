/*
 * Runs the main window's startup. It shows a splash form and reads the shared database for a
 * default admin account. When a licensing server is configured, it syncs with it. It then sets
 * license-count, expiry and offline state on staticClassApplication, sizes the borderless window
 * onto a matched screen, enables the tray icon, and seeds today's per-app usage rows. When
 * enabled, it also starts a background task that picks an API host. GetLicenseInfo projects the
 * newest license row. Several paths, including both DisplayLockForm overloads, launch server.exe
 * and then end this process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;
using System.Security.Principal;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using NLog;
using System.Linq;
using Microsoft.Win32;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.Model;
using System.Text;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Runtime.InteropServices.JavaScript;
using System.Windows.Forms.Design;
using System.Net.Http;
using System.Windows.Media.Animation;
using System.Diagnostics.Eventing.Reader;
using System.Management;
using System.ComponentModel.Design;
using System.Threading;
using System.Runtime;
using System.Diagnostics.Tracing;
using KaizenLicenseUtility;

namespace SeldeTro
{
    public partial class Main : System.Windows.Forms.Form
    {
        #region Event handlers

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) { }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e) { }

        /// <summary>
        /// All startup work runs inside one try block. Any exception jumps to the catch, which logs
        /// it, closes the splash and calls whitelistcheck_Load instead of finishing the steps
        /// below.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The splash is shown first so progress messages from SetMsg are visible. It is closed
            // on the success path and again in the catch, so it never outlives OnLoad.
            frmStartup screen = new frmStartup();
            screen.Show(this);
            screen.BringToFront();
            screen.Refresh();

            try
            {
                using (KaizenCommonEntities db = new KaizenCommonEntities())
                {
                    string str = "";

                    // Looks for a user still holding the fixed username and password pair. If one
                    // exists, a PIN-edit form opens non-modally, so the rest of the load continues
                    // while it is shown.
                    User adminUsr = db.Users.Where(c => c.Username == "p~admin" && c.Password == "k~admin").FirstOrDefault();
                    if (adminUsr != null)
                    {
                        frmEditAdminPinOnce f = new frmEditAdminPinOnce(adminUsr);
                        f.Show(this);
                        f.BringToFront();
                    }

                    if (!string.IsNullOrWhiteSpace(staticClassApplication.licensingServer))
                    {
                        screen.SetMsg("SYNC WITH SERVER...");

                        // str is overwritten by ServerStatus a few lines down, so only the status
                        // result reaches dbStr. When no licensing server is set, dbStr becomes the
                        // empty string.
                        str = HelperClass.RefreshWhitelist(db, staticClassApplication.licensingServer);

                        isRefreshWhiteList = SeldeTro.Properties.Settings.Default.refreshWhitelistOnLoad;
                        giveAccessToAllowed = SeldeTro.Properties.Settings.Default.giveAccessToAllowed;

                        str = HelperClass.ServerStatus(staticClassApplication.licensingServer);
                    }
                    staticClassApplication.dbStr = str;

                    // Takes MinPCCount from the license row with the highest Id. With no rows, the
                    // type's default value is stored.
                    staticClassApplication.minPCCount = db.Licenses.OrderByDescending(c => c.Id).Select(c => c.MinPCCount).FirstOrDefault();
                    // A licenseCount is accepted only if it parses, is positive and is at least
                    // minPCCount. For example, minPCCount 5 with licenseCount "3" leaves
                    // allowedLicenseCount unchanged, while "8" sets it to 8.
                    if (!string.IsNullOrWhiteSpace(staticClassApplication.licenseCount) && Int32.TryParse((staticClassApplication.licenseCount), out int licenseCnt))
                    {
                        if (licenseCnt > 0 && licenseCnt >= staticClassApplication.minPCCount) staticClassApplication.allowedLicenseCount = licenseCnt;
                    }
                    // Access is refused only when both counts are positive and MACCount is larger.
                    // For example, MACCount 7 against allowedLicenseCount 5 denies access and sets
                    // the inactive-MAC flag. If either count is 0, access is granted.
                    if (staticClassApplication.MACCount > 0 && staticClassApplication.allowedLicenseCount > 0 && staticClassApplication.MACCount > staticClassApplication.allowedLicenseCount)
                    {
                        staticClassApplication.giveLicenseAccess = false;
                        staticClassApplication.appendLicenseCountInInactiveMAC = true;
                    }
                    else staticClassApplication.giveLicenseAccess = true;

                    System.Drawing.Size winSize = SeldeTro.Properties.Settings.Default.windowSize;
                    int posx = SeldeTro.Properties.Settings.Default.winPositionX;
                    int posy = SeldeTro.Properties.Settings.Default.winPositionY;

                    bool found = false;
                    // Screens are checked in AllScreens order against two names. The first device
                    // name matching either one supplies screenBounds.
                    foreach (Screen win in Screen.AllScreens)
                    {
                        if (HelperClass.StringContains(win.DeviceName, staticClassApplication.actMACName))
                        {
                            screenBounds = win.Bounds;
                            found = true;
                            break;
                        }
                        if (HelperClass.StringContains(win.DeviceName, staticClassApplication.actMACName2))
                        {
                            screenBounds = win.Bounds;
                            found = true;
                            break;
                        }
                    }

                    // With no matching screen, a fixed 1200 by 1200 area at the origin is used.
                    if (!found) screenBounds = new Rectangle(0, 0, 1200, 1200);

                        // The saved size is clamped to the chosen screen. For example, a saved
                        // 1920x1080 on a 1280x1024 screen becomes 1280x1024. The saved position is
                        // then applied as an offset from that screen's top-left corner.
                        if (winSize.Width > screenBounds.Width) winSize.Width = screenBounds.Width;
                    if (winSize.Height > screenBounds.Height) winSize.Height = screenBounds.Height;
                    Bounds = new Rectangle(screenBounds.X + posx, screenBounds.Y + posy, winSize.Width, winSize.Height);
                    FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    
                    // TopMost and taskbar hiding apply only when no debugger is attached.
                    if (!System.Diagnostics.Debugger.IsAttached)
                    {
                        TopMost = true;
                        ShowInTaskbar = false;
                    }

#pragma warning disable CS8604 // Possible null reference argument.
                    // A null parse result skips the whole expiry and sync block below.
                    DateTime? licEndDT = HelperClass.parseFlexibleMDY(staticClassApplication.licEnd);
#pragma warning restore CS8604 // Possible null reference argument.
                    if (licEndDT.HasValue)
                    {
                        // diff is negative when licEndDT is still ahead of the current time.
                        // lastDayMin truncates it to whole minutes.
                        TimeSpan diff = DateTime.Now - licEndDT.Value;
                        int lastDayMin = (int)diff.TotalMinutes;
                        // In this branch, an Admin user gets server.exe launched and the process
                        // ends. Any other user sees a message box and the process ends.
                        if (lastDayMin < 0)
                        {
                            if (staticClassApplication.currentActiveUserType == "Admin")
                            {
                                Process proc = new Process()
                                {
                                    StartInfo = new ProcessStartInfo
                                    {
                                        FileName = "server.exe",
                                        UseShellExecute = true,
                                        WorkingDirectory = Directory.GetCurrentDirectory()
                                    }
                                };

                                proc.Start();
                                // The ten-second pause lets server.exe start before Kill. Kill
                                // ends the process at once, so neither the using block nor the
                                // finally runs.
                                Thread.Sleep(10000);
                                Process.GetCurrentProcess().Kill();
                            }
                            else
                            {
                                MessageBox.Show("Your license has expired. Please contact your System Administrator to renew your license.");
                                Process.GetCurrentProcess().Kill();
                            }
                        }
                        else
                        {
                            // Despite its name, days holds minutes since
                            // DBApplication.licActEndDate. syncNotifyGap, reqLength and the
                            // modifyCheck settings are all compared against this minute count.
                            diff = DateTime.Now - DBApplication.licActEndDate;
                            double days = diff.TotalMinutes;

                            if (days > SeldeTro.Properties.Settings.Default.syncNotifyGap)
                            {
                                // A sync is attempted only when this is not an SO-only server and
                                // a licensing IP and positive port are set.
                                if (!staticClassApplication.isOnlySOServer && !string.IsNullOrWhiteSpace(staticClassApplication.licensingServerIP) && staticClassApplication.licSrvrPort > 0)
                                {
                                    try
                                    {
                                        using (System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient())
                                        {
                                            System.Threading.Tasks.Task conn = tcpClient.ConnectAsync(staticClassApplication.licensingServerIP, staticClassApplication.licSrvrPort);
                                            // If the connect does not finish within
                                            // licenseSrvrReqTimeout, nothing below runs and
                                            // isOffline keeps its earlier value. If the connect
                                            // faults, Wait throws and the catch marks the app
                                            // offline.
                                            if (conn.Wait(SeldeTro.Properties.Settings.Default.licenseSrvrReqTimeout))
                                            {
                                                using (KaizenCommonEntities dbAcId = new KaizenCommonEntities())
                                                {
                                                    // Stamps the current time on every DBApplications
                                                    // row. A separate context is used so the outer db is
                                                    // left untouched.
                                                    dbAcId.DBApplications.ExecuteUpdate(s => s.SetProperty(p => p.TransactionTimeStamp, DateTime.Now));
                                                }

                                                if (NetworkInterface.GetIsNetworkAvailable())
                                                {
                                                    if (DBApplication.LicenseSynchronize(staticClassApplication.licensingServer, staticClassApplication.licensingServerIP, staticClassApplication.licSrvrPort))
                                                    {
                                                        staticClassApplication.isOffline = false;
                                                    }
                                                    else staticClassApplication.isOffline = true;
                                                }
                                                else staticClassApplication.isOffline = true;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        staticClassApplication.isOffline = true;
                                    }
                                }
                            }

                            // The threshold is 0 minutes online and 5 minutes offline. For
                            // example, offline with days at 3.9 truncates to 3, which is below 5,
                            // so the block is skipped.
                            int reqLength = 0;
                            if (staticClassApplication.isOffline) reqLength = 5;
                            if ((int)days >= reqLength)
                            {
                                // lastDayMin is non-negative in this branch. Random.Next returns a
                                // value from 0 up to but not including lastDayMin, and 0 when
                                // lastDayMin is 0.
                                DBApplication.randomCheckEvry = new Random().Next(lastDayMin);

                                // The message is set only when both the modifyCheckEvry and
                                // modifyCheckNotify thresholds are reached and the app is online.
                                if ((int)days >= SeldeTro.Properties.Settings.Default.modifyCheckEvry)
                                {
                                    if (!staticClassApplication.isOffline)
                                    {
                                        if ((int)days >= SeldeTro.Properties.Settings.Default.modifyCheckNotify)
                                        {
                                            staticClassApplication.gracefulSyncFailMessage = System.Convert.ToString(Properties.Settings.Default.gracefulSyncFail);
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                                            // {DAYS} is replaced with lastDayMin, the minutes
                                            // since licEndDT. For example, a lastDayMin of 1440
                                            // puts "1440" in the message.
                                            staticClassApplication.gracefulSyncFailMessage = staticClassApplication.gracefulSyncFailMessage.Replace("{DAYS}", lastDayMin.ToString());
#pragma warning restore CS8602 // Dereference of a possibly null reference.
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The list is cleared before it is refilled, so a repeated load does not leave
                    // duplicate names.
                    staticClassApplication.nsCollectionItemsList.Clear();
                    staticClassApplication.nsCollectionItemsList.Add("dictgsn.dll");
                    staticClassApplication.nsCollectionItemsList.Add("SeldeTro.dll");
                    staticClassApplication.nsCollectionItemsList.Add("SeldeTro.BusinessLogic.dll");
                    staticClassApplication.nsCollectionItemsList.Add("SeldeTro.Model.dll");
                    staticClassApplication.nsCollectionItemsList.Add("SeldeTro.Extensions.dll");

                    staticClassApplication.notifyIcon.Visible = true;
                    // The handlers are subscribed each time this code runs. Nothing shown here
                    // unsubscribes them.
                    staticClassApplication.notifyIcon.MouseClick += notifyIcon_MouseClick;
                    staticClassApplication.notifyIcon.DoubleClick += notifyIcon_DoubleClick;
                    staticClassApplication.notifyIcon.ShowBalloonTip(7000, Application.ProductName, "Website blocker active. Right Click to view options.", ToolTipIcon.Info);

                    staticClassApplication.bvSettingsCnt = HelperClass.settingsCnt();
                    staticClassApplication.bvUserCnt = HelperClass.userCount();
                }

                // Runs after the outer context is disposed; it opens its own context.
                InitializeAppObject();

                if (SeldeTro.Properties.Settings.Default.httpServerActive)
                {
                    // Started without awaiting. Exceptions inside the task are absorbed by its own
                    // catch and never reach OnLoad.
                    Task.Run(() => StartCommunicationAsync(this));
                }
                
                screen.Close();
            }
            catch(Exception ex)
            {
                string str = "";
                if (!string.IsNullOrWhiteSpace(ex.StackTrace))
                {
                    // Only the first 500 characters of the stack trace go into the Windows event
                    // text.
                    if (ex.StackTrace.Length > 500) str = ex.StackTrace.Substring(0, 500);
                    else str = ex.StackTrace;
                }
                
                SeldeTro.BusinessLogic.WindowsEvents.eventID = 1000;
                SeldeTro.BusinessLogic.WindowsEvents.source = "BrimeRex OnLoad";
                SeldeTro.BusinessLogic.WindowsEvents.writeEvents(ex.Message + "\n" + str, EventLogEntryType.Error);

                string errMsg = string.Format("An exception has occurred in processing your request. Error:{0}", ex.Message);
                logger.Warn(ex, errMsg);

                screen.Close();
                // Called after the splash has closed, as the fallback when startup fails.
                whitelistcheck_Load(null);
            }
            finally
            {
                
            }
        }

        /// <summary>
        /// Makes sure today's usage row exists for the current user for every application id that
        /// is also found in NewRunningApps. Ids with no NewRunningApps row are skipped.
        /// </summary>
        private void InitializeAppObject()
        {
            var today = DateTime.Now.Date;

            using var getdb = new KaizenCommonEntities();

            foreach (var appid in DBApplication.applicationIds)
            {
                NewRunningApp? app = getdb.NewRunningApps.Where(c => c.Id == appid.Id).FirstOrDefault();
                if (app != null)
                {
                    AppUserCurrentUsageDayWise appRow = null;
                    // A row matches on app id, calendar date and current user, so each pair gets
                    // at most one row per day from this method.
                    appRow = staticClassApplication.appUserLogs.Where(c => c.AppId == app.Id && c.DtTimestamp.Date == today && c.UserId == staticClassApplication.currentActiveUserId).FirstOrDefault();
                    if (appRow is null)
                    {
                        appRow = new AppUserCurrentUsageDayWise
                        {
                            AppId = app.Id,
                            UserId = staticClassApplication.currentActiveUserId,
                            UsedTime = TimeSpan.Zero,
                            DtTimestamp = today
                        };

                        // The cutoff is three days before today. Older log entries are pruned only
                        // when a new row is about to be added.
                        var yearAgo = today.AddDays(-3);
                        staticClassApplication.appUserLogs.RemoveAll(c => c.DtTimestamp < yearAgo);

                        staticClassApplication.appUserLogs.Add(appRow);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It takes the first non-blank host from DiscoverApiHosts,
        /// sets the API port, and updates the notifyUser label through Invoke whenever that form is
        /// open.
        /// </summary>
        private async Task StartCommunicationAsync(Main form)
        {
            try
            {
                IAsyncEnumerable<string> lst = ApiClient.DiscoverApiHosts();

                if (Application.OpenForms.OfType<notifyUser>().Any())
                {
                    notifyUser opFrm = Application.OpenForms.OfType<notifyUser>().First();
                    // Invoke marshals the label change onto the form's UI thread. Setting it
                    // directly from this task's thread is not permitted by WinForms.
                    opFrm.Invoke((Action)(() => { opFrm.label2.Text = "INITIALIZING..."; opFrm.Refresh(); }));
                }

                string tempUrl = "";
                await foreach (string u in lst)
                {
                    tempUrl = u;
                    if (!string.IsNullOrWhiteSpace(tempUrl))
                    {
                        string[] par = tempUrl.Split(':');
                        ApiClient.setStr(par[par.Length - 1]);

                        if (Application.OpenForms.OfType<notifyUser>().Any())
                        {
                            notifyUser opFrm = Application.OpenForms.OfType<notifyUser>().First();
                            opFrm.Invoke((Action)(() => { opFrm.label2.Text = "SYNC..."; opFrm.Refresh(); }));
                        }

                        // Only URLs for which StringContains reports "http:" connect the socket
                        // and probe the version. Other URLs just update the label.
                        if (!HelperClass.StringContains(tempUrl, "http:"))
                        {
                            if (Application.OpenForms.OfType<notifyUser>().Any())
                            {
                                notifyUser opFrm = Application.OpenForms.OfType<notifyUser>().First();
                                opFrm.Invoke((Action)(() => { opFrm.label2.Text = "SYNCED WITH " + tempUrl; opFrm.Refresh(); }));
                            }
                        }
                        else
                        {
                            if (App.ApiSocket is not null)
                                await App.ApiSocket.ConnectAsync();

                            if (Application.OpenForms.OfType<notifyUser>().Any())
                            {
                                notifyUser opFrm = Application.OpenForms.OfType<notifyUser>().First();
                                opFrm.Invoke((Action)(() => { opFrm.label2.Text = "SYNCED WITH " + tempUrl; opFrm.Refresh(); }));
                            }

                            try
                            {
                                if (ApiClient.api is not null)
                                {
                                    // Failures of the version probe are swallowed, so the event
                                    // entry below is still written.
                                    await ApiClient.api.GetVersionAsync();
                                }
                            }
                            catch
                            {

                            }
                        }

                        SeldeTro.BusinessLogic.WindowsEvents.eventID = 1012;
                        SeldeTro.BusinessLogic.WindowsEvents.source = HelperClass.sourceName;
                        SeldeTro.BusinessLogic.WindowsEvents.writeEvents("Synced with server. - " + u);

                        // Stops after the first usable host; later discovered hosts are not
                        // enumerated.
                        break;
                    }
                }

                // When a host was found, this waits one sseRetryInterval and exits. When none was,
                // tempUrl stays blank and the loop delays indefinitely.
                do
                {
                    await Task.Delay(SeldeTro.Properties.Settings.Default.sseRetryInterval);
                }
                while (string.IsNullOrWhiteSpace(tempUrl));
            }
            catch
            {
                // On any error, the thread-pool thread blocks for ten seconds and the method
                // returns without retrying discovery.
                Thread.Sleep(10000);
            };
        }

        #endregion

        #region Methods

        /// <summary>
        /// TopLevel must be false before a Form can be added as a child control. Tag records the
        /// form now shown in the container.
        /// </summary>
        public static async Task openFormInContainerPanel(Form Formvar)
        {
            Formvar.TopLevel = false;
            Formvar.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Formvar.Dock = DockStyle.Fill;
            staticClassApplication.container.Controls.Add(Formvar);
            staticClassApplication.container.Tag = Formvar;
            Formvar.BringToFront();
            Formvar.Show();
        }

        /// <summary>
        /// Each SHA-1 byte is written as lowercase hex without zero padding and prefixed with "-".
        /// For example, bytes 0x0A and 0xFF give "-a-ff". The output length therefore varies with
        /// the hash value.
        /// </summary>
        protected string GenerateHashkey(string userName, string userPass)
        {
            string stringValue = userName + userPass;
            System.Security.Cryptography.SHA1 myCrypto = System.Security.Cryptography.SHA1.Create();
            byte[] bytes = Encoding.ASCII.GetBytes(stringValue);
            byte[] hash = myCrypto.ComputeHash(bytes);
            string hashstr = "";
            for (int i = 0; i < hash.Length; i++)
            {
                hashstr += "-" + hash[i].ToString("x");
            }
            return hashstr;
        }

        /// <summary>
        /// Flat projection of the license row's contact, store, validity and machine-count columns,
        /// renamed for display.
        /// </summary>
        public class LicenseInfo
        {
            public string Manager { get; set; }
            public string Manager2 { get; set; }
            public string ManagerEmail { get; set; }
            public string ManagerMobile { get; set; }
            public string ManagerDesignation { get; set; }
            public string RetailStore { get; set; }
            public string RetailStore2 { get; set; }
            public string RetailEmail { get; set; }
            public string RetailMobile { get; set; }
            public string RetailStore3 { get; set; }
            public string RetailStore4 { get; set; }
            public DateTime? End { get; set; }
            public int AllowedLicenseCount { get; set; }
            public int MinPcCount { get; set; }
        }

        /// <summary>
        /// Returns the row with the highest EntryId, or null when the Licenses table is empty.
        /// </summary>
        public LicenseInfo GetLicenseInfo()
        {
            using var db = new KaizenCommonEntities();
            var obj = db.Licenses
                .OrderByDescending(c => c.EntryId)
                .Select(c => new LicenseInfo
                {
                    Manager = c.ContactPersonName,
                    Manager2 = c.ContactPersonName2,
                    ManagerEmail = c.ContactPersonEmail,
                    ManagerMobile = c.ContactPersonMobile,
                    ManagerDesignation = c.ContactPersonDesignation,
                    RetailStore = c.RetailStore,
                    RetailStore2 = c.RetailStore2,
                    RetailEmail = c.RetailStoreEmail,
                    RetailMobile = c.RetailStoreMobile,
                    RetailStore3 = c.RetailStore3,
                    RetailStore4 = c.RetailStore4,
                    End = c.ValidityEndDate,
                    AllowedLicenseCount = c.AllowedNoOfMachines,
                    MinPcCount = c.MinPCCount
                })
                .FirstOrDefault();
            return obj;
        }

        /// <summary>
        /// Marks the MAC as actual and builds a filled login control. lk is hidden only when some
        /// LockForm is open.
        /// </summary>
        public void succesfullLicenseValidation()
        {
            ucLogin objLogin = new ucLogin();
            objLogin.Dock = DockStyle.Fill;

            staticClassApplication.isActualMAC = true;

            if (Application.OpenForms.OfType<LockForm>().Any())
            {
                lk.Hide();
            }

            objLogin.BringToFront();
            objLogin.Show();
        }

        /// <summary>
        /// Starts server.exe from the current directory, waits ten seconds, then kills this
        /// process. Nothing after the call runs.
        /// </summary>
        public void DisplayLockForm()
        {
            Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "server.exe",
                    UseShellExecute = true,
                    WorkingDirectory = Directory.GetCurrentDirectory()
                }
            };

            proc.Start();
            Thread.Sleep(10000);
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Same as the parameterless overload, but first shows str in a blocking message box, so
        /// server.exe starts only after the user dismisses it.
        /// </summary>
        public void DisplayLockForm(string str)
        {
            MessageBox.Show(str);
            Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "server.exe",
                    UseShellExecute = true,
                    WorkingDirectory = Directory.GetCurrentDirectory()
                }
            };

            proc.Start();
            Thread.Sleep(10000);
            Process.GetCurrentProcess().Kill();
        }

        #endregion
    }
}
