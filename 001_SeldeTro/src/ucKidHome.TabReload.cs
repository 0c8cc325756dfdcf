/*
 * Reloads every tab's data one after another while a loading indicator shows, and guards against
 * overlapping runs with a flag. When it finishes, it restarts the ten-second timer.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        private async Task ReloadAllTabsAsync()
        {
            if (InvokeRequired)
            {
                // Invoke is called from a pool thread, so the calling thread is not blocked while
                // the reload is sent to the UI thread.
                await Task.Run(() => Invoke(new Action(() => ReloadAllTabsAsync())));
                return;
            }

            ucApplication?.ReloadData();
            // Each short await hands control back to the message loop between tab reloads, so the
            // UI can repaint.
            await Task.Delay(50);
            ucScreenshot?.ReloadData();
            await Task.Delay(50);
            ucRulesBroken?.ReloadData();
            await Task.Delay(50);
            ucWebsite?.ReloadData();
            await Task.Delay(50);
            ucDomain?.ReloadData();
            await Task.Delay(50);
            ucProfile?.ReloadData();
            await Task.Delay(50);
            ucMyUsage?.ReloadData();
            await Task.Delay(50);
            ucMyRules?.ReloadData();
            await Task.Delay(50);
        }

        private async void ReloadDataAsync()
        {
            // The flag makes a call that arrives during a reload return at once.
            if (usr == null || isReloading)
                return;
            try
            {
                isReloading = true;
                ShowLoadingIndicator(true);
                await ReloadAllTabsAsync();
            }
            catch (Exception)
            {
                // A failed tab is retried on the next timer tick.
            }
            finally
            {
                ShowLoadingIndicator(false);
                isReloading = false;
                // The finally block restarts the timer at its standard interval even when a reload
                // throws.
                tmr10Sec.Interval = TIMER_INTERVAL_MILLISECONDS;
                tmr10Sec.Start();
            }
        }
    }
}
