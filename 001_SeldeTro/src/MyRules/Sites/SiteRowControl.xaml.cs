using System;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;
using Clipboard = System.Windows.Clipboard;

namespace SeldeTro.MyRules.Sites
{
    public partial class SiteRowControl : UserControl
    {
        /// <summary>
        /// Carries the row's RecordId, not the row itself, so the owner removes the record by id.
        /// </summary>
        public event EventHandler<int> RemoveRequested;

        public SiteRowControl()
        {
            InitializeComponent();
        }

        private void OnRemoveClicked(object sender, RoutedEventArgs e)
        {
            if (DataContext is SiteRowVm vm)
                RemoveRequested?.Invoke(this, vm.RecordId);
        }

        // Context-menu "Copy Original URL" handler. Reads from the
        // row's SiteRowVm.OriginalUrl (preferred raw paste, falls back to
        // the stored url) and pushes it to the clipboard.
        private void OnCopyOriginalUrlClicked(object sender, RoutedEventArgs e)
        {
            // Clipboard access can throw when another process holds it; the failure is only logged
            // so the context menu never crashes the app.
            try
            {
                if (DataContext is SiteRowVm vm && !string.IsNullOrEmpty(vm.OriginalUrl))
                    Clipboard.SetText(vm.OriginalUrl);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("CopyOriginalUrl: " + ex.Message);
            }
        }
    }
}
