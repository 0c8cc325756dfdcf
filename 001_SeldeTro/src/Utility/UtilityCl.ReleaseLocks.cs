/*
 * Tears down the application's lock state and returns the machine to its unlocked condition, and
 * also fetches text from a URL. ReleaseAllLocks closes every open lock form, then resets the
 * shared flags on staticClassApplication. After that it clears the tamper-guard and persisted lock
 * data, restores the mute setting, shows the taskbars and restarts the periodic timer. Each
 * teardown step has its own try, so one failing step does not stop the later ones.
 */
using System; using System.Collections.Concurrent; using System.Collections.Generic; using System.ComponentModel; using System.Data; using System.Diagnostics; using System.IO; using System.Linq; using System.Net; using System.Net.Http; using System.Net.NetworkInformation; using System.Net.Security; using System.Reflection; using System.Runtime.InteropServices; using System.Security.AccessControl; using System.Security.Cryptography.X509Certificates; using System.Text; using System.Text.RegularExpressions; using System.Threading.Tasks; using System.Windows.Forms; using Microsoft.Win32; using System.Drawing; using System.Management; using System.Security.Cryptography; using System.Text.Json; using SeldeTro.BusinessLogic;
    
namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {
        public static async void ReleaseAllLocks()
        {
            try
            {
                // Iterates a ToList snapshot so the loop is unaffected if closing a form changes
                // liLockForms during iteration.
                foreach (LockForm lockForm in System.Linq.Enumerable.ToList(staticClassApplication.liLockForms))
                {
                    // A failure while closing one form is swallowed, so the remaining forms are
                    // still closed.
                    try
                    {
                        if ((lockForm != null))
                        {
                            if (!lockForm.IsDisposed)
                            {
                                // Close must run on the thread that owns the form, and Invoke
                                // blocks until it has run there.
                                if (lockForm.InvokeRequired)
                                {
                                    lockForm.Invoke(new System.Action(delegate () {
                                        lockForm.Close();
                                    }));
                                }
                                else
                                {
                                    lockForm.Close();
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            finally
            {
                // Sitting in finally, the close permission is reset even if enumerating the
                // snapshot throws.
                staticClassApplication.allowLockFormClose = false;
            }
            // The early-unlock notice depends on reading the mode before it is set to None just
            // below, so swapping these steps would suppress the notice.
            if (staticClassApplication.FocusLockUiMode == SeldeTro.BusinessLogic.FocusUiMode.Locked)
            {
                try
                {
                    SeldeTro.BusinessLogic.FocusLockEngine.NotifyUnlockedEarly();
                }
                catch (System.Exception)
                {
                }
            }
            staticClassApplication.FocusLockUiMode = SeldeTro.BusinessLogic.FocusUiMode.None;
            try
            {
                SeldeTro.BusinessLogic.ClockTamperGuard.ClearAndRebaseline();
            }
            catch (System.Exception)
            {
            }
            try
            {
                SeldeTro.BusinessLogic.PersistedLockStore.Clear();
            }
            catch (System.Exception)
            {
            }
            try
            {
                LockForm.ResetLockEmailGuard();
            }
            catch (System.Exception)
            {
            }
            // The pre-lock mute state is restored only when the lock itself muted the system. For
            // example, WasMutedBeforeLock true keeps the system muted, while false unmutes it.
            if (staticClassApplication.LockFormMuteActive)
            {
                staticClassApplication.LockFormMuteActive = false;
                if (staticClassApplication.WasMutedBeforeLock)
                {
                    staticClassApplication.SetSystemMute(true);
                }
                else
                {
                    staticClassApplication.SetSystemMute(false);
                }
            }
            try
            {
                SeldeTro.BusinessLogic.BootCover.ForceShowAllTaskbars();
            }
            catch (System.Exception)
            {
            }
            try
            {
                if (!staticClassApplication.tmr10Sec.Enabled)
                {
                    staticClassApplication.tmr10Sec.Start();
                }
            }
            catch (System.Exception)
            {
            }
        }
        
        public static async System.Threading.Tasks.Task<string> FetchDomainTextAsync(string domain)
        {
            try
            {
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                {
                    // The argument is used directly as the request URI, and the client has no base
                    // address, so it must be an absolute URL.
                    System.Net.Http.HttpResponseMessage response = await client.GetAsync(domain);
                    // A non-success status throws here, so it ends in the same empty-string result
                    // as a network error. Callers therefore cannot tell a failure from an empty
                    // body.
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
