using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.ZenMode;

namespace SeldeTro
{
    public class ucZenModeTab : UserControl
    {
        private Control _host;
        private dynamic _view;

        public ucZenModeTab()
        {
            SeldeTro.Dashboard.Tabs.WpfHosting.TryHost(HostView);
        }

        private void HostView()
        {
            var view = new ZenModeView();
            _view = view;
            // The WPF view is hosted through an ElementHost that fills the whole tab.
            _host = new ElementHost { Dock = DockStyle.Fill, Child = view };
            Controls.Add(_host);
        }

        // Called by the kid home (ucKidHome.LoadAndTabs.cs): binds the view to the viewed user.
        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action(() => Initialize(user)));
                return;
            }
            _view?.SetViewedUser(user);
            IsLoaded = true;
        }

        // The view follows the Zen session state by itself; a reload has nothing further to fetch.
        public void ReloadData()
        {
        }
    }
}
