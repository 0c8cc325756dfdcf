using System.Windows;
using System.Windows.Threading;

namespace SeldeTro.Dashboard.Auth
{
    /// <summary>
    /// Small progress window shown at the very end of the exit chain.
    /// </summary>
    public partial class ExitingWindow : Window
    {
        public ExitingWindow(string title, string message)
        {
            InitializeComponent();
            // Null or empty arguments keep whatever text the XAML supplied.
            if (!string.IsNullOrEmpty(title))   TitleText.Text   = title;
            if (!string.IsNullOrEmpty(message)) MessageText.Text = message;
        }

        /// <summary>
        /// Spawns a dedicated STA thread that owns this window, shows it, runs its own
        /// dispatcher and returns. Lets the caller continue its own work synchronously
        /// while this window animates on its own thread.
        /// </summary>
        public static void ShowOnDedicatedThread(string title, string message)
        {
            var shown = new System.Threading.ManualResetEventSlim(false);
            // Background thread, so its dispatcher loop never keeps the process alive once the
            // main thread ends.
            var t = new System.Threading.Thread(() =>
            {
                try
                {
                    var w = new ExitingWindow(title, message);
                    // The caller is released once the window is loaded, so it is on screen before
                    // the caller continues.
                    w.Loaded += (_, _) => { try { shown.Set(); } catch {} };
                    w.Show();
                    // Blocks this thread and pumps messages for the window until the process
                    // exits.
                    System.Windows.Threading.Dispatcher.Run();
                }
                catch
                {
                    // On failure the event is still signalled so the caller is not left waiting
                    // the full timeout.
                    try { shown.Set(); } catch {}
                }
            })
            { IsBackground = true };
            // WPF windows need an STA thread.
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();
            // Waits at most 1.5 s. If loading takes longer, the caller carries on regardless.
            try { shown.Wait(1500); } catch {}
        }
    }
}
