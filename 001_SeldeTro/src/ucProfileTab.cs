using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Tabs;

namespace SeldeTro
{
    /// <summary>
    /// The kid home's profile side tab ("RULE SETUP"): hosts the WPF ProfileTabView. Its day timer
    /// re-reads the profile once a minute; the kid home pauses it while it swaps the viewed user.
    /// </summary>
    public class ucProfileTab : UserControl
    {
        private Control _host;
        private dynamic _view;
        public System.Windows.Forms.Timer timerDay;

        public ucProfileTab()
        {
            Dashboard.Tabs.WpfHosting.TryHost(HostView);
            timerDay = new System.Windows.Forms.Timer { Interval = 60000 };
            timerDay.Tick += (_, _) => { if (IsLoaded) _view?.ReloadData(); };
        }

        private void HostView()
        {
            var view = new ProfileTabView();
            _view = view;
            _host = new ElementHost { Dock = DockStyle.Fill, Child = view };
            Controls.Add(_host);
        }

        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Initialize(user)));
                return;
            }
            _view?.Initialize(user);
            IsLoaded = true;
        }

        public void ReloadData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ReloadData));
                return;
            }
            _view?.ReloadData();
        }
    }
}
