using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>
    /// Runs an action on a control's UI thread. The kid home and the main window call these
    /// (Control.InvokeAsync is a .NET 9 member that net48 lacks).
    /// </summary>
    public static class ControlInvokeExtensions
    {
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        public static Task InvokeAsync(this Control control, Action action)
        {
            // Without a handle there is no message loop to post to, so the action runs here.
            if (!control.InvokeRequired)
            {
                action();
                return Task.CompletedTask;
            }
            var tcs = new TaskCompletionSource<bool>();
            control.BeginInvoke(new Action(() =>
            {
                try { action(); tcs.SetResult(true); }
                catch (Exception ex) { tcs.SetException(ex); }
            }));
            return tcs.Task;
        }
    }
}
