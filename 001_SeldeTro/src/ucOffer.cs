using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.Premium;

namespace SeldeTro
{
    public partial class ucOffer : Form
    {
        // WPF Views
        private ElementHost _wpfHost;
        private PremiumActivationView _wpfView;

        public ucOffer()
        {
            InitializeComponent();
            HostWpfPremium();
        }

        private void HostWpfPremium()
        {
            // Snapshot first: removing from this.Controls while enumerating it would invalidate
            // the enumerator.
            List<Control> controlsToRemove = new List<Control>();
            foreach (Control control in this.Controls)
            {
                controlsToRemove.Add(control);
            }

            foreach (Control control in controlsToRemove)
            {
                // Removes every designer control, so only the WPF host remains; designer fields
                // stay non-null but detached.
                this.Controls.Remove(control);
            }

            _wpfView = new PremiumActivationView();
            
            _wpfHost = new ElementHost
            {
                Dock = DockStyle.Fill,
                Child = _wpfView
            };

            // Docked fill, so the WPF view takes the whole form.
            this.Controls.Add(_wpfHost);
        }
    }
}
