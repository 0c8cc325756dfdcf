/*
 * Shuts the application down from the main form's closing event. A close is cancelled and turned
 * into a confirmation dialog until exit is confirmed. After confirmation, it writes the close and
 * logout records on a first exit and releases the license. It then stops and disposes the form's
 * and the shared timers, the per-slot plugins and controls, the shared database context and the
 * sound controller. Every path leaves the close cancelled and the form is only hidden.
 */
using KaizenModel;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Data.Sqlite;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SautinSoft;
using StackExchange.Redis;
using Syncfusion.Windows.Forms;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Graphics = System.Drawing.Graphics;



namespace SeldeTro
{
    public partial class Main : Form
    {
        /// <summary>
        /// Because this is async void, the form reads e.Cancel when the handler reaches its first
        /// await, so anything that must cancel the close has to be set before that point.
        /// </summary>
        private async void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Records a Windows shutdown in shared state before the confirmation check, so the
            // flag is set even when the close is then cancelled.
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                staticClassApplication.IsShuttingDown = true;
            }

            try
            {
                if (!staticClassApplication.exitConfirmed)
                {
                    // Until exitConfirmed is set, each close attempt is cancelled and only the
                    // dialog is shown; nothing below runs.
                    e.Cancel = true;
                    ShowExitConfirmationDialog();
                    return;
                }
            }
            catch (Exception exc)
            {
                // A failure in the check or dialog is logged (and shown in debug mode) and then
                // falls through to the full shutdown below.
                LogMsg.LogErrorMsgInFileOnly(exc.Message + "\r\n" + exc.StackTrace, "Main");
                if (staticClassApplication.DebugOn)
                {
                    MessageBox.Show(exc.Message + "\r\n" + exc.StackTrace);
                }
            }

            // Set before the first await below, which keeps the window from closing while teardown
            // runs.
            e.Cancel = true;

            if (!staticClassApplication.loggedUserObj.ExitFirstTime)
            {

                string ip = "";

                System.DateTime now = System.DateTime.Now;

                // For example, closing after endTime logs the literal "TimeOut" in place of the
                // stored IP.
                if (now > staticClassApplication.endTime)
                    ip = "TimeOut";
                else
                    ip = staticClassApplication.IP;

                // A separate short-lived context is used here, so the shared ucCustomDbContextObj
                // disposed further down is not touched by these two writes.
                using (CustomDbContext ucCustomDbContextObj = new CustomDbContext(false))
                {
                    await ucCustomDbContextObj.Insert_UTb_Log(staticClassApplication.CompanyId, staticClassApplication.loginMasObj.UserId,
                   "", "Application Closed", ip, Dns.GetHostName());

                    // Stamps the logout time on the login row whose Id is converted to int; a null
                    // or non-numeric Id throws here.
                    await ucCustomDbContextObj.Update_Login_Mas_LogoutDt(staticClassApplication.CompanyId,
                        Convert.ToInt32(staticClassApplication.loginMasObj!.Id!), DateTime.Now);
                }
            }

            e.Cancel = true;
            isClosing = true;

            if (watchdogTimer != null)
            {
                watchdogTimer.Stop();
                watchdogTimer.Dispose();
            }

            try
            {
                // The signal is set before the license release, and any exception is logged so
                // shutdown goes on.
                signalResponse.Set();
            }
            catch (Exception exc)
            {
                LogMsg.LogErrorMsgInFileOnly(exc.Message + "\r\n" + exc.StackTrace, "Main");
                if (staticClassApplication.DebugOn)
                {
                    MessageBox.Show(exc.Message + "\r\n" + exc.StackTrace);
                }
            }

            try
            {
                // The license is released for the company; a failure is logged and does not stop
                // the teardown.
                bool result = await staticClassApplication.seedRefreshLicense.ReleaseLicenseAsync(staticClassApplication.CompanyId);
            }
            catch (Exception exc)
            {
                LogMsg.LogErrorMsgInFileOnly(exc.Message + "\r\n" + exc.StackTrace, "Main");
                if (staticClassApplication.DebugOn)
                {
                    MessageBox.Show(exc.Message + "\r\n" + exc.StackTrace);
                }
            }

            LogMsg.LogErrorMsg("Exit " + staticClassApplication.ExeNameMenu + " at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                staticClassApplication.ExeNameMenu);

            if (staticClassApplication.tmr10Sec != null)
            {
                staticClassApplication.tmr10Sec.Stop();
                staticClassApplication.tmr10Sec.Dispose();
            }
            if (staticClassApplication.tmrScreenShot != null)
            {
                staticClassApplication.tmrScreenShot.Stop();
                if ((staticClassApplication.tmrScreenShot.getAsyncWaitHandle() != null))
                {
                    // Waits at most 5000 ms for pending screenshot work before disposing the
                    // timer.
                    staticClassApplication.tmrScreenShot.getAsyncWaitHandle().WaitOne(5000);
                }
                staticClassApplication.tmrScreenShot.Dispose();
            }
            // These two timers are not null-checked, so they must exist by the time the form
            // closes.
            staticClassApplication.tmrWindowsUpdtDetector.Stop();
            staticClassApplication.tmrWindowsUpdtDetector.Dispose();
            staticClassApplication.tmrUsageAlert.Stop();
            staticClassApplication.tmrUsageAlert.Dispose();

            tmrLicCheckAndPing.Stop();
            tmrLicCheckAndPing.Dispose();

            if (tmrOrgPolicy != null)
            {
                tmrOrgPolicy.Stop();
                tmrOrgPolicy.Dispose();
                tmrOrgPolicy = null;
            }

            if (midnightResetTimer != null)
            {
                midnightResetTimer.Stop();
                midnightResetTimer.Dispose();
                midnightResetTimer = null;
            }

            if (watchdogTimer != null)
            {
                watchdogTimer.Stop();
                watchdogTimer.Dispose();
                watchdogTimer = null;
            }

            if (staticClassApplication.seedSource != null)
            {
                foreach (var slot in staticClassApplication.seedSource)
                {
                    // Only slots holding a plugin or a collect control need cleanup; the others
                    // are skipped.
                    if (slot.Value.Plughin != null || slot.Value.collectControl != null)
                    {
                        // Clean up BASS plugin
                        if (slot.Value.Plughin != null && !(slot.Value.Plughin.IsDisposed || slot.Value.Plughin.Disposing))
                        {
                            // Locking the plugin lets code that locks the same object finish
                            // first. The 500 ms sleep runs per live plugin, so three such slots
                            // add 1.5 seconds.
                            lock (slot.Value.Plughin)
                            {
                                // Wait for any playback threads to exit
                                Thread.Sleep(500);

                                slot.Value.Plughin.StopOutput();
                                // The stream is cleared after output stops and before Dispose.
                                slot.Value.Plughin.Stream = null;
                                slot.Value.Plughin.Dispose();
                            }
                        }
                        if (slot.Value.collectControl != null)
                        {
                            slot.Value.collectControl.Dispose();
                        }
                    }
                }
            }

            // Dispose CustomDbContext last (after all timers are stopped)
            if (staticClassApplication.ucCustomDbContextObj != null)
            {
                staticClassApplication.ucCustomDbContextObj.Dispose();
                // Nulling the shared field leaves it unset after disposal.
                staticClassApplication.ucCustomDbContextObj = null;
            }

            // Audio controller disposal - signal shutdown first
            if (soundController != null)
            {
                // Signal shutdown to stop playback threads
                soundController.SignalShutdown();

                // Stop the controller
                soundController.StopControler();

                // Dispose WaveOut (stops playback thread)
                if (soundController.WavOut is WaveOutEvent waveOut)
                {
                    // WaveOut is disposed only when it is a WaveOutEvent, and always before the
                    // controller's own Dispose.
                    waveOut.Dispose();
                }

                // Finally dispose the controller
                soundController.Dispose();
            }
            // The field is cleared even when it was already null.
            soundController = null;

            e.Cancel = true;
            // The close stays cancelled, so the window is hidden rather than closed.
            this.Hide();
        }
    }
}
