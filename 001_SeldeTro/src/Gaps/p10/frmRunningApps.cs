using System;
using System.Windows.Forms;

namespace SeldeTro
{
    // gap: joins Dashboard/MainDashboardView (frmRunningApps.cs declares _chromeWpfHost/_chromeWpfView, UseWpfChrome and
    // NotifyWpfChromeLoaded, but nothing created the view). The rules dialog opens with the WPF dashboard over its tabs.
    public partial class frmRunningApps
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UseWpfChrome) EnsureChromeWpfView();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            NotifyWpfChromeLoaded();
        }

        private void EnsureChromeWpfView()
        {
            if (_chromeWpfHost != null) return;
            _chromeWpfView = new Dashboard.MainDashboardView(usr, this, dontaskpwd);
            _chromeWpfHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = _chromeWpfView };
            Controls.Add(_chromeWpfHost);
            _chromeWpfHost.BringToFront();
        }
    }
}
