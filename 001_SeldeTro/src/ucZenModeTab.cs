using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.ZenMode;

namespace SeldeTro
{
    public class ucZenModeTab : UserControl
    {
        private ElementHost _host;
        private ZenModeView _view;

        public ucZenModeTab()
        {
            _view = new ZenModeView();
            _host = new ElementHost();
            _host.Dock = DockStyle.Fill;
            // The WPF view is hosted through an ElementHost that fills the whole tab.
            _host.Child = _view;
            Controls.Add(_host);
        }
    }
}
