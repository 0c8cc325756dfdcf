/*
 * Refreshes the running-app list synchronously, then scans installed apps on a worker thread,
 * updating each list's filter and status label in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class FrmAddAppLimit : Form
    {
        // ==================================================================================
        // 读取运行中与已安装的软件，同时刷新统计数据
        // ==================================================================================
        private async void CmdStartApp_Click(object? sender, EventArgs e)
        {
            RefreshRunningApps(e);
            // A null list falls back to empty, so sorting and filtering still run; ordering
            // ignores case.
            _allRunning = (staticClassApplication.liRunApps ?? new List<NewRunningApp>())
                .OrderBy(x => x.sDisplayName, StringComparer.OrdinalIgnoreCase)
                .ToList();
            ApplyRunningFilter();
            RefreshRunningStatusLabel();

            // The scan runs off the UI thread; the code after await resumes on the form's context,
            // so it can touch controls.
            List<InstalledAppInfo> installed = await Task.Run(ScanInstalledApps);
            _allInstalled = installed;
            ApplyInstalledFilter();
            _installedCount = installed.Count;
            // Count and error are set before the label refresh that reads them.
            _installScanError = null;
            RefreshInstalledStatusLabel();
        }
    }

}
