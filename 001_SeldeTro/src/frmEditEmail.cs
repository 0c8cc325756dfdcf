using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.EditEmail;
using SeldeTro.Localization;

namespace SeldeTro
{
    /// <summary>
    /// WinForms host of EditEmailView, opened as a dialog by the profile tab. DialogResult is OK when
    /// the view saved the address, Cancel otherwise.
    /// </summary>
    public partial class frmEditEmail : Form
    {
        private readonly User _user;

        public frmEditEmail(User user)
        {
            _user = user;
            Text = L.Get("Edit Email");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 320);
            Load += (_, _) => HostWpfView();
        }

        private void HostWpfView()
        {
            var view = new EditEmailView(_user);
            view.Completed += (_, saved) => { DialogResult = saved ? DialogResult.OK : DialogResult.Cancel; Close(); };
            Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = view });
        }
    }
}
