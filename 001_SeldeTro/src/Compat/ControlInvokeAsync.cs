// Control.InvokeAsync (WinForms on .NET 9+), which Main.18.cs awaits; net48 and the Polyfill
// package lack it.
using System.Threading.Tasks;

namespace System.Windows.Forms
{
    public static class ControlInvokeAsyncExtensions
    {
        /// <summary>Runs the action on the control's UI thread; the task ends when it has run (or failed).</summary>
        public static Task InvokeAsync(this Control control, Action action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            control.BeginInvoke(new Action(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }));
            return done.Task;
        }
    }
}
