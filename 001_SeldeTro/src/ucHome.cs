using System.Windows.Forms.Integration;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Home;

namespace SeldeTro
{
    // Used by staticClassApplication.cs, Main.PointerTablesTimers.cs, Main.AppInit.cs and the Dashboard views
    // (ucHomeObj.RefreshUserFlp). The parent's home screen: the panel of kid cards that
    // staticClassApplication.ParentHomeflpKids points at, and the parent's home view
    // (UserManagementView) where WPF is there (Dashboard/Tabs/WpfHosting: under Mono the cards show).
    public partial class ucHome : UserControl
    {
        private readonly FlowLayoutPanel flpKids;
        private Control _host;
        private dynamic _view;

        public ucHome()
        {
            flpKids = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, WrapContents = true };
            Controls.Add(flpKids);
            Dock = DockStyle.Fill;
            staticClassApplication.ParentHomeflpKids = flpKids;
            Dashboard.Tabs.WpfHosting.TryHost(HostView);
        }

        private void HostView()
        {
            var view = new UserManagementView();
            view.AddUserRequested += (_, _) => AddKid();
            view.ViewKidActivityRequested += (_, card) => ucKidCompact.OpenHome(card.User);
            view.RemoveKidRequested += (_, card) => RemoveKid(card.User);
            _view = view;
            _host = new ElementHost { Dock = DockStyle.Fill, Child = view };
            Controls.Add(_host);
            flpKids.Visible = false;
        }

        /// <summary>
        /// Rebuilds the kid cards (one per kid of the user list, as frmAddKid builds them) and
        /// reloads the view; reloadFromDb reads the users again first.
        /// </summary>
        public void RefreshUserFlp(bool reloadFromDb)
        {
            if (reloadFromDb) Utility.UtilityCl.LoadListOfUsersFromDb();
            foreach (Control card in flpKids.Controls.Cast<Control>().ToList()) card.Dispose();
            foreach (User kid in (staticClassApplication.liUsers ?? new List<User>()).Where(u => u.IsKid).ToList())
                flpKids.Controls.Add(new ucKidCompact(kid));
            _view?.Reload();
        }

        private void AddKid()
        {
            using (frmAddKid form = new frmAddKid())
                form.ShowDialog(staticClassApplication.frmMain);
            RefreshUserFlp(false);
        }

        private void RemoveKid(User kid)
        {
            if (ucKidCompact.RemoveFromStore(kid))
                RefreshUserFlp(true);
        }
    }
}
