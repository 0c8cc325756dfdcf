using SeldeTro.BusinessLogic;
using System;
using System.Windows;
using SeldeTro.Dashboard.Notifications;

namespace SeldeTro.Dashboard.Notifications
{
    /// <summary>
    /// Multimedia time warning toast (content/streaming limit).
    /// Tells the user that content time is nearly up; the window stays open
    /// until the warning is acknowledged.
    /// </summary>
    public partial class MultimediaWarnWindow : Window
    {
        private static MultimediaWarnWindow? _current;
        private static readonly object _lock = new();
        private readonly int _userId;
        private bool _acked;

        /// <summary>
        /// Shows the multimedia warning for the user.
        /// No-op if one is already visible.
        /// </summary>
        public static void ShowWarning(int userId, int remainingMinutes)
        {
            lock (_lock)
            {
                // This is the same two-step guard as the distraction toast. The check inside
                // Invoke is the one that prevents two warnings.
                if (_current != null) return;
            }

            try
            {
                if (System.Windows.Forms.Application.OpenForms.Count > 0)
                    System.Windows.Forms.Application.OpenForms[0].Invoke(() =>
                    {
                        lock (_lock) { if (_current != null) return; }
                        var w = new MultimediaWarnWindow(userId, remainingMinutes);
                        w.Show();
                        // Unlike the toast, this window takes focus, because it needs a click to
                        // go away.
                        w.Activate();
                    });
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"MultimediaWarn launch: {ex}");
            }
        }

        public MultimediaWarnWindow(int userId, int remainingMinutes)
        {
            InitializeComponent();
            // The slot is held until OnClosed. While this window is open, further warnings are
            // dropped, even with a new remaining-minutes value.
            lock (_lock) { _current = this; }
            _userId = userId;
            BodyLabel.Text = SeldeTro.Localization.L.Get("MmWarn_Body", remainingMinutes);
        }

        private void AckButton_Click(object sender, RoutedEventArgs e)
        {
            // _acked is set before the business call, so a thrown acknowledgement still lets Close
            // pass the guard in OnClosing.
            _acked = true;
            try
            {
                BusinessLogic.MultimediaGuard.MarkAcknowledged(_userId);
            }
            catch
            {
                // A failed acknowledgement must not keep the window open.
            }
            Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Every close without acknowledgement is cancelled, including Alt+F4 and Close() calls
            // from code.
            if (!_acked)
            {
                // The window stays open until Acknowledge is clicked.
                e.Cancel = true;
                return;
            }
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // _current is cleared in OnClosed rather than OnClosing, because OnClosing can be
            // cancelled and the window would stay open.
            lock (_lock) { if (_current == this) _current = null; }
            base.OnClosed(e);
        }
    }
}
