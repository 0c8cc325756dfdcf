using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SeldeTro.Dashboard.Update
{
    public partial class UpdaterWindow : Window
    {
        #region Constructor

        public UpdaterWindow(string latestVersion)
        {
            InitializeComponent();

            _latestVersion = latestVersion ?? "";

            // Work starts only after Loaded, so the status and progress controls exist. RunAsync
            // catches its own exceptions, because an async event lambda has no caller to observe
            // them.
            Loaded += async (_, __) =>
            {
                await RunAsync();
            };
        }

        private void SetStatus(string text) => StatusText.Text = text;
        #endregion

        #region Worker

        private async System.Threading.Tasks.Task RunAsync()
        {
            try
            {
                // Always pull the latest installer.
                string workDir = Path.Combine(Path.GetTempPath(), "KaizenFocusUpdate");
                Directory.CreateDirectory(workDir);

                string installerPath = Path.Combine(workDir, "KaizenFocusInstaller.exe");

                SetStatus(string.IsNullOrEmpty(_latestVersion)
                    ? "Downloading the latest update…"
                    : "Downloading version " + _latestVersion + "…");

                // Every run must fetch a fresh installer: a cached copy inside a release
                // with the same name can hold an older build, and a fixed temp file could
                // be left half-written by an interrupted update. The version tag changes
                // with each release, so it doubles as a cache-buster — and if it can't be
                // read, a timestamp stands in, which is always unique.
                string cacheBuster = !string.IsNullOrWhiteSpace(_latestVersion)
                    ? _latestVersion
                    : DateTime.UtcNow.Ticks.ToString();
                string downloadUrl = InstallerUrl + "?v=" + Uri.EscapeDataString(cacheBuster);

                await DownloadAsync(downloadUrl, installerPath);

                var finfo = new FileInfo(installerPath);
                // A response can pass the status check and still be a small body that is not the
                // installer. Anything under 100,000 bytes is treated as a failed download.
                if (!finfo.Exists || finfo.Length < 100_000)
                    throw new Exception("the downloaded installer looks incomplete.");

                // Set explicitly because DownloadAsync moves the bar only when Content-Length is
                // known.
                Progress.Value = 100;
                PercentText.Text = "100%";

                SetStatus("Closing the app and installing the update…");

                // Launch the silent installer via a detached runner that waits for the
                // main app to exit. Then close THIS process from inside.
                string appExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrimeRex.exe");
                string scriptPath = WriteRunnerScript(workDir, installerPath, appExe);

                var psi = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/c \"\"{scriptPath}\"\"",
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                // Not awaited: the script waits for this process to exit, so waiting on it here
                // would never finish.
                Process.Start(psi);

                // Tiny delay so the user sees the installing status before the
                // window closes.
                await System.Threading.Tasks.Task.Delay(700);

                // Tell the Dashboard to exit.
                staticClassApplication.frmMain?.BeginUpdateExit();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"Auto-update failed: {ex}");
                SetStatus("Update could not complete: " + ex.Message + "\r\nPlease try again in a little while.");
                // The button appears only on failure, because on success the app exits.
                CloseButton.Visibility = Visibility.Visible;
            }
        }

        private async System.Threading.Tasks.Task DownloadAsync(string url, string dest)
        {
            using var http = new HttpClient { Timeout = TimeSpan.FromMinutes(10) };
            // ResponseHeadersRead returns before the body is buffered, so the installer streams to
            // disk and progress can be reported.
            using var resp = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
            resp.EnsureSuccessStatusCode();

            long? total = resp.Content.Headers.ContentLength;
            using var src = await resp.Content.ReadAsStreamAsync();
            // FileMode.Create truncates any installer left by an earlier run.
            using var dst = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.None);

            var buf = new byte[81920];
            long got = 0;
            int read;
            int lastPct = -1;

            while ((read = await src.ReadAsync(buf, 0, buf.Length)) > 0)
            {
                // No ConfigureAwait(false), so continuations resume on the UI thread and the
                // controls below may be touched.
                await dst.WriteAsync(buf, 0, read);
                got += read;

                if (total.HasValue && total.Value > 0)
                {
                    // The multiplication is done in long before dividing, e.g. got 4,000,000 of
                    // 8,000,000 gives 50. Controls update only when the whole percent changes.
                    int pct = (int)((got * 100) / total.Value);
                    if (pct != lastPct)
                    {
                        lastPct = pct;
                        Progress.Value = pct;
                        PercentText.Text = pct + "%";
                    }
                }
            }
        }
        #endregion

        #region Helpers

        private static string InstallerUrl = "https://downloads.example/releases/download/v1/KaizenFocusInstaller.exe";
        private readonly string _latestVersion;

        private static string WriteRunnerScript(string dir, string installerPath, string exePath)
        {
            // A tiny .bat that runs detached. It waits for BrimeRex.exe AND the
            // watchdog (CyvoVioWtchr.exe) to actually exit before it runs the
            // installer, then starts the app again.
            //
            // The trailing `del "%~f0"` deletes the script once it is no longer needed.
            string script = Path.Combine(dir, "run_update.bat");
            string content =
                "@echo off\r\n" +
                ":waitapp\r\n" +
                "tasklist /fi \"imagename eq BrimeRex.exe\" | find /i \"BrimeRex.exe\" >nul && (timeout /t 1 /nobreak >nul & goto waitapp)\r\n" +
                ":waitwatch\r\n" +
                "tasklist /fi \"imagename eq CyvoVioWtchr.exe\" | find /i \"CyvoVioWtchr.exe\" >nul && (timeout /t 1 /nobreak >nul & goto waitwatch)\r\n" +
                "timeout /t 2 /nobreak >nul\r\n" +
                "\"" + installerPath + "\" /S\r\n" +
                "timeout /t 3 /nobreak >nul\r\n" +
                "start \"\" \"" + exePath + "\"\r\n" +
                "del \"%~f0\"\r\n";
            File.WriteAllText(script, content);
            return script;
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e) => Close();

        #endregion
    }
}
