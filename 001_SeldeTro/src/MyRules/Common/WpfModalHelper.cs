using System.Windows;

namespace SeldeTro.MyRules.Common
{
    /// <summary>
    /// Helpers for hosting WPF Windows from WinForms parents with correct
    /// modal ordering, so the WPF dialog stays on top of its WinForms parent.
    /// </summary>
    public static class WpfModalHelper
    {
        /// <summary>
        /// Sets <paramref name="wpfWindow"/>'s owner to the WinForms parent's
        /// HWND and shows it as a Modal dialog. <paramref name="winFormsParent"/>
        /// is taken as <see cref="System.Windows.Forms.IWin32Window"/> so any
        /// WinForms control (or a Form) can be passed directly.
        ///
        /// Returns the dialog's DialogResult.
        /// </summary>
        public static bool? ShowDialogOver(Window wpfWindow, System.Windows.Forms.IWin32Window winFormsParent)
        {
            // A null window returns null without showing anything, which callers cannot tell apart
            // from a dialog closed with no result.
            if (wpfWindow == null) return null;
            // With no parent, the dialog is shown without an owner, so it is not kept above any
            // WinForms window.
            if (winFormsParent != null)
            {
                var helper = new System.Windows.Interop.WindowInteropHelper(wpfWindow);
                // The owner must be set before ShowDialog; setting the HWND owner is what keeps
                // the dialog above the WinForms form and disables that form while the dialog is
                // open.
                helper.Owner = winFormsParent.Handle;
            }
            return wpfWindow.ShowDialog();
        }
    }
}
