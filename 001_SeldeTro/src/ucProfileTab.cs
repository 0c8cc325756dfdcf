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
        private readonly ElementHost _host;
        private readonly ProfileTabView _view;
        public System.Windows.Forms.Timer timerDay;

        public ucProfileTab()
        {
            _view = new ProfileTabView();
            _host = new ElementHost { Dock = DockStyle.Fill, Child = _view };
            Controls.Add(_host);
            timerDay = new System.Windows.Forms.Timer { Interval = 60000 };
            timerDay.Tick += (_, _) => { if (IsLoaded) _view.ReloadData(); };
        }

        public bool IsLoaded { get; private set; }

        public void Initialize(User user)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Initialize(user)));
                return;
            }
            _view.Initialize(user);
            IsLoaded = true;
        }

        public void ReloadData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ReloadData));
                return;
            }
            _view.ReloadData();
        }
    }
}
