using System.Diagnostics;
using System.Windows.Forms;
using KaizenLicenseUtility;
using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.Start
{
    [Collection("DataStore")]
    public class StartTests
    {
        // The main window as Program.Main opens it: on load it takes the tray icon, places the home
        // screens, creates the store's login row, loads the store's lists and runs the licence check, which the refusing (or absent) licence
        // server answers without a licence: no Pro, the purchase link stays up.
        [Fact]
        public void MainWindowLoadsAndLicenceCheckIsRefused()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-start-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            staticClassApplication.ucCustomDbContextObj.Users.Add(new User { Name = "parent" });
            staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = 1, AppId = 1, Weekday = "MONDAY", DurationInSecAllowed = 60, DurationSelectedText = "1 min" });
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.liAppUserDurationLimits = null;
            staticClassApplication.loggedUserObj = null;
            staticClassApplication.CurrentLoggedInUser = null;
            staticClassApplication.isUserPro = false;
            using Main main = new Main();
            main.Show();
            for (int i = 0; i < 300 && staticClassApplication.loggedUserObj == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            for (int i = 0; i < 50; i++) { Application.DoEvents(); Thread.Sleep(20); }
            try
            {
                Assert.Same(main, staticClassApplication.frmMain);
                Assert.NotNull(staticClassApplication.notifyIcon?.ContextMenuStrip);
                Assert.NotNull(staticClassApplication.loggedUserObj);
                // The store's limits are loaded for the tracking tick's limit check.
                Assert.Equal(60, staticClassApplication.liAppUserDurationLimits.Single().DurationInSecAllowed);
                using (var db = new CustomDbContext())
                    Assert.Equal(1, db.loggedUsers.Count());
                Assert.False(staticClassApplication.isUserPro);
                Assert.NotEqual(KaizenModel.MagicString.Valid.ToString(), LicUtilityCl.LicenseCheckResponse);
                Assert.True(main.Controls.Find("lnklblGoPro", true).Single().Visible);
                // No one logged in: the parent's home screen is placed and shown, the loading line gone.
                Control content = main.Controls.Find("flpMain", true).Single();
                Assert.Contains(content.Controls.Cast<Control>(), c => c is ucHome && c.Visible);
                Assert.False(main.Controls.Find("flowLayoutPanel4", true).Single().Visible);
            }
            finally
            {
                main.Close();
                StopWatchdogsStartedByTests();
            }
        }

        // Each start looks the login row up by the empty e-mail it creates it with: the second start
        // finds the first start's row, with what was kept on it, and adds none.
        [Fact]
        public void SecondStartFindsTheFirstStartsLoginRow()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-start-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            staticClassApplication.ucCustomDbContextObj.Users.Add(new User { Name = "parent" });
            staticClassApplication.ucCustomDbContextObj.SaveChanges();
            staticClassApplication.CurrentLoggedInUser = null;
            try
            {
                for (int start = 0; start < 2; start++)
                {
                    staticClassApplication.loggedUserObj = null;
                    using Main main = new Main();
                    main.Show();
                    for (int i = 0; i < 300 && staticClassApplication.loggedUserObj == null; i++) { Application.DoEvents(); Thread.Sleep(20); }
                    main.Close();
                    Assert.NotNull(staticClassApplication.loggedUserObj);
                    if (start == 0)
                        using (var db = new CustomDbContext())
                        {
                            db.loggedUsers.Single().EmailSubmitted = "kept@example.com";
                            db.SaveChanges();
                        }
                }
                Assert.Equal("kept@example.com", staticClassApplication.loggedUserObj.EmailSubmitted);
                using (var db = new CustomDbContext())
                    Assert.Equal(1, db.loggedUsers.Count());
            }
            finally
            {
                StopWatchdogsStartedByTests();
            }
        }

        // A watchdog check that fired meanwhile started LABWtchr beside the tests, which starts
        // BrimeRex.exe: both are stopped here.
        internal static void StopWatchdogsStartedByTests()
        {
            foreach (string exe in new[] { "LABWtchr.exe", "BrimeRex.exe" })
                foreach (int pid in MonoProcessesRunning(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe)))
                    Process.GetProcessById(pid).Kill();
        }

        // BrimeRex.exe --UNINSTALL only reports (when the uninstaller is there) and quits: no
        // window, exit code 0, within the fixed three-second pause.
        [Fact]
        public void UninstallArgumentReportsAndQuits()
        {
            string home = Path.Combine(Path.GetTempPath(), "brimerex-uninst-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "KaizenPanel1"));
            File.WriteAllText(Path.Combine(home, "KaizenPanel1", "unins000.exe"), "");
            var start = new ProcessStartInfo("mono", "BrimeRex.exe --UNINSTALL")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false
            };
            start.EnvironmentVariables["HOME"] = home;
            using Process process = Process.Start(start);
            Assert.True(process.WaitForExit(20000));
            Assert.Equal(0, process.ExitCode);
        }

        // A lock stored today makes the start cover the screens before the main window exists;
        // unlocking (ForceShowAllTaskbars) takes the cover away, and with no stored lock there is none.
        [Fact]
        public void StoredLockCoversScreensAtStart()
        {
            PersistedLockStore.Persist(new PersistedLockStore.LockInfo { UserId = 1, Message = "limit" });
            try
            {
                Assert.True(BootLockGate.Decide());
                BootCover.ShowIfNeeded(BootLockGate.Decide());
                Assert.True(BootCover.IsShown);
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.TopMost && f.FormBorderStyle == FormBorderStyle.None && f.Visible);
                BootCover.ForceShowAllTaskbars();
                Assert.False(BootCover.IsShown);
            }
            finally
            {
                PersistedLockStore.Clear();
            }
            Assert.False(BootLockGate.Decide());
        }

        // BrimeRex.exe started from a folder with LABWtchr.exe beside it starts the watchdog
        // within its 4-second check; the exit signal file stops the watchdog again.
        [Fact]
        public void WatchdogCheckStartsLabWtchrBesideTheProgram()
        {
            string dir = Path.Combine(Path.GetTempPath(), "brimerex-wd-" + Guid.NewGuid().ToString("N"));
            string home = Path.Combine(dir, "home");
            Directory.CreateDirectory(home);
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            foreach (string file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(dir, file.Substring(bin.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var start = new ProcessStartInfo("mono", "BrimeRex.exe") { WorkingDirectory = dir, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            using Process main = Process.Start(start);
            string watchdog = Path.Combine(dir, "LABWtchr.exe");
            try
            {
                bool started = false;
                for (int i = 0; i < 60 && !started; i++)
                {
                    Thread.Sleep(500);
                    started = MonoProcessesRunning(watchdog).Any();
                }
                Assert.True(started);
            }
            finally
            {
                string signal = Path.Combine(home, ".config", "KaizenFocus", "KaizenFocus_Exit_Signal.tmp");
                Directory.CreateDirectory(Path.GetDirectoryName(signal));
                File.WriteAllText(signal, "");
                if (!main.HasExited)
                    main.Kill();
                Thread.Sleep(3000);
                foreach (int pid in MonoProcessesRunning(watchdog))
                    Process.GetProcessById(pid).Kill();
            }
        }

        private static IEnumerable<int> MonoProcessesRunning(string exePath)
        {
            foreach (string proc in Directory.GetDirectories("/proc"))
            {
                string[] args;
                try { args = File.ReadAllText(Path.Combine(proc, "cmdline")).Split('\0'); }
                catch (Exception) { continue; }
                if (args.Any(a => a == exePath) && int.TryParse(Path.GetFileName(proc), out int pid))
                    yield return pid;
            }
        }
    }
}
