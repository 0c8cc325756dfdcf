/*
 * Builds the designer's WinForms offer layout, then passes HostWpfPremium to WpfHosting.TryHost;
 * when that method runs, it replaces the whole layout with a WPF premium activation view that
 * fills the form.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.Premium;

namespace SeldeTro
{
    public partial class ucOffer : Form
    {
        // WPF Views
        private Control _wpfHost;
        private dynamic _wpfView;

        public ucOffer()
        {
            InitializeComponent();
            SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(HostWpfPremium);
        }

        private void HostWpfPremium()
        {
            // Controls are copied to a list first, because removing them while enumerating
            // Controls would change the collection mid-loop and throw.
            List<Control> controlsToRemove = new List<Control>();
            foreach (Control control in this.Controls)
            {
                controlsToRemove.Add(control);
            }

            foreach (Control control in controlsToRemove)
            {
                this.Controls.Remove(control);
            }

            var view = new PremiumActivationView();
            _wpfView = view;
            
            // The ElementHost docks to fill, so the WPF view takes all the space the removed
            // designer controls used.
            _wpfHost = new ElementHost
            {
                Dock = DockStyle.Fill,
                Child = view
            };

            this.Controls.Add(_wpfHost);
        }
    }
}
