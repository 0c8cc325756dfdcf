/*
 * Wraps the WPF chrome in an ElementHost that fills the form, adds it on top of existing controls,
 * forces one reflow, then subscribes to host and form size and handle events.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace SeldeTro {
    public partial class frmTimelineDetail : Form {

        // WPF chrome hosted inside the form, filling the client area
        private void HostChrome()
        {
            _chromeHost = new ElementHost
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                Child = _chrome,
            };
            Controls.Add(_chromeHost);
            // Raising the host to the top of the z-order keeps it over any controls added earlier.
            _chromeHost.BringToFront();
            _chromeHost.SizeChanged += ChromeHost_SizeChanged;
            ForceMainReflow();
            SizeChanged += frmTimelineDetail_SizeChanged;
            HandleCreated += frmTimelineDetail_HandleCreated;
        }
    }
}
