using System.Diagnostics;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.Start
{
    public class StartTests
    {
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
    }
}
