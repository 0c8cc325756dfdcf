using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SeldeTro.Dashboard.Home;

namespace SeldeTro
{
    // gap: needed by Dashboard/Home/UserManagementView (nothing hosted it, so its "Add user", the opener of
    // frmAddKid, reached nothing). The parent's home shows the view above its kid cards.
    public partial class ucHome
    {
        /// <summary>Hosts the user management view; its "Add user" opens frmAddKid, then the view reloads.</summary>
        internal void HostUserManagement()
        {
            var view = new UserManagementView();
            view.AddUserRequested += (_, _) =>
            {
                using (var frm = new frmAddKid())
                    frm.ShowDialog(FindForm());
                view.Reload();
            };
            Controls.Add(new ElementHost { Dock = DockStyle.Top, Height = 320, Child = view });
            view.Reload();
        }
    }
}
