/*
 * Opens the WPF WhyFocusWindow as a modal dialog from a WinForms host that the user never sees.
 * The host is borderless, 1x1, fully transparent, off-screen and kept out of the taskbar.
 */
using System;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Drawing;
using SeldeTro.Dashboard.WhyFocus;

namespace SeldeTro
{
    public class frmWhyFocus : Form
    {
        public frmWhyFocus()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(-2000, -2000);
            Size = new Size(1, 1);
            ShowInTaskbar = false;
            Opacity = 0;
            Shown += frmWhyFocus_Shown;
        }

        private void frmWhyFocus_Shown(object sender, EventArgs e)
        {
            var viewer = new WhyFocusWindow();
            var parentForm = Owner;
            // With no Owner, the handle is IntPtr.Zero and the WPF window is left unowned.
            var handle = parentForm != null ? parentForm.Handle : IntPtr.Zero;
            var interopHelper = new WindowInteropHelper(viewer)
            {
                Owner = handle
            };
            viewer.ShowDialog();
            // ShowDialog blocks until the viewer closes, so the hidden host closes right after it.
            Close();
        }
    }
}
